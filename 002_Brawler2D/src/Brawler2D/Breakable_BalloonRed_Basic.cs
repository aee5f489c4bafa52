/*
 * Red balloon: reuses the blue balloon's setup and confetti burst, then records its own type and
 * the red sprite.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using InputSystem2;

namespace Brawler2D
{
    public class Breakable_BalloonRed_Basic : Breakable_BalloonBlue_Basic
    {
        public Breakable_BalloonRed_Basic(GameController game)
            : base(game)
        {
            m_objType = (int)EnemyType.Breakable_BalloonRed_Basic;
            this.ChangeSprite("BalloonRed_Container");
        }
    }
}
