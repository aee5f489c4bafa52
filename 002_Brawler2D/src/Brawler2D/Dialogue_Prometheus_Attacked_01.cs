
/*
 * Queues seven lines between a Tank speaker on the left and Prometheus on the right on the shared
 * dialogue screen, then shows it for the host controller. Only the first line leaves the left
 * sprite empty.
 */
namespace Brawler2D
{
    public class Dialogue_Prometheus_Attacked_01 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            //line 1
            dialogueScreen.SetPortraits("", "Portrait_PrometheusAngry_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_ATTACKED_1", 0f, true);

            dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "Portrait_PrometheusAngry_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            // The two Tank lines each pass their own sprite, with the Tank name key in the fourth
            // slot, and go through AddLeftDialogue.
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_ATTACKED_2", 0f, true);

            dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_PrometheusAngry_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_ATTACKED_3", 0f, true);

            dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_PrometheusAngry_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_ATTACKED_4", 0f, true);

            dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_PrometheusShrug_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_ATTACKED_5", 0f, true);

            dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_PrometheusAngry_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            // The text keys run from 1 to 5 and then 7 and 8; only these seven are queued, in this
            // order.
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_ATTACKED_7", 0f, true);

            dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_PrometheusAngry_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            // Same portraits and name key as the line before; only the text key differs.
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_ATTACKED_8", 0f, true);

            // Display comes last, after every line is queued.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
