/*
 * Queues a six-line exchange: two right-side lines from one speaker, then lines that move between
 * left and right, with both portraits kept on screen once the left one appears and only the
 * current speaker's name slot filled; the dialogue screen is displayed at the end.
 */
namespace Brawler2D;

public class Dialogue_Turtle_FinalStrike_03 : IDialogueObj
{
    public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
    {
        DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

        dialogueScreen.ClearAllDialogue();

        dialogueScreen.SetPortraits("", "Portrait_TurtleSurprise_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FINAL_STRIKE_6", 0.0f);
        
        dialogueScreen.SetPortraits("", "Portrait_TurtleSurprise_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FINAL_STRIKE_7", 0.0f);

        // The first left-side line uses a different name ID from the two left-side lines after it,
        // while their left portrait sprites differ only by expression.
        dialogueScreen.SetPortraits("Portrait_ScorpionMad_Sprite", "Portrait_TurtleSurprise_Sprite", "", "LOC_ID_NAME_UNKNOWN_1", "", "");
        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_FINAL_STRIKE_8", 0.0f);

        // The right portrait changes here while the left portrait stays, and the name moves back
        // to the right slot.
        dialogueScreen.SetPortraits("Portrait_ScorpionMad_Sprite", "Portrait_TurtleHalf_Sprite", "", "", "LOC_ID_NAME_TURTLE_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_FINAL_STRIKE_9", 0.0f);

        dialogueScreen.SetPortraits("Portrait_ScorpionTalk_Sprite", "Portrait_TurtleHalf_Sprite", "", "LOC_ID_NAME_SCORPION_1", "", "");
        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_FINAL_STRIKE_10", 0.0f);

        dialogueScreen.SetPortraits("Portrait_ScorpionLaugh_Sprite", "Portrait_TurtleHalf_Sprite", "", "LOC_ID_NAME_SCORPION_1", "", "");
        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_FINAL_STRIKE_11", 0.0f);
        
        game.ScreenManager.DisplayScreen( ScreenType.Dialogue, hostControllerIndex );
    }
}
