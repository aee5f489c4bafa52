/*
 * Yellow balloon: reuses the blue balloon's setup and confetti burst, then records its own type
 * and switches to the yellow sprite.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using InputSystem2;

namespace Brawler2D
{
    public class Breakable_BalloonYellow_Basic : Breakable_BalloonBlue_Basic
    {
        public Breakable_BalloonYellow_Basic(GameController game)
            : base(game)
        {
            m_objType = (int)EnemyType.Breakable_BalloonYellow_Basic;
            this.ChangeSprite("BalloonYellow_Container");
        }
    }
}
