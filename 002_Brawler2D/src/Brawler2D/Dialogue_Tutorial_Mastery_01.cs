
/*
 * Queues two left-side lines from one speaker with a sprite change between them, then a right-side
 * line with empty portrait arguments, and displays the dialogue screen.
 */
namespace Brawler2D
{
	public class Dialogue_Tutorial_Mastery_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_TUTORIAL_MASTERY_1", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_TUTORIAL_MASTERY_2", 0, true);
			// All six arguments are empty strings for the closing right-side line.
			dialogueScreen.SetPortraits("", "", "", "", "", "");
			dialogueScreen.AddRightDialogue("LOC_ID_TUTORIAL_MASTERY_3", 0, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
