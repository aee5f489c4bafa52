/*
 * Sets this arena screen to sunrise, the World1_Main song and disableForceDrawLayerObjs true.
 */
namespace Brawler2D
{
    internal class Level_W02_04 : ArenaScreen
    {
        public Level_W02_04(GameController game)
            : base(game)
        {
            timeOfDay = TimeOfDay.Sunrise;
            m_defaultSongType = SongType.World1_Main;
            disableForceDrawLayerObjs = true;
        }
    }
}
