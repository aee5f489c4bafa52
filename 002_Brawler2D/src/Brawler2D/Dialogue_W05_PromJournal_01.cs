
/*
 * Shows a journal entry as centred text over a blank container sprite, marks the stage named after
 * this class as beaten for all players, then displays the shared dialogue screen for the host
 * controller.
 */
namespace Brawler2D
{
    public class Dialogue_W05_PromJournal_01 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.addClouds = true;

            dialogueScreen.ClearAllDialogue();

            //line 1
            dialogueScreen.SetPortraits("", "", "UI_PromBlank_Container", "", "", "LOC_ID_NAME_JOURNAL_1");
            // Only the third SetPortraits slot gets a sprite, and the journal name key sits in the
            // sixth slot, which pairs with AddCentreDialogue.
            dialogueScreen.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_5_1",0f,true);
            dialogueScreen.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_5_2",0f,true);
            dialogueScreen.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_5_3",0f,true);
            dialogueScreen.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_5_5",0f,true);
            dialogueScreen.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_5_6",0f,true);
            // Keys 5_1 to 5_3 and 5_5 to 5_7 are queued; 5_4 is not among them.
            dialogueScreen.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_5_7",0f,true);

            // The stage key is this class's own name, marked before the screen is shown.
            game.PlayerManager.SetAllPlayerStageState("Dialogue_W05_PromJournal_01", StageState.Beaten,false,true,true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
