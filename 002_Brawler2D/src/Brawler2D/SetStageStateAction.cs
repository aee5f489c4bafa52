using System;
using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// Sets the state of a stage (beaten, unlocked...) for every active player, then completes.
    /// </summary>
    public class SetStageStateAction : LogicAction
    {
        private GameController m_game;
        private string m_stageName;
        private StageState m_stageState;
        private bool m_overrideState;
        private bool m_applyOnlineCheck;
        private bool m_animate;

        public SetStageStateAction(GameController game, string stageName, StageState stageState, bool overrideState, bool applyOnlineCheck, bool animate)
            : base("Set Stage State Action")
        {
            m_game = game;
            m_stageName = stageName;
            m_stageState = stageState;
            m_overrideState = overrideState;
            m_applyOnlineCheck = applyOnlineCheck;
            m_animate = animate;
        }

        protected override void Execute()
        {
            m_game.PlayerManager.SetAllPlayerStageState(m_stageName, m_stageState, m_overrideState, m_applyOnlineCheck, m_animate);
            ExecuteNext();
        }

        public override Object Clone()
        {
            return new SetStageStateAction(m_game, m_stageName, m_stageState, m_overrideState, m_applyOnlineCheck, m_animate);
        }

        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_game = null;

                base.Dispose();
            }
        }
    }
}
