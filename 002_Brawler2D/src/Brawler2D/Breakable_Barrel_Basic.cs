/*
 * A breakable barrel prop built on the breakable-enemy base, with its own sprite, type id and
 * destroy sound. It sets its shadow and collision size and holds its animation still until it is
 * destroyed. Its death logic set marks it dying, stops it, scatters ten loose barrel pieces, plays
 * the break frames, then has the enemy manager kill it before items drop. Each piece is its own
 * layered sprite that bounces and spins. After a delay it fades out, and the sprite manager
 * destroys it when that fade ends.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using static BlitNet;

namespace Brawler2D
{
    public class Breakable_Barrel_Basic : BreakableEnemyObj
    {
        public Breakable_Barrel_Basic(GameController game) : base(game, "Barrel_Character")
        {
            Name = "Barrel_Basic";
            m_objType = (int)EnemyType.Breakable_Barrel_Basic;
            m_killEvent = "event:/SFX/Props/Other/sfx_prop_barrel_destroy";
        }

        /*INITIALIZE FUNCTIONS*/
        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 55;
            collisionEllipseWidth = 55;
            shadowXOffset = 2;
            shadowYOffset = -2.5f;

            // The barrel holds its current frame until the death logic plays the break range.
            StopAnimation();
        }

        protected override void InitializeLogic()
        {
            LogicSet deathAnimationLS = new LogicSet(this.GetType().ToString() + ":deathAnimationLS");
            LogicSet.Begin(deathAnimationLS);

            // Every step runs serially, so the barrel is already Dying and motionless before any
            // pieces appear.
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Dying), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "RunShatterAnimation"), SequenceType.Serial);

            LogicSet.Add(
                new PlayAnimationAction(
                    this,
                    "BreakStart", "BreakEnd",
                    false));

            // The kill goes through the enemy manager only after the break frames. Items drop
            // last.
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillEnemy", this), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DropItems", false), SequenceType.Serial);

            LogicSet.End();

            m_deathAnimationLB = new LogicBlock(m_rng);
            m_deathAnimationLB.AddLogicSet(deathAnimationLS);
        }

        public override void RunShatterAnimation()
        {
            JalmeVik.CDGRect absBounds = AbsSpriteBounds;

            // Ten pieces per shatter, with i running from 1 to 10.
            for (int i = 1; i <= 10; i++)
            {
                BrawlerSpriteObj gibFromSprite = Game.SpriteManager.GetLayeredSprite("Barrel_Piece" + cs.Blit.RNG.get(476).RandomInt(1, 7));
                gibFromSprite.Scale = new Vector2(2, 2);

                gibFromSprite.applyBounce = true;

                // The layer sits just above the barrel and is locked there so pieces draw over it.
                // Auto-kill is off, so only the tween's end handler removes them.
                gibFromSprite.Layer = AbsLayer + 0.0001f;
                gibFromSprite.lockLayer = true;
                gibFromSprite.disableAutoKill = true;

                // Each piece gets a random upward push and a random sideways drift.
                gibFromSprite.AccelerationY = cs.Blit.RNG.get(477).RandomInt(-350, -250);
                gibFromSprite.AccelerationX = cs.Blit.RNG.get(478).RandomInt(-100, 100);
                gibFromSprite.bounciness = 0.2f;

                gibFromSprite.Position = new Vector2(cs.Blit.RNG.get(479).RandomFloat(absBounds.Left, absBounds.Right), cs.Blit.RNG.get(480).RandomFloat(absBounds.Top, absBounds.Bottom));
                gibFromSprite.rotationSpeed = cs.Blit.RNG.get(484).RandomInt(100, 200);

                // For an unflipped piece, both spin and drift are mirrored. An AccelerationX of 60
                // becomes -60, and a rotationSpeed of 150 becomes -150.
                if (gibFromSprite.Flip == SpriteEffects.None)
                {
                    gibFromSprite.rotationSpeed *= -1;
                    gibFromSprite.AccelerationX *= -1;
                }

                // A random ground level within the barrel's vertical bounds makes pieces land at
                // different depths.
                gibFromSprite.groundLevel = cs.Blit.RNG.get(485).RandomFloat(absBounds.Top, absBounds.Bottom);

                // Each piece waits 1 second, then fades to zero opacity over 0.25 seconds. It is
                // then destroyed through the end handler.
                Tweener.Tween.To(gibFromSprite, 0.25f, Tweener.Tween.EaseNone,
                    "delay", 1,
                    "Opacity", 0);

                Tweener.Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, gibFromSprite);
            }


        }


    }
}
