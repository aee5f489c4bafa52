/*
 * Desert arena set at night using World3_Main as its default song; it adds no other behaviour.
 */
using JalmeVik;
using Tweener;
using Tweener.Ease;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Brawler2D
{
    class Level_W03_Special_01 : DesertArenaScreen
    {
        public Level_W03_Special_01(GameController game)
            : base(game)
        {
            timeOfDay = TimeOfDay.Night;
            m_defaultSongType = SongType.World3_Main;
        }
    }
}
