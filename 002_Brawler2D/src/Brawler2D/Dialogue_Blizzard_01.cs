/*
 * Fills the dialogue screen with two left-side lines from the same speaker, where only the
 * portrait sprite changes between them, then displays the screen for the host controller.
 */
namespace Brawler2D
{
	public class Dialogue_Blizzard_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			int num = 0;
			dialogueScreen.SetPortraits("Portrait_SniperThink_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_BLIZZARD_1", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_BLIZZARD_2", (float)num, true);
			// Display comes only after both lines are queued.
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
