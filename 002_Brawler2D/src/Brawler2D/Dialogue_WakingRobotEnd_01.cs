/*
 * Queues four lines between a right-side speaker and a left-side one, then displays the dialogue
 * screen. The right sprite stays the same throughout, and the left slot is empty only for the
 * first line.
 */
namespace Brawler2D
{
	public class Dialogue_WakingRobotEnd_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			int num = 0;
			dialogueScreen.SetPortraits("", "Portrait_GiantBrute_Sprite", "", "", "LOC_ID_NAME_GIANTBRUTE_B_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_WAKING_ROBOT_END_1", (float)num, true);
			// The left slot is filled here for the first time, and from this call on it keeps the
			// same sprite.
			dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_GiantBrute_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_WAKING_ROBOT_END_2", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_GiantBrute_Sprite", "", "", "LOC_ID_NAME_GIANTBRUTE_B_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_WAKING_ROBOT_END_3", (float)num, true);
			// This call matches the previous one, so the final right-side line reuses the same
			// portraits and name.
			dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_GiantBrute_Sprite", "", "", "LOC_ID_NAME_GIANTBRUTE_B_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_WAKING_ROBOT_END_4", (float)num, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
