
/*
 * Queues seven lines that alternate left and right between two speakers, then displays the
 * dialogue screen for the host controller. Both sprites are set from the very first call, so the
 * right portrait argument is filled even before the right side speaks.
 */
namespace Brawler2D
{
	public class Dialogue_W01_PromGateIntro_02 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			// The left sprite stays SniperBored in every call of this method. Only the right
			// sprite varies, and the name key moves between the fourth and fifth arguments to
			// match the side of the next line.
			dialogueScreen.SetPortraits("Portrait_SniperBored_Sprite", "Portrait_EngineerSneaky_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMGATE_INTRO_7", 0, true);
			dialogueScreen.SetPortraits("Portrait_SniperBored_Sprite", "Portrait_EngineerPlotting_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_INTRO_8", 0, true);
			dialogueScreen.SetPortraits("Portrait_SniperBored_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMGATE_INTRO_10", 0, true);
			dialogueScreen.SetPortraits("Portrait_SniperBored_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_INTRO_11", 0, true);
			dialogueScreen.SetPortraits("Portrait_SniperBored_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMGATE_INTRO_13", 0, true);
			dialogueScreen.SetPortraits("Portrait_SniperBored_Sprite", "Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMGATE_INTRO_14", 0, true);
			dialogueScreen.SetPortraits("Portrait_SniperBored_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMGATE_INTRO_17", 0, true);
			// The screen is displayed only once all seven lines are queued.
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
