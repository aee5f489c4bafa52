/*
 * Queues a five-line cutscene on the dialogue screen fetched from the ScreenManager, switching
 * between left and right speakers, then displays that screen for hostControllerIndex. Each Add
 * call comes right after a SetPortraits call that sets the sprites and the single speaker name for
 * that line.
 */
namespace Brawler2D
{
	public class Dialogue_AlternateRoute_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			int num = 0;
			// Across the six strings, the fourth to sixth carry a name key only in the slot that
			// matches the side of the next Add call: the fourth for left lines and the fifth for
			// right lines.
			dialogueScreen.SetPortraits("Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_ALTERNATE_ROUTE_1", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_ALTERNATE_ROUTE_2", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_FighterHappy_Sprite", "Portrait_SniperThink_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_ALTERNATE_ROUTE_3", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_SniperThink_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_ALTERNATE_ROUTE_4", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_Hoplite_Sprite", "", "", "LOC_ID_NAME_HOPLITE_B_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_ALTERNATE_ROUTE_5", (float)num, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
