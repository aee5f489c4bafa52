/*
 * Declares value types shared across the game: two plain-data structs and a set of enums that name
 * game entities, states and options. There is no logic, shared state or required call order. The
 * types connect only by reference: ConfigFileStruct stores a LanguageType and a CrownType declared
 * further down, and ProjectileData holds several Vector2 fields from the XNA framework namespace
 * imported above. Most enums number their members implicitly from zero, so a member's position
 * fixes its integer value; the enums with explicit or shifted values are noted where they appear.
 */
using Microsoft.Xna.Framework;

namespace Brawler2D
{
	/// <summary>
	/// A mutable struct of public fields. Assigning it or passing it by value copies every field,
	/// so edits to the copy leave the original unchanged. A default instance has zero sizes, port
	/// and volumes, false flags and null strings, and both enum fields are at their zero members.
	/// </summary>
	public struct ConfigFileStruct
	{
		public int screenWidth;
		public int screenHeight;
		public byte screenMode;
		public float musicVolume;
		public float sfxVolume;
		public bool enableDirectInput;
		public string saveDirectory;
		public string configSaveDirectory;
		public string debugSoundDirectory;
		public string debugLevelName;
		public bool runNewGameTutorial;
		public int port;
		public bool autoHost;
		public string hostIp;
		public LanguageType languageType;
		public CrownType showCrown;
		public bool disableEffects;
        public bool enableVsync;
    }

    public enum ArenaHazard
    {
        LaserEffect,
        FireLaser,
        ArtilleryStrike,
        StatusEffect,
    }

    public enum EquipmentSlotType
    {
        ButtonX,
        ButtonY,
        ButtonA,
        ButtonB,
        ButtonR,
    }

    public enum EquipmentType
    {
        /// <summary>
        /// None is 0, followed by sixteen members for each of the four prefixes, four per line.
        /// That makes SNP_BasicShot 1, FTR_BasicAttack 17, TNK_BasicAttack 33, ENG_BasicAttack 49
        /// and ENDOFLINE 65, one past the last real entry. Inserting a member anywhere but just
        /// before ENDOFLINE shifts the value of every member after it.
        /// </summary>
        None,
        SNP_BasicShot, SNP_PierceShot, SNP_PowerShot, SNP_FastShot,
        SNP_BasicBomb, SNP_BigBomb, SNP_RiskBomb, SNP_ReviveBomb,
        SNP_BasicHook, SNP_PassHook, SNP_GroundHook, SNP_KillHook,
        SNP_BasicEmpower, SNP_BombEmpower, SNP_TripleEmpower, SNP_KillEmpower,
        FTR_BasicAttack, FTR_VampAttack, FTR_HeavyAttack, FTR_FlameAttack,
        FTR_BasicLeap, FTR_AirLeap, FTR_PullLeap, FTR_MiniLeap,
        FTR_BasicCounter, FTR_LargerCounter, FTR_RiskCounter, FTR_RangeCounter,
        FTR_BasicSpin, FTR_FastSpin, FTR_PullSpin, FTR_ChargeSpin,
        TNK_BasicAttack, TNK_SpinAttack, TNK_WindAttack, TNK_UnstopAttack,
        TNK_BasicShield, TNK_SpikeShield, TNK_TowerShield, TNK_TitanShield,
        TNK_BasicDash, TNK_BigDash, TNK_TeleDash, TNK_UnstopDash,
        TNK_BasicShout, TNK_LargeShout, TNK_FreezeShout, TNK_InvulnShout,
        ENG_BasicAttack, ENG_MultiAttack, ENG_StrongAttack, ENG_SemiAttack,
        ENG_BasicBigShot, ENG_FastBigShot, ENG_SplashBigShot, ENG_ReloadBigShot, 
        ENG_BasicRoll, ENG_SlowRoll, ENG_SpeedRoll, ENG_ReloadRoll,
        ENG_BasicDrone, ENG_MultiDrone, ENG_StunDrone, ENG_AirDrone,
        ENDOFLINE
    }

