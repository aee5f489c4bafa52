
/*
 * Clears the dialogue screen, queues a single left-side line with one portrait and its name key,
 * and then displays the screen for the host controller.
 */
namespace Brawler2D
{
	public class Dialogue_ToTheFirstGate_02 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			dialogueScreen.SetPortraits("Portrait_TankSpit_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TO_THE_FIRST_GATE_6", 0, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
