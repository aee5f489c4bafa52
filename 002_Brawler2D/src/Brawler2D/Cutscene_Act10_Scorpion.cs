/*
 * Scorpion ending card: it sets its three strings and then opens the credits screen. It uses the
 * host player's controller index if there is a host, else hostControllerIndex.
 */
using InputSystem2;
using System.Collections.Generic;
using FMOD;

namespace Brawler2D
{
    class Cutscene_Act10_Scorpion : CutsceneActScreen
    {
        public Cutscene_Act10_Scorpion(GameController game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            SetActText("LOC_ID_ACT_ACT_10_SCORPION_TITLE");
            SetTitleText("LOC_ID_ACT_ACT_10_SCORPION_SUBTITLE", null);
            SetSynopsisText("LOC_ID_ACT_ACT_10_SCORPION_DESCRIPTION");
        }

        public override void EndCutscene()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            Game.ScreenManager.LoadScreen(ScreenType.Credits, "", player != null ? (int)player.controllerIndex : hostControllerIndex);
            if (player != null)
            {
                // Only loadLevelFromAct is cleared; no act-seen flag exists for this ending.
                player.loadLevelFromAct = false;
            }
        }
    }
}
