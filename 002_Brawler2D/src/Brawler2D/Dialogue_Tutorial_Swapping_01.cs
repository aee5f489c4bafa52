/*
 * Queues one right-side line with all six portrait and name arguments empty, then shows the
 * dialogue screen for the host's controller.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_Swapping_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogue = game.ScreenManager.getDialogueScreen();
            dialogue.ClearAllDialogue();
            dialogue.SetPortraits("", "", "", "","","");
            dialogue.AddRightDialogue("LOC_ID_TUTORIAL_SWAPPING_1", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
