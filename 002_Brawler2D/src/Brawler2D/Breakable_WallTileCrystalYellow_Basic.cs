/*
 * Crystal wall tile that keeps the blue crystal's sprite and setup, records its own type, and
 * replaces the tint with yellow.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using InputSystem2;

namespace Brawler2D
{
    public class Breakable_WallTileCrystalYellow_Basic : Breakable_WallTileCrystalBlue_Basic
    {
        public Breakable_WallTileCrystalYellow_Basic(GameController game)
            : base(game)
        {
            m_objType = (int)EnemyType.Breakable_WallTileCrystalYellow_Basic;
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            originalColour = Color.Yellow;
        }
    }
}
