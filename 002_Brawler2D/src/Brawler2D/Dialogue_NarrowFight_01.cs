/*
 * Queues two right-side lines with an empty left portrait slot, using the same sprite and name for
 * both, then displays the dialogue screen for the host controller.
 */
namespace Brawler2D
{
	public class Dialogue_NarrowFight_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			int num = 0;
			dialogueScreen.SetPortraits("", "Portrait_Minitaur_Sprite", "", "", "LOC_ID_NAME_MINITAUR_B_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_NARROW_FIGHT_1", (float)num, true);
			// This call repeats the previous one exactly, so the second line keeps the same
			// portrait and name.
			dialogueScreen.SetPortraits("", "Portrait_Minitaur_Sprite", "", "", "LOC_ID_NAME_MINITAUR_B_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_NARROW_FIGHT_2", (float)num, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
