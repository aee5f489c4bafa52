/*
 * Shows note two on the centre slot with its note text rather than its clue text, then opens the
 * dialogue screen for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_W05_PromNote_02 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            // Set before the clear, as in the monolith dialogues.
            diaScreen.addClouds = true;
            diaScreen.ClearAllDialogue();
            diaScreen.SetPortraits("", "", "UI_PromFull_W05_Note_02_Container", "", "", "LOC_ID_NAME_NOTE_1");
            diaScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W05_NOTE_2", 0);

            //Set to display screen
            int hostIndex = hostControllerIndex;
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostIndex);
        }
    }
}
