
/*
 * Queues a long exchange between a left speaker and a right speaker on the dialogue screen,
 * unlocks a stage state for all players, and only then displays the screen for the host
 * controller. Each Add call is preceded by its own SetPortraits call. That call keeps the sprite
 * of the side not speaking and changes the speaking side's sprite and name key where needed.
 */
namespace Brawler2D
{
	public class Dialogue_W02_PromGateIntro_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			// The first two lines are both on the left, with an empty right sprite argument. The
			// right sprite is first set in the call just before the first right-side line.
			dialogueScreen.SetPortraits("Portrait_FighterShrug_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_1", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_2", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_3", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_EngineerSneaky_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_4", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_EngineerPlotting_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_5", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_EngineerPlotting_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_6", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_7", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterHappy_Sprite", "Portrait_EngineerSneaky_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_8", 0, true);
			// From here the right side speaks three times in a row. Its sprite changes each time,
			// while the left FighterHappy sprite carries over.
			dialogueScreen.SetPortraits("Portrait_FighterHappy_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_9", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterHappy_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_10", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterHappy_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_11", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterOoh_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_12", 0, true);
			// Four right-side lines follow; the call before the third repeats the previous call's
			// arguments exactly.
			dialogueScreen.SetPortraits("Portrait_FighterOoh_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_13", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterOoh_Sprite", "Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_14", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterOoh_Sprite", "Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_15", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterOoh_Sprite", "Portrait_EngineerRepair2_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_16", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterShrug_Sprite", "Portrait_EngineerRepair2_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_17", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterShrug_Sprite", "Portrait_EngineerTalk_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_18", 0, true);
			// Repeats the previous call's arguments, so the next right-side line keeps the
			// EngineerTalk sprite.
			dialogueScreen.SetPortraits("Portrait_FighterShrug_Sprite", "Portrait_EngineerTalk_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_19", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterShrug_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_20", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_21", 0, true);
			// Repeats the previous call before a second left-side line in a row; the call after it
			// swaps only the left sprite for the closing line.
			dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_22", 0, true);
			dialogueScreen.SetPortraits("Portrait_FighterNice_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMGATE_W02_23", 0, true);
			// Sets the stage state for the key Dialogue_PromNote_W02_01 to Unlocked for all
			// players through PlayerManager. The call runs after every line is queued and before
			// DisplayScreen, as part of RunDialogue itself rather than in response to the dialogue
			// closing. The three boolean arguments are passed through as given.
			game.PlayerManager.SetAllPlayerStageState("Dialogue_PromNote_W02_01", StageState.Unlocked, false, true, true);
			// The screen is shown last, after both the queued lines and the stage-state change are
			// in place.
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