    public enum EquipmentState
    {
        /// <summary>
        /// Values run from 0 (NotOwned) to 4 (Mastered) in declaration order, so reordering members
        /// changes any stored or compared number.
        /// </summary>
        NotOwned,
        BlueprintOwnedButNotSeen,
        BlueprintOwned,
        OwnedButNotMastered,
        Mastered,
    }

    public enum MenuType
    {
        None,
        Join,
        CharacterSelect,
        Ready,
        Locked,
        CreateProfile,
        SelectProfile,
        NetworkJoin
    }

    /// <summary>
    /// Each member is a single bit, from AltLeft at bit 0 to Menu_Invite at bit 31, so several
    /// actions fit in one int mask: combine them with | and test them with &amp;. For example, Left
    /// | Up is 32768 + 131072 = 163840. All 32 bits of the int are in use. The enum has no Flags
    /// attribute, so ToString on a combined value prints the number rather than member names.
    /// </summary>
    public enum PlayerAction
    {
        AltLeft = 1, // 0000001 = 1
        AltRight = 2, // 0000010 = 2
        AltUp = 4,
        AltDown = 8,
        Attack = 16,
        SpellB = 32,
        SpellY = 64,
        SpellA = 128,
        SpecialR = 256,
        SpecialL = 512,
        SpecialL3 = 1024,
        SpecialR3 = 2048,
        SwapPlayerClass = 4096,
        TriggerL = 8192,
        Pause = 16384,
        Left = 32768,
        Right = 65536,
        Up = 131072,
        Down = 262144,
        Menu_Confirm = 524288,
        Menu_Cancel = 1048576,
        Menu_Left = 2097152,
        Menu_Right = 4194304,
        Menu_Up = 8388608,
        Menu_Down = 16777216,
        Menu_AltLeft = 33554432,
        Menu_AltRight = 67108864,
        Menu_AltUp = 134217728,
        Menu_AltDown = 268435456,
        Menu_Delete = 536870912,
        Menu_ProfileLetterDelete = 1073741824,
        /// <summary>
        /// Bit 31 is the sign bit of the underlying int, which is why the literal is negative. Any
        /// mask that contains this member is a negative int, so only a bitwise &amp; against the
        /// member shows whether it is present.
        /// </summary>
        Menu_Invite = -2147483648, //  10000000000000000000000000000000 0x80000000
    }

	public enum LoadingTransitionType
	{
		None,
		PlateSlideRandom,
		PlateSlideRandomShort,
		PlateSlideRandomLong,
        Fade,
        FadeWhite,
        CloudZoomIn,
        CloudZoomOut,
	}

    public enum PlayerSpawnAnimType
    {
        None,
        Instant,
        JumpInJumpOut,
        JumpInOnly,
        JumpInPose,
        Downed,
        Downed_RandomDuration,
    }

    public enum EnemySpawnAnimType
    {
        None,
        Jump,
        Teleport,
        TeleportWithPillar,
        Summon,
        Grow,
    }

    public enum DialogueDisplayType
    {
        None,
        PlayOnce,
        PlayAlways,
        NeverPlay,
        /// <summary>
        /// Max is 4, one past NeverPlay.
        /// </summary>
        Max
    }

    public enum AxisLock
    {
        Centre,
        Left,
        Right,
        Top,
        Bottom,
    }

