/*
 * Sets this arena screen to night time with the World5_Main default song.
 */
namespace Brawler2D
{
    internal class Level_W05_02 : ArenaScreen
    {
        public Level_W05_02(GameController game)
            : base(game)
        {
            timeOfDay = TimeOfDay.Night;
            m_defaultSongType = SongType.World5_Main;
        }
    }
}
