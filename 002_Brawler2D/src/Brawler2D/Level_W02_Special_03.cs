/*
 * An arena level whose only change from its base screen is a night setting with the Night_A song
 * as default.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Brawler2D
{
    class Level_W02_Special_03 : ArenaScreen
    {
        public Level_W02_Special_03(GameController game) : base(game)
        {
            // These assignments run after the base constructor, so they override any values it
            // set.
            timeOfDay = TimeOfDay.Night;
            m_defaultSongType = SongType.Night_A;
        }
    }
}
