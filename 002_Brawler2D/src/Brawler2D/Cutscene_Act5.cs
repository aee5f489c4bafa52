/*
 * Act five card: it sets its strings. At the end it goes to Camp, or to Level_W03_01 when the host
 * player came from an act, then marks act five seen.
 */
using System.Collections.Generic;
using InputSystem2;
using FMOD;

namespace Brawler2D
{
    class Cutscene_Act5 : CutsceneActScreen
    {
        public Cutscene_Act5(GameController game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            SetActText("LOC_ID_ACT_ACT_05_TITLE");
            SetTitleText("LOC_ID_ACT_ACT_05_SUBTITLE", null);
            SetSynopsisText("LOC_ID_ACT_ACT_05_DESCRIPTION");
        }

        public override void EndCutscene()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            // The branch reads loadLevelFromAct before it is reset; with no host player, Camp is
            // used.
            if (player == null || player.loadLevelFromAct == false)
            {
                Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);
            }
            else
            {
                Game.ScreenManager.LoadScreen("Level_W03_01", hostControllerIndex);
            }

            if (player != null)
            {
                player.act5Seen = true;
                player.loadLevelFromAct = false;
            }
        }
    }
}
