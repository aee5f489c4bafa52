/*
 * Clears the dialogue screen, queues a single right-side line with one portrait and name, then
 * shows the screen to the host's controller.
 */
namespace Brawler2D
{
    public class Dialogue_LeechIntro_01 :IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogue = game.ScreenManager.getDialogueScreen();
            dialogue.ClearAllDialogue();
            dialogue.SetPortraits("", "Portrait_Leech_Sprite", "", "","LOC_ID_NAME_LEECH_B_1","");
            dialogue.AddRightDialogue("LOC_ID_CUTSCENE_LEECH_INTRO_1", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
