/*
 * A breakable prop that uses the debris art. It has no shadow and a 30-wide collision ellipse, and
 * it starts on a random animation frame, so copies placed side by side do not look alike.
 */
using JalmeVik;
using cs.Blit;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public class Breakable_Debris_Basic : BreakableEnemyObj
    {
        //This object is the Debris_Basic
        public Breakable_Debris_Basic(GameController game)
            : base(game, "Debris_Container")
        {
            Name = "Debris_Basic"; m_objType = 146;
        }

        protected override void InitializeData()
        {
            base.InitializeData(); //NOTE: ALWAYS call the base's last code.
            shadowWidth = 30f;
            collisionEllipseWidth = 30f;
            shadowYOffset = 0f;

            AnimationSpeed = 0.2f;

            hasShadow = false;

            GoToFrame(RNG.get(1041).RandomInt(1, TotalFrames));
        }
    }
}
