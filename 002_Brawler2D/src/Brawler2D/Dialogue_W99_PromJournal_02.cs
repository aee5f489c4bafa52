
/*
 * Shows four centred journal text lines with no portrait sprites, marks the stage named after this
 * class as beaten for all players, then displays the shared dialogue screen for the host
 * controller.
 */
namespace Brawler2D
{
    public class Dialogue_W99_PromJournal_02 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            // Set before the clear call and the queued lines, so the flag is in place when the
            // screen is displayed.
            dialogueScreen.addClouds = true;

            dialogueScreen.ClearAllDialogue();

            //line 1
            dialogueScreen.SetPortraits("", "", "", "", "", "LOC_ID_NAME_JOURNAL_1");
            dialogueScreen.AddCentreDialogue("LOC_ID_JOURNAL_SECRETJOURNAL_2_1", 0f, true);
            dialogueScreen.AddCentreDialogue("LOC_ID_JOURNAL_SECRETJOURNAL_2_2", 0f, true);
            dialogueScreen.AddCentreDialogue("LOC_ID_JOURNAL_SECRETJOURNAL_2_3", 0f, true);
            dialogueScreen.AddCentreDialogue("LOC_ID_JOURNAL_SECRETJOURNAL_2_4", 0f, true);

            // The string passed is this class's own name, and the stage state is set before the
            // screen is displayed.
            game.PlayerManager.SetAllPlayerStageState("Dialogue_W99_PromJournal_02", StageState.Beaten, false, true, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
