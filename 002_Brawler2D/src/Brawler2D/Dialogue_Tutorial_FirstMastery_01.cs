/*
 * Clears the dialogue screen and queues one centred mastery tutorial line, with a container
 * portrait and a tutorial name key in the sixth slot, then displays the screen.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_FirstMastery_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.ClearAllDialogue();
            DS.SetPortraits("", "", "UI_Tutorial_Mastery_Container", "", "", "LOC_ID_NAME_TUT_MASTERY_1");
            DS.AddCentreDialogue("LOC_ID_TUTORIAL_FIRST_MASTERY_1", 0.0f);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
