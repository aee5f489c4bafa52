/*
 * Queues two centred tutorial lines using the same container sprite and centre name key, then
 * shows the dialogue screen for the host's controller.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_Shields_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogue = game.ScreenManager.getDialogueScreen();
            dialogue.ClearAllDialogue();
            // The container and name take the third and sixth slots, the ones this scene pairs
            // with AddCentreDialogue.
            dialogue.SetPortraits("", "", "UI_TutorialBarriers_Container", "","","LOC_ID_NAME_TUT_SHIELDS_1");
            dialogue.AddCentreDialogue("LOC_ID_TUTORIAL_SHIELDS_1", 0, true);

            dialogue.SetPortraits("", "", "UI_TutorialBarriers_Container", "","","LOC_ID_NAME_TUT_SHIELDS_1");
            dialogue.AddCentreDialogue("LOC_ID_TUTORIAL_SHIELDS_2", 0, true);
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
