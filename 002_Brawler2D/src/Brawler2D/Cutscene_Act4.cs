/*
 * Act four card: it holds a recap dialogue. At the end it marks act four seen, then loads Camp
 * either with the recap or, from the Options screen, without it.
 */
using InputSystem2;
using System.Collections.Generic;
using FMOD;
using Tweener;

namespace Brawler2D
{
    class Cutscene_Act4 : CutsceneActScreen
    {
        private Dialogue_ActRecap_01 m_dialogueRecap;

        public Cutscene_Act4(GameController game)
            : base(game)
        {

        }

        public override IEnumerable<object> LoadContent()
        {
            // The recap object is created before the base load, so it exists for EndCutscene.
            m_dialogueRecap = new Dialogue_ActRecap_01();

            foreach (object obj in base.LoadContent())
                yield return null;
        }

        public override void Initialize()
        {
            base.Initialize();

            SetActText("LOC_ID_ACT_ACT_04_TITLE");
            SetTitleText("LOC_ID_ACT_ACT_04_SUBTITLE", null);
            SetSynopsisText("LOC_ID_ACT_ACT_04_DESCRIPTION");
        }

        public override void EndCutscene()
        {
            // The flags are set first, since both branches below leave for Camp.
            PlayerObj player = Game.PlayerManager.hostPlayer;
            if (player != null)
            {
                player.act4Seen = true;
                player.loadLevelFromAct = false;
            }

            // Outside Options, Camp is loaded 0.1s later by name through Tween, and the recap
            // dialogue starts at once. From Options, Camp loads immediately and no recap plays.
            if (Game.ScreenManager.CurrentScreenType != ScreenType.Options)
            {
                Tween.RunFunction(0.1f, Game.ScreenManager, "LoadScreen", "Camp", hostControllerIndex);
                m_dialogueRecap.RunDialogue(Game, hostControllerIndex, "");
            }
            else
            {
                Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);
            }
        }

        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                // Only the reference is dropped; the base class disposes the shared text and
                // sprites.
                m_dialogueRecap = null;

                base.Dispose();
            }
        }
    }
}
