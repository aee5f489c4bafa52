/*
 * Queues two right-side lines for one speaker name, changing the right portrait between them, then
 * displays the dialogue screen for the host controller index.
 */
namespace Brawler2D;

public class Dialogue_Turtle_FinalStrike_01 : IDialogueObj
{
    public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
    {
        DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

        dialogueScreen.ClearAllDialogue();

        dialogueScreen.SetPortraits("", "Portrait_TurtleWorry_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FINAL_STRIKE_1", 0.0f);

        // The sprite changes for the second line while the name slot keeps the same ID.
        dialogueScreen.SetPortraits("", "Portrait_TurtleTalk_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FINAL_STRIKE_2", 0.0f);

        game.ScreenManager.DisplayScreen( ScreenType.Dialogue, hostControllerIndex );
    }
}
