/*
 * Builds a two-line recap from one left-side speaker on the ScreenManager's dialogue screen and
 * then displays that screen for the host controller. The screen is cleared before the first
 * portrait is set, and only the left portrait sprite changes between the two lines.
 */
namespace Brawler2D
{
    public class Dialogue_ActRecap_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_ACT_RECAP_1");
            dialogueScreen.SetPortraits("Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_ACT_RECAP_2");
            
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
