/*
 * An arena level that only overrides the default song type.
 */
#region Using Statements


using JalmeVik;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion // Using Statements

namespace Brawler2D
{
    class Level_W02_03 : ArenaScreen
    {
        public Level_W02_03(GameController game)
            : base(game)
        {
            // Runs after the base constructor, so it overrides any value the base set.
            m_defaultSongType = SongType.Flex_Challenge;
        }
    }
}
