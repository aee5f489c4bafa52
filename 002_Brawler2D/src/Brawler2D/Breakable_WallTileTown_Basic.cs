/*
 * Town variant of the basic breakable wall tile, changing only its object type code and sprite.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using InputSystem2;

namespace Brawler2D
{
    public class Breakable_WallTileTown_Basic : Breakable_WallTile_Basic
    {
        public Breakable_WallTileTown_Basic(GameController game)
            : base(game)
        {
            // Set after the base constructor runs, so it replaces any type code the base assigned.
            m_objType = (int)EnemyType.Breakable_WallTileTown_Basic;
            this.ChangeSprite("WallTileTown_Container");
        }
    }
}
