/*
 * Defines an enemy with both melee and ranged attacks. Its behaviour is a set of scripted action
 * sequences (LogicSets), built once in InitializeLogic from the tuning fields. Weighted
 * LogicBlocks then pick among them for each range band, after a knockdown, after a cooldown and
 * while wandering. The sequences cover a short sword lunge, a longer dash lunge with raised stun
 * and knockdown defense, a charged multi-dash, a gun shot fired through FireArrow, and dodges that
 * go through Dodge. Dodge starts the movement and sets isDodging, and Update counts the distance
 * covered and clears the flag, which one dodge sequence waits on. A spark sprite and charge sound
 * run between RunSparkEffect and StopSparkEffect, while Reset and Dispose undo the temporary
 * defenses, the effect and the sounds.
 */
namespace Brawler2D
{
    using JalmeVik;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Implements IDodgableObj through the isDodging property below.
    /// </summary>
    public class Enemy_Hoplite_Basic : EnemyObj, IDodgableObj
    {
        /// <summary>
        /// Plain flag over m_isDodging. m_dodgeMBLogic watches it by the string name "isDodging",
        /// so a rename must be matched in that action.
        /// </summary>
        public bool isDodging
        {
            get
            {
                return m_isDodging;                
            }
            set
            {
                m_isDodging = value;
            }
        }
        /// <summary>
        /// Read at run time by Dodge and Update. At 400 units per second, a dodge covering
        /// m_dodgeDistance of 175 lasts about 175 / 400 ≈ 0.44 s, provided CurrentSpeed is not
        /// changed mid-dodge.
        /// </summary>
        protected float m_dodgeSpeed = 400;
        protected float m_dodgeDistance = 175;
        private bool m_isDodging;

        // Enemy_AI_LogicBlock Logic Blocks
        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;

        /// <summary>
        /// Distance covered since the current dodge began. Dodge zeroes it, and Update adds each
        /// frame's step until it reaches m_dodgeDistance.
        /// </summary>
        private float m_dodgeDistanceCounter;

        /// <summary>
        /// Copied into the base range fields by InitializeData, giving an X band of 80 to 100 and a
        /// Y offset of -45 to 45.
        /// </summary>
        protected Vector2 m_attackRangeXOverride = new Vector2(80f, 100);
        protected Vector2 m_attackRangeYOverride = new Vector2(-45, 45);
        /// <summary>
        /// The attack, dash and multi-dash values below are read only while InitializeLogic builds
        /// the actions, so a subclass must change them before that call for the change to be seen.
        /// </summary>
        protected float m_attackTellDelay = 0.125f;
        protected Vector2 m_attackStartDelay = new Vector2(0, 0.1f);
        protected float m_attackAnimationSpeed = 10f;
        protected float m_attackPostPause = 0.15f;
        /// <summary>
        /// The lunge time is m_attackDistance / m_attackSpeed = 70 / 550 ≈ 0.127 s, so at full
        /// speed the lunge covers about 70 units.
        /// </summary>
        protected float m_attackSpeed = 550f;
        protected float m_attackDistance = 70;
        protected float m_attackExitDelay = 0.25f;

        /// <summary>
        /// Passed to FireArrow as the projectile's AngleOffset. m_spellLoop shots are queued at
        /// build time, each followed by a 0.1 s pause.
        /// </summary>
        protected int m_spellAngle = 0;
        /// <summary>
        /// X and Y offset ranges from the target that m_enterArrowRange walks into before shooting.
        /// </summary>
        protected Vector2 m_spellDistanceX = new Vector2(150, 450);
        protected Vector2 m_spellDistanceY = new Vector2(-20, 20);
        protected float m_spellDelay = 0.3f;
        /// <summary>
        /// Read at fire time by FireArrow: at 750 units per second with a 3.5 s lifespan, a shot
        /// can travel up to about 2625 units unless it hits something first.
        /// </summary>
        protected float m_spellSpeed = 750f;
        protected float m_spellDuration = 3.5f;
        protected int m_spellLoop = 1;
        /// <summary>
        /// Cooldown in seconds that m_arrowLogic registers on itself through AddLSCooldownAction at
        /// the end of each shot.
        /// </summary>
        protected float m_spellCD = 2.5f;
        /// <summary>
        /// Checked once at build time. When true, the multi-dash sequence also calls
        /// SetCooldownDisplay with the tell duration.
        /// </summary>
        protected bool m_displayTimer = false;

