/*
 * Arena level whose only customization is World2_Main as its default song.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    class Level_W02_SubBoss_02 : ArenaScreen
    {
        public Level_W02_SubBoss_02(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.World2_Main;
        }
    }
}
