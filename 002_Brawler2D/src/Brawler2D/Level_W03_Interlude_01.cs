/*
 * Desert interlude arena with no default song and checkpoints disabled; time of day is left at its
 * base value.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;

namespace Brawler2D
{
    class Level_W03_Interlude_01 : DesertArenaScreen
    {
        public Level_W03_Interlude_01(GameController game)
            : base(game)
        {
            isInterlude = true;
            m_defaultSongType = SongType.None;
            disableCheckpoints = true;
        }
    }
}
