/*
 * Only sets World5_Main as this arena screen's default song.
 */
namespace Brawler2D
{
    internal class Level_W05_01 : ArenaScreen
    {
        public Level_W05_01(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.World5_Main;
        }
    }
}
