/*
 * Sets up an interlude arena level that plays the World3_Map song, is marked as an interlude and
 * has checkpoints disabled.
 */
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    class Level_W99_Interlude_01 : ArenaScreen
    {
        public Level_W99_Interlude_01(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.World3_Map;
            isInterlude  = true;

            disableCheckpoints = true;
        }
    }
}
