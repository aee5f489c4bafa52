/*
 * Sets a Stygian arena screen to night time with the World4_MainA_IntA default song.
 */
namespace Brawler2D
{
    internal class Level_W04_00 : StygianArenaScreen
    {
        public Level_W04_00(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.World4_MainA_IntA;
            timeOfDay = TimeOfDay.Night;
        }
    }
}
