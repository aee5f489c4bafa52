/*
 * Builds a two-line conversation spoken from the right, changing the right-hand portrait sprite
 * between lines while keeping the same name, then opens the dialogue screen for the host
 * controller index.
 */
namespace Brawler2D;

public class Dialogue_DesertFirstTime_02: IDialogueObj
{
    public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
    {
        DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

        dialogueScreen.ClearAllDialogue();

        dialogueScreen.SetPortraits("", "Portrait_ScorpionLaugh_Sprite", "", "", "LOC_ID_NAME_SCORPION_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_DESERT_FIRST_TIME_3", 0.0f);

        // SetPortraits is called again before the next line with a different right-hand sprite and
        // the same name.
        dialogueScreen.SetPortraits("", "Portrait_ScorpionMad_Sprite", "", "", "LOC_ID_NAME_SCORPION_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_DESERT_FIRST_TIME_4", 0.0f);

        game.ScreenManager.DisplayScreen( ScreenType.Dialogue, hostControllerIndex );
    }
}
