using JalmeVik;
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

            GoToFrame(RNG.Instance.RandomInt(1, TotalFrames));
        }

        public override void RunShatterAnimation()
        {

            CDGRect bounds = AbsSpriteBounds;

            for (int i = 1; i <= 20; i++)
            {
                BrawlerSpriteObj part = Game.SpriteManager.GetLayeredSprite("SnowMound_Piece" + RNG.Instance.RandomInt(1, 5));
                part.Scale = new Vector2(4f);
                part.applyBounce = true;
                part.Layer = AbsLayer + 0.0001f;
                part.disableAutoKill = true;
                part.lockLayer = true;
                part.AccelerationY = RNG.Instance.RandomInt(-350, -200);
                part.AccelerationX = RNG.Instance.RandomInt(-70, 70);
                part.bounciness = 0.2f;
                part.Opacity = 0.7f;
                part.Position = new Vector2(RNG.Instance.RandomFloat(bounds.Left, bounds.Right), RNG.Instance.RandomFloat(bounds.Bottom - 10, bounds.Bottom));
                part.rotationSpeed = RNG.Instance.RandomInt(100, 200);
                if (part.Flip == FlipStyle.None)
                {
                    part.rotationSpeed = -part.rotationSpeed;
                    part.AccelerationX = -part.AccelerationX;
                }
                part.groundLevel = RNG.Instance.RandomFloat(bounds.Top, bounds.Bottom);

                Tweener.Tween.To(part, .25f, Tweener.Tween.EaseNone, "Opacity", 0);
                Tweener.Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, part);
            }
        }
    }
}
