using System;
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using static BlitNet;

namespace Brawler2D
{
    /// <summary>
    /// A spawn that can run again and again (a squad of a looping script): when made it loads a pool of enemies, one
    /// at each spawn point (enemyIndexList, their indices in the EnemyManager); each run spawns one free enemy of the
    /// pool, reset, at its point, as soon as the spawn limit leaves room (at once with overrideSpawnLimit), then
    /// completes. A run that finds none free, or whose enemy needs more players than play, spawns nothing.
    /// </summary>
    public class SpawnResourcePooledEnemyAction : LogicAction, MNetUpdateMaster
    {
        private const int RNG_ID = 1130;

        private EnemyManager m_enemyManager;
        private ArenaScreen m_arenaScreen;
        private List<EnemyObj> m_enemyPool;
        private List<Vector2> m_spawnPoints;
        private List<int> m_enemyIndexList;
        private int m_level;
        private bool m_overrideSpawnLimit;
        private int m_poolIndex;

        public List<int> enemyIndexList { get { return m_enemyIndexList; } }

        public SpawnResourcePooledEnemyAction(EnemyManager enemyManager, ArenaScreen arenaScreen, EnemyType enemyType, List<Vector2> spawnPoints, int level, bool overrideSpawnLimit)
            : this(enemyManager, arenaScreen, spawnPoints, level, overrideSpawnLimit)
        {
            foreach (Vector2 spawnPoint in spawnPoints)
            {
                int index = enemyManager.PreloadEnemy(enemyType, spawnPoint);
                EnemyObj enemy = enemyManager.enemyArray[index];
                enemy.level = level;
                enemy.isResourcePooled = true;
                m_enemyPool.Add(enemy);
                m_enemyIndexList.Add(index);
            }
        }

        private SpawnResourcePooledEnemyAction(EnemyManager enemyManager, ArenaScreen arenaScreen, List<Vector2> spawnPoints, int level, bool overrideSpawnLimit)
            : base("Spawn Resource Pooled Enemy Action")
        {
            m_enemyManager = enemyManager;
            m_arenaScreen = arenaScreen;
            m_spawnPoints = spawnPoints;
            m_level = level;
            m_overrideSpawnLimit = overrideSpawnLimit;
            m_enemyPool = new List<EnemyObj>();
            m_enemyIndexList = new List<int>();
        }

        protected override void Execute()
        {
            // A random free enemy of the pool.
            m_poolIndex = -1;
            int freeCount = 0;
            for (int i = 0; i < m_enemyPool.Count; i++)
            {
                EnemyObj enemy = m_enemyPool[i];
                if (!enemy.Active && !enemy.isSpawning && cs.Blit.RNG.get(RNG_ID).RandomInt(0, freeCount++) == 0)
                {
                    m_poolIndex = i;
                }
            }

            if (m_poolIndex < 0 || m_enemyPool[m_poolIndex].requiredNumPlayers > m_arenaScreen.currentZone.numPlayersDetected)
            {
                ParentLogicSet.ExecuteNext(this, false);
                return;
            }
            Update(0);
        }

        public override void Update(float elapsedSeconds)
        {
            EnemyObj enemy = m_enemyPool[m_poolIndex];
            float aliveSummonValue = m_enemyManager.enemiesAliveTotalSummonValue;
            if (!m_overrideSpawnLimit && aliveSummonValue > 0 && aliveSummonValue + enemy.summonValue > m_enemyManager.enemySpawnLimit)
            {
                return;
            }

            if (Lobby.IsMaster && !enemy.Active && !enemy.isSpawning)
            {
                enemy.Reset(true, true);
                enemy.Position = m_spawnPoints[m_poolIndex];
                enemy.level = m_level;
                enemy.isScripted = true;
                enemy.reset = true;
                m_arenaScreen.currentZone.AddToEnemyList(enemy);
                m_arenaScreen.AddToCurrentEnemyList(enemy);
                m_enemyManager.ActivateEnemy(enemy, true);
            }
            ParentLogicSet.ExecuteNext(this, false);
        }

        public override Object Clone()
        {
            SpawnResourcePooledEnemyAction clone = new SpawnResourcePooledEnemyAction(m_enemyManager, m_arenaScreen, m_spawnPoints, m_level, m_overrideSpawnLimit);
            clone.m_enemyPool.AddRange(m_enemyPool);
            clone.m_enemyIndexList.AddRange(m_enemyIndexList);
            return clone;
        }

        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_enemyManager = null;
                m_arenaScreen = null;
                m_enemyPool = null;

                base.Dispose();
            }
        }
    }
}
