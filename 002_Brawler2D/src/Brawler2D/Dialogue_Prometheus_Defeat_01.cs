
/*
 * Queues fifteen lines between a Tank speaker on the left and Prometheus on the right, then shows
 * the shared dialogue screen for the host controller. Each SetPortraits call fills only the
 * speaking side's sprite and name key and passes the other side empty, so the call never carries
 * two portraits at once.
 */
namespace Brawler2D
{
    public class Dialogue_Prometheus_Defeat_01 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            // Clearing comes before DarkenPortraits and before the first line. DarkenPortraits is
            // called only once in this method, with three flags, before any line is queued.
            dialogueScreen.ClearAllDialogue();

            //line 1
            dialogueScreen.DarkenPortraits(false,true,true);
            dialogueScreen.SetPortraits("", "Portrait_PrometheusAngry_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            // Prometheus speaks first with an empty left sprite slot, and the name key in the
            // fifth slot matches AddRightDialogue.
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_DEFEAT_1", 0f, true);

            dialogueScreen.SetPortraits("", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_DEFEAT_2", 0f, true);

            dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            // When Tank speaks, both the right sprite slot and the right name slot are passed
            // empty, so only the Tank portrait is named for this line.
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_DEFEAT_3", 0f, true);

            dialogueScreen.SetPortraits("", "Portrait_PrometheusAngry_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_DEFEAT_4", 0f, true);

            dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_DEFEAT_5", 0f, true);

            dialogueScreen.SetPortraits("", "Portrait_PrometheusAngry_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_DEFEAT_6", 0f, true);

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_DEFEAT_7", 0f, true);

            dialogueScreen.SetPortraits("", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_DEFEAT_8", 0f, true);

            dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_DEFEAT_9", 0f, true);

            dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            // Tank has two lines in a row here, differing only in sprite. After them, the last
            // five lines all go to Prometheus on the right, alternating between the Think and
            // Shrug sprites.
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_DEFEAT_10", 0f, true);

            dialogueScreen.SetPortraits("", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_DEFEAT_11", 0f, true);

            dialogueScreen.SetPortraits("", "Portrait_PrometheusShrug_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_DEFEAT_12", 0f, true);

            dialogueScreen.SetPortraits("", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_DEFEAT_13", 0f, true);

            dialogueScreen.SetPortraits("", "Portrait_PrometheusShrug_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_DEFEAT_14", 0f, true);

            dialogueScreen.SetPortraits("", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_DEFEAT_15", 0f, true);


            // The screen is shown only after all fifteen lines are queued.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
