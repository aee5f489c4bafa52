/*
 * Queues one line spoken from the left, with only the left portrait and left name filled, and
 * displays the dialogue screen for the host controller's index.
 */
namespace Brawler2D;

public class Dialogue_DesertHot_01: IDialogueObj
{
    public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
    {
        DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

        dialogueScreen.ClearAllDialogue();

        dialogueScreen.SetPortraits("Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "", "");
        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_DESERT_HOT_1", 0.0f);

        game.ScreenManager.DisplayScreen( ScreenType.Dialogue, hostControllerIndex );
    }
}
