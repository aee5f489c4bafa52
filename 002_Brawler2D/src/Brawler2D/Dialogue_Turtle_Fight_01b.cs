
/*
 * Builds a longer exchange on the dialogue screen that mostly alternates between a right-side
 * speaker and a left-side speaker, ends with two right-side lines, and then shows it for the host
 * controller. Before every Add call the portraits are set again, so each sprite and name key
 * change is placed directly before the line it belongs to.
 */
namespace Brawler2D
{
	public class Dialogue_Turtle_Fight_01b : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			// The left sprite argument is empty for this opening right-side line.
			dialogueScreen.SetPortraits("", "Portrait_TurtleAngry_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT_3", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_TurtleAngry_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT_4", 0, true);
			// For example, the left stays TankUmm from the previous call, while the right moves
			// from TurtleAngry to TurtleLaugh and the name key moves to the fifth argument.
			dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_TurtleLaugh_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT_5", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_TurtleWorry_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT_7", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_TurtleTalk_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT_8", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_TurtleTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT_9", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_TurtleLaugh_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT_11", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_TurtleLaugh_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT_12", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_TurtleHalf_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT_13", 0, true);
			// The left sprite changes to TankSpit here, even though the right side speaks.
			dialogueScreen.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_TurtleAngry_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT_14", 0, true);
			// Repeats the previous call's six arguments exactly, so two right-side lines follow
			// each other with the same portrait arguments.
			dialogueScreen.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_TurtleAngry_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FIGHT_15", 0, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
