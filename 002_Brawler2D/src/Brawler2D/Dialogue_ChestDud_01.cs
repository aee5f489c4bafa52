
/*
 * Builds a two-line exchange on the dialogue screen, one left line then one right line, and
 * displays it for the host controller.
 */
namespace Brawler2D
{
	public class Dialogue_ChestDud_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			dialogueScreen.SetPortraits("Portrait_FighterPissed_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CHEST_DUD_1", 0, true);
			// The left sprite is repeated from the previous call, while the right sprite and the
			// right-side name key are added for the reply.
			dialogueScreen.SetPortraits("Portrait_FighterPissed_Sprite", "Portrait_TurtleSmall_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CHEST_DUD_2", 0, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
