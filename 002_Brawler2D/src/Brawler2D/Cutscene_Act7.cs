/*
 * Act seven card: its subtitle font size comes from a locale resource. At the end it goes to Camp
 * or, when arriving from an act, to Map_World_05, then marks act seven seen.
 */
using System.Collections.Generic;
using InputSystem2;
using FMOD;

namespace Brawler2D
{
    class Cutscene_Act7 : CutsceneActScreen
    {
        public Cutscene_Act7(GameController game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            SetActText("LOC_ID_ACT_ACT_07_TITLE");
            SetTitleText("LOC_ID_ACT_ACT_07_SUBTITLE", "LOC_UI_ID_ACT_ACT_07_SUBTITLE_FONT_SIZE");
            SetSynopsisText("LOC_ID_ACT_ACT_07_DESCRIPTION");
        }

        public override void EndCutscene()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            // The destination is picked before loadLevelFromAct is cleared below; with no host
            // player, Camp is used.
            if (player == null || player.loadLevelFromAct == false)
            {
                Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);
            }
            else
            {
                Game.ScreenManager.LoadScreen("Map_World_05", hostControllerIndex);
            }

            if (player != null)
            {
                player.act7Seen = true;
                player.loadLevelFromAct = false;
            }
        }

        /// <summary>
        /// Sets the quoted subtitle and its resource font size again ahead of the base refresh, so
        /// the size is not lost when text is refreshed.
        /// </summary>
        public override void RefreshTextObjs()
        {
            SetTitleText("LOC_ID_ACT_ACT_07_SUBTITLE", "LOC_UI_ID_ACT_ACT_07_SUBTITLE_FONT_SIZE");
            base.RefreshTextObjs();
        }
    }
}
