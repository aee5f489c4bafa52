/*
 * Queues four right-side lines from one speaker, each preceded by the same SetPortraits call that
 * places a second portrait on the left with no left name, then displays the dialogue screen.
 */
namespace Brawler2D;

public class Dialogue_W02_TreasureHunter_01: IDialogueObj
{
    public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
    {
        DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

        dialogueScreen.ClearAllDialogue();

        dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_Hoplite_Sprite", "", "", "LOC_ID_NAME_HOPLITE_B_1", "");
        // The text IDs here start at 2 and run up to 5 across the four lines.
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_W02_TREASURE_2", 0.0f);

        dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_Hoplite_Sprite", "", "", "LOC_ID_NAME_HOPLITE_B_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_W02_TREASURE_3", 0.0f);

        dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_Hoplite_Sprite", "", "", "LOC_ID_NAME_HOPLITE_B_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_W02_TREASURE_4", 0.0f);
 
        dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_Hoplite_Sprite", "", "", "LOC_ID_NAME_HOPLITE_B_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_W02_TREASURE_5", 0.0f);

        // DisplayScreen is called only after all four lines are queued and passes the host
        // controller index the caller supplied.
        game.ScreenManager.DisplayScreen( ScreenType.Dialogue, hostControllerIndex );
    }
}
