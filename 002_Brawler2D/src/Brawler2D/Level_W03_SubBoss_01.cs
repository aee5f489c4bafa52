/*
 * Desert arena whose only customization is the Credits song as its default music.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    class Level_W03_SubBoss_01 : DesertArenaScreen
    {
        public Level_W03_SubBoss_01(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.Credits;
        }
    }
}
