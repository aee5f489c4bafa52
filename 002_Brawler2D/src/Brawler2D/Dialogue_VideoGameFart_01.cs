/*
 * Queues a ten-line cutscene that alternates between left and right speakers, then displays the
 * dialogue screen for the host controller. Before each Add call, SetPortraits updates the sprites
 * and places the speaker's name key in the fourth slot for left lines or the fifth slot for right
 * lines. From the sixth line on, both slots hold the same two sprites throughout.
 */
namespace Brawler2D
{
	public class Dialogue_VideoGameFart_01 : IDialogueObj
	{
		public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
		{
			DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
			dialogueScreen.ClearAllDialogue();
			// The value stays 0 throughout, so every line added below gets the same second
			// argument, 0f.
			int num = 0;
			dialogueScreen.SetPortraits("", "Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_FART_1", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_TankWorry_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_FART_2", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_FART_3", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_TankWorry_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_FART_4", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "Portrait_TankWorry_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_FART_5", (float)num, true);
			// Both slots switch to sprites that differ from earlier ones. These two remain the
			// left and right portraits for the rest of the scene, and only the right one changes
			// once, for line seven.
			dialogueScreen.SetPortraits("Portrait_TankEngineerLook_Sprite", "Portrait_FighterSniperTalk_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_FART_6", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_TankEngineerLook_Sprite", "Portrait_FighterSniperFart_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_FART_7", (float)num, true);
			// The sprites match line six, but the name changes to the fighter, so a different
			// character speaks from the same right-side portrait.
			dialogueScreen.SetPortraits("Portrait_TankEngineerLook_Sprite", "Portrait_FighterSniperTalk_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
			dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_FART_8", (float)num, true);
			dialogueScreen.SetPortraits("Portrait_TankEngineerLook_Sprite", "Portrait_FighterSniperTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_FART_9", (float)num, true);
			// This is identical to the call above, so the tenth line keeps the ninth line's
			// portraits and name.
			dialogueScreen.SetPortraits("Portrait_TankEngineerLook_Sprite", "Portrait_FighterSniperTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
			dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_FART_10", (float)num, true);
			game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
		}
	}
}
