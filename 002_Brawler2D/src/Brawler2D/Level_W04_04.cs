/*
 * Gives this Stygian arena screen World4_MainB as its default song, nothing more.
 */
namespace Brawler2D
{
    internal class Level_W04_04 : StygianArenaScreen
    {
        public Level_W04_04(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.World4_MainB;
        }
    }
}
