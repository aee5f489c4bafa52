/*
 * Queues three right-side lines, then shows the dialogue screen for the host's controller. The
 * first two use the same portrait and name, and the last has every slot empty.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_Board_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogue = game.ScreenManager.getDialogueScreen();
            dialogue.ClearAllDialogue();
            dialogue.SetPortraits("", "Portrait_Shopkeep_Sprite", "", "","LOC_ID_NAME_SHOPKEEP_1","");
            dialogue.AddRightDialogue("LOC_ID_TUTORIAL_BOARD_1", 0, true);
            dialogue.SetPortraits("", "Portrait_Shopkeep_Sprite", "", "","LOC_ID_NAME_SHOPKEEP_1","");
            dialogue.AddRightDialogue("LOC_ID_TUTORIAL_BOARD_2", 0, true);
            // All six arguments are empty, so the final line is queued with no portrait or name.
            dialogue.SetPortraits("", "", "", "","","");
            dialogue.AddRightDialogue("LOC_ID_TUTORIAL_BOARD_3", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
