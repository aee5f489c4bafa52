/*
 * Sets up a boss enemy's tuning values, runtime state, construction, content loading and data
 * initialization. The constructor sets identity, sound event paths, a stick-slam frame sound, two
 * logic blocks and the status-effect list. LoadContent is an iterator that yields null between
 * loading steps: first the sprite sheets for the summon list, then generation of the summonable
 * enemies, then 88 preloaded breakable wall tiles, and finally the base content. InitializeData
 * runs the base initialization first, then captures the resulting defenses and scale and applies
 * this class's overrides for attack range, explosion scale, summon cap and attempt duration.
 */
using System.Collections.Generic;
using Brawler2D;
using JalmeVik;
using FMOD;
using FMOD.Studio;
using InputSystem2;
using Microsoft.Xna.Framework;
using SpriteSystem2;
using Steamworks;
using Tweener;

namespace Brawler2D
{
    public partial class Boss_Prometheus : Occlusion_EnemyObj, IGoldDropEnemyObj, IDodgableObj
    {
        private const int m_summonedWallLevelDifference = -13;
        /// <summary>
        /// Together with MAX_SUMMON_DISTANCE this bounds a band from 400 to 750 units, so the
        /// minimum must stay below the maximum.
        /// </summary>
        private const float MIN_SUMMON_DISTANCE = 400f;
        private const float MAX_SUMMON_DISTANCE = 750f;

        /// <summary>
        /// Holds the index returned by GenerateRPEnemies in LoadContent; it stays 0 until
        /// LoadContent has been enumerated that far.
        /// </summary>
        private int m_summonListIndex;
        /// <summary>
        /// Eighteen entries, a Basic and an Advanced variant for each of nine enemy families. The
        /// same list goes to LoadEnemiesSpriteSheetsIfNeeded and then to GenerateRPEnemies, so any
        /// type added here has its sprite sheet loaded before generation.
        /// </summary>
        private List<EnemyType> SUMMON_LIST = new List<EnemyType>
        {
            EnemyType.Enemy_Artillerist_Basic,
            EnemyType.Enemy_Artillerist_Advanced,
            EnemyType.Enemy_BlackMask_Basic,
            EnemyType.Enemy_BlackMask_Advanced,
            EnemyType.Enemy_Grenadier_Basic,
            EnemyType.Enemy_Grenadier_Advanced,
            EnemyType.Enemy_Hoplite_Basic,
            EnemyType.Enemy_Hoplite_Advanced,
            EnemyType.Enemy_Lycaon_Basic,
            EnemyType.Enemy_Lycaon_Advanced,
            EnemyType.Enemy_MGTurret_Basic,
            EnemyType.Enemy_MGTurret_Advanced,
            EnemyType.Enemy_Sniper_Basic,
            EnemyType.Enemy_Sniper_Advanced,
            EnemyType.Enemy_Sparker_Basic,
            EnemyType.Enemy_Sparker_Advanced,
            EnemyType.Enemy_Spinner_Basic,
            EnemyType.Enemy_Spinner_Advanced,
        };

        //STARTING VALUES
        private int m_summonLevelDifference = 6;
        /// <summary>
        /// Assigned to maxRPEnemySummonValue during InitializeData, so changing this field after
        /// initialization does not reassign that value.
        /// </summary>
        private float m_maxEnemySummonValue = 5;

        //ANO VARIABLES
        protected float m_castSpellTellDelay = 1.25f;

        protected float m_spellSpreadDuration = 3f;
        protected float m_spellWallDuration = 1f;

        protected float m_spellWallCD = 36;
        protected float m_spellSpreadCD = 26;

        protected float m_anoCastShoutDuration = 1f;
        /// <summary>
        /// Colour components are on a 0 to 255 scale, not 0 to 1, like the other colour fields
        /// here.
        /// </summary>
        protected Vector3 m_AnoColour = new Vector3(45f, 100f, 205f);
        protected float m_goCastShoutDuration = 1f;
        protected Vector3 m_CeyoColour = new Vector3(220f, 95f, 95f);
        protected float m_ceyoCastShoutDuration = 2f;

