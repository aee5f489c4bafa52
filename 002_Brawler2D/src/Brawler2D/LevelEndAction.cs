using System;
using JalmeVik;
using Tweener;

namespace Brawler2D
{
    /// <summary>
    /// Ends the stage, then completes: passed (the mission complete sequence, then the wrap up) or left through its
    /// exit (on to the stage to load, else back to the host's map).
    /// </summary>
    public class LevelEndAction : LogicAction
    {
        private ArenaScreen m_arenaScreen;
        private bool m_stageComplete;

        public LevelEndAction(ArenaScreen arenaScreen, bool stageComplete) : base("Level End Action")
        {
            m_arenaScreen = arenaScreen;
            m_stageComplete = stageComplete;
        }

        protected override void Execute()
        {
            if (m_stageComplete)
            {
                m_arenaScreen.RunMissionComplete();
            }
            else
            {
                Tween.RunFunction(0, m_arenaScreen, "ExitStage");
            }
            ExecuteNext();
        }

        public override Object Clone()
        {
            return new LevelEndAction(m_arenaScreen, m_stageComplete);
        }

        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_arenaScreen = null;

                base.Dispose();
            }
        }
    }
}
