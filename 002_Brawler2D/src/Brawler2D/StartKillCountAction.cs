using System;
using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// Starts counting kills from zero (see CheckKillCountReachedAction), then completes.
    /// </summary>
    public class StartKillCountAction : LogicAction
    {
        private EnemyManager m_enemyManager;

        public StartKillCountAction(EnemyManager enemyManager) : base("Start Kill Count Action")
        {
            m_enemyManager = enemyManager;
        }

        protected override void Execute()
        {
            m_enemyManager.StartCountingKills();
            ExecuteNext();
        }

        public override Object Clone()
        {
            return new StartKillCountAction(m_enemyManager);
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
