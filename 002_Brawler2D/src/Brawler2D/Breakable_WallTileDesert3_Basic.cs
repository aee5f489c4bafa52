/*
 * Wall tile that keeps the basic tile's blocking and random start frame but records its own type
 * and the third desert sprite.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using InputSystem2;

namespace Brawler2D
{
    public class Breakable_WallTileDesert3_Basic : Breakable_WallTile_Basic
    {
        public Breakable_WallTileDesert3_Basic(GameController game)
            : base(game)
        {
            m_objType = (int)EnemyType.Breakable_WallTileDesert3_Basic;
            this.ChangeSprite("WallTileDesert3_Container");
        }
    }
}
