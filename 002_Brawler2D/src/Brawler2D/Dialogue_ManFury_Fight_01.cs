/*
 * Adds two right-side lines to the ScreenManager's dialogue screen and then displays it for the
 * host controller. Each line follows an identical SetPortraits call that fills both sprite slots
 * but names only the right speaker.
 */
namespace Brawler2D
{
    public class Dialogue_ManFury_Fight_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_ShieldKnight_Sprite", "", "", "LOC_ID_NAME_MAN_FURIES_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MANFURY_FIGHT_1");

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_ShieldKnight_Sprite", "", "", "LOC_ID_NAME_MAN_FURIES_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MANFURY_FIGHT_2");

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
