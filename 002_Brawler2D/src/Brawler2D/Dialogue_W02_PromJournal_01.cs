/*
 * Builds one journal page on the shared dialogue screen, records the stage state Beaten through
 * the player manager under a key equal to the class name, and then opens the screen for the host
 * controller. The stage state is set before the screen is shown.
 */
namespace Brawler2D
{
    public class Dialogue_W02_PromJournal_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            var ds = game.ScreenManager.getDialogueScreen();

            ds.addClouds = true;
            // Cleared before the portrait and lines are set, so only the six centre lines below
            // make up this page.
            ds.ClearAllDialogue();
            ds.SetPortraits("", "", "UI_PromBlank_Container", "", "", "LOC_ID_NAME_JOURNAL_1");

            ds.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_3_1", 0, true);
            ds.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_2_2", 0, true);
            ds.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_2_3", 0, true);
            
            ds.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_2_5", 0, true);
            ds.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_2_6", 0, true);
            ds.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_2_8", 0, true);

            game.PlayerManager.SetAllPlayerStageState("Dialogue_W02_PromJournal_01", StageState.Beaten, false, true, true);

            // Shown last, once the portrait, lines and stage state are all in place.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
