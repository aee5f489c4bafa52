/*
 * Wall tile variant with the force wall sprite and no gold drop, keeping the basic tile's blocking
 * and break sequence.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using InputSystem2;

namespace Brawler2D
{
    public class Breakable_ForceWallTile_Basic : Breakable_WallTile_Basic
    {
        public Breakable_ForceWallTile_Basic(GameController game)
            : base(game)
        {
            this.Name = "ForceWallTile_Basic";
            m_objType = (int)EnemyType.Breakable_ForceWallTile_Basic;
            this.dropsGold = false;
            this.ChangeSprite("ForceWallTile_Container");
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 30;
            collisionEllipseWidth = 30;

            shadowYOffset = 0;

            this.AnimationSpeed = 0.2f;
            hasShadow = false;

            // Draws a new start frame between 1 and TotalFrames, replacing the one the base
            // InitializeData already picked.
            this.GoToFrame(cs.Blit.RNG.get(487).RandomInt(1, this.TotalFrames));
        }
    }
}
