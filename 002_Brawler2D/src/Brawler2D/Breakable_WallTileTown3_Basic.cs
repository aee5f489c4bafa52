/*
 * Wall tile that keeps the basic tile's blocking and random start frame but records its own type
 * and the third town sprite.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using InputSystem2;

namespace Brawler2D
{
    public class Breakable_WallTileTown3_Basic : Breakable_WallTile_Basic
    {
        public Breakable_WallTileTown3_Basic(GameController game)
            : base(game)
        {
            m_objType = (int)EnemyType.Breakable_WallTileTown3_Basic;
            this.ChangeSprite("WallTileTown3_Container");
        }
    }
}
