/*
 * Plays a fifteen-line exchange that alternates between left-side tank and fighter lines and
 * right-side Prometheus lines. Before each line, SetPortraits gives both sprites and a name key,
 * and the screen is displayed after everything is queued.
 */
namespace Brawler2D
{
    public class Dialogue_Tutorial_WarmongerIntro_01 : IDialogueObj
    {
        /// <summary>
        /// These constants hold the portrait sprite names used below. They are referred to by these
        /// identifiers as they stand, including FghterHandshake.
        /// </summary>
        const string TankSipEyesClosed = "Portrait_TankSip_Sprite";
        const string TankSpitEyesClosed = "Portrait_TankSpit_Sprite";
        const string TankIrritated = "Portrait_TankIrritated_Sprite";
        const string TankSurprised = "Portrait_TankSurprise_Sprite";
        const string TankStern = "Portrait_TankStern_Sprite";
        const string FighterOoh = "Portrait_FighterOoh_Sprite";
        const string FghterHandshake = "Portrait_FighterHandShake_Sprite";
        const string PrometheusTalk = "Portrait_PrometheusTalk_Sprite";
        const string PrometheusShrug = "Portrait_PrometheusShrug_Sprite";
        const string PrometheusThinking = "Portrait_PrometheusThink_Sprite";

        public void RunDialogue(GameController game, int hostControllerIndex, string stageName)
        {
            DialogueScreen DS = game.ScreenManager.getDialogueScreen();

            DS.ClearAllDialogue();
            // The first line uses LOC_ID_NAME_UNKNOWN_1 with PrometheusTalk, while later
            // right-side lines pair Prometheus portraits with LOC_ID_NAME_PEDDLER_1.
            DS.SetPortraits("", PrometheusTalk, "", "", "LOC_ID_NAME_UNKNOWN_1", "");
            DS.AddRightDialogue("LOC_ID_TUTORIAL_WARMONGER_INTRO_1", 0.0f);
            // Each left-side line puts its speaker's name key in the fourth slot, and each
            // right-side line puts it in the fifth, with the other name slots empty. For example,
            // this tank line sets only the fourth slot, and the next right line sets only the
            // fifth.
            DS.SetPortraits(TankSipEyesClosed, PrometheusTalk, "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_TUTORIAL_WARMONGER_INTRO_2", 0.0f);
            DS.SetPortraits(TankSpitEyesClosed, PrometheusTalk, "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_TUTORIAL_WARMONGER_INTRO_3", 0.0f);
            DS.SetPortraits(TankSpitEyesClosed, PrometheusShrug, "", "", "LOC_ID_NAME_PEDDLER_1", "");
            DS.AddRightDialogue("LOC_ID_TUTORIAL_WARMONGER_INTRO_4", 0.0f);
            DS.SetPortraits(TankIrritated, PrometheusShrug, "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_TUTORIAL_WARMONGER_INTRO_5", 0.0f);
            DS.SetPortraits(TankIrritated, PrometheusThinking, "", "", "LOC_ID_NAME_PEDDLER_1", "");
            DS.AddRightDialogue("LOC_ID_TUTORIAL_WARMONGER_INTRO_6", 0.0f);
            DS.SetPortraits(FighterOoh, PrometheusThinking, "", "LOC_ID_NAME_FIGHTER_1", "", "");
            DS.AddLeftDialogue("LOC_ID_TUTORIAL_WARMONGER_INTRO_7", 0.0f);
            DS.SetPortraits(FighterOoh, PrometheusTalk, "", "", "LOC_ID_NAME_PEDDLER_1", "");
            DS.AddRightDialogue("LOC_ID_TUTORIAL_WARMONGER_INTRO_8", 0.0f);
            DS.SetPortraits(TankSurprised, PrometheusTalk, "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_TUTORIAL_WARMONGER_INTRO_9", 0.0f);
            DS.SetPortraits(TankSurprised, PrometheusTalk, "", "", "LOC_ID_NAME_PEDDLER_1", "");
            DS.AddRightDialogue("LOC_ID_TUTORIAL_WARMONGER_INTRO_10", 0.0f);
            DS.SetPortraits(TankStern, PrometheusTalk, "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_TUTORIAL_WARMONGER_INTRO_11", 0.0f);
            DS.SetPortraits(TankStern, PrometheusShrug, "", "", "LOC_ID_NAME_PEDDLER_1", "");
            DS.AddRightDialogue("LOC_ID_TUTORIAL_WARMONGER_INTRO_12", 0.0f);
            // The fighter handshake line is followed at once by another left-side tank line, the
            // only place where two left-side lines run back to back.
            DS.SetPortraits(FghterHandshake, PrometheusShrug, "", "LOC_ID_NAME_FIGHTER_1", "", "");
            DS.AddLeftDialogue("LOC_ID_TUTORIAL_WARMONGER_INTRO_13", 0.0f);
            DS.SetPortraits(TankIrritated, PrometheusShrug, "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_TUTORIAL_WARMONGER_INTRO_14", 0.0f);
            // Every slot is emptied so the closing right-side line is added with no portrait and
            // no name.
            DS.SetPortraits("", "", "", "", "", "");
            DS.AddRightDialogue("LOC_ID_TUTORIAL_WARMONGER_INTRO_15", 0.0f);

            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
