
/*
 * Queues two right-side Prometheus lines with no left portrait on the shared dialogue screen, then
 * shows it for the host controller.
 */
namespace Brawler2D
{
    public class Dialogue_Prometheus_BeforeFight_01 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            //line 1
            dialogueScreen.SetPortraits("", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_BEFORE_FIGHT_1", 0f, true);

            //line 2
            dialogueScreen.SetPortraits("", "Portrait_PrometheusAngry_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            // Only the right sprite changes between the two lines. The name key and the empty left
            // slot are passed again each time.
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_BEFORE_FIGHT_2", 0f, true);


            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
