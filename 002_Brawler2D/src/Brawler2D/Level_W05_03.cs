/*
 * Only picks World5_Main as the default song for this arena.
 */
namespace Brawler2D
{
    internal class Level_W05_03 : ArenaScreen
    {
        public Level_W05_03(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.World5_Main;
        }
    }
}