        /// <summary>
        /// Temporary defenses applied only while a dash lunge moves, then swapped back to the
        /// stored values.
        /// </summary>
        protected byte m_dashStunDefense = 2;
        protected byte m_dashKnockdownDefense = 2;

        /// <summary>
        /// Band for m_enterDashAttackRange, farther out than the melee band (165–240 versus
        /// 80–100), leaving room for the 225-unit dash.
        /// </summary>
        protected Vector2 m_dashAttackRangeX = new Vector2(165, 240);
        protected Vector2 m_dashAttackRangeY = new Vector2(-45, 45);
        protected Vector2 m_dashAttackStartDelay = new Vector2(0, 0.1f);
        protected float m_dashAttackAnimationSpeed = 9;
        protected float m_dashAttackDistance = 225;
        /// <summary>
        /// The dash lasts 225 / 665 ≈ 0.338 s. The animation speed handed to AnimationSpeed is the
        /// inverse of the value above it, 1 / 9 ≈ 0.111.
        /// </summary>
        protected float m_dashAttackSpeed = 665;
        protected float m_dashAttackTellDelay = 0.4f;
        protected float m_dashAttackExitDelay = 0.3f;

        /// <summary>
        /// Passed to AnimationSpeed as it stands during the multi-dash tell, unlike the dash value,
        /// which is inverted.
        /// </summary>
        protected float m_multiDashTellAnimationSpeed = 0.125f;
        /// <summary>
        /// Tell length in seconds. The same value is handed to RunSparkEffect, so the sound's
        /// charge parameter climbs from 0 toward 1 over the tell.
        /// </summary>
        protected float m_multiDashTellDuration = 1.65f;
        protected float m_multiDashTellLoops = 18;
        /// <summary>
        /// A float used as a loop count at build time. With 2, two lunges are queued, and the
        /// re-facing pause is inserted only between them.
        /// </summary>
        protected float m_multiDashAttacks = 2;
        protected float m_multiDashAttackBetweenDelays = 0.15f;

        /// <summary>
        /// Built in InitializeLogic and released in Dispose, where each one is null-checked.
        /// </summary>
        protected LogicSet m_enterArrowRange;
        protected LogicSet m_attackLogic;
        protected LogicSet m_arrowLogic;
        protected LogicSet m_dashAttackLogic;
        protected LogicSet m_enterDashAttackRange;
        protected LogicSet m_dodgeDashAttackLogic;
        protected LogicSet m_dodgeArrowLogic;
        protected LogicSet m_multiDashAttackLogic;
        protected LogicSet m_dodgeMultiDashAttackLogic;
        protected LogicSet m_dodgeMBLogic;
        protected LogicSet m_dodgeMultiDashMBAttackLogic;

        /// <summary>
        /// Baseline defenses captured in InitializeData. The dash sequences and Reset write these
        /// back over the temporary dash values.
        /// </summary>
        private byte m_storedKnockdownDefense;
        private byte m_storedStunDefense;

        /// <summary>
        /// Kept so Dispose can stop them immediately. A non-null m_sparkSFX is also what makes
        /// Update feed the charge parameter.
        /// </summary>
        private FMOD.Studio.EventInstance m_shotSFX;
        private FMOD.Studio.EventInstance m_sparkSFX;

        /// <summary>
        /// Elapsed time and total time of the current charge. Their ratio is the charge value sent
        /// to the sound.
        /// </summary>
        private float m_sparkEffectDuration;
        private float m_sparkEffectCounter;

        protected BrawlerSpriteObj m_sparkEffect;

