/*
 * Crystal wall tile that keeps the blue crystal's sprite and setup, records its own type, and
 * replaces the tint with light green after base init.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using InputSystem2;

namespace Brawler2D
{
    public class Breakable_WallTileCrystalGreen_Basic : Breakable_WallTileCrystalBlue_Basic
    {
        public Breakable_WallTileCrystalGreen_Basic(GameController game)
            : base(game)
        {
            m_objType = (int)EnemyType.Breakable_WallTileCrystalGreen_Basic;
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            originalColour = Color.LightGreen;
        }
    }
}
