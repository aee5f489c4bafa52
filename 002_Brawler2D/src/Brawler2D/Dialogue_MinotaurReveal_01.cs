/*
 * Queues two left-side lines for one named speaker, where the second SetPortraits call swaps only
 * the sprite, then shows the dialogue screen for hostControllerIndex.
 */
namespace Brawler2D
{
	public class Dialogue_MinotaurReveal_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			// Clearing runs before anything is added, so it cannot wipe this scene's own lines.
			dialogueScreen.ClearAllDialogue();
			int num = 0;
			dialogueScreen.SetPortraits("Portrait_MinotaurLaugh_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_REVEAL_1", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_MinotaurArm_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_REVEAL_2", (float)num, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
