/*
 * Grass prop that is marked pierceThrough and bursts into grass pieces. It starts on a random
 * frame and overrides the shatter with a stronger launch from near the bottom of the sprite and a
 * short fade delay; the second to fourth grass variants derive from it.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using InputSystem2;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class Breakable_Grass_Basic : BreakableEnemyObj
    {
        public Breakable_Grass_Basic(GameController game)
            : base(game, "Grass_Container")
        {
            this.Name = "Grass_Basic";
            m_objType = (int)EnemyType.Breakable_Grass_Basic;

            this.pierceThrough = true;
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 30;
            collisionEllipseWidth = 30;

            shadowYOffset = 0;

            this.AnimationSpeed = 0.2f;
            hasShadow = false;

            // Start frame is drawn between 1 and TotalFrames, so grass of one type can show
            // different frames.
            this.GoToFrame(cs.Blit.RNG.get(488).RandomInt(1, this.TotalFrames));
        }

        public override void RunShatterAnimation()
        {
            CDGRect absBounds = this.AbsSpriteBounds;
            for (int i = 1; i <= 10; i++)
            {
                BrawlerSpriteObj debris = Game.SpriteManager.GetLayeredSprite("Grass_Piece" + ((cs.Blit.RNG.get(489)).RandomInt(1, 5)).ToString());
                debris.Scale = new Vector2(2);
                debris.applyBounce = true;
                debris.Layer = this.AbsLayer + 0.0001f;
                debris.disableAutoKill = true;

                debris.lockLayer = true;
                debris.lockLayer = true;

                // Upward push of -350 to -300, stronger than the -150 to -100 of the base shatter.
                debris.AccelerationY = (cs.Blit.RNG.get(490)).RandomInt(-350, -300);
                debris.AccelerationX = (cs.Blit.RNG.get(491)).RandomInt(-70, 70);

                debris.bounciness = 0.2f;

                // Pieces start within the bottom 10 units of the bounds, e.g. a bottom of 200
                // gives a Y between 190 and 200.
                debris.Position = new Vector2((cs.Blit.RNG.get(492)).RandomFloat(absBounds.Left, absBounds.Right), (cs.Blit.RNG.get(493)).RandomFloat(absBounds.Bottom - 10, absBounds.Bottom));
                debris.rotationSpeed = (cs.Blit.RNG.get(494)).RandomInt(100, 200);
                if (debris.Flip == SpriteEffects.None)
                {
                    debris.rotationSpeed = -debris.rotationSpeed;
                    debris.AccelerationX = -debris.AccelerationX;
                }
                debris.groundLevel = (cs.Blit.RNG.get(495)).RandomFloat(absBounds.Top, absBounds.Bottom);

                // The fade starts after only 0.1 instead of 1, then DestroyObj removes the piece.
                Tween.To(debris, 0.25f, Tween.EaseNone, "delay", 0.1f, "Opacity", 0);
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, debris);
            }
        }

        /// <summary>
        /// Forwards every contact unchanged to the base response.
        /// </summary>
        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, SpriteSystem2.Hitbox thisBox, SpriteSystem2.Hitbox otherBox)
        {
            base.CollisionResponse(otherObj, mtd, thisBox, otherBox);
        }

    }
}