        /// <summary>
        /// Sets the display name, type id, and the hit and kill vocal event paths. Sprites, data
        /// and logic are set up by the later overrides.
        /// </summary>
        public Enemy_Hoplite_Basic(GameController game) : base(game, "Enemy_Hoplite_Basic")
        {
            this.Name = "Hoplite_Basic";
            m_objType = (byte)EnemyType.Enemy_Hoplite_Basic; // STEP 1) Assigns melee type
            m_killEvent = "event:/Vocalizations/Enemies/Mobs/Hoplite/vox_enemy_hoplite_killed";
            m_hitEvent = "event:/Vocalizations/Enemies/Mobs/Hoplite/vox_enemy_hoplite_hit";
        }
        /// <summary>
        /// This is an iterator, so none of it runs until the caller enumerates it. m_sparkEffect
        /// stays null until then, which is why PauseAnimation, ResumeAnimation and Draw check for
        /// null.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            m_sparkEffect = new BrawlerSpriteObj("Spark_Effect");
            m_sparkEffect.Scale = new Vector2(3f);
            m_sparkEffect.Position = this.Position;
            m_sparkEffect.PlayAnimation(true, false);
            // Hidden until RunSparkEffect shows it; StopSparkEffect hides it again.
            m_sparkEffect.Visible = false;
            m_sparkEffect.AnimationSpeed = 0.05f;

