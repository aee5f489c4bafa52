/*
 * Queues a left-side line from one speaker, then a right-side line from a second speaker while the
 * first speaker's portrait stays in the left slot with its name cleared, and displays the dialogue
 * screen.
 */
namespace Brawler2D;

public class Dialogue_DesertLycaonIntroDesert_01: IDialogueObj
{
    public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
    {
        DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

        dialogueScreen.ClearAllDialogue();

        dialogueScreen.SetPortraits("Portrait_TankSpit_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAON_INTRODESERT_1", 0.0f);

        dialogueScreen.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_Lycaon_Sprite", "", "", "LOC_ID_NAME_LYCAON_B_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_LYCAON_INTRODESERT_2", 0.0f);

        game.ScreenManager.DisplayScreen( ScreenType.Dialogue, hostControllerIndex );
    }
}
