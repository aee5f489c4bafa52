/*
 * Queues one left-side line with only the left portrait and left name filled, then shows the
 * dialogue screen to the host controller index.
 */
namespace Brawler2D;

public class Dialogue_DesertNoMessage_02: IDialogueObj
{
    public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
    {
        DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

        dialogueScreen.ClearAllDialogue();

        dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_DESERT_NO_MESSAGE_5", 0.0f);

        game.ScreenManager.DisplayScreen( ScreenType.Dialogue, hostControllerIndex );
    }
}
