/*
 * Green balloon: reuses the blue balloon's setup and confetti burst, then records its own type and
 * switches to the green sprite.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using InputSystem2;

namespace Brawler2D
{
    public class Breakable_BalloonGreen_Basic : Breakable_BalloonBlue_Basic
    {
        public Breakable_BalloonGreen_Basic(GameController game)
            : base(game)
        {
            m_objType = (int)EnemyType.Breakable_BalloonGreen_Basic;
            this.ChangeSprite("BalloonGreen_Container");
        }
    }
}
