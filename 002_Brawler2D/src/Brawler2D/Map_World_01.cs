using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// The map of the first world. While its secret plays (Secrets.W01S02, which ends it with SecretAnimationComplete)
    /// the map takes no input.
    /// </summary>
    class Map_World_01 : MapScreen
    {
        public bool m_isPlayingSecret;

        public Map_World_01(GameController game) : base(game)
        {
            m_enemySpawnLimit = new float[] { 3.5f, 4f, 4f, 4.5f };
            m_enemyStartLevel = 0;

            m_defaultSongType = SongType.World1_Map;
        }

        public override void OnEnter()
        {
            m_isPlayingSecret = false;
            base.OnEnter();
        }

        public void SecretAnimationComplete()
        {
            m_isPlayingSecret = false;
        }

        public override void HandleInput()
        {
            if (m_isPlayingSecret)
            {
                return;
            }
            base.HandleInput();
        }
    }
}
