/*
 * An arena level that plays the Night_A song by default.
 */
using JalmeVik;

namespace Brawler2D
{
    class Level_W01_03 : ArenaScreen
    {
        public Level_W01_03(GameController game) : base(game)
        {
            m_defaultSongType = SongType.Night_A;
        }
    }
}