            // The wet-run sound and the ripple call fire on the two listed animation frames.
            // RunWaterRippleEffect is looked up by name.
            m_waterFrameSound = new FrameSound(this, new int[] { 18, 22 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run_wet");
            m_waterFrameFunction = new FrameFunction(this, new int[] { 18, 22 }, this, "RunWaterRippleEffect", new object[0]);

            // Yields once for each step of the base loader so the caller can spread loading across
            // frames. The spark setup above runs on the first step.
            foreach (object obj in base.LoadContent())
            {
                yield return null;
            }
        }
        /// <summary>
        /// Pauses the spark together with the body so the charge animation does not keep running
        /// while paused.
        /// </summary>
        public override void PauseAnimation()
        {
            if (m_sparkEffect != null)
                m_sparkEffect.PauseAnimation();
            base.PauseAnimation();
        }
        public override void ResumeAnimation()
        {
            if (m_sparkEffect != null)
                m_sparkEffect.ResumeAnimation();
            base.ResumeAnimation();
        }
        protected override void InitializeData()
        {
            // Base values come first, so the lines below override them and the stored defenses
            // capture the final base numbers.
            base.InitializeData();

            shadowYOffset = 30;
            m_attackRangeX = m_attackRangeXOverride;
            m_attackRangeY = m_attackRangeYOverride;
            m_dodgeAnimationSpeed = 30;
            // These bytes are copied into ChangePropertyAction objects when InitializeLogic runs,
            // so they must hold the real defenses before that.
            m_storedKnockdownDefense = knockdownDefense;
            m_storedStunDefense =stunDefense;
        }
        protected override void InitializeLogic()
        {
            // Runs first. The sets below embed base sets such as m_enterAttackRange, m_dodgeLogic
            // and the get-up sets by reference.
            base.InitializeLogic();

            // Dash-Attack Logic
            m_enterDashAttackRange = new LogicSet(GetType().ToString() + ":m_enterDashAttackRange");
            // Runs toward a point 165–240 units in X and within ±45 in Y of the target at normal
            // speed, then goes idle.
            LogicSet.Begin(m_enterDashAttackRange);
            LogicSet.Add(new PlayAnimationAction(this, "RunStart", "RunEnd", true));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", Speed));
            LogicSet.Add(new GoToLocationAction(this, TargetType.CurrentTarget, m_dashAttackRangeX, m_dashAttackRangeY, m_attemptDuration, m_rng, true, true, true, true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.End();

            // Same approach as above, but into the 150–450 shooting band.
            m_enterArrowRange = new LogicSet(GetType().ToString() + ":m_enterArrowRange");
            LogicSet.Begin(m_enterArrowRange);
            LogicSet.Add(new PlayAnimationAction(this, "RunStart", "RunEnd", true));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", Speed));
            LogicSet.Add(new GoToLocationAction(this, TargetType.CurrentTarget, m_spellDistanceX, m_spellDistanceY, m_attemptDuration, m_rng, true, true, true, true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.End();

            // Melee-Attack Logic
            m_attackLogic = new LogicSet(GetType().ToString() + ":m_attackLogic");
            // Approaches with the base m_enterAttackRange, tells with a red flash for
            // m_attackTellDelay, then lunges at m_attackSpeed for about 0.127 s.
            LogicSet.Begin(m_attackLogic);
            LogicSet.Add(new RunLogicSetAction(m_enterAttackRange));

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new DelayAction(m_attackStartDelay));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Receives the inverse of m_attackAnimationSpeed: 1 / 10 = 0.1.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1 / m_attackAnimationSpeed));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            // Facing is locked after turning toward the target so the lunge keeps its direction;
            // it is unlocked near the end of the set.
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing_prep", this));

            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd"));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing_blink", this));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1));
            LogicSet.Add(new DelayAction(m_attackTellDelay));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            // Frame labels are resolved now, at build time. This plays up to three frames before
            // the action end, leaving the last two for the lunge.
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1ActionStart"), GetFrameFromLabel("Attack1ActionEnd") - 3));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing", this));

            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_attackSpeed));
            // Parallel, so the delay that follows, not the animation, decides how long the lunge
            // moves.
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1ActionEnd") - 2, GetFrameFromLabel("Attack1ActionEnd"), false, false, false), SequenceType.Parallel);
            LogicSet.Add(new DelayAction(m_attackDistance / m_attackSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));

            LogicSet.Add(new DelayAction(m_attackExitDelay));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            // m_storedAnimSpeed is read at build time, so later changes to it are not seen by this
            // set.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));

            //Reset!
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));

            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            //Gunman Logic
            m_arrowLogic = new LogicSet(GetType().ToString() + ":m_arrowLogic");
            // Walks into the shooting band, tells, fires m_spellLoop shots through FireArrow, then
            // puts a 2.5 s cooldown on itself.
            LogicSet.Begin(m_arrowLogic);
            LogicSet.Add(new RunLogicSetAction(m_enterArrowRange));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Gun/sfx_enemy_hoplite_shot_prep", this));

            LogicSet.Add(new PlayAnimationAction(this, "Attack3TellStart", "Attack3TellEnd"));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1));
            LogicSet.Add(new DelayAction(m_spellDelay));
            // With m_spellLoop = 1, this adds one shot. Each pass switches to a faster animation
            // rate (1 / 20 = 0.05) for the parallel shot animation, then restores it.
            for (int i = 0; i < m_spellLoop; i++)
            {
                LogicSet.Add(new RunFunctionAction(this, "FireArrow", m_spellAngle));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1f / 20f)));
                LogicSet.Add(new PlayAnimationAction(this, "Attack3ActionStart", "Attack3ActionEnd", false, false, true), SequenceType.Parallel);
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new DelayAction(0.1f));
            }
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new DelayAction(m_attackPostPause));

            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new AddLSCooldownAction(this, m_spellCD, m_arrowLogic));
            // The tag sits on the set object itself. The AddLSCooldownAction above already holds a
            // reference to this same set.
            m_arrowLogic.Tag = "Tag_CD_Arrow";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Dash-Attack Logic
            m_dashAttackLogic = new LogicSet(GetType().ToString() + ":m_dashAttackLogic");
            // Has no approach step, so it starts from wherever the enemy stands when a block picks
            // it.
            LogicSet.Begin(m_dashAttackLogic);

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new DelayAction(m_dashAttackStartDelay));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1 / m_dashAttackAnimationSpeed)));

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing_prep", this));

            LogicSet.Add(new PlayAnimationAction(this, "Attack2TellStart", "Attack2TellEnd"));

            // The tell is split into two halves of 0.2 s, so locking facing and the red flash
            // happen at the midpoint.
            LogicSet.Add(new DelayAction(m_dashAttackTellDelay / 2));

            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing_blink", this));

            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1));

            LogicSet.Add(new DelayAction(m_dashAttackTellDelay / 2));

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));

            //Toggle Defence
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_dashStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_dashKnockdownDefense));

            LogicSet.Add(new PlayAnimationAction(this, "Attack2ActionStart", "Attack2ActionEnd"), SequenceType.Parallel);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing", this));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing_dash", this));

            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_dashAttackSpeed));
            // 225 / 665 ≈ 0.338 s at 665 units per second covers the 225-unit dash.
            LogicSet.Add(new DelayAction(m_dashAttackDistance / m_dashAttackSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new PlayAnimationAction(this, "Attack2ActionEnd", "Attack2ActionEnd"));

            //Reset Defence
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDefense));

            LogicSet.Add(new DelayAction(m_dashAttackExitDelay));

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing_stow", this));

            LogicSet.Add(new PlayAnimationAction(this, "Attack2ExitStart", "Attack2ExitEnd"));

            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));

            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));

            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Double Dash-Attack Logic
            m_multiDashAttackLogic = new LogicSet(GetType().ToString() + ":m_multiDashAttackLogic");
            // Charges with the spark effect and sound for 1.65 s, then makes m_multiDashAttacks
            // dash lunges, re-facing the target between them.
            LogicSet.Begin(m_multiDashAttackLogic);

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new DelayAction(m_dashAttackStartDelay));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_multiDashTellAnimationSpeed));

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing_prep", this));
            // Passes the tell duration, so Update's charge ratio reaches 1 after 1.65 s.
            LogicSet.Add(new RunFunctionAction(this, "RunSparkEffect", m_multiDashTellDuration));

            LogicSet.Add(new PlayAnimationAction(this, "Attack2TellStart", "Attack2TellEnd", true, true, true));

            if (m_displayTimer)
            { LogicSet.Add(new RunFunctionAction(this, "SetCooldownDisplay", m_multiDashTellDuration)); }

            LogicSet.Add(new DelayAction(m_multiDashTellDuration));

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1 / m_dashAttackAnimationSpeed)));
            LogicSet.Add(new DelayAction(m_dashAttackTellDelay / 2));

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing_blink", this));

            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1));

            LogicSet.Add(new DelayAction(m_dashAttackTellDelay / 2));

            // Stops the charge sound and hides the spark just before the first lunge. This also
            // stops Update's charge-parameter writes.
            LogicSet.Add(new RunFunctionAction(this, "StopSparkEffect"));

            for (int i = 0; i < m_multiDashAttacks; i++)
            {
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1 / m_dashAttackAnimationSpeed)));

                //Toggle Defence
                LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_dashStunDefense));
                LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_dashKnockdownDefense));

                LogicSet.Add(new PlayAnimationAction(this, "Attack2ActionStart", "Attack2ActionEnd"), SequenceType.Parallel);
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing", this));
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing_dash", this));

                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_dashAttackSpeed));
                LogicSet.Add(new DelayAction(m_dashAttackDistance / m_dashAttackSpeed));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));

                //Reset Defence
                LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDefense));
                LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDefense));

                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new PlayAnimationAction(this, "Attack2ActionEnd", "Attack2ActionEnd"));

                // Runs only between lunges: unlock, face the target, lock again, then wait 0.15 s.
                // After the last lunge, the exit delay follows instead.
                if (i < m_multiDashAttacks - 1)
                {
                    LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
                    LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
                    LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));

                    LogicSet.Add(new DelayAction(m_multiDashAttackBetweenDelays));
                }
            }

            LogicSet.Add(new DelayAction(m_dashAttackExitDelay));

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_swing_stow", this));

            LogicSet.Add(new PlayAnimationAction(this, "Attack2ExitStart", "Attack2ExitEnd"));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));

            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));

            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            //Logic to dodge then dash
            m_dodgeDashAttackLogic = new LogicSet(GetType().ToString() + ":m_dodgeDashAttackLogic");
            // Runs the base dodge set to completion, then the single dash lunge.
            LogicSet.Begin(m_dodgeDashAttackLogic);
            LogicSet.Add(new RunLogicSetAction(m_dodgeLogic));
            LogicSet.Add(new RunLogicSetAction(m_dashAttackLogic));
            LogicSet.End();

            //Logic to dodge then double dash
            m_dodgeMultiDashAttackLogic = new LogicSet(GetType().ToString() + ":m_dodgeMultiDashAttackLogic");
            LogicSet.Begin(m_dodgeMultiDashAttackLogic);
            LogicSet.Add(new RunLogicSetAction(m_dodgeLogic));
            LogicSet.Add(new RunLogicSetAction(m_multiDashAttackLogic));
            LogicSet.End();

            m_dodgeMBLogic = new LogicSet("DODGE_MB");
            // A counter-dodge: shows red status text, plays the hit vocal and dodge sound, calls
            // Dodge, then waits until Update clears isDodging.
            LogicSet.Begin(m_dodgeMBLogic);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", (1 / m_dodgeAnimationSpeed)));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));

            LogicSet.Add(new RunFunctionAction(this, "DrawFadeUpTextFast", new object[2] { "LOC_ID_STATUS_TEXTS_COUNTER", Color.Red }));

            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", new object[2] { "event:/Vocalizations/Enemies/Mobs/Hoplite/vox_enemy_hoplite_hit", false }));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Roll/sfx_enemy_hoplite_dodge", this));

            LogicSet.Add(new RunFunctionAction(this, "Dodge"));
            // Convert.ToSingle(false) is 0, so this waits for isDodging to read as 0. That happens
            // once Update has counted 175 units of movement.
            LogicSet.Add(new PropertyValueReachedAction(this, "isDodging", Convert.ToSingle(false)));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));

            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0.0f));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));

            // Places m_rollCD as a cooldown on this set; the tag below labels it.
            LogicSet.Add(new AddLSCooldownAction(this, m_rollCD, m_dodgeMBLogic));
            m_dodgeMBLogic.Tag = "Tag_CD_Roll";
            LogicSet.End();

            //Logic to dodge then double dash MB
            m_dodgeMultiDashMBAttackLogic = new LogicSet("");
            // Runs the counter-dodge, then the charged multi-dash.
            LogicSet.Begin(m_dodgeMultiDashMBAttackLogic);
            LogicSet.Add(new RunLogicSetAction(m_dodgeMBLogic));
            LogicSet.Add(new RunLogicSetAction(m_multiDashAttackLogic));
            LogicSet.End();

            // Logic to handle an enemy in getting up, idle , or moving.  Defines reaction to LineSegment AI_Area and aggressive AI Mode
            LogicBlock knockdownResponseLB = new LogicBlock(m_rng);
            // Weights follow the order of the sets: 10 get up, 60 get up and dodge, 30 dodge then
            // dash, summing to 100.
            knockdownResponseLB.AddLogicSet(new LogicSet[] { m_getUpLogic, m_getUpDodgeLogic, m_dodgeDashAttackLogic }); // Add the LogicSets to the Logic block
            SetKnockdownResponseLB(knockdownResponseLB, new int[] { 10, 60, 30 }); // Set Logic-Set response percentages

            // Logic to handle all actions once cooldown has expired.  Defines reaction to LineSegment AI_Area and aggressive AI Mode
            LogicBlock cooldownResponseLB = new LogicBlock(m_rng);
            // 20 idle, 30 walk to melee, 30 walk to shooting range, 20 dodge.
            cooldownResponseLB.AddLogicSet(new LogicSet[] { m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic });
            SetCooldownResponseLB(cooldownResponseLB, new int[] { 20, 30, 30, 20 });

            //Patrol Animation Logic
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(new LogicSet[] { m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic }); // Add the LogicSets to the Logic block
            // 10 / 20 / 60 / 10 favours moving into shooting range while wandering.
            SetWanderRangeLogic(m_wanderLB, new int[] { 10, 20, 60, 10 }); // Set Logic-Set response percentages

            // Logic to handle a projectile, defines that Logic Block separates
            // agresive and non-agressive portions  Num entries must match Num entries of above
            m_projectileLB = new LogicBlock(m_rng);
            // Both walk sets carry weight 0 here. The dash (30), the shot (25) and the dodge-dash
            // (25) carry most of the weight.
            m_projectileLB.AddLogicSet(new LogicSet[] { m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackLogic, m_dashAttackLogic, m_arrowLogic, m_dodgeDashAttackLogic }); // Add the LogicSets to the Logic block
            SetProjectileRangeLogic(m_projectileLB, new int[] { 5, 0, 0, 15, 30, 25, 25 }); // Set Logic-Set response percentages

            //Melee Animation Logic
            m_meleeLB = new LogicBlock(m_rng);
            // In melee range, the weights are lunge 40, dash 35, back off to shooting range 5,
            // shot 10 and dodge-dash 10; idle has weight 0.
            m_meleeLB.AddLogicSet(new LogicSet[] { m_idleLogic, m_attackLogic, m_dashAttackLogic, m_walkToProjectileLogic, m_arrowLogic, m_dodgeDashAttackLogic }); // Add the LogicSets to the Logic block
            SetMeleeRangeLogic(m_meleeLB, new int[] { 0, 40, 35, 5, 10, 10 }); // Set Logic-Set response percentages
        }
        /// <summary>
        /// Stops any charge sound still held before starting a new one, so only one instance is
        /// tracked. The counter restarts at 0.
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
        /// Setting m_sparkSFX to null is what stops Update from writing the charge parameter. Reset
        /// also calls this method.
        /// </summary>
        public void StopSparkEffect()
        {
            GameController.soundManager.StopEvent(m_sparkSFX);
            m_sparkSFX = null;
            m_sparkEffect.Visible = false;
        }
        /// <summary>
        /// Parameterless overload for RunFunctionAction, which calls Dodge by name with no
        /// arguments.
        /// </summary>
        public void Dodge()
        {
            Dodge(null);
        }
        public virtual void Dodge(Nullable<Vector2> heading)
        {
            // Random X and Y between -1 and 1. Only Y survives, because X is replaced below by the
            // facing sign.
            Vector2 direction = new Vector2(cs.Blit.RNG.get(1100).RandomFloat(-1f, 1f), cs.Blit.RNG.get(1101).RandomFloat(-1f, 1f));

            Collidable = true;

            // A supplied heading replaces the random one, but its X is still overwritten by the
            // facing below.
            if (heading != null)
            {
                direction = (Vector2)heading;
            }

            State = CharacterState.Dodging;

            // Dodges always move along the current facing. X becomes +1 when unflipped and -1 when
            // flipped, so the vector is never zero.
            if (Flip == SpriteEffects.None)
            {
                direction.X = 1;
            }
            else
            {
                direction.X = -1;
            }

            if (direction != Vector2.Zero)
            {
                // For example, (1, 0.5) normalizes to about (0.894, 0.447), and HeadingY then gets
                // -0.447 because its sign is inverted.
                direction.Normalize();
            }

            this.HeadingX = direction.X;
            this.HeadingY = -direction.Y;

            // Update reads this speed when counting the dodge distance.
            m_currentSpeed = m_dodgeSpeed;

            // Restarted so each dodge covers m_dodgeDistance afresh.
            m_dodgeDistanceCounter = 0;
            isDodging = true;

            PlayAnimation("DodgeStart", "DodgeEnd", true);

            // HeadingX keeps the sign chosen from Flip above, so this sets the same facing again.
            if (HeadingX < 0)
            {
                Flip = SpriteEffects.FlipHorizontally;
            }

            else
            {
                Flip = SpriteEffects.None;
            }
        }
        /// <summary>
        /// Called by name from m_arrowLogic with m_spellAngle. The shot carries this enemy's damage
        /// and starts from the anchor (70, -15).
        /// </summary>
        public void FireArrow(int angle)
        {
            m_shotSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Hoplite/Gun/sfx_enemy_hoplite_shot", this);

            ProjectileData projData = new ProjectileData()
            {
                collidesWithCollHullTerrainBox = true,
                Damage = damage,
                DestroyOnCollision = true,
                Lifespan = m_spellDuration,
                Scale = new Vector2(2, 2),
                SourceAnchor = new Vector2(50 + 20, 0 - 15),
                Speed = new Vector2(m_spellSpeed, m_spellSpeed),
                SpriteName = "Projectile_Minitaur_Bullet",
                AngleOffset = angle,
                canStun = true,
                hasShadow = true,
                shadowOffset = new Vector2(0, 50),
                followOrientation = true
            };

            // After firing, the projectile is made reflectable and destroyable by other
            // projectiles, and given a layer value 0.001 higher than this enemy's.
            ProjectileObj newProjectile = Game.ProjectileManager.FireProjectile(projData, this);
            newProjectile.canReflect = true;
            newProjectile.destroyedByProjectiles = true;
            newProjectile.Layer = this.Layer + 0.001f;
        }
        public override void Update(float elapsedSeconds)
        {
            // The charge ratio grows with time: 0.825 s into a 1.65 s charge gives 0.5. It is not
            // clamped, so a charge left running past its duration sends values above 1.
            if (m_sparkSFX != null)
            {
                m_sparkEffectCounter += elapsedSeconds;
                float charge = m_sparkEffectCounter / m_sparkEffectDuration;
                m_sparkSFX.setParameterValue("Charge_Attack", charge);
            }
            switch (State)
            {
                // During a dodge, this frame's step length (speed × time, e.g. 400 × 0.016 = 6.4
                // units) is added to the counter. At 175 units, isDodging drops to false.
                case CharacterState.Dodging:
                    Vector2 movementVec = Heading * CurrentSpeed * elapsedSeconds;
                    float distance = Math.Abs(movementVec.Length());
                    m_dodgeDistanceCounter += distance;

                    if (m_dodgeDistanceCounter >= m_dodgeDistance)
                    {
                        isDodging = false;
                    }

                    break;
            }
            base.Update(elapsedSeconds);
        }
        /// <summary>
        /// Draws the body first, then moves the spark onto the enemy's position and draws it after,
        /// so it follows the enemy every frame.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);
            if (m_sparkEffect != null)
            {
                m_sparkEffect.Position = this.Position;
                m_sparkEffect.Draw(camera, elapsedSeconds);
            }
        }
        /// <summary>
        /// Clears anything a cut-off sequence can leave behind: the charge sound and spark, the
        /// raised dash defenses and the dodge flag. Then the base reset runs.
        /// </summary>
        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            StopSparkEffect();
            knockdownDefense = m_storedKnockdownDefense;
            stunDefense = m_storedStunDefense;
            isDodging = false;
            base.Reset(resetDeathState, stopAllTweens);
        }
        /// <summary>
        /// Skipped entirely once IsDisposed is set. The order is logic blocks, then logic sets,
        /// then sounds stopped immediately, then the spark sprite, then the base.
        /// </summary>
        public override void Dispose()
        {
            if (!this.IsDisposed)
            {
                if (m_meleeLB != null) { m_meleeLB.Dispose(); } m_meleeLB = null;
                if (m_projectileLB != null) { m_projectileLB.Dispose(); } m_projectileLB = null;
                if (m_wanderLB != null) { m_wanderLB.Dispose(); } m_wanderLB = null;

                if (m_enterArrowRange != null) { m_enterArrowRange.Dispose(); } m_enterArrowRange = null;
                if (m_attackLogic != null) { m_attackLogic.Dispose(); } m_attackLogic = null;
                if (m_arrowLogic != null) { m_arrowLogic.Dispose(); } m_arrowLogic = null;
                if (m_dashAttackLogic != null) { m_dashAttackLogic.Dispose(); } m_dashAttackLogic = null;
                if (m_enterDashAttackRange != null) { m_enterDashAttackRange.Dispose(); } m_enterDashAttackRange = null;
                if (m_dodgeDashAttackLogic != null) { m_dodgeDashAttackLogic.Dispose(); } m_dodgeDashAttackLogic = null;
                if (m_dodgeArrowLogic != null) { m_dodgeArrowLogic.Dispose(); } m_dodgeArrowLogic = null;
                if (m_multiDashAttackLogic != null) { m_multiDashAttackLogic.Dispose(); } m_multiDashAttackLogic = null;
                if (m_dodgeMultiDashAttackLogic != null) { m_dodgeMultiDashAttackLogic.Dispose(); } m_dodgeMultiDashAttackLogic = null;

                DisposeHelper(m_dodgeMBLogic); m_dodgeMBLogic = null;
                DisposeHelper(m_dodgeMultiDashMBAttackLogic); m_dodgeMultiDashMBAttackLogic = null;

                GameController.soundManager.StopEvent(m_shotSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_shotSFX = null;

                GameController.soundManager.StopEvent(m_sparkSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_sparkSFX = null;

                DisposeHelper(m_sparkEffect); m_sparkEffect = null;

                base.Dispose();
            }
        }
    }
}
