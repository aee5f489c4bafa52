/*
 * Clears the ScreenManager's dialogue screen, fills only the third sprite slot and sixth name
 * slot, adds one centred line, and then displays the screen for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_W03_PromClue_04 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "", "UI_PromFull_W03_Note_02_Container", "", "", "LOC_ID_NAME_NOTE_1");
            dialogueScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W03_CLUE_4");
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
