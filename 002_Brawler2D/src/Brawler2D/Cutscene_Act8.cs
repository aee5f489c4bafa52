/*
 * Act eight card: it sets its strings, always returns to Camp when it ends, and marks act eight
 * seen.
 */
using InputSystem2;
using System.Collections.Generic;
using FMOD;

namespace Brawler2D
{
    class Cutscene_Act8 : CutsceneActScreen
    {
        public Cutscene_Act8(GameController game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            SetActText("LOC_ID_ACT_ACT_08_TITLE");
            SetTitleText("LOC_ID_ACT_ACT_08_SUBTITLE", null);
            SetSynopsisText("LOC_ID_ACT_ACT_08_DESCRIPTION");
        }

        public override void EndCutscene()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            // Camp is loaded whatever loadLevelFromAct holds; the flag is only reset afterwards.
            Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);
            if (player != null)
            {
                player.act8Seen = true;
                player.loadLevelFromAct = false;
            }
        }
    }
}
