/*
 * Queues a five-line exchange that alternates between a left and a right speaker, then shows the
 * dialogue screen for the host controller. The left sprite stays the same for the first three
 * lines while only the right one changes. The last call replaces both sprites.
 */
namespace Brawler2D
{
	public class Dialogue_PathToMeno_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			int num = 0;
			dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PATH_TO_MENO_1", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PATH_TO_MENO_2", (float)num, true);
			// Only the right sprite differs from the call above, so the engineer's second line
			// shows a new expression against the same left portrait.
			dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PATH_TO_MENO_3", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_EngineerSneaky_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PATH_TO_MENO_4", (float)num, true);
			// Both slots change here: the right slot moves to a different character whose name
			// fills the fifth string for the closing right-side line.
			dialogueScreen.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_Hoplite_Sprite", "", "", "LOC_ID_NAME_HOPLITE_B_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PATH_TO_MENO_5", (float)num, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
