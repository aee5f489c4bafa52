/*
 * Base for props that are spawned and damaged like enemies but break instead of fighting. The
 * constructor marks the object as a non-enemy prop, and InitializeLogic builds a one-set death
 * logic block. Knockdown sends any knockdown straight into that block, which sets the dying state,
 * stops movement, runs RunShatterAnimation, hands the object to the enemy manager's KillEnemy and
 * drops items. Update only ages hit records, runs the active logic block and updates colour, and
 * Reset returns to frame 1 for reuse.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public abstract class BreakableEnemyObj : EnemyObj
    {
        /// <summary>
        /// Broken flag, exposed through isBroken; Reset clears it.
        /// </summary>
        bool m_isBroken = false;
        public bool isBroken { get { return m_isBroken; } }

        /// <summary>
        /// Excludes the prop from kill counts, spawn limits, the health bar and status effects, and
        /// makes it a jumpable rigid body that collides with the character terrain box.
        /// </summary>
        public BreakableEnemyObj(GameController game, string spriteName) : base(game, spriteName)
        {
            this.ellipseCollidable = false;
            this.collidesWithCharacterTerrainBox = true;
            this.jumpable = true;
            this.killCountable = false;
            this.isNotEnemy = true;
            this.showHealthBar = false;
            this.rigidBody = true;
            this.spawnLimitCountable = false;
            this.disableStatusEffects = true;
        }

        protected override void InitializeLogic()
        {
            // The steps are serial, so KillEnemy and DropItems run only after the shatter sprites
            // are spawned; the set name carries the concrete subclass type.
            LogicSet breakLS = new LogicSet(this.GetType().ToString() + ":deathAnimationLS");
            LogicSet.Begin(breakLS);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Dying), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "RunShatterAnimation"), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this.Game.EnemyManager, "KillEnemy", this), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DropItems", false), SequenceType.Serial);
            LogicSet.End();

            // The block holds this single set, so running it always picks the break sequence.
            m_deathAnimationLB = new LogicBlock(m_rng);
            m_deathAnimationLB.AddLogicSet(breakLS);
        }


        /// <summary>
        /// Spawns ten debris sprites scattered over the prop's on-screen bounds, each with a random
        /// launch, spin and landing height, then fades them and hands them back to the sprite
        /// manager; subclasses override it to change piece sprites and counts.
        /// </summary>
        public virtual void RunShatterAnimation()
        {
            CDGRect absBounds = this.AbsSpriteBounds;
            for (int i = 1; i <= 10; i++)
            {
                BrawlerSpriteObj debris = Game.SpriteManager.GetLayeredSprite("Debris_Piece" + ((cs.Blit.RNG.get(455)).RandomInt(1, 6)).ToString());
                debris.Scale = new Vector2(2);
                debris.applyBounce = true;
                debris.Layer = this.AbsLayer + 0.0001f;
                debris.lockLayer = true;

                debris.disableAutoKill = true;

                // Vertical acceleration is always between -150 and -100, which points up in screen
                // coordinates where Y grows downward.
                debris.AccelerationY = (cs.Blit.RNG.get(456)).RandomInt(-150, -100);
                debris.AccelerationX = (cs.Blit.RNG.get(457)).RandomInt(-70, 70);

                debris.bounciness = 0.2f;

                debris.Position = new Vector2((cs.Blit.RNG.get(458)).RandomFloat(absBounds.Left, absBounds.Right), (cs.Blit.RNG.get(459)).RandomFloat(absBounds.Top, absBounds.Bottom));
                debris.rotationSpeed = (cs.Blit.RNG.get(460)).RandomInt(100, 200);
                // Unflipped pieces mirror their spin and sideways push, e.g. rotationSpeed 150 and
                // AccelerationX 40 become -150 and -40.
                if (debris.Flip == SpriteEffects.None)
                {
                    debris.rotationSpeed = -debris.rotationSpeed;
                    debris.AccelerationX = -debris.AccelerationX;
                }
                // A random ground line inside the prop's height lets pieces settle at different
                // depths.
                debris.groundLevel = (cs.Blit.RNG.get(461)).RandomFloat(absBounds.Top, absBounds.Bottom);

                // After a delay of 1 the piece fades to zero opacity over 0.25; with auto kill
                // off, the attached DestroyObj end handler is what removes it.
                Tween.To(debris, 0.25f, Tween.EaseNone, "delay", 1, "Opacity", 0);
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, debris);
            }
        }

        /// <summary>
        /// Any knockdown breaks the prop at once, passing the attacker to the death animation.
        /// </summary>
        public override void Knockdown(IDamageObj attacker)
        {
            NotifyRunDeathAnimation(attacker as GameObj);
        }

        /// <summary>
        /// Does not call base.Update, so each frame runs only these three steps.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            //update damage objects currently hitting this prop
            for (int i = 0; i < m_hitDurationArray_count; ++i)
            {
                // m_hitDurationArray and m_hitArray are parallel; an expired entry leaves both by
                // shifting later entries left, and i steps back to check the shifted-in one.
                // Example: times [0.1, 0.5], elapsed 0.2: 0.1 becomes -0.1 and is removed, 0.5
                // moves to slot 0 and becomes 0.3, count 1.
                if ((m_hitDurationArray[i] -= elapsedSeconds) <= 0)
                {
                    //remove hit ref
                    m_hitArray_count--;
                    for (int r = i; r < m_hitArray_count; ++r) //shift array
                        m_hitArray[r] = m_hitArray[r + 1];
                    // The freed tail slot is cleared so it holds no stale reference.
                    m_hitArray[m_hitArray_count] = null; //if reference type, release
                    //remove duration ref
                    m_hitDurationArray_count--;
                    for (int r = i; r < m_hitDurationArray_count; ++r) //shift array
                        m_hitDurationArray[r] = m_hitDurationArray[r + 1];
                    //decrement index
                    --i;
                }
            }

            if(m_currentLB != null && m_currentLB.IsActive)
                m_currentLB.Update(elapsedSeconds);

            UpdateColour(elapsedSeconds);
        }

        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            base.Reset(resetDeathState, stopAllTweens);
            m_isBroken = false;

            // Stops the animation on frame 1 so a reused prop starts from its first frame.
            this.StopAnimation();
            this.GoToFrame(1);
        }

    }
}
