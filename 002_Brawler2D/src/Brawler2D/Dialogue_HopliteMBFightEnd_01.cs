/*
 * Clears the ScreenManager's dialogue screen and adds two right-side lines from one speaker, with
 * identical portrait settings before each. It shows the screen for the host controller only after
 * both lines are queued.
 */
namespace Brawler2D
{
    public class Dialogue_HopliteMBFightEnd_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "Portrait_HopliteMB_Sprite", "", "", "LOC_ID_NAME_HOPLITE_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_HOPLITEMB_FIGHT_END_1");

            dialogueScreen.SetPortraits("", "Portrait_HopliteMB_Sprite", "", "", "LOC_ID_NAME_HOPLITE_MB_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_HOPLITEMB_FIGHT_END_2");

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
