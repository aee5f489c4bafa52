/*
 * Blue balloon prop that bursts into confetti; the green, red and yellow balloons derive from it
 * and only swap type and sprite. It sets a kill sound event, sizes shadow and collision ellipse to
 * 30 with the shadow 10 lower, and stops the animation on init.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using InputSystem2;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class Breakable_BalloonBlue_Basic : BreakableEnemyObj
    {
        public Breakable_BalloonBlue_Basic(GameController game)
            : base(game, "BalloonBlue_Container")
        {
            this.Name = "Balloon_Basic";
            m_objType = (int)EnemyType.Breakable_BalloonBlue_Basic;

            m_killEvent = "event:/SFX/Props/Other/sfx_prop_barrel_destroy";
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 30;
            collisionEllipseWidth = shadowWidth;

            shadowXOffset = 0;
            shadowYOffset = 10;

            this.StopAnimation();
        }

        public override void RunShatterAnimation()
        {
            CDGRect absBounds = this.AbsSpriteBounds;
            // Twenty confetti pieces, twice the count of the base shatter.
            for (int i = 1; i <= 20; i++)
            {
                BrawlerSpriteObj debris = Game.SpriteManager.GetLayeredSprite("Confetti_Piece" + ((cs.Blit.RNG.get(469)).RandomInt(1, 3)).ToString());
                debris.Scale = new Vector2(2);
                debris.applyBounce = true;
                debris.Layer = this.AbsLayer + 0.0001f;
                debris.disableAutoKill = true;

                debris.AccelerationY = (cs.Blit.RNG.get(470)).RandomInt(-150, -100);
                // Sideways push between -500 and 500, much wider than the -150 to -100 upward
                // push, so confetti spreads far sideways.
                debris.AccelerationX = (cs.Blit.RNG.get(471)).RandomInt(-500, 500);

                debris.bounciness = 0.2f;
                debris.lockLayer = true;

                debris.Position = new Vector2((cs.Blit.RNG.get(472)).RandomFloat(absBounds.Left, absBounds.Right), (cs.Blit.RNG.get(473)).RandomFloat(absBounds.Top, absBounds.Bottom));
                debris.rotationSpeed = (cs.Blit.RNG.get(474)).RandomInt(100, 200);
                // Unflipped pieces reverse spin and sideways push.
                if (debris.Flip == SpriteEffects.None)
                {
                    debris.rotationSpeed = -debris.rotationSpeed;
                    debris.AccelerationX = -debris.AccelerationX;
                }

                debris.groundLevel = (cs.Blit.RNG.get(475)).RandomFloat(absBounds.Top, absBounds.Bottom);

                // Fade of 0.25 after a delay of 1, then the sprite manager destroys the piece.
                Tween.To(debris, 0.25f, Tween.EaseNone, "delay", 1, "Opacity", 0);
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, debris);
            }
        }

    }
}
