/*
 * Shows one centred note on the ScreenManager's dialogue screen for the host controller. addClouds
 * is set to true before the screen is cleared and filled. Only the third sprite slot and the sixth
 * name slot are used.
 */
namespace Brawler2D
{
    public class Dialogue_W03_PromNote_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.addClouds = true;
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "", "UI_PromFiller_Container", "", "", "LOC_ID_NAME_NOTE_1");
            dialogueScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W03_NOTE_1");
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
