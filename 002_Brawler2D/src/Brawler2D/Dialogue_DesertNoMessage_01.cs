/*
 * Queues three lines, two from the left with a changing left portrait and then one from the right,
 * before displaying the dialogue screen for the host controller.
 */
namespace Brawler2D;

public class Dialogue_DesertNoMessage_01: IDialogueObj
{
    public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
    {
        DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

        dialogueScreen.ClearAllDialogue();

        dialogueScreen.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "", "");
        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_DESERT_NO_MESSAGE_1", 0.0f);

        dialogueScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "", "");
        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_DESERT_NO_MESSAGE_3", 0.0f);

        // The left portrait stays on screen for the right-side line, but the left name slot is
        // emptied so only the right name is given.
        dialogueScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_DESERT_NO_MESSAGE_4", 0.0f);

        game.ScreenManager.DisplayScreen( ScreenType.Dialogue, hostControllerIndex );
    }
}
