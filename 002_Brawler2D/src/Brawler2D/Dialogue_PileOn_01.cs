/*
 * Queues two right-side lines for one speaker, with the left portrait slot empty and the same
 * sprite and name set before each line, then displays the dialogue screen.
 */
namespace Brawler2D
{
	public class Dialogue_PileOn_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			int num = 0;
			dialogueScreen.SetPortraits("", "Portrait_Hoplite_Sprite", "", "", "LOC_ID_NAME_HOPLITE_B_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PILE_ON_1", (float)num, true);
			// This call is identical to the one above, so the portrait state is unchanged for the
			// second line.
			dialogueScreen.SetPortraits("", "Portrait_Hoplite_Sprite", "", "", "LOC_ID_NAME_HOPLITE_B_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PILE_ON_2", (float)num, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
