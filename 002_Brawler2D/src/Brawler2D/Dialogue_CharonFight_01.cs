
/*
 * Fetches the dialogue screen from the screen manager, empties it, fills it with alternating
 * SetPortraits and Add calls, and then shows it for the host controller. Each line is added right
 * after the SetPortraits call that carries its portraits.
 */
namespace Brawler2D
{
	public class Dialogue_CharonFight_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			// Name keys go in the fourth argument for a left-side line and in the fifth for a
			// right-side line. The third and sixth arguments are empty in every call of this
			// method.
			dialogueScreen.SetPortraits("Portrait_SniperAim_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CHARON_FIGHT_1", 0, true);
			dialogueScreen.SetPortraits("Portrait_SniperShock_Sprite", "Portrait_CharonTalk_Sprite", "", "", "LOC_ID_NAME_CHARON_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CHARON_FIGHT_2", 0, true);
			dialogueScreen.SetPortraits("", "", "", "", "", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CHARON_FIGHT_3", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_CharonTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_CHARON_FIGHT_4", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_CharonTalk_Sprite", "", "", "LOC_ID_NAME_CHARON_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CHARON_FIGHT_6", 0, true);
			dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_CharonLaugh_Sprite", "", "", "LOC_ID_NAME_CHARON_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_CHARON_FIGHT_7", 0, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
