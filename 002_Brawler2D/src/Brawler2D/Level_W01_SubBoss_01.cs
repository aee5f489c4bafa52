/*
 * An arena level that plays the world-two main song by default.
 */
using JalmeVik;

namespace Brawler2D
{
    class Level_W01_SubBoss_01 : ArenaScreen
    {
        public Level_W01_SubBoss_01(GameController game) : base(game)
        {
            m_defaultSongType = SongType.World2_Main;
        }
    }
}