        protected float m_dragonBulletActualCounter = 10;
        protected float m_dragonBulletActualDelay = 0.15f;
        protected float m_dragonBulletTurnSpeed = 72f;
        protected float m_dragonBulletSpeed = 290;
        protected float m_dragonBulletLifeSpan = 17;
        protected float m_dragonBulletScale = 3;
        /// <summary>
        /// A zero-sized box, as is m_superDragonSpawnBoxSize.
        /// </summary>
        protected Vector2 m_dragonSpawnBoxSize = new Vector2(0, 0);
        protected float m_dragonTeleportScale = 2;

        protected float m_superDragonBulletActualCounter = 100;
        protected float m_superDragonBulletActualDelay = 0.525f;
        protected float m_superDragonBulletTurnSpeed = 26f;
        protected float m_superDragonBulletSpeed = 145f;
        protected float m_superDragonBulletLifeSpan = 999f;
        protected float m_superDragonBulletScale = 3;
        protected Vector2 m_superDragonSpawnBoxSize = new Vector2(0, 0);
        protected float m_superDragonTeleportScale = 5;

        //GO VARIABLES
        protected Vector3 m_GoColour = new Vector3(30f, 175f, 55f);

        protected float m_castSymbolRisingDelay = 1.5f;
        protected float m_castSymbolRisingHeight = 50f;
        protected float m_castSymbolAppearanceDuration = 0.9f;
        protected float m_castSymbolTellDelay = 0.75f;
        protected float m_castSymbolInvulnDuration = 5f;
        protected float m_castSymbolScale = 2;

        protected float m_castOneSymbolGlobalCD = 39f;
        protected float m_castTwoSymbolGlobalCD = 45f;
        protected float m_castThreeSymbolGlobalCD = 51;
        /// <summary>
        /// Far larger than the one, two and three symbol cooldowns, which rise by 6 each (39, 45,
        /// 51).
        /// </summary>
        protected float m_castFourSymbolGlobalCD = 999999f;

        protected float m_symbolOffset = 250f;

        //TOH VARIABLES
        protected Vector3 m_TohColour = new Vector3(245f, 165f, 50f);

        protected float m_anoBuffDuration = 18f;

        protected float m_tohCastShoutDuration = 1f;

        protected float m_attemptDurationOverride = 1.25f;

        //MELEE VARIABLES
        protected Vector2 m_attackRangeXOverride = new Vector2(80f, 160f);

        protected Vector2 m_attackRangeYOverride = new Vector2(-60f, 60f);
        /// <summary>
        /// Three entries, each set to 1.
        /// </summary>
        private int[] m_attackLoops = new int[] {1, 1, 1};

        protected float m_comboAttackTellAnimSpeed = 11f;
        protected float m_comboAttackAnimSpeed = 24f;
        protected float m_comboAttackFinalAnimSpeed = 16f;

        protected float m_comboAttackPushAmount = 150f;
        protected float m_comboAttackFinalPushAmount = 200f;

        protected float m_comboAttackStartDelay = 0.65f;
        protected float m_comboAttackExitDelay = 1.15f;
        protected float m_comboAttackNextAttackDelay = 0.05f;

        protected float m_comboAttackFinalDelay = 0.5f;

        //ULTIMATE (FINAL) ATTACK VARIABLES
        protected float m_explodeStartDelay = 1.5f;

        protected float m_explosionKnockdownSpeedMod = 1.5f;
        protected float m_explosionKnockdownDistanceMod = 3f;

        /// <summary>
        /// Three entries, all 11; only index 0 is read, in InitializeData.
        /// </summary>
        private float[] m_explosionScaleSets = new float[] {11, 11, 11};
        /// <summary>
        /// Has no initializer, so it is 0 until InitializeData copies in m_explosionScaleSets[0].
        /// </summary>
        protected float m_explosionScale;
        protected float m_explosionAnimationSpeed = 24;
        protected float m_explodeDuration = 0.75f;
        protected float m_explodeExitDelay = 1f;
        protected float m_explodeCD = 22.5f;

