/*
 * Night interlude arena that marks itself as an interlude, disables checkpoints and uses
 * World1_BaseCamp_Old as its default song.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    class Level_W02_Interlude_02 : ArenaScreen
    {
        public Level_W02_Interlude_02(GameController game)
            : base(game)
        {
            timeOfDay = TimeOfDay.Night;
            isInterlude = true;
            m_defaultSongType = SongType.World1_BaseCamp_Old;
            disableCheckpoints = true;
        }
    }
}
