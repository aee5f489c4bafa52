/*
 * Builds a three-line exchange on the ScreenManager's dialogue screen: the right speaker, a left
 * reply, then the right speaker again. It then displays the screen for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_LycaonMBFight_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "Portrait_LycaonMB_Sprite", "", "", "LOC_ID_NAME_LYCAON_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_1");

            // Both sprites are passed from this point on. The name key sits in the fourth slot for
            // this left line and moves back to the fifth for the final right line.
            dialogueScreen.SetPortraits("Portrait_FighterHandShake_Sprite", "Portrait_LycaonMB_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_2");

            dialogueScreen.SetPortraits("Portrait_FighterHandShake_Sprite", "Portrait_LycaonMB_Sprite", "", "", "LOC_ID_NAME_LYCAON_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3");
            
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
