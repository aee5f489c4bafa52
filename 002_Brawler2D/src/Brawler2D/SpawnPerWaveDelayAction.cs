/*
 * Delays a logic sequence in the arena's spawn flow. Execute chooses the wait: the value last
 * written through delayCounter, otherwise a random time between the minimum and maximum, or the
 * minimum alone. It then scales that wait by a factor indexed by detected player count. Update
 * counts the wait down and advances early when live enemies drop below a per-player-count minimum.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public class SpawnPerWaveDelayAction : LogicAction
    {
        private float m_minDelayDuration;
        private float m_maxDelayDuration;
        private float m_delayCounter;
        private bool m_delayModified;
        private float m_storedDelayChange;
        private ArenaScreen m_arenaScreen;

        /// <summary>
        /// Writing here also stores the value as an override, so later Execute calls and Clone
        /// reuse it instead of rolling a new delay.
        /// </summary>
        public float delayCounter {get {return m_delayCounter;} set { m_delayCounter = value; m_storedDelayChange = value; m_delayModified = true; }}

        /// <summary>
        /// The maximum stays 0 here, so a positive delay never counts as a range: a delay of 2
        /// gives a wait of 2 before scaling.
        /// </summary>
        public SpawnPerWaveDelayAction(float delayInSecs, ArenaScreen arenaScreen)
            : base("Spawn Per Wave Delay Action")
        {
            m_minDelayDuration = delayInSecs;
            m_delayCounter = 0;
            m_delayModified = false;
            m_arenaScreen = arenaScreen;
        }

        public SpawnPerWaveDelayAction(float minDelayInSecs, float maxDelayInSecs, ArenaScreen arenaScreen)
            : base("Spawn Per Wave Delay Action")
        {
            m_minDelayDuration = minDelayInSecs;
            m_maxDelayDuration = maxDelayInSecs;
            m_delayModified = false;
            m_arenaScreen = arenaScreen;
        }

        /// <summary>
        /// X is the minimum and Y the maximum.
        /// </summary>
        public SpawnPerWaveDelayAction(Vector2 randSecs, ArenaScreen arenaScreen)
            : base("Spawn Per Wave Delay Action")
        {
            m_minDelayDuration = randSecs.X;
            m_maxDelayDuration = randSecs.Y;
            m_delayModified = false;
            m_arenaScreen = arenaScreen;
        }

        protected override void Execute()
        {
            sequenceType = SequenceType.Serial;

            if (!m_delayModified)
            {
                // If the max delay is greater than the min delay, we're using randomization. If not, just use the delay
                // that was set
                if (m_maxDelayDuration > m_minDelayDuration)
                    m_delayCounter = cs.Blit.RNG.get(513).RandomFloat(m_minDelayDuration, m_maxDelayDuration);
                else
                    m_delayCounter = m_minDelayDuration;
            }
            else
            {
                m_delayCounter = m_storedDelayChange;
            }

            // Both tables are indexed by player count minus one, so at least one detected player
            // is expected.
            int numPlayersDetected = m_arenaScreen.currentZone.numPlayersDetected;
            float addiDelay = EnemyEV.ENEMY_CDSPAWN_MOD[numPlayersDetected-1];
            // For example, a 3 second wait with a factor of 1.5 becomes 4.5 seconds.
            m_delayCounter *= addiDelay;
        }

        public override void Update(float elapsedSeconds)
        {
            int numPlayersDetected = m_arenaScreen.currentZone.numPlayersDetected;
            int currentEnemiesAlive = m_arenaScreen.currentZone.enemiesAlive;
            int minEnemies = EnemyEV.ENEMY_SPAWN_MINIMUM[numPlayersDetected - 1];

            // Too few enemies alive means the next action runs at once, without waiting out the
            // delay.
            if (currentEnemiesAlive < minEnemies)
            {
                ExecuteNext();
                return;
            }


            m_delayCounter -= elapsedSeconds;

            if (m_delayCounter <= 0)
            {
                ExecuteNext();
            }
        }

        public override object Clone()
        {
            // An override is cloned as a fixed delay, so the copy no longer counts as modified.
            if (m_delayModified)
                return new SpawnPerWaveDelayAction(m_storedDelayChange, m_arenaScreen);
            else
                return new SpawnPerWaveDelayAction(m_minDelayDuration, m_maxDelayDuration, m_arenaScreen);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_arenaScreen = null;
                base.Dispose();
            }
        }
    }
}
