/*
 * Queues a right-side line and then a left-side reply; the second SetPortraits adds a left
 * portrait while keeping the right one and moves the name to the left slot before display.
 */
namespace Brawler2D;

public class Dialogue_KeyThreeFight_01 : IDialogueObj
{
    public void RunDialogue( GameController game, int hostControllerIndex, string stageName)
    {
		DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

		dialogueScreen.ClearAllDialogue();
		
		dialogueScreen.SetPortraits("", "Portrait_EngineerRepair2_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_KEY_THREE_FIGHT_1", 0.0f);
		
		dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_EngineerRepair2_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_KEY_THREE_FIGHT_2", 0.0f);

		game.ScreenManager.DisplayScreen( ScreenType.Dialogue, hostControllerIndex );
    }
}
