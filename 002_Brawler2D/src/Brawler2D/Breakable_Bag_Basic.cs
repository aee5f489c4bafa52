/*
 * Sack prop that shatters into bag pieces. The constructor records its enemy type, disables gold
 * drops and picks the teleport spawn animation, and InitializeData sizes the shadow and collision
 * ellipse and sets the animation speed.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using InputSystem2;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class Breakable_Bag_Basic : BreakableEnemyObj
    {
        public Breakable_Bag_Basic(GameController game)
            : base(game, "Bag_Container")
        {
            this.Name = "Bag_Basic";
            m_objType = (int)EnemyType.Breakable_Bag_Basic;
            dropsGold = false;

            this.spawnAnimType = EnemySpawnAnimType.Teleport;
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 45;
            // The collision ellipse follows the shadow width of 45.
            collisionEllipseWidth = shadowWidth;

            shadowYOffset = -3;
            shadowXOffset = 3;

            this.AnimationSpeed = 0.2f;
            hasShadow = true;
        }

        /// <summary>
        /// Same launch, spin and fade as the base shatter, but with bag piece sprites whose suffix
        /// comes from RandomInt(1, 5).
        /// </summary>
        public override void RunShatterAnimation()
        {
            CDGRect absBounds = this.AbsSpriteBounds;
            for (int i = 1; i <= 10; i++)
            {
                BrawlerSpriteObj debris = Game.SpriteManager.GetLayeredSprite("Bag_Piece" + ((cs.Blit.RNG.get(462)).RandomInt(1, 5)).ToString());
                debris.Scale = new Vector2(2);
                debris.applyBounce = true;
                debris.Layer = this.AbsLayer + 0.0001f;
                debris.disableAutoKill = true;

                // Upward push between -150 and -100; the sideways push between -70 and 70 is
                // mirrored below when the piece is not flipped.
                debris.AccelerationY = (cs.Blit.RNG.get(463)).RandomInt(-150, -100);
                debris.AccelerationX = (cs.Blit.RNG.get(464)).RandomInt(-70, 70);

                debris.bounciness = 0.2f;

                debris.Position = new Vector2((cs.Blit.RNG.get(465)).RandomFloat(absBounds.Left, absBounds.Right), (cs.Blit.RNG.get(466)).RandomFloat(absBounds.Top, absBounds.Bottom));
                debris.rotationSpeed = (cs.Blit.RNG.get(467)).RandomInt(100, 200);
                if (debris.Flip == SpriteEffects.None)
                {
                    debris.rotationSpeed = -debris.rotationSpeed;
                    debris.AccelerationX = -debris.AccelerationX;
                }
                debris.groundLevel = (cs.Blit.RNG.get(468)).RandomFloat(absBounds.Top, absBounds.Bottom);

                // Each piece fades over 0.25 after a delay of 1, then DestroyObj on the sprite
                // manager removes it.
                Tween.To(debris, 0.25f, Tween.EaseNone, "delay", 1, "Opacity", 0);
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, debris);
            }
        }
    }
}
