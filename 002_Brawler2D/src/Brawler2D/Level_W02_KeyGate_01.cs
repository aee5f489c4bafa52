/*
 * Arena stage that plays the World 2 main A song and turns off the end zoom.
 */
using JalmeVik;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;

namespace Brawler2D
{
    class Level_W02_KeyGate_01 : ArenaScreen
    {
        public Level_W02_KeyGate_01(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.World2_MainA;
            disableEndZoom = true;
        }
    }
}