    /// <summary>
    /// Has no constructor of its own. A default instance therefore has a null SpriteName, zero
    /// Vector2 fields including Speed and Scale, zero numbers and every flag false, and any field
    /// not set explicitly keeps that value. As a struct it is copied whole on assignment.
    /// </summary>
    public struct ProjectileData
    {
        public string SpriteName;
        public Vector2 SourceAnchor;
        public float AngleOffset;
        public Vector2 Angle;
        public float RotationSpeed;
        public float Damage;                            //Amount of damage to do! 
        public Vector2 Speed;                           //How fast does it go?
        public Vector2 Scale;                           //How big it's the sprite? 
        public bool collidesWithCollHullTerrainBox; //Does it collide with collhulltiles? 
        public float Lifespan;                          //How long before it disappears on its own? 
		public float TurnSpeed;
		public float StartingRotation;
		public bool Weighted;
		public bool DestroyOnCollision;
        public bool canStun;
        public bool destroyOnAnimationEnd;
        public int stunStr;
        public int knockdownStr;
        public StatusEffect statusEffect;
        public int aggroRaise;                          //Amount the enemy becomes focused her when hit
        public bool forceKnockdown;                     //Knocks down player even if they have a sheild
        public bool checkForSameTypes;                  //Will the sprite collide with similar sprites?
        public bool followFlipOrientation;              //Will the attack flip when player flips?
        public bool followOrientation;                  //Will the attack rotate when player rotates?
        public bool collidesWithCharacterTerrainBox; //does the projectile collide with CharacterTerrainBoundaryBox Tiles? 
        public bool destroyedByProjectiles;             //does the projectile get destroyed by other projectiles?
        public bool canReflect;                         //can this projectile be reflected?
        public bool disableOnSpawnCollisionCheck;      //does the projectile disable projectiles from immediately colliding with it?
        public bool hasShadow;                          //does the projectile have a shadow?
        public Vector2 shadowOffset;                    //shadow's offset the the hook
    };

    public enum ProjectileType
    {
        None,
        Medic_BulletShell,
        MineRadius_TriggerPlayer,
        MineRadius_TriggerEnemy,
        MineRadius_TriggerAll,
        Scorpion_Spike,
        BlackMask_Orb,
    };

    /// <summary>
    /// Values are explicit and not consecutive (0, 1, 2, 10, 100, 500, 1000). Casting an int that
    /// lies between them, such as 5, gives a value that matches no named member, and the members
    /// cannot serve as a dense array index.
    /// </summary>
    public enum ItemDropType
    {
        None = 0,
        Medpack = 1,
        Potion = 2,
        Coin = 10,
        LargeCoin = 100,
        GoldTablet = 500,
        GoldBlock = 1000,
    }

    public enum ItemDropEnum
    {
        Item,
        Blueprint,
    }

    /// <summary>
    /// All is 3, which equals Players | Enemies (1 | 2). A bitwise &amp; of All with Players or
    /// with Enemies is therefore non-zero, just as it is for that member alone.
    /// </summary>
    public enum AttackAffectType
    {
        None = 0,
        Players = 1,
        Enemies = 2,
        All = 3,
    }

    public enum AttackDmgType
    {
        None = 0,
        Strength = 1,
        Intelligence = 2,
    }

    public enum CharacterState
    {
        Idle,
        Walking,
        Reviving,
        Dodging,
        Spell,
        Attacking,
        KnockedDown,
        Stunned,
        Dying,
        /// <summary>
        /// The regular states run from 0 (Idle) to 8 (Dying) by implicit numbering. NULL is pinned
        /// at 99, so states added after Dying leave NULL's value unchanged until their numbering
        /// would reach 99.
        /// </summary>
        NULL = 99,
    }

    public enum AchievementType
    {
        None,
        BOSS_MINOTAUR,
        BOSS_TURTLE,
        BOSS_SCORPION,
        BOSS_CRONUS,
        BOSS_CHARON,
        BOSS_PROMETHEUS,
        END_FALSE,
        STONE_ONE,
        STONE_SNOW,
        STONE_FOREST,
        STONE_DESERT,
        STONE_STYX,
        STONE_TARTARUS,
        COMPUTER_ONE,
        COMPUTER_META_W1,
        COMPUTER_META_W2,
        COMPUTER_META_W3,
        COMPUTER_META_W4,
        COMPUTER_META_W5,
        COMPUTER_META_W99,
        CAVE_ENTER,
        END_TRUE,
        TROPHY_CAT,
        TROPHY_DOG,
        LEVEL_CHALLENGES_ALL,
        END_DECISION,
        END_TWO,
        TROPHY_ALL,
        EQUIPMENT_ONE,
        EQUIPMENT_ALL,
        MASTERY_ONE,
        MASTERY_FIVE,
        CLASS_SKILLS_ALL,
        TROPHY_IOU,
        SECRET_MULTICLASS,
        COMBO_AIR_CRIT,
        /// <summary>
        /// MAX is 37, equal to the number of members before it, None included.
        /// </summary>
        MAX
    }

