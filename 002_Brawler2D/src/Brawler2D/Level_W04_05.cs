/*
 * Gives this Stygian arena screen World4_MainA as its default song, nothing more.
 */
namespace Brawler2D
{
    internal class Level_W04_05 : StygianArenaScreen
    {
        public Level_W04_05(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.World4_MainA;
        }
    }
}
