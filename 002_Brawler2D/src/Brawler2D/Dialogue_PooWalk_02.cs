/*
 * Uses the same portrait and name sequence as Dialogue_PooWalk_01 but queues the next three text
 * keys, POO_WALK_4 to 6, then displays the dialogue screen.
 */
namespace Brawler2D
{
	public class Dialogue_PooWalk_02 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			int num = 0;
			dialogueScreen.SetPortraits("Portrait_FighterHandShake_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_POO_WALK_4", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_FighterOoh_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_POO_WALK_5", (float)num, true);
			// The left sprite stays and a right portrait is added. The name key moves to the fifth
			// string because the line that follows is added on the right.
			dialogueScreen.SetPortraits("Portrait_FighterOoh_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_POO_WALK_6", (float)num, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
