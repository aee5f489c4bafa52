/*
 * Queues one right-side line with portraits in both the left and right slots but only the
 * right-hand name set, then displays the dialogue screen for the host controller.
 */
namespace Brawler2D;

public class Dialogue_DesertFirstTime_03: IDialogueObj
{
    public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
    {
        DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

        dialogueScreen.ClearAllDialogue();

        dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_SniperAimFlip_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_DESERT_FIRST_TIME_5", 0.0f);

        game.ScreenManager.DisplayScreen( ScreenType.Dialogue, hostControllerIndex );
    }
}
