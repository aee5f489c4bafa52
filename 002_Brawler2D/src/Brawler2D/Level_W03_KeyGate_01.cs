/*
 * Arena stage that plays the Night A song and turns off the end zoom.
 */
using JalmeVik;
using Microsoft.Xna.Framework.Audio;
using SpriteSystem2;

namespace Brawler2D
{
    class Level_W03_KeyGate_01 : ArenaScreen
    {
        public Level_W03_KeyGate_01(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.Night_A;

            disableEndZoom = true;
        }
    }
}