        //WEAKNESS VARIABLES
        protected float m_woundedInvulnDuration = 5f;

        protected float m_woundedTellDelay = 0.75f;
        protected float m_woundedExitDelay = 0.25f;

        /// <summary>
        /// Has no initializer, like m_teleSlashTellDelay below, so both default to 0.
        /// </summary>
        protected float m_teleSlashWeaknessDuration;
        protected float m_teleSlashTellDelay;

        //HELPFUL ABILITY VARIABLES

        //TELEPORT
        protected float m_teleportTellDelay = 0.2f;

        protected float m_teleporterScale = 5;
        protected float m_teleporterAnimationSpeed = 24;

        protected float m_teleportPrometheusTellDelay = 0.25f;
        protected float m_teleporterInvisibleDuration = 1.25f;
        protected float m_teleportPrometheusExitDelay = 0.2f;

        /// <summary>
        /// X holds the smaller value (175) and Y the larger (350).
        /// </summary>
        protected Vector2 m_teleportRadius = new Vector2(175f, 350f);

        protected float m_simpleTeleportCD = 18;

        //TELE-SLASH
        protected float m_teleSlashCD = 12;

        //LIGHTNING STRIKE
        protected float m_lightningStrikeInitialDelay = 2f;

        protected float m_lightningStrikeTellDelay = 2f;
        protected float m_lightningStrikeExitDelay = 2.5f;
        protected float m_lightningStrikeWarningDelay = 1.5f;
        /// <summary>
        /// Both components are 0.
        /// </summary>
        protected Vector2 m_lightningStrikesDelay = new Vector2(0, 0);
        protected float m_lightningStrikeDelayPerLoop = 2.5f;
        protected int m_lightningStrikesPerLoop = 12;

        protected float m_lightningStrikeExplosionScale = 3;
        protected float m_lightningStrikeYOffset = -60f;

        //DASH ATTACK
        protected byte m_dashStunDefense = 20;

        /// <summary>
        /// Declared as a byte, as is m_dashStunDefense, so values are limited to 0 to 255.
        /// </summary>
        protected byte m_dashKnockdownDefense = 20;
        protected Vector2 m_dashAttackStartDelay = new Vector2(0, 0.1f);
        protected float m_dashAttackAnimationSpeed = 18f;
        protected float m_dashAttackDistance = 750f;
        protected float m_dashAttackSpeed = 725f;
        protected float m_dashAttackTellDelay = 1.05f;
        protected float m_dashAttackExitDelay = 1.25f;

        //JUMP ATTACK
        protected float m_jumpAttackLandTime = 1.15f;

        protected float m_jumpAttackTellDelay = 0.35f;
        protected float m_jumpAttackExitDelay = 0.85f;
        protected float m_jumpAttackIdleDelay = 0.1f;
        protected float m_jumpAttackShockwaveSize = 2.25f;
        protected float m_jumpAttackCD = 7.5f;

        //SUMMON SHIELDS
        protected float m_summonShieldCD = 18;

        protected float m_summonShieldHP = 0.02f;
        protected float m_summonShieldDelay = 0.15f;
        protected ShieldRotationType shieldType = ShieldRotationType.Switch;

        //TAP GROUND SUMMON
        protected float m_tapGroundTellDelay = 0.5f;

        protected float m_tapGroundExitDelay = 1f;
        /// <summary>
        /// Has no initializer and defaults to 0.
        /// </summary>
        protected float m_tapGroundSummonExitDelay;

        //DODGE VARIABLES
        protected float m_dodgeSpeed = 650f;

        protected float m_dodgeDistance = 375f;

        //GOLD DROP VARIABLES
        private float[] m_goldDropHealthValues = new float[] {0.75f, 0.5f, 0.25f};

        /// <summary>
        /// The getter returns the array itself, so a caller that writes entries changes this boss's
        /// values. The setter replaces the whole array. The default entries fall in steps of 0.25
        /// (0.75, 0.5, 0.25).
        /// </summary>
        public float[] goldDropHealthValues
        {
            get => m_goldDropHealthValues;
            set => m_goldDropHealthValues = value;
        }

