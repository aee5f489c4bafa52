/*
 * An arena level that plays the world-two MainA song by default.
 */
using JalmeVik;

namespace Brawler2D
{
    class Level_W02_Special_02 : ArenaScreen
    {
        public Level_W02_Special_02(GameController game) : base(game)
        {
            m_defaultSongType = SongType.World2_MainA;
        }
    }
}
