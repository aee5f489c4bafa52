/*
 * Crystal wall tile tinted light blue, the base for the green, red and yellow crystals. It loads
 * its sprite sheet by enumerating the loader before the sprite switch. On init it sets the tint,
 * plays the animation and picks a random frame.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using InputSystem2;

namespace Brawler2D
{
    public class Breakable_WallTileCrystalBlue_Basic : Breakable_WallTile_Basic
    {
        public Breakable_WallTileCrystalBlue_Basic(GameController game)
            : base(game)
        {
            this.Name = "CrystalWallTile_Basic";
            m_objType = (int)EnemyType.Breakable_WallTileCrystalBlue_Basic;
            foreach (object obj in game.EnemyManager.LoadEnemySpriteSheetIfNeeded(EnemyType.Breakable_WallTileCrystalBlue_Basic))
            {
            }
            this.ChangeSprite("WallTileCrystal_Container");
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            // Subclasses overwrite this tint after calling base.
            originalColour = Color.LightBlue;
            this.PlayAnimation(true, false);
            this.GoToFrame(cs.Blit.RNG.get(511).RandomInt(1, this.TotalFrames));
        }

    }
}
