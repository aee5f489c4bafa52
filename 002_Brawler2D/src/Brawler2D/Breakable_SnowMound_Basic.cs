/*
 * A breakable snow mound prop that sets up like the debris prop, with no shadow and a random
 * starting frame. It overrides the shatter effect to throw twenty snow pieces out of the bottom of
 * its sprite bounds; they bounce, spin and fade, and each one is handed back to the sprite manager
 * when its fade ends.
 */
using JalmeVik;
using cs.Blit;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public class Breakable_SnowMound_Basic : BreakableEnemyObj
    {
        //This object is the SnowMound_Basic
        public Breakable_SnowMound_Basic(GameController game)
            : base(game, "SnowMound_Container")
        {
            Name = "SnowMound_Basic"; m_objType = 152;
        }

        protected override void InitializeData()
        {
            base.InitializeData(); //NOTE: ALWAYS call the base's last code.
            shadowWidth = 30f;
            collisionEllipseWidth = 30f;
            shadowYOffset = 0f;

            AnimationSpeed = 0.2f;

            hasShadow = false;

            GoToFrame(RNG.get(1042).RandomInt(1, TotalFrames));
        }

        public override void RunShatterAnimation()
        {

            CDGRect bounds = AbsSpriteBounds;

            // Twenty pieces per shatter, each using one of the SnowMound_Piece sprites chosen by a
            // random number from 1 to 5.
            for (int i = 1; i <= 20; i++)
            {
                BrawlerSpriteObj part = Game.SpriteManager.GetLayeredSprite("SnowMound_Piece" + RNG.get(1043).RandomInt(1, 5));
                part.Scale = new Vector2(4f);
                part.applyBounce = true;
                // One ten-thousandth above the mound's own layer, so pieces draw over it;
                // lockLayer keeps them on that layer while they move.
                part.Layer = AbsLayer + 0.0001f;
                part.disableAutoKill = true;
                part.lockLayer = true;
                part.AccelerationY = RNG.get(1044).RandomInt(-350, -200);
                part.AccelerationX = RNG.get(1045).RandomInt(-70, 70);
                part.bounciness = 0.2f;
                part.Opacity = 0.7f;
                // Pieces start anywhere across the width but only within the bottom 10 units of
                // the bounds; the groundLevel set below can be anywhere from top to bottom, and
                // that is where each bounce lands.
                part.Position = new Vector2(RNG.get(1046).RandomFloat(bounds.Left, bounds.Right), RNG.get(1047).RandomFloat(bounds.Bottom - 10, bounds.Bottom));
                part.rotationSpeed = RNG.get(1048).RandomInt(100, 200);
                // For unflipped pieces the spin and the sideways push are negated together, so the
                // direction of rotation still matches the direction of drift.
                if (part.Flip == Microsoft.Xna.Framework.Graphics.SpriteEffects.None)
                {
                    part.rotationSpeed = -part.rotationSpeed;
                    part.AccelerationX = -part.AccelerationX;
                }
                part.groundLevel = RNG.get(1049).RandomFloat(bounds.Top, bounds.Bottom);

                // The quarter-second fade carries an end handler that calls DestroyObj on the
                // layered sprite manager, and that handler is what removes each piece.
                Tweener.Tween.To(part, .25f, Tweener.Tween.EaseNone, "Opacity", 0);
                Tweener.Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, part);
            }
        }
    }
}