        private float m_goldDropSummonValue = 15f;

        public float goldDropSummonValue
        {
            get => m_goldDropSummonValue;
            set => m_goldDropSummonValue = value;
        }

        protected float m_summonValueAmount = 2.5f;

        /// <summary>
        /// Holds the same three values as m_goldDropHealthValues but in a separate array, so
        /// changing one does not change the other. m_healthModIndex starts at 0, its first entry.
        /// </summary>
        private float[] m_healthLBMod = new float[] {0.75f, 0.5f, 0.25f};
        private int m_healthModIndex = 0;

        protected float m_invulnShieldDuration = 5f;

        private bool m_isDodging;

        public bool isDodging
        {
            get => m_isDodging;
            set => m_isDodging = value;
        }

        private float m_dodgeDistanceCounter = 0;
        private BrawlerSpriteObj m_jumpIndicator;
        /// <summary>
        /// Set in InitializeData from knockdownDefense, and m_storedStunDef from stunDefense, after
        /// the base initialization has run.
        /// </summary>
        private byte m_storedKnockdownDef;
        private byte m_storedStunDef;
        private BrawlerSpriteObj m_teleporterSprite;
        /// <summary>
        /// Created in the constructor, so it is non-null from construction onward.
        /// </summary>
        private List<float> m_storedStatusEffects;
        /// <summary>
        /// Captures ScaleX in InitializeData after the base initialization.
        /// </summary>
        private float m_storedScale;
        public bool castingSpell { get; set; }
        public bool castingSymbol { get; set; }
        public bool floating { get; set; }
        public bool wounded { get; set; }
        public bool applyWeakness { get; set; }
        /// <summary>
        /// Of the logic blocks declared here and on the next line, only m_switchLogicLB is
        /// constructed in the constructor; the others stay null until assigned.
        /// </summary>
        protected LogicBlock m_knockdownLB, m_meleeLB, m_melee2LB, m_projectileLB, m_projectile2LB, m_wanderLB, m_wander2LB, m_cooldownLB;
        protected LogicBlock m_switchLogicLB;

        private Boss_Prometheus.SymbolType m_currentSymbolType;
        private FMOD.Studio.EventInstance m_lightningSFX;
        private FMOD.Studio.EventInstance m_lightningMarkSFX;
        protected LogicBlock m_castFourSymbolLogicLB;

        private float m_symbolCastCounter = 0;
        private float m_spellCastCounter = 0;

        protected LogicSet m_summonShieldLogic;
        protected LogicSet m_comboAttack1Logic, m_comboAttack2Logic, m_comboAttack3Logic;
        protected LogicSet m_attackTell, m_attackExit, m_attack1, m_attack2, m_attack3;
        protected LogicSet m_dashAttackLogic, m_jumpAttackLogic, m_teleSlashLogic, m_genericDashAttackLogic, m_getUpTeleSlashLogic;
        protected LogicSet m_woundedLogic, m_genericTeleportLogic, m_simpleTeleportLogic, m_tapGroundLogic, m_explodeLogic;
        protected LogicSet m_castSymbolTellLogic, m_castSymbolAnoLogic, m_castOneSymbolLogic, m_castTwoSymbolLogic, m_castThreeSymbolLogic, m_castFourSymbolLogic, m_castSymbolExitLogic;
        protected LogicSet m_castSpellTellLogic;
        protected LogicSet m_castSpellWallLogic;
        protected LogicSet m_castSpellSpreadLogic;
        protected LogicSet m_castSpellExitLogic;
        protected LogicSet m_summonEnemiesLS;
        protected float m_spellDragonDuration;
        private float m_dragonBulletCounter;
        private float m_dragonBulletDelay;
        private float m_dragonBulletDelayCounter;
        private bool m_superCeyoActivated = false;
        private int m_superDragonInvisCounter = 0;
        private ProjectileObj m_previousDragonBullet;
        private ProjectileData m_dragonBulletProjData;
        private List<int> m_wallsList;
        private FMOD.Studio.EventInstance m_fireballLoopSFX;
        private float m_fireballLoopCounter = 0;
        private float m_fireballLoopTimer = 0;
        private FrameSound m_stickSlamFrameSound;
        protected bool m_changingStates = false;

