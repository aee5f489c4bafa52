/*
 * Clears the dialogue screen and queues one centred indicators tutorial line with a container
 * portrait. The name slots stay empty. It then displays the screen.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_Indicators_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.ClearAllDialogue();

            DS.SetPortraits("", "", "UI_TutorialIndicators_Container", "", "", "");
            DS.AddCentreDialogue("LOC_ID_TUTORIAL_INDICATORS_1", 0.0f);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
