/*
 * Desert arena set at night with World3_Main as its default song and no other changes.
 */
using JalmeVik;
using Tweener;
using Tweener.Ease;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    class Level_W03_04 : DesertArenaScreen
    {
        public Level_W03_04(GameController game)
            : base(game)
        {
            timeOfDay = TimeOfDay.Night;
            m_defaultSongType = SongType.World3_Main;
        }
    }
}
