using System;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    /// <summary>
    /// Loads its enemy when made (enemyCreated, inactive at the spawn position), and when run spawns it into the arena
    /// as soon as the enemies alive leave room for it under the spawn limit (at once with overrideSpawnLimit), then
    /// completes. An enemy that its zone killed for needing more players is not spawned.
    /// </summary>
    public class SpawnEnemyAction : LogicAction, MNetUpdateMaster
    {
        private EnemyManager m_enemyManager;
        private ArenaScreen m_arenaScreen;
        private EnemyObj m_enemyCreated;
        private bool m_overrideSpawnLimit;

        public EnemyObj enemyCreated { get { return m_enemyCreated; } }

        public SpawnEnemyAction(EnemyManager enemyManager, ArenaScreen arenaScreen, EnemyType enemyType, Vector2 position, int level, bool overrideSpawnLimit)
            : this(enemyManager, arenaScreen, enemyManager.enemyArray[enemyManager.PreloadEnemy(enemyType, position)], overrideSpawnLimit)
        {
            m_enemyCreated.level = level;
        }

        private SpawnEnemyAction(EnemyManager enemyManager, ArenaScreen arenaScreen, EnemyObj enemy, bool overrideSpawnLimit)
            : base("Spawn Enemy Action")
        {
            m_enemyManager = enemyManager;
            m_arenaScreen = arenaScreen;
            m_enemyCreated = enemy;
            m_overrideSpawnLimit = overrideSpawnLimit;
        }

        protected override void Execute()
        {
            Update(0);
        }

        public override void Update(float elapsedSeconds)
        {
            if (!m_enemyCreated.IsKilled)
            {
                float aliveSummonValue = m_enemyManager.enemiesAliveTotalSummonValue;
                if (!m_overrideSpawnLimit && aliveSummonValue > 0 &&
                    aliveSummonValue + m_enemyCreated.summonValue > m_enemyManager.enemySpawnLimit)
                {
                    return;
                }

                m_arenaScreen.AddToCurrentEnemyList(m_enemyCreated);
                m_enemyManager.ActivateEnemy(m_enemyCreated, true);
            }

            ParentLogicSet.ExecuteNext(this, false);
        }

        public override Object Clone()
        {
            return new SpawnEnemyAction(m_enemyManager, m_arenaScreen, m_enemyCreated, m_overrideSpawnLimit);
        }

        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_enemyManager = null;
                m_arenaScreen = null;
                m_enemyCreated = null;

                base.Dispose();
            }
        }
    }
}
