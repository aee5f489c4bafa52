/*
 * Queues a two-line conversation on the shared dialogue screen and shows it to the host
 * controller; before the second line, SetPortraits sets every portrait and name slot to an empty
 * string.
 */
namespace Brawler2D;

public class Dialogue_DesertAvoidCamps_01: IDialogueObj
{
    public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
    {
        DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

        dialogueScreen.ClearAllDialogue();

        dialogueScreen.SetPortraits("Portrait_SniperAim_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_DESERT_AVOID_CAMPS_1", 0.0f);

        dialogueScreen.SetPortraits("", "", "", "", "", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_DESERT_AVOID_CAMPS_2", 0.0f);

        game.ScreenManager.DisplayScreen( ScreenType.Dialogue, hostControllerIndex );
    }
}
