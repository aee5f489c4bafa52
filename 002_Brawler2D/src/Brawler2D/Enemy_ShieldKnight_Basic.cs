/*
 * An enemy that keeps a shield raised while it idles or moves. When it is struck with the shield
 * up, it deflects the hit instead of taking damage, pushes itself back, may shove a melee
 * attacker, and at once starts a counter dash attack. Its behaviour is made of LogicSets (ordered
 * action lists) grouped into weighted LogicBlocks, which the base class runs per range state. The
 * shield is shown by a separately drawn sprite whose scale is tweened, while the isBlocking flag
 * flips halfway through that tween. HitCharacter reads that flag to choose between the deflect
 * path (SKHitCharacter) and normal damage. Reset and Knockdown cancel pending shield tweens and
 * restore the defences and colours the attacks change.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using JalmeVik;
using InputSystem2;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
namespace Brawler2D
{
    /// <summary>
    /// Shared logic for the shield knight variants: LoadContent checks for the Advanced, Expert and
    /// Miniboss subclasses. The protected flags such as m_applyHaste, m_applyEnrage, m_applyInvuln
    /// and m_displayTimer are read only while InitializeLogic builds the sets, so changing them
    /// later has no effect until the logic is rebuilt.
    /// </summary>
    public class Enemy_ShieldKnight_Basic : EnemyObj
    {
        /// <summary>
        /// Used as the Invincible duration in the counter dash and as the Haste duration in both
        /// dash attacks, not only for invulnerability.
        /// </summary>
        protected float m_invulnDuration = 10f;
        /// <summary>
        /// The counter dash waits this value minus 0.2 s and then fades to red over 0.2 s, so it
        /// should stay at least 0.2. With 0.6 the wait is 0.4 s.
        /// </summary>
        protected float m_counterDashAttackTellDelay = 0.6f;
        /// <summary>
        /// Split as a 0.1 s pause plus this value minus 0.1 s. With 1.5 the second wait is 1.4 s.
        /// </summary>
        protected float m_counterDashAttackExitDelay = 1.5f;

        // This multiplies the enemy's push power
        private const float SHIELDUP_KNOCKBACK_MOD = 4f;

        // Shield Sprite Variables
        protected float m_shieldGrowDelay = 0.25f;
        /// <summary>
        /// Target scale the shield grows to in StartShieldUpAnimation. LoadContent replaces it with
        /// m_shieldSizeExpert for the Expert variant.
        /// </summary>
        protected Vector2 m_shieldSize = new Vector2(2.5f, 2.5f);
        protected Vector2 m_shieldSizeExpert = new Vector2(3.5f, 3.5f);

        // AI LogicBlocks
        protected LogicBlock m_meleeLB, m_projectileLB, m_wanderLB;

        // LogicSets
        protected LogicSet m_enterDashPtLogic;
        protected LogicSet m_attackLogic, m_dashAttackLogic, m_counterDashAttackLogic;

        protected LogicSet m_getUpIdleLogic;
        protected LogicBlock m_counterAttackLB;

        // Stat Variables
        public float m_blockPushBackAmount = 30f;

        // Locals
        private bool m_isBlocking;
        /// <summary>
        /// While the shield is up, the push modifier read from this property is four times the base
        /// value (for example 1 becomes 4). The setter always writes the unscaled base value.
        /// </summary>
        public override float PushMod
        {
            get 
            {
                if(isBlocking)
                    return base.PushMod * SHIELDUP_KNOCKBACK_MOD;
                return base.PushMod;
            }
            set
            {
                base.PushMod = value;
            }
        }
        /// <summary>
        /// Created in LoadContent at scale zero, so it is invisible until StartShieldUpAnimation
        /// grows it. It is positioned and drawn by this class in Draw.
        /// </summary>
        private BrawlerSpriteObj m_shieldSprite;
        /// <summary>
        /// Horizontal offset is mirrored in Draw according to Flip. Vertical offset is applied as
        /// is.
        /// </summary>
        private Vector2 m_shieldOffset;
        /// <summary>
        /// The activate sound plays only on a false-to-true change. Setting true again while
        /// already blocking, or setting false, is silent.
        /// </summary>
        public bool isBlocking
        {
            get { return m_isBlocking; }
            set
            {
                if (m_isBlocking == false && value == true)
                    GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/ShieldKnight/sfx_enemy_shield_activate", this);

                m_isBlocking = value;
            }
        }
        /// <summary>
        /// Flat amount added to the attack's enemy push when the knight pushes itself away in
        /// SKHitCharacter.
        /// </summary>
        protected float SHIELD_UP_FLAT_KNOCKBACK_MOD = 775;
        /// <summary>
        /// Duration of the push applied to the player on a blocked melee hit.
        /// RunCounterAttackEffect also uses it as the delay before its text fades.
        /// </summary>
        private const float SHIELDUP_PLAYER_KNOCKBACK_DURATION = 0.65f;

        // Attack Stat Variables
        protected Vector2 m_attackStartDelay = new Vector2(0.1f, 0.15f);
        protected float m_attackTellAnimationSpeed = 0.033333335f;
        /// <summary>
        /// The tell waits this value minus 0.1 s and then turns red over 0.1 s, so the whole tell
        /// lasts this value. With 0.8 that is 0.7 s plus 0.1 s.
        /// </summary>
        protected float m_attackTellDelay = 0.8f;
        protected float m_attackExitDelay = 1f;
        /// <summary>
        /// The lunge lasts m_attackMoveDistance / m_attackMoveSpeed seconds at m_attackMoveSpeed.
        /// With 130 and 375 that is about 0.347 s.
        /// </summary>
        protected float m_attackMoveDistance = 130f;
        protected float m_attackMoveSpeed = 375f;
        protected float m_attackAnimationSpeed = 0.083333336f;

        // Dash Attack Stat Variables
        protected Vector2 m_dashAttackRangeX = new Vector2(175, 175);
        /// <summary>
        /// Read only by m_enterDashPtLogic as its target range.
        /// </summary>
        protected Vector2 m_dashAttackRangeY = new Vector2(100, 100);
        /// <summary>
        /// Inverted before use: the dash run sets AnimationSpeed to 1 / 18.
        /// </summary>
        protected float m_dashRunAnimationSpeed = 18f;
        protected float m_dashRunSpeed = 250f;
        /// <summary>
        /// Length of the black colour fade and the wait before the dash attack begins. It is left
        /// at zero here, so both take no time unless a subclass sets it.
        /// </summary>
        protected float m_dashAttackStartDelay;
        /// <summary>
        /// The dash strike moves at this speed for m_dashAttackDistance / m_dashAttackSpeed
        /// seconds. With 175 and 325 that is about 0.538 s.
        /// </summary>
        protected float m_dashAttackSpeed = 325f;
        protected float m_dashAttackDistance = 175f;
        /// <summary>
        /// When true, the counter dash applies Invincible for m_invulnDuration. It is removed once
        /// the strike ends.
        /// </summary>
        protected bool m_applyInvuln = true;
        /// <summary>
        /// Dash tell: waits this value minus 0.2 s, then fades red over 0.2 s. It is also the spark
        /// duration and cooldown display value when those options are on.
        /// </summary>
        protected float m_dashTellDelay = 2f;
        /// <summary>
        /// Split as 0.1 s plus this value minus 0.1 s, so with 1.75 the second wait is 1.65 s.
        /// </summary>
        protected float m_dashExitDelay = 1.75f;
        /// <summary>
        /// Attempt duration given to the chase toward melee range in both dash attacks.
        /// </summary>
        protected float m_dashAttackAttemptDuration = 10f;

        //Optional UI Display
        protected bool m_displayTimer = false;

        //No haste (Vanilla) and Enrage optional effects
        protected bool m_applyHaste = false;
        /// <summary>
        /// When true, the counter dash tints the knight IndianRed and raises stun and knockdown
        /// defence to m_dashStunDefense / m_dashKnockdownDefense. Both are restored when the strike
        /// ends.
        /// </summary>
        protected bool m_applyEnrage = false;
        /// <summary>
        /// Defence values captured in InitializeData. They are written back at the end of each
        /// attack and in Reset.
        /// </summary>
        byte m_storedKnockdownDefense;
        byte m_storedStunDefense;
        protected byte m_dashStunDefense = 8;
        protected byte m_dashKnockdownDefense = 8;


        protected BrawlerSpriteObj m_sparkEffect;
        /// <summary>
        /// Non-null only while a charge effect runs. Update uses that to drive the sound's
        /// Charge_Attack parameter.
        /// </summary>
        FMOD.Studio.EventInstance m_sparkSFX;
        /// <summary>
        /// Update passes m_sparkEffectCounter / m_sparkEffectDuration to the sound. The ratio is
        /// not clamped, so it rises above 1 if the effect runs past its duration.
        /// </summary>
        float m_sparkEffectDuration;
        float m_sparkEffectCounter;
       
        /// <summary>
        /// Two run-sound triggers that are advanced every Update and disposed in Dispose.
        /// </summary>
        FrameSound m_dashAttackFrameSound1, m_dashAttackFrameSound2;

        /// <summary>
        /// The counter attack block is created here rather than in InitializeLogic. InitializeLogic
        /// therefore clears and refills it on each run instead of replacing it.
        /// </summary>
        public Enemy_ShieldKnight_Basic(GameController game)
            : base(game, "Enemy_ShieldKnight_Basic")
        {
            this.Name = "ShieldKnight_Basic";
            m_objType = (int)EnemyType.Enemy_ShieldKnight_Basic;
            m_shieldOffset = new Vector2(35, -10);
            m_counterAttackLB = new LogicBlock(m_rng);

            m_hitEvent = "event:/SFX/Enemies/Mobs/ShieldKnight/sfx_enemy_shield_hit";
            m_killEvent = "event:/SFX/Enemies/Mobs/ShieldKnight/sfx_enemy_shield_killed";

            m_dashAttackFrameSound1 = new FrameSound((DisplayObj)this, 25, "event:/SFX/Enemies/Mobs/ShieldKnight/sfx_enemy_shield_run");
            m_dashAttackFrameSound2 = new FrameSound((DisplayObj)this, 29, "event:/SFX/Enemies/Mobs/ShieldKnight/sfx_enemy_shield_run");
            armorSFXStrength = 3;
        }

        /// <summary>
        /// Chooses the shield sprite by the runtime subclass, then sets up the shield and spark
        /// sprites before forwarding each step of the base loader.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {

            if (this is Enemy_ShieldKnight_Advanced)
            {
                m_shieldSprite = new BrawlerSpriteObj("Projectile_ShieldKnight_Advanced_Shield");
            }
            else if (this is Enemy_ShieldKnight_Expert)
            {
                m_shieldSprite = new BrawlerSpriteObj("Projectile_ShieldKnight_Expert_Shield");
                m_shieldSize = m_shieldSizeExpert;
            }
            else if (this is Enemy_ShieldKnight_Miniboss)
            {
                m_shieldSprite = new BrawlerSpriteObj("Projectile_ShieldKnight_Miniboss_Shield");
            }
            else
            {
                m_shieldSprite = new BrawlerSpriteObj("Projectile_ShieldKnight_Basic_Shield");
            }
            // Starts the shield looping at scale zero and partly transparent. Visibility then
            // depends only on the scale tweens.
            m_shieldSprite.PlayAnimation(true);
            m_shieldSprite.Scale = Vector2.Zero;
            m_shieldSprite.AnimationSpeed = 0.05f;
            m_shieldSprite.Opacity = 0.75f;

            // The spark effect loops from load but stays hidden until RunSparkEffect shows it.
            // Draw keeps it on the knight's position.
            m_sparkEffect = new BrawlerSpriteObj("Spark_Effect");
            m_sparkEffect.Scale = new Vector2(3f);
            m_sparkEffect.Position = this.Position;
            m_sparkEffect.PlayAnimation(true);
            m_sparkEffect.Visible = false;
            m_sparkEffect.AnimationSpeed = 0.05f;
            // These ranges are the targets used by m_enterAttackRange in InitializeLogic.
            m_attackRangeX = new Vector2(80, 100);
            m_attackRangeY = new Vector2(-25, 25);

            // Each step of the base loader is passed on as a null item, so callers can spread
            // loading over several iterations.
            foreach (object obj in base.LoadContent())
                yield return null;
        }

        /// <summary>
        /// The shield and spark sprites are drawn by this class, so they are paused here together
        /// with the knight.
        /// </summary>
        public override void PauseAnimation()
        {
            if (m_sparkEffect != null)
                m_sparkEffect.PauseAnimation();

            if (m_shieldSprite != null)
                m_shieldSprite.PauseAnimation();

            base.PauseAnimation();
        }

        /// <summary>
        /// Mirrors PauseAnimation so both child sprites resume with the knight.
        /// </summary>
        public override void ResumeAnimation()
        {
            if (m_sparkEffect != null)
                m_sparkEffect.ResumeAnimation();

            if (m_shieldSprite != null)
                m_shieldSprite.ResumeAnimation();
            base.ResumeAnimation();
        }

        /// <summary>
        /// Sets shadow and collision size, and snapshots the defence values that the attack sets
        /// restore.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();
            this.shadowWidth = 70;
            this.collisionEllipseWidth = shadowWidth;
            this.shadowYOffset = 27;
            this.TurnSpeed = 999999;
            // Must run after base.InitializeData, because it captures the defences that the base
            // assigned.
            m_storedKnockdownDefense = knockdownDefense;
            m_storedStunDefense = stunDefense;
            m_idleDuration = new Vector2(0.35f, 0.75f);
        }

        /// <summary>
        /// Rebuilds the movement sets so that each one first raises the shield, and builds the
        /// three attack sets, which lower it. The sets are then wired into weighted blocks, with
        /// one value per set in the same order. RunFunctionAction refers to methods of this class
        /// by name, so renaming StartShieldUpAnimation, RunSparkEffect and the others breaks these
        /// sets.
        /// </summary>
        protected override void InitializeLogic()
        {
            base.InitializeLogic();
            
            // Sets built by base.InitializeLogic are cleared and dropped before being replaced
            // with shield-aware versions.
            if (m_idleLogic != null)
            {
                m_idleLogic.Clear();
                m_idleLogic = null;
            }
            m_idleLogic = new LogicSet(this.GetType().ToString() + ":m_idleLogic");
            LogicSet.Begin(m_idleLogic);
                // Raising the shield first means the knight blocks while it stands idle.
                LogicSet.Add(new RunFunctionAction(this, "StartShieldUpAnimation"));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
                //=================================================
                LogicSet.Add(new DelayAction(m_idleDuration));
                //=================================================
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.End();

            if (m_walkToMeleeLogic != null)
            {
                m_walkToMeleeLogic.Clear();
                m_walkToMeleeLogic = null;
            }
            m_walkToMeleeLogic = new LogicSet(this.GetType().ToString() + ":m_walkToMeleeLogic");
            LogicSet.Begin(m_walkToMeleeLogic);
                // The shield is raised again before moving, in case an attack left it down.
                LogicSet.Add(new RunFunctionAction(this, "StartShieldUpAnimation"));
                LogicSet.Add(new PlayAnimationAction(this, "RunStart", "RunEnd", true, false, false));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", this.Speed));
                LogicSet.Add(new GoToLocationAction(this, TargetType.CurrentTarget, minMaxMeleeRangeX, minMaxMeleeRangeY, 
                    m_attemptDuration, m_rng, true, true, true, true));
                //==============================================
                LogicSet.Add(new RunLogicSetAction(m_idleLogic));
            LogicSet.End();

            if (m_enterAttackRange != null)
            {
                m_enterAttackRange.Clear();
                m_enterAttackRange = null;
            }
            m_enterAttackRange = new LogicSet(this.GetType().ToString() + ":m_enterAttackRange");
            LogicSet.Begin(m_enterAttackRange);
                LogicSet.Add(new RunFunctionAction(this, "StartShieldUpAnimation"));
                LogicSet.Add(new PlayAnimationAction(this, "RunStart", "RunEnd", true, false, false));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", this.Speed));
                //==============================================
                LogicSet.Add(new GoToLocationAction(this, TargetType.CurrentTarget, m_attackRangeX, m_attackRangeY,
                    m_attemptDuration, m_rng, true, true, true, true));
            LogicSet.End();

            m_enterDashPtLogic = new LogicSet(this.GetType().ToString() + ":m_enterDashPtLogic");
            LogicSet.Begin(m_enterDashPtLogic);
                LogicSet.Add(new RunFunctionAction(this, "StartShieldUpAnimation"));
                LogicSet.Add(new PlayAnimationAction(this, "RunStart", "RunEnd", true, false, false));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", this.Speed));
                LogicSet.Add(new GoToLocationAction(this, TargetType.CurrentTarget, m_dashAttackRangeX, m_dashAttackRangeY,
                    m_attemptDuration, m_rng, false, true, true, false));
            LogicSet.End();

            if (m_walkToProjectileLogic != null)
            {
                m_walkToProjectileLogic.Clear();
                m_walkToProjectileLogic = null;
            }
            m_walkToProjectileLogic = new LogicSet(this.GetType().ToString() + ":m_walkToProjectileLogic");
            LogicSet.Begin(m_walkToProjectileLogic);
                LogicSet.Add(new RunFunctionAction(this, "StartShieldUpAnimation"));
                LogicSet.Add(new PlayAnimationAction(this, "RunStart", "RunEnd", true, false, false));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", this.Speed));
                LogicSet.Add(new GoToLocationAction(this, TargetType.CurrentTarget, minMaxProjectileRangeX, minMaxProjectileRangeY,
                    m_attemptDuration, m_rng, true, false, true, false));
                //==============================================
                LogicSet.Add(new RunLogicSetAction(m_idleLogic));
            LogicSet.End();

            // Plain attack: a random 0.1 to 0.15 s start delay, shield down, a 0.8 s tell, a lunge
            // of about 0.35 s, a 0.35 s hold, then the exit animation for 1 s. After that it
            // restores defences, unlocks facing, goes Idle and calls the cooldown.
            m_attackLogic = new LogicSet(this.GetType().ToString() + ":m_attackLogic");
            LogicSet.Begin(m_attackLogic);
                LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
                //==========================================
                LogicSet.Add(new DelayAction(m_attackStartDelay));
                //==========================================
                LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
                // The shield is lowered before attacking, so hits taken during the attack go
                // through normal damage in HitCharacter.
                LogicSet.Add(new RunFunctionAction(this, "StartShieldDownAnimation"));
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
                LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_attackTellAnimationSpeed));
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/ShieldKnight/sfx_enemy_shield_attack_prep", this));
                LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false, false));
                LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
                //============================================
                LogicSet.Add(new DelayAction(m_attackTellDelay - 0.1f));
                //============================================
                LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f));
                //=============================================
                LogicSet.Add(new DelayAction(0.1f));
                //=============================================
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_attackAnimationSpeed));
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/ShieldKnight/sfx_enemy_shield_attack", this));
                // Marked Parallel so the lunge speed below is set while the animation plays,
                // rather than after it.
                LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", false, false, false), SequenceType.Parallel);
                LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_attackMoveSpeed));
                //=======================================
                LogicSet.Add(new DelayAction(m_attackMoveDistance / m_attackMoveSpeed));
                //=======================================
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
                //=======================================
                LogicSet.Add(new DelayAction(0.35f));
                //=======================================
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/ShieldKnight/sfx_enemy_shield_stow", this));
                LogicSet.Add(new PlayAnimationAction(this, "Attack1ExitStart", "Attack1ExitEnd", false, false, false));
                //===========================================
                LogicSet.Add(new DelayAction(m_attackExitDelay));
                //===========================================
                LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDefense));
                LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDefense));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
                LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Dash attack: shield down, an optional black fade of m_dashAttackStartDelay, a 2 s
            // tell with optional haste charge, a run toward melee range, a strike of about 0.54 s,
            // then about 1.75 s of exit before Idle and cooldown.
            m_dashAttackLogic = new LogicSet(this.GetType().ToString() + ":m_dashAttackLogic");
            LogicSet.Begin(m_dashAttackLogic);
                LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_attackTellAnimationSpeed));
                LogicSet.Add(new RunFunctionAction(this, "StartShieldDownAnimation"), SequenceType.Parallel);
                LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false, false));
                // Fades to black over m_dashAttackStartDelay. With the default of zero this is
                // instant.
                LogicSet.Add(new ChangeColourAction(this, Color.Black, m_dashAttackStartDelay, -1));
                //======================================
                LogicSet.Add(new DelayAction(m_dashAttackStartDelay));
                //======================================
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
                LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_attackAnimationSpeed));
                // These options are checked once while the set is built, not each time it runs.
                if(m_displayTimer)
                    LogicSet.Add(new RunFunctionAction(this, "SetCooldownDisplay", m_dashTellDelay));
                if (m_applyHaste)
                {
                    // The spark duration equals the tell, so the Charge_Attack value goes from 0
                    // to about 1 by the time StopSparkEffect runs before the chase.
                    LogicSet.Add(new RunFunctionAction(this, "RunSparkEffect", m_dashTellDelay));
                    LogicSet.Add(new RunFunctionAction(this, "ApplyStatusEffect", this, StatusEffect.Haste, m_invulnDuration, true));
                }
                //==========================================
                LogicSet.Add(new DelayAction(m_dashTellDelay - 0.2f));
                //=========================================
                LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.2f));
                //=========================================
                LogicSet.Add(new DelayAction(0.2f));
                // The run animation rate is the reciprocal of m_dashRunAnimationSpeed, for example
                // 1/18.
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / m_dashRunAnimationSpeed));
                LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_dashRunSpeed));
                LogicSet.Add(new PlayAnimationAction(this, "AttackRunStart", "AttackRunEnd", true, false, false), SequenceType.Parallel);
                //=======================================
                LogicSet.Add(new RunFunctionAction(this, "StopSparkEffect"));
                // Chases the current target toward melee range at m_dashRunSpeed, with
                // m_dashAttackAttemptDuration passed as the attempt duration.
                LogicSet.Add(new GoToLocationAction(this, TargetType.CurrentTarget, RangeState.Melee, m_dashAttackAttemptDuration,
                    false, m_rng, true, false, true));
                LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
                // Facing is locked after the final turn, so the strike travels in a straight line
                // even if the target moves past.
                LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
                LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f));
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/ShieldKnight/sfx_enemy_shield_attack", this));
                LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", false, false, false), SequenceType.Parallel);
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_dashAttackSpeed));
                //=============================================
                LogicSet.Add(new DelayAction(m_dashAttackDistance / m_dashAttackSpeed));
                //=============================================
                LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                // Haste is removed right after the strike whether or not m_applyHaste added it.
                LogicSet.Add(new RunFunctionAction(this, "RemoveStatusEffect", StatusEffect.Haste, true));
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/ShieldKnight/sfx_enemy_shield_stow", this));
                LogicSet.Add(new PlayAnimationAction(this, "Attack1ExitStart", "Attack1ExitEnd", false, false, false));
                //=======================================
                LogicSet.Add(new DelayAction(0.1f));
                // Resets the tint that the enraged counter dash may have set to IndianRed.
                LogicSet.Add(new ChangePropertyAction(this, "originalColour", Color.White));
                LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDefense));
                LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDefense));
                //=======================================
                LogicSet.Add(new DelayAction(m_dashExitDelay - 0.1f));
                //=======================================
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
                LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            
            // Counter dash, run through m_counterAttackLB each time SKHitCharacter deflects a hit.
            // It differs from the normal dash in its optional Invincible and enrage steps, its
            // shorter 0.6 s tell, and its 1.5 s exit. Its spark effect is stopped only after the
            // chase, so the charge value can pass 1 while running.
            m_counterDashAttackLogic = new LogicSet(this.GetType().ToString() + ":m_counterDashAttackLogic");
            LogicSet.Begin(m_counterDashAttackLogic);
                LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
                LogicSet.Add(new RunFunctionAction(this, "StartShieldDownAnimation"));
                // Invincible is removed right after the strike, and Reset also removes it if the
                // sequence is cut short.
                if (m_applyInvuln)
                    LogicSet.Add(new RunFunctionAction(this, "ApplyStatusEffect", this, StatusEffect.Invincible, m_invulnDuration, false));
                LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
                if (m_applyEnrage)
                {
                    LogicSet.Add(new ChangePropertyAction(this, "originalColour", Color.IndianRed));
                    LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_dashStunDefense));
                    LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_dashKnockdownDefense));
                }
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new RunFunctionAction(this, "StartShieldDownAnimation"));
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
                // Shows the floating counter text and plays the counter sound as the dash begins.
                LogicSet.Add(new RunFunctionAction(this, "RunCounterAttackEffect"));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_attackTellAnimationSpeed));
                LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false, false));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_attackAnimationSpeed));
                if (m_applyHaste)
                {
                    LogicSet.Add(new RunFunctionAction(this, "RunSparkEffect", m_counterDashAttackTellDelay));
                    LogicSet.Add(new RunFunctionAction(this, "ApplyStatusEffect", this, StatusEffect.Haste, m_invulnDuration, true));
                }
                //======================================
                LogicSet.Add(new DelayAction(m_counterDashAttackTellDelay - 0.2f));
                //======================================
                LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.2f));
                //======================================
                LogicSet.Add(new DelayAction(0.2f));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / m_dashRunAnimationSpeed));
                LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_dashRunSpeed));
                LogicSet.Add(new PlayAnimationAction(this, "AttackRunStart", "AttackRunEnd", true, false, false), SequenceType.Parallel);
                LogicSet.Add(new GoToLocationAction(this, TargetType.CurrentTarget, RangeState.Melee, m_dashAttackAttemptDuration,
                    false, m_rng, true, false, true));
                LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
                LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
                LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f));
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/ShieldKnight/sfx_enemy_shield_attack", this));
                LogicSet.Add(new RunFunctionAction(this, "StopSparkEffect"));
                LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", false, false, false), SequenceType.Parallel);
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_dashAttackSpeed));
                //========================================
                LogicSet.Add(new DelayAction(m_dashAttackDistance / m_dashAttackSpeed));
                //========================================
                LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                // Only Invincible is removed here. Haste stays until the end of the exit.
                LogicSet.Add(new RunFunctionAction(this, "RemoveStatusEffect", StatusEffect.Invincible, true));
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/ShieldKnight/sfx_enemy_shield_stow", this));
                LogicSet.Add(new PlayAnimationAction(this, "Attack1ExitStart", "Attack1ExitEnd", false, false, false));
                //=======================================
                LogicSet.Add(new DelayAction(0.1f));
                LogicSet.Add(new ChangePropertyAction(this, "originalColour", Color.White));
                LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDefense));
                LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDefense));
                //=======================================
                LogicSet.Add(new DelayAction(m_counterDashAttackExitDelay - 0.1f));
                //=======================================
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
                LogicSet.Add(new RunFunctionAction(this, "RemoveStatusEffect", StatusEffect.Haste, true));
                // The tag is set directly on the set, not queued as an action, so it is in place
                // as soon as InitializeLogic finishes.
                m_counterDashAttackLogic.Tag = "Tag_CD_Counter_UNBREAKABLE";
                LogicSet.Add(new CallCooldownAction(this));
                
            LogicSet.End();

            // Runs the base get-up sequence and then waits 0.25 s before the knockdown response is
            // done.
            m_getUpIdleLogic = new LogicSet(this.GetType().ToString() + ":m_getUpIdleLogic");
            LogicSet.Begin(m_getUpIdleLogic);
                LogicSet.Add(new RunLogicSetAction(m_getUpLogic));
                LogicSet.Add(new DelayAction(0.25f));
            LogicSet.End();

            // Cooldown response weights follow the set order: 75 idle, 0 walk to melee, 25 walk to
            // projectile range.
            LogicBlock lbStand = new LogicBlock(m_rng);
            lbStand.AddLogicSet(new LogicSet[] { m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic });
            SetCooldownResponseLB(lbStand, new int[] { 75, 0, 25 });

            LogicBlock lbGetUp = new LogicBlock(m_rng);
            lbGetUp.AddLogicSet(new LogicSet[] { m_getUpIdleLogic });
            SetKnockdownResponseLB(lbGetUp, new int[] { 100 });

            // When wandering: 60 idle, 0 walk to melee, 40 walk to projectile range.
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(new LogicSet[] { m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic });
            SetWanderRangeLogic(m_wanderLB, new int[] { 60, 0, 40 });

            // At projectile range: 60 idle, 15 reposition, 0 plain attack, 25 dash attack.
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(new LogicSet[] { m_idleLogic, m_walkToProjectileLogic, m_attackLogic, m_dashAttackLogic });
            SetProjectileRangeLogic(m_projectileLB, new int[] { 60, 15, 0, 25 });

            // At melee range: 47 idle, 15 reposition, 0 plain attack, 38 dash attack.
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(new LogicSet[] { m_idleLogic, m_walkToProjectileLogic, m_attackLogic, m_dashAttackLogic });
            SetMeleeRangeLogic(m_meleeLB, new int[] { 47, 15, 0, 38 });

            // The block is kept from the constructor, so it is emptied before adding the counter
            // set. Otherwise repeated InitializeLogic calls would pile up entries.
            m_counterAttackLB.Clear();
            m_counterAttackLB.AddLogicSet(new LogicSet[] { m_counterDashAttackLogic });
        }

        /// <summary>
        /// Does nothing if already blocking. Otherwise it cancels shield tweens, grows the shield
        /// from zero to m_shieldSize over m_shieldGrowDelay, and sets isBlocking true halfway
        /// through (0.125 s with 0.25). Hits in that first half are not blocked. The "ShieldAnim"
        /// ID lets Reset and Knockdown cancel the pending state change.
        /// </summary>
        public void StartShieldUpAnimation()
        {
            if (!isBlocking)
            {
                Tween.StopAllContaining(m_shieldSprite, false);
                m_shieldSprite.Scale = Vector2.Zero;
                Tween.To(m_shieldSprite, m_shieldGrowDelay, Ease.Back.EaseOut, "ScaleX", m_shieldSize.X, "ScaleY", m_shieldSize.Y);
                Tween.RunFunction(m_shieldGrowDelay / 2f, this, "SetShieldUpState", true).ID = "ShieldAnim";
            }
        }

        /// <summary>
        /// Does nothing unless blocking. It shrinks the shield from scale 2 to zero over
        /// m_shieldGrowDelay, and isBlocking turns false only halfway through. Hits landing during
        /// that first half are still deflected.
        /// </summary>
        public void StartShieldDownAnimation()
        {
            if (isBlocking)
            {
                Tween.StopAllContaining(m_shieldSprite, false);
                m_shieldSprite.Scale = new Vector2(2f);
                Tween.To(m_shieldSprite, m_shieldGrowDelay, Ease.Back.EaseIn, "ScaleX", 0, "ScaleY", 0);
                Tween.RunFunction(m_shieldGrowDelay / 2f, this, "SetShieldUpState", false).ID = "ShieldAnim";
            }
        }

        /// <summary>
        /// Called by name from the ShieldAnim tweens, so its name and signature must stay as they
        /// are.
        /// </summary>
        public void SetShieldUpState(bool state)
        {
            this.isBlocking = state;
        }

        /// <summary>
        /// Deflect path: reports the block through Net.Master, shows a hit spark at the impact
        /// point, pushes the knight and possibly the player, retargets the attacker, plays the
        /// block sound, and runs the counter dash. With a null player the spark, sound and counter
        /// still happen, but no push or retarget is done.
        /// </summary>
        public void SKHitCharacter(PlayerClassObj playerClassObj, Vector2 impactPt, Vector2 pushAngle, float pushEnemyAmount, 
            float pushPlayerAmount)
        {
            Net.Master.SKHitCharacter(this.n_id, playerClassObj, impactPt, pushAngle, pushEnemyAmount, pushPlayerAmount);

            BrawlerSpriteObj spark = Game.SpriteManager.GetLayeredSprite("PlayerHitEffect_Sprite");
            spark.Position = impactPt;
            // The spark is placed just above the knight's layer and its layer is locked, so it
            // draws over the knight.
            spark.Layer = this.Layer + 0.001f;
            spark.lockLayer = true;
            spark.Scale = new Vector2(4f, 4f);
            spark.PlayAnimation(false);

            if (playerClassObj != null)
            {
                // Keeps the attacker's combo going even though the hit did no damage.
                if (playerClassObj.currentAttack.isComboAttack == true)
                    playerClassObj.continueCombo = true;

                // The amount is negated, so the knight moves against pushAngle while the player
                // below is pushed along it. For an attack push of 100 the knight gets -(100 + 775)
                // = -875 over 0.1 s.
                this.PushTowardsVector(pushAngle, -(pushEnemyAmount + SHIELD_UP_FLAT_KNOCKBACK_MOD), 0.1f);

                // pushPlayerAmount is zero unless the blocked hit came from an active melee
                // attack, so ranged hits do not shove the player.
                if (pushPlayerAmount > 0)
                    playerClassObj.PushTowardsVector(pushAngle, pushPlayerAmount, SHIELDUP_PLAYER_KNOCKBACK_DURATION);

                this.currentTarget = playerClassObj;
            }

            GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Blocking/sfx_char_tank_y_shield_block", this).setParameterValue("hit_strength", 10);
            // The counter block holds only m_counterDashAttackLogic with weight 100, so every
            // deflected hit starts the counter dash.
            this.ExecuteLB(m_counterAttackLB, new int[] { 100 });
        }

        /// <summary>
        /// AcceptHit is evaluated first in every case. While blocking, an accepted hit is turned
        /// into a deflect and returns without calling the base, so it deals no damage. Otherwise an
        /// accepted hit removes Haste and the base handles damage. The base is also called when
        /// AcceptHit is false.
        /// </summary>
        public override void HitCharacter(IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1, bool applyModsToDmgOverride = false, bool forceHit = false)
        {
            bool didHit = AcceptHit(damageObj, forceHit);

            if (isBlocking == true)
            {
                if (didHit == true)
                {
                    // A false network check drops the hit completely, with no deflect and no
                    // damage.
                    if (NetAcceptHit(damageObj) == false)
                        return;

                    float attackPushEnemyMod = 0, playerOnlyPushMod = 0;
                    Vector2 hitAngle = new Vector2(0,0);

                    // The same damage object deflects only once per hit list unless forceHit is
                    // set. A forced hit is also not added to the list.
                    if (inHitList(damageObj) == true && forceHit == false)
                        return;

                    if (forceHit == false)
                        AddToHitList(damageObj);

                    PlayerClassObj playerClassObj = null;
                    // For projectiles the player is the projectile's source. For direct hits it is
                    // the damage object itself. Anything else leaves playerClassObj null, the
                    // angle zero and both push amounts zero.
                    ProjectileObj projectileObj = damageObj as ProjectileObj;
                    if (projectileObj != null)
                    {
                        playerClassObj = projectileObj.SourceObj as PlayerClassObj;
                    }
                    else
                    {
                        playerClassObj = damageObj as PlayerClassObj;
                    }

                    if (playerClassObj != null)
                    {
                        if (playerClassObj.currentAttack.isComboAttack == true)
                            playerClassObj.continueCombo = true;

                        hitAngle = CDGMath.VectorBetweenPts(this.AbsPosition, playerClassObj.Position);

                        PlayerClassObj_Engineer engineerClassObj = playerClassObj as PlayerClassObj_Engineer;

                        attackPushEnemyMod = playerClassObj.currentAttack.pushEnemyAmount;
                        // A turret projectile from an Engineer uses the turret attack's push
                        // instead of the player's current attack push.
                        if(engineerClassObj != null && projectileObj != null && projectileObj is FloatingTurretProjectileObj)
                            attackPushEnemyMod = engineerClassObj.turretAttack.pushEnemyAmount;

                        // Only an active melee attack earns the m_blockPushBackAmount shove back
                        // onto the player.
                        if (playerClassObj.currentAttack.isActive == true && playerClassObj.currentAttack.isMeleeAttack == true)
                            playerOnlyPushMod = m_blockPushBackAmount;
                    }

                    SKHitCharacter(playerClassObj, impactPt, hitAngle, attackPushEnemyMod, playerOnlyPushMod);
                    return;
                }
            }

            // A hit that lands while not blocking strips Haste, ending any haste from a dash
            // charge.
            if (didHit == true)
                RemoveStatusEffect(StatusEffect.Haste, true);

            base.HitCharacter(damageObj, impactPt, dmgOverride, applyModsToDmgOverride, forceHit);
        }

        /// <summary>
        /// Plays the counter sound and spawns localized status text that follows the knight. The
        /// text grows from scale 0 to 1 and rises 29 units over 0.25 s, then rises another 29 after
        /// a 0.5 s delay. It fades over 0.1 s after a delay of SHIELDUP_PLAYER_KNOCKBACK_DURATION
        /// (0.65 s).
        /// </summary>
        public void RunCounterAttackEffect()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/ShieldKnight/sfx_enemy_shield_counter", this);

            int vertOffset = 29;

            BrawlerTextObj text = Game.TextManager.DrawText(this.Position, "LOC_ID_STATUS_TEXTS_COUNTER", 2f, 1f);
            text.targetOffset = this.shadowOffset;
            text.target = this;
            text.Opacity = 1;
            text.ChangeFont("Banger35");
            text.FontSize = 9f;
            text.outlineColour = Color.Black;
            text.outlineWidth = 1;
            text.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Bottom);
            text.TextureColor = Color.LightGray;
            text.Scale = Vector2.Zero;
            Tween.By(text, 0.25f, Ease.Expo.EaseOut, "targetOffsetY", vertOffset);
            Tween.By(text, 0.25f, Ease.Expo.EaseIn, "delay", 0.5f, "targetOffsetY", vertOffset);

            Tween.To(text, 0.25f, Ease.Expo.EaseOut, "ScaleX", 1, "ScaleY", 1);

            Tween.To(text, 0.1f, Ease.Expo.EaseIn, "delay", SHIELDUP_PLAYER_KNOCKBACK_DURATION, "Opacity", 0);
        }

        /// <summary>
        /// Stops any earlier charge sound first, so repeated calls do not stack instances. It then
        /// restarts the counter and shows the spark. A duration of zero makes Update's ratio divide
        /// by zero.
        /// </summary>
        public void RunSparkEffect(float duration)
        {
            GameController.soundManager.StopEvent(m_sparkSFX);
            m_sparkSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_charge", this);

            m_sparkEffectCounter = 0;
            m_sparkEffectDuration = duration;
            m_sparkEffect.Visible = true;
        }

        /// <summary>
        /// Clearing m_sparkSFX is what stops Update from driving the charge parameter. Reset calls
        /// this even when no charge is running.
        /// </summary>
        public void StopSparkEffect()
        {
            GameController.soundManager.StopEvent(m_sparkSFX);
            m_sparkSFX = null;
            m_sparkEffect.Visible = false;
        }

        /// <summary>
        /// While a charge sound exists, it passes elapsed / duration to its Charge_Attack
        /// parameter. For a 2 s charge, 0.5 s in gives 0.25. The run sounds are then advanced
        /// before the base update.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            if (m_sparkSFX != null)
            {
                m_sparkEffectCounter += elapsedSeconds;
                float amount = m_sparkEffectCounter / m_sparkEffectDuration;
                m_sparkSFX.setParameterValue("Charge_Attack", amount);
            }

            m_dashAttackFrameSound1.Update(elapsedSeconds);
            m_dashAttackFrameSound2.Update(elapsedSeconds);

            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// The shield is drawn after the knight. Its X is mirrored by facing: X + 35 when Flip is
        /// None, X - 35 otherwise, always at Y - 10, and its Flip matches the knight's.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);

            if (this.Flip == SpriteEffects.None)
            {
                m_shieldSprite.X = this.X + m_shieldOffset.X;
            }
            else
            {
                m_shieldSprite.X = this.X - m_shieldOffset.X;
            }
            m_shieldSprite.Y = this.Y + m_shieldOffset.Y;
            m_shieldSprite.Flip = this.Flip;
            m_shieldSprite.Draw(camera, elapsedSeconds);

            if (m_sparkEffect != null)
            {
                m_sparkEffect.Position = this.Position;
                m_sparkEffect.Draw(camera, elapsedSeconds);
            }
        }

        /// <summary>
        /// Cancels shield tweens and any pending ShieldAnim state change. The shield is hidden only
        /// if not blocking, so a raised shield stays at its current scale. It also stops the charge
        /// and restores defences and colour before the base reset, then removes Haste and
        /// Invincible afterwards.
        /// </summary>
        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            if (m_shieldSprite != null)
            {
                Tween.StopAllContaining(m_shieldSprite, false);
                Tween.StopAllContaining(this, "ShieldAnim", false);
                if (this.isBlocking == false)
                    m_shieldSprite.Scale = Vector2.Zero;
            }

            StopSparkEffect();

            this.knockdownDefense = m_storedKnockdownDefense;
            this.stunDefense = m_storedStunDefense;
            this.originalColour = Color.White;
            base.Reset(resetDeathState, stopAllTweens);

            this.RemoveStatusEffect(StatusEffect.Haste, true);
            this.RemoveStatusEffect(StatusEffect.Invincible, true);
        }

        /// <summary>
        /// Drops the shield instantly, without a shrink tween or sound. The pending ShieldAnim call
        /// is cancelled so a queued SetShieldUpState(true) cannot raise the shield again while the
        /// knight is down.
        /// </summary>
        public override void Knockdown(IDamageObj attacker)
        {
            this.isBlocking = false;
            Tween.StopAllContaining(m_shieldSprite, false);
            Tween.StopAllContaining(this, "ShieldAnim", false);
            m_shieldSprite.Scale = Vector2.Zero;

            base.Knockdown(attacker);
        }

        /// <summary>
        /// Runs once, guarded by IsDisposed. It releases this class's sprites, blocks, sets and
        /// frame sounds, stops the charge sound immediately rather than letting it fade, and then
        /// calls the base Dispose last.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                DisposeHelper(m_shieldSprite); 
                m_shieldSprite = null;
                DisposeHelper(m_meleeLB);
                m_meleeLB = null;
                DisposeHelper(m_projectileLB);
                m_projectileLB = null;
                DisposeHelper(m_wanderLB);
                m_wanderLB = null;
                DisposeHelper(m_enterDashPtLogic);
                m_enterDashPtLogic = null;
                DisposeHelper(m_attackLogic);
                m_attackLogic = null;
                DisposeHelper(m_dashAttackLogic);
                m_dashAttackLogic = null;
                DisposeHelper(m_counterDashAttackLogic);
                m_counterDashAttackLogic = null;
                DisposeHelper(m_counterAttackLB); 
                m_counterAttackLB = null;
                DisposeHelper(m_sparkEffect); 
                m_sparkEffect = null;
                DisposeHelper(m_dashAttackFrameSound1);
                m_dashAttackFrameSound1 = null;
                DisposeHelper(m_dashAttackFrameSound2);
                m_dashAttackFrameSound2 = null;
                GameController.soundManager.StopEvent(m_sparkSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_sparkSFX = null;

                base.Dispose();
            }
        }
    }
}
