/*
 * Tree trunk prop that splinters into trunk pieces. It sets a kill sound event, a 55-wide shadow
 * and collision ellipse with the shadow offset by 2 and -2.5, and stops its animation on init.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using InputSystem2;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class Breakable_TreeTrunk_Basic : BreakableEnemyObj
    {

        public Breakable_TreeTrunk_Basic(GameController game)
            : base(game, "TreeTrunk_Container")
        {
            this.Name = "TreeTrunk_Basic";
            m_objType = (int)EnemyType.Breakable_TreeTrunk_Basic;

            m_killEvent = "event:/SFX/Props/Other/sfx_prop_barrel_destroy";
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 55;
            collisionEllipseWidth = shadowWidth;

            shadowXOffset = 2;
            shadowYOffset = -2.5f;

            this.StopAnimation();
        }

        public override void RunShatterAnimation()
        {
            CDGRect absBounds = this.AbsSpriteBounds;
            for (int i = 1; i <= 10; i++)
            {
                // Piece sprite suffix comes from RandomInt(1, 6).
                BrawlerSpriteObj debris = Game.SpriteManager.GetLayeredSprite("TreeTrunk_Piece" + ((cs.Blit.RNG.get(504)).RandomInt(1, 6)).ToString());
                debris.Scale = new Vector2(2);

                debris.applyBounce = true;
                debris.Layer = this.AbsLayer + 0.0001f;
                debris.disableAutoKill = true;

                // Upward push of -250 to -150, between the base range and the grass range.
                debris.AccelerationY = (cs.Blit.RNG.get(505)).RandomInt(-250, -150);
                debris.AccelerationX = (cs.Blit.RNG.get(506)).RandomInt(-70, 70);

                debris.bounciness = 0.2f;
                debris.lockLayer = true;

                debris.Position = new Vector2((cs.Blit.RNG.get(507)).RandomFloat(absBounds.Left, absBounds.Right), (cs.Blit.RNG.get(508)).RandomFloat(absBounds.Top, absBounds.Bottom));
                debris.rotationSpeed = (cs.Blit.RNG.get(509)).RandomInt(100, 200);
                // Unflipped pieces reverse spin and sideways push.
                if (debris.Flip == SpriteEffects.None)
                {
                    debris.rotationSpeed = -debris.rotationSpeed;
                    debris.AccelerationX = -debris.AccelerationX;
                }

                debris.groundLevel = (cs.Blit.RNG.get(510)).RandomFloat(absBounds.Top, absBounds.Bottom);

                // Fade of 0.25 after a delay of 1, then the sprite manager destroys the piece.
                Tween.To(debris, 0.25f, Tween.EaseNone, "delay", 1, "Opacity", 0);
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, debris);
            }
        }

    }
}
