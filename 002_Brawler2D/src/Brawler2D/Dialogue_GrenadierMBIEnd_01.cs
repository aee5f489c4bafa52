/*
 * Queues two right-side lines with identical portrait settings, a left portrait shown beside the
 * right-hand speaker and only the right name filled, then displays the dialogue screen.
 */
namespace Brawler2D;

public class Dialogue_GrenadierMBIEnd_01 : IDialogueObj
{
    public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
    {
        DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

        dialogueScreen.ClearAllDialogue();

        dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_GrenadierMB_Sprite", "", "", "LOC_ID_NAME_NOT_BOB_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_GRENADIER_MB_END_1", 0.0f);
        
        // Repeats the identical SetPortraits call, so both lines are added with the same layout.
        dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_GrenadierMB_Sprite", "", "", "LOC_ID_NAME_NOT_BOB_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_GRENADIER_MB_END_2", 0.0f);

		game.ScreenManager.DisplayScreen( ScreenType.Dialogue, hostControllerIndex );
    }
}
