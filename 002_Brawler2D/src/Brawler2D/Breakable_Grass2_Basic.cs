/*
 * Grass prop with its own type and the second grass sprite; it starts the animation playing right
 * after the sprite switch.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using InputSystem2;

namespace Brawler2D
{
    public class Breakable_Grass2_Basic : Breakable_Grass_Basic
    {
        public Breakable_Grass2_Basic(GameController game)
            : base(game)
        {
            m_objType = (int)EnemyType.Breakable_Grass2_Basic;
            this.ChangeSprite("Grass2_Container");
            this.PlayAnimation(true, false);
        }
    }
}
