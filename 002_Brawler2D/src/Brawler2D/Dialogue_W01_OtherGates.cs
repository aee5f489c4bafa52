
/*
 * Queues five lines on the dialogue screen in the order left, right, right, left, right, and
 * displays them for the host controller. The right side changes speaker for its last line.
 */
namespace Brawler2D
{
	public class Dialogue_W01_OtherGates : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_OTHER_GATES_1", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_EngineerRepair2_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_OTHER_GATES_2", 0, true);
			// Same six arguments as the previous call, so the engineer's second right-side line
			// follows with unchanged portrait arguments.
			dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_EngineerRepair2_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_OTHER_GATES_3", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_EngineerRepair2_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_OTHER_GATES_4", 0, true);
			// The right sprite and name key switch to a different character here, while the left
			// TankStern sprite carries over.
			dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_OTHER_GATES_5", 0, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
