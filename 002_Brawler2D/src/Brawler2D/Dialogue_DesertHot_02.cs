/*
 * Queues two left-side lines for the same speaker name, swapping the left portrait sprite between
 * them, then displays the dialogue screen; SetPortraits is repeated before the second line to
 * change the expression.
 */
namespace Brawler2D;

public class Dialogue_DesertHot_02: IDialogueObj
{
    public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
    {
        DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

        dialogueScreen.ClearAllDialogue();

        dialogueScreen.SetPortraits("Portrait_SniperTalk_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_DESERT_HOT_2", 0.0f);

        dialogueScreen.SetPortraits("Portrait_SniperShock_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_DESERT_HOT_3", 0.0f);

        game.ScreenManager.DisplayScreen( ScreenType.Dialogue, hostControllerIndex );
    }
}