    public enum CrownType
    {
		/// <summary>
		/// These explicit values match what implicit numbering would give. Because Hidden is 0, it
		/// is the value of any unset CrownType, such as showCrown in a default ConfigFileStruct.
		/// </summary>
		Hidden = 0,
		OneCrownOff = 1,
        OneCrownOn = 2,
        TwoCrownsOff = 3,
        TwoCrownsOn = 4
    }

    public enum CameraTargetType
    {
        LastKilledPlayer,
        LastHitPlayer,
        LastKilledEnemy,
        LastHitEnemy,
    }

    public enum ChestType
    {
        Basic,
        Rare,
        Boss,
        Special,
        BossDud
    }

    public enum ClassType
    {
        None,
        Engineer,
        Fighter,
        Sniper,
        Tank,
        /// <summary>
        /// None is 0, the four classes take 1 to 4, and CLASS_MAX is 5.
        /// </summary>
        CLASS_MAX
    }

    public enum CollisionIDType
    {
        None,
        NPC, //NPCs and their bounding boxes
        Player, //Players and their bounding boxes
        NPCWall, //Terrain and object bounding boxes, CharacterTerrainBoundaryBox tiles
    }

    public enum GameType
    {
        /// <summary>
        /// Numbering starts at 164 rather than 0, so GAME_ARROW is 165, GAME_FIREBALL 166 and
        /// GAME_MAX 167. A default GameType (0) matches no member, not even GAME_NONE.
        /// </summary>
        GAME_NONE = 164,


        // Normal level tags.
        GAME_ARROW, // for testing of levels.
        GAME_FIREBALL,

        GAME_MAX
    }

    /// <summary>
    /// A list of IDs for all enemies in the game.
    /// </summary>
    public enum EnemyType
    {
        /// <summary>
        /// None is 0 and each later member is one more than the one before, so Enemy_Leech_Basic is
        /// 1. Blank lines and section comments do not affect the numbering, and inserting a member
        /// shifts the value of every member after it.
        /// </summary>
        None,

        //BASIC ENEMIES
        Enemy_Leech_Basic,
        Enemy_Leech_Advanced,
        Enemy_Leech_Expert,
        Enemy_Leech_Miniboss,
        Enemy_BigLeech,

        Enemy_BlackMask_Basic,
        Enemy_BlackMask_Advanced,
        Enemy_BlackMask_Expert,
        Enemy_BlackMask_Miniboss,

        Enemy_Hoplite_Basic,
        Enemy_Hoplite_Advanced,
        Enemy_Hoplite_Expert,
        Enemy_Hoplite_Miniboss,
        Enemy_Hoplite_Miniboss2,

        Enemy_Artillerist_Basic,
        Enemy_Artillerist_Advanced,
        Enemy_Artillerist_Expert,
        Enemy_Artillerist_Miniboss,

        Enemy_Minitaur_Basic,
        Enemy_Minitaur_Advanced,
        Enemy_Minitaur_Expert,
        Enemy_Minitaur_Miniboss,

        Enemy_ShieldKnight_Basic,
        Enemy_ShieldKnight_Advanced,
        Enemy_ShieldKnight_Expert,
        Enemy_ShieldKnight_Miniboss,

        Enemy_MGTurret_Basic,
        Enemy_MGTurret_Advanced,
        Enemy_MGTurret_Expert,
        Enemy_MGTurret_Miniboss,

        Enemy_Buffer_Basic,
        Enemy_Buffer_Advanced,
        Enemy_Buffer_Expert,
        Enemy_Buffer_Miniboss,

        Enemy_Sniper_Basic,
        Enemy_Sniper_Advanced,
        Enemy_Sniper_Expert,
        Enemy_Sniper_Miniboss,

