/*
 * A sequence step that waits until the enemy manager's counted kills reach a set number and then
 * lets its parent logic set continue. Execute does nothing. The check runs in Update, which tests
 * the threshold each time it is called and calls ExecuteNext on the parent once the threshold is
 * met.
 */
using System;
using JalmeVik;

namespace Brawler2D
{
    public class CheckKillCountReachedAction : LogicAction, MNetUpdateMaster
    {
        private EnemyManager m_enemyManager;
        /// <summary>
        /// The kill threshold fixed at construction. Clone copies it together with the manager
        /// reference.
        /// </summary>
        private int m_numEnemiesToKill;

        public CheckKillCountReachedAction(EnemyManager enemyManager, int numEnemiesToKill) : base("Check Kill Count Reached Action")
        {
            m_enemyManager = enemyManager;
            m_numEnemiesToKill = numEnemiesToKill;
        }

        protected override void Execute()
        {

        }

        //overriden over execute next to not slow down ActionSequenceController
        public override void Update(float elapsedSeconds)
        {
            // The test uses >=, so a count that overshoots still passes. For example, with a
            // threshold of 10, a count of 12 passes.
            if (m_enemyManager.countedEnemiesKilled >= m_numEnemiesToKill)
            {
                // Passes this action and false to the parent set's ExecuteNext.
                this.ParentLogicSet.ExecuteNext(this, false);
            }
        }

        public override object Clone()
        {
            CheckKillCountReachedAction action = new CheckKillCountReachedAction(m_enemyManager, m_numEnemiesToKill);
            return action;
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_enemyManager = null;
                base.Dispose();
            }
        }
    }
}
