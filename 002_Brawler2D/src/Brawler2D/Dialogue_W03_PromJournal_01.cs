/*
 * Builds the same kind of journal page as the world-two entry, with a different portrait container
 * and its own run of line keys. It then records this class name as Beaten and shows the dialogue
 * screen to the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_W03_PromJournal_01 : IDialogueObj
     {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            var ds = game.ScreenManager.getDialogueScreen();

            ds.addClouds = true;
            // Clears earlier lines so the page starts empty before its own lines are queued.
            ds.ClearAllDialogue();
            ds.SetPortraits("", "", "UI_PromFull_W99_Note_03_Container", "", "", "LOC_ID_NAME_JOURNAL_1");

            ds.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_3_1", 0, true);
            ds.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_3_2", 0, true);
            ds.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_3_3", 0, true);

            ds.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_3_4", 0, true);
            ds.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_3_6", 0, true);
            ds.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_3_8", 0, true);
        

            // Recorded before display, under a key identical to the class name.
            game.PlayerManager.SetAllPlayerStageState("Dialogue_W03_PromJournal_01", StageState.Beaten, false, true, true);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
     }
}
