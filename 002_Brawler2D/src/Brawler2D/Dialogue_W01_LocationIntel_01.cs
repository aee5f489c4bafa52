
/*
 * Queues a six-line exchange that starts and ends on the right, with two left-side lines in a row
 * after the opening, then displays the dialogue screen for the host controller.
 */
namespace Brawler2D
{
	public class Dialogue_W01_LocationIntel_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			// The opening call leaves the left sprite and left name key empty and sets only the
			// right side for the first line.
			dialogueScreen.SetPortraits("", "Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_1", 0, true);
			dialogueScreen.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_FighterThink_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_2", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_FighterThink_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_3", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_4", 0, true);
			// The left sprite switches to TankIrritated, while the right keeps FighterShock from
			// the call before. The left name key is set because the next line is on the left.
			dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_FighterShock_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_5", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_6", 0, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
