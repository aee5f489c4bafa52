/*
 * Act two card: it sets its three strings. At the end it goes to Camp, or to
 * Cutscene_W02_LocationIntel_01 when the host player came from an act, then marks act two seen.
 */
using InputSystem2;
using System.Collections.Generic;
using FMOD;

namespace Brawler2D
{
    class Cutscene_Act2 : CutsceneActScreen
    {
        public Cutscene_Act2(GameController game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            SetActText("LOC_ID_ACT_ACT_02_TITLE");
            SetTitleText("LOC_ID_ACT_ACT_02_SUBTITLE", null);
            SetSynopsisText("LOC_ID_ACT_ACT_02_DESCRIPTION");
        }

        public override void EndCutscene()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            // The next screen is chosen before the flag is cleared below. A missing host player
            // means Camp.
            if (player == null || player.loadLevelFromAct == false)
            {
                Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);
            }
            else
            {
                Game.ScreenManager.LoadScreen("Cutscene_W02_LocationIntel_01", hostControllerIndex);
            }

            if (player != null)
            {
                player.act2Seen = true;
                player.loadLevelFromAct = false;
            }
        }
    }
}