        Enemy_GiantBrute_Basic,
        Enemy_GiantBrute_Advanced,
        Enemy_GiantBrute_Expert,
        Enemy_GiantBrute_Miniboss,

        Enemy_Spinner_Basic,
        Enemy_Spinner_Advanced,
        Enemy_Spinner_Expert,
        Enemy_Spinner_Miniboss,

        Enemy_Sparker_Basic,
        Enemy_Sparker_Advanced,
        Enemy_Sparker_Expert,
        Enemy_Sparker_Miniboss,

        Enemy_Grenadier_Basic,
        Enemy_Grenadier_Advanced,
        Enemy_Grenadier_Expert,
        Enemy_Grenadier_Miniboss,

        Enemy_Lycaon_Basic,
        Enemy_Lycaon_Advanced,
        Enemy_Lycaon_Expert,
        Enemy_Lycaon_Miniboss,
        Enemy_Lycaon_Miniboss2,

        Enemy_TimeBomb_Basic,
        Enemy_TimeBomb_Advanced,
        Enemy_TimeBomb_Expert,
        Enemy_TimeBomb_Miniboss,
        Enemy_TimeBomb_Miniboss2,

        Enemy_Hexxer_Basic,
        Enemy_Hexxer_Advanced,
        Enemy_Hexxer_Expert,
        Enemy_Hexxer_Miniboss,

        Enemy_Homing_Bomb,

        Enemy_Key_1,
        Enemy_Key_2,
        Enemy_Key_3, 
        Enemy_Key_4,

        Enemy_Key_Small_Hoplite,
        Enemy_Key_Small_Sparker,
        Enemy_Key_Small_Artillerist,
        Enemy_Key_Small_Minitaur,
        Enemy_Key_Small_Leech,
        Enemy_Key_Small_Grenadier,
        Enemy_Key_Small_Lycaon,
        Enemy_Key_Small_Spinner,
        
        // BOSSES
        Boss_Minotaur,
        Boss_Minotaur_Advanced,
        Boss_Scorpion,
        Boss_Scorpion_Advanced,
        Boss_Turtle,
        Boss_Turtle_Advanced,
        Boss_Turtle_Expert,
        Boss_Charon,
        Boss_Charon_Clone, 
        Boss_Cronus,
        Boss_Prometheus,
        /// <summary>
        /// Takes the value 93 by position: 81 regular enemies and keys follow None, then eleven
        /// bosses end with Boss_Prometheus at 92. Members declared before it have lower values;
        /// Boss_Charon_Dementia and every member after it have higher ones.
        /// </summary>
        ENEMY_COUNTABLE_INDEX_1,
        Boss_Charon_Dementia,

        // BASIC ENEMIES
        Enemy_WallCannon_Basic,
        Enemy_WallCannon_Advanced,
        Enemy_WallCannon_Expert,
        Enemy_WallCannon_Miniboss,
        Enemy_Prometheus_Sitting,
        Boss_Sun,
        Enemy_Sun_Basic,
        Hazard_SpikeTrap_Floor,
        Hazard_Spike_Floor,
        Hazard_Spike_Block,
        Hazard_Acid,



        //EXTRA ENEMIES
        Enemy_Dummy_Basic,
        Enemy_Dummy_Advanced,
        Enemy_Dummy_Expert,
        Enemy_Landmine_Basic,
        Enemy_Landmine_Advanced,
        Enemy_Landmine_Expert,
        Enemy_Landmine_Minotaur,

        Enemy_Signpost_Basic,
        Enemy_Signpost_Tiny,

        Enemy_Prometheus_Computer,

        Enemy_Cat_Basic,
        Enemy_Cat_Flying,

        Enemy_Dog_Basic,

