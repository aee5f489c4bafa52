
/*
 * Queues two left-side lines in a row from the same speaker, changing only the left sprite between
 * them, and then displays the dialogue screen for the host controller.
 */
namespace Brawler2D
{
	public class Dialogue_ToTheFirstGate_03 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			dialogueScreen.SetPortraits("Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TO_THE_FIRST_GATE_7", 0, true);
			// The name key is passed again, although the speaker and the side stay the same as for
			// the line before.
			dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TO_THE_FIRST_GATE_8", 0, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
