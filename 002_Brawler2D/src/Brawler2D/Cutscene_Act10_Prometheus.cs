/*
 * Prometheus ending card: after its strings it loads the Cutscene_W99_End_01 screen, not the
 * credits. It passes the host player's controller index when present, otherwise
 * hostControllerIndex.
 */
using InputSystem2;
using System.Collections.Generic;
using FMOD;

namespace Brawler2D
{
    class Cutscene_Act10_Prometheus : CutsceneActScreen
    {
        public Cutscene_Act10_Prometheus(GameController game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            SetActText("LOC_ID_ACT_ACT_10_PROMETHEUS_TITLE");
            SetTitleText("LOC_ID_ACT_ACT_10_PROMETHEUS_SUBTITLE", null);
            SetSynopsisText("LOC_ID_ACT_ACT_10_PROMETHEUS_DESCRIPTION");
        }

        public override void EndCutscene()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            Game.ScreenManager.LoadScreen("Cutscene_W99_End_01", player != null ? (int)player.controllerIndex : hostControllerIndex);

            if (player != null)
            {
                // Only the level-from-act flag is reset; no act-seen flag is recorded.
                player.loadLevelFromAct = false;
            }
        }
    }
}
