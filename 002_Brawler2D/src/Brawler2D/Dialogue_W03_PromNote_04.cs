/*
 * Displays a single centred note on the ScreenManager's dialogue screen for the host controller.
 * addClouds is set before the clear, and only the third sprite slot and the sixth name slot
 * receive values.
 */
namespace Brawler2D
{
    public class Dialogue_W03_PromNote_04 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.addClouds = true;
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "", "UI_PromFull_W03_Note_02_Container", "", "", "LOC_ID_NAME_NOTE_1");
            dialogueScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W04_NOTE_4");
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
