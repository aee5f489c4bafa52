/*
 * An arena level that only sets inherited flags in its constructor and adds no behaviour of its
 * own.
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
    class Level_W01a_KeyGate_01 : ArenaScreen
    {
        public Level_W01a_KeyGate_01(GameController game)
            : base(game)
        {
            // Assigned after the base constructor runs, so these values override any defaults it
            // set.
            isInterlude = true;
            timeOfDay = TimeOfDay.Night;
            disableEndZoom = true;
            disableCheckpoints = true;
        }
    }
}
