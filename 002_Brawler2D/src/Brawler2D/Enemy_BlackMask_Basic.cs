/*
 * An enemy that picks among a short lunging melee swipe, a summoning attack and a fixed-distance
 * dodge. InitializeLogic builds each behaviour as a LogicSet, an ordered list of actions, and puts
 * the sets into weighted LogicBlocks for the wander, projectile and melee range bands and for the
 * cooldown and knockdown responses. The summoning attack places a portal at the dummy target's
 * position. Scheduled tween callbacks later spawn a stationary orb there and, if enabled, four-way
 * fireball bursts. During a dodge, Dodge(Vector2?) sets isDodging and Update adds up the distance
 * moved until it reaches m_dodgeDistance, then clears the flag. Clearing it releases the dodge
 * sets, which wait on that property before restoring visibility, collision and the status effects
 * stored at the start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FMOD.Studio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;
using Tweener;
using JalmeVik;
using System.Collections;
using cs.Blit;



namespace Brawler2D
{
    /// <summary>
    /// Implements IDodgableObj and exposes isDodging as the flag the dodge sets wait on.
    /// </summary>
    public class Enemy_BlackMask_Basic : EnemyObj, IDodgableObj
    {
        #region Fields
        /// <summary>
        /// Set true by Dodge(Vector2?) and set false by Update once the dodge distance is covered,
        /// or by Reset.
        /// </summary>
        private bool m_isDodging;

        /// <summary>
        /// The three range-band blocks are built in InitializeLogic and released in Dispose.
        /// </summary>
        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;

        /// <summary>
        /// Distance moved so far in the current dodge. Dodge(Vector2?) resets it to 0 and Update
        /// adds to it each frame while State is Dodging.
        /// </summary>
        protected float m_dodgeDistanceCounter;
        /// <summary>
        /// No value is assigned here. Its value at the time InitializeLogic runs is what the dodge
        /// sets apply as Opacity, so a later change has no effect on sets already built.
        /// </summary>
        protected float m_dodgeOpacity;

        /// <summary>
        /// False unless something sets it, so by default OrbSummoning schedules only the orb and
        /// none of the four-way fireball bursts.
        /// </summary>
        protected bool m_orbSpawnProjectile;

        protected LogicSet m_attackLogic;
        protected LogicSet m_orbAttackLogic;

        /// <summary>
        /// Sound handles are kept so Dispose can stop them immediately and PlayChannelingSFX can
        /// stop the previous loop.
        /// </summary>
        private EventInstance m_shotSFX;
        private EventInstance m_channelingSFX;

        /// <summary>
        /// With a unit heading, a dodge lasts about 500 / 425 ≈ 1.18 seconds of movement before
        /// Update clears isDodging.
        /// </summary>
        protected float m_dodgeSpeed = 425f;
        protected float m_dodgeDistance = 500f;
        protected float m_dodgeCD = 1f;

        /// <summary>
        /// Copied into m_attackRangeX and m_attackRangeY by InitializeData.
        /// </summary>
        protected Vector2 m_attackRangeXOverride = new Vector2(90f, 150f);
        protected Vector2 m_attackRangeYOverride = new Vector2(-45f, 45f);
        protected float m_attackTellDelay = 0.15f;
        protected Vector2 m_attackStartDelay = new Vector2(0f, 0.1f);
        protected float m_attackAnimationSpeed = 18f;
        protected float m_attackPostPause = 0.15f;
        /// <summary>
        /// Together with m_attackDistance, this sets the lunge time: 100 / 600 ≈ 0.167 s of
        /// movement at 600 covers 100 units.
        /// </summary>
        protected float m_attackSpeed = 600f;
        protected float m_attackDistance = 100f;
        protected float m_attackExitDelay = 0.25f;

        /// <summary>
        /// The attack timings, speeds and scales below are read when InitializeLogic or the
        /// spawning methods run, so set them before those calls.
        /// </summary>
        protected Microsoft.Xna.Framework.Color m_orbSummoningColor = Microsoft.Xna.Framework.Color.White;
        protected float m_orbSummoningAnimationSpeed = 20f;
        protected float m_orbSummoningTellDelay = 0.75f;
        protected float m_orbSummoningExitDelay = 0.5f;
        protected float m_orbSummoningCD = 1.5f;
        protected float m_orbProjectileSpeed = 315f;
        /// <summary>
        /// Used as the fireball lifespan, and also as the portal's ProjectileData lifespan before
        /// OrbSummoning replaces it with m_orbSummoningTell.
        /// </summary>
        protected float m_orbProjectileDuration = 8f;
        protected float m_orbProjectilSize = 2f;
        protected bool m_orbSpawnOrb = true;
        /// <summary>
        /// Sets the portal's lifespan and the delay before the orb and the first fireball burst are
        /// spawned.
        /// </summary>
        protected float m_orbSummoningTell = 2.25f;
        protected float m_orbSummoningScale = 2f;
        protected float m_orbAttackScale = 2.25f;
        /// <summary>
        /// The orb lives 5.5 s, and its shrink tween starts at 5.5 − 0.15 = 5.35 s so that it
        /// reaches zero scale as the lifespan ends.
        /// </summary>
        protected float m_orbAttackLifeSpan = 5.5f;
        /// <summary>
        /// With 3 loops and a 0.25 s delay, the bursts fire at 2.25, 2.5 and 2.75 s after the
        /// summon.
        /// </summary>
        protected int m_orbProjectileLoop = 3;
        protected float m_orbProjectileDelay = 0.25f;
        #endregion

        #region Properties
        /// <summary>
        /// Snapshot of status-effect durations, indexed by StatusEffect value, taken when a dodge
        /// starts and reapplied when it ends.
        /// </summary>
        public List<float> storedStatusEffects { get { return m_storedStatusEffects; } }
        private List<float> m_storedStatusEffects;
        public bool isDodging { get { return m_isDodging; } set { m_isDodging = value; } }
        #endregion

        #region Constructors
        /// <summary>
        /// Sets identity, the object type id and the hit and death sound events. The base
        /// constructor receives the sprite name.
        /// </summary>
        public Enemy_BlackMask_Basic(GameController game)
            : base(game, "Enemy_BlackMask_Basic")
        {
            Name = "BlackMask_Basic";
            m_objType = (int)EnemyType.Enemy_BlackMask_Basic;

            m_hitEvent = "event:/SFX/Enemies/Mobs/Blackmask/sfx_enemy_blackmask_hit";
            m_killEvent = "event:/SFX/Enemies/Mobs/Blackmask/sfx_enemy_blackmask_death";

            armorSFXStrength = 1;
        }

        /// <summary>
        /// Coroutine loader that yields once per step of the spritesheet load so loading can be
        /// spread over frames. It then records the sheet path with the screen manager and runs the
        /// base loader the same way.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            foreach (var a in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "art//enemies//boss_charon_spritesheet"))
            { yield return null; }

            Game.ScreenManager.AddLoadedSpritesheetPath("art//enemies//boss_charon_spritesheet");

            foreach (var a in base.LoadContent())
            { yield return null; }

        }
        #endregion

        /// <summary>
        /// Runs the base data setup first, then overrides shadow size, collision ellipse width,
        /// attack ranges and the spawn animation.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();


            shadowYOffset = 40;
            shadowWidth = 50;
            collisionEllipseWidth = shadowWidth;

            m_attackRangeX = m_attackRangeXOverride;
            m_attackRangeY = m_attackRangeYOverride;

            spawnAnimType = EnemySpawnAnimType.Teleport;
        }

        /// <summary>
        /// Builds the attack, dodge, get-up dodge and orb attack sets, then weights them into
        /// response and range blocks. Sets created by the base class, such as m_idleLogic and
        /// m_getUpLogic, must already exist when the blocks are filled.
        /// </summary>
        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            #region Attack Logic
            /// 0) Attack
            /// 
            m_attackLogic = new LogicSet(this.GetType().ToString() + ":m_attackLogic");
            // Melee swipe: get into range, telegraph with a red tint and a sound, lunge a fixed
            // distance, then return to idle.
            LogicSet.Begin(m_attackLogic);

            /// A) Check if Enemy is in range to attack.
            LogicSet.Add(new RunLogicSetAction(m_enterAttackRange));

            // The pulse indicator stays on through the telegraph and lunge and is turned off once
            // movement stops.
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));

            /// A) Start Attack Delay
            LogicSet.Add(new DelayAction(m_attackStartDelay));

            /// A) Start Attack
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Animation speed is set as the reciprocal of the rate field, so 18 gives 1/18.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1 / m_attackAnimationSpeed));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            // Facing is fixed toward the current target and then locked so the lunge cannot flip
            // direction mid-swipe.
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));

            /// B) Attack Telegraph
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Blackmask/sfx_enemy_blackmask_swipe_prep", (IPositionalObj)this));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd"));
            LogicSet.Add(new ChangeColourAction(this, Microsoft.Xna.Framework.Color.Red, 0.1f));
            LogicSet.Add(new DelayAction(m_attackTellDelay));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Blackmask/sfx_enemy_blackmask_swipe", (IPositionalObj)this));

            /// C) Attack
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1ActionStart"), GetFrameFromLabel("Attack1ActionEnd") - 3));

            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_attackSpeed));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1ActionEnd") - 2, GetFrameFromLabel("Attack1ActionEnd")), SequenceType.Parallel);

            /// C) Move for the attack distance.
            LogicSet.Add(new DelayAction(m_attackDistance / m_attackSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));

            /// C) Attack Exit Delay
            LogicSet.Add(new DelayAction(m_attackExitDelay));

            /// C) Stop Attack
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            // m_storedAnimSpeed is captured now as the value to restore, not read when the action
            // runs.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new CallCooldownAction(this));

            LogicSet.End();
            #endregion

            #region Dodge Logic
            /// 0) Dodge
            /// 
            if (m_dodgeLogic != null)
            {
                m_dodgeLogic.Clear();
                m_dodgeLogic = null;
            }
            m_dodgeLogic = new LogicSet(this.GetType().ToString() + ":m_dodgeLogic");
            LogicSet.Begin(m_dodgeLogic);

            /// A) Increase Char Opacity
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "Opacity", m_dodgeOpacity));
            LogicSet.Add(new ChangePropertyAction(this, "disableBlinking", true));

            /// B) Remove Status Effects
            LogicSet.Add(new RunFunctionAction(this, "StoreAndRemoveAllStatusEffects"));

            /// C) Dodge Wave
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Blackmask/sfx_enemy_blackmask_vanish", (IPositionalObj)this));
            // RunFunctionAction calls methods by name, so renaming Dodge, RestoreAllStatusEffects
            // or the other named methods would stop these steps from finding them.
            LogicSet.Add(new RunFunctionAction(this, "Dodge"));

            /// D) Remove Collidability
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", false));
            LogicSet.Add(new ChangePropertyAction(this, "displayArrowIndicator", false));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "hasShadow", false));
            LogicSet.Add(new ChangePropertyAction(this, "showHealthBar", false));

            /// E) Allow Player Input Control
            LogicSet.Add(new PropertyValueReachedAction(this, "isDodging", Convert.ToSingle(false)));

            /// F) Enable Collidability
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Blackmask/sfx_enemy_blackmask_appear", (IPositionalObj)this));

            LogicSet.Add(new RunFunctionAction(this, "RestoreAllStatusEffects"));

            LogicSet.Add(new ChangePropertyAction(this, "Opacity", 1f));
            LogicSet.Add(new ChangePropertyAction(this, "hasShadow", true));
            LogicSet.Add(new ChangePropertyAction(this, "showHealthBar", true));

            /// G) Dodge Exit Delay
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0f));
            LogicSet.Add(new ChangePropertyAction(this, "disableBlinking", false));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", true));
            LogicSet.Add(new ChangePropertyAction(this, "displayArrowIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", true));

            /// H) Play Shatter Animation
            LogicSet.Add(new RunFunctionAction(this, "RunShatterAnimation"));

            /// I) Cooldown
            LogicSet.Add(new AddLSCooldownAction(this, m_dodgeCD, m_dodgeLogic));
            m_dodgeLogic.Tag = "Tag_CD_Dodge";

            LogicSet.Add(new DelayAction(0.15f));
            LogicSet.Add(new CallCooldownAction(this));

            LogicSet.End();
            #endregion

            #region GetUp Dodge Logic
            // Dodge out of a knockdown: play the knocked-down animation, wait m_getUpRollDelay,
            // then dodge. Unlike the normal dodge, this set has no store and restore steps for
            // status effects, and it calls RunShatterAnimation at steps H and J in addition to the
            // call made inside Dodge().
            m_getUpDodgeLogic = new LogicSet(this.GetType().ToString() + ":m_getUpDodgeLogic");
            LogicSet.Begin(m_getUpDodgeLogic);

            /// A) Start KO State
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.KnockedDown));
            LogicSet.Add(new PlayAnimationAction(this, "KODownStart", "KODownEnd", true));

            /// B) Delay
            LogicSet.Add(new DelayAction(m_getUpRollDelay));

            /// C) Increase Char Opacity
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "Opacity", m_dodgeOpacity));
            LogicSet.Add(new ChangePropertyAction(this, "disableBlinking", true));

            /// D) Dodge Wave
            LogicSet.Add(new RunFunctionAction(this, "Dodge"));

            /// E) Remove Collidability
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", false));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "hasShadow", false));
            LogicSet.Add(new ChangePropertyAction(this, "displayArrowIndicator", false));
            LogicSet.Add(new ChangePropertyAction(this, "showHealthBar", false));

            /// F) Allow Player Input Control
            LogicSet.Add(new PropertyValueReachedAction(this, "isDodging", Convert.ToSingle(false)));

            /// G) Enable Collidability
            LogicSet.Add(new ChangePropertyAction(this, "Opacity", 1f));
            LogicSet.Add(new ChangePropertyAction(this, "hasShadow", true));
            LogicSet.Add(new ChangePropertyAction(this, "showHealthBar", true));

            /// H) Play Shatter Animation
            LogicSet.Add(new RunFunctionAction(this, "RunShatterAnimation"));

            /// I) Dodge Exit Delay
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0f));
            LogicSet.Add(new ChangePropertyAction(this, "disableBlinking", false));
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", true));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", true));
            LogicSet.Add(new ChangePropertyAction(this, "displayArrowIndicator", true));

            /// J) Play Shatter Animation
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            LogicSet.Add(new RunFunctionAction(this, "RunShatterAnimation"));

            /// K) Cooldown
            LogicSet.Add(new AddLSCooldownAction(this, m_dodgeCD, m_getUpDodgeLogic));
            m_getUpDodgeLogic.Tag = "Tag_CD_Dodge";

            LogicSet.Add(new DelayAction(0.15f));

            LogicSet.End();
            #endregion

            #region orbAttack Logic
            /// 0) orbAttack
            /// 
            m_orbAttackLogic = new LogicSet(this.GetType().ToString() + ":m_orbAttackLogic");
            // Summoning attack: telegraph with channeling audio while the orb indicator follows
            // the dummy target, then summon at that spot and go idle after the exit delay.
            LogicSet.Begin(m_orbAttackLogic);

            /// A) Start Attack
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));

            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1 / m_orbSummoningAnimationSpeed));

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Blackmask/sfx_enemy_blackmask_fire_prep", (IPositionalObj)this));
            LogicSet.Add(new PlayAnimationAction(this, "Spell1TellStart", "Spell1TellEnd", true));
            LogicSet.Add(new RunFunctionAction(this, "PlayChannelingSFX"));
            LogicSet.Add(new ChangeColourAction(this, Microsoft.Xna.Framework.Color.Red, 0.1f));

            // While displayOrbIndicator is true, Update positions and draws the indicator at the
            // dummy target's shadow position each frame.
            LogicSet.Add(new ChangePropertyAction(this, "displayOrbIndicator", true));
            LogicSet.Add(new RunFunctionAction(this, "UpdateDummyTarget"));

            LogicSet.Add(new DelayAction(m_orbSummoningTellDelay));

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Blackmask/sfx_enemy_blackmask_fire_launch_fast", (IPositionalObj)this));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Spell1ExitStart"), GetFrameFromLabel("Spell1ExitEnd"), true));

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new ChangePropertyAction(this, "displayOrbIndicator", false));
            // The stop mode is passed as the argument to StopChannelingSFX.
            LogicSet.Add(new RunFunctionAction(this, "StopChannelingSFX", STOP_MODE.ALLOWFADEOUT));

            // Runs after the exit animation, so the portal appears where the dummy target is at
            // that moment.
            LogicSet.Add(new RunFunctionAction(this, "OrbSummoning"));

            LogicSet.Add(new AddLSCooldownAction(this, m_orbSummoningCD, m_orbAttackLogic));
            m_orbAttackLogic.Tag = "Tag_CD_orbAttack";

            LogicSet.Add(new DelayAction(m_orbSummoningExitDelay));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));

            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            #region Get Up behaviour
            // Knockdown response with weights paired to the sets in order: get up 10, dodge out
            // 90, totalling 100.
            LogicBlock getUpResponseLB = new LogicBlock(m_rng);
            getUpResponseLB.AddLogicSet(m_getUpLogic, m_getUpDodgeLogic);
            SetKnockdownResponseLB(getUpResponseLB, 10, 90);
            #endregion

            #region Cooldown Behaviour
            LogicBlock cdResponseLB = new LogicBlock(m_rng);
            // Cooldown response weights in the same order: idle 5, walk to melee range 25, walk to
            // projectile range 35, dodge 35.
            cdResponseLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic);
            SetCooldownResponseLB(cdResponseLB, 5, 25, 35, 35);

            #endregion

            #region Wander Behaviour
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackLogic, m_orbAttackLogic, m_dodgeLogic);
            // Weights follow the AddLogicSet order: idle 15, walk-to-melee 0, walk-to-projectile
            // 40, attack 0, orb attack 10, dodge 35. Each range array sums to 100.
            SetWanderRangeLogic(m_wanderLB, new int[6] { 15, 0, 40, 0, 10, 35 });
            #endregion

            #region projectile Behaviour
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackLogic, m_orbAttackLogic, m_dodgeLogic);
            // At projectile range the orb attack dominates at 55, with dodge at 25 and the melee
            // attack at 15.
            SetProjectileRangeLogic(m_projectileLB, new int[6] { 0, 5, 0, 15, 55, 25 });
            #endregion

            #region melee Behaviour
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackLogic, m_orbAttackLogic, m_dodgeLogic);
            // At melee range the melee attack and orb attack both weigh 35 and dodge 25. Neither
            // idle nor walk-to-melee is chosen.
            SetMeleeRangeLogic(m_meleeLB, new int[6] { 0, 0, 5, 35, 35, 25 });
            #endregion
        }

        #region Methods
        /// <summary>
        /// Parameterless entry point used by the dodge LogicSets. It spawns the shatter effect at
        /// the current spot, then dodges with no fixed heading.
        /// </summary>
        public void Dodge()
        {
            RunShatterAnimation();
            Dodge(null);
        }

        /// <summary>
        /// Starts a dodge. X always comes from the current facing (+1 unflipped, −1 flipped), so
        /// only Y comes from the random value or from heading. For example, unflipped with Y 0.5
        /// normalizes to about (0.894, 0.447), giving HeadingX 0.894 and HeadingY −0.447. Because X
        /// keeps the facing's sign, the Flip set at the end matches the facing already in place.
        /// </summary>
        public virtual void Dodge(Vector2? heading)
        {
            Vector2 direction = new Vector2(RNG.get(341).RandomFloat(-1, 1), RNG.get(342).RandomFloat(-1, 1));

            Collidable = true;

            if (heading.HasValue)
                direction = heading.Value;

            State = CharacterState.Dodging;
            if (Flip == Microsoft.Xna.Framework.Graphics.SpriteEffects.None)
                direction.X = 1;
            else
                direction.X = -1;

            if (direction != Vector2.Zero)
                direction.Normalize();

            this.HeadingX = direction.X;
            // The Y component is negated when stored in HeadingY.
            this.HeadingY = -direction.Y;

            // The backing field is written directly. Update measures distance using CurrentSpeed.
            m_currentSpeed = m_dodgeSpeed;

            // The counter must restart here, or a leftover count would end the new dodge early.
            m_dodgeDistanceCounter = 0;

            // This flag is what the dodge sets wait on after this call returns.
            isDodging = true;

            PlayAnimation("StandStart", "StandEnd", true);

            if (HeadingX < 0)
                Flip = SpriteEffects.FlipHorizontally;
            else
                Flip = SpriteEffects.None;
        }

        /// <summary>
        /// Fires one fireball whose AngleOffset is angle in degrees, then moves it to pos and runs
        /// the spawn collision check there. OrbSummoning schedules it at 0, 90, 180 and 270 to make
        /// a cross-shaped burst.
        /// </summary>
        public void ProjectileAttack(int angle, Vector2 pos)
        {
            ProjectileData proj = new ProjectileData
            {
                collidesWithCollHullTerrainBox = true,
                Damage = damage,
                DestroyOnCollision = true,
                Lifespan = m_orbProjectileDuration,
                Scale = new Vector2(m_orbProjectilSize),
                SourceAnchor = new Vector2(0, 20),
                Speed = new Vector2(m_orbProjectileSpeed),
                SpriteName = "Charon_Fireball_Projectile",
                AngleOffset = angle,

                canStun = true,

                hasShadow = true,
                shadowOffset = new Vector2(0, 30),
                followOrientation = true,
            };

            ProjectileObj fireBall = Game.ProjectileManager.FireProjectile(proj, this);
            // Fireballs can be reflected, while the orbs and portals set canReflect to false.
            fireBall.canReflect = true;

            fireBall.AnimationSpeed = 1 / 15f;

            fireBall.destroyedByProjectiles = true;
            fireBall.Layer = this.Layer + 0.001f;

            fireBall.Position = pos;
            fireBall.OnSpawnCollisionCheck(Game);
        }

        public void PlayProjectileAttackSFX()
        {
            m_shotSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_fireball_close", this);
        }

        /// <summary>
        /// Spawns a stationary orb (speed 0) at pos that forces knockdown on hit. It starts at zero
        /// scale and without collision, grows over 0.15 s, then MakeOrbCollidable turns collision
        /// on. A second tween shrinks it back to zero over the last 0.15 s of its lifespan.
        /// </summary>
        public void OrbAttack(Vector2 pos)
        {
            ProjectileData proj = new ProjectileData
            {
                collidesWithCollHullTerrainBox = false,
                Damage = damage,
                DestroyOnCollision = true,
                Lifespan = m_orbAttackLifeSpan,
                Scale = new Vector2(m_orbAttackScale),
                SourceAnchor = new Vector2(0, 20),
                Speed = new Vector2(0),
                SpriteName = "Projectile_CharonOrb_Sprite",

                canStun = true,
                forceKnockdown = true,

                hasShadow = true,
                shadowOffset = new Vector2(0, 30),
            };

            ProjectileObj orb = Game.ProjectileManager.FireProjectile(proj, this);
            orb.canReflect = false;

            orb.AnimationSpeed = 1 / 15f;

            orb.destroyedByProjectiles = true;
            orb.Layer = this.Layer + 0.001f;

            orb.Position = pos;
            orb.LifeSpan = m_orbAttackLifeSpan;
            orb.projectileType = ProjectileType.BlackMask_Orb;
            orb.OnSpawn();

            orb.Scale = Vector2.Zero;
            orb.Collidable = false;

            Tween.To(orb, 0.15f, Tweener.Ease.Back.EaseOut, "ScaleX", m_orbAttackScale, "ScaleY", m_orbAttackScale);
            // The tween end handler calls MakeOrbCollidable by name with the orb as its argument,
            // so the orb cannot hit anything while it is still growing.
            Tween.AddEndHandlerToLastTween(this, "MakeOrbCollidable", orb);

            Tween.To(orb, 0.15f, Tweener.Ease.Back.EaseIn, "delay", m_orbAttackLifeSpan - 0.15f, "ScaleX", 0, "ScaleY", 0);
        }

        public void MakeOrbCollidable(ProjectileObj orb)
        {
            orb.Collidable = true;
        }

        /// <summary>
        /// Plays the cast sound and spawns a flattened portal at the dummy target's position. With
        /// scale 2 the portal is 2 by 2 / 2.65 ≈ 0.75. Its lifespan equals m_orbSummoningTell, and
        /// the orb and fireball callbacks are scheduled for that same delay. orb.Position is a
        /// Vector2 struct passed by value, so the spawn point is fixed at scheduling time even if
        /// the target moves.
        /// </summary>
        public void OrbSummoning()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Blackmask/sfx_enemy_blackmask_cast", this);
            ProjectileData proj = new ProjectileData
            {
                collidesWithCollHullTerrainBox = false,
                Damage = damage,
                DestroyOnCollision = false,
                Lifespan = m_orbProjectileDuration,
                Scale = new Vector2(m_orbSummoningScale, m_orbSummoningScale / 2.65f),
                SourceAnchor = new Vector2(0, 20),
                Speed = new Vector2(0),
                SpriteName = "Projectile_Portal_Bullet",

                canStun = true,

                hasShadow = true,
                shadowOffset = new Vector2(0, 30),
            };

            ProjectileObj orb = Game.ProjectileManager.FireProjectile(proj, this);
            orb.canReflect = false;

            orb.AnimationSpeed = 1 / 15f;

            orb.destroyedByProjectiles = true;
            orb.Layer = this.Layer + 0.001f;

            orb.Position = getTarget(TargetType.DummyTarget).Position;
            orb.LifeSpan = m_orbSummoningTell;

            orb.TextureColor = m_orbSummoningColor;

            if (m_orbSpawnOrb)
                Tween.RunFunction(m_orbSummoningTell, this, "OrbAttack", orb.Position).ID = "DoNotStop";

            if (m_orbSpawnProjectile)
            {
                // For loop i, the delay is m_orbSummoningTell + m_orbProjectileDelay × i, so four
                // fireballs and one sound fire together at each step. With defaults that gives 12
                // fireballs in total.
                for (int i = 0; i < m_orbProjectileLoop; i++)
                {
                    Tween.RunFunction(m_orbSummoningTell + m_orbProjectileDelay * i, this, "ProjectileAttack", 0, orb.Position).ID = "DoNotStop";
                    Tween.RunFunction(m_orbSummoningTell + m_orbProjectileDelay * i, this, "ProjectileAttack", 90, orb.Position).ID = "DoNotStop";
                    Tween.RunFunction(m_orbSummoningTell + m_orbProjectileDelay * i, this, "ProjectileAttack", 180, orb.Position).ID = "DoNotStop";
                    Tween.RunFunction(m_orbSummoningTell + m_orbProjectileDelay * i, this, "ProjectileAttack", 270, orb.Position).ID = "DoNotStop";
                    Tween.RunFunction(m_orbSummoningTell + m_orbProjectileDelay * i, this, "PlayProjectileAttackSFX").ID = "DoNotStop";
                }
            }
        }

        /// <summary>
        /// Spawns 20 black grass pieces at random points across the sprite's width and within 50
        /// units above its bottom edge. Each gets upward acceleration, some sideways spread and
        /// spin, and bounces at its own starting height. The pieces fade over 0.25 s after a 0.1 s
        /// delay, and a tween end handler then destroys each one through the sprite manager.
        /// </summary>
        public void RunShatterAnimation()
        {
            CDGRect cdgRect = this.AbsSpriteBounds;

            for (int i = 1; i <= 20; i++)
            {
                BrawlerSpriteObj sprite = Game.SpriteManager.GetLayeredSprite("Grass_Piece" + RNG.get(343).RandomInt(1, 5));
                sprite.Scale = new Vector2(3);
                sprite.applyBounce = true;
                sprite.Layer = this.AbsLayer + 0.0001f;
                sprite.disableAutoKill = true;
                sprite.lockLayer = true;
                sprite.AccelerationY = RNG.get(344).RandomInt(-350, -300);
                sprite.AccelerationX = RNG.get(345).RandomInt(-70, 70);
                sprite.bounciness = 0.2f;

                float grassHeight = RNG.get(346).RandomFloat(cdgRect.Bottom - 50, cdgRect.Bottom);
                sprite.Position = new Vector2(RNG.get(347).RandomFloat(cdgRect.Left, cdgRect.Right), grassHeight);
                sprite.rotationSpeed = RNG.get(348).RandomInt(100, 200);
                sprite.TextureColor = Microsoft.Xna.Framework.Color.Black;

                // For unflipped pieces, the spin and sideways acceleration are negated.
                if (sprite.Flip == SpriteEffects.None)
                {
                    sprite.rotationSpeed = -sprite.rotationSpeed;
                    sprite.AccelerationX = -sprite.AccelerationX;
                }

                // The ground level equals the spawn height, so each piece bounces at the height
                // where it started.
                sprite.groundLevel = grassHeight;

                Tween.To(sprite, 0.25f, Tween.EaseNone, "delay", 0.1f, "Opacity", 0);
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, sprite);
            }
        }

        /// <summary>
        /// While State is Dodging, the distance for this frame is added before base.Update runs.
        /// For example, speed 425 at 1/60 s adds about 7.08 units at unit heading. The orb
        /// indicator is drawn only when an arena screen exists and displayOrbIndicator is set.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            if (State == CharacterState.Dodging)
            {
                Vector2 dodgeDelta = Heading * CurrentSpeed * elapsedSeconds;
                float dodgeDistance = Math.Abs(dodgeDelta.Length());

                m_dodgeDistanceCounter += dodgeDistance;

                if (m_dodgeDistanceCounter >= m_dodgeDistance)
                    isDodging = false;
            }

            base.Update(elapsedSeconds);

            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
            if (arenaScreen != null)
            {
                if (displayOrbIndicator)
                {
                    orbIndicator.Position = m_dummyTarget.shadowPosition;
                    orbIndicator.indicatorSprite.Position = orbIndicator.Position;

                    orbIndicator.UpdateLayers(arenaScreen, elapsedSeconds, false);

                    arenaScreen.AddToDrawList(orbIndicator);
                    arenaScreen.AddToDrawList(orbIndicator.indicatorSprite);
                }
            }
        }

        /// <summary>
        /// Stops any channeling event still playing before starting a new one, so repeated
        /// telegraphs do not stack loops.
        /// </summary>
        public void PlayChannelingSFX()
        {
            StopChannelingSFX();
            m_channelingSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Blackmask/sfx_enemy_blackmask_channel", (IPositionalObj)this);
        }

        public void StopChannelingSFX(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_channelingSFX, stopMode);
        }

        /// <summary>
        /// Copies the current durations into a new list before removing every effect, so the
        /// snapshot does not share storage with m_statusEffectDurations.
        /// </summary>
        public void StoreAndRemoveAllStatusEffects()
        {
            m_storedStatusEffects = m_statusEffectDurations.ToList();
            RemoveAllStatusEffects(true);
        }

        /// <summary>
        /// Requires StoreAndRemoveAllStatusEffects to have run first, since m_storedStatusEffects
        /// is null until then. Each stored duration is reapplied as it was at the snapshot, so time
        /// spent dodging is not subtracted. Index 0 is skipped.
        /// </summary>
        public void RestoreAllStatusEffects()
        {
            for (int i = 0; i < m_storedStatusEffects.Count; i++)
            {
                if (i > 0) /// Ignores INVULN
                {
                    ApplyStatusEffect(this, (StatusEffect)i, m_storedStatusEffects[i], true);
                }
            }
        }

        /// <summary>
        /// Restores every flag the dodge sets turn off and stops the channeling sound, so an enemy
        /// reset in the middle of a dodge or telegraph comes back visible, targetable and silent.
        /// These run before base.Reset.
        /// </summary>
        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            ellipseCollidable = true;
            isTargetable = true;
            isDodging = false;
            StopChannelingSFX();
            displayArrowIndicator = true;
            disableBlinking = false;
            hasShadow = true;
            showHealthBar = true;

            base.Reset(resetDeathState, stopAllTweens);
        }

        /// <summary>
        /// The IsDisposed check makes a second call do nothing. Blocks, sets and the stored list
        /// are released, sounds are stopped immediately, and base.Dispose runs last.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                // Done when disposing.
                if (m_meleeLB != null)
                    m_meleeLB.Dispose();
                m_meleeLB = null;

                if (m_projectileLB != null)
                    m_projectileLB.Dispose();
                m_projectileLB = null;

                if (m_wanderLB != null)
                    m_wanderLB.Dispose();
                m_wanderLB = null;

                if (m_attackLogic != null)
                    m_attackLogic.Dispose();
                m_attackLogic = null;

                if (m_orbAttackLogic != null)
                    m_orbAttackLogic.Dispose();
                m_orbAttackLogic = null;

                GameController.soundManager.StopEvent(m_shotSFX, STOP_MODE.IMMEDIATE);
                m_shotSFX = null;

                GameController.soundManager.StopEvent(m_channelingSFX, STOP_MODE.IMMEDIATE);
                m_channelingSFX = null;

                if (m_storedStatusEffects != null)
                {
                    m_storedStatusEffects.Clear();
                }
                m_storedStatusEffects = null;


                base.Dispose();
            }
        }
        #endregion
    }
}
