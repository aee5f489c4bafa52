
/*
 * Queues one right-side line, with sprites set on both sides and the right-side name key, then
 * displays the dialogue screen for the host controller.
 */
namespace Brawler2D
{
	public class Dialogue_W02_TreasureHunterEnd2_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_FighterNice_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_W02_TREASURE_END2_1", 0, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