        /// <summary>
        /// Passes the character name to the base constructor, then sets boss-specific identity,
        /// sound and display flags.
        /// </summary>
        public Boss_Prometheus(GameController game)
            : base(game, "Enemy_Prometheus_Character")
        {
            this.Name = "Prometheus";
            this.m_objType = 92;
            this.isBoss = true;
            // Both logic blocks created here use the same m_rng instance.
            this.m_switchLogicLB = new LogicBlock(this.m_rng);
            this.m_castFourSymbolLogicLB = new LogicBlock(this.m_rng);
            // Created empty here so the list can be added to without a null check.
            this.m_storedStatusEffects = new List<float>();
            this.showHealthBar = false;
            this.disableAirKnockdown = true;
            this.m_hitEvent = "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_hit";
            this.m_killEvent = "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_killed";
            // Created once and stored in a field, so the same FrameSound instance is kept for the
            // boss's lifetime.
            this.m_stickSlamFrameSound = new FrameSound((DisplayObj) this, 154, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_stick_slam", false);
            this.spawnAnimType = EnemySpawnAnimType.None;
        }

        /// <summary>
        /// Load all assets here and add them to the content manager
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            // Each step of the inner loader is passed on as a null yield, so the caller drives the
            // loading one step at a time. The whole summon list's sprite sheets are loaded before
            // GenerateRPEnemies below uses that list.
            foreach(object obj in Game.EnemyManager.LoadEnemiesSpriteSheetsIfNeeded(SUMMON_LIST)) yield return null;
            // The list and the number 5 go to the enemy manager, and the returned index is kept
            // for later summoning.
            m_summonListIndex = Game.EnemyManager.GenerateRPEnemies(SUMMON_LIST, 5);

            m_wallsList = new List<int>();
            // Preloads 88 wall tiles. For each one, the sprite-sheet enumeration is fully drained
            // before PreloadEnemy is called, and each returned index is kept in m_wallsList.
            for (int i = 0; i < 88; i++)
            {
                foreach (object obj in Game.EnemyManager.LoadEnemySpriteSheetIfNeeded(EnemyType.Breakable_WallTileForest2_Basic)) yield return null;
                int index = Game.EnemyManager.PreloadEnemy(EnemyType.Breakable_WallTileForest2_Basic, Vector2.Zero);
                // The flag is set through enemyArray using the index PreloadEnemy just returned,
                // so that index must be valid for the array.
                Game.EnemyManager.enemyArray[index].isPrometheusWall = true;
                m_wallsList.Add(index);
            }

            // Base content loads last, after the summons and wall tiles are prepared.
            foreach (object obj in base.LoadContent()) yield return null;
        }

        protected override void InitializeData()
        {
            // Runs first, so the assignments below override what the base sets, and the stored
            // defenses and scale capture the values the base produced.
            base.InitializeData();

            this.shadowWidth = 145f;
            // Collision ellipse width follows the shadow width, so both are 145.
            this.collisionEllipseWidth = shadowWidth;
            this.shadowYOffset = 80f;
            this.m_storedKnockdownDef = this.knockdownDefense;
            this.m_storedStunDef = this.stunDefense;
            this.m_storedScale = this.ScaleX;
            this.m_attackRangeX = this.m_attackRangeXOverride;
            this.m_attackRangeY = this.m_attackRangeYOverride;
            this.m_dodgeAnimationSpeed = 30f;
            this.immuneToStopAndDizzy = true;

            // Only the first of the three explosion scale sets is used here, so the starting scale
            // is 11.
            this.m_explosionScale = m_explosionScaleSets[0];

            // Copies the summon cap of 5 into the shared field.
            maxRPEnemySummonValue = m_maxEnemySummonValue;

            // Replaces the base attempt duration with 1.25.
            m_attemptDuration = m_attemptDurationOverride;
        }
    }
}
