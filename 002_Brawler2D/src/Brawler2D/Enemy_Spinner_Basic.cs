/*
 * Builds a spinning enemy whose behaviour is a set of scripted logic sets: a telegraphed spin
 * attack, a spin that follows getting up from a knockdown, and a spin-and-shoot attack.
 * InitializeLogic creates these sets and places them, with the base idle and walk sets, into
 * weighted logic blocks for melee range, projectile range, wander and cooldown. While the enemy is
 * attacking, ConstrainToCamera and CollisionResponse reverse its heading at camera edges and
 * terrain, gated by bounce counters that Update counts down. A spark sprite and a charge sound run
 * during the shoot tell. Update feeds the elapsed fraction of the charge into the sound, and Draw
 * keeps the sprite on the enemy. Turn speed and defences raised by a spin are restored from values
 * captured in InitializeData, and Reset and Dispose stop the sounds.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using InputSystem2;
using JalmeVik;
using cs.Blit;
using Tweener;
#endregion

namespace Brawler2D
{
    public class Enemy_Spinner_Basic : EnemyObj
    {
        #region Constants
        private const float BOUNCE_DELAY = 0.0f;
        #endregion

        #region Private Data
        /// <summary>
        /// Resting TurnSpeed, captured in InitializeData after the base values are set. Each spin
        /// ends by writing it back, and Reset restores it.
        /// </summary>
        protected float m_storedTurnSpeed;
        #endregion

        #region Logic Sets
        /// <summary>
        /// Weighted pickers built in InitializeLogic from this class's sets and the base sets, and
        /// released in Dispose.
        /// </summary>
        protected LogicBlock m_meleeLB, m_projectileLB, m_wanderLB, m_cooldownLB;
        /// <summary>
        /// Scripted action sequences. Every value they use is read when InitializeLogic builds
        /// them, so changing a field afterwards does not change a set that already exists.
        /// </summary>
        protected LogicSet m_attackLogic, m_getUpAttackLogic, m_shootLogic;
        #endregion

        #region Protected Data
        /// <summary>
        /// Pair of seconds handed to the DelayAction that opens the spin attack, the same Vector2
        /// form used for m_idleDuration.
        /// </summary>
        protected Vector2 m_attackStartDelay = new Vector2(0.1f, 0.5f);
        /// <summary>
        /// Seconds the red flash and tell animation hold before the spin sound and movement start.
        /// </summary>
        protected float m_attackTellDelay = 0.75f;

        // Attack prep:
        protected float m_playerPosition;

        // Attack action:
        protected float m_spinAttackAnimSpeed = 22f;
        /// <summary>
        /// The spin lasts 3.5 s, either as a plain delay or as a chase of the current target,
        /// depending on m_bouncesOffWalls. m_spinAttackAnimSpeed above is a frame rate:
        /// AnimationSpeed is set to its reciprocal, 1/22 ≈ 0.045.
        /// </summary>
        protected float m_spinDuration = 3.5f;
        /// <summary>
        /// CurrentSpeed during the spin. Each end set sets it back to 0.
        /// </summary>
        protected float m_spinMoveSpeed = 140;

        /// <summary>
        /// Pause between the first two exit frames and the rest of the exit animation, while
        /// CurrentSpeed is 0.
        /// </summary>
        protected float m_spinAttackEndDelay = 0.5f;

        /// <summary>
        /// TurnSpeed while spinning. It replaces m_storedTurnSpeed until the spin ends.
        /// </summary>
        protected float m_spinTurnSpeed = 55f;

        /// <summary>
        /// Defences raised for the duration of a spin and put back from m_storedStunDefense and
        /// m_storedKnockdownDefense before the exit animation plays.
        /// </summary>
        protected byte m_spinAttackStunDefense = 6;
        protected byte m_spinAttackKnockdownDefense = 6;

        // Get up attack variables:
        protected float m_getUpAttackAnimationSpeed = 1f / 30f;
        /// <summary>
        /// The get-up set waits this value minus 1 s (0.5 s) and then plays three 0.3 s red pulses
        /// (0.9 s), so the enemy stays down about 1.4 s. m_getUpAttackAnimationSpeed is written to
        /// AnimationSpeed as it is, not as a reciprocal.
        /// </summary>
        protected float m_getUpAttackDownDuration = 1.5f;
        /// <summary>
        /// How long the get-up spin runs before its defences and turn speed are restored.
        /// </summary>
        protected float m_getUpAttackDuration = 0.4f;
        /// <summary>
        /// Wait at the very end of the get-up set, after its cooldown is registered.
        /// </summary>
        protected float m_getUpAttackExitDelay = 0.25f;
        /// <summary>
        /// Seconds of cooldown that AddLSCooldownAction places on m_getUpAttackLogic each time it
        /// finishes.
        /// </summary>
        protected float m_getUpAttackCD = 6f;

        // Projectile variables:
        protected float m_projectileScale = 2f;
        /// <summary>
        /// FireBullet adds RandomInt(-m_fireAngle, m_fireAngle) to the base angle, so 180 spreads
        /// shots to both sides.
        /// </summary>
        protected int m_fireAngle = 180;
        /// <summary>
        /// Used for both components of the projectile's Speed vector.
        /// </summary>
        protected float m_bulletSpeed = 225;

        // Shoot variables:
        protected Vector2 m_shootStartDelay = new Vector2(0.1f, 0.5f);
        /// <summary>
        /// Final wait after the red flashes and before the spark stops and the shoot spin begins.
        /// </summary>
        protected float m_shootTellDelay = 0.2f;
        /// <summary>
        /// Used as a reciprocal, like the spin speed: AnimationSpeed becomes 1/22 for the shoot
        /// tell.
        /// </summary>
        protected float m_shootAttackAnimSpeed = 22f;
        
        /// <summary>
        /// Time the shoot spin moves or waits before the first bullet.
        /// </summary>
        protected float m_shootPreSpinDuration = 0.25f;

        /// <summary>
        /// These have no initializer, so both are 0 unless they are set before InitializeLogic
        /// reads them into the shoot set.
        /// </summary>
        protected float m_shootSpinMoveSpeed, m_shootSpinTurnSpeed;

        /// <summary>
        /// Summed with m_shootTellDelay and m_shootPreSpinDuration: 0.75 + 0.2 + 0.25 = 1.2 s is
        /// passed to RunSparkEffect and SetCooldownDisplay.
        /// </summary>
        protected float m_actualShootTellDelay = 0.75f;

        /// <summary>
        /// Read only while the shoot set is built. The timer action is added only if this is true
        /// at that moment.
        /// </summary>
        protected bool m_displayTimer;

        /// <summary>
        /// Twelve volleys of two bullets give 24 bullets, with 12 × 0.15 = 1.8 s of delay between
        /// them.
        /// </summary>
        protected float m_shootSpinShotDelay = 0.15f;
        protected float m_shootSpinShotAmount = 12f;
        protected float m_shootSpinShotPerSpin = 2f;

        /// <summary>
        /// Defences applied from the start of the shoot tell until the shoot spin ends.
        /// </summary>
        protected byte m_shootSpinAttackStunDefense = 6;
        protected byte m_shootSpinAttackKnockdownDefense = 6;

        /// <summary>
        /// Resting defences captured in InitializeData. Every spin set and Reset write them back.
        /// </summary>
        protected byte m_storedKnockdownDefense;
        protected byte m_storedStunDefense;
        #endregion

        #region Private Data
        /// <summary>
        /// Reversals in ConstrainToCamera and CollisionResponse happen only while the matching
        /// counter is at or below 0. Update counts them down only while they are positive. Each
        /// reversal writes 0, so with the values used here the gate stays open.
        /// </summary>
        private float m_xBounceCounter;
        private float m_yBounceCounter;
        #endregion

        #region Audio Data
        // Audio:
        private FMOD.Studio.EventInstance m_spinEvent;

        /// <summary>
        /// Hammer exit sounds tied to animation frames 52 and 59, advanced in Update.
        /// </summary>
        private FrameSound m_hammerFrameSound1;
        private FrameSound m_hammerFrameSound2;
        #endregion

        #region Public Data
        /// <summary>
        /// Read once when InitializeLogic builds m_attackLogic. If true, the spin is a timed delay;
        /// if false, it is a ChaseAction on the current target.
        /// </summary>
        protected bool m_bouncesOffWalls;
        #endregion

        #region Protected Properties
        /// <summary>
        /// Created hidden in LoadContent, shown by RunSparkEffect and hidden by StopSparkEffect.
        /// </summary>
        protected BrawlerSpriteObj m_sparkEffect;

        /// <summary>
        /// Non-null marks an active charge. Update then drives its Charge_Attack parameter.
        /// </summary>
        private FMOD.Studio.EventInstance m_sparkSFX;

        /// <summary>
        /// The counter over the duration gives the 0-to-1 charge fraction that Update sends to
        /// m_sparkSFX.
        /// </summary>
        private float m_sparkEffectDuration;
        private float m_sparkEffectCounter;
        #endregion

        #region Constructors and Initialization
        public Enemy_Spinner_Basic(GameController game)
            : base(game, "Enemy_Spinner_Basic") 
        {
            Name = "Spinner_Basic";
            // Object type id taken from the EnemyType value of the same name.
            m_objType = (int)EnemyType.Enemy_Spinner_Basic;

            // Setup hit/kill sound events:
            m_hitEvent = "event:/Vocalizations/Enemies/Mobs/Hoplite/vox_enemy_hoplite_hit";
            m_killEvent = "event:/Vocalizations/Enemies/Mobs/Hoplite/vox_enemy_hoplite_killed";

            // Setup frame sounds:
            m_hammerFrameSound1 = new FrameSound(this, 52, "event:/SFX/Enemies/Mobs/Spinner/sfx_enemy_spinner_hammer_exit");
            // Both hammer sounds use the same event on different frames, so it can play twice in
            // one exit animation.
            m_hammerFrameSound2 = new FrameSound(this, 59, "event:/SFX/Enemies/Mobs/Spinner/sfx_enemy_spinner_hammer_exit");
        }

        /// <summary>
        /// Lazy iterator: nothing here runs until the caller enumerates it. It sets up the spark
        /// sprite and the water frame hooks, then yields null once for each step of the base load,
        /// discarding the base results.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            m_sparkEffect = new BrawlerSpriteObj("Spark_Effect");
            m_sparkEffect.Scale = new Vector2(3f, 3f);
            // Only a starting value; Draw moves the sprite to the enemy every frame.
            m_sparkEffect.Position = this.Position;
            m_sparkEffect.PlayAnimation(true);
            m_sparkEffect.Visible = false;
            m_sparkEffect.AnimationSpeed = 0.05f;

            // Wet run sound on frames 18 and 22. The ripple function also runs on frames 42 to 45.
            m_waterFrameSound = new FrameSound(this, new int[] { 18, 22 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run_wet");
            m_waterFrameFunction = new FrameFunction(this, new int[] { 18, 22, 42, 43, 44, 45 }, this, "RunWaterRippleEffect");

            foreach (object result in base.LoadContent())
                yield return null;

            yield break;
        }

        public override void PauseAnimation()
        {
            // m_sparkEffect exists only after LoadContent, so pausing before that still reaches
            // the base.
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

        /// <summary>
        /// base.InitializeData runs first, so the stored turn speed and defences below capture the
        /// base's values, not ones set by a spin.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();

            // Basic data values:
            shadowWidth = 40f;
            // The collision ellipse uses the shadow width, 40.
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 30f;
            m_storedTurnSpeed = TurnSpeed;
            m_storedKnockdownDefense = knockdownDefense;
            m_storedStunDefense = stunDefense;

            // Timing variables:
            m_idleDuration = new Vector2(0.3f, 0.7f);

            // Range variables:
            m_attackRangeX = new Vector2(50, 200);
            m_attackRangeY = new Vector2(-60, 60);
        }

        /// <summary>
        /// Builds the three attack sets and two exit sets, then weights them into logic blocks.
        /// This must run after InitializeData, because the stored turn speed, defences and
        /// m_storedAnimSpeed are read here and baked into the actions.
        /// </summary>
        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            // The two exit sets differ only in their animation labels; RunMoustacheCheck picks one
            // at the end of each attack.
            LogicSet endAttackWithMoustache = new LogicSet(GetType().ToString() + ":endAttackWithMoustache");
            LogicSet.Begin(endAttackWithMoustache);
            LogicSet.Add(new RunFunctionAction(this, "StopSpinEvent", FMOD.Studio.STOP_MODE.ALLOWFADEOUT));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Spinner/sfx_enemy_spinner_spin_exit", this, false));
            // Plays only the first two exit frames, then stops movement and waits
            // m_spinAttackEndDelay before playing the rest of the exit.
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1ExitMoustacheStart"), GetFrameFromLabel("Attack1ExitMoustacheStart") + 1, false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new DelayAction(m_spinAttackEndDelay));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1ExitMoustacheStart") + 2, GetFrameFromLabel("Attack1ExitMoustacheEnd"), false, false, false));
            LogicSet.End();

            LogicSet endAttackWithoutMoustache = new LogicSet(GetType().ToString() + ":endAttackWithoutMoustache");
            LogicSet.Begin(endAttackWithoutMoustache);
            LogicSet.Add(new RunFunctionAction(this, "StopSpinEvent", FMOD.Studio.STOP_MODE.ALLOWFADEOUT));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Spinner/sfx_enemy_spinner_spin_exit", this, false));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1ExitStart"), GetFrameFromLabel("Attack1ExitStart") + 1, false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new DelayAction(m_spinAttackEndDelay));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1ExitStart") + 2, GetFrameFromLabel("Attack1ExitEnd"), false, false, false));
            LogicSet.End();

            // Telegraphed spin: delay, face the target and lock the flip, tell with a red flash,
            // raise defences, spin for m_spinDuration, then restore values and play an exit set.
            m_attackLogic = new LogicSet(GetType().ToString() + ":m_attackLogic");
            LogicSet.Begin(m_attackLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new DelayAction(m_attackStartDelay));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));

            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / m_spinAttackAnimSpeed));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            // Keeps the sprite's facing fixed through the tell and spin. UpdateFacingDirection
            // sets it from the heading before it is unlocked.
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));

            // Attack prep sound:
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Spinner/sfx_enemy_spinner_prep", this, true));

            // Tell:
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1PreloopEnd", false, false, false));
            // Red flash while the tell holds for m_attackTellDelay.
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));
            LogicSet.Add(new DelayAction(m_attackTellDelay));

            // Attack:
            LogicSet.Add(new RunFunctionAction(this, "PlaySpinEvent"));

            // Defences are raised only once the spin starts, so the tell itself keeps the resting
            // values.
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_spinAttackStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_spinAttackKnockdownDefense));

            LogicSet.Add(new ChangePropertyAction(this, "TurnSpeed", m_spinTurnSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_spinMoveSpeed));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1ActionStart"), GetFrameFromLabel("Attack1ActionEnd"), true));

            // Checked when the set is built. For a miniboss it adds 25 single bullets, each
            // followed by 0.2 s, which is 5 s of firing before the spin delay or chase. The inner
            // loop runs once.
            if (this is Enemy_Spinner_Miniboss)
            {
                for (int j = 0; j < 25; j++)
                {
                    for (int k = 0; k < 1; k++)
                    {
                        LogicSet.Add(new RunFunctionAction(this, "FireBullet", m_fireAngle, m_bulletSpeed, false));
                        LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_shot", this, false));
                    }

                    LogicSet.Add(new DelayAction(0.2f));
                }
            }

            // Fixed when the set is built; changing m_bouncesOffWalls later does not switch
            // branches.
            if (m_bouncesOffWalls)
            {
                LogicSet.Add(new DelayAction(m_spinDuration));
            }
            else
            {
                LogicSet.Add(new ChaseAction(this, TargetType.CurrentTarget, true, m_spinDuration));
            }

            // The flip follows the sign of HeadingX, which bounces may have reversed during the
            // spin.
            LogicSet.Add(new RunFunctionAction(this, "UpdateFacingDirection"));

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            // CallCooldownAction is added here and again at the end of the set.
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new ChangePropertyAction(this, "TurnSpeed", m_storedTurnSpeed));

            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDefense));

            // The sbyte from RunMoustacheCheck chooses between the two exit sets.
            LogicSet.Add(new IfElseAction(this, "RunMoustacheCheck", endAttackWithMoustache, endAttackWithoutMoustache));

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Knockdown response: lie down, flash red, get up, face the target, spin briefly with
            // raised defences, play an exit set, then place a 6 s cooldown on this set.
            m_getUpAttackLogic = new LogicSet(GetType().ToString() + ":m_getUpAttackLogic");
            LogicSet.Begin(m_getUpAttackLogic);

            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.KnockedDown));
            LogicSet.Add(new PlayAnimationAction(this, "KODownStart", "KODownEnd", true));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));

            // 1.5 − 1 = 0.5 s down before the red pulses begin.
            LogicSet.Add(new DelayAction(m_getUpAttackDownDuration - 1f));

            // Three 0.3 s pulses, each followed by a 0.3 s wait, 0.9 s in total.
            for (int j = 0; j < 3; j++)
            {
                LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.3f, 0.025f));
                LogicSet.Add(new DelayAction(0.3f));
            }

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_getUpAttackAnimationSpeed));
            LogicSet.Add(new PlayAnimationAction(this, "KOGetUpStart", "KOGetUpEnd"));
            LogicSet.Add(new DelayAction(0.01f));

            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            // The flip is unlocked just long enough for FaceDirectionAction to turn the enemy,
            // then locked for the spin.
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / m_spinAttackAnimSpeed));

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Spinner/sfx_enemy_spinner_prep", this, true));

            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_spinAttackStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_spinAttackKnockdownDefense));

            LogicSet.Add(new ChangePropertyAction(this, "TurnSpeed", m_spinTurnSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_spinMoveSpeed));

            LogicSet.Add(new RunFunctionAction(this, "PlaySpinEvent"));

            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1ActionStart"), GetFrameFromLabel("Attack1ActionEnd"), true));
            LogicSet.Add(new DelayAction(m_getUpAttackDuration));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new ChangePropertyAction(this, "TurnSpeed", m_storedTurnSpeed));

            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDefense));

            LogicSet.Add(new IfElseAction(this, "RunMoustacheCheck", endAttackWithMoustache, endAttackWithoutMoustache));

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));

            // The cooldown is registered on this set itself. The Tag lets it be identified by that
            // name.
            LogicSet.Add(new AddLSCooldownAction(this, m_getUpAttackCD, m_getUpAttackLogic));
            m_getUpAttackLogic.Tag = "Tag_CD_GetUpAttack";
            LogicSet.Add(new DelayAction(m_getUpAttackExitDelay));
            LogicSet.End();

            #region Shoot LogicSet
            // Spin-and-shoot: start the spark and charge sound for 1.2 s, raise defences, run a
            // longer tell with red flashes, stop the spark, spin for the pre-spin time, fire 24
            // bullets, then restore values and play an exit set.
            m_shootLogic = new LogicSet(GetType().ToString() + ":m_shootLogic");
            LogicSet.Begin(m_shootLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new DelayAction(m_shootStartDelay));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / m_shootAttackAnimSpeed));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));

            // Defences are raised right after the spark starts, so this tell, unlike the spin
            // attack's, is already protected.
            LogicSet.Add(new RunFunctionAction(this, "RunSparkEffect", (m_actualShootTellDelay + m_shootTellDelay + m_shootPreSpinDuration)));

            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_shootSpinAttackStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_shootSpinAttackKnockdownDefense));

            // Attack prep sound:
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Spinner/sfx_enemy_spinner_prep", this, true));

            // Tell:
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1PreloopEnd", false, false, false));
            
            // Add the time display:
            if (m_displayTimer)
            {
                // Same 1.2 s value as the spark, shown only if m_displayTimer was true at build
                // time.
                LogicSet.Add(new RunFunctionAction(this, "SetCooldownDisplay", (m_actualShootTellDelay + m_shootTellDelay + m_shootPreSpinDuration)));
            }

            LogicSet.Add(new DelayAction(0.25f));

            // Two back-and-forth plays between the tell labels, each leg followed by 0.1 s.
            for (int i = 0; i < 2; i++)
            {
                LogicSet.Add(new PlayAnimationAction(this, "Attack1PreloopEnd", "Attack1TellEnd", false, false, true));
                LogicSet.Add(new DelayAction(0.1f));
                LogicSet.Add(new PlayAnimationAction(this, "Attack1TellEnd", "Attack1PreloopEnd", false, false, true));
                LogicSet.Add(new DelayAction(0.1f));
            }

            // Three red flashes 0.1 s apart, before the m_shootTellDelay wait.
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));
            LogicSet.Add(new DelayAction(0.1f));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));
            LogicSet.Add(new DelayAction(0.1f));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / m_spinAttackAnimSpeed));
            LogicSet.Add(new DelayAction(m_shootTellDelay));

            // The spark and its sound stop just as the spin sound starts.
            LogicSet.Add(new RunFunctionAction(this, "StopSparkEffect"));

            // Attack:
            LogicSet.Add(new RunFunctionAction(this, "PlaySpinEvent"));

            LogicSet.Add(new ChangePropertyAction(this, "TurnSpeed", m_shootSpinTurnSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_shootSpinMoveSpeed));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1ActionStart"), GetFrameFromLabel("Attack1ActionEnd"), true));

            // A miniboss holds still for the pre-spin time; other spinners chase the target during
            // it.
            if (this is Enemy_Spinner_Miniboss)
            {
                LogicSet.Add(new DelayAction(m_shootPreSpinDuration));
            }
            else
            {
                LogicSet.Add(new ChaseAction(this, TargetType.CurrentTarget, true, m_shootPreSpinDuration));
            }

            // Each bullet is followed by a PlayEventAction of the shot sound, and FireBullet also
            // plays that event itself.
            for (int i = 0; i < m_shootSpinShotAmount; i++)
            {
                for (int j = 0; j < m_shootSpinShotPerSpin; j++)
                {
                    LogicSet.Add(new RunFunctionAction(this, "FireBullet", m_fireAngle, m_bulletSpeed, false));
                    LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_shot", this, false));
                }

                LogicSet.Add(new DelayAction(m_shootSpinShotDelay));
            }

            LogicSet.Add(new RunFunctionAction(this, "UpdateFacingDirection"));

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new ChangePropertyAction(this, "TurnSpeed", m_storedTurnSpeed));

            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDefense));

            LogicSet.Add(new IfElseAction(this, "RunMoustacheCheck", endAttackWithMoustache, endAttackWithoutMoustache));

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            // Weights 100 and 0 put all of the weight on m_getUpLogic, leaving m_getUpAttackLogic
            // with none.
            LogicBlock knockdownResponseLB = new LogicBlock(m_rng);
            knockdownResponseLB.AddLogicSet(m_getUpLogic, m_getUpAttackLogic);
            SetKnockdownResponseLB(knockdownResponseLB, new int[] { 100, 0 });

            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            // Weights 20/20/60 for idle, walk-to-melee and walk-to-projectile after a cooldown.
            SetCooldownResponseLB(m_cooldownLB, new int[] { 20, 20, 60 });

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetWanderRangeLogic(m_wanderLB, new int[] { 30, 20, 50 });

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic,
                m_attackLogic, m_shootLogic);
            // Weights sum to 100: at projectile range, 42 go to the spin attack and 33 to the
            // shoot attack.
            SetProjectileRangeLogic(m_projectileLB, new int[] { 5, 10, 10, 42, 33});

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic,
                m_attackLogic, m_shootLogic);
            // At melee range, walk-to-melee has weight 0, the spin has 50 and the shoot has 35.
            SetMeleeRangeLogic(m_meleeLB, new int[] { 5, 0, 10, 50, 35 });
        }
        #endregion

        #region Logic Action Functions
        /// <summary>
        /// Stops any previous charge sound before starting a new one, so only the newest instance
        /// is tracked. It resets the counter so the charge fraction starts from 0.
        /// </summary>
        public void RunSparkEffect(float duration)
        {
            GameController.soundManager.StopEvent(m_sparkSFX, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            m_sparkSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Hoplite/Sword/sfx_enemy_hoplite_charge", this, false);

            m_sparkEffectCounter = 0f;
            m_sparkEffectDuration = duration;
            
            m_sparkEffect.Visible = true;
        }
        public void StopSparkEffect()
        {
            GameController.soundManager.StopEvent(m_sparkSFX, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            // Clearing the reference is what stops Update from advancing the counter and the sound
            // parameter.
            m_sparkSFX = null;

            m_sparkEffect.Visible = false;
        }
        /// <summary>
        /// Builds the data for one bullet and fires it. Its angle is m_playerPosition plus a random
        /// integer from RandomInt(-angle, angle), so with m_fireAngle 180 the spread can go to
        /// either side.
        /// </summary>
        public void FireBullet(int angle, float speed, bool canKnockdown)
        {
            ProjectileData data;

            data = new ProjectileData();
            data.collidesWithCollHullTerrainBox = true;
            data.Damage = this.damage;
            data.DestroyOnCollision = true;
            data.Lifespan = 10f;
            data.Scale = new Vector2(m_projectileScale, m_projectileScale);
            data.SourceAnchor = new Vector2(0, 0);
            // Equal X and Y speed, so speed is the same whatever the angle.
            data.Speed = new Vector2(speed, speed);
            data.AngleOffset = m_playerPosition + RNG.get(1128).RandomInt(-angle, angle);
            data.SpriteName = "Projectile_Minitaur_Bullet";
            data.canStun = true;
            data.hasShadow = true;
            data.shadowOffset = new Vector2(0f, shadowYOffset);
            data.forceKnockdown = canKnockdown;
            data.TurnSpeed = 0;

            // FireProjectile returns the live projectile. The settings below are applied to it
            // after the data has been used.
            ProjectileObj proj = Game.ProjectileManager.FireProjectile(data, this, false);
            proj.FollowOrientation = true;
            proj.canReflect = true;
            proj.destroyedByProjectiles = true;
            // Just above the enemy's layer.
            proj.Layer = this.Layer + 0.001f;
            proj.forceKnockdown = canKnockdown;

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_shot", this, false);
        }

        /// <summary>
        /// A random value of 90 or less returns 0 and a higher one returns 1, so 0 is the common
        /// result.
        /// </summary>
        public sbyte RunMoustacheCheck()
        {
            int rng = RNG.get(1129).RandomInt(0, 100);

            if (rng <= 90)
                return 0;
            else
                return 1;
        }
        #endregion

        #region Update and Draw
        /// <summary>
        /// Advances the charge sound, the hammer frame sounds and the bounce counters before the
        /// base update.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            if (m_sparkSFX != null)
            {
                m_sparkEffectCounter += elapsedSeconds;

                // Example: with a 1.2 s duration, after 0.6 s the fraction is 0.5.
                float percentOfTime = m_sparkEffectCounter / m_sparkEffectDuration;
                m_sparkSFX.setParameterValue("Charge_Attack", percentOfTime);
            }

            m_hammerFrameSound1.Update(elapsedSeconds);
            m_hammerFrameSound2.Update(elapsedSeconds);

            // Counters are only reduced while positive, so they stop at or just below 0.
            if (m_xBounceCounter > 0f)
                m_xBounceCounter -= elapsedSeconds;

            if (m_yBounceCounter > 0f)
                m_yBounceCounter -= elapsedSeconds;

            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// Negative HeadingX flips the sprite; zero or positive leaves it unflipped.
        /// </summary>
        public void UpdateFacingDirection()
        {
            Flip = SpriteEffects.None;
            if (HeadingX < 0)
                Flip = SpriteEffects.FlipHorizontally;
        }

        /// <summary>
        /// Stops the previous spin instance at once before m_spinEvent is overwritten, so no
        /// earlier loop is left playing without a reference.
        /// </summary>
        public void PlaySpinEvent()
        {
            StopSpinEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);

            // Spin sound:
            m_spinEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Spinner/sfx_enemy_spinner_spin", this, true);
        }
        /// <summary>
        /// The exit sets call this with a fade-out; Reset and PlaySpinEvent call it with an
        /// immediate stop.
        /// </summary>
        public void StopSpinEvent(FMOD.Studio.STOP_MODE stopMode)
        {
            GameController.soundManager.StopEvent(m_spinEvent, stopMode);
        }

        /// <summary>
        /// Only while attacking, reverses an axis of the heading when the enemy is within 25 units
        /// of a camera edge and still moving toward it. Example: Left = 0, X = 20 and HeadingX &lt;
        /// 0 gives 20 − 25 = −5 &lt; 0, so HeadingX flips. The base constraint still runs
        /// afterwards.
        /// </summary>
        public override void ConstrainToCamera(float elapsedSeconds)
        {
            if (State == CharacterState.Attacking)
            {
                CDGRect relCameraRect = Game.Camera.RelBounds;

                if (m_xBounceCounter <= 0f)
                {
                    if ((X - 25f < relCameraRect.Left && HeadingX < 0) ||
                        (X + 25f > relCameraRect.Right && HeadingX > 0))
                    {
                        HeadingX = -HeadingX;
                        m_xBounceCounter = 0f;
                    }
                }

                if (m_yBounceCounter <= 0f)
                {
                    if ((Y - 25f < relCameraRect.Top && HeadingY < 0) ||
                        (Y + 25f > relCameraRect.Bottom && HeadingY > 0))
                    {
                        HeadingY = -HeadingY;
                        m_yBounceCounter = 0f;
                    }
                }
            }

            base.ConstrainToCamera(elapsedSeconds);
        }
        /// <summary>
        /// Only while attacking and only against terrain hitboxes. Any axis of the push-out vector
        /// that opposes the heading reverses that heading axis. Example: mtd.X &gt; 0 pushes right
        /// while HeadingX &lt; 0 moves left, so HeadingX flips.
        /// </summary>
        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, SpriteSystem2.Hitbox thisBox, SpriteSystem2.Hitbox otherBox)
        {
            if (State == CharacterState.Attacking && otherBox.Type == SpriteSystem2.HitboxType.Terrain)
            {
                bool doNotDamage = false;

                BreakableEnemyObj breakable = otherObj as BreakableEnemyObj;

                // Characters do not cause a bounce, unless they are breakables without
                // pierceThrough.
                if (otherObj is CharacterObj)
                {
                    if (breakable == null || (breakable != null && breakable.pierceThrough))
                    {
                        doNotDamage = true;
                    }
                }

                if (otherObj is ProjectileObj)
                {
                    doNotDamage = true;
                }

                if (otherObj is ItemDropObj)
                {
                    doNotDamage = true;
                }

                if (!doNotDamage)
                {
                    if (m_xBounceCounter <= 0f)
                    {
                        if ((mtd.X > 0f && HeadingX < 0f) ||
                            (mtd.X < 0f && HeadingX > 0f))
                        {
                            HeadingX = -HeadingX;
                            m_xBounceCounter = 0f;
                        }
                    }

                    if (m_yBounceCounter <= 0f)
                    {
                        if ((mtd.Y > 0f && HeadingY < 0f) ||
                            (mtd.Y < 0f && HeadingY > 0f))
                        {
                            HeadingY = -HeadingY;
                            m_yBounceCounter = 0f;
                        }
                    }
                }
            }

            base.CollisionResponse(otherObj, mtd, thisBox, otherBox);
        }

        /// <summary>
        /// The spark is drawn after the body and moved to the enemy first, so it tracks movement
        /// made during the update.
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
        #endregion

        #region Dispose
        /// <summary>
        /// Stops the spark and the spin sound, then restores turn speed and defences after the base
        /// reset, so a reset part-way through a spin does not leave the spin values in place.
        /// </summary>
        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            StopSparkEffect();
            StopSpinEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);

            base.Reset(resetDeathState, stopAllTweens);

            TurnSpeed = m_storedTurnSpeed;
            knockdownDefense = m_storedKnockdownDefense;
            stunDefense = m_storedStunDefense;
        }

        /// <summary>
        /// Guarded by IsDisposed, so a second call does nothing. Each block, set, sound and sprite
        /// is released and its field is set to null before the base dispose.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                // Dispose of LogicBlocks/LogicSets:
                DisposeHelper(m_meleeLB);
                m_meleeLB = null;

                DisposeHelper(m_projectileLB);
                m_projectileLB = null;

                DisposeHelper(m_wanderLB);
                m_wanderLB = null;

                DisposeHelper(m_cooldownLB);
                m_cooldownLB = null;

                DisposeHelper(m_attackLogic);
                m_attackLogic = null;

                DisposeHelper(m_getUpAttackLogic);
                m_getUpAttackLogic = null;

                DisposeHelper(m_shootLogic);
                m_shootLogic = null;

                GameController.soundManager.StopEvent(m_spinEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_spinEvent = null;

                DisposeHelper(m_hammerFrameSound1);
                m_hammerFrameSound1 = null;

                DisposeHelper(m_hammerFrameSound2);
                m_hammerFrameSound2 = null;

                DisposeHelper(m_sparkEffect);
                m_sparkEffect = null;

                GameController.soundManager.StopEvent(m_sparkSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_sparkSFX = null;

                base.Dispose();
            }
        }
        #endregion
    }
}
