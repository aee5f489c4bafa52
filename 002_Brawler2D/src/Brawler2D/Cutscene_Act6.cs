/*
 * Act six card: it sets its strings, always returns to Camp when it ends, and marks act six seen.
 */
using System.Collections.Generic;
using InputSystem2;
using FMOD;

namespace Brawler2D
{
    class Cutscene_Act6 : CutsceneActScreen
    {
        public Cutscene_Act6(GameController game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            SetActText("LOC_ID_ACT_ACT_06_TITLE");
            SetTitleText("LOC_ID_ACT_ACT_06_SUBTITLE", null);
            SetSynopsisText("LOC_ID_ACT_ACT_06_DESCRIPTION");
        }

        public override void EndCutscene()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            // The destination does not depend on loadLevelFromAct here; the flag is only cleared.
            Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);

            if (player != null)
            {
                player.act6Seen = true;
                player.loadLevelFromAct = false;
            }
        }
    }
}
