using System;
using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// Kills every enemy of the arena (at once when overrideDeathAnimation, else by knocking them down), then completes.
    /// </summary>
    public class KillAllEnemiesAction : LogicAction
    {
        private EnemyManager m_enemyManager;
        private bool m_overrideDeathAnimation;

        public KillAllEnemiesAction(EnemyManager enemyManager, bool overrideDeathAnimation) : base("Kill All Enemies Action")
        {
            m_enemyManager = enemyManager;
            m_overrideDeathAnimation = overrideDeathAnimation;
        }

        protected override void Execute()
        {
            m_enemyManager.KillAllEnemies(m_overrideDeathAnimation);
            ExecuteNext();
        }

        public override Object Clone()
        {
            return new KillAllEnemiesAction(m_enemyManager, m_overrideDeathAnimation);
        }

        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_enemyManager = null;

                base.Dispose();
            }
        }
    }
}
