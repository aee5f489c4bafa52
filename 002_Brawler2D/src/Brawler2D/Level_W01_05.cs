/*
 * Arena level that uses the Title song as its default music and turns off forced drawing of layer
 * objects.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    class Level_W01_05 : ArenaScreen
    {
        public Level_W01_05(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.Title;
            disableForceDrawLayerObjs = true;
        }
    }
}
