/*
 * An arena level that plays the flex challenge song by default.
 */
using JalmeVik;

namespace Brawler2D
{
    class Level_W01_SubBoss_02 : ArenaScreen
    {
        public Level_W01_SubBoss_02(GameController game) : base(game)
        {
            m_defaultSongType = SongType.Flex_Challenge;
        }
    }
}
