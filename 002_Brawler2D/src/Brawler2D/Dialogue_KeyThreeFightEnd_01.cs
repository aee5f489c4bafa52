/*
 * Queues a right-side line followed by two left-side lines, keeping both portraits on screen while
 * the name moves from the right slot to the left with the speaker, then displays the dialogue
 * screen.
 */
namespace Brawler2D;

public class Dialogue_KeyThreeFightEnd_01 : IDialogueObj
{
    public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
    {
        DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();

        dialogueScreen.ClearAllDialogue();

        dialogueScreen.SetPortraits("", "Portrait_FighterNice_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
        dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_KEY_THREE_FIGHT_END_1", 0.0f);

        // The right portrait is kept while its name is cleared and the left name is filled.
        dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_FighterNice_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_KEY_THREE_FIGHT_END_2", 0.0f);

        dialogueScreen.SetPortraits("Portrait_TankSip_Sprite", "Portrait_FighterNice_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
        dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_KEY_THREE_FIGHT_END_3", 0.0f);
		
		game.ScreenManager.DisplayScreen( ScreenType.Dialogue, hostControllerIndex );
    }
}
