/*
 * Queues two right-side lines under one speaker name, swapping the right portrait sprite before
 * the second line, then opens the dialogue screen for the host controller index.
 */
namespace Brawler2D;

public class Dialogue_LelantosHelpSniper: IDialogueObj
{
    public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
    {
        DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

        dialogueScreen.ClearAllDialogue();

        dialogueScreen.SetPortraits("", "Portrait_ScorpionSurprise_Sprite", "", "", "LOC_ID_NAME_SCORPION_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_HELP_SNIPER_1", 0.0f);

        // A new SetPortraits call is needed here to change the sprite, since the name stays the
        // same.
        dialogueScreen.SetPortraits("", "Portrait_ScorpionMad_Sprite", "", "", "LOC_ID_NAME_SCORPION_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_LELANTOS_HELP_SNIPER_2", 0.0f);
        
        game.ScreenManager.DisplayScreen( ScreenType.Dialogue, hostControllerIndex);
    }
}
