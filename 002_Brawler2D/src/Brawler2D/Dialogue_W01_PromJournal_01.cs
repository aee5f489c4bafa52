/*
 * Shows a journal as five centre lines under a single centre portrait and name, with addClouds
 * switched on. Before displaying the screen, it marks the stage keyed by this class's name as
 * Beaten for all players.
 */
namespace Brawler2D
{
	public class Dialogue_W01_PromJournal_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			// The flag is set on the screen before ClearAllDialogue and the Add calls run.
			dialogueScreen.addClouds = true;
			dialogueScreen.ClearAllDialogue();
			int num = 0;
			// Only the third and sixth strings are filled, which are the centre sprite and the
			// centre name. This single call is in effect for all five centre lines below.
			dialogueScreen.SetPortraits("", "", "UI_PromFull_W99_Note_01_Container", "", "", "LOC_ID_NAME_JOURNAL_1");
			dialogueScreen.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_3_1", (float)num, true);
			dialogueScreen.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_1_2", (float)num, true);
			dialogueScreen.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_1_4", (float)num, true);
			dialogueScreen.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_1_6", (float)num, true);
			dialogueScreen.AddCentreDialogue("LOC_ID_JOURNAL_PROMJOURNAL_1_8", (float)num, true);
			// The stage state is set before the dialogue screen is displayed, using the same key
			// as the class name.
			game.PlayerManager.SetAllPlayerStageState("Dialogue_W01_PromJournal_01", StageState.Beaten, false, true, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
