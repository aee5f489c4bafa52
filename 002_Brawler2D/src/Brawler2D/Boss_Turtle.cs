/*
 * Implements a multi-phase turtle boss whose attacks are scripted once, in InitializeLogic, as
 * LogicSets: chains of property changes, animations, delays and calls to this class's public
 * methods by name. Those sets are grouped into weighted LogicBlocks that the base enemy AI picks
 * from according to range and cooldown state. Helper methods called from the sets spawn bullets,
 * shockwaves, missiles, target reticles and explosions, and they share state through fields such
 * as isShooting, m_artilleryTargetPos, m_artilleryTargetLayer and m_bulletFocusAngle. ChooseLogic
 * compares health with the fractions in m_healthLBMod and, when one is crossed, forces a long
 * bullet pattern under temporary invincibility. A scripted death sequence clears the arena, locks
 * players, plays dialogue, moves the camera and finally removes the boss.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using JalmeVik;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Tweener.Ease;
using static BlitNet;
using cs.Blit;

namespace Brawler2D
{
    /// <summary>
    /// Extends the occlusion enemy base and implements IGoldDropEnemyObj through the
    /// goldDropHealthValues and goldDropSummonValue properties below. Almost every field is a
    /// tuning value that InitializeLogic bakes into LogicSet actions. The runtime fields are the
    /// ones the helper methods read and write while a set plays.
    /// </summary>
    public class Boss_Turtle : Occlusion_EnemyObj, IGoldDropEnemyObj
    {
        /// <summary>
        /// Both dialogue objects are created in LoadContent and played by RunDeathDialogue1 and
        /// RunDeathDialogue2. Each one is shown at most once per host player, because the host
        /// records it as seen.
        /// </summary>
        private Dialogue_Turtle_Loss_01a m_death1Dialogue;
        private Dialogue_Turtle_Loss_01b m_death2Dialogue;

        // Phase 1
        protected LogicSet m_summonSupport;
        /// <summary>
        /// Passed to SpawnRPEnemies for summoned minions. This is separate from shieldType, which
        /// ApplyCustomShield uses for the boss's own shield.
        /// </summary>
        protected ShieldRotationType summonShieldType = ShieldRotationType.Switch;

        /// <summary>
        /// The base class picks these range blocks through SetMeleeRangeLogic and
        /// SetProjectileRangeLogic. InitializeLogic builds only the phase 1 pair, and Dispose
        /// releases all six.
        /// </summary>
        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;

        // Phase 2
        protected LogicBlock m_meleeLB2;
        /// <summary>
        /// Phase 2 and 3 blocks are declared and disposed here, but no code in this class assigns
        /// them.
        /// </summary>
        protected LogicBlock m_projectileLB2;

        // Phase 3
        protected LogicBlock m_meleeLB3;
        protected LogicBlock m_projectileLB3;

        protected LogicBlock m_wanderLB;
        protected LogicBlock m_cooldownLB;

        /// <summary>
        /// The constructor creates these three blocks, and InitializeLogic fills them. SetLogic
        /// runs them directly at 100 when a health threshold is crossed.
        /// </summary>
        protected LogicBlock m_switchMode1LB;
        protected LogicBlock m_switchMode2LB;
        protected LogicBlock m_switchMode3LB;

        /// <summary>
        /// Index into m_healthLBMod of the next health threshold to test. It starts at 0, and
        /// ApplyPhase sets it to x + 1. Once it reaches the array length of 2, ChooseLogic stops
        /// testing thresholds.
        /// </summary>
        private int m_healthModIndex;

        // Skills
        protected LogicSet m_spinAttack;
        /// <summary>
        /// Unlike most tuning fields, this one is read when RunSpinShootLogic runs, not when the
        /// set is built. Changing it later therefore still takes effect.
        /// </summary>
        protected bool m_spinShootAtEnd = false;

        protected LogicSet m_stompAttack;
        protected float m_stompLoopDelay = 0.3f;

        protected LogicSet m_stompAttack2;
        protected LogicSet m_stompAttack3;

        /// <summary>
        /// Slot in EnemyManager.enemyArray of the single homing bomb preloaded in LoadContent.
        /// SpawnHomingBomb reuses that one bomb and does nothing more than log while it is still
        /// active.
        /// </summary>
        private int m_homingBombIndex = 0;
        protected LogicSet m_homingBombAttack;

        protected LogicSet m_nukeAttack;

        protected LogicSet m_artilleryAttack;
        protected LogicSet m_artilleryStrikeLS;
        protected LogicSet m_fireArtilleryLogic;
        /// <summary>
        /// Written by SpawnArtilleryReticle and then read by SpawnArtilleryProjectile and
        /// CreateExplosion. Each reticle call must therefore run before the projectile call that
        /// shares its displacement.
        /// </summary>
        protected Vector2 m_artilleryTargetPos;
        /// <summary>
        /// Holds the target's layer plus 0.001. CreateExplosion reads it when the explosion fires,
        /// so it reflects the most recent reticle, not necessarily the one that strike belonged to.
        /// </summary>
        protected float m_artilleryTargetLayer;
        /// <summary>
        /// Assigned only by SetArtilleryTarget and by the single-player refresh in
        /// SpawnArtilleryReticle. While it is null, reticles fall back to the current target.
        /// </summary>
        private PlayerClassObj m_artilleryTarget;


        protected LogicSet m_skyCrackerLS;
        protected LogicSet m_skyCrackerAttack;

        protected LogicSet m_bulletSpreadAttack;
        protected LogicSet m_bulletFocusAttack;
        /// <summary>
        /// Angle in degrees from CDGMath.AngleBetweenPts. CalculateBulletAngle writes it and
        /// FireFocusBullet reads it, so all bullets fired between two recalculations share one
        /// heading.
        /// </summary>
        protected float m_bulletFocusAngle;

        protected LogicSet m_bulletSuperSpreadTell;
        protected LogicSet m_bulletSuperSpreadAttack;
        /// <summary>
        /// Delay between single bullets in the first super-spread set. With 9 bullets per loop, one
        /// loop takes 9 × 0.3 = 2.7 s, plus the 0.5 s loop delay.
        /// </summary>
        protected float m_bulletSuperSpreadBulletDelay = 0.3f;
        protected LogicSet m_bulletSuperSpreadAttack2;
        protected float m_bulletSuperSpreadBulletDelay2 = 0.2f;
        protected LogicSet m_bulletSuperSpreadExit;
        protected float m_bulletSuperSpreadCD = 30;
        protected float m_bulletSuperSpreadAngle = 0;

        protected LogicSet m_upgradeSelf;
        protected float m_upgradeSelfExitDelay = 0;

        protected LogicSet m_summonShield;
        
        /// <summary>
        /// Fractions of MaxHealth that trigger phase changes. With MaxHealth 1000, ChooseLogic
        /// calls ApplyPhase(0) once health drops below 660, and ApplyPhase(1) below 330.
        /// </summary>
        private float[] m_healthLBMod = new float[] { 0.66f, 0.33f };

        // Timers and dynamic variables

        protected float m_summonAnimationSpeed = 0.06666667f;

        /// <summary>
        /// Seconds of Invincible status that SetLogic applies when a phase starts. The forced
        /// super-spread it launches lasts longer than this, so the boss becomes vulnerable partway
        /// through.
        /// </summary>
        protected float m_invulnShieldDuration = 9;

        protected float m_summonTellDelay = 1;
        protected float m_summonExitDelay = 2;
        /// <summary>
        /// InitializeData rescales this value with ApplySummonCDMod. The AddLSCooldownAction in
        /// m_summonSupport captures whatever value the field holds at the moment InitializeLogic
        /// runs.
        /// </summary>
        protected float m_summonMoveCD = 70;
        protected int m_summonedEnemyLevelDifference = 5;

        /// <summary>
        /// Handle returned by GenerateRPEnemies in LoadContent. SpawnRPEnemies and KillAllRPEnemies
        /// receive the same handle and the same count of 5, so the three calls must stay in step.
        /// </summary>
        protected int m_summonListIndex;

        protected float MIN_SUMMON_DISTANCE = 250;
        protected float MAX_SUMMON_DISTANCE = 350;
        /// <summary>
        /// Number passed as the squad amount to SpawnRPEnemies on each summon.
        /// </summary>
        protected float SQUAD_SUMMONAMT = 2;

        protected float m_maxEnemySummonValue = 4.5f;

        /// <summary>
        /// LoadContent loads sprite sheets and generates the RP enemy pool from this list. Dispose
        /// clears it and sets it to null.
        /// </summary>
        protected List<EnemyType> SUMMON_LIST = new List<EnemyType>{
            EnemyType.Enemy_Hoplite_Advanced,
            EnemyType.Enemy_Leech_Basic,
            EnemyType.Enemy_Grenadier_Basic
        };

        protected float m_spinAnimationSpeed = 0.04f;

        protected float m_spinStartDelay = 0.75f;
        protected float m_spinExitDelay = 0.5f;
        protected float m_spinDuration = 3.5f;
        protected float m_spinSpeed = 200f;
        protected float m_spinTurnSpeed = 25;
        protected float m_defaultTurnSpeed = 300;

        protected float m_spinCD = 10;

        protected float m_stompAnimationSpeed = 0.125f;
        
        protected float m_stompStartDelay = 1.25f;
        protected float m_stompExitDelay = 0.75f;
        protected float m_stompScale = 4.5f;
        protected float m_stompLoop = 1;
        protected float m_stompLoopScale = 1.35f;

        protected float m_stompCD = 5f;
        
        protected float m_stompLoop2 = 2;
        
        protected float m_stompLoop3 = 3;

        protected float m_nukeDelay = 2;

        protected float m_artilleryAnimationSpeed = 0.05f;

        protected float m_artilleryStartDelay = 1f;
        protected float m_artilleryExitDelay = 0.5f;
        protected float m_artilleryStrikeDelay = 1.25f;
        protected float m_artilleryStrikeWidth = 150;
        /// <summary>
        /// X and Y are the minimum and maximum passed to RandomFloat for the pause before each
        /// artillery loop. Because both are 0.5, every loop pauses exactly 0.5 s.
        /// </summary>
        protected Vector2 m_artilleryRandomDelay = new Vector2(0.5f, 0.5f);
        protected float m_artilleryRandomX = 500;
        protected float m_artilleryRandomY = 400;
        /// <summary>
        /// Six loops of 30 strikes each build 180 reticle and projectile pairs into
        /// m_fireArtilleryLogic.
        /// </summary>
        protected int m_artilleryLoops = 6;
        protected int m_artilleryStrikesPerLoop = 30;

        protected float m_artilleryCD = 10f;

        /// <summary>
        /// Evaluates to about 0.04545 and is assigned as AnimationSpeed during the sky-cracker
        /// attack.
        /// </summary>
        protected float m_skyCrackerAnimationSpeed = 0.25f / 5.5f;

        protected float m_skyCrackerStartDelay = 1f;
        protected float m_skyCrackerExitDelay = 0.5f;
        protected float m_skyCrackerStrikeDelay = 1.25f;
        protected float m_skyCrackerStrikeWidth = 150;
        /// <summary>
        /// Minimum and maximum for the pause before each sky-cracker loop. A random value from 0.05
        /// to 0.1 is drawn once per loop, while the set is being built.
        /// </summary>
        protected Vector2 m_skyCrackerRandomDelay = new Vector2(0.05f, 0.1f);
        protected float m_skyCrackerRandomX = 150;
        protected float m_skyCrackerRandomY = 100;
        /// <summary>
        /// Twelve loops of 20 strikes each give 240 strikes. They land within ±150 by ±100 of the
        /// target, which is much tighter than artillery's ±500 by ±400.
        /// </summary>
        protected int m_skyCrackerLoops = 12;
        protected int m_skyCrackerStrikesPerLoop = 20;

        protected float m_skyCrackerCD = 10;

        protected float m_bulletSpreadStartDelay = 0.75f;
        protected float m_bulletSpreadExitDelay = 0.5f;
        protected float m_bulletSpreadScale = 4f;
        protected float m_bulletSpreadSpeed = 200f;
        /// <summary>
        /// RunSpreadBulletLogic turns this into one ring of 8 bullets spaced 360 / 8 = 45 degrees
        /// apart.
        /// </summary>
        protected float m_bulletSpreadAmount = 8;

        protected float m_bulletSpreadAnimationSpeed = 1f / 18f;

        protected float m_bulletFocusStartDelay = 1.25f;
        protected float m_bulletFocusExitDelay = 0.5f;
        protected float m_bulletFocusScale = 3f;
        protected float m_bulletFocusSpeed = 500f;
        /// <summary>
        /// FireFocusBullet aims the first bullet of each group and reuses that angle for the rest.
        /// This gives 3 groups (m_bulletFocusLoop) of 3 bullets each.
        /// </summary>
        protected float m_bulletFocusAmount = 3;
        protected float m_bulletFocusLoop = 3;
        protected float m_bulletFocusLoopDelay = 0.3f;
        protected float m_bulletFocusBulletDelay = 0.175f;

        protected float m_bulletFocusAnimationSpeed = 1f / 18f;

        protected float m_bulletFocusCD = 10;

        protected float m_bulletSuperSpreadStartDelay = 2;
        protected float m_bulletSuperSpreadScale = 3;

        protected float m_bulletSuperSpreadAnimationSpeed = 1f / 18f;

        protected float m_bulletSuperSpreadSpeed = 200f;
        /// <summary>
        /// Bullets per loop in the first super spread. The step between bullets is 360 / 9 + i, so
        /// it grows by one degree per bullet.
        /// </summary>
        protected float m_bulletSuperSpreadAmount = 9;
        protected float m_bulletSuperSpreadLoop = 8f;
        protected float m_bulletSuperSpreadLoopDelay = 0.5f;

        protected float m_bulletSuperSpreadTextDuration = 3;

        protected float m_bulletSuperSpreadSpeed2 = 250f;
        /// <summary>
        /// Bullets per loop in the second super spread. One loop takes 20 × 0.2 + 1 = 5 s, and 5
        /// loops take about 25 s.
        /// </summary>
        protected float m_bulletSuperSpreadAmount2 = 20;
        protected float m_bulletSuperSpreadLoop2 = 5f;
        protected float m_bulletSuperSpreadLoopDelay2 = 1;

        protected float m_bulletSuperSpreadTextDuration2 = 5;

        protected float m_bulletSuperSpreadExitDelay = 1f;

        protected float m_upgradeSelfTextDuration = 1.25f;
        protected float m_upgradeSelfTextDuration2 = 1.25f;

        protected float m_summonShieldCD = 25f;
        /// <summary>
        /// Passed unchanged to ApplyShield as its second argument by ApplyCustomShield.
        /// </summary>
        protected float m_summonShieldHP = 0.04f;
        protected float m_summonShieldDelay = 0.15f;
        protected ShieldRotationType shieldType = ShieldRotationType.Switch;

        /// <summary>
        /// Same fractions as m_healthLBMod. They are exposed through goldDropHealthValues for the
        /// gold-drop interface.
        /// </summary>
        private float[] m_goldDropHealthValues = new float[] { 0.66f, 0.33f };

        private float m_goldDropSummonValue = 10;

        private FrameSound m_walkFrameSound1;
        private FrameSound m_enterShellFrameSound;
        private FrameSound m_summonPrepFrameSound;
        private FrameSound m_summonBeepFrameSound;

        /// <summary>
        /// CurrentSpeed from the previous Update. Update compares it with the current speed to play
        /// the walk sound once when the boss comes to a stop.
        /// </summary>
        private float m_previousSpeed;

        /// <summary>
        /// Handles to FMOD event instances that loop or may still be playing. They are kept so that
        /// later calls, Reset and Dispose can stop them.
        /// </summary>
        private FMOD.Studio.EventInstance m_spinEvent;
        private FMOD.Studio.EventInstance m_fireballEvent;
        private FMOD.Studio.EventInstance m_artillerySFX;
        private FMOD.Studio.EventInstance m_fireballSFX;

        /// <summary>
        /// Set true by RunFocusBulletLogic and RunSpinShootLogic. Set false by ShootLogicComplete
        /// after the last scheduled bullet, and by Reset. The spin and focus sets block on
        /// PropertyValueReachedAction until it reads 0, which is false.
        /// </summary>
        public bool isShooting { get; set; }

        public float[] goldDropHealthValues
        {
            get { return m_goldDropHealthValues; }
            set { m_goldDropHealthValues = value; }
        }

        public float goldDropSummonValue
        {
            get { return m_goldDropSummonValue; }
            set { m_goldDropSummonValue = value; }
        }

        /// <summary>
        /// Set when PerformGoldDropCheck reports a gold drop. While it is set, GetTotalDamageDealt
        /// scales damage to a quarter. ApplyPhase clears it, and so does ChooseLogic if a cooldown
        /// is running.
        /// </summary>
        protected bool m_changingStates;

        /// <summary>
        /// Sets identity, sounds and boss flags. The three switch-mode blocks are created here, and
        /// the other blocks are created in InitializeLogic. The FrameSound objects only fire while
        /// Update calls their Update each frame.
        /// </summary>
        public Boss_Turtle(GameController game) : base(game, "Enemy_Turtle_Character")
        {
            this.Name = "Turtle";
            m_objType = (int)EnemyType.Boss_Turtle;

            showHealthBar = false;
            spawnAnimType = EnemySpawnAnimType.None;

            m_walkFrameSound1 = new FrameSound(this, new int[] { 19, 25 }, "event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_walk", false);
            m_enterShellFrameSound = new FrameSound(this, 32, "event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_spin_prep", false);
            m_summonPrepFrameSound = new FrameSound(this, 132, "event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_radar_up", false);
            m_summonBeepFrameSound = new FrameSound(this, 142, "event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_radar_beep", false);

            m_hitEvent = "event:/Vocalizations/Enemies/Bosses/TurtleBoss/Efforts/vox_boss_turtle_hit";
            m_killEvent = "event:/Vocalizations/Enemies/Bosses/TurtleBoss/Efforts/vox_boss_turtle_killed";

            isBoss = true;

            m_switchMode1LB = new LogicBlock(m_rng);
            m_switchMode2LB = new LogicBlock(m_rng);
            m_switchMode3LB = new LogicBlock(m_rng);

            canDodgeThrough = false;
            armorSFXStrength = 3;
            landSize = 2;
        }

        /// <summary>
        /// Iterator that yields between loading steps so loading can be spread over frames. The
        /// boss sheet is loaded before ChangeSprite, the bomb sheet before PreloadEnemy, and the
        /// summon sheets before GenerateRPEnemies. The base content loads last.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            // Every Coeus is drawn with the Enemy_Turtle_Character of the Boss_Turtle spritesheet
            foreach (object o in Game.EnemyManager.LoadEnemySpriteSheetIfNeeded(EnemyType.Boss_Turtle)) { yield return null; }
            ChangeSprite("Enemy_Turtle_Character");
            foreach (object o in Game.EnemyManager.LoadEnemySpriteSheetIfNeeded(EnemyType.Enemy_Homing_Bomb)) { yield return null; }
            // Preloads one inactive homing bomb at the origin. SpawnHomingBomb later positions and
            // activates it by this index.
            int bombIndex = m_game.EnemyManager.PreloadEnemy(EnemyType.Enemy_Homing_Bomb, Vector2.Zero);
            m_homingBombIndex = bombIndex;

            foreach (object o in Game.EnemyManager.LoadEnemiesSpriteSheetsIfNeeded(SUMMON_LIST)) { yield return null; }
            // Generates the pool of RP enemies for SUMMON_LIST with the count 5. The same count is
            // passed again in SummonMinions and in the death sequence.
            m_summonListIndex = Game.EnemyManager.GenerateRPEnemies(SUMMON_LIST, 5);

            m_death1Dialogue = new Dialogue_Turtle_Loss_01a();
            m_death2Dialogue = new Dialogue_Turtle_Loss_01b();

            foreach (object item in base.LoadContent()) { yield return null; }
        }

        /// <summary>
        /// Runs the base setup first, then overrides shadow and collision sizes and turn speed. It
        /// also makes the boss immune to stop and dizzy effects and caps the RP summon value at
        /// m_maxEnemySummonValue (4.5).
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 470;
            collisionEllipseWidth = 460;
            shadowYOffset = 85;
            shadowXOffset = -20;
            // Starts at the default 300. The spin attack lowers it to 25 and restores 300 at the
            // end.
            TurnSpeed = m_defaultTurnSpeed;

            m_summonMoveCD = ApplySummonCDMod(m_summonMoveCD);

            immuneToStopAndDizzy = true;

            maxRPEnemySummonValue = m_maxEnemySummonValue;
        }

        /// <summary>
        /// Builds every attack once. Values such as random delays and offsets, m_storedAnimSpeed,
        /// cooldown lengths, loop counts and the Boss_Turtle_Advanced type test are evaluated here
        /// and baked into the actions. Each later run of a set therefore replays the same numbers,
        /// and a subclass must adjust tuning fields before this runs.
        /// </summary>
        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            #region m_spinAttack
            // Each set is named after the runtime type plus the field name, so a subclass's sets
            // carry its own type name.
            m_spinAttack = new LogicSet(this.GetType().ToString() + ":m_spinAttack");
            LogicSet.Begin(m_spinAttack);
            // Cancel out movement
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Disable facing
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // Disable turning
            LogicSet.Add(new ChangePropertyAction(this, "TurnSpeed", m_spinTurnSpeed));
            // Set new animation speed
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 0.1f));
            // Spin tell
            LogicSet.Add(new PlayAnimationAction(this, "SpinTellStart", "SpinTellEnd", false, false, false));
            // Set new animation speed
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_spinAnimationSpeed));
            // Delay actions
            LogicSet.Add(new DelayAction(m_spinStartDelay));
            // Flashes red for 0.1 s and then waits 0.25 s, giving a final tell before the boss
            // starts moving.
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));
            LogicSet.Add(new DelayAction(0.25f));
            // Set knockdown mods
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
            // These knockdown modifiers are larger than the stomp's 0.935 and 1.1. A spin hit
            // therefore knocks players faster and farther.
            LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 1.87f));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 2.2f));
            // Spin attack start
            LogicSet.Add(new RunFunctionAction(this, "PlaySpinEvent"));
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/Vocalizations/Enemies/Bosses/TurtleBoss/Efforts/vox_boss_turtle_effort_big", true));
            // Attacking state and a speed of 200 are set only after the tell, so the boss stays
            // still for the whole wind-up.
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_spinSpeed));
            // Turn to target
            LogicSet.Add(new RunFunctionAction(this, "TurnToTarget"));
            LogicSet.Add(new PlayAnimationAction(this, "SpinLoopStart", "SpinLLoopEnd", true, false, false));
            // Chases the current target for 3.5 s with TurnSpeed lowered to 25 from 300, so the
            // spinning boss can only curve slowly toward a moving target.
            LogicSet.Add(new ChaseAction(this, TargetType.CurrentTarget, true, m_spinDuration));
            // Spin logic if turtle can shoot during spin
            LogicSet.Add(new RunFunctionAction(this, "RunSpinShootLogic"));
            // Spin attack end
            LogicSet.Add(new PropertyValueReachedAction(this, "isShooting", Convert.ToSingle(false)));
            // The wait just above passes at once unless RunSpinShootLogic set isShooting. Once it
            // passes, Flip is updated from the heading, because LockFlip kept the sprite facing
            // one way throughout the spin.
            LogicSet.Add(new RunFunctionAction(this, "UpdateExitFlip"));
            LogicSet.Add(new RunFunctionAction(this, "StopSpinEvent", FMOD.Studio.STOP_MODE.ALLOWFADEOUT));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_spin_end", this));

            // The reversed tell plays in parallel while the boss slows to half speed (100) for 0.5
            // s and then stops. This way the exit animation and the slide overlap.
            LogicSet.Add(new PlayAnimationAction(this, "SpinTellEnd", "SpinTellStart", false, false, false), SequenceType.Parallel);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_spinSpeed / 2));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // m_storedAnimSpeed is read now, while the set is built, so the restored speed is
            // whatever it held at that moment.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "TurnSpeed", m_defaultTurnSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            // Every attack ends by returning to Idle and the looping stand animation, so the next
            // set starts from the same pose.
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            // Attack end delay
            LogicSet.Add(new DelayAction(m_spinExitDelay));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            // Puts this set on a 10 s cooldown before CallCooldownAction. The set cannot be picked
            // again until the cooldown expires.
            LogicSet.Add(new AddLSCooldownAction(this, m_spinCD, m_spinAttack));
            // Tag for cooldown test
            m_spinAttack.Tag = "Tag_CD_Spin";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            #region m_stompAttack
            // Stomp with one repetition. The charge tell, smoke and a red fade lasting the full
            // 1.25 s start delay come first, then each loop pass plays the attack and exit
            // animations around a StompGround call.
            m_stompAttack = new LogicSet(this.GetType().ToString() + ":m_stompAttack");
            LogicSet.Begin(m_stompAttack);
            // Cancel out movement
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Disable facing
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // Set new animation speed
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_stompAnimationSpeed));
            // Stomp tell
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/Vocalizations/Enemies/Bosses/TurtleBoss/Efforts/vox_boss_turtle_effort_charge", this));
            LogicSet.Add(new RunFunctionAction(this, "PlayStompSmokeEffect"));
            LogicSet.Add(new PlayAnimationAction(this, "HomingTellStart", "HomingTellEnd", false, false, false));
            // The colour change lasts as long as the following delay, so the red tint builds over
            // exactly the wind-up time.
            LogicSet.Add(new ChangeColourAction(this, Color.Red, m_stompStartDelay, -1f));
            // Delay actions
            LogicSet.Add(new DelayAction(m_stompStartDelay));
            // Set knockdown mods
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 0.935f));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f));
            // Stomp attack start
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/Vocalizations/Enemies/Bosses/TurtleBoss/Efforts/vox_boss_turtle_effort_big", true));
            // The loop bound is m_stompLoop, which is 1, so only the i = 0 pass is built. The i >
            // 0 branches apply only to the two- and three-stomp variants.
            for (int i = 0; i < m_stompLoop; i++)
            {
                // Passes after the first repeat the smoke and tell, so each extra stomp gets its
                // own warning.
                if (i > 0)
                {
                    LogicSet.Add(new RunFunctionAction(this, "PlayStompSmokeEffect"));
                    LogicSet.Add(new PlayAnimationAction(this, "HomingTellStart", "HomingTellEnd", false, false, false));
                }
                LogicSet.Add(new PlayAnimationAction(this, "HomingAttackStart", "HomingAttackEnd", false, false, false));
                // Shockwave width grows by m_stompLoopScale per pass. For example 4.5 + 1.35 × 0 =
                // 4.5 on the first stomp, and 5.85 and 7.2 on the next two in the longer variants.
                LogicSet.Add(new RunFunctionAction(this, "StompGround", m_stompScale + m_stompLoopScale * i));
                // Delay actions - stomp attack end
                LogicSet.Add(new DelayAction(m_stompExitDelay));
                LogicSet.Add(new PlayAnimationAction(this, "HomingExitStart", "HomingExitEnd", false, false, false));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
                LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
                // An extra 0.3 s pause follows every stomp after the first.
                if (i > 0)
                {
                    LogicSet.Add(new DelayAction(m_stompLoopDelay));
                }
                // Animation speed is set to 1/14 at the end of each pass. It is replaced again
                // when the next pass's tell or attack animation plays.
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / 14f));
            }
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new AddLSCooldownAction(this, m_stompCD, m_stompAttack));
            // Tag for cooldown test
            m_stompAttack.Tag = "Tag_CD_Stomp";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            #region m_stompAttack2
            // Same sequence as m_stompAttack, built with m_stompLoop2, so it stomps twice at
            // widths 4.5 and 5.85.
            m_stompAttack2 = new LogicSet(this.GetType().ToString() + ":m_stompAttack2");
            LogicSet.Begin(m_stompAttack2);
            // Cancel out movement
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Disable facing
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // Set new animation speed
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_stompAnimationSpeed));
            // Stomp tell
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/Vocalizations/Enemies/Bosses/TurtleBoss/Efforts/vox_boss_turtle_effort_charge", this));
            LogicSet.Add(new RunFunctionAction(this, "PlayStompSmokeEffect"));
            LogicSet.Add(new PlayAnimationAction(this, "HomingTellStart", "HomingTellEnd", false, false, false));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, m_stompStartDelay, -1f));
            // Delay actions
            LogicSet.Add(new DelayAction(m_stompStartDelay));
            // Set knockdown mods
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 0.935f));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f));
            // Stomp attack start
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/Vocalizations/Enemies/Bosses/TurtleBoss/Efforts/vox_boss_turtle_effort_big", true));
            // Two passes: i = 0 stomps at once, and i = 1 adds a smoke tell, a 5.85 shockwave and
            // the 0.3 s pause.
            for (int i = 0; i < m_stompLoop2; i++)
            {
                if (i > 0)
                {
                    LogicSet.Add(new RunFunctionAction(this, "PlayStompSmokeEffect"));
                    LogicSet.Add(new PlayAnimationAction(this, "HomingTellStart", "HomingTellEnd", false, false, false));
                }
                LogicSet.Add(new PlayAnimationAction(this, "HomingAttackStart", "HomingAttackEnd", false, false, false));
                LogicSet.Add(new RunFunctionAction(this, "StompGround", m_stompScale + m_stompLoopScale * i));
                // Delay actions - stomp attack end
                LogicSet.Add(new DelayAction(m_stompExitDelay));
                LogicSet.Add(new PlayAnimationAction(this, "HomingExitStart", "HomingExitEnd", false, false, false));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
                LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
                if (i > 0)
                {
                    LogicSet.Add(new DelayAction(m_stompLoopDelay));
                }
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / 14f));
            }
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new AddLSCooldownAction(this, m_stompCD, m_stompAttack));
            // Tag for cooldown test
            m_stompAttack2.Tag = "Tag_CD_Stomp";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            #region m_stompAttack3
            // Same sequence again with m_stompLoop3, giving three stomps at widths 4.5, 5.85 and
            // 7.2.
            m_stompAttack3 = new LogicSet(this.GetType().ToString() + ":m_stompAttack3");
            LogicSet.Begin(m_stompAttack3);
            // Cancel out movement
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Disable facing
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // Set new animation speed
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_stompAnimationSpeed));
            // Stomp tell
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/Vocalizations/Enemies/Bosses/TurtleBoss/Efforts/vox_boss_turtle_effort_charge", this));
            LogicSet.Add(new RunFunctionAction(this, "PlayStompSmokeEffect"));
            LogicSet.Add(new PlayAnimationAction(this, "HomingTellStart", "HomingTellEnd", false, false, false));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, m_stompStartDelay, -1f));
            // Delay actions
            LogicSet.Add(new DelayAction(m_stompStartDelay));
            // Set knockdown mods
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownSpeedMod", 0.935f));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDistanceMod", 1.1f));
            // Stomp attack start
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/Vocalizations/Enemies/Bosses/TurtleBoss/Efforts/vox_boss_turtle_effort_big", true));
            for (int i = 0; i < m_stompLoop3; i++)
            {
                if (i > 0)
                {
                    LogicSet.Add(new RunFunctionAction(this, "PlayStompSmokeEffect"));
                    LogicSet.Add(new PlayAnimationAction(this, "HomingTellStart", "HomingTellEnd", false, false, false));
                }
                LogicSet.Add(new PlayAnimationAction(this, "HomingAttackStart", "HomingAttackEnd", false, false, false));
                // For i = 2 the width is 4.5 + 1.35 × 2 = 7.2. StompGround halves it again by 2.65
                // for the height.
                LogicSet.Add(new RunFunctionAction(this, "StompGround", m_stompScale + m_stompLoopScale * i));
                // Delay actions - stomp attack end
                LogicSet.Add(new DelayAction(m_stompExitDelay));
                LogicSet.Add(new PlayAnimationAction(this, "HomingExitStart", "HomingExitEnd", false, false, false));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0)); 
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
                LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
                if (i > 0)
                {
                    LogicSet.Add(new DelayAction(m_stompLoopDelay));
                }
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / 14f));
            }
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new AddLSCooldownAction(this, m_stompCD, m_stompAttack));
            // Tag for cooldown test
            m_stompAttack3.Tag = "Tag_CD_Stomp";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            #region m_summonSupport
            // Plays the summon tell and starts the summon loop animation. It waits 1 s, calls
            // SummonMinions, waits 2 s, then plays the exit animation and restores idle.
            m_summonSupport = new LogicSet(this.GetType().ToString() + ":m_summonSupport");
            LogicSet.Begin(m_summonSupport);
            // Cancel out movement
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Disable facing
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // Set new animation speed
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_summonAnimationSpeed));
            // Summon tell
            LogicSet.Add(new PlayAnimationAction(this, "SummonTellStart", "SummonTellEnd", false, false, false));
            // This is a looping animation, so it keeps playing through both delays until the exit
            // animation replaces it.
            LogicSet.Add(new PlayAnimationAction(this, "SummonLoopStart", "SummonLoopEnd", true, false, false));
            LogicSet.Add(new DelayAction(m_summonTellDelay));
            // Summon attack start
            LogicSet.Add(new RunFunctionAction(this, "SummonMinions"));
            // Summon attack end
            LogicSet.Add(new DelayAction(m_summonExitDelay));
            // Played with a null source object, unlike most events in this class, which are tied
            // to the boss.
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_radar_down", null));
            LogicSet.Add(new PlayAnimationAction(this, "SummonExitStart", "SummonExitEnd", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            // Uses m_summonMoveCD as InitializeData left it (70 rescaled by ApplySummonCDMod),
            // captured when this line runs.
            LogicSet.Add(new AddLSCooldownAction(this, m_summonMoveCD, m_summonSupport));
            // Tag for cooldown test
            m_summonSupport.Tag = "Tag_CD_Summon_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            #region m_summonShield
            // A short set without animation or state changes: wait 0.15 s, apply the shield,
            // register a 25 s cooldown, then wait 0.15 s again. Unlike the attacks, it ends
            // without CallCooldownAction.
            m_summonShield = new LogicSet(this.GetType().ToString() + ":m_summonShield");
            LogicSet.Begin(m_summonShield);
            LogicSet.Add(new DelayAction(m_summonShieldDelay));
            // ApplyCustomShield passes shieldType and m_summonShieldHP to ApplyShield.
            LogicSet.Add(new RunFunctionAction(this, "ApplyCustomShield"));
            LogicSet.Add(new AddLSCooldownAction(this, m_summonShieldCD, m_summonShield));
            LogicSet.Add(new DelayAction(m_summonShieldDelay));
            // Tag for cooldown test
            m_summonShield.Tag = "Tag_CD_SummonShield_UNBREAKABLE";
            LogicSet.End();
            #endregion

            #region m_homingBombAttack
            // Plays the homing animation up to three frames before its end label, spawns the bomb,
            // then plays the last frames. The bomb appears on a specific frame of the throw.
            m_homingBombAttack = new LogicSet(this.GetType().ToString() + ":m_homingBombAttack");
            LogicSet.Begin(m_homingBombAttack);
            // Cancel out movement
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Set turtle's state to attacking
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            // Set new animation speed
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 0.1f));
            // Disable facing
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // Homing attack tell
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("HomingStart"), GetFrameFromLabel("HomingEnd") - 3, false, false, false));
            // Summon homing bomb
            LogicSet.Add(new RunFunctionAction(this, "SpawnHomingBomb"));
            // Homing attack end
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            // Finishes the animation from HomingEnd − 2 to HomingEnd. The tell above stops at
            // HomingEnd − 3, so the two ranges meet without overlap.
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("HomingEnd") - 2, GetFrameFromLabel("HomingEnd"), false, false, false));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            #region m_nukeAttack
            // Nuke tell, a 2 s delay, and then ShakeScreen for 1 s. No projectile is fired, and no
            // cooldown is registered before CallCooldownAction.
            m_nukeAttack = new LogicSet(this.GetType().ToString() + ":m_nukeAttack");
            LogicSet.Begin(m_nukeAttack);
            // Cancel out movement
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Set turtle's state to attacking
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            // Disable facing
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // Nuke tell
            LogicSet.Add(new PlayAnimationAction(this, "NukeTellStart", "NukeTellEnd", false, false, false));
            LogicSet.Add(new DelayAction(m_nukeDelay));
            // Nuke attack start
            LogicSet.Add(new RunFunctionAction(this, "ShakeScreen"));
            // Nuke attack end
            LogicSet.Add(new PlayAnimationAction(this, "NukeExitStart", "NukeExitEnd", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            #region m_fireArtilleryLogic
            // Strike pattern that RunArtilleryStrike executes. Every delay and offset is drawn
            // from m_rng now, so each run repeats the same 180 impact points relative to the
            // target.
            m_fireArtilleryLogic = new LogicSet(this.GetType().ToString() + ":m_fireArtilleryLogic");
            LogicSet.Begin(m_fireArtilleryLogic);
            // Start firing Artillery missiles
            float delay;
            // Each loop first pauses m_artilleryRandomDelay (0.5 s), then places 30 strikes. Each
            // strike is separated by a random 0.01 to 0.025 s.
            for (int loops = 0; loops < m_artilleryLoops; loops++)
            {
                delay = m_rng.RandomFloat(m_artilleryRandomDelay.X, m_artilleryRandomDelay.Y);
                LogicSet.Add(new DelayAction(delay));
                for (int strikes = 0; strikes < m_artilleryStrikesPerLoop; strikes++)
                {
                    delay = m_rng.RandomFloat(0.01f, 0.025f);
                    LogicSet.Add(new DelayAction(delay));
                    // Offsets range over ±500 horizontally and ±400 vertically around the target's
                    // shadow point.
                    float randX = m_rng.RandomFloat(m_artilleryRandomX * -1, m_artilleryRandomX);
                    float randY = m_rng.RandomFloat(m_artilleryRandomY * -1, m_artilleryRandomY);
                    // The reticle and projectile for a strike receive the same displacement, and
                    // the reticle goes first because it records the target position that the
                    // projectile reads.
                    LogicSet.Add(new RunFunctionAction(this, "SpawnArtilleryReticle", m_artilleryStrikeWidth, new Vector2(randX, randY), Color.Red));
                    LogicSet.Add(new RunFunctionAction(this, "SpawnArtilleryProjectile", new Vector2(randX, randY)));
                }
            }
            LogicSet.End();
            #endregion

            #region m_skyCrackerLS
            // Same construction as m_fireArtilleryLogic, with 12 loops of 20 strikes. The spread
            // is tighter, the pauses are shorter, and the reticles are yellow.
            m_skyCrackerLS = new LogicSet(this.GetType().ToString() + ":m_skyCrackerLS");
            LogicSet.Begin(m_skyCrackerLS);
            // Start firing Artillery missiles
            for (int loops = 0; loops < m_skyCrackerLoops; loops++)
            {
                // A pause of 0.05 to 0.1 s is drawn per loop. The per-strike gap can be zero here,
                // because its minimum is 0 instead of 0.01.
                delay = m_rng.RandomFloat(m_skyCrackerRandomDelay.X, m_skyCrackerRandomDelay.Y);
                LogicSet.Add(new DelayAction(delay));
                for (int strikes = 0; strikes < m_skyCrackerStrikesPerLoop; strikes++)
                {
                    delay = m_rng.RandomFloat(0f, 0.025f);
                    LogicSet.Add(new DelayAction(delay));
                    float randX = m_rng.RandomFloat(m_skyCrackerRandomX * -1, m_skyCrackerRandomX);
                    float randY = m_rng.RandomFloat(m_skyCrackerRandomY * -1, m_skyCrackerRandomY);
                    // The reticle width m_skyCrackerStrikeWidth (150) is passed through to
                    // SpawnArtilleryReticle as its size.
                    LogicSet.Add(new RunFunctionAction(this, "SpawnArtilleryReticle", m_skyCrackerStrikeWidth, new Vector2(randX, randY), Color.Yellow));
                    LogicSet.Add(new RunFunctionAction(this, "SpawnArtilleryProjectile", new Vector2(randX, randY)));
                }
            }
            LogicSet.End();
            #endregion

            #region m_artilleryAttack
            // Fires four missiles upward on consecutive frames, then starts m_fireArtilleryLogic
            // through RunArtilleryStrike. Afterwards it plays the exit animation and registers a
            // 10 s cooldown.
            m_artilleryAttack = new LogicSet(this.GetType().ToString() + ":m_artilleryAttack");
            LogicSet.Begin(m_artilleryAttack);
            // Cancel out movement
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Set turtle's state to attacking
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            // Disable facing
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // Set new animation speed
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_artilleryAnimationSpeed));
            // Artillery tell
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_artillery_prep", this));
            LogicSet.Add(new PlayAnimationAction(this, "ArtilleryTellStart", "ArtilleryTellEnd", false, false, false));
            // Delay actions
            LogicSet.Add(new DelayAction(m_artilleryStartDelay));
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/Vocalizations/Enemies/Bosses/TurtleBoss/Efforts/vox_boss_turtle_effort_big", true));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_artillery_fire", this));

            // Artillery attack start
            LogicSet.Add(new RunFunctionAction(this, "LaunchArtillery", 1));
            // LaunchArtillery(n) jumps to frame ArtilleryAttackStart + n − 1, so calls 1 to 4 step
            // through four launch frames with no delay between them.
            LogicSet.Add(new RunFunctionAction(this, "LaunchArtillery", 2));
            LogicSet.Add(new RunFunctionAction(this, "LaunchArtillery", 3));
            LogicSet.Add(new RunFunctionAction(this, "LaunchArtillery", 4));
            // Update advances the strike set through m_artilleryStrikeLS, not this attack set, so
            // impacts can keep landing while this set goes on to its exit steps.
            LogicSet.Add(new RunFunctionAction(this, "RunArtilleryStrike", m_fireArtilleryLogic));
            // Artillery attack end
            LogicSet.Add(new PlayAnimationAction(this, "ArtilleryExitStart", "ArtilleryExitEnd", false, false, false));
            LogicSet.Add(new DelayAction(m_artilleryExitDelay));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new AddLSCooldownAction(this, m_artilleryCD, m_artilleryAttack));
            // Tag for cooldown test
            m_artilleryAttack.Tag = "Tag_CD_Artillery";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            #region m_skyCrackerAttack
            // Like the artillery attack, but it first locks onto a target with SetArtilleryTarget.
            // It then fires four volleys of four missiles and runs the denser m_skyCrackerLS
            // strike pattern.
            m_skyCrackerAttack = new LogicSet(this.GetType().ToString() + ":m_skyCrackerAttack");
            LogicSet.Begin(m_skyCrackerAttack);
            // Cancel out movement
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Set turtle's state to attacking
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            // Disable facing
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // Set new animation speed
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_skyCrackerAnimationSpeed));
            // SkyCracker tell
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_artillery_prep", this));
            LogicSet.Add(new PlayAnimationAction(this, "ArtilleryTellStart", "ArtilleryTellEnd", false, false, false));
            // Stores the current target so the reticles follow that player for the whole barrage
            // instead of switching to another current target.
            LogicSet.Add(new RunFunctionAction(this, "SetArtilleryTarget", TargetType.CurrentTarget));

            // Delay actions
            LogicSet.Add(new DelayAction(m_skyCrackerStartDelay));
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/Vocalizations/Enemies/Bosses/TurtleBoss/Efforts/vox_boss_turtle_effort_big", true));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));

            // SkyCracker attack start
            for (int i = 0; i < 4; i++)
            {
                // Volleys after the first play the reload animation first. Each volley spaces its
                // four missiles 0.035 s apart.
                if (i != 0)
                {
                    LogicSet.Add(new PlayAnimationAction(this, "ArtilleryReloadStart", "ArtilleryReloadEnd", false, false, true));
                }
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_artillery_fire", this));
                LogicSet.Add(new RunFunctionAction(this, "LaunchArtillery", 1));
                LogicSet.Add(new DelayAction(0.035f));
                LogicSet.Add(new RunFunctionAction(this, "LaunchArtillery", 2));
                LogicSet.Add(new DelayAction(0.035f));
                LogicSet.Add(new RunFunctionAction(this, "LaunchArtillery", 3));
                LogicSet.Add(new DelayAction(0.035f));
                LogicSet.Add(new RunFunctionAction(this, "LaunchArtillery", 4));
            }
            // Waits half a second after the 16 missiles go up before the strikes begin.
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new RunFunctionAction(this, "RunArtilleryStrike", m_skyCrackerLS));
            // Artillery attack end
            LogicSet.Add(new PlayAnimationAction(this, "ArtilleryExitStart", "ArtilleryExitEnd", false, false, false));
            LogicSet.Add(new DelayAction(m_skyCrackerExitDelay));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new AddLSCooldownAction(this, m_skyCrackerCD, m_skyCrackerAttack));
            // Tag for cooldown test
            m_skyCrackerAttack.Tag = "Tag_CD_Skycracker";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            #region m_bulletSpreadAttack
            // Opens the mouth and holds a loop for 0.75 s. It then fires one ring of 8 bullets at
            // 45-degree steps, all in the same frame, and closes again.
            m_bulletSpreadAttack = new LogicSet(this.GetType().ToString() + ":m_bulletSpreadAttack");
            LogicSet.Begin(m_bulletSpreadAttack);
            // Cancel out movement
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Set turtle's state to attacking
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            // Disable facing
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // Set new animation speed
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_bulletSpreadAnimationSpeed));
            // Starts the fireball charge sound 0.15 s from now through a tween, so the sound lines
            // up with the opening animation instead of the first action.
            LogicSet.Add(new RunFunctionAction(this, "PlayDelayFireballEvent", 0.15f));
            // Open mouth tell
            LogicSet.Add(new PlayAnimationAction(this, "OpenTellStart", "OpenTellEnd", false, false, false));
            LogicSet.Add(new PlayAnimationAction(this, "OpenLoopStart", "OpenLoopEnd", true, false, false));
            // Delay actions
            LogicSet.Add(new DelayAction(m_bulletSpreadStartDelay));
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/Vocalizations/Enemies/Bosses/TurtleBoss/Efforts/vox_boss_turtle_effort_big", true));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));
            // Bullet spread attack start
            LogicSet.Add(new RunFunctionAction(this, "RunSpreadBulletLogic"));
            // Bullet spread attack end
            LogicSet.Add(new DelayAction(m_bulletSpreadExitDelay));
            LogicSet.Add(new RunFunctionAction(this, "StopFireballEvent", FMOD.Studio.STOP_MODE.ALLOWFADEOUT));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_fireball_close", this));
            LogicSet.Add(new PlayAnimationAction(this, "OpenTellEnd", "OpenTellStart", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.End();
            #endregion

            #region m_bulletFocusAttack
            // After the tell, RunFocusBulletLogic schedules timed bullets and sets isShooting. The
            // set then waits for ShootLogicComplete before closing the mouth.
            m_bulletFocusAttack = new LogicSet(this.GetType().ToString() + ":m_bulletFocusAttack");
            LogicSet.Begin(m_bulletFocusAttack);
            // Cancel out movement
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Set turtle's state to attacking
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            // Disable facing
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // Set new animation speed
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_bulletFocusAnimationSpeed));
            LogicSet.Add(new RunFunctionAction(this, "PlayDelayFireballEvent", 0.15f));
            // Open mouth tell
            LogicSet.Add(new PlayAnimationAction(this, "OpenTellStart", "OpenTellEnd", false, false, false));
            // The charge loop keeps playing through the 1.25 s start delay and the whole bullet
            // sequence, until the mouth-close animation replaces it.
            LogicSet.Add(new PlayAnimationAction(this, "OpenChargeLoopStart", "OpenChargeLoopEnd", true, false, false));
            // Delay actions
            LogicSet.Add(new DelayAction(m_bulletFocusStartDelay));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));
            // Bullet Focus attack start
            LogicSet.Add(new RunFunctionAction(this, "RunFocusBulletLogic"));
            // Blocks until isShooting reads 0. With the default timings that happens about 2.475 s
            // after RunFocusBulletLogic starts.
            LogicSet.Add(new PropertyValueReachedAction(this, "isShooting", Convert.ToSingle(false)));
            // Bullet Focus attack end
            LogicSet.Add(new DelayAction(m_bulletFocusExitDelay));
            LogicSet.Add(new RunFunctionAction(this, "StopFireballEvent", FMOD.Studio.STOP_MODE.ALLOWFADEOUT));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_fireball_close", this));
            LogicSet.Add(new PlayAnimationAction(this, "OpenTellEnd", "OpenTellStart", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            // The 10 s cooldown is registered only after the exit steps, so the boss cannot pick
            // this set again during its recovery.
            LogicSet.Add(new AddLSCooldownAction(this, m_bulletFocusCD, m_bulletFocusAttack));
            // Tag for cooldown test
            m_bulletFocusAttack.Tag = "Tag_CD_BulletFocus";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            #region m_upgradeSelf
            // Runs after a super spread when the boss is a Boss_Turtle_Advanced. It shows two
            // arena messages while the gun animations play forward and then backward, then loops
            // the upgrade animation.
            m_upgradeSelf = new LogicSet(this.GetType().ToString() + ":m_upgradeSelf");
            LogicSet.Begin(m_upgradeSelf);
            // Cancel out movement
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Set turtle's state to attacking
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            // Disable facing
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // Coeus upgrading dialogue
            LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", "LOC_ID_MISC_COEUS_ANALYZING", m_upgradeSelfTextDuration));
            // Gun tell
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Turtle/Intro1/sfx_boss_turtle_intro_1_transform", this));
            LogicSet.Add(new PlayAnimationAction(this, "GunTellStart", "GunTellEnd", false, false, false));
            LogicSet.Add(new DelayAction(m_upgradeSelfTextDuration));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Turtle/Intro1/sfx_boss_turtle_intro_1_transform", this));
            LogicSet.Add(new PlayAnimationAction(this, "GunTellEnd", "GunTellStart", false, false, false));
            // The second message starts as the first delay ends. Its duration matches the
            // following delay, so both messages stay up for 1.25 s each.
            LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", "LOC_ID_MISC_COEUS_UPGRADING", m_upgradeSelfTextDuration2));
            // Gun tell written sprite
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 0.0166666675f));
            // Uses an animation speed of 0.0166666675 (about 1/60) for the looping upgrade frames,
            // and restores the stored speed afterwards.
            LogicSet.Add(new PlayAnimationAction(this, "UpgradeStart", "UpgradeEnd", true, false, false));
            LogicSet.Add(new DelayAction(m_upgradeSelfTextDuration2));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.End();
            #endregion

            #region m_bulletSuperSpreadTell
            // Shared wind-up for both super-spread sets. It turns the boss red over the full 2 s
            // delay, then flashes red for 0.1 s.
            m_bulletSuperSpreadTell = new LogicSet(this.GetType().ToString() + ":m_bulletSuperSpreadTell");
            LogicSet.Begin(m_bulletSuperSpreadTell);
            // Cancel out movement
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Set turtle's state to attacking
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            // Disable facing
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // Set new animation speed
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_bulletSuperSpreadAnimationSpeed));
            LogicSet.Add(new RunFunctionAction(this, "PlayDelayFireballEvent", 0.15f));
            // Open mouth tell
            LogicSet.Add(new PlayAnimationAction(this, "OpenTellStart", "OpenTellEnd", false, false, false));
            // Delay actions
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/Vocalizations/Enemies/Bosses/TurtleBoss/Efforts/vox_boss_turtle_effort_big", true));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, m_bulletSuperSpreadStartDelay, -1f));
            LogicSet.Add(new PlayAnimationAction(this, "OpenChargeLoopStart", "OpenChargeLoopEnd", true, false, false));
            LogicSet.Add(new DelayAction(m_bulletSuperSpreadStartDelay));
            // A second short red flash marks the moment the bullets start.
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));
            LogicSet.End();
            #endregion

            #region m_bulletSuperSpreadEnd
            // Shared ending for both super-spread sets: it waits 1 s, stops the fireball sound
            // with fade-out, closes the mouth and returns to idle.
            m_bulletSuperSpreadExit = new LogicSet(this.GetType().ToString() + ":m_bulletSuperSpreadExit");
            LogicSet.Begin(m_bulletSuperSpreadExit);
            // Bullet spread attack end
            LogicSet.Add(new DelayAction(m_bulletSuperSpreadExitDelay));
            LogicSet.Add(new RunFunctionAction(this, "StopFireballEvent", FMOD.Studio.STOP_MODE.ALLOWFADEOUT));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_fireball_close", this));
            LogicSet.Add(new PlayAnimationAction(this, "OpenTellEnd", "OpenTellStart", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.End();
            #endregion

            #region m_bulletSuperSpreadAttack
            // Forced phase attack. It runs the tell and shows a message, then fires 8 loops of 9
            // bullets one at a time, 0.3 s apart, with 0.5 s between loops. That is about 2 s of
            // tell plus 8 × 3.2 = 25.6 s of bullets.
            m_bulletSuperSpreadAttack = new LogicSet(this.GetType().ToString() + ":m_bulletSuperSpreadAttack");
            LogicSet.Begin(m_bulletSuperSpreadAttack);
            // Bullet spread tell
            LogicSet.Add(new RunLogicSetAction(m_bulletSuperSpreadTell));
            // The message lasts 3 s and starts together with the first bullet delays.
            LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", "LOC_ID_MISC_COEUS_EXHAUSTING", m_bulletSuperSpreadTextDuration));
            // Bullet spread attack start

            float angle = 0;
            // angle is a build-time local and is never reset between loops. Every FireBullet
            // action therefore gets a different, fixed angle that continues from the previous
            // loop.
            for (int j = 0; j < m_bulletSuperSpreadLoop; j++)
            {
                LogicSet.Add(new RunFunctionAction(this, "CalculateBulletAngle"));
                for (int i = 0; i < m_bulletSuperSpreadAmount; i++)
                {
                    LogicSet.Add(new DelayAction(m_bulletSuperSpreadBulletDelay));
                    // FireBullet is given the angle baked in here and followTarget true, so the
                    // bullet launches with the current target passed to FireProjectile.
                    LogicSet.Add(new RunFunctionAction(this, "FireBullet", angle, m_bulletSuperSpreadSpeed, m_bulletSuperSpreadScale, true));
                    // Subtracts 360 / 9 + i. Starting at 0, the baked angles go 0, −40, −81, −123,
                    // and so on, so the step widens by one degree per bullet.
                    angle -= 360f / m_bulletSuperSpreadAmount + i;
                }
                LogicSet.Add(new DelayAction(m_bulletSuperSpreadLoopDelay));
            }
            // Exit
            LogicSet.Add(new RunLogicSetAction(m_bulletSuperSpreadExit));
            LogicSet.Add(new DelayAction(0.1f));
            // The type test runs at build time, so only a Boss_Turtle_Advanced instance gets the
            // upgrade set appended.
            if (this is Boss_Turtle_Advanced)
            {
                LogicSet.Add(new RunLogicSetAction(m_upgradeSelf));
            }
            // CallCooldownAction is the last step, after the optional upgrade, so control returns
            // only when the whole forced sequence ends.
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            #region m_bulletSuperSpreadAttack2
            // Second-phase version: 5 loops of 20 bullets at 250 speed, 0.2 s apart, with 1 s
            // between loops and a 5 s message.
            m_bulletSuperSpreadAttack2 = new LogicSet(this.GetType().ToString() + ":m_bulletSuperSpreadAttack2");
            LogicSet.Begin(m_bulletSuperSpreadAttack2);
            // Bullet spread tell
            LogicSet.Add(new RunLogicSetAction(m_bulletSuperSpreadTell));
            LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", "LOC_ID_MISC_COEUS_EXHAUSTING", m_bulletSuperSpreadTextDuration2));
            // Bullet spread attack start
            angle = 0;
            for (int j = 0; j < m_bulletSuperSpreadLoop2; j++)
            {
                LogicSet.Add(new RunFunctionAction(this, "CalculateBulletAngle"));
                for (int i = 0; i < m_bulletSuperSpreadAmount2; i++)
                {
                    LogicSet.Add(new DelayAction(m_bulletSuperSpreadBulletDelay2));
                    LogicSet.Add(new RunFunctionAction(this, "FireBullet", angle, m_bulletSuperSpreadSpeed2, m_bulletSuperSpreadScale, true));
                    // Steps are 360 / 20 + i, giving baked angles 0, −18, −37, −57, and so on,
                    // again carried over between loops.
                    angle -= 360f / m_bulletSuperSpreadAmount2 + i;
                }
                LogicSet.Add(new DelayAction(m_bulletSuperSpreadLoopDelay2));
            }
            // Exit
            LogicSet.Add(new RunLogicSetAction(m_bulletSuperSpreadExit));
            LogicSet.Add(new DelayAction(0.1f));
            if (this is Boss_Turtle_Advanced)
            {
                LogicSet.Add(new RunLogicSetAction(m_upgradeSelf));
            }
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            #region Cooldown "idle" logic
            // Response block used while on cooldown. Its four weights pair in order with the four
            // sets and total 100.
            m_cooldownLB = new LogicBlock(m_rng);

            // Idle 15, walk to melee 15, walk to projectile range 40, shield 30.
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_summonShield);
            // Chance to idle, melee move, projectile move, shield
            SetCooldownResponseLB(m_cooldownLB, 15, 15, 40, 30);
            #endregion

            #region Wander logic
            // Used when the player is out of melee range. Weights in order: idle 5, walk to melee
            // 5, walk to projectile 10, spin 10, stomp 10, focus bullets 15, artillery 25, summon
            // 20. They total 100.
            m_wanderLB = new LogicBlock(m_rng);
            // Turtle is NOT in melee range

            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic,
                m_spinAttack, m_stompAttack, m_bulletFocusAttack, m_artilleryAttack,
               m_summonSupport);
            SetWanderRangeLogic(m_wanderLB, 5, 5, 10, 10, 10, 15, 25, 20);
            #endregion

            #region Projectile logic
            m_projectileLB = new LogicBlock(m_rng);
            // Turtle is outside projectile range, in melee range and outside movement range, or inside movement range

            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic,
                m_spinAttack, m_stompAttack, m_bulletFocusAttack, m_artilleryAttack,
                m_summonSupport);
            // Walking to projectile range has weight 0 here. Spin, stomp, focus, artillery and
            // summon get 14, 10, 20, 25 and 20.
            SetProjectileRangeLogic(m_projectileLB, 3, 8, 0, 14, 10, 20, 25, 20);
            #endregion

            #region Melee logic
            m_meleeLB = new LogicBlock(m_rng);
            // Turtle is outside melee range, in projectile range and outside movement range, or within movement range

            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic,
                m_spinAttack, m_stompAttack, m_bulletFocusAttack, m_artilleryAttack,
                m_summonSupport);
            // Walking to melee has weight 0 here. Summon keeps 20 and artillery 25, the same in
            // all three range blocks.
            SetMeleeRangeLogic(m_meleeLB, 5, 0, 5, 15, 15, 15, 25, 20);
            #endregion

            #region switchMode1LB
            // Each switch-mode block holds exactly one set, so running it at 100 always picks that
            // set.
            m_switchMode1LB.AddLogicSet(m_bulletSuperSpreadAttack);
            #endregion

            #region switchMode2LB
            m_switchMode2LB.AddLogicSet(m_bulletSuperSpreadAttack2);
            #endregion

            #region switchMode3LB
            // Mode 3 reuses the first super-spread set. SetLogic only runs modes 1 and 2.
            m_switchMode3LB.AddLogicSet(m_bulletSuperSpreadAttack);
            #endregion

            // Built last, after the base logic exists, because it replaces the base
            // m_deathAnimationLB.
            InitializeDeathAnimationLogic();
        }

        /// <summary>
        /// Death sequence, in order: achievement, clearing enemies, RP enemies and projectiles, the
        /// Dying state and a gold drop. Then the music stops, players are locked, a stomp and shake
        /// play, and dialogue runs. The camera is then moved and disabled, the boss spins away,
        /// more dialogue follows, the camera and players are restored, and the boss is removed.
        /// </summary>
        public virtual void InitializeDeathAnimationLogic()
        {
            LogicSet deathAnimationLS = new LogicSet(this.GetType().ToString() + ":deathAnimationLS");

            LogicSet.Begin(deathAnimationLS);
            LogicSet.Add(new TriggerAchievementAction(AchievementType.BOSS_TURTLE));
            // Other enemies, including summoned RP enemies and the homing bomb, are cleared before
            // the boss enters Dying, so nothing can damage players during the cutscene.
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllEnemies", false));
            // Uses m_summonListIndex and the count 5 from LoadContent to remove the summoned pool.
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", m_summonListIndex, 5));
            LogicSet.Add(new RunFunctionAction(Game.ProjectileManager, "DestroyAllProjectiles"));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Dying));
            // The three arguments are passed to DropGold before movement is zeroed.
            LogicSet.Add(new RunFunctionAction(this, "DropGold", true, 0, true)); // Drop gold bags
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new RunFunctionAction(this, "StopMusic"));
            LogicSet.Add(new RunFunctionAction(this, "SetPlayerLocks", true));
            // Plays the whole stomp from tell start to attack end as one animation, and the stomp
            // sound and a 0.5 s screen shake follow.
            LogicSet.Add(new PlayAnimationAction(this, "HomingTellStart", "HomingAttackEnd", false, false, false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Turtle/Outro1/sfx_boss_turtle_outro_1_stomp", this));
            LogicSet.Add(new RunFunctionAction(this, "ScreamShake", 0.5f, 2));
            LogicSet.Add(new PlayAnimationAction(this, "HomingExitStart", "HomingExitEnd", false, false, false));
            LogicSet.Add(new DelayAction(1f));
            LogicSet.Add(new RunFunctionAction(this, "RunDeathDialogue1"));
            LogicSet.Add(new DelayAction(0.25f));
            // Pans the camera to the boss and freezes camera logic 0.25 s after the first dialogue
            // starts.
            LogicSet.Add(new RunFunctionAction(this, "DisableCamera", true));
            LogicSet.Add(new DelayAction(0.25f));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1 / 30f));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Turtle/Outro1/sfx_boss_turtle_outro_1_spin", this));
            LogicSet.Add(new PlayAnimationAction(this, "SpinTellStart", "SpinTellEnd", false, false, false));
            LogicSet.Add(new PlayAnimationAction(this, "SpinLoopStart", "SpinLLoopEnd", true, false, false));
            // Both tweens run over the same 0.75 s with Quad ease-in while the spin animation
            // loops. AnimationSpeed moves to 1/45 and jumpAnchorOffsetY moves to 1000.
            LogicSet.Add(new TweenPropertyAction(this, 0.75f, Tweener.Ease.Quad.EaseIn, true, "AnimationSpeed", 1 / 45f));
            LogicSet.Add(new TweenPropertyAction(this, 0.75f, Tweener.Ease.Quad.EaseIn, true, "jumpAnchorOffsetY", 1000));
            LogicSet.Add(new DelayAction(1f));
            LogicSet.Add(new RunFunctionAction(this, "RunDeathDialogue2"));
            LogicSet.Add(new DelayAction(0.25f));
            // Camera control is handed back before players are unlocked 0.5 s later.
            LogicSet.Add(new RunFunctionAction(this, "DisableCamera", false));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new RunFunctionAction(this, "SetPlayerLocks", false));
            LogicSet.Add(new RunFunctionAction(this, "ExecuteExternalResumeCall"));
            // EnemyManager removes the boss only at the very end, after the external resume call.
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillEnemy", this));
            LogicSet.End();

            // The base death block is disposed and replaced by a new block that holds only this
            // sequence.
            m_deathAnimationLB.Dispose();
            m_deathAnimationLB = new LogicBlock(m_rng);
            m_deathAnimationLB.AddLogicSet(deathAnimationLS);
        }

        /// <summary>
        /// For players who are not killed, actions are stopped, cooldowns are reset, all inputs and
        /// flipping are set to lockControls, and the stand animation plays. Killed players only get
        /// their movement locks set. Passing false undoes the input locks the same way.
        /// </summary>
        public void SetPlayerLocks(bool lockControls)
        {
            PlayerManager pm = Game.PlayerManager;
            for (int i = 0; i < pm.activePlayerArray_count; i++)
            {
                PlayerObj player = pm.activePlayerArray[i];

                // Lock movement if player is dead
                if (!player.currentPlayerClass.IsKilled)
                {
                    // Actions are stopped and cooldowns cleared before the locks, so no attack in
                    // progress continues during the cutscene.
                    player.currentPlayerClass.StopAllActions();
                    player.currentPlayerClass.ResetCooldowns();
                    player.inputMap.SetAllLocks(lockControls);
                    player.currentPlayerClass.LockFlip = lockControls;
                    // Set player back to standing animation
                    player.currentPlayerClass.PlayAnimation("StandStart", "StandEnd", true);
                }
                else
                {
                    player.inputMap.SetMovementLocks(lockControls);
                }
            }
        }

        /// <summary>
        /// Resolves targetType with getTarget and keeps the result only if it is a PlayerClassObj.
        /// Any other character leaves the field null and logs a message.
        /// </summary>
        public void SetArtilleryTarget(TargetType targetType)
        {
            m_artilleryTarget = getTarget(targetType) as PlayerClassObj;
            if (m_artilleryTarget == null)
            {
                System.Console.WriteLine("Cannot target non-player characterobj with artillery.");
            }
        }

        /// <summary>
        /// The seen-key is the dialogue object's ToString with "Brawler2D." removed. For example,
        /// "Brawler2D.Dialogue_Turtle_Loss_01a" becomes "Dialogue_Turtle_Loss_01a". Nothing happens
        /// when there is no host player.
        /// </summary>
        public void RunDeathDialogue1()
        {
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

            string shortName = m_death1Dialogue.ToString().Replace("Brawler2D.", "");
            // Begin dialogue if player hasn't seen it.
            if (hostPlayer != null && !hostPlayer.HasSeenDialogue(shortName))
            {
                // The dialogue is marked as seen before it runs, so a second call during the same
                // run skips it.
                hostPlayer.AddDialogueSeen(shortName);
                m_death1Dialogue.RunDialogue(Game, hostPlayer.controllerIndex, "");
            }
        }

        /// <summary>
        /// Same as RunDeathDialogue1, for the second dialogue object and its own seen-key.
        /// </summary>
        public void RunDeathDialogue2()
        {
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

            string shortName = m_death2Dialogue.ToString().Replace("Brawler2D.", "");
            // Begin dialogue if player hasn't seen it.
            if (hostPlayer != null && !hostPlayer.HasSeenDialogue(shortName))
            {
                hostPlayer.AddDialogueSeen(shortName);
                m_death2Dialogue.RunDialogue(Game, hostPlayer.controllerIndex, "");
            }
        }

        /// <summary>
        /// Any previous spin loop is stopped immediately first, so at most one spin instance is
        /// stored in m_spinEvent.
        /// </summary>
        public void PlaySpinEvent()
        {
            StopSpinEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);

            m_spinEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_spin", this, true);
        }

        /// <summary>
        /// Defaults to fade-out. The spin set uses fade-out, and PlaySpinEvent uses IMMEDIATE to
        /// cut an old loop.
        /// </summary>
        public void StopSpinEvent(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_spinEvent, stopMode);
        }

        /// <summary>
        /// Schedules PlayFireballEvent by name through Tween.RunFunction, so the sound starts delay
        /// seconds later without blocking the calling set.
        /// </summary>
        public void PlayDelayFireballEvent(float delay)
        {
            Tween.RunFunction(delay, this, "PlayFireballEvent");
        }

        /// <summary>
        /// Like PlaySpinEvent, it cuts any earlier fireball charge sound before storing the new
        /// instance in m_fireballEvent.
        /// </summary>
        public void PlayFireballEvent()
        {
            StopFireballEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);

            m_fireballEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_fireball_prep", this, true);
        }

        public void StopFireballEvent(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_fireballEvent, stopMode);
        }

        /// <summary>
        /// Places two dash-smoke sprites at scale 8 near the shadow. Their positions shift with the
        /// boss's facing, so the smoke stays on the same side of the body.
        /// </summary>
        public void PlayStompSmokeEffect()
        {
            Vector2 dashOffset = new Vector2(40, 50);
            // The base offset is (40, 50). When the sprite is flipped, X becomes −40, so the first
            // puff mirrors to the other side.
            if (Flip == SpriteEffects.FlipHorizontally)
            {
                dashOffset.X = -40;
            }

            BrawlerSpriteObj layeredSprite = Game.SpriteManager.GetLayeredSprite("Dash_Effect");
            layeredSprite.PlayAnimation(false, false);
            layeredSprite.Position = shadowPosition + dashOffset;
            layeredSprite.AnimationSpeed = 0.1f;
            layeredSprite.Flip = SpriteEffects.None;
            layeredSprite.Scale = new Vector2(8);
            layeredSprite.Opacity = 1;

            BrawlerSpriteObj layeredSprite2 = Game.SpriteManager.GetLayeredSprite("Dash_Effect");
            layeredSprite2.PlayAnimation(false, false);
            // The second puff sits 50 units further left and is drawn flipped, so the pair points
            // in opposite directions.
            layeredSprite2.Position = shadowPosition + dashOffset + new Vector2(-50, 0);
            layeredSprite2.AnimationSpeed = 0.1f;
            layeredSprite2.Flip = SpriteEffects.FlipHorizontally;
            layeredSprite2.Scale = new Vector2(8);
            layeredSprite2.Opacity = 1;
        }

        /// <summary>
        /// Places and activates the single preloaded homing bomb just below the boss's shadow. It
        /// logs instead of spawning again while the bomb is already active.
        /// </summary>
        public void SpawnHomingBomb()
        {
            Vector2 randPos = Vector2.Zero;
            NavMeshObj nm = Game.ScreenManager.arenaScreen.currentZone.navMesh;
            if (!nm.isEmpty)
            {
                for (int i = 0; !nm.BufferedContains(randPos) && i < 20; i++)
                {
                    randPos = CDGMath.RotatedPoint(new Vector2(50, 0), shadowPosition, m_rng.RandomInt(0, 360));
                }
            }
            else
            {
                randPos = CDGMath.RotatedPoint(new Vector2(50, 0), shadowPosition, m_rng.RandomInt(0, 360));
            }
            // The bomb is reused from the EnemyManager slot stored in m_homingBombIndex. Only one
            // bomb can therefore be in play at a time.
            EnemyObj homingBombObj = m_game.EnemyManager.enemyArray[m_homingBombIndex];
            if (!homingBombObj.Active)
            {
                homingBombObj.Position = shadowPosition + new Vector2(0, 20);
                // Activation goes through Tween.RunFunction with zero delay, so
                // StartBombSpawnAnimation runs from the tween system and not inside this call.
                Tween.RunFunction(0, this, "StartBombSpawnAnimation", homingBombObj);
            }
            else
            {
                System.Console.WriteLine("Homing Bomb already active");
            }
        }

        /// <summary>
        /// Wrapper so the shield set can apply shieldType and m_summonShieldHP through a by-name
        /// RunFunctionAction.
        /// </summary>
        public void ApplyCustomShield()
        {
            ApplyShield(shieldType, m_summonShieldHP, true);
        }

        /// <summary>
        /// Fires m_bulletSpreadAmount bullets in the same frame, stepping 45 degrees each. With 8
        /// bullets the angles are 0, −45, …, −315.
        /// </summary>
        public void RunSpreadBulletLogic()
        {
            float angle = 0;
            for (int i = 0; i < m_bulletSpreadAmount; i++)
            {
                FireBullet(angle, m_bulletSpreadSpeed, m_bulletSpreadScale, true);
                angle -= 360f / m_bulletSpreadAmount;
            }
        }

        /// <summary>
        /// Schedules all focus bullets up front with Tween.RunFunction delays and raises isShooting
        /// until the last scheduled callback clears it. With the defaults the bullets fire at
        /// 0.175, 0.35 and 0.525 s, then 1.0, 1.175 and 1.35 s, then 1.825, 2.0 and 2.175 s, and
        /// completion comes at 2.475 s.
        /// </summary>
        public void RunFocusBulletLogic()
        {
            isShooting = true;
            float delay = 0;
            bool updateAngle = true;
            for (int j = 0; j < m_bulletFocusLoop; j++)
            {
                for (int i = 0; i < m_bulletFocusAmount; i++)
                {
                    // The delay is cumulative, so each bullet fires m_bulletFocusBulletDelay after
                    // the previous one.
                    delay += m_bulletFocusBulletDelay;
                    Tween.RunFunction(delay, this, "FireFocusBullet", m_bulletFocusSpeed, m_bulletFocusScale, updateAngle);
                    // Only the first bullet of each group is told to re-aim. The rest of the group
                    // follows the same stored angle.
                    if (updateAngle)
                    {
                        updateAngle = false;
                    }
                }
                updateAngle = true;
                delay += m_bulletFocusLoopDelay;
            }
            // Scheduled after the final loop delay, so isShooting clears 0.3 s after the last
            // bullet.
            Tween.RunFunction(delay, this, "ShootLogicComplete");
        }

        /// <summary>
        /// Callback target for the delayed tweens. Clearing isShooting releases the
        /// PropertyValueReachedAction waiting in the spin or focus set.
        /// </summary>
        public void ShootLogicComplete()
        {
            isShooting = false;
        }

        /// <summary>
        /// Does nothing unless m_spinShootAtEnd is set. When set, it schedules 12 bursts 0.175 s
        /// apart, each made of 5 bullets fired together, and clears isShooting at 12 × 0.175 = 2.1
        /// s.
        /// </summary>
        public void RunSpinShootLogic()
        {
            if (m_spinShootAtEnd)
            {
                float angle = 0;
                float interval = 0.175f;
                float bulletInEachDir = 5;
                float dirAmount = 12;
                isShooting = true;

                for (int j = 0; j < dirAmount; j++)
                {
                    for (int i = 0; i < bulletInEachDir; i++)
                    {
                        // All five bullets in burst j share the delay 0.175 × j. Because 5 × 72 =
                        // 360, each burst covers 0, −72, −144, −216 and −288 degrees, taken modulo
                        // 360.
                        Tween.RunFunction(interval * j, this, "FireBullet", angle, m_bulletSpreadSpeed, m_bulletSpreadScale, true);
                        angle -= 360f / bulletInEachDir;
                    }
                }
                Tween.RunFunction(interval * dirAmount, this, "ShootLogicComplete");
            }
            
        }

        /// <summary>
        /// Marks the bomb as scripted, adds it to the current arena zone's enemy list and activates
        /// it. The cast assumes the current screen is an ArenaScreen.
        /// </summary>
        public void StartBombSpawnAnimation(EnemyObj bomb)
        {
            bomb.isScripted = true;
            (Game.ScreenManager.CurrentScreen as ArenaScreen).currentZone.AddToEnemyList(bomb);
            Game.EnemyManager.ActivateEnemy(bomb, false);
        }

        /// <summary>
        /// Shows launch frame ArtilleryAttackStart + missileIndex − 1 and releases one missile
        /// sprite from a per-index offset. The missile rises 2000 units in 1 s and is then
        /// destroyed.
        /// </summary>
        public void LaunchArtillery(int missileIndex)
        {
            // Indices 1 to 4 map to four consecutive frames, so four calls step through the launch
            // animation.
            GoToFrame(GetFrameFromLabel("ArtilleryAttackStart") + missileIndex - 1);

            BrawlerSpriteObj layeredSprite = Game.SpriteManager.GetLayeredSprite("Projectile_TurtleMissle_Sprite");
            layeredSprite.Scale = Scale;
            layeredSprite.Layer = Layer + 0.001f;
            layeredSprite.lockLayer = true;
            layeredSprite.PlayAnimation(true, false);
            Vector2 projectileOffset = Vector2.Zero;
            float gameObjSpriteScaleX = ScaleX;

            // Offsets are in sprite units scaled by ScaleX. For index 3 with ScaleX 2 the offset
            // is (−84, −40). Any other index leaves it at zero.
            switch (missileIndex)
            {
                case 1: // Top right
                    projectileOffset = new Vector2(-22, -30) * gameObjSpriteScaleX;
                    break;
                case 2: // Top left
                    projectileOffset = new Vector2(-28, -27) * gameObjSpriteScaleX;
                    break;
                case 3:
                    projectileOffset = new Vector2(-42, -20) * gameObjSpriteScaleX;
                    break;
                case 4:
                    projectileOffset = new Vector2(-48, -17) * gameObjSpriteScaleX;
                    break;
            }
            // The X offset is mirrored when flipped. Y is then raised by 30 regardless of facing,
            // so index 3 at ScaleX 2 facing flipped ends at (84, −70).
            if (Flip == SpriteEffects.FlipHorizontally)
            {
                projectileOffset.X = -projectileOffset.X;
            }
            projectileOffset.Y -= 30;

            layeredSprite.Position = Position + projectileOffset;
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_artillery_fire", layeredSprite);
            // Missiles go up after being fired
            Tween.By(layeredSprite, 1f, Tween.EaseNone, "Y", -2000);
            // The end handler returns the layered sprite to SpriteManager once the rise tween
            // finishes.
            Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, layeredSprite);
        }

        /// <summary>
        /// Builds a 10 s bullet with the boss's damage and the given angle, speed and scale. It
        /// fires it from the anchor (−70, 10), with the current target only when followTarget is
        /// true, and then adjusts the spawned object.
        /// </summary>
        public void FireBullet(float angle, float speed, float scale, bool followTarget)
        {
            ProjectileData projData = new ProjectileData();
            projData.collidesWithCollHullTerrainBox = true;
            projData.Damage = damage;
            projData.DestroyOnCollision = true;
            projData.Lifespan = 10f;
            projData.Scale = new Vector2(scale, scale);
            projData.SourceAnchor = new Vector2(-70, 10);
            projData.Speed = new Vector2(speed, speed);
            projData.AngleOffset = angle;
            projData.SpriteName = "Projectile_TurtleBullet_Sprite";
            projData.canStun = true;
            projData.hasShadow = false;
            projData.TurnSpeed = 0;

            // The target is resolved on every shot, so bullets scheduled by tweens use whoever is
            // the current target when they fire.
            CharacterObj target = getTarget(TargetType.CurrentTarget);
            if (!followTarget)
            {
                target = null;
            }
            ProjectileObj launchedProjectileObj = Game.ProjectileManager.FireProjectile(projData, this, false, target);
            // Drawn 0.001 above the boss's layer with the layer locked, so the bullet stays in
            // front of the boss as it moves.
            launchedProjectileObj.Layer = Layer + 0.001f;
            launchedProjectileObj.AnimationSpeed = 0.05f;
            launchedProjectileObj.collidesWithCollHullTerrainBox = false;
            launchedProjectileObj.collidesWithCharacterTerrainBox = false;
            launchedProjectileObj.DisableHitboxRotation = false;   // Projectile sprite does not have a shadow offset, do not align to hitbox.
            launchedProjectileObj.lockLayer = true;
            launchedProjectileObj.forceKnockdown = true;
            launchedProjectileObj.knockdownSpeedMod = 0.935f;
            launchedProjectileObj.knockdownDistanceMod = 1.1f;
            // m_fireballSFX keeps only the instance from the latest bullet, and Dispose stops that
            // one.
            m_fireballSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_fireball_fire", launchedProjectileObj);
        }

        /// <summary>
        /// Fires a damaging shockwave projectile at the boss's shadow on layer 0, with stomp
        /// knockdown values, then shakes the screen 0.4 s and plays the landing sound on the
        /// shockwave.
        /// </summary>
        public void StompGround(float scale)
        {
            ProjectileData stompFXProjData = new ProjectileData();
            stompFXProjData.SpriteName = "Projectile_GiantBrute_ShockwaveLarge";
            stompFXProjData.canStun = true;
            stompFXProjData.destroyOnAnimationEnd = true;
            // Height is width divided by 2.65, the same ratio used for reticles and shadow
            // circles. For example, scale 4.5 gives (4.5, about 1.70).
            stompFXProjData.Scale = new Vector2(scale, scale / 2.65f);
            stompFXProjData.Damage = damage;
            stompFXProjData.checkForSameTypes = true;
            stompFXProjData.collidesWithCharacterTerrainBox = true;
            ProjectileObj stompFX = Game.ProjectileManager.FireProjectile(stompFXProjData, this);
            stompFX.Position = shadowPosition;
            // Layer 0 with lockLayer keeps the shockwave under the characters instead of sorting
            // it by position.
            stompFX.Layer = 0f;
            stompFX.AnimationSpeed = 1 / 15f;
            stompFX.lockLayer = true;
            stompFX.applyTransparency = true;
            stompFX.forceKnockdown = true;
            stompFX.knockdownSpeedMod = 0.935f;
            stompFX.knockdownDistanceMod = 1.1f;
            (Game.ScreenManager.CurrentScreen as BrawlerScreen).ShakeScreen(0.4f, new Vector2(8f, 8f));

            if (Flip == SpriteEffects.None)
            {
                stompFX.X += 0;
            }
            else
            {
                stompFX.X -= 0;
            }
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_land", stompFX);
        }

        /// <summary>
        /// Measures from Position to the current target's Position (not the shadow points used by
        /// TurnToTarget) and stores the result in m_bulletFocusAngle.
        /// </summary>
        public void CalculateBulletAngle()
        {
            m_bulletFocusAngle = CDGMath.AngleBetweenPts(Position, getTarget(TargetType.CurrentTarget).Position);
        }

        /// <summary>
        /// Called by delayed tweens from RunFocusBulletLogic. It refreshes the aim only when
        /// updateAngle is true, then fires along m_bulletFocusAngle with followTarget false, so
        /// these bullets travel straight.
        /// </summary>
        public void FireFocusBullet(float speed, float scale, bool updateAngle)
        {
            if (updateAngle)
            {
                CalculateBulletAngle();
            }
            FireBullet(m_bulletFocusAngle, speed, scale, false);
        }

        /// <summary>
        /// Remembers the strike set so Update can keep advancing it and Knockdown can stop it, then
        /// executes it inside the two NetScope blocks. A second call replaces the stored set.
        /// </summary>
        public void RunArtilleryStrike(LogicSet ls)
        {
            m_artilleryStrikeLS = ls;
            using (new NetScope<Forced>())
            {
                using (new NetScope<IgnoreParent>())
                {
                    m_artilleryStrikeLS.Execute();
                }
            }
        }

        /// <summary>
        /// Draws one fading reticle at the target's shadow point plus reticleDisplace, but only
        /// where the arena allows projectiles. It also records the target position and layer that
        /// SpawnArtilleryProjectile and CreateExplosion use next.
        /// </summary>
        public void SpawnArtilleryReticle(float reticleSize, Vector2 reticleDisplace, Color artilleryColour)
        {
            // In single player, a stored target that is no longer its player's current class
            // object is replaced by that player's current class object.
            if (Game.PlayerManager.isSinglePlayer && m_artilleryTarget != null && m_artilleryTarget != m_artilleryTarget.player.currentPlayerClass)
            {
                m_artilleryTarget = m_artilleryTarget.player.currentPlayerClass;
            }
            CharacterObj target = m_artilleryTarget;
            // With no stored artillery target, the current target is used. The result is not
            // stored, so it is resolved again on every reticle.
            if (m_artilleryTarget == null)
            {
                target = getTarget(TargetType.CurrentTarget);
            }
            m_artilleryTargetLayer = target.Layer + 0.001f;
            // The recorded position is the target's shadow point at this moment. Every later
            // strike is re-centred on where the player is then, not where they were when the
            // barrage began.
            m_artilleryTargetPos = target.AbsPosition + target.shadowOffset;
            Vector2 artilleryPos = m_artilleryTargetPos + reticleDisplace;

            ArenaZone arenaZone = Game.ScreenManager.arenaScreen.currentZone;
            NavMeshObj nm = arenaZone.navMesh;
            // Draws the reticle when the zone does not hook projectiles to the nav mesh, when
            // there is no nav mesh, or when the buffered mesh contains the point. Otherwise
            // nothing is drawn, and the projectile call applies the same test.
            if (!arenaZone.hookProjectilesToNavMesh || nm == null || (arenaZone.hookProjectilesToNavMesh && nm.BufferedContains(artilleryPos)))
            {


                BrawlerSpriteObj layeredSprite = Game.SpriteManager.GetLayeredSprite("Artillery_Target2White_Sprite");
                layeredSprite.Layer = 0;
                layeredSprite.isPixelSprite = false;
                layeredSprite.TextureColor = artilleryColour;
                layeredSprite.lockLayer = true;
                layeredSprite.PlayAnimation(true, false);
                layeredSprite.Opacity = 0;

                layeredSprite.Position = m_artilleryTargetPos + reticleDisplace;
                float scale = reticleSize;
                // Scales the sprite to a pixel footprint. A 150 size gives a width of 150 and a
                // height of 150 / 2.65, about 56.6, whatever the sprite's own bounds.
                layeredSprite.Scale = new Vector2(scale / layeredSprite.SpriteBounds.Width, (scale / 2.65f) / layeredSprite.SpriteBounds.Height);

                Tween.To(layeredSprite, 0.1f, Tween.EaseNone, "Opacity", 1f);
                // The reticle fades in over 0.1 s, and its animation stops after
                // m_artilleryStrikeDelay (1.25 s), when the missile lands.
                Tween.RunFunction(m_artilleryStrikeDelay, layeredSprite, "StopAnimation");
            }
        }

        /// <summary>
        /// Drops a missile onto the recorded target position plus reticleDisplace over 1.25 s. It
        /// schedules three explosions at the impact and grows a dark shadow circle underneath
        /// during the fall. It must run after SpawnArtilleryReticle has set m_artilleryTargetPos.
        /// </summary>
        public void SpawnArtilleryProjectile(Vector2 reticleDisplace)
        {
            Vector2 artilleryPos = m_artilleryTargetPos + reticleDisplace;

            ArenaZone arenaZone = Game.ScreenManager.arenaScreen.currentZone;
            NavMeshObj nm = arenaZone.navMesh;
            // Same nav-mesh rule as the reticle. A strike skipped there is skipped here too,
            // provided the zone and mesh have not changed between the two calls.
            if (!arenaZone.hookProjectilesToNavMesh || nm == null || (arenaZone.hookProjectilesToNavMesh && nm.BufferedContains(artilleryPos)))
            {


                BrawlerSpriteObj layeredSprite = Game.SpriteManager.GetLayeredSprite("Projectile_ArtilleristLarge_Bullet");
                layeredSprite.PlayAnimation(true, false);
                layeredSprite.Scale = new Vector2(2);
                layeredSprite.Layer = m_artilleryTargetLayer + 0.001f;
                layeredSprite.lockLayer = true;
                layeredSprite.isPixelSprite = true;
                layeredSprite.AnimationSpeed = 0.05f;
                // Start point is 4000 units from the impact along CDGMath.AngleToVector(−60), so
                // every missile falls in along the same diagonal.
                Vector2 startPos = CDGMath.AngleToVector(-60) * 4000;
                layeredSprite.Position = m_artilleryTargetPos + startPos;
                // Moves X and Y to the impact point over the strike delay. The end handler stops
                // the missile's animation on arrival.
                Tween.To(layeredSprite, m_artilleryStrikeDelay, Tween.EaseNone, "X", m_artilleryTargetPos.X + reticleDisplace.X, "Y", m_artilleryTargetPos.Y + reticleDisplace.Y).ID = "DoNotStop";
                Tween.AddEndHandlerToLastTween(layeredSprite, "StopAnimation");
                Tween.RunFunction(m_artilleryStrikeDelay, this, "CreateExplosion", new Vector2(m_artilleryTargetPos.X + reticleDisplace.X, m_artilleryTargetPos.Y + reticleDisplace.Y), 3.5f).ID = "DoNotStop";
                // Two smaller follow-up explosions (scale 3) go off 0.075 s after the main one, 20
                // units left and right and 2 units lower.
                Tween.RunFunction(m_artilleryStrikeDelay + 0.075f, this, "CreateExplosion", new Vector2(m_artilleryTargetPos.X + reticleDisplace.X + 20, m_artilleryTargetPos.Y + reticleDisplace.Y + 2), 3f).ID = "DoNotStop";
                Tween.RunFunction(m_artilleryStrikeDelay + 0.075f, this, "CreateExplosion", new Vector2(m_artilleryTargetPos.X + reticleDisplace.X - 20, m_artilleryTargetPos.Y + reticleDisplace.Y + 2), 3f).ID = "DoNotStop";


                BrawlerSpriteObj layeredSprite2 = Game.SpriteManager.GetLayeredSprite("Circle_Sprite");
                layeredSprite2.Layer = 0.001f;
                layeredSprite2.lockLayer = true;
                layeredSprite2.TextureColor = Color.Black;
                layeredSprite2.Opacity = 0.4f;
                layeredSprite2.PlayAnimation(true, false);
                layeredSprite2.Position = m_artilleryTargetPos + reticleDisplace;
                float scale = 70;
                // The circle targets a 70-unit-wide ellipse (70 / 2.65 tall) enlarged by 1.75. It
                // starts at 10% of that size and grows to full size exactly as the missile lands.
                Vector2 expSize = new Vector2(scale / layeredSprite2.SpriteBounds.Width, (scale / 2.65f) / layeredSprite2.SpriteBounds.Height) * 1.75f;
                layeredSprite2.Scale = expSize * 0.1f;

                Tween.To(layeredSprite2, m_artilleryStrikeDelay, Tween.EaseNone, "ScaleX", expSize.X, "ScaleY", expSize.Y).ID = "DoNotStop";
                Tween.AddEndHandlerToLastTween(layeredSprite2, "StopAnimation");
            }
        }

        /// <summary>
        /// Checks the nav-mesh rule again at the explosion point, since a side explosion is offset
        /// from the checked centre. It then fires a damaging explosion projectile, spawns debris,
        /// plays the hit sound and shakes the screen for 0.25 s.
        /// </summary>
        public void CreateExplosion(Vector2 pos, float scale)
        {
            ArenaZone arenaZone = Game.ScreenManager.arenaScreen.currentZone;
            NavMeshObj nm = arenaZone.navMesh;
            if (!arenaZone.hookProjectilesToNavMesh || nm == null || (arenaZone.hookProjectilesToNavMesh && nm.BufferedContains(pos)))
            {


                ProjectileData explosionProjData = new ProjectileData();
                explosionProjData.SpriteName = "PlayerSniper_MineExplosion";
                explosionProjData.canStun = true;
                explosionProjData.destroyOnAnimationEnd = true;
                explosionProjData.Scale = new Vector2(scale, scale);
                explosionProjData.Damage = damage;
                explosionProjData.checkForSameTypes = true;
                explosionProjData.collidesWithCharacterTerrainBox = true;
                ProjectileObj explosion = Game.ProjectileManager.FireProjectile(explosionProjData, this);
                explosion.AnimationSpeed = 1 / 22f;
                // Uses m_artilleryTargetLayer as it is when the explosion fires, which later
                // reticles may have updated.
                explosion.Layer = m_artilleryTargetLayer;
                explosion.lockLayer = true;
                explosion.Position = pos;
                explosion.PlayAnimation(false, false);
                RunShatterAnimation(explosion);
                // Only the latest explosion's sound instance is kept in m_artillerySFX for Dispose
                // to stop.
                m_artillerySFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_artillery_hit", explosion);
                explosion.forceKnockdown = true;
                explosion.knockdownSpeedMod = 0.935f;
                explosion.knockdownDistanceMod = 1.1f;
                (Game.ScreenManager.CurrentScreen as BrawlerScreen).ShakeScreen(0.25f, new Vector2(3, 3));
            }
        }

        /// <summary>
        /// Throws three random debris sprites from inside the explosion's bounds. They bounce with
        /// random acceleration and spin, then fade out after a 1 s delay and are destroyed.
        /// </summary>
        public void RunShatterAnimation(ProjectileObj targetObj)
        {
            CDGRect targetBounds = targetObj.AbsSpriteBounds;
            for (int i = 1; i <= 3; i++)
            {
                BrawlerSpriteObj layeredSprite = Game.SpriteManager.GetLayeredSprite("Debris_Piece" + m_rng.RandomInt(1, 6));
                layeredSprite.Scale = new Vector2(1, 1);
                layeredSprite.applyBounce = true;
                layeredSprite.Layer = AbsLayer + 0.0001f;
                layeredSprite.disableAutoKill = true;
                layeredSprite.AccelerationY = m_rng.RandomInt(-625, -450);
                layeredSprite.AccelerationX = m_rng.RandomInt(-115, 115);
                layeredSprite.bounciness = 0.35f;
                // Start X and Y, and later the ground level, come from separate numbered RNG
                // instances, not m_rng.
                layeredSprite.Position = new Vector2(cs.Blit.RNG.get(1031).RandomFloat(targetBounds.Left, targetBounds.Right), cs.Blit.RNG.get(1032).RandomFloat(targetBounds.Top, targetBounds.Bottom));
                layeredSprite.rotationSpeed = m_rng.RandomInt(100, 200);

                // Debris whose Flip is None gets its spin and horizontal push negated, so pieces
                // scatter both ways.
                if (layeredSprite.Flip == SpriteEffects.None)
                {
                    layeredSprite.rotationSpeed = -layeredSprite.rotationSpeed;
                    layeredSprite.AccelerationX = -layeredSprite.AccelerationX;
                }
                layeredSprite.groundLevel = cs.Blit.RNG.get(1033).RandomFloat(targetBounds.Top, targetBounds.Bottom);
                // Fade out debris
                Tween.To(layeredSprite, 0.25f, Tween.EaseNone, "delay", 1, "Opacity", 0);
                // Destroy runs when the 0.25 s fade tween (after its 1 s delay) completes, so each
                // piece lives about 1.25 s.
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, layeredSprite);
            }
        }

        /// <summary>
        /// Sets Flip from the sign of HeadingX after the spin. A zero heading leaves Flip
        /// unchanged.
        /// </summary>
        public void UpdateExitFlip()
        {
            if (HeadingX > 0)
            {
                Flip = SpriteEffects.None;
            } 
            else if (HeadingX < 0)
            {
                Flip = SpriteEffects.FlipHorizontally;
            }
        }

        /// <summary>
        /// Shakes the arena screen for 1 s at amplitude (2, 2). The nuke set calls it by name.
        /// </summary>
        public void ShakeScreen()
        {
            Game.ScreenManager.arenaScreen.ShakeScreen(1f, new Vector2(2, 2));
        }

        /// <summary>
        /// Runs the base phase change, clears the reduced-damage flag, starts the forced attack for
        /// phase x and advances m_healthModIndex. ApplyPhase(0) therefore arms the check for the
        /// 0.33 threshold.
        /// </summary>
        public override void ApplyPhase(int x)
        {
            base.ApplyPhase(x);
            // Clearing m_changingStates here restores full damage as soon as a new phase starts.
            m_changingStates = false;
            SetLogic(x);
            m_healthModIndex = x + 1;
        }

        /// <summary>
        /// Runs only on the master. It lets the base choose while a cooldown is running. Otherwise
        /// it checks the next health threshold and either enters the new phase or lets the base
        /// choose.
        /// </summary>
        protected override void ChooseLogic(float elapsedSeconds)
        {
            if (!Lobby.IsMaster)
            {
                // Clients do not execute logic
                return;
            }

            // A gold-drop state change during a cooldown clears the flag and zeroes the counter.
            // The threshold check below then runs in this same call instead of waiting out the
            // cooldown.
            if (m_cooldownDebugCounter > 0 && m_changingStates)
            {
                // Force to stop all actions when going to dialogue
                m_changingStates = false;
                m_cooldownDebugCounter = 0f;
            }

            // While the cooldown counter is positive, no phase change can start, even if health
            // has already dropped past a threshold.
            if (m_cooldownDebugCounter > 0)
            {
                base.ChooseLogic(elapsedSeconds);
                return;
            }

            // Once both thresholds have been used, m_healthModIndex is 2 and only the base logic
            // runs.
            if (m_healthModIndex < m_healthLBMod.Length)
            {
                float healthThreshold = m_healthLBMod[m_healthModIndex] * MaxHealth;
                // Entering a phase replaces the base choice for this frame, because SetLogic
                // starts the forced set itself.
                if (CurrentHealth < healthThreshold)
                {
                    ApplyPhase(m_healthModIndex);
                }
                else
                {
                    base.ChooseLogic(elapsedSeconds);
                }
            }
            else
            {
                base.ChooseLogic(elapsedSeconds);
            }
        }

        /// <summary>
        /// Phases 0 and 1 grant 9 s of invincibility and force the matching super-spread block at
        /// 100. Any other index does nothing, so m_switchMode3LB is never run from here.
        /// </summary>
        protected virtual void SetLogic(int healthModIndex)
        {
            switch (healthModIndex)
            {
                case 0:
                    // Invincibility is applied before the block runs, so the boss is already
                    // protected during the 2 s tell.
                    ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);
                    ExecuteLB(m_switchMode1LB, 100);
                    break;
                case 1:
                    ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);
                    ExecuteLB(m_switchMode2LB, 100);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the half-health death of the base turtle, the walk-stop sound, the FrameSound
        /// updates and the detached artillery strike set, then calls the base update.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            // Only a boss that is not a Boss_Turtle_Advanced dies at half health. With MaxHealth
            // 1000 that happens below 500, so this boss sees the 0.66 phase but never the 0.33
            // one. The call repeats each frame until State becomes Dying.
            if (!(this is Boss_Turtle_Advanced) && State != CharacterState.Dying &&
                CurrentHealth < (MaxHealth * 0.5f))
            {
                NotifyRunDeathAnimation(null);
            }

            // Plays the walk sound once on the frame the boss goes from moving to stopped while
            // Idle, not on every idle frame.
            if (m_previousSpeed != 0 && CurrentSpeed == 0 && State == CharacterState.Idle)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_walk", this);
            }
            m_previousSpeed = CurrentSpeed;

            // Each FrameSound checks this object's animation against the numbers it was given in
            // the constructor, so each must be updated every frame.
            m_walkFrameSound1.Update(elapsedSeconds);
            m_enterShellFrameSound.Update(elapsedSeconds);
            m_summonPrepFrameSound.Update(elapsedSeconds);
            m_summonBeepFrameSound.Update(elapsedSeconds);

            // The strike set started by RunArtilleryStrike is not part of any LogicBlock, so it
            // only progresses while Update calls it here.
            if (m_artilleryStrikeLS != null && m_artilleryStrikeLS.IsActive)
            {
                m_artilleryStrikeLS.Update(elapsedSeconds);
            }

            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// No physics step runs while Dying. The scripted death sequence moves the boss without
        /// physics interfering.
        /// </summary>
        public override void UpdatePhysics(float elapsedSeconds)
        {
            if (State == CharacterState.Dying)
            {
                return;
            }

            base.UpdatePhysics(elapsedSeconds);
        }

        /// <summary>
        /// AngleBetweenPts returns degrees, and Orientation takes radians, hence the conversion. It
        /// uses the shadow points of both characters.
        /// </summary>
        public void TurnToTarget()
        {
            Orientation = MathHelper.ToRadians(CDGMath.AngleBetweenPts(shadowPosition, currentTarget.shadowPosition));
        }

        /// <summary>
        /// Spawns SQUAD_SUMMONAMT (2) enemies from the pool at m_summonListIndex, 5 levels from the
        /// boss, 250 to 350 units away, with the summon shield type and spawn animation.
        /// </summary>
        public virtual void SummonMinions()
        {
            Game.EnemyManager.SpawnRPEnemies(m_summonListIndex, this, SQUAD_SUMMONAMT, m_summonedEnemyLevelDifference, new Vector2(MIN_SUMMON_DISTANCE, MAX_SUMMON_DISTANCE), summonShieldType, 0, EnemySpawnAnimType.Summon, 5);
        }

        /// <summary>
        /// Clears isShooting so no set stays blocked on it, and fades out the spin and fireball
        /// loops before the base reset.
        /// </summary>
        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            isShooting = false;
            StopSpinEvent(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            StopFireballEvent(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            base.Reset(resetDeathState, stopAllTweens);
        }

        /// <summary>
        /// The base knockdown is never called, so the boss cannot be knocked down. At zero or lower
        /// health, it stops all actions and the detached strike set, then starts the death
        /// animation.
        /// </summary>
        public override void Knockdown(IDamageObj attacker)
        {
            if (CurrentHealth <= 0)
            {
                StopAllActions();
                // The strike set runs outside the action system, so StopAllActions alone would
                // leave impacts falling during the death sequence.
                if (m_artilleryStrikeLS != null)
                {
                    m_artilleryStrikeLS.Stop();
                }

                NotifyRunDeathAnimation(attacker as GameObj);
            }
        }

        /// <summary>
        /// Forwards a localisation key and duration to the arena screen. The upgrade and
        /// super-spread sets call it by name.
        /// </summary>
        public void DisplayArenaText(string text, float duration)
        {
            Game.ScreenManager.arenaScreen.DisplayMessageText(text, duration);
        }

        /// <summary>
        /// Passes the base result through unchanged. A positive gold-drop check also starts the
        /// reduced-damage window that ends at the next phase change or cooldown reset.
        /// </summary>
        public override bool PerformGoldDropCheck()
        {
            bool dropGoldBags = base.PerformGoldDropCheck();
            if (dropGoldBags)
            {
                m_changingStates = true;
            }
            return dropGoldBags;
        }

        /// <summary>
        /// While m_changingStates is set, the base amount is cut to a quarter. For example, 200
        /// becomes 50.
        /// </summary>
        public override float GetTotalDamageDealt(IDamageObj damageObj, float dmgOverride = -1)
        {
            float dmg = base.GetTotalDamageDealt(damageObj, dmgOverride);
            if (m_changingStates)
            {
                return dmg * 0.25f;    // Protection against cheese.
            }
            return dmg;
        }

        /// <summary>
        /// Disabling pans the camera to 50 units above the boss over 0.5 s and freezes camera logic
        /// and character bounds. Enabling only clears the two flags, without a pan back.
        /// </summary>
        public void DisableCamera(bool disable)
        {
            if (disable)
            {
                Tween.To(m_game.Camera, 0.5f, Tweener.Ease.Quad.EaseInOut, "X", X, "Y", Y - 50);
            }
            m_game.ScreenManager.arenaScreen.disableAllCameraLogic = disable;
            m_game.ScreenManager.arenaScreen.disableCharacterCameraBounds = disable;
        }

        /// <summary>
        /// Runs once, guarded by IsDisposed. It disposes and nulls every logic set and block, the
        /// frame sounds and the summon list, then stops all four stored FMOD instances immediately
        /// before the base dispose.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                // Attacks
                m_death1Dialogue = null;
                m_death2Dialogue = null;
                DisposeHelper(m_summonSupport);
                m_summonSupport = null;
                // SUMMON_LIST is cleared and nulled, so the instance cannot load or summon again
                // after disposal.
                SUMMON_LIST.Clear();
                SUMMON_LIST = null;
                DisposeHelper(m_meleeLB);
                m_meleeLB = null;
                DisposeHelper(m_projectileLB);
                m_projectileLB = null;
                DisposeHelper(m_meleeLB2);
                m_meleeLB2 = null;
                DisposeHelper(m_projectileLB2);
                m_projectileLB2 = null;
                DisposeHelper(m_meleeLB3);
                m_meleeLB3 = null;
                DisposeHelper(m_projectileLB3);
                m_projectileLB3 = null;
                DisposeHelper(m_wanderLB);
                m_wanderLB = null;
                DisposeHelper(m_cooldownLB);
                m_cooldownLB = null;
                DisposeHelper(m_switchMode1LB);
                m_switchMode1LB = null;
                DisposeHelper(m_switchMode2LB);
                m_switchMode2LB = null;
                DisposeHelper(m_switchMode3LB);
                m_switchMode3LB = null;
                DisposeHelper(m_spinAttack);
                m_spinAttack = null;
                DisposeHelper(m_stompAttack);
                m_stompAttack = null;
                DisposeHelper(m_stompAttack2);
                m_stompAttack2 = null;
                DisposeHelper(m_stompAttack3);
                m_stompAttack3 = null;
                DisposeHelper(m_homingBombAttack);
                m_homingBombAttack = null;
                DisposeHelper(m_nukeAttack);
                m_nukeAttack = null;
                DisposeHelper(m_artilleryAttack);
                m_artilleryAttack = null;
                DisposeHelper(m_artilleryStrikeLS);
                m_artilleryStrikeLS = null;
                DisposeHelper(m_fireArtilleryLogic);
                m_fireArtilleryLogic = null;
                DisposeHelper(m_skyCrackerLS);
                m_skyCrackerLS = null;
                DisposeHelper(m_skyCrackerAttack);
                m_skyCrackerAttack = null;
                DisposeHelper(m_bulletSpreadAttack);
                m_bulletSpreadAttack = null;
                DisposeHelper(m_bulletFocusAttack);
                m_bulletFocusAttack = null;
                DisposeHelper(m_bulletSuperSpreadTell);
                m_bulletSuperSpreadTell = null;
                DisposeHelper(m_bulletSuperSpreadAttack);
                m_bulletSuperSpreadAttack = null;
                DisposeHelper(m_bulletSuperSpreadAttack2);
                m_bulletSuperSpreadAttack2 = null;
                DisposeHelper(m_bulletSuperSpreadExit);
                m_bulletSuperSpreadExit = null;
                DisposeHelper(m_upgradeSelf);
                m_upgradeSelf = null;
                DisposeHelper(m_summonShield);
                m_summonShield = null;

                // Framesounds
                DisposeHelper(m_walkFrameSound1);
                m_walkFrameSound1 = null;
                DisposeHelper(m_enterShellFrameSound);
                m_enterShellFrameSound = null;
                DisposeHelper(m_summonPrepFrameSound);
                m_summonPrepFrameSound = null;
                DisposeHelper(m_summonBeepFrameSound);
                m_summonBeepFrameSound = null;

                // Each stored instance is stopped with IMMEDIATE, so no looping spin or fireball
                // sound outlives the boss.
                GameController.soundManager.StopEvent(m_spinEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_spinEvent = null;

                GameController.soundManager.StopEvent(m_fireballEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_fireballEvent = null;

                GameController.soundManager.StopEvent(m_artillerySFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_artillerySFX = null;

                GameController.soundManager.StopEvent(m_fireballSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_fireballSFX = null;

                m_artilleryTarget = null;

                base.Dispose();
            }
        }
    }
}
