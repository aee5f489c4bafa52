/*
 * Opening act card: it sets the act-one strings and clears all queued dialogue. At the end it goes
 * to Camp, or straight to Level_W01_02 when the host player came from an act, then marks act one
 * seen.
 */
using InputSystem2;
using System.Collections.Generic;
using FMOD;

namespace Brawler2D
{
    class Cutscene_Act1 : CutsceneActScreen
    {
        public Cutscene_Act1(GameController game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            SetActText("LOC_ID_ACT_ACT_01_TITLE");
            SetTitleText("LOC_ID_ACT_ACT_01_SUBTITLE", null);
            SetSynopsisText("LOC_ID_ACT_ACT_01_DESCRIPTION");

            var dialogue = Game.ScreenManager.getDialogueScreen();
            dialogue.ClearAllDialogue();
        }

        public override void EndCutscene()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            // The branch reads loadLevelFromAct before it is cleared below. With no host player it
            // falls back to Camp.
            if (player == null || player.loadLevelFromAct == false)
            {
                Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);
            }
            else
            {
                Game.ScreenManager.LoadScreen("Level_W01_02", hostControllerIndex);
            }

            if (player != null)
            {
                player.act1Seen = true;
                player.loadLevelFromAct = false;
            }
        }
    }
}
