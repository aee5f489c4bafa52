
/*
 * Queues a thirty-one line exchange on the shared dialogue screen, then shows it for the host
 * controller. Each line is one SetPortraits call followed by one Add call. AddLeftDialogue is used
 * when the name key sits in the fourth slot, and AddRightDialogue when it sits in the fifth. The
 * right portrait is a Prometheus sprite on every line. The left portrait is empty on the first
 * line and then changes among the Tank, Fighter, Sniper and Engineer sprites.
 */
namespace Brawler2D
{
    public class Dialogue_PrometheusIntro_01 : IDialogueObj
    {
        #region IDialogueObj Members

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            // The screen object comes from the ScreenManager rather than being created here, so it
            // is cleared before anything is queued on it.
            DialogueScreen dialogueScreen = game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            //line 1
	        dialogueScreen.SetPortraits("", "Portrait_PrometheusTalk_Sprite", "", "", "LOC_ID_NAME_PEDDLER_1", "");
            // Lines one, three and five label the right speaker with the peddler name key,
            // although the sprite is already a Prometheus one.
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_1", 0f, true);


            //line 2
	        dialogueScreen.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_PrometheusTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            // The name key is in the fourth slot and the line goes through AddLeftDialogue. Keep
            // these two in step when a line is edited or moved.
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_2", 0f, true);

	        //line 3
	        dialogueScreen.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PEDDLER_1", "");
            // Every SetPortraits call here passes both portrait sprites, repeating the unchanged
            // one, so each line states its full portrait pair on its own.
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_3", 0f, true);

	        //line 4
	        dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_PrometheusThink_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_4", 0f, true);

	        //line 5
	        dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_PrometheusShrug_Sprite", "", "", "LOC_ID_NAME_PEDDLER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_5", 0f, true);

	        //line 6
	        dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_PrometheusAngry_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            // From this line onward, the right-side name key is the Prometheus key instead of the
            // peddler key.
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_6", 0f, true);

	        //line 7
	        dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_PrometheusShrug_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_7", 0f, true);

	        //line 8
	        dialogueScreen.SetPortraits("Portrait_FighterShrug_Sprite", "Portrait_PrometheusShrug_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            // When a new left speaker takes a line, the left sprite changes along with the name
            // key, here from Tank to Fighter.
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_8", 0f, true);

	        //line 9
	        dialogueScreen.SetPortraits("Portrait_FighterShrug_Sprite", "Portrait_PrometheusTalk_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_9", 0f, true);

	        //line 10
	        dialogueScreen.SetPortraits("Portrait_SniperBored_Sprite", "Portrait_PrometheusThink_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_10", 0f, true);

	        //line 11
	        dialogueScreen.SetPortraits("Portrait_SniperBored_Sprite", "Portrait_PrometheusShrug_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_11", 0f, true);

	        //line 12
	        dialogueScreen.SetPortraits("Portrait_SniperBored_Sprite", "Portrait_PrometheusTalk_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_12", 0f, true);

	        //line 13
	        dialogueScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            // The left sprite changes to a Fighter sprite even though this is a right-side line,
            // so the left portrait can change without the left side speaking. Its name slot stays
            // empty.
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_13", 0f, true);

	        //line 14
	        dialogueScreen.SetPortraits("Portrait_FighterOoh_Sprite", "Portrait_PrometheusThink_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            // The Fighter keeps the left slot but switches sprite again, now with the Fighter name
            // key in the fourth slot for a left-side line.
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_14", 0f, true);

	        //line 15
	        dialogueScreen.SetPortraits("Portrait_FighterShrug_Sprite", "Portrait_PrometheusTalk_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_15", 0f, true);

	        //line 16
	        dialogueScreen.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_PrometheusTalk_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_16", 0f, true);

	        //line 17
	        dialogueScreen.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_PrometheusShrug_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_17", 0f, true);

	        //line 18
	        dialogueScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_PrometheusTalk_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_18", 0f, true);

	        //line 19
	        dialogueScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_PrometheusShrug_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_19", 0f, true);

	        //line 20
	        dialogueScreen.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            // Lines twenty to twenty-two are all right-side lines. The left sprite switches from
            // Fighter to Engineer between lines twenty and twenty-one, while the name key stays
            // the Prometheus one.
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_20", 0f, true);

	        //line 21
	        dialogueScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_21", 0f, true);

	        //line 22
	        dialogueScreen.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_PrometheusThink_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            // This line passes exactly the same portraits and name key as line twenty-one, so only
            // the text key differs.
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_22", 0f, true);

	        //line 23
	        dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_PrometheusTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            // Tank returns on the left with a new sprite. The three right-side replies that follow
            // keep that sprite fixed while the Prometheus sprite varies.
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_23", 0f, true);

	        //line 24
	        dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_PrometheusAngry_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_24", 0f, true);

	        //line 25
	        dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_PrometheusShrug_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_25", 0f, true);

	        //line 26
	        dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_PrometheusTalk_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_26", 0f, true);

	        //line 27
	        dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_PrometheusTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            // This is the last left-side line. Lines twenty-eight to thirty-one all speak from the
            // right while the Tank sprite stays on the left.
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_27", 0f, true);

	        //line 28
	        dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_PrometheusShrug_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_28", 0f, true);

	        //line 29
	        dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_PrometheusAngry_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_29", 0f, true);

	        //line 30
	        dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_PrometheusAngry_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            // Same portrait pair and name key as line twenty-nine; only the text key changes.
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_30", 0f, true);

	        //line 31
	        dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_PrometheusShrug_Sprite", "", "", "LOC_ID_NAME_PROMETHEUS_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_PROMETHEUS_INTRO_31", 0f, true);

            // The screen is displayed only after all thirty-one lines are queued, so the whole
            // sequence is in place before it is shown for the host controller.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        #endregion
    }
}
