
/*
 * Queues a left, right, left exchange, then a fourth right-side line passed with all-empty
 * portrait arguments, and displays the dialogue screen for the host controller.
 */
namespace Brawler2D
{
	public class Dialogue_Tutorial_FoundEquipment_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_TUTORIAL_FOUND_EQUIPMENT_1", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_FighterOoh_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_TUTORIAL_FOUND_EQUIPMENT_2", 0, true);
			// The sprites are the same as in the previous call. Only the name key moves from the
			// fifth argument to the fourth, because the next line is on the left.
			dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_FighterOoh_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_TUTORIAL_FOUND_EQUIPMENT_3", 0, true);
			dialogueScreen.SetPortraits("", "", "", "", "", "");
			dialogueScreen.AddRightDialogue("LOC_ID_TUTORIAL_FOUND_EQUIPMENT_4", 0, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
