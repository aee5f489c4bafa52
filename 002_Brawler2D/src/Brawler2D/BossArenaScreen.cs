/*
 * Runs a boss arena in which the normal music is stopped and a boss-fight snapshot plays while the
 * screen is active. On each update, before the base arena logic runs, it feeds the boss's
 * remaining health into the music event's "bosshealth" parameter as a whole percentage. m_boss is
 * not assigned here, so until it is set the intensity update does nothing.
 */
using FMOD.Studio;

namespace Brawler2D
{
    internal class BossArenaScreen : ArenaScreen
    {
        /// <summary>
        /// Last percentage sent to the music parameter. It starts at 0, so the first non-zero
        /// health reading is always sent.
        /// </summary>
        private int m_bossStoredHealth;

        protected EnemyObj m_boss;
        private EventInstance m_bossSnapshot;

        public BossArenaScreen(GameController game)
            : base(game)
        {
        }

        public override void OnEnter()
        {
            base.OnEnter();
            // The regular music is cut off at once, before the snapshot starts.
            StopMusic(STOP_MODE.IMMEDIATE);
            m_bossSnapshot = GameController.soundManager.PlayEvent("snapshot:/boss_fight");
        }

        public override void OnExit()
        {
            GameController.soundManager.StopEvent(m_bossSnapshot);
            base.OnExit();
        }

        public override void Update(float elapsedSeconds)
        {
            UpdateMusicIntensity();
            base.Update(elapsedSeconds);
        }

        private void UpdateMusicIntensity()
        {
            // Update music intensity based on boss health
            if (m_boss != null && BrawlerScreen.musicEvent != null && !disableAutoIntensity)
            {
                float bossHp = m_boss.CurrentHealth / m_boss.MaxHealth;
                // Sends only when the truncated percentage changes. For example, a ratio of 0.756
                // sends 75, and later damage that still truncates to 75 sends nothing.
                if (m_bossStoredHealth != (int)(bossHp * 100))
                {
                    m_bossStoredHealth = (int)(bossHp * 100);
                    BrawlerScreen.musicEvent.setParameterValue("bosshealth", m_bossStoredHealth);
                }
            }
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_boss = null;
                // Unlike OnExit, disposal stops the snapshot immediately.
                GameController.soundManager.StopEvent(m_bossSnapshot, STOP_MODE.IMMEDIATE);
                m_bossSnapshot = null;
                base.Dispose();
            }
        }
    }
}