        Chest_Basic,
        Chest_Advanced,
        Chest_Expert,
        Chest_ExpertDud,
        Chest_Special,
        Breakable_Barrel_Basic,
        Breakable_ForceWallTile_Basic,
        Breakable_WallTile_Basic,
        Breakable_WallTile2_Basic,
        Breakable_WallTile3_Basic,
        Breakable_WallTileTown_Basic,
        Breakable_WallTileTown2_Basic,
        Breakable_WallTileTown3_Basic,
        Breakable_WallTileForest_Basic,
        Breakable_WallTileForest2_Basic,
        Breakable_WallTileForest3_Basic,
        Breakable_WallTileDesert_Basic,
        Breakable_WallTileDesert2_Basic,
        Breakable_WallTileDesert3_Basic,
        Breakable_WallTileCrystalBlue_Basic,
        Breakable_WallTileCrystalRed_Basic,
        Breakable_WallTileCrystalGreen_Basic,
        Breakable_WallTileCrystalYellow_Basic,

        Breakable_Grass_Basic,
        Breakable_Grass2_Basic,
        Breakable_Grass3_Basic,
        Breakable_Grass4_Basic,

        Breakable_Debris_Basic,
        Breakable_BalloonBlue_Basic,
        Breakable_BalloonRed_Basic,
        Breakable_BalloonGreen_Basic,
        Breakable_BalloonYellow_Basic,
        Breakable_Bag_Basic,
        Breakable_SnowMound_Basic,
        Breakable_TreeTrunk_Basic,
        Hazard_FloorTrap_Basic,
        Breakable_Campfire_Basic,
        Breakable_ElectricFan_Basic,

        // Allied NPCs
        Enemy_Minitaur_Friendly,
        Enemy_Hoplite_Friendly,
        Enemy_Artillerist_Friendly,

        // Monoliths
        Monolith_1,
        Monolith_2,
        Monolith_3,
        Monolith_4,

        /// <summary>
        /// ENEMY_MAX is 164, one past Monolith_4 at 163, so it equals the count of members before
        /// it, None included.
        /// </summary>
        ENEMY_MAX,
    }

    /// <summary>
    /// Stores the different screen display types
    /// </summary>
    public enum DisplayType
    {
        Windowed,
        WindowedBorderless,
        Fullscreen,
        FullscreenBorderless,
    };

    public enum LoadingSlideType
	{
		Horizontal,
		Vertical,
		Star,
	}

    /// <summary>
    /// Unlike the single-bit PlayerAction, these are consecutive codes from 0 to 36, set
    /// explicitly. OR-ing them does not give a distinct combination: DIE | REVIVE is 3, the value
    /// of RADIO_STOP.
    /// </summary>
    public enum PlayerActions
    {
        HELP = 0,
        DIE = 1,
        REVIVE = 2,
        RADIO_STOP = 3,
        SILENCED = 4,
        RunCDAnimationA = 5,
        RunCDAnimationNoA = 6,
        Exhausted = 7,
        YBrokenShield = 8,
        YNonBrokenShield = 9,
        ChangeShieldStateOut = 10,
        ChangeShieldStateIn = 11,
        ARunning = 12,
        ANoRunning = 13,
        BNoShieldOut = 14,
        FighterAttack = 15,
        CounterAttack = 16,
        BSpinAttack = 17,
        BNoSpinAttack = 18,
        AJumpAttack = 19,
        AttackIsReloading = 20,
        AttackIsNotReloading = 21,
        EngineerAttack = 22,
        DodgeRoll = 23,
        RDodging = 24,
        RNoDodging = 25,
        RFullAmmo = 26,
        BTurretAttack = 27,
        YBigAttack = 28,
        YReloading = 29,
        EmpoweredShot = 30,
        SniperAttack = 31,
        SniperGrapnel = 32,
        SniperMine = 33,
        TriggerMine = 34,
        MineGrapnel = 35,
        FAKE_DEAD = 36
    };

    public enum LanguageType
    {
        /// <summary>
        /// English is 0, so it is the languageType of a default ConfigFileStruct.
        /// </summary>
        English,
        French,
        German,
        Russian,
        Chinese_Simp,
        Portuguese_Brazil,
        Spanish_Spain,
        /// <summary>
        /// MAX is 7, the number of languages above it.
        /// </summary>
        MAX,
    }
}
