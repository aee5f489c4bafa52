/*
 * Queues two left-side lines from one speaker on the ScreenManager's dialogue screen and shows the
 * screen for the host controller once both lines are added. Only the left portrait sprite changes
 * between the two lines.
 */
namespace Brawler2D
{
    public class Dialogue_CharonStart_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CHARON_START_1");

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CHARON_START_2");
            
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
