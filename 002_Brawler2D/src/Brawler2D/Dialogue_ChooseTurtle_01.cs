/*
 * Queues a single right-side line for the Turtle choice under the Prometheus think portrait, then
 * opens the dialogue screen for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_ChooseTurtle_01 : IDialogueObj
    {
        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen diaScreen = game.ScreenManager.getDialogueScreen();
            // Clearing first keeps lines queued by an earlier dialogue out of this one.
            diaScreen.ClearAllDialogue();

            //Get Portraits
            diaScreen.SetPortraits("", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            diaScreen.AddRightDialogue("LOC_ID_CUTSCENE_CHOOSE_TURTLE_1", 0);

            //Set to display screen
            int hostIndex = hostControllerIndex;
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostIndex);
        }
    }
}
