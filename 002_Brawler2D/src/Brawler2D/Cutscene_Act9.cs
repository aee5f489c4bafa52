/*
 * Act nine card: it sets its strings. At the end it goes to Camp, or to Map_Nexus_03 when the host
 * player came from an act, then marks act nine seen.
 */
using InputSystem2;
using System.Collections.Generic;
using FMOD;

namespace Brawler2D
{
    class Cutscene_Act9 : CutsceneActScreen
    {
        public Cutscene_Act9(GameController game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            SetActText("LOC_ID_ACT_ACT_09_TITLE");
            SetTitleText("LOC_ID_ACT_ACT_09_SUBTITLE", null);
            SetSynopsisText("LOC_ID_ACT_ACT_09_DESCRIPTION");
        }

        public override void EndCutscene()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            // loadLevelFromAct is checked before being cleared below; with no host player, Camp is
            // loaded.
            if (player == null || player.loadLevelFromAct == false)
            {
                Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);
            }
            else
            {
                Game.ScreenManager.LoadScreen("Map_Nexus_03", hostControllerIndex);
            }

            if (player != null)
            {
                player.act9Seen = true;
                player.loadLevelFromAct = false;
            }
        }
    }
}
