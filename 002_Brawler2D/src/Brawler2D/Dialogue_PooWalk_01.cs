/*
 * Queues three lines, two on the left and one on the right, then displays the dialogue screen for
 * the host controller. The second SetPortraits call changes only the left sprite.
 */
namespace Brawler2D
{
	public class Dialogue_PooWalk_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			int num = 0;
			dialogueScreen.SetPortraits("Portrait_FighterHandShake_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_POO_WALK_1", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_FighterOoh_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_POO_WALK_2", (float)num, true);
			// The left sprite set above stays in place while the right slot gains a portrait. The
			// name moves to the fifth string to match the switch to AddRightDialogue.
			dialogueScreen.SetPortraits("Portrait_FighterOoh_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_POO_WALK_3", (float)num, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
