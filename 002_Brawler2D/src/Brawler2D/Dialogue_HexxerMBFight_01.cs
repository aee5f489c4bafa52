/*
 * Queues three right-side lines from one speaker on the ScreenManager's dialogue screen and then
 * displays it for the host controller. Each line is preceded by the same SetPortraits call. That
 * call also fills the left sprite slot but leaves the left name empty, so only the right-side name
 * key is given.
 */
namespace Brawler2D
{
    public class Dialogue_HexxerMBFight_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_HexxerMB_Sprite", "", "", "LOC_ID_NAME_HEXXER_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_HEXXERMB_FIGHT_1");

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_HexxerMB_Sprite", "", "", "LOC_ID_NAME_HEXXER_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_HEXXERMB_FIGHT_2");

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_HexxerMB_Sprite", "", "", "LOC_ID_NAME_HEXXER_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_HEXXERMB_FIGHT_3");
            
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
