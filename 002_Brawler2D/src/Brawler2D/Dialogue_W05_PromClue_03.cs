/*
 * Shows note three's container and clue text on the centre slot, then opens the dialogue screen
 * for the host controller, without the clouds flag or the skill reset that the monolith version
 * applies.
 */
namespace Brawler2D
{
    public class Dialogue_W05_PromClue_03 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();
            diaScreen.SetPortraits("", "", "UI_PromFull_W05_Note_03_Container", "", "", "LOC_ID_NAME_NOTE_1");
            diaScreen.AddCentreDialogue("LOC_ID_PROMNOTE_W05_CLUE_3", 0);

            //Set to display screen
            int hostIndex = hostControllerIndex;
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostIndex);
        }
    }
}
