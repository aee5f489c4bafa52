/*
 * Queues two right-side lines with the same portrait and name, repeating the SetPortraits call
 * before each, then shows the dialogue screen to the host controller.
 */
namespace Brawler2D;

public class Dialogue_ShieldKnightAdvIntro_01: IDialogueObj
{
	public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
	{
		DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

		dialogueScreen.ClearAllDialogue();
		
		dialogueScreen.SetPortraits("", "Portrait_ShieldKnight_Sprite", "", "", "LOC_ID_NAME_SHIELDKNIGHT_A_1", "");
		dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_SHIELDKNIGHT_ADV_INTRO_1", 0.0f);
		
		dialogueScreen.SetPortraits("", "Portrait_ShieldKnight_Sprite", "", "", "LOC_ID_NAME_SHIELDKNIGHT_A_1", "");
		dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_SHIELDKNIGHT_ADV_INTRO_2", 0.0f);

		game.ScreenManager.DisplayScreen( ScreenType.Dialogue, hostControllerIndex );
	}
}
