/*
 * Wall tile that keeps the basic tile's blocking setup but records its own type and uses the third
 * wall sprite.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using InputSystem2;

namespace Brawler2D
{
    public class Breakable_WallTile3_Basic : Breakable_WallTile_Basic
    {
        public Breakable_WallTile3_Basic(GameController game)
            : base(game)
        {
            m_objType = (int)EnemyType.Breakable_WallTile3_Basic;
            this.ChangeSprite("WallTile3_Container");
        }
    }
}
