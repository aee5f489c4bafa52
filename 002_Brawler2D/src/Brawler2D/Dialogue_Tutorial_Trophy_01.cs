
/*
 * Queues a single right-side line with every portrait argument left as an empty string, then
 * displays the dialogue screen for the host controller.
 */
namespace Brawler2D
{
	public class Dialogue_Tutorial_Trophy_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			dialogueScreen.SetPortraits("", "", "", "", "", "");
			dialogueScreen.AddRightDialogue("LOC_ID_TUTORIAL_TROPHY_1", 0, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
