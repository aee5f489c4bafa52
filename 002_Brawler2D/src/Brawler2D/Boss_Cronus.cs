/*
 * Runs a stationary ring boss. Players and other enemies are kept inside an inner ellipse, and the
 * boss casts spells built as logic sets. LoadContent builds the two ring sprites, the inner and
 * outer ellipses, the summon pools and the sun helper enemy. InitializeLogic bakes the field
 * values into timed spell sequences and groups them into weighted logic blocks. ChooseLogic
 * compares health against fixed fractions and calls ApplyPhase, which swaps the melee block's
 * contents and forces a phase spell through ExecuteLB. Spells schedule their later steps with
 * Tween.RunFunction under DO_NOT_STOP_ID, Update drives the continuous effects, and the death
 * logic set, RunDeathAnimation and Dispose tear everything down.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using InputSystem2;
using FMOD;
using System;
using System.Collections.Generic;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using SpriteSystem2;

namespace Brawler2D
{
    public class Boss_Cronus : Occlusion_EnemyObj, IGoldDropEnemyObj
    {
        /// <summary>
        /// Lower bound of the distance band passed to SpawnRPEnemies. With MAX_SUMMON_DISTANCE it
        /// forms the Vector2 (425, 600) that both summon pools use.
        /// </summary>
        private const float MIN_SUMMON_DISTANCE = 425f;
        /// <summary>
        /// Evaluates to 600, so summons land between 425 and 600 units from the boss.
        /// </summary>
        private const float MAX_SUMMON_DISTANCE = 1200f/2;
        /// <summary>
        /// ID stamped on every scheduled tween and delayed call in this class. RunDeathAnimation
        /// passes it to Tween.StopAllContaining, so these delayed spell steps are handled as one
        /// group when the boss dies.
        /// </summary>
        private const string DO_NOT_STOP_ID = "DoNotStop";

        float m_generalSpellTellDelay = 2f;
        /// <summary>
        /// A short timing reused in many roles: the trailing delay of several spell sets, the
        /// fade-in of reticles and screen flashes, the red colour change before a slam, and the
        /// crater's AnimationSpeed.
        /// </summary>
        float m_generalSpellExitDelay = 0.1f;

        float m_statusEffectDuration = 20f;

        /// <summary>
        /// Count handed to SpawnRPEnemies on each SummonMinions call.
        /// </summary>
        float m_summonAmount = 5;

        /// <summary>
        /// North to West take the implicit values 1 to 4. Random (0) is never stored:
        /// SetWindDirection and SetSunDirection replace it by casting a random int to this enum.
        /// </summary>
        public enum SpellDirection
        {
            Random = 0,
            North,
            East,
            South,
            West,
        }

        /// <summary>
        /// Handles returned by GenerateRPEnemies for the two pools. SpawnRPEnemies and the death
        /// sequence's KillAllRPEnemies need the same handle, together with m_summonLevelDifference,
        /// to address the matching generated group.
        /// </summary>
        private int m_summonListIndex;
        private int m_summonListIndex2;
        /// <summary>
        /// Percentage threshold for the secondary pool. SummonMinions rolls 1 to 100 and picks
        /// SUMMON_LIST2 only when the roll is at or below this value.
        /// </summary>
        private float m_summonList2Odds;

        /// <summary>
        /// Chosen by SetWindDirection. DisplayWindDirectionText, PushAllPlayers and WindEffect all
        /// read it, so it must be set before those steps run.
        /// </summary>
        private Boss_Cronus.SpellDirection m_currentWindDirection;
        /// <summary>
        /// Chosen by SetSunDirection. SummonSun, SummonSunAway and FireSunFlare all branch on it,
        /// so arrival, departure and flare paths stay on the same side.
        /// </summary>
        private Boss_Cronus.SpellDirection m_currentSunDirection;

        /// <summary>
        /// Copied into the base maxRPEnemySummonValue in InitializeData.
        /// </summary>
        private float m_maxEnemySummonValue = 15;

        /// <summary>
        /// Types whose sprite sheets LoadContent preloads and from which GenerateRPEnemies builds
        /// the regular summon group.
        /// </summary>
        private List<EnemyType> SUMMON_LIST = new List<EnemyType>() {
            EnemyType.Enemy_Hoplite_Basic,
            EnemyType.Enemy_Hoplite_Advanced,
            EnemyType.Enemy_Sparker_Basic,
            EnemyType.Enemy_Sparker_Advanced,
            EnemyType.Enemy_Grenadier_Basic,
            EnemyType.Enemy_Grenadier_Advanced,
            EnemyType.Enemy_GiantBrute_Basic,
            EnemyType.Enemy_GiantBrute_Advanced,
            EnemyType.Enemy_Spinner_Basic,
            EnemyType.Enemy_Spinner_Advanced,
            EnemyType.Enemy_Sniper_Basic,
            EnemyType.Enemy_Sniper_Advanced,
            EnemyType.Enemy_Lycaon_Basic,
            EnemyType.Enemy_Lycaon_Advanced,
            EnemyType.Enemy_Hexxer_Basic,
            EnemyType.Enemy_Hexxer_Advanced,
            EnemyType.Enemy_Minitaur_Basic,
            EnemyType.Enemy_Minitaur_Advanced,
            EnemyType.Enemy_ShieldKnight_Basic,
            EnemyType.Enemy_ShieldKnight_Advanced,
            EnemyType.Enemy_Artillerist_Basic,
            EnemyType.Enemy_Artillerist_Advanced,
        };

        /// <summary>
        /// Secondary pool. It goes through the same preload, generate, spawn and kill steps as
        /// SUMMON_LIST but keeps its own handle.
        /// </summary>
        private List<EnemyType> SUMMON_LIST2 = new List<EnemyType>() {
            EnemyType.Enemy_Leech_Expert,
        };

        /// <summary>
        /// Level offset that must stay identical across GenerateRPEnemies, SpawnRPEnemies and
        /// KillAllRPEnemies for the same group.
        /// </summary>
        private int m_summonLevelDifference = 5;

        /// <summary>
        /// Seconds each arena message stays up. The explosion countdown waits this minus 0.5 before
        /// showing its first digit.
        /// </summary>
        float m_textDisplayDuration = 2f;
        /// <summary>
        /// Length of the Invincible status applied at the start of every phase in ApplyPhase.
        /// </summary>
        float m_invulnShieldDuration = 12f;

        /// <summary>
        /// Index of the next threshold in m_healthLBMod. ApplyPhase(x) sets it to x + 1, so after
        /// phase 3 it equals the array length (4) and ChooseLogic stops checking thresholds.
        /// </summary>
        private int m_healthModIndex;
        /// <summary>
        /// Fractions of MaxHealth that trigger phases 0 to 3 in order. With MaxHealth 2000 they
        /// trigger below 1600, 1200, 800 and 400.
        /// </summary>
        private float[] m_healthLBMod = new float[] { 0.8f, 0.6f, 0.4f, 0.2f };
        /// <summary>
        /// Public read/write access to the gold-drop health fractions stored in
        /// m_goldDropHealthValues.
        /// </summary>
        public float[] goldDropHealthValues
        {
            get { return m_goldDropHealthValues; }
            set { m_goldDropHealthValues = value; }
        }

        /// <summary>
        /// Defaults to the same four fractions as m_healthLBMod.
        /// </summary>
        private float[] m_goldDropHealthValues = new float[] { 0.8f, 0.6f, 0.4f, 0.2f };

        public float goldDropSummonValue
        {
            get { return m_goldDropSummonValue; }
            set { m_goldDropSummonValue = value; }
        }

        private float m_goldDropSummonValue = 10;

        // Attack patterns
        protected int m_ringWidth = 1000;
        /// <summary>
        /// Subtracted from both inner-ring radii to build the ellipse a sniper's grapnel must stay
        /// inside. Left at the int default of 0, that ellipse matches the inner ring.
        /// </summary>
        protected int m_sniperGrapnelRingShrink;
        /// <summary>
        /// Passed as the duration to both StartWindEffect and PushAllPlayers. Update counts it down
        /// while pushing players.
        /// </summary>
        float m_windPushDuration = 1.5f;
        /// <summary>
        /// Push speed in units per second, because Update multiplies it by elapsedSeconds. For 1.5
        /// s at 275 a player drifts about 412 units.
        /// </summary>
        float m_windPushStrengthX = 275f;
        float m_windPushStrengthY = 275f;

        /// <summary>
        /// Duration of the rise tween in the fast ground slam. The slow variant uses
        /// m_groundAttackSlowTellDelay instead.
        /// </summary>
        float m_groundAttackTellDelay = 1f;
        float m_groundAttackSlowTellDelay = 2f;
        /// <summary>
        /// Scale passed to CreateCrater by both ground slams. CreateCrater flattens Y by 2.65, so
        /// 6.25 becomes (6.25, about 2.36).
        /// </summary>
        float m_attackCraterScale = 6.25f;
        float m_attackCraterEllipseMod = 1f;

        /// <summary>
        /// Trailing delays after StartExplosion in the normal and slow explosion sets.
        /// </summary>
        float m_explosionAttackExitDelay = 0.25f;
        float m_explosionAttackExitDelaySlow = 0.5f;
        /// <summary>
        /// Time from reticle to crater, passed as the duration to StartExplosion. The slow set
        /// passes the Slow value.
        /// </summary>
        float m_explosionAttackWarningDelay = 4f;
        float m_explosionAttackWarningDelaySlow = 4f;
        /// <summary>
        /// Vertical offset CreateExplosion adds to its target position.
        /// </summary>
        float m_explosionYOffset = 80f;
        /// <summary>
        /// World width the explosion reticle is scaled to. Its height becomes 990 / 2.65, about
        /// 374, matching the arena's flattened ellipses.
        /// </summary>
        int m_explosionWidth = 990;
        float m_explosionCraterScale = 4f;
        /// <summary>
        /// Number of craters StartExplosion schedules per reticle. At 1, a single crater lands at
        /// the end of the warning and no extra timer is shown.
        /// </summary>
        int m_explosionAttackLoops = 1;
        /// <summary>
        /// Gap between repeated craters when m_explosionAttackLoops is above 1.
        /// </summary>
        float m_explosionAttackLoopDelay = 5f;

        float m_lightningStrikeExitDelay = 0.1f;
        /// <summary>
        /// Min and max of the random offset added on each axis around the target's shadow, so a
        /// strike lands up to 350 units away in X and in Y.
        /// </summary>
        Vector2 m_lightningRandDistance = new Vector2(-350, 350);
        float m_lightningStrikeWarningDelay = 1.5f;
        /// <summary>
        /// Outer loop count. With 5 strikes per loop, the lightning set schedules 40
        /// StartLightningStrike calls.
        /// </summary>
        int m_lightningStrikesLoop = 8;
        /// <summary>
        /// Min and max of the random gap before each strike. The value is drawn once, while
        /// InitializeLogic builds the set, so every run of the set repeats the same gaps.
        /// </summary>
        Vector2 m_lightningStrikesDelay = new Vector2(.025f, 0.04f);
        float m_lightningStrikeDelayPerLoop = 0.15f;
        int m_lightningStrikesPerLoop = 5;
        float m_lightningStrikeExplosionScale = 3f;
        /// <summary>
        /// Y offset applied to both the damaging projectile and the bolt sprite in
        /// CreateLightningStrike.
        /// </summary>
        float m_lightningStrikeYOffset = -60f;

        /// <summary>
        /// Settings for the lightning storm set: one loop of 35 strikes with zero gaps, spread over
        /// a wider 550-unit radius.
        /// </summary>
        float m_lightningStormeExitDelay = 1.1f;
        Vector2 m_lightningStormRandDistance = new Vector2(-550, 550);
        float m_lightningStormWarningDelay = 1.5f;
        int m_lightningStormLoop = 1;
        Vector2 m_lightningStormDelay = new Vector2(0, 0);
        float m_lightningStormDelayPerLoop = 0.1f;
        int m_lightningStormStrikesPerLoop = 35;
        float m_lightningStormExplosionScale = 3f;
        float m_lightningStormYOffset = -60f;

        /// <summary>
        /// Duration passed to SilenceAllPlayers by the silence set.
        /// </summary>
        float m_silenceDuration = 20f;

        float m_slowDuration = 20f;

        float m_enemyEmpowerDuration = 20f;

        /// <summary>
        /// When true, CheckRingCollisions damages players whose body hitbox crosses the inner
        /// ring's edge. The constructor sets it false.
        /// </summary>
        public bool ringHitsPlayer
        {
            get { return m_ringHitsPlayer; }
            set { m_ringHitsPlayer = value; }
        }
        float m_ringShrinkTellDelay = 2f;
        /// <summary>
        /// Fraction the rings shrink by. Shrink divides by 1 + 0.225, so an inner radius of 900
        /// tweens to about 734.7, and Grow multiplies it back to 900.
        /// </summary>
        float m_ringShrinkAmount = 0.225f;
        /// <summary>
        /// Used as a tween length in seconds for both Shrink and Grow. The shrink set also waits
        /// this plus one second.
        /// </summary>
        float m_ringShrinkSpeed = 4f;
        /// <summary>
        /// How long the ring stays small. Grow is scheduled 30 + 4 = 34 s after Shrink starts.
        /// </summary>
        float m_ringShrinkDuration = 30f;
        float m_ringShrinkExitDelay = 0.1f;

        /// <summary>
        /// Travel time of the sun in and out. The sun-cast sound parameter ramps over the same
        /// span.
        /// </summary>
        float m_sunMovementDuration = 11f;
        /// <summary>
        /// Hold time before SummonSunAway's scheduled call. At 9999 s the sun normally leaves only
        /// through KillSun.
        /// </summary>
        float m_sunStayDuration = 9999f;
        /// <summary>
        /// Both the extra wait before flares start and the interval between flares: StartSunFlares
        /// runs at 11 + 2.75 = 13.75 s and fires one flare every 2.75 s.
        /// </summary>
        float m_sunFireballTimer = 2.75f;
        float m_sunProjectileAnimationSpeed = .1f;
        float m_sunProjectileScale = 2f;
        
        /// <summary>
        /// Travel distance for a sun flare. North and South flares use half of it.
        /// </summary>
        float m_sunProjectileMoveAmount = 2500f;
        /// <summary>
        /// Used as the BezierTo duration in seconds: 24 s for East and West flares, 12 s for North
        /// and South, since those halve it.
        /// </summary>
        float m_sunProjectileSpeed = 24f;
        /// <summary>
        /// How far from the boss, toward the sun's side, a flare spawns.
        /// </summary>
        float m_sunProjectileOffset = 200f;

        float m_crossAttackProjectileScale = 2f;
        /// <summary>
        /// Projectile speed for each cross-fire bullet, applied to both axes of
        /// ProjectileData.Speed.
        /// </summary>
        float m_crossAttackProjectilesSpeed = 325f;
        /// <summary>
        /// Seconds between successive bullet pairs, so 1500 pairs are spread over 412.5 s.
        /// </summary>
        float m_crossAttackProjectilesFireRate = .275f;
        /// <summary>
        /// Number of bullet pairs scheduled. It is a float only because the scheduling loop
        /// compares it with an int counter.
        /// </summary>
        float m_crossAttackProjectilesFired = 1500f;
        /// <summary>
        /// Degrees added per pair. Pair 0 fires at 25 and 205, pair 1 at 18 and 198, so two
        /// opposite streams sweep together.
        /// </summary>
        float m_crossAttackProjectilesRotation = -7f;

        // Magnitudes for attacks
        // Medium
        float m_mediumDreamGlobalCD = 30f;
        /// <summary>
        /// Cooldown values kept with the other dream cooldowns. The silence and ring-shrink sets
        /// register m_mediumDreamGlobalCD as theirs.
        /// </summary>
        float m_mediumDreamSkillCD = 55f;

        // Large
        float m_largeDreamGlobalCD = 80f;
        /// <summary>
        /// Large-dream cooldown values, kept alongside the summon, slow, sun and cross-attack
        /// cooldowns below.
        /// </summary>
        float m_largeDreamSkillCD = 80f;

        /// <summary>
        /// Replaced in InitializeData by ApplySummonCDMod applied to its current value.
        /// </summary>
        float m_summonMoveCD = 70f;
        float m_slowMoveCD = 30f;
        /// <summary>
        /// Cooldown registered for the sun and cross-fire sets. At 99999 s it keeps those sets on
        /// cooldown for the rest of any normal fight.
        /// </summary>
        float m_sunMoveCD = 99999f;
        float m_crossAttackMoveCD = 99999f;

        // Rings
        private BrawlerContainerObj m_upperRing = null;
        /// <summary>
        /// Upper and lower halves of the ring sprite. UpdateRing layers the upper half behind
        /// everything (0.001) and the lower half in front (0.999), so the boss appears to sit
        /// inside the ring.
        /// </summary>
        private BrawlerContainerObj m_lowerRing = null;
        /// <summary>
        /// The outer ellipse only follows the boss. The inner ellipse is the play area that
        /// CheckRingCollisions enforces and Shrink/Grow resize.
        /// </summary>
        private CDGEllipse m_outerRingEllipse;
        private CDGEllipse m_innerRingEllipse;
        /// <summary>
        /// Exposes the inner ellipse radii as properties so Shrink and Grow can tween them by name
        /// together with the ring sprites' scale.
        /// </summary>
        public float innerRingRadiusX
        {
            get
            {
                return m_innerRingEllipse.radiusX;
            }
            set
            {
                m_innerRingEllipse.radiusX = value;
            }
        }
        public float innerRingRadiusY
        {
            get
            {
                return m_innerRingEllipse.radiusY;
            }
            set
            {
                m_innerRingEllipse.radiusY = value;
            }
        }

        /// <summary>
        /// Pass-throughs to the base collision ellipse radii, for code that sets them by property
        /// name.
        /// </summary>
        public float collisionRadiusX
        {
            get
            {
                return m_collisionEllipse.radiusX;
            }
            set
            {
                m_collisionEllipse.radiusX = value;
            }
        }
        public float collisionRadiusY
        {
            get
            {
                return m_collisionEllipse.radiusY;
            }
            set
            {
                m_collisionEllipse.radiusY = value;
            }
        }
        /// <summary>
        /// Accumulated time feeding the sine sway. m_ySway is sin(3t) * 5, so the boss bobs ±5
        /// units about every 2.1 s. The sway is applied only while Draw runs.
        /// </summary>
        private float m_totalElapsedTime;
        private float m_ySway;

        /// <summary>
        /// Read-only access to the ring halves, for drawing or tweening outside this class.
        /// </summary>
        public BrawlerContainerObj upperRing
        {
            get
            {
                return m_upperRing;
            }
        }

        public BrawlerContainerObj lowerRing
        {
            get
            {
                return m_lowerRing;
            }
        }

        /// <summary>
        /// When set, Draw also draws the rings directly, upper before and lower after the boss
        /// body, in addition to the draw-list entries UpdateRing adds.
        /// </summary>
        public bool forceDrawRings { get; set; }

        /// <summary>
        /// The sun visual, a separate Enemy_Sun_Basic. It is added to physics and parked at
        /// (100000, 100000) in OnSpawn, and SummonSun moves it into view.
        /// </summary>
        private Enemy_Sun_Basic m_sunContainer;

        // Preparing
        protected LogicBlock m_meleeLB;
        /// <summary>
        /// Blocks chosen by distance range. Only the melee block holds real attacks. Its contents
        /// are swapped by ApplyPhase through SetMeleeRangeLogicNoDispose.
        /// </summary>
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;
        protected LogicBlock m_cooldownLB;
        protected LogicBlock m_melee2LB;
        protected LogicBlock m_melee3LB;
        protected LogicBlock m_melee4LB;
        /// <summary>
        /// Each switch-mode block holds one spell set that ApplyPhase executes once on entering a
        /// phase.
        /// </summary>
        protected LogicBlock m_switchMode1LB;
        protected LogicBlock m_switchMode2LB;
        protected LogicBlock m_switchMode3LB;
        protected LogicBlock m_switchMode4LB;
        protected LogicBlock m_switchMode5LB;

        /// <summary>
        /// Spell sequences built once in InitializeLogic. Most end with AddLSCooldownAction and
        /// CallCooldownAction, so the set goes on cooldown and control returns to the cooldown
        /// block.
        /// </summary>
        protected LogicSet m_summonEnemiesLS;
        protected LogicSet m_windPushLS;
        protected LogicSet m_groundAttackLS;
        protected LogicSet m_groundAttackSlowLS;
        protected LogicSet m_explosionAttackLS;
        protected LogicSet m_explosionAttackSlowLS;
        protected LogicSet m_lightningStrikeLS;
        protected LogicSet m_lightningStormLS;
        protected LogicSet m_slowEffectLS;
        protected LogicSet m_empowerEnemiesLS;
        protected LogicSet m_ringShrinkLS;
        protected LogicSet m_silenceEffectLS;
        protected LogicSet m_sunAttackLS;
        protected LogicSet m_crossFireAttackLS;
        protected LogicSet m_summonBossLS;

        /// <summary>
        /// The last set run with the medium tag and the last with the large tag. ExecuteLB rerolls
        /// until the new set differs from both, so neither repeats back to back.
        /// </summary>
        private LogicSet m_lastMediumLSExecuted;
        private LogicSet m_lastMassiveLSExecuted;

        /// <summary>
        /// Read when InitializeLogic builds the sets. Their values are baked into DelayActions and
        /// branch choices then, so changing them later does not alter the built sets.
        /// </summary>
        protected float m_groundAttackExitDelay;
        protected bool m_explodeTargetAll;
        protected float m_explosionAttackTellDelay;
        protected float m_explosionScale;

        protected float m_lightningStrikeTellDelay;

        protected float m_lightningStormTellDelay;

        protected float m_smallDreamGlobalCD;
        protected float m_smallDreamSkillCD;

        /// <summary>
        /// Last lightning mark and hit sounds. Each new strike overwrites them, and Dispose stops
        /// whichever instances are still held.
        /// </summary>
        FMOD.Studio.EventInstance m_lightningRecticleMarkSFX;
        FMOD.Studio.EventInstance m_lightningStrikeSFX;

        /// <summary>
        /// Sun-cast sound plus the counter and direction flag that Update uses to ramp its
        /// "sun_on_screen" parameter up on arrival and down on departure.
        /// </summary>
        FMOD.Studio.EventInstance m_sunCastSFX;
        float m_sunCastCounter = 0;
        bool m_sunGoingAway;

        /// <summary>
        /// Parallel lists: FireSunFlare adds a flare and its sound together, and KillSunFlare
        /// removes both, so index i in one matches index i in the other.
        /// </summary>
        List<FMOD.Studio.EventInstance> m_sunFlareSFXList = new List<FMOD.Studio.EventInstance>();
        private List<ProjectileObj> m_sunFlareList = new List<ProjectileObj>();

        /// <summary>
        /// The last crater and fireball sounds, kept only so Dispose can stop them.
        /// </summary>
        FMOD.Studio.EventInstance m_craterSFX;
        FMOD.Studio.EventInstance m_fireballSFX;

        /// <summary>
        /// Ring shrink/grow sound. Update drives its "size" parameter from m_shrinkCounter and
        /// stops the sound once the counter runs out.
        /// </summary>
        FMOD.Studio.EventInstance m_shrinkSFX;
        float m_shrinkCounter = 0;
        float m_shrinkStartingValue = 0;

        bool m_ringHitsPlayer = false;
        /// <summary>
        /// Set by StartSunFlares and cleared by StopSunFlares and Knockdown. Update fires a flare
        /// whenever m_sunFlareCounter drops to zero or below while this is set.
        /// </summary>
        bool m_fireSunFlares = false;
        float m_sunFlareCounter = 0;
        float m_sunFlareDuration = 0;

        /// <summary>
        /// True from SummonSun until SummonSunAway. FireBullet skips firing while it is set.
        /// </summary>
        bool m_sunIsHere = false;
        /// <summary>
        /// Once DropRing sets this, UpdateRing stops snapping the rings to the boss, so the drop
        /// tween can move them.
        /// </summary>
        bool m_droppingRing = false;

        /// <summary>
        /// Set when PerformGoldDropCheck reports a phase change. While it is set,
        /// GetTotalDamageDealt cuts incoming damage to 25%. ApplyPhase clears it, and so does
        /// ChooseLogic if it is still set once m_cooldownDebugCounter is positive.
        /// </summary>
        protected bool m_changingStates = false;

        public Boss_Cronus(GameController game)
            : base(game, "Enemy_Cronus_Character")
        {
            // Sets boss presentation flags: no floating health bar, no spawn animation, fixed
            // facing and no dodging through. The switch-mode blocks are created here so
            // InitializeLogic can fill them.
            this.Name = "Cronus";

            m_objType = (int)EnemyType.Boss_Cronus;
            showHealthBar = false;
            spawnAnimType = EnemySpawnAnimType.None;
            LockFlip = true;
            displayArrowIndicator = false;
            ringHitsPlayer = false;
            canDodgeThrough = false;
            isBoss = true;

            m_switchMode1LB = new LogicBlock(m_rng);
            m_switchMode2LB = new LogicBlock(m_rng);
            m_switchMode3LB = new LogicBlock(m_rng);
            m_switchMode4LB = new LogicBlock(m_rng);
            m_switchMode5LB = new LogicBlock(m_rng);

            m_hitEvent = "event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_hit";
            m_killEvent = "event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_killed";
        }

        /// <summary>
        /// Iterator loader. Each yield hands control back, so sprite sheets, the sun and the base
        /// content load across frames. The rings must exist before m_innerRingEllipse is derived,
        /// and the summon pools are generated only after their sheets load.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            // Init rings
            m_outerRingEllipse = new CDGEllipse(0, 0, m_ringWidth, m_ringWidth / 2.65f);

            // Larger rings for this boss
            m_upperRing = new BrawlerContainerObj("Cronus_RingUpper_Container");
            // The rings are locked to their layer and force-drawn. The outer ellipse is 1000 wide
            // with a Y radius of 1000 / 2.65 (about 377), and the upper ring is scaled so its
            // sprite spans the ellipse's full 2000-unit width.
            m_upperRing.lockLayer = true;
            m_upperRing.forceDraw = true;
            m_upperRing.Scale = Vector2.One;
            // Scale is reset to One before SpriteBounds is read, then set so the width matches 2 ×
            // radiusX. The height ratio divides by twice the sprite height.
            m_upperRing.Scale = new Vector2(m_outerRingEllipse.radiusX * 2f / m_upperRing.SpriteBounds.Width, m_outerRingEllipse.radiusY * 2f / (m_upperRing.SpriteBounds.Height*2));

            m_lowerRing = new BrawlerContainerObj("Cronus_RingLower_Container");
            // The lower ring copies the upper ring's final scale, so both halves line up and
            // Shrink/Grow can tween them by the same factor.
            m_lowerRing.Scale = m_upperRing.Scale;
            m_lowerRing.lockLayer = true;
            m_lowerRing.forceDraw = true;

            // Ring thickness is 25 sprite pixels at the ring's X scale. At ScaleX 2 the inner
            // ellipse becomes 1000 - 50 = 950 wide, with a Y radius of 950 / 2.65, about 358.
            float innerRingWidth = 25 * m_upperRing.ScaleX;
            m_innerRingEllipse = new CDGEllipse(0, 0, m_outerRingEllipse.radiusX - innerRingWidth, (m_outerRingEllipse.radiusX - innerRingWidth) / 2.65f);

            // Each loaded item yields once, so long loads do not block a frame.
            foreach (object o in Game.EnemyManager.LoadEnemiesSpriteSheetsIfNeeded(SUMMON_LIST, SUMMON_LIST2))
            {
                yield return null;
            }
            // The returned handles are stored for SummonMinions and the death sequence.
            m_summonListIndex = Game.EnemyManager.GenerateRPEnemies(SUMMON_LIST, m_summonLevelDifference);
            m_summonListIndex2 = Game.EnemyManager.GenerateRPEnemies(SUMMON_LIST2, m_summonLevelDifference);

            foreach (object o in Game.EnemyManager.LoadEnemySpriteSheetIfNeeded(EnemyType.Enemy_Sun_Basic))
            {
                yield return null;
            }
            // The sun helper gets its own content load and Initialize. Layer 1 with lockLayer
            // keeps it at a fixed draw depth while it moves.
            m_sunContainer = new Enemy_Sun_Basic(Game);
            foreach (object sunAsset in m_sunContainer.LoadContent())
            {
                yield return null;
            }

            m_sunContainer.Initialize();
            m_sunContainer.Layer = 1f;
            m_sunContainer.lockLayer = true;
            m_sunContainer.DisableHitboxRotation = true;
            
            // Base content loads last, after the boss-specific assets.
            foreach (object o in base.LoadContent())
            {
                yield return null;
            }
        }

        /// <summary>
        /// Configures a stationary boss. Speed is 0, the shadow and collision ellipse are as wide
        /// as the sprite, and knockdown is forced, with the base knockdown distance mod negated so
        /// its sign flips.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();
            shadowWidth = this.SpriteBounds.Width;
            collisionEllipseWidth = shadowWidth;
            
            shadowYOffset = 0f;
            Speed = 0f;
            // Applies the summon cooldown mod to the field's current value. Each further call
            // compounds it.
            m_summonMoveCD = ApplySummonCDMod(m_summonMoveCD);
            maxRPEnemySummonValue = m_maxEnemySummonValue;

            // Negates the value in place, so a second InitializeData call would flip it back.
            knockdownDistanceMod = -knockdownDistanceMod;
            forceKnockdown = true;

            // The boss cannot be stopped or dizzied by status effects.
            immuneToStopAndDizzy = true;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            // Summon enemies
            m_summonEnemiesLS = new LogicSet(GetType().ToString() + ":m_summonEnemiesLS");
            // Summons one group via SummonMinions. This set has no cooldown step.
            LogicSet.Begin(m_summonEnemiesLS);
            LogicSet.Add(new RunFunctionAction(this, "SummonMinions"));
            LogicSet.End();

            // Wind push
            m_windPushLS = new LogicSet(GetType().ToString() + ":m_windPushLS");
            // Wind timeline: pick a direction, show its text, wait 1 s, start the leaves, wait 1 s
            // more, then push for m_windPushDuration while Update applies the push.
            LogicSet.Begin(m_windPushLS);
            LogicSet.Add(new RunFunctionAction(this, "SetWindDirection", Boss_Cronus.SpellDirection.Random));
            LogicSet.Add(new RunFunctionAction(this, "DisplayWindDirectionText", m_textDisplayDuration));
            LogicSet.Add(new DelayAction(1));
            LogicSet.Add(new RunFunctionAction(this, "StartWindEffect", m_windPushDuration));
            LogicSet.Add(new DelayAction(1));
            LogicSet.Add(new RunFunctionAction(this, "PushAllPlayers", m_windPushDuration));
            LogicSet.Add(new DelayAction(m_generalSpellExitDelay));
            // m_smallDreamSkillCD is read now, so its value at build time is the cooldown this set
            // registers.
            LogicSet.Add(new AddLSCooldownAction(this, m_smallDreamSkillCD, m_windPushLS));
            m_windPushLS.Tag = "Tag_CD_windPush";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            m_groundAttackLS = new LogicSet(GetType().ToString() + ":m_groundAttackLS");
            // Ground slam: the boss rises 100 units over the tell delay, turns red, drops back
            // over 0.1 s, then CreateCrater fires at its shadow. The Vector2.Zero position tells
            // CreateCrater to use the shadow, and true selects the heavy slam sound.
            LogicSet.Begin(m_groundAttackLS);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_rise", this));
            LogicSet.Add(new TweenPropertyAction(this, m_groundAttackTellDelay, Ease.Quad.EaseInOut, false,
                "jumpAnchorOffsetY", 100));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, m_generalSpellExitDelay));
            LogicSet.Add(new TweenPropertyAction(this, m_generalSpellExitDelay, Ease.Quad.EaseIn, false,
                "jumpAnchorOffsetY", -100));
            LogicSet.Add(new RunFunctionAction(this, "CreateCrater", m_attackCraterScale, Vector2.Zero, true));
            LogicSet.Add(new DelayAction(m_groundAttackExitDelay));
            LogicSet.Add(new AddLSCooldownAction(this, m_smallDreamSkillCD, m_groundAttackLS));
            m_groundAttackLS.Tag = "Tag_CD_groundAttack";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            m_groundAttackSlowLS = new LogicSet(GetType().ToString() + ":m_groundAttackSlowLS");
            // Same slam with a 2 s rise. Its cooldown step registers m_groundAttackLS, while its
            // own tag is the same ground-attack tag.
            LogicSet.Begin(m_groundAttackSlowLS);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_rise", this));
            LogicSet.Add(new TweenPropertyAction(this, m_groundAttackSlowTellDelay, Ease.Quad.EaseInOut, false,
                "jumpAnchorOffsetY", 100));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, m_generalSpellExitDelay));
            LogicSet.Add(new TweenPropertyAction(this, m_generalSpellExitDelay, Ease.Quad.EaseIn, false,
                "jumpAnchorOffsetY", -100));
            LogicSet.Add(new RunFunctionAction(this, "CreateCrater", m_attackCraterScale, Vector2.Zero, true));
            LogicSet.Add(new DelayAction(m_groundAttackExitDelay));
            LogicSet.Add(new AddLSCooldownAction(this, m_smallDreamSkillCD, m_groundAttackLS));
            m_groundAttackSlowLS.Tag = "Tag_CD_groundAttack";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Explosions
            m_explosionAttackLS = new LogicSet(GetType().ToString() + ":m_explosionAttackLS");
            // Explosion set. The 3-2-1 countdown text is added only if m_explodeTargetAll is true
            // when this method runs. Otherwise the set goes straight to the tell delay and
            // StartExplosion.
            LogicSet.Begin(m_explosionAttackLS);
            if (m_explodeTargetAll)
            {
                LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", "LOC_ID_MISC_DREAM_EXPLOSION", m_textDisplayDuration));
                // Shows the warning text, then three digits one second apart. The digit "1" stays
                // up for only 1 s.
                LogicSet.Add(new DelayAction(m_textDisplayDuration - .5f));
                LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", "LOC_ID_MISC_DREAM_3", m_textDisplayDuration));
                LogicSet.Add(new DelayAction(1));
                LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", "LOC_ID_MISC_DREAM_2", m_textDisplayDuration));
                LogicSet.Add(new DelayAction(1));
                LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", "LOC_ID_MISC_DREAM_1", 1));
                LogicSet.Add(new DelayAction(1));
            }
            LogicSet.Add(new DelayAction(m_explosionAttackTellDelay));
            LogicSet.Add(new RunFunctionAction(this, "StartExplosion", m_explosionAttackWarningDelay));
            LogicSet.Add(new DelayAction(m_explosionAttackExitDelay));
            LogicSet.Add(new AddLSCooldownAction(this, m_smallDreamSkillCD, m_explosionAttackLS));
            m_explosionAttackLS.Tag = "Tag_CD_explosionAttack";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            m_explosionAttackSlowLS = new LogicSet(GetType().ToString() + ":m_explosionAttackSlowLS");
            // Slow variant: same structure, but passes the slow warning delay to StartExplosion
            // and waits the longer slow exit delay.
            LogicSet.Begin(m_explosionAttackSlowLS);
            if (m_explodeTargetAll)
            {
                LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", "LOC_ID_MISC_DREAM_EXPLOSION", m_textDisplayDuration));
                LogicSet.Add(new DelayAction(m_textDisplayDuration - .5f));
                LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", "LOC_ID_MISC_DREAM_3", m_textDisplayDuration));
                LogicSet.Add(new DelayAction(1));
                LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", "LOC_ID_MISC_DREAM_2", m_textDisplayDuration));
                LogicSet.Add(new DelayAction(1));
                LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", "LOC_ID_MISC_DREAM_1", 1));
                LogicSet.Add(new DelayAction(1));
            }
            LogicSet.Add(new DelayAction(m_explosionAttackTellDelay));
            LogicSet.Add(new RunFunctionAction(this, "StartExplosion", m_explosionAttackWarningDelaySlow));
            LogicSet.Add(new DelayAction(m_explosionAttackExitDelaySlow));
            LogicSet.Add(new AddLSCooldownAction(this, m_smallDreamSkillCD, m_explosionAttackSlowLS));
            m_explosionAttackSlowLS.Tag = "Tag_CD_explosionAttackSlow";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            m_lightningStrikeLS = new LogicSet(GetType().ToString() + ":m_lightningStrikeLS");
            // Plays the prep sound, waits the tell delay, then adds 40 randomly delayed
            // StartLightningStrike calls with a short pause after every 5.
            LogicSet.Begin(m_lightningStrikeLS);

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Planet/Lightning/sfx_boss_planet_lightning_prep", this));
                LogicSet.Add(new DelayAction(m_lightningStrikeTellDelay));
                for (int j = 0; j < m_lightningStrikesLoop; j++)
                {
                    for (int i = 0; i < m_lightningStrikesPerLoop; i++)
                    {
                        // The random gap is computed once here and frozen into this DelayAction.
                        LogicSet.Add(new DelayAction(m_rng.RandomFloat(m_lightningStrikesDelay.X, m_lightningStrikesDelay.Y)));
                        LogicSet.Add(new RunFunctionAction(this, "StartLightningStrike", m_lightningStrikeWarningDelay, m_lightningRandDistance));
                    }
                    LogicSet.Add(new DelayAction(m_lightningStrikeDelayPerLoop));
                }

            LogicSet.Add(new DelayAction(m_lightningStrikeExitDelay));
            LogicSet.Add(new AddLSCooldownAction(this, m_smallDreamSkillCD, m_lightningStrikeLS));
            m_lightningStrikeLS.Tag = "Tag_CD_lightningStrike";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            m_lightningStormLS = new LogicSet(GetType().ToString() + ":m_lightningStormLS");
            // Storm: 35 strikes added back to back with 0 s delays, over a 550-unit spread, then a
            // 1.1 s exit. This set registers no cooldown and calls no CallCooldownAction.
            LogicSet.Begin(m_lightningStormLS);

            LogicSet.Add(new DelayAction(m_lightningStrikeTellDelay));
            for (int j = 0; j < m_lightningStormLoop; j++)
            {
                for (int i = 0; i < m_lightningStormStrikesPerLoop; i++)
                {
                    LogicSet.Add(new DelayAction(m_rng.RandomFloat(m_lightningStormDelay.X, m_lightningStormDelay.Y)));
                    LogicSet.Add(new RunFunctionAction(this, "StartLightningStrike", m_lightningStormWarningDelay, m_lightningStormRandDistance));
                }
                LogicSet.Add(new DelayAction(m_lightningStormDelayPerLoop));
            }
            LogicSet.Add(new DelayAction(m_lightningStormeExitDelay));
            LogicSet.End();

            // Slow effect
            m_slowEffectLS = new LogicSet(GetType().ToString() + ":m_slowEffectLS");
            // Shows the slow message and flashes the screen. It is used as phase 0's switch spell.
            LogicSet.Begin(m_slowEffectLS);
            LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", "LOC_ID_MISC_DREAM_SLOW", m_textDisplayDuration));
            LogicSet.Add(new RunFunctionAction(this, "FlashScreen"));
            LogicSet.End();

            // Empower enemies
            m_empowerEnemiesLS = new LogicSet(GetType().ToString() + ":m_empowerEnemiesLS");
            // Shows a message and flashes the screen. It is used as phase 1's switch spell.
            LogicSet.Begin(m_empowerEnemiesLS);
            LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", "LOC_ID_MISC_DREAM_LIGHTNING", m_textDisplayDuration));
            LogicSet.Add(new RunFunctionAction(this, "FlashScreen"));
            LogicSet.End();

            m_silenceEffectLS = new LogicSet(GetType().ToString() + ":m_silenceEffectLS");
            // Silences every living player for m_silenceDuration. It carries the medium tag, so
            // ExecuteLB records it as the last medium set.
            LogicSet.Begin(m_silenceEffectLS);
            LogicSet.Add(new RunFunctionAction(this, "SilenceAllPlayers", m_silenceDuration));
            LogicSet.Add(new DelayAction(m_generalSpellExitDelay));
            LogicSet.Add(new AddLSCooldownAction(this, m_mediumDreamGlobalCD, m_silenceEffectLS));
            m_silenceEffectLS.Tag = "Tag_CD_mediumDream";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            m_ringShrinkLS = new LogicSet(GetType().ToString() + ":m_ringShrinkLS");
            // Starts Shrink, then waits the shrink tween time plus one second before the cooldown
            // step. The scheduled Grow runs on its own timer.
            LogicSet.Begin(m_ringShrinkLS);
            LogicSet.Add(new RunFunctionAction(this, "Shrink", m_ringShrinkAmount, m_ringShrinkSpeed));
            LogicSet.Add(new DelayAction(m_ringShrinkSpeed + 1));
            LogicSet.Add(new DelayAction(m_ringShrinkExitDelay));
            LogicSet.Add(new AddLSCooldownAction(this, m_mediumDreamGlobalCD, m_ringShrinkLS));
            m_ringShrinkLS.Tag = "Tag_CD_mediumDream";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            m_sunAttackLS = new LogicSet(GetType().ToString() + ":m_sunAttackLS");
            // Sun spell: flash, text and cast sound, a 2 s wait, then a direction is chosen and
            // SummonSun places the sun. The following 13 s wait covers the 11 s arrival plus 2 s.
            LogicSet.Begin(m_sunAttackLS);
            LogicSet.Add(new RunFunctionAction(this, "FlashScreen"));
            LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", "LOC_ID_MISC_DREAM_SUN", m_textDisplayDuration));
            LogicSet.Add(new RunFunctionAction(this, "PlaySunCastSFX"));
            LogicSet.Add(new DelayAction(2));
            LogicSet.Add(new RunFunctionAction(this, "SetSunDirection", Boss_Cronus.SpellDirection.Random));
            LogicSet.Add(new RunFunctionAction(this, "SummonSun"), SequenceType.Parallel);
            LogicSet.Add(new DelayAction(m_sunMovementDuration + 2));
            LogicSet.Add(new DelayAction(m_generalSpellExitDelay));
            LogicSet.Add(new AddLSCooldownAction(this, m_sunMoveCD, m_sunAttackLS));
            m_sunAttackLS.Tag = "Tag_CD_sunAttackk_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            m_crossFireAttackLS = new LogicSet(GetType().ToString() + ":m_crossFireAttackLS");
            // Cross-fire: flash and text, a 2 s wait, then ActivateCrossFireAttack schedules all
            // the bullet pairs at once.
            LogicSet.Begin(m_crossFireAttackLS);
            LogicSet.Add(new RunFunctionAction(this, "FlashScreen"));
            LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", "LOC_ID_MISC_DREAM_CROSS", m_textDisplayDuration));
            LogicSet.Add(new DelayAction(2));
            LogicSet.Add(new RunFunctionAction(this, "ActivateCrossFireAttack"));
            LogicSet.Add(new DelayAction(m_generalSpellExitDelay));
            LogicSet.Add(new AddLSCooldownAction(this, m_crossAttackMoveCD, m_crossFireAttackLS));
            m_crossFireAttackLS.Tag = "Tag_CD_crossFireAttack_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // The cooldown, wander and projectile blocks hold only idle at 100%, so the boss
            // attacks only through the melee block.
            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic);
            SetCooldownResponseLB(m_cooldownLB, 100);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic);
            SetWanderRangeLogic(m_wanderLB, 100);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic);
            SetProjectileRangeLogic(m_projectileLB, 100);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic);
            // Order matters for the weights: idle 0, slow slam 25, slow explosion 50 and lightning
            // strike 25 percent.
            m_meleeLB.AddLogicSet(m_groundAttackSlowLS);
            m_meleeLB.AddLogicSet(m_explosionAttackSlowLS);
            m_meleeLB.AddLogicSet(m_lightningStrikeLS);
            SetMeleeRangeLogic(m_meleeLB, 0, 25, 50, 25);

            // One set per block, so ExecuteLB(switchModeN, 100) always resolves to that set.
            m_switchMode1LB.AddLogicSet(m_slowEffectLS);
            m_switchMode2LB.AddLogicSet(m_empowerEnemiesLS);
            m_switchMode3LB.AddLogicSet(m_crossFireAttackLS);
            m_switchMode4LB.AddLogicSet(m_sunAttackLS);
            m_switchMode5LB.AddLogicSet(m_summonEnemiesLS);

            // Built now but filled with weights only when ApplyPhase passes them to
            // SetMeleeRangeLogicNoDispose. The order is idle, slam, explosion, then the lightning
            // strike in melee2 or the storm in melee3/4.
            m_melee2LB = new LogicBlock(m_rng);
            m_melee2LB.AddLogicSet(m_idleLogic);
            m_melee2LB.AddLogicSet(m_groundAttackLS);
            m_melee2LB.AddLogicSet(m_explosionAttackLS);
            m_melee2LB.AddLogicSet(m_lightningStrikeLS);

            m_melee3LB = new LogicBlock(m_rng);
            m_melee3LB.AddLogicSet(m_idleLogic);
            m_melee3LB.AddLogicSet(m_groundAttackLS);
            m_melee3LB.AddLogicSet(m_explosionAttackLS);
            m_melee3LB.AddLogicSet(m_lightningStormLS);

            m_melee4LB = new LogicBlock(m_rng);
            m_melee4LB.AddLogicSet(m_idleLogic);
            m_melee4LB.AddLogicSet(m_groundAttackLS);
            m_melee4LB.AddLogicSet(m_explosionAttackLS);
            m_melee4LB.AddLogicSet(m_lightningStormLS);

            // Builds the death sequence last, after the summon handles exist.
            InitializeDeathAnimationLogic();
        }

        /// <summary>
        /// All three overloads ignore their arguments. They start looping frames 1 to 20 only when
        /// nothing is playing, so any animation request keeps the same loop.
        /// </summary>
        public override void PlayAnimation(bool loopAnimation = false, bool reverseLoop = false)
        {
            if (!IsAnimating)
            {
                base.PlayAnimation(1, 20, true);
            }
        }

        public override void PlayAnimation(int startIndex, int endIndex, bool loopAnimation = false, bool reverseLoop = false)
        {
            if (!IsAnimating)
            {
                base.PlayAnimation(1, 20, true);
            }
        }

        public override void PlayAnimation(string startLabel, string endLabel, bool loopAnimation = false, bool reverseLoop = false)
        {
            if (!IsAnimating)
            {
                base.PlayAnimation(1, 20, true);
            }
        }

        /// <summary>
        /// Left empty, so animation requests to stop have no effect.
        /// </summary>
        public override void StopAnimation()
        {
        }

        /// <summary>
        /// Enters phase x. Cases 0 to 3 grant 12 s of invincibility, set attackCooldown to 1, fill
        /// the melee block with new weights and force one switch spell. Phase 1 weights the storm
        /// at 100%, and phase 3 also kills every other enemy. Other values of x only run the base
        /// and move the threshold index.
        /// </summary>
        public override void ApplyPhase(int x)
        {
            base.ApplyPhase(x);

            // Clearing the flag ends the 25% damage reduction that PerformGoldDropCheck turned on.
            m_changingStates = false;

            switch (x)
            {
                case 0:
                    ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);
                    attackCooldown = 1f;
                    SetMeleeRangeLogicNoDispose(m_melee2LB, 0, 25, 50, 25);
                    // ExecuteLB calls StopAllActions first, so whatever set was running is cut off
                    // by the phase spell.
                    ExecuteLB(m_switchMode1LB, 100);
                    break;
                case 1:
                    ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);
                    SetMeleeRangeLogicNoDispose(m_melee3LB, 0, 0, 0, 100);
                    ExecuteLB(m_switchMode2LB, 100);
                    attackCooldown = 1f;
                    break;
                case 2:
                    ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);
                    ExecuteLB(m_switchMode3LB, 100);
                    SetMeleeRangeLogicNoDispose(m_melee3LB, 0, 25, 50, 25);
                    attackCooldown = 1f;
                    break;
                case 3:
                    ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);
                    ExecuteLB(m_switchMode4LB, 100);
                    SetMeleeRangeLogicNoDispose(m_melee3LB, 0, 25, 50, 25);
                    attackCooldown = 1f;
                    KillAllEnemies();
                    break;
            }

            // Advances to the next threshold. x = 3 gives 4, the array length, so ChooseLogic
            // stops checking.
            m_healthModIndex = x + 1;
        }

        // I modify the melee range LB to account for other modes
        protected override void ChooseLogic(float elapsedSeconds)
        {

            // Only the lobby master chooses logic. Other clients run what the master sends.
            if (!BlitNet.Lobby.IsMaster)
                return;

            // While m_cooldownDebugCounter is positive, the base logic runs and no threshold is
            // checked. A pending phase flag is cleared together with that counter, so the next
            // call checks thresholds again.
            if (m_cooldownDebugCounter > 0 && m_changingStates)
            {
                m_changingStates = false;
                m_cooldownDebugCounter = 0;
            }
            
            if (m_cooldownDebugCounter > 0)
            {
                base.ChooseLogic(elapsedSeconds);
                return;
            }

            // Checks one threshold per call. With index 1 and MaxHealth 2000 the target is 1200,
            // so health 1150 calls ApplyPhase(1) and skips the base logic for that call. A health
            // drop past two thresholds is handled over two calls.
            if (m_healthModIndex < m_healthLBMod.Length)
            {
                float targetHealth = m_healthLBMod[m_healthModIndex] * MaxHealth;
                if (CurrentHealth < targetHealth)
                {
                    ApplyPhase(m_healthModIndex);
                    return;
                }
                else
                {
                    base.ChooseLogic(elapsedSeconds);
                    return;
                }
            }

            base.ChooseLogic(elapsedSeconds);
        }

        /// <summary>
        /// Death timeline of about 11.5 s: achievement, credits flag, sun sent away, minions of
        /// both pools killed, Dying state, music stopped, ring dropped, shake, explosions and gold,
        /// fade to white, resume call, flare cleanup, fade back, then the boss is removed.
        /// </summary>
        public void InitializeDeathAnimationLogic()
        {

            LogicSet deathAnimationLS = new LogicSet(this.GetType().ToString() + ":deathAnimationLS");

            LogicSet.Begin(deathAnimationLS);

            LogicSet.Add(new TriggerAchievementAction(AchievementType.BOSS_CRONUS));
            LogicSet.Add(new RunFunctionAction(this, "SetCredits"));
            LogicSet.Add(new RunFunctionAction(this, "KillSun"));
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllEnemies", false));
            // Both pools are killed with the same handle and level difference used to generate
            // them.
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", m_summonListIndex, m_summonLevelDifference));
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", m_summonListIndex2, m_summonLevelDifference));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Dying));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new RunFunctionAction(this, "StopMusic"));
            LogicSet.Add(new DelayAction(1));
            // The 2 s delay that follows matches the 2 s ring drop tween.
            LogicSet.Add(new RunFunctionAction(this, "DropRing"));
            LogicSet.Add(new DelayAction(2));
            LogicSet.Add(new RunFunctionAction(this, "ScreamShake", 5.5f, 2f));
            LogicSet.Add(new ChangePropertyAction(this, "runDeathExplosions", true));
            LogicSet.Add(new RunFunctionAction(this, "DropGold", true, 0, true));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Front End/BossFight/sfx_fe_boss_generic_explosion", this, false, false));
            LogicSet.Add(new DelayAction(4));
            LogicSet.Add(new RunFunctionAction(this, "FadeToWhite"));
            LogicSet.Add(new DelayAction(2));
            LogicSet.Add(new ChangePropertyAction(this, "runDeathExplosions", false));

            LogicSet.Add(new DelayAction(1.5f));
            // Execute Kill properly
            LogicSet.Add(new RunFunctionAction(this, "ExecuteExternalResumeCall"));
            // Kill sun flares here to avoid errors
            LogicSet.Add(new RunFunctionAction(this, "KillAllSunFlares", false, FMOD.Studio.STOP_MODE.ALLOWFADEOUT));
            // The remaining flares are killed before this delay, so none outlive the boss when
            // KillEnemy runs.
            LogicSet.Add(new DelayAction(1));

            LogicSet.Add(new RunFunctionAction(this, "FadeFromWhite"));
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillEnemy", this));
            

            LogicSet.End();
            
            // Replaces the death block with one that holds only this set.
            m_deathAnimationLB.Dispose(); // Get rid of any old logic that we ain't using anymore.
            m_deathAnimationLB = new LogicBlock(m_rng);
            m_deathAnimationLB.AddLogicSet(deathAnimationLS);
        }

        /// <summary>
        /// Raises a screen-manager flag for the credits dialogue.
        /// </summary>
        public void SetCredits()
        {
            Game.ScreenManager.playCreditsDialogue = true;
        }

        /// <summary>
        /// Flags the drop so UpdateRing stops repositioning the rings, then slides both halves 2000
        /// units down over 2 s.
        /// </summary>
        public void DropRing()
        {
            m_droppingRing = true;
            Tween.By(m_upperRing, 2f, Ease.Quad.EaseIn, "Y", 2000);
            Tween.By(m_lowerRing, 2f, Ease.Quad.EaseIn, "Y", 2000);
        }

        #region World Events
        /// <summary>
        /// Finishes every other enemy. Spawning ones are flagged to die on spawn. Active or dying
        /// real enemies that still have health have it zeroed, their actions stopped, are knocked
        /// down and get a hit-effect sprite layered just above them.
        /// </summary>
        private void KillAllEnemies()
        {
            ArenaScreen arenaScreen = this.Game.ScreenManager.arenaScreen;
            if (arenaScreen != null)
            {
                for (int i = 0; i < arenaScreen.currentAndGlobalEnemyArray_count; ++i)
                {
                    EnemyObj enemyObj = arenaScreen.currentAndGlobalEnemyArray[i];
                    if (enemyObj != this)
                    {
                        if (enemyObj.isSpawning)
                            enemyObj.killOnSpawn = true;
                        else if (enemyObj.Active || enemyObj.State == CharacterState.Dying)
                        {
                            if (!enemyObj.isNotEnemy && enemyObj.CurrentHealth > 0 && !enemyObj.IsKilled)
                            {
                                enemyObj.CurrentHealth = 0.0f;

                                enemyObj.StopAllActions();
                                enemyObj.Knockdown(null);

                                BrawlerSpriteObj layeredSprite = this.Game.SpriteManager.GetLayeredSprite("PlayerHitEffect_Sprite");
                                layeredSprite.Position = enemyObj.Position;
                                layeredSprite.Layer = enemyObj.Layer + 0.001f;
                                layeredSprite.lockLayer = true;
                                // About 1/30 s per frame, at double scale.
                                layeredSprite.AnimationSpeed = 0.033333335f;
                                layeredSprite.Scale = new Vector2(2f, 2f);
                                layeredSprite.PlayAnimation(false, false);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Force Execute for Critical Stuff
        /// <summary>
        /// Runs a block's chosen set. Only the master or a call inside a forced network scope may
        /// run it, and a running uninterruptible set blocks the switch.
        /// </summary>
        public override void ExecuteLB(LogicBlock logicBlock, params int[] percentParams)
        {
            // Only the master, or a forced call, may execute.
            if (!BlitNet.Lobby.IsMaster && !NetScope<Forced>.status)
                return;

            // Returns before StopAllActions, so an uninterruptible set keeps running untouched.
            if (m_currentLB != null && m_currentLB.ActiveLS != null && m_currentLB.ActiveLS.uninterruptible)
            {
                return;
            }

            StopAllActions();

            // Up to 100 tries to avoid repeating the last medium or massive set.
            int retries = 0;
            // Rerolls until the chosen set differs from the last medium and the last large set.
            // While both are still null, a null ActiveLS also meets the loop condition, so a block
            // that yields nothing is retried until the exception.
            do
            {
                m_currentLB = logicBlock;
                m_currentLB.CalculateActiveLS(m_lsCooldownTimerDict, percentParams);
                retries += 1;
                if (retries > 100)
                {
                    throw new Exception("Could not find a valid logic block to execute. Execution cooldown timers are messed up.");
                }
            }
            while (m_currentLB.ActiveLS == m_lastMediumLSExecuted || m_currentLB.ActiveLS == m_lastMassiveLSExecuted);

            // Records medium- and large-tagged sets, which are matched by exact Tag string, so the
            // next call can avoid repeating them.
            if (m_currentLB.ActiveLS.Tag == "Tag_CD_mediumDream")
            {
                m_lastMediumLSExecuted = m_currentLB.ActiveLS;
            }

            if (m_currentLB.ActiveLS.Tag == "Tag_CD_largeDream_UNBREAKABLE")
            {
                m_lastMassiveLSExecuted = m_currentLB.ActiveLS;
            }

            if (m_currentLB.ActiveLS == null)
                throw new Exception("Could not find a valid logic block to execute. Execution cooldown timers are messed up.");

            m_currentLB.ActiveLS.Execute();
        }
        #endregion

        /// <summary>
        /// Registers the sun with physics and parks it far off-screen before the base spawn logic
        /// runs. SummonSun later moves it to its start point.
        /// </summary>
        public override void OnSpawn()
        {
            Game.PhysicsManager.AddObj(m_sunContainer);
            m_sunContainer.Position = new Vector2(100000);
            base.OnSpawn();
        }

        #region Spells

        // Summon Enemies
        
        public void SummonMinions()
        {
            // Roll of 1 to 100 against m_summonList2Odds. At or below the odds the secondary pool
            // is used, otherwise the main pool. Both use the same count, range and summon
            // animation.
            int randValue = m_rng.RandomInt(1, 100);

            if (randValue > m_summonList2Odds)
            {
                Game.EnemyManager.SpawnRPEnemies(m_summonListIndex, this, m_summonAmount, m_summonLevelDifference, new Vector2(MIN_SUMMON_DISTANCE, MAX_SUMMON_DISTANCE),
                ShieldRotationType.None, 0f, EnemySpawnAnimType.Summon);
            }
            else
            {
                Game.EnemyManager.SpawnRPEnemies(m_summonListIndex2, this, m_summonAmount, m_summonLevelDifference, new Vector2(MIN_SUMMON_DISTANCE, MAX_SUMMON_DISTANCE),
                    ShieldRotationType.None, 0f, EnemySpawnAnimType.Summon);
            }
        }

        /// <summary>
        /// Thin wrapper so RunFunctionAction can show arena text by method name.
        /// </summary>
        public void DisplayArenaText(string text, float duration)
        {
            Game.ScreenManager.arenaScreen.DisplayMessageText(text, duration);
        }
        
        /// <summary>
        /// Replaces Random with a cast of RandomInt(1, 3), where 1 is North, 2 East and 3 South.
        /// Whether the upper bound can come out depends on m_rng.
        /// </summary>
        public void SetSunDirection(SpellDirection direction)
        {
            if (direction == SpellDirection.Random)
            {
                direction = (SpellDirection)m_rng.RandomInt(1, 3);
            }
            m_currentSunDirection = direction;
        }
        
        // Sun Attack
        public void SummonSun()
        {
            // Places the sun just outside the boss's surroundings on the chosen side and tweens it
            // 1400 units toward the boss over 11 s. For North it starts at Y - 1500 - height and
            // ends at Y - 100 - height, 1200 units to the right. It also schedules the flares and
            // the departure.
            m_sunIsHere = true;
            m_sunContainer.Flip = SpriteEffects.None;
            switch (m_currentSunDirection)
            {
                case SpellDirection.North:
                    {
                        m_sunContainer.Rotation = 90;
                        m_sunContainer.Position = new Vector2(this.X + 1200f, this.Y - 1500f - m_sunContainer.Bounds.Height);
                        Tween.By(m_sunContainer, m_sunMovementDuration, Ease.Quad.EaseOut, "Y", 1400);
                    }
                    break;
                case SpellDirection.East:
                    {
                        m_sunContainer.Rotation = 0;
                        // East and West move horizontally, so rotation is 0. East is mirrored so
                        // the sun faces the boss.
                        m_sunContainer.Flip = SpriteEffects.FlipHorizontally;
                        m_sunContainer.Position = new Vector2(this.X + 1500f + m_sunContainer.Bounds.Width, this.Y - 1000f);
                        Tween.By(m_sunContainer, m_sunMovementDuration, Ease.Quad.EaseOut, "X", -1400);
                    }
                    break;
                case SpellDirection.South:
                    {
                        m_sunContainer.Rotation = -90;
                        m_sunContainer.Position = new Vector2(this.X - 1200f, this.Y + 1500f + m_sunContainer.Bounds.Height);
                        Tween.By(m_sunContainer, m_sunMovementDuration, Ease.Quad.EaseOut, "Y", -1400);
                    }
                    break;
                case SpellDirection.West:
                    {
                        m_sunContainer.Rotation = 0;
                        m_sunContainer.Position = new Vector2(this.X - 1500f - m_sunContainer.Bounds.Width, this.Y - 1000f);
                        Tween.By(m_sunContainer, m_sunMovementDuration, Ease.Quad.EaseOut, "X", 1400);
                    }
                    break;
            }

            // Flares start at 11 + 2.75 s, once the sun has arrived. The departure waits 9999 + 11
            // s.
            Tween.RunFunction(m_sunMovementDuration + m_sunFireballTimer, this, "StartSunFlares", m_sunFireballTimer).ID = DO_NOT_STOP_ID;
            Tween.RunFunction(m_sunStayDuration + m_sunMovementDuration, this, "SummonSunAway").ID = DO_NOT_STOP_ID;
        }

        /// <summary>
        /// Stops any earlier cast sound, then starts a new one at parameter 0 with an 11 s counter,
        /// so Update ramps "sun_on_screen" from 0 to 1 as the sun arrives.
        /// </summary>
        public void PlaySunCastSFX()
        {
            m_sunGoingAway = false;
            GameController.soundManager.StopEvent(m_sunCastSFX, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            m_sunCastSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_sun_cast", null, false, false);
            m_sunCastSFX.setParameterValue("sun_on_screen", 0);
            m_sunCastCounter = m_sunMovementDuration;
        }
        
        /// <summary>
        /// Tweens the sun 1500 units back the way it came, which is 100 more than it travelled in,
        /// so it ends beyond its start. It also flips Update's ramp to fall from 1 to 0, stops the
        /// cast sound after 11 s and stops the flares.
        /// </summary>
        public void SummonSunAway()
        {
            m_sunIsHere = false;
            switch (m_currentSunDirection)
            {
                case SpellDirection.North:
                    {
                        Tween.By(m_sunContainer, m_sunMovementDuration, Ease.Quad.EaseIn, "Y", -1500);
                    }
                    break;
                case SpellDirection.East:
                    {
                        Tween.By(m_sunContainer, m_sunMovementDuration, Ease.Quad.EaseIn, "X", 1500);
                    }
                    break;
                case SpellDirection.South:
                    {
                        Tween.By(m_sunContainer, m_sunMovementDuration, Ease.Quad.EaseIn, "Y", 1500);
                    }
                    break;
                case SpellDirection.West:
                    {
                        Tween.By(m_sunContainer, m_sunMovementDuration, Ease.Quad.EaseIn, "X", -1500);
                    }
                    break;
            }

            m_sunGoingAway = true;
            m_sunCastCounter = m_sunMovementDuration;
            if (m_sunCastSFX != null)
            {
                Tween.RunFunction(m_sunMovementDuration, GameController.soundManager, "StopEvent", m_sunCastSFX, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            }
            StopSunFlares();
        }

        /// <summary>
        /// The duration becomes the interval Update waits between flares.
        /// </summary>
        public void StartSunFlares(float duration)
        {
            m_sunFlareDuration = duration;
            m_fireSunFlares = true;
        }

        public void StopSunFlares()
        {
            m_fireSunFlares = false;
        }

        /// <summary>
        /// Fires one sun flare at a random active player. The flare starts on the sun's side of the
        /// boss, lined up with the player, and crosses the arena toward the far side. When the
        /// tween ends, KillSunFlare destroys it and stops its sound.
        /// </summary>
        public void FireSunFlare()
        {
            // Aim for a random player
            PlayerClassObj targetedPlayer = null;
            // The index is drawn from 0 to activePlayerArray_count - 1.
            targetedPlayer = Game.PlayerManager.activePlayerArray[m_rng.RandomInt(0, Game.PlayerManager.activePlayerArray_count - 1)].currentPlayerClass;

            ProjectileData projData = new ProjectileData();
            projData.Damage = damage;
            projData.Lifespan = 100;
            projData.Scale = new Vector2(m_sunProjectileScale);
            projData.SpriteName = "Projectile_SunSpot_Bullet";
            projData.canStun = true;
            projData.hasShadow = false;
            projData.TurnSpeed = 0;

            // Fired with no homing target. The path comes entirely from the BezierTo tween below.
            ProjectileObj sunSpot = Game.ProjectileManager.FireProjectile(projData, this, false, null);
            sunSpot.AnimationSpeed = m_sunProjectileAnimationSpeed;
            
            sunSpot.collidesWithCollHullTerrainBox = true;
            sunSpot.collidesWithCharacterTerrainBox = true;
            
            sunSpot.lockLayer = true;
            // Drawn just in front of the boss. South flares are moved just behind it instead.
            sunSpot.Layer = Layer + 0.0001f;
            
            sunSpot.forceKnockdown = true;
            sunSpot.knockdownSpeedMod = 0.935f;
            sunSpot.knockdownDistanceMod = 1.1f;

            float distance = m_sunProjectileMoveAmount;
            float speed = m_sunProjectileSpeed;
            float offset = m_sunProjectileOffset;

            switch (m_currentSunDirection)
            {
                case SpellDirection.North:
                    {
                        // The vertical lanes spawn 200 units from the boss on the player's column
                        // and travel half the distance in half the time: 1250 units over 12 s.
                        sunSpot.Position = new Vector2(targetedPlayer.X, this.Y - offset);
                        Tween.BezierTo(sunSpot, speed / 2, false, new Vector2(targetedPlayer.X, this.Y + distance / 2),sunSpot.Position);
                    }
                    break;
                case SpellDirection.East:
                    {
                        // East spawns at boss X + 200 on the player's row and travels to boss X -
                        // 2500 over 24 s. West mirrors this.
                        sunSpot.Position = new Vector2(this.X + offset, targetedPlayer.Y);
                        Tween.BezierTo(sunSpot, speed, false, new Vector2(this.X - distance, targetedPlayer.Y), sunSpot.Position);
                    }
                    break;
                case SpellDirection.South:
                    {
                        sunSpot.Position = new Vector2(targetedPlayer.X, this.Y + offset);
                        Tween.BezierTo(sunSpot, speed / 2, false, new Vector2(targetedPlayer.X, this.Y - distance / 2), sunSpot.Position);
                        sunSpot.Layer = Layer - 0.0001f;
                    }
                    break;
                case SpellDirection.West:
                    {
                        sunSpot.Position = new Vector2(this.X - offset, targetedPlayer.Y);
                        Tween.BezierTo(sunSpot, speed, false, new Vector2(this.X + distance, targetedPlayer.Y), sunSpot.Position);
                    }
                    break;
            }

            FMOD.Studio.EventInstance sunSpotSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_sunspot_cast", sunSpot, true);

            m_sunFlareSFXList.Add(sunSpotSFX);
            m_sunFlareList.Add(sunSpot);
            // Attaches the cleanup to the BezierTo just created, passing the flare and its own
            // sound instance.
            Tween.AddEndHandlerToLastTween(this, "KillSunFlare", sunSpot, sunSpotSFX, true, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        }

        /// <summary>
        /// Destroys the flare, optionally plays the end sound at its position, and stops its
        /// looping sound. Removal from both lists is guarded by Contains, so a second call for the
        /// same pair leaves the lists unchanged.
        /// </summary>
        public void KillSunFlare(ProjectileObj sunFlare, FMOD.Studio.EventInstance sunFlareSFX, bool playSound, FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT)
        {
            Game.ProjectileManager.DestroyProjectile(sunFlare);
            if (playSound)
                GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_sunspot_end", sunFlare, false, false);
            
            GameController.soundManager.StopEvent(sunFlareSFX, stopMode);
            if (m_sunFlareSFXList.Contains(sunFlareSFX))
            {
                m_sunFlareSFXList.Remove(sunFlareSFX);
            }

            if (m_sunFlareList.Contains(sunFlare))
            {
                m_sunFlareList.Remove(sunFlare);
            }
        }
        public void KillAllSunFlares(bool playSound, FMOD.Studio.STOP_MODE stopMode)
        {
            // KillSunFlare removes the entry, so the index stays at the front of the list.
            for (int i = 0; i < m_sunFlareList.Count; i-- , i++)
            {
                // Reads the same index from both lists, which works only while they stay in
                // lockstep.
                KillSunFlare(m_sunFlareList[i], m_sunFlareSFXList[i], playSound, stopMode);
            }
        }

        /// <summary>
        /// Flashes only on the Titan boss level screen: flashOpacity rises to 0.8 over 0.1 s, then
        /// falls back to 0 over 0.5 s after a 0.35 s delay.
        /// </summary>
        public void FlashScreen()
        {
            Level_W05_TitanBoss_01 screen = Game.ScreenManager.arenaScreen as Level_W05_TitanBoss_01;

            if (screen != null)
            {
                Tween.To(screen, m_generalSpellExitDelay, Tween.EaseNone, "flashOpacity", 0.8f);
                Tween.To(screen, 0.5f, Tween.EaseNone, "delay", 0.35f, "flashOpacity", 0);
            }
        }

        // Slow
        public void SlowAllPlayers(float duration)
        {
            // Applies CronusHaste to every living player and to every other active, living enemy
            // for the same duration, then plays the snowflake sweep.
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_haste_cast", null, false, false);
            PlayerManager playerManager = Game.PlayerManager;
            for (int i = 0; i < playerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;
                if (!playerClass.IsKilled)
                    playerClass.ApplyStatusEffect(this, StatusEffect.CronusHaste, duration, true);
            }
            
            // Enemies get a speed boost
            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
            // Skips the boss itself and enemies that are inactive, killed or dying.
            for (int i = 0; i < arenaScreen.currentAndGlobalEnemyArray_count; i++)
            {
                EnemyObj enemy = arenaScreen.currentAndGlobalEnemyArray[i];
                if (enemy != this && enemy.Active && !enemy.IsKilled && enemy.State != CharacterState.Dying)
                    enemy.ApplyStatusEffect(this, StatusEffect.CronusHaste, duration, true);
            }
            SlowEffect();
        }

        /// <summary>
        /// Spawns 100 snowflakes up to one zone width past the right edge, at random heights. Each
        /// sweeps to zone.Left in 1 to 2 s while spinning and drifting ±200 in Y, then is destroyed
        /// when its X tween ends.
        /// </summary>
        public void SlowEffect()
        {
            ArenaZoneRect zone = Game.ScreenManager.arenaScreen.currentZone.zoneRect;
            for (int i = 0; i < 100; i++)
            {
                int index = m_rng.RandomInt(1, 3);
                BrawlerSpriteObj snowflake = Game.SpriteManager.GetFGSprite("Effect_Snowflake0" + index);
                snowflake.disableAutoKill = true;

                snowflake.Scale = new Vector2(m_rng.RandomFloat(1, 2));
                float duration = m_rng.RandomFloat(1, 2);

                snowflake.Position = new Vector2(m_rng.RandomFloat(zone.Right, zone.Right + zone.Width), m_rng.RandomFloat(zone.Top, zone.Bottom));
                Tween.To(snowflake, duration, Tween.EaseNone, "X", zone.Left, "Rotation", m_rng.RandomFloat(0, 360 + 90));
                Tween.By(snowflake, duration, Tween.EaseNone, "Y", m_rng.RandomFloat(-200, 200));

                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, snowflake);
            }
        }

        // Silence
        public void SilenceAllPlayers(float duration)
        {
            // Applies Silence to each living player. Killed players are skipped.
            PlayerManager playerManager = Game.PlayerManager;
            for (int i = 0; i < playerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;
                if (!playerClass.IsKilled)
                    playerClass.ApplyStatusEffect(this, StatusEffect.Silence, duration, true);
            }
        }

        // Empower
        public void EmpowerAllEnemies(float duration)
        {
            // Gives every other active, living enemy both Haste and PowerBoost for the same
            // duration.
            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
            for (int i = 0; i < arenaScreen.currentAndGlobalEnemyArray_count; i++)
            {
                EnemyObj enemy = arenaScreen.currentAndGlobalEnemyArray[i];
                if (enemy != this && enemy.Active && !enemy.IsKilled && enemy.State != CharacterState.Dying)
                {
                    enemy.ApplyStatusEffect(this, StatusEffect.Haste, duration, true);
                    enemy.ApplyStatusEffect(this, StatusEffect.PowerBoost, duration, true);
                }
            }
        }

        // Wind
        public void DisplayWindDirectionText(float duration)
        {
            // Falls back to the generic wind text only if no cardinal direction has been chosen
            // yet.
            string message = "LOC_ID_MISC_DREAM_WIND";

            switch (m_currentWindDirection)
            {
                case SpellDirection.North:
                    message = "LOC_ID_MISC_DREAM_NORTH";
                    break;
                case SpellDirection.East:
                    message = "LOC_ID_MISC_DREAM_EAST";
                    break;
                case SpellDirection.South:
                    message = "LOC_ID_MISC_DREAM_SOUTH";
                    break;
                case SpellDirection.West:
                    message = "LOC_ID_MISC_DREAM_WEST";
                    break;
            }

            DisplayArenaText(message, duration);
        }

        /// <summary>
        /// Random is replaced with RandomInt(1, 4), cast to a cardinal direction.
        /// </summary>
        public void SetWindDirection(SpellDirection windDirection)
        {
            m_currentWindDirection = windDirection;

            if (m_currentWindDirection == SpellDirection.Random)
            {
                m_currentWindDirection = (SpellDirection)m_rng.RandomInt(1, 4);
            }
        }

        /// <summary>
        /// The push state that Update applies each frame while m_windPushCounter is above zero.
        /// </summary>
        private float m_windPushCounter;
        Vector2 m_windPushDirection;
        float m_windPushAmount;

        /// <summary>
        /// Converts the wind direction into a unit push vector. North wind pushes +Y, East pushes
        /// -X, South pushes -Y and West pushes +X. If the direction is Random, the vector stays
        /// zero and nothing moves.
        /// </summary>
        public void PushAllPlayers(float duration)
        {
            float pushAmount = m_windPushStrengthX;

            Vector2 pushDirection = Vector2.Zero;

            switch (m_currentWindDirection)
            {
                case SpellDirection.North:
                    pushAmount = m_windPushStrengthY;
                    pushDirection = new Vector2(0, 1);
                    break;
                case SpellDirection.East:
                    pushAmount = m_windPushStrengthX;
                    pushDirection = new Vector2(-1, 0);
                    break;
                case SpellDirection.South:
                    pushAmount = m_windPushStrengthY;
                    pushDirection = new Vector2(0, -1);
                    break;
                case SpellDirection.West:
                    pushAmount = m_windPushStrengthX;
                    pushDirection = new Vector2(1, 0);
                    break;
            }

            // The push itself is applied in Update.
            m_windPushCounter = duration;
            // Example: East for 1.5 s at 275 moves each living player about 4.6 units left per
            // frame at 60 fps, about 412 units in total.
            m_windPushDirection = pushDirection;
            m_windPushAmount = pushAmount;
        }

        // Create a bunch of leafs.
        public void StartWindEffect(float duration)
        {
            // Starts 100 leaves for the given duration. Each leaf runs its own WindEffect chain.
            ArenaZoneRect zone = Game.ScreenManager.arenaScreen.currentZone.zoneRect;
            for (int i = 0; i < 100; i++)
            {
                WindEffect(duration, zone);
            }

        }

        /// <summary>
        /// Spawns one leaf that blows across the zone from the wind's side. When it finishes, the
        /// leaf is either destroyed or replaced through a chained call that receives the old leaf
        /// and the time left.
        /// </summary>
        public void WindEffect(float duration, ArenaZoneRect zone, BrawlerSpriteObj oldLeaf = null)
        {
            if (oldLeaf != null)
            {
                Game.SpriteManager.DestroyObj(SpriteEnum.SpriteFG, oldLeaf);
            }

            int index = m_rng.RandomInt(1, 5);
            BrawlerSpriteObj leafSprite = Game.SpriteManager.GetFGSprite("Rolling_Leaf_0" + index);
            leafSprite.disableAutoKill = true;

            leafSprite.Scale = new Vector2(m_rng.RandomFloat(2, 4));
            float fallSpeed = m_rng.RandomFloat(3, 5);
            // Distance is divided by zone size / fallSpeed. For North with Height 600 and speed 4
            // that is 150, so a leaf 900 units above the bottom takes 6 s. For East, Width 1800
            // and speed 4 give 450, so 2700 units take 6 s.
            float moveDuration = zone.Width / fallSpeed;

            switch (m_currentWindDirection)
            {
                case SpellDirection.North:
                    leafSprite.Position = new Vector2(m_rng.RandomFloat(zone.Left, zone.Right), m_rng.RandomFloat(zone.Top - (zone.Height * 2), zone.Top));
                    moveDuration = zone.Height / fallSpeed;
                    moveDuration = (zone.Bottom - leafSprite.Y) / moveDuration;
                    Tween.To(leafSprite, moveDuration, Tween.EaseNone, "Y", zone.Bottom, "Rotation", m_rng.RandomFloat(360, 360 * 3));
                    Tween.By(leafSprite, moveDuration, Tween.EaseNone, "X", m_rng.RandomFloat(-200, 200));
                    break;
                case SpellDirection.East:
                    leafSprite.Position = new Vector2(m_rng.RandomFloat(zone.Right, zone.Right + (zone.Width * 2)), m_rng.RandomFloat(zone.Top, zone.Bottom));
                    moveDuration = (leafSprite.X - zone.Left) / moveDuration;
                    Tween.To(leafSprite, moveDuration, Tween.EaseNone, "X", zone.Left, "Rotation", m_rng.RandomFloat(360, 360 * 3));
                    Tween.By(leafSprite, moveDuration, Tween.EaseNone, "Y", m_rng.RandomFloat(-200, 200));
                    break;
                case SpellDirection.South:
                    leafSprite.Position = new Vector2(m_rng.RandomFloat(zone.Left, zone.Right), m_rng.RandomFloat(zone.Bottom, zone.Bottom + (zone.Height * 2)));
                    moveDuration = zone.Height / fallSpeed;
                    moveDuration = (leafSprite.Y - zone.Top) / moveDuration;
                    Tween.To(leafSprite, moveDuration, Tween.EaseNone, "Y", zone.Top, "Rotation", m_rng.RandomFloat(360, 360 * 3));
                    Tween.By(leafSprite, moveDuration, Tween.EaseNone, "X", m_rng.RandomFloat(-200, 200));
                    break;
                case SpellDirection.West:
                    leafSprite.Position = new Vector2(m_rng.RandomFloat(zone.Left - (zone.Width * 2), zone.Left), m_rng.RandomFloat(zone.Top, zone.Bottom));
                    moveDuration = zone.Width / fallSpeed;
                    moveDuration = (zone.Right - leafSprite.X) / moveDuration;
                    Tween.To(leafSprite, moveDuration, Tween.EaseNone, "X", zone.Right, "Rotation", m_rng.RandomFloat(360, 360 * 3));
                    Tween.By(leafSprite, moveDuration, Tween.EaseNone, "Y", m_rng.RandomFloat(-200, 200));
                    break;
            }

            // Chaining continues only while more than 2 s would be left. With the wind set's 1.5
            // s, duration - 2 is negative, so every leaf takes the destroy branch.
            if (moveDuration < duration - 2f)
            {
                Tween.AddEndHandlerToLastTween(this, "WindEffect", duration - 2 - moveDuration, zone, leafSprite);
            }
            else
            {
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, leafSprite);
            }
        }
        // Strikes
        public void StartLightningStrike(float duration, Vector2 randomStrikeDistance)
        {
            // Aim for a random player
            PlayerObj player = Game.PlayerManager.GetPlayerAtPlayerIndex(m_rng.RandomInt(0, Game.PlayerManager.numActivePlayers - 1));

            // Picks a random player by index. If one is found, the strike point is their shadow
            // plus a random offset, and it is re-rolled up to 20 times until the nav mesh
            // (buffered) contains it. If no player is found, the strike stays at Vector2.Zero.
            NavMeshObj navMesh = Game.ScreenManager.arenaScreen.currentZone.navMesh;
            Vector2 pos = Vector2.Zero;
            if (player != null)
            {
                // Get the position
                pos = player.currentPlayerClass.shadowPosition + new Vector2(m_rng.RandomFloat(randomStrikeDistance.X, randomStrikeDistance.Y),
                                                m_rng.RandomFloat(randomStrikeDistance.X, randomStrikeDistance.Y));

                // If nav mesh contained.
                if (navMesh != null)
                {
                    // After 20 failed rolls the strike is skipped without placing a reticle.
                    int loop = 0;
                    while (!(navMesh.BufferedContains(pos)) && loop < 20)
                    {
                        pos = player.currentPlayerClass.shadowPosition + new Vector2(m_rng.RandomFloat(randomStrikeDistance.X, randomStrikeDistance.Y),
                            m_rng.RandomFloat(randomStrikeDistance.X, randomStrikeDistance.Y));
                        loop += 1;
                    }
                    if (loop >= 20)
                    {
                        Console.WriteLine("Could not find valid navmesh position for artillerys strike");
                        return;
                    }
                }
            }
            
            BrawlerSpriteObj warning = Game.SpriteManager.GetLayeredSprite("Artillery_Target2White_Sprite");
            warning.TextureColor = Color.Yellow;
            warning.Layer = 0f;
            warning.isPixelSprite = false;
            warning.lockLayer = true;
            warning.PlayAnimation(true);
            warning.Opacity = 0f;
            warning.Scale = Vector2.One;
            // Scale is reset to One, then flattened by 2.65 to match the arena's ellipse ratio.
            warning.Scale = new Vector2(0.75f, 0.75f/2.65f);
            warning.Position = pos;

            m_lightningRecticleMarkSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Planet/Lightning/sfx_boss_planet_lightning_mark", warning, false, false);

            // The reticle fades in over 0.1 s. After the warning delay its animation stops and
            // CreateLightningStrike runs at the same point.
            Tween.To(warning, m_generalSpellExitDelay, Tween.EaseNone, "Opacity", 1f);
            Tween.RunFunction(duration, warning, "StopAnimation");
            Tween.RunFunction(duration, this, "CreateLightningStrike", pos).ID = DO_NOT_STOP_ID;
        }

        /// <summary>
        /// Spawns the damaging explosion projectile and a separate bolt sprite at pos, raised by
        /// the Y offset. The projectile's layer comes from the arena's Y-based layering and is then
        /// locked. It forces knockdown and shakes the screen.
        /// </summary>
        public void CreateLightningStrike(Vector2 pos)
        {
            ProjectileData projData = new ProjectileData();
            projData.SpriteName = "Projectile_LightningBolt_Explosion";
            projData.canStun = true;
            projData.Damage = damage;
            projData.checkForSameTypes = true;
            projData.destroyOnAnimationEnd = true;
            projData.collidesWithCharacterTerrainBox = true;
            projData.collidesWithCollHullTerrainBox = true;

            ProjectileObj explosionProj = Game.ProjectileManager.FireProjectile(projData, this);
            explosionProj.collidesWithCharacterTerrainBox = true;
            explosionProj.AnimationSpeed = 1 / 26f;
            explosionProj.Position = new Vector2(pos.X, pos.Y + m_lightningStrikeYOffset);
            explosionProj.Layer = Game.ScreenManager.arenaScreen.getLayerValue(explosionProj.Y);
            explosionProj.lockLayer = true;
            explosionProj.Scale = new Vector2(m_lightningStrikeExplosionScale);

            m_lightningStrikeSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Planet/Lightning/sfx_boss_planet_lightning_hit_final", explosionProj, false, false);
            
            // Knockdown
            explosionProj.forceKnockdown = true;
            // These knockdown tuning values recur on every damaging projectile in this class.
            explosionProj.knockdownSpeedMod = 0.935f;
            explosionProj.knockdownDistanceMod = 1.1f;

            // Shake camera!
            (Game.ScreenManager.CurrentScreen as BrawlerScreen).ShakeScreen(0.25f, new Vector2(3, 3));

            // Visual only: the bolt is stretched 3×9, fades out over 1 s, then is destroyed by its
            // end handler.
            BrawlerSpriteObj lightningStrike = Game.SpriteManager.GetLayeredSprite("Projectile_LigtningBolt_Sprite");
            lightningStrike.Position = new Vector2(pos.X, pos.Y + m_lightningStrikeYOffset);
            lightningStrike.Scale = new Vector2(3, 9);
            lightningStrike.disableAutoKill = true;
            Tween.To(lightningStrike, 1, Ease.Quad.EaseOut, "Opacity", 0);
            Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, lightningStrike);
        }

        /// <summary>
        /// Places a red reticle, shows a countdown and schedules the crater or craters. With
        /// m_explodeTargetAll one reticle goes on each living player; otherwise one goes at a
        /// random offset of up to ±225 from a random player. Every scheduled call carries
        /// DO_NOT_STOP_ID.
        /// </summary>
        public void StartExplosion(float duration)
        {
            Vector2 tweenOffset = new Vector2(-18, -5);

            if (m_explodeTargetAll)
            {
                PlayerManager playerManager = Game.PlayerManager;
                for (int i = 0; i < playerManager.activePlayerArray_count; i++)
                {
                    PlayerObj player = playerManager.activePlayerArray[i];
                    PlayerClassObj playerClass = player.currentPlayerClass;
                    if (!playerClass.IsKilled)
                    {
                        BrawlerSpriteObj warning = Game.SpriteManager.GetLayeredSprite("Artillery_Target2Red_Sprite");
                        warning.Layer = 0f;
                        warning.isPixelSprite = false;
                        warning.lockLayer = true;
                        warning.PlayAnimation(true);
                        warning.Opacity = 0f;
                        warning.Position = playerClass.shadowPosition;

                        float width = m_explosionWidth;

                        warning.Scale = Vector2.One;
                        warning.Tag = "CraterExplosion";
                        // Scale is reset to One, then set so the reticle is 990 wide and 990 /
                        // 2.65 tall in world units.
                        warning.Scale = new Vector2(width / warning.SpriteBounds.Width, width / 2.65f / warning.SpriteBounds.Height);

                        Tween.To(warning, m_generalSpellExitDelay, Tween.EaseNone, "Opacity", 1f).ID = DO_NOT_STOP_ID;
                        // Example with 2 loops, a 5 s loop delay and a 4 s duration: timers at 0
                        // and 4 s, craters at 4 and 9 s, and the reticle stops at 9 s. With the
                        // default single loop: one timer, one crater at the duration.
                        Tween.RunFunction(duration + (m_explosionAttackLoops - 1) * m_explosionAttackLoopDelay, warning, "StopAnimation").ID = DO_NOT_STOP_ID;
                        DisplayExplosionTimer(warning.Position + tweenOffset, duration);
                        
                        GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_explosion_reticle", warning, false, false);

                        for (int k = 0; k < m_explosionAttackLoops; k++)
                        {
                            if (k < m_explosionAttackLoops - 1)
                                Tween.RunFunction(duration + k * m_explosionAttackLoopDelay, this, "DisplayExplosionTimer", warning.Position + tweenOffset, m_explosionAttackLoopDelay).ID = DO_NOT_STOP_ID;
                            // shadowPosition is a Vector2, so its value is copied now and the
                            // crater lands where the player stood at cast time.
                            Tween.RunFunction(duration + k * m_explosionAttackLoopDelay, this, "CreateCrater", m_explosionCraterScale, playerClass.shadowPosition, false).ID = DO_NOT_STOP_ID;
                        }
                    }
                }
            }
            else
            {
                CharacterObj target = getTarget(TargetType.RandomPlayerObj);

                BrawlerSpriteObj warning = Game.SpriteManager.GetLayeredSprite("Artillery_Target2Red_Sprite");
                warning.Layer = 0f;
                warning.isPixelSprite = false;
                warning.lockLayer = true;
                warning.PlayAnimation(true);
                warning.Opacity = 0f;
                warning.Tag = "CraterExplosion";
                // The reticle is offset from the target, and the craters below use the reticle's
                // position.
                warning.Position = target.shadowPosition + new Vector2(m_rng.RandomFloat(-225f, 225f), m_rng.RandomFloat(-225f, 225f));

                float width = m_explosionWidth;

                warning.Scale = Vector2.One;
                warning.Scale = new Vector2(width / warning.SpriteBounds.Width, width / 2.65f / warning.SpriteBounds.Height);

                Tween.To(warning, m_generalSpellExitDelay, Tween.EaseNone, "Opacity", 1f).ID = DO_NOT_STOP_ID;
                Tween.RunFunction(duration + (m_explosionAttackLoops - 1) * m_explosionAttackLoopDelay, warning, "StopAnimation").ID = DO_NOT_STOP_ID;
                DisplayExplosionTimer(warning.Position + tweenOffset, duration);
                
                GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_explosion_reticle", warning, false, false);

                for (int k = 0; k < m_explosionAttackLoops; k++)
                {
                    if (k < m_explosionAttackLoops - 1)
                        Tween.RunFunction(duration + k * m_explosionAttackLoopDelay, this, "DisplayExplosionTimer", warning.Position + tweenOffset, m_explosionAttackLoopDelay).ID = DO_NOT_STOP_ID;
                    Tween.RunFunction(duration + k * m_explosionAttackLoopDelay, this, "CreateCrater", m_explosionCraterScale, warning.Position, false).ID = DO_NOT_STOP_ID;
                }
            }
        }

        /// <summary>
        /// Draws a countdown label at pos. The countdown length is carried in AccelerationX on a
        /// text flagged isTimer. The CraterExplosion tag lets RunDeathAnimation remove pending
        /// labels.
        /// </summary>
        public void DisplayExplosionTimer(Vector2 pos, float duration)
        {
            BrawlerTextObj text = Game.TextManager.DrawNonLocText(pos, "0", 9999, 1);
            text.isTimer = true;
            text.ChangeFont("Banger35");
            text.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Top);
            text.FontSize = 10;
            text.AccelerationX = duration;
            text.dropShadowOffset = new Vector2(1, 1);
            text.Tag = "CraterExplosion";
        }

        /// <summary>
        /// Fires a grenade-style explosion at pos plus m_explosionYOffset. The sprite is jumped to
        /// frame 5 at unit scale before m_explosionScale is applied and playback starts.
        /// </summary>
        public void CreateExplosion(Vector2 pos, float explosionWidth)
        {
            ProjectileData projData = new ProjectileData();
            projData.SpriteName = "Projectile_Grenade_Explosion";
            projData.canStun = true;
            projData.Damage = damage;
            projData.checkForSameTypes = true;
            projData.destroyOnAnimationEnd = true;
            projData.collidesWithCharacterTerrainBox = true;

            ProjectileObj explosionProj = Game.ProjectileManager.FireProjectile(projData, this);
            explosionProj.collidesWithCharacterTerrainBox = true;
            explosionProj.AnimationSpeed = 1 / 26f;
            explosionProj.Position = new Vector2(pos.X, pos.Y + m_explosionYOffset);
            explosionProj.Scale = Vector2.One;
            explosionProj.GoToFrame(5);
            float scale = m_explosionScale;
            explosionProj.Scale = new Vector2(scale);
            explosionProj.PlayAnimation();
            
            // Knockdown
            explosionProj.forceKnockdown = true;
            explosionProj.knockdownSpeedMod = 0.935f;
            explosionProj.knockdownDistanceMod = 1.1f;

            // Shake camera!
            (Game.ScreenManager.CurrentScreen as BrawlerScreen).ShakeScreen(0.25f, new Vector2(3, 3));

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Grenadier/sfx_enemy_gren_explode", explosionProj, false, false);
        }
        
        public void TurnRed()
        {
        }

        /// <summary>
        /// Spawns a ground shockwave at pos that damages and knocks down. Y is flattened by 2.65
        /// times the ellipse mod, so scale 4 gives (4, about 1.51). Heavy selects the slam sound,
        /// and otherwise the boom sound is kept in m_craterSFX.
        /// </summary>
        public void CreateCrater(float scale, Vector2 pos, bool heavy)
        {
            ProjectileData projData = new ProjectileData();
            projData.SpriteName = "Projectile_GiantBrute_ShockwaveLarge";
            projData.canStun = true;
            projData.destroyOnAnimationEnd = true;
            projData.Scale = new Vector2(scale, scale / 2.65f * m_attackCraterEllipseMod);
            projData.Damage = damage;
            projData.checkForSameTypes = true;
            projData.collidesWithCharacterTerrainBox = true;
            ProjectileObj crater = Game.ProjectileManager.FireProjectile(projData, this);
            crater.Position = pos;

            // Sometimes called w/o position. Set to shadow pos.
            if (pos == Vector2.Zero)
            {
                // A zero position means use the boss's shadow. The ground slams pass Vector2.Zero
                // to get this.
                crater.Position = shadowPosition;
            }
            crater.Layer = 0f;
            crater.lockLayer = true;
            crater.AnimationSpeed = m_generalSpellExitDelay;

            // Full knockdown
            crater.forceKnockdown = true;
            crater.knockdownSpeedMod = 0.935f;
            crater.knockdownDistanceMod = 1.1f;

            if (heavy)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_slam", crater);
            }
            else
            {
                m_craterSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_explosion_boom", crater);
            }

            // Shake Screen
            (Game.ScreenManager.CurrentScreen as BrawlerScreen).ShakeScreen(0.35f, new Vector2(5, 5));
        }

        /// <summary>
        /// Schedules every bullet pair up front, each pair 0.275 s after the previous one. Each
        /// pair fires in opposite directions (+180°), and the pair's angle turns 7° per step.
        /// </summary>
        public void ActivateCrossFireAttack()
        {
            for (int i = 0; i < m_crossAttackProjectilesFired; i++)
            {
                Tween.RunFunction(i * m_crossAttackProjectilesFireRate, this, "FireBullet", 25 + i * m_crossAttackProjectilesRotation, m_crossAttackProjectilesSpeed, m_crossAttackProjectileScale, false).ID = DO_NOT_STOP_ID;
                Tween.RunFunction(i * m_crossAttackProjectilesFireRate, this, "FireBullet", 205 + i * m_crossAttackProjectilesRotation, m_crossAttackProjectilesSpeed, m_crossAttackProjectileScale, false).ID = DO_NOT_STOP_ID;
            }
            
        }

        /// <summary>
        /// Fires one non-homing sun bullet from the boss, 15 units below its position. Nothing
        /// fires while the sun is present. Each bullet lives 8 s, passes through hits and scales in
        /// from zero.
        /// </summary>
        public void FireBullet(float angle, float speed, float scale, bool followTarget)
        {
            if (m_sunIsHere)
                return;

            ProjectileData projData = new ProjectileData();
            projData.collidesWithCollHullTerrainBox = true;
            projData.Damage = damage;
            projData.DestroyOnCollision = false;
            projData.Lifespan = 8;
            projData.Scale = new Vector2(scale, scale);
            projData.SourceAnchor = new Vector2(0, 0);
            
            projData.Speed = new Vector2(speed, speed);
            projData.AngleOffset = angle;
            projData.SpriteName = "Projectile_SunSpot_Bullet";
            projData.canStun = true;
            projData.hasShadow = false;
            projData.TurnSpeed = 0;
            CharacterObj target = this.getTarget(TargetType.CurrentTarget);
            // followTarget false drops the target, so the bullet flies straight along its angle.
            if (!followTarget)
                target = null;
            ProjectileObj projectile = this.Game.ProjectileManager.FireProjectile(projData, this, false, target);
            projectile.TextureColor = Color.Black;
            projectile.Layer = 1;
            projectile.lockLayerDuration = 0;
            projectile.AnimationSpeed = 0.05f;
            projectile.collidesWithCollHullTerrainBox = true;
            projectile.collidesWithCharacterTerrainBox = true;
            projectile.lockLayer = false;
            // Force knockdown
            projectile.forceKnockdown = true;
            projectile.knockdownSpeedMod = 0.935f;
            projectile.knockdownDistanceMod = 1.1f;

            // Starts at zero scale and bounces up to full size over 0.5 s.
            projectile.Position = Position + new Vector2(0, 15);
            projectile.Scale = Vector2.Zero;
            Tween.To(projectile, 0.5f, Ease.Bounce.EaseOut, "ScaleX", scale, "ScaleY", scale).ID = DO_NOT_STOP_ID;

            m_fireballSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_fireball_final", projectile, false, false);
        }
        // Ring Control Shrink
        public void Shrink(float shrinkBy, float duration)
        {
            // Adds 1 to turn a fraction into a divisor, then tweens both ring halves and the inner
            // ellipse down by it over the duration. Grow is scheduled with the same amounts, and
            // the counters let Update ramp the shrink sound's "size" parameter.
            shrinkBy += 1;
            Tween.To(m_lowerRing, duration, Ease.Quad.EaseInOut, "ScaleX", m_lowerRing.ScaleX / shrinkBy, "ScaleY", m_lowerRing.ScaleY / shrinkBy).ID = DO_NOT_STOP_ID;
            Tween.To(m_upperRing, duration, Ease.Quad.EaseInOut, "ScaleX", m_upperRing.ScaleX / shrinkBy, "ScaleY", m_upperRing.ScaleY / shrinkBy).ID = DO_NOT_STOP_ID;
            Tween.To(this, duration, Ease.Quad.EaseInOut, "innerRingRadiusX", m_innerRingEllipse.radiusX / shrinkBy, "innerRingRadiusY", m_innerRingEllipse.radiusY / shrinkBy).ID = DO_NOT_STOP_ID;
            Tween.RunFunction(m_ringShrinkDuration + m_ringShrinkSpeed, this, "Grow", m_ringShrinkAmount, m_ringShrinkSpeed).ID = DO_NOT_STOP_ID;

            m_shrinkStartingValue = duration;
            m_shrinkCounter = duration;
            GameController.soundManager.StopEvent(m_shrinkSFX, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            m_shrinkSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_ring_shrink", this, false, false);
            m_shrinkSFX.setParameterValue("size", 0);
        }

        /// <summary>
        /// Mirror of Shrink, multiplying by the same factor. It scales from the values current when
        /// it runs, so it restores the pre-shrink size only if no other ring tween changed them in
        /// between.
        /// </summary>
        public void Grow(float growBy, float duration)
        {
            growBy += 1;
            Tween.To(m_lowerRing, duration, Ease.Quad.EaseInOut, "ScaleX", m_lowerRing.ScaleX * growBy, "ScaleY", m_lowerRing.ScaleY * growBy).ID = DO_NOT_STOP_ID;
            Tween.To(m_upperRing, duration, Ease.Quad.EaseInOut, "ScaleX", m_upperRing.ScaleX * growBy, "ScaleY", m_upperRing.ScaleY * growBy).ID = DO_NOT_STOP_ID;
            Tween.To(this, duration, Ease.Quad.EaseInOut, "innerRingRadiusX", m_innerRingEllipse.radiusX * growBy, "innerRingRadiusY", m_innerRingEllipse.radiusY * growBy).ID = DO_NOT_STOP_ID;
            m_shrinkStartingValue = duration;
            m_shrinkCounter = duration;
            GameController.soundManager.StopEvent(m_shrinkSFX, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            m_shrinkSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_ring_grow", this, false, false);
            m_shrinkSFX.setParameterValue("size", 0);
        }

        #endregion

        #region Updates

        /// <summary>
        /// Per-frame order: update the sound parameters, advance the sway, run the base update,
        /// apply the wind push, reposition and enforce the rings, queue the sun for drawing, then
        /// fire sun flares.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            if (m_sunCastSFX != null)
            {
                if (m_sunCastCounter > 0)
                {
                    m_sunCastCounter -= elapsedSeconds;
                    if (!m_sunGoingAway)
                    {
                        // At 5.5 s into the 11 s arrival the parameter is 0.5. On departure it
                        // falls from 1 back to 0.
                        m_sunCastSFX.setParameterValue("sun_on_screen", 1 - m_sunCastCounter / m_sunMovementDuration);
                    }
                    else
                    {
                        m_sunCastSFX.setParameterValue("sun_on_screen", m_sunCastCounter / m_sunMovementDuration);
                    }
                }
            }
            if (m_shrinkSFX != null)
            {
                if (m_shrinkCounter > 0)
                {
                    m_shrinkCounter -= elapsedSeconds;
                    // Once the counter runs out the sound is stopped and the reference is cleared,
                    // so this block is skipped until the next Shrink or Grow.
                    m_shrinkSFX.setParameterValue("size", 1 - m_shrinkCounter / m_shrinkStartingValue);
                }
                else
                {
                    GameController.soundManager.StopEvent(m_shrinkSFX, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
                    m_shrinkSFX = null;
                }
            }

            m_totalElapsedTime += elapsedSeconds;
            m_ySway = (float)Math.Sin(m_totalElapsedTime*3) * 5f;

            base.Update(elapsedSeconds);

            if (m_windPushCounter > 0)
            {
                m_windPushCounter -= elapsedSeconds;

                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                {
                    PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                    PlayerClassObj cc = player.currentPlayerClass;
                    if (!cc.IsKilled)
                        cc.Position = cc.Position + (m_windPushDirection * m_windPushAmount * elapsedSeconds);
                }
            }

            UpdateRing();

            CheckRingCollisions();

            Game.ScreenManager.arenaScreen.AddToDrawList(m_sunContainer);

            // Fireballs
            if (m_fireSunFlares)
            {
                // A counter at or below zero fires immediately and resets to the interval.
                if (m_sunFlareCounter > 0)
                {
                    m_sunFlareCounter -= elapsedSeconds;
                }
                else
                {
                    FireSunFlare();
                    m_sunFlareCounter = m_sunFlareDuration;
                }
            }
        }

        /// <summary>
        /// Unless dropping, the upper half sits 1 unit below and the lower half 1 unit above the
        /// boss. Both are queued for drawing every frame, and both ellipses follow the boss.
        /// </summary>
        public void UpdateRing()
        {
            if (!m_droppingRing)
            {
                m_upperRing.Position = Position + new Vector2(0, 1);
                m_upperRing.Layer = 0.001f;
                
                m_lowerRing.Position = Position + new Vector2(0, -1);
                m_lowerRing.Layer = 0.999f;
            }

            Game.ScreenManager.arenaScreen.AddToDrawList(m_upperRing);
            Game.ScreenManager.arenaScreen.AddToDrawList(m_lowerRing);

            m_innerRingEllipse.position = Position;
            m_outerRingEllipse.position = Position;
        }

        /// <summary>
        /// Keeps players, a single-player doppelganger and other enemies inside the inner ellipse.
        /// Players are optionally damaged on the ring's edge, and a sniper's grapnel is recalled
        /// when it leaves the ring. Nothing happens once the boss has no health.
        /// </summary>
        private void CheckRingCollisions()
        {
            if (CurrentHealth <= 0)
                return;

            PlayerManager playerManager = Game.PlayerManager;

            for (int i = 0; i < playerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;
                if (ringHitsPlayer)
                {
                    // Loop through player's hitboxes.
                    Hitbox[] hitBoxesArray = playerClass.HitboxesArray;
                    // Only body hitboxes count. A hit needs the box to overlap the ellipse without
                    // being fully inside it, meaning the player is straddling the edge.
                    int hitBoxesCount = playerClass.HitboxesCount;
                    for (int j = 0; j < hitBoxesCount; j++)
                    {
                        Hitbox h = hitBoxesArray[j];
                        if (h.Type == HitboxType.Body)
                        {
                            Rectangle hRect = h.ToRect();
                            if (m_innerRingEllipse.Intersects(hRect) && !m_innerRingEllipse.Contains(hRect))
                            {
                                // Hurt him.
                                playerClass.HitCharacter(this, playerClass.Position, -1, false, false);
                            }
                        }
                    }
                }

                // Check position against the circle
                CDGEllipse circle = new CDGEllipse(playerClass.shadowPosition.X, playerClass.shadowPosition.Y, 10, 10/2.65f);
                // A small flattened ellipse around the shadow is tested against the ring, and the
                // returned InvertedMTD vector is subtracted from the player's position.
                Vector2 meow = circle.InvertedMTD(m_innerRingEllipse);
                playerClass.Position -= meow;

                // In single player the doppelganger gets the same correction, measured from its
                // Position rather than a shadow.
                if (Game.PlayerManager.isSinglePlayer)
                {
                    DoppleGangerObj doppleGanger = player.doppleGanger as DoppleGangerObj;
                    if (doppleGanger.Active)
                    {
                        circle.position = doppleGanger.Position;
                        meow = circle.InvertedMTD(m_innerRingEllipse);
                        doppleGanger.Position -= meow;
                    }
                }

                // Check the grapnel position too.
                PlayerClassObj_Sniper sniper = playerClass as PlayerClassObj_Sniper;

                // Ellipse is for state checking and contain checks. Slightly larger or smaller allows weird teleporting exploits.
                CDGEllipse grapnelCircle = new CDGEllipse(m_innerRingEllipse.x, m_innerRingEllipse.y,
                    m_innerRingEllipse.radiusX - m_sniperGrapnelRingShrink, m_innerRingEllipse.radiusY - m_sniperGrapnelRingShrink);

                // A fired grapnel without a target that has left the ring is retargeted to its own
                // position.
                if (sniper != null && sniper.firedGrapnel)
                {
                    GrapnelProjectileObj grapnel = sniper.grapnel;
                    if (!grapnelCircle.Contains(grapnel.Position) && grapnel.grapnelTarget == null)
                    {
                        // Go back to the sniper
                        grapnel.GrapnelTarget(grapnel.Position);
                    }
                }
            }

            // Other active real enemies are corrected using their own collision ellipses.
            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
            for (int i = 0; i < arenaScreen.currentAndGlobalEnemyArray_count; i++)
            {
                EnemyObj enemy = arenaScreen.currentAndGlobalEnemyArray[i];
                if (enemy != this && enemy.Active && !enemy.isNotEnemy)
                {
                    Vector2 mtd = enemy.collisionEllipse.InvertedMTD(m_innerRingEllipse);
                    enemy.Position -= mtd;
                }
            }
        }

        /// <summary>
        /// Left empty, so base physics never moves the boss.
        /// </summary>
        public override void UpdatePhysics(float elapsedSeconds)
        {

        }

        #endregion

        #region Drawing
        /// <summary>
        /// After the base list is built, every layered sprite drawn below the boss's layer is also
        /// added to the occlusion list.
        /// </summary>
        protected override void UpdateOcclusionList()
        {
            base.UpdateOcclusionList();

            LinkedList<GameObj> layeredObjList = Game.SpriteManager.GetActiveObjList(SpriteEnum.SpriteLayered);

            foreach (GameObj obj in layeredObjList)
            {
                if (obj.Layer < Layer)
                {
                    m_occlusionObjList.Add(obj);
                }
            }
        }

        /// <summary>
        /// The sway is added to Y only for the base draw, then restored, so collisions and ring
        /// positions use the unswayed Y.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (forceDrawRings)
            {
                m_upperRing.Draw(camera, elapsedSeconds);
            }

            float oldY = Y;
            Y += m_ySway;
            base.Draw(camera, elapsedSeconds);
            Y = oldY;

            if (forceDrawRings)
            {
                m_lowerRing.Draw(camera, elapsedSeconds);
            }
        }
        
        /// <summary>
        /// Sends the sun away unless it is already leaving. The death sequence calls it.
        /// </summary>
        public void KillSun()
        {
            if (!m_sunGoingAway)
                SummonSunAway();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Left empty, so the boss draws no shadow.
        /// </summary>
        public override void DrawShadow(Camera2D camera, float elapsedSeconds)
        {

        }

        /// <summary>
        /// Reapplies fixed facing and forced knockdown after the base reset.
        /// </summary>
        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            base.Reset(resetDeathState, stopAllTweens);
            LockFlip = true;
            forceKnockdown = true;
        }

        /// <summary>
        /// A living boss ignores knockdowns. At zero health this stops the sun flares and starts
        /// the death animation.
        /// </summary>
        public override void Knockdown(IDamageObj attacker)
        {
            if (CurrentHealth <= 0)
            {
                m_fireSunFlares = false;
                NotifyRunDeathAnimation(attacker as GameObj);
            }
        }

        /// <summary>
        /// Calls Tween.StopAllContaining on this boss with DO_NOT_STOP_ID, and removes pending
        /// crater reticles and timer labels by their tag, before the base death logic runs.
        /// </summary>
        public override void RunDeathAnimation(GameObj attacker)
        {
            Tween.StopAllContaining(this, DO_NOT_STOP_ID, false);
            Game.SpriteManager.StopAllContaining("CraterExplosion");
            Game.TextManager.StopAllContaining("CraterExplosion");
            base.RunDeathAnimation(attacker);
        }

        /// <summary>
        /// A reported change sets m_changingStates, which reduces damage until the next phase is
        /// applied.
        /// </summary>
        public override bool PerformGoldDropCheck()
        {

            bool changedPhase = base.PerformGoldDropCheck();

            if (changedPhase)
            {
                m_changingStates = true;
            }
            return changedPhase;
        }

        /// <summary>
        /// During a phase change damage is cut to a quarter: 200 becomes 50.
        /// </summary>
        public override float GetTotalDamageDealt(IDamageObj damageObj, float dmgOverride = -1)
        {
            float totalDamage = base.GetTotalDamageDealt(damageObj, dmgOverride);

            if (m_changingStates)
            {
                return totalDamage*0.25f;
            }

            return totalDamage;
        }

        /// <summary>
        /// Runs once, guarded by IsDisposed. It clears and drops the lists, disposes the rings,
        /// sun, blocks and sets, stops every held sound immediately, then disposes the base.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                SUMMON_LIST.Clear();
                SUMMON_LIST = null;

                SUMMON_LIST2.Clear();
                SUMMON_LIST2 = null;

                Array.Clear(m_healthLBMod, 0, m_healthLBMod.Length);
                m_healthLBMod = null;

                DisposeHelper(m_upperRing);
                m_upperRing = null;

                DisposeHelper(m_lowerRing);
                m_lowerRing = null;

                DisposeHelper(m_sunContainer);
                m_sunContainer = null;

                DisposeHelper(m_meleeLB);
                m_meleeLB = null;

                DisposeHelper(m_melee2LB);
                m_melee2LB = null;

                DisposeHelper(m_melee3LB);
                m_melee3LB = null;

                DisposeHelper(m_melee4LB);
                m_melee4LB = null;

                DisposeHelper(m_projectileLB);
                m_projectileLB = null;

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

                DisposeHelper(m_switchMode4LB);
                m_switchMode4LB = null;

                DisposeHelper(m_switchMode5LB);
                m_switchMode5LB = null;

                DisposeHelper(m_summonEnemiesLS);
                m_summonEnemiesLS = null;

                DisposeHelper(m_windPushLS);
                m_windPushLS = null;

                DisposeHelper(m_groundAttackLS);
                m_groundAttackLS = null;

                DisposeHelper(m_groundAttackSlowLS);
                m_groundAttackSlowLS = null;

                DisposeHelper(m_explosionAttackLS);
                m_explosionAttackLS = null;

                DisposeHelper(m_explosionAttackSlowLS);
                m_explosionAttackLS = null;

                DisposeHelper(m_lightningStrikeLS);
                m_lightningStrikeLS = null;

                DisposeHelper(m_lightningStormLS);
                m_lightningStormLS = null;

                DisposeHelper(m_slowEffectLS);
                m_slowEffectLS = null;

                DisposeHelper(m_empowerEnemiesLS);
                m_empowerEnemiesLS = null;

                DisposeHelper(m_ringShrinkLS);
                m_ringShrinkLS = null;

                DisposeHelper(m_silenceEffectLS);
                m_silenceEffectLS = null;

                DisposeHelper(m_sunAttackLS);
                m_sunAttackLS = null;

                DisposeHelper(m_crossFireAttackLS);
                m_crossFireAttackLS = null;

                DisposeHelper(m_summonBossLS);
                m_summonBossLS = null;

                DisposeHelper(m_lastMediumLSExecuted);
                m_lastMediumLSExecuted = null;

                DisposeHelper(m_lastMassiveLSExecuted);
                m_lastMassiveLSExecuted = null;

                // Stop any sounds still playing.
                GameController.soundManager.StopEvent(m_lightningRecticleMarkSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                // IMMEDIATE stops the held sound instances at once. Each reference is then set to
                // null.
                m_lightningRecticleMarkSFX = null;
                GameController.soundManager.StopEvent(m_lightningStrikeSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_lightningStrikeSFX = null;

                GameController.soundManager.StopEvent(m_sunCastSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_sunCastSFX = null;

                for (int i = 0; i < m_sunFlareSFXList.Count; i++)
                {
                    GameController.soundManager.StopEvent(m_sunFlareSFXList[i], FMOD.Studio.STOP_MODE.IMMEDIATE);
                    m_sunFlareSFXList[i] = null;
                }
                m_sunFlareSFXList.Clear();
                m_sunFlareSFXList = null;

                m_sunFlareList.Clear();
                m_sunFlareList = null;

                GameController.soundManager.StopEvent(m_craterSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_craterSFX = null;

                GameController.soundManager.StopEvent(m_fireballSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_fireballSFX = null;
                GameController.soundManager.StopEvent(m_shrinkSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_shrinkSFX = null;

                base.Dispose();
            }
        }

        #endregion
    }
}
