/*
 * Queues two right-side lines for the spinner under one repeated portrait, then opens the dialogue
 * screen for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_GiantHedge_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            diaScreen.ClearAllDialogue();

            //Get Portraits
            diaScreen.SetPortraits("", "Portrait_SpinnerMB_Sprite", "", "", "LOC_ID_NAME_SPINNER_MB_1", "");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_GIANT_HEDGE_1", 0);
            diaScreen.SetPortraits("", "Portrait_SpinnerMB_Sprite", "", "", "LOC_ID_NAME_SPINNER_MB_1", "");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_GIANT_HEDGE_2", 0);

            //Set to display screen
            int hostIndex = hostControllerIndex;
            // The screen is shown only after both lines are queued, rather than between them.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostIndex);
        }
    }
}
