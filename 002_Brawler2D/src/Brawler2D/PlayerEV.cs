/*
 * Holds the shared tuning numbers, colours and lookup data for the player classes, all gathered
 * into one class that other code reads from. Values declared const are fixed when the code is
 * compiled. The static fields (colours, vectors, a few floats and the two collections) can be
 * reassigned while the game runs, and every reader sees the change. PlayerData stays empty until
 * Initialize adds five class entries to it. objectiveList is a fixed, ordered array built the
 * first time the type is used. GetXPNeededToLevelUp turns a level into an XP threshold using two
 * of the constants, and GetColour maps a ClassType to one of four static colours, or to white for
 * anything else.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    /// <summary>
    /// Members are grouped by #region into character-wide values, then the Engineer, Fighter,
    /// Sniper and Tank blocks, then the collections, the XP formula, the colours, the instrument
    /// speeds and Initialize. Inside a class block, the ENG_, FTR_, SNP_ and TANK_ prefixes mark
    /// the per-skill entries for that class. Regions only fold text in the editor and have no
    /// effect on access or order of use.
    /// </summary>
    public class PlayerEV
    {
        /// <summary>
        /// This is the only instance field in the class, because every other member is const or
        /// static. It is therefore read through a PlayerEV object. Color is a struct, so each
        /// object holds its own copy, starting as red.
        /// </summary>
        public Color SNIPER_RISKMINE_COLOUR = Color.Red;

        #region Classnames
        /// <summary>
        /// C# does not allow a Vector2 to be const, so this pair is a mutable static field. Any
        /// assignment to it, or to its X or Y, is seen by every later reader for the rest of the
        /// run.
        /// </summary>
        public static Vector2 PLAYER_FLAVOUR_DELAY = new Vector2(8.5f, 14f);
        #endregion
        #region Character Globals
        // Animation speeds
        public const float SLEEPING_ANIMATION_SPEED = 7f;
        /// <summary>
        /// Coins are picked up from 775 units away, about 11.9 times the 65-unit medpack radius on
        /// the next line, so the two radii are not interchangeable.
        /// </summary>
        public const float COIN_COLLECTION_RADIUS = 775f;
        public const float MEDPACK_COLLECTION_RADIUS = 65f;
        public const float PLAYER_SHADOW_WIDTH = 50f;
        /// <summary>
        /// This is an int, unlike the float radii around it, so any arithmetic that mixes it with
        /// them promotes it to float.
        /// </summary>
        public const int STARTING_GOLD = 100;
        public const float COMBO_RESET_DURATION = 0.9f;

        // Pushcone help
        public const int PLAYER_PUSHCONE_DISTANCE = 265;
        /// <summary>
        /// The name marks this as a half-angle, so the whole push cone is twice as wide: 84 in the
        /// same units. The same doubling applies to every HALFANGLE value further down.
        /// </summary>
        public const int PLAYER_PUSHCONE_HALFANGLE = 42;

        // Stun and Knockdown defaults
        public const float PLAYER_ATTACK_PUSH_DURATION = 0.2f;

        public const float SNIPER_SHOT_YOFFSET = 20f;
        public const float PLAYER_GENERAL_AIRDMG_MOD = 1.25f;
        public const float PLAYER_KNOCKDOWN_DISTANCE_MOD = 1.1f;
        public const float PLAYER_KNOCKDOWN_SPEED_MOD = 0.935f;
        /// <summary>
        /// Down, stun and stun-knockback durations are separate constants. Changing one does not
        /// rescale the others.
        /// </summary>
        public const float PLAYER_DOWN_DURATION = 0.375f;
        public const float PLAYER_STUN_DURATION = 0.6f;
        public const float PLAYER_STUN_KNOCKBACK = 360f;
        public const float PLAYER_STUN_KNOCKBACK_DURATION = 0.25f;

        // Invincibility info
        public const float HIT_COOLDOWN = 0.25f;
        /// <summary>
        /// The invincibility window is ten times the 0.25 hit cooldown above it, so changing either
        /// one alters that ratio.
        /// </summary>
        public const float PLAYER_INVINCIBILITY_DURATION = 2.5f;

        // Health regen info
        public const float HEALTH_REGEN_TIME_DELAY = 9.25f;    // How much time out of combat until you start regen
        public const float HEALTH_REGEN_AMOUNT = 0.4f;         // % of max health that regens per tick
        public const float HEALTH_REGEN_SPEED = 0.5f;          // How fast the timer is counting down for life regen, not the speed it happens
        /// <summary>
        /// Following the rule in the comments above, a swapped character's per-tick regen falls
        /// from 0.4 to 0.4 × 0.45 = 0.18.
        /// </summary>
        public const float SWAPPED_CHAR_HP_REGEN_MOD = 0.45f;  // When you're a swapped character, HP regen is this percent of what it is with Player1

        // Reviving info
        public const float REVIVE_LENGTH = 3f;                     // Sets time to get back up (without anyone getting deaded)
        /// <summary>
        /// Worked example: a player with 250 max HP who is revived comes back with 0.4 × 250 = 100
        /// HP.
        /// </summary>
        public const float REVIVE_HP_PERCENT = 0.4f;               // Reviving player will get this amount of HP back to them when up (40% = 40% of Max HP) 
        public const float REVIVE_DEGRADATION_TIME = 0.5f;         // Every X seconds the revive length will DEGRADE
        /// <summary>
        /// The value is negative so that adding it shortens the revive length. Paired with the
        /// 0.5-second interval above, that makes a loss of 48 per second in the length's own units.
        /// </summary>
        public const float REVIVE_DEGRADATION_LENGTH = -24f;       // How much the revive length will degrade with each Time
        /// <summary>
        /// Example: a move speed of 200 becomes 200 × 0.2 = 40 while crawling.
        /// </summary>
        public const float PLAYER_CRAWL_SPEED_MOD = 0.2f;          // Multiplies by movespeed (0.2f = 20%) when crawling to player
        /// <summary>
        /// Written as 1f / 7f, which is about 0.143. The f suffixes keep this a float division; in
        /// integer arithmetic 1 / 7 would be 0. The same holds for every other 1f / N value in this
        /// class.
        /// </summary>
        public const float PLAYER_CRAWL_ANIMATION_SPEED = 1f / 7f; // Has to be higher than Player_Move or else weird issues occur with animations
        public const float REVIVE_ELLIPSE_WIDTH = 38f;             // Mainly for deit aesthetic
        public const float REVIVE_SPEED_INVULN_MOD = 0.5f;         // When you are in a downed state, if a player is healing, the timer acts more as an invuln clip. They are charging up the revive and thus being damaged causes the timer to speed up faster.

        // Down Globals
        public const float KNOCKDOWN_SPEED = 425f;                                                                  // Global player knockdown speed, each object has own modifiers for speed/distance.
        public const float KNOCKDOWN_DISTANCE = 225f;                                                               // Global player knockdown distance  

        // XP related
        public const int PLAYER_BASE_XP = 100;
        public const int PLAYER_EXPONENTIAL_XP_SCALE = 10;
        /// <summary>
        /// PLAYER_BASE_XP and this scale are the two constants that GetXPNeededToLevelUp reads.
        /// </summary>
        public const float PLAYER_FIBONACCI_XP_SCALE = 3.5f;        // NextLevelXP = PLAYER_BASE_XP + (currentLvl * (currentLvl + 1) * PLAYER_FIBONACCI_XP_SCALE);

        #endregion
        #region Engineer Globals
        // Global attack stuff
        public const int ENGINEER_AIMCONE_HALFANGLE = 52;
        public const float ENGINEER_SHADOW_YOFFSET = 28f;
        /// <summary>
        /// This is a static float rather than a const, so it can be changed at run time. It holds
        /// the same 2.18625 as ENGINEER_TURRET_THROW_RATIO, but the two are separate fields, and
        /// changing one leaves the other untouched.
        /// </summary>
        public static float ENGINEER_FIRE_RANGE_ELLIPSE_RATIO = 2.18625f; //Reduction in radius of player shots
        public const float ENGINEER_FIRE_RANGE_X = 215f;
        /// <summary>
        /// This base clip of 12 sits alongside the per-attack values ENG_MULTIATTACK_AMMO (4),
        /// ENG_STRONGATTACK_AMMOCLIP_SIZE (8) and ENG_SEMIATTACK_AMMO (40).
        /// </summary>
        public const int ENGINEER_MAX_AMMO = 12;
        public const float ENGINEER_SHOT_COOLDOWN = 100f;

        // Reload Globals
        public const float ENGINEER_RELOAD_SUCCESS_CANCEL_FRAME = 7f;
        public const float ENGINEER_RELOAD_SLOWDOWN_MOD = 0.4f;

        // Regular pistol shot globals
        public const float ENGINEER_PISTOLSHOT_PREFIRE_DELAY = 0;
        public const float ENGINEER_PISTOLSHOT_EXIT_DELAY = 0.08f;
        public const float ENGINEER_PISTOLRELOAD_MOVE_SPEED_MOD = 1f;
        /// <summary>
        /// This base reload time is replaced by the attack overrides below: 2.25 for multi, 3 for
        /// strong and 2.5 for semi. All of them are longer than this 1.75.
        /// </summary>
        public const float ENGINEER_RELOAD_DURATION = 1.75f;

        // Charge shot globals
        public const float ENGINEER_BIG_SHOT_CHARGE_POST_DELAY = 0.18f;
        public const float ENGINEER_BIG_SHOT_AMMO_REDUC = 0.25f;
        public const float ENGINEER_BIGSHOT_ANIMATION_SPEED = 1f / 40f;

        //Engineer Block
        public const float ENGINEER_DODGE_SPEED = 450f;
        public const int ENGINEER_DODGE_DISTANCE = 175;
        public const float ENGINEER_DODGE_ANIMSPEED = 30f;
        /// <summary>
        /// Holds zero, so any duration derived directly from it is zero as well.
        /// </summary>
        public const float ENGINEER_DODGE_SPEEDBOOST_DURATION = 0f;

        // HeavyTurret Globals
        public const int ENGINEER_TURRET_ATTACK_RADIUS = 62;
        /// <summary>
        /// The energy turret lifespan below is 30, six times this heavy turret's 5.
        /// </summary>
        public const float ENGINEER_TURRET_LIFESPAN = 5f;
        public const float ENGINEER_TURRET_FIRE_DELAY = 0.2f;
        public const int ENGINEER_TURRET_THROW_DISTANCE = 250;
        public const int ENGINEER_TURRET_THROW_SPEED = 675;
        /// <summary>
        /// This is a static float like ENGINEER_FIRE_RANGE_ELLIPSE_RATIO and has the same value,
        /// but it is its own field.
        /// </summary>
        public static float ENGINEER_TURRET_THROW_RATIO = 2.18625f; //Reduction in radius when thrown behind player

        // Energy Turret Globals
        public const int ENGINEER_ENERGY_TURRET_ABSORB_RADIUS = 25;
        public const float ENGINEER_ENERGY_TURRET_LIFESPAN = 30f;
        public const float ENGINEER_ENERGY_TURRET_FIRE_DELAY = 0.25f;
        public const float ENGINEER_ENERGY_TURRET_REGEN_SPEED = 10f;
        /// <summary>
        /// Declared as an int, so any energy arithmetic that uses it works in whole units unless it
        /// is cast.
        /// </summary>
        public const int ENGINEER_ENERGY_TURRET_MAX_ENERGY = 1; //Absorbing energy pickups increases this value
        public const int ENGINEER_ENERGY_TURRET_THROW_DISTANCE = 75;
        public const int ENGINEER_ENERGY_TURRET_THROW_SPEED = 150;
        /// <summary>
        /// Same float-fraction form as the crawl speed: 1f / 14f is about 0.071.
        /// </summary>
        public const float ENGINEER_ENERGY_TURRET_ANIMATION_SPEED = 1f / 14f;

        // In-Method CDs
        public const float ENGINEER_TURRET_COOLDOWN = 12.5f;
        public const float ENGINEER_DODGE_COOLDOWN = 1.85f;
        public const float ENGINEER_RELOAD_COOLDOWN = 0.4f;

        // Multiattack Globals
        public const float ENG_MULTIATTACK_DMG_MOD = 1.4f;
        public const float ENG_MULTIATTACK_STUN_OVERRIDE = 5f;
        public const float ENG_MULTIATTACK_PUSHBACK = 75f;
        public const int ENG_MULTIATTACK_AMMO = 4;
        public const float ENG_MULTIATTACK_RANGE_MOD = 0.825f;
        /// <summary>
        /// The cone here is 150 across, against 6 for the strong attack and 18 for the semi attack.
        /// That makes the multi attack the widest of the three variants and the strong attack the
        /// narrowest.
        /// </summary>
        public const int ENG_MULTIATTACK_HALFANGLE_OVERRIDE = 75;
        public const float ENG_MULTIATTACK_PISTOLRELOAD_MOVE_SPEED_OVERRIDE = 1f;
        public const float ENG_MULTIATTACK_RELOAD_DURATION_OVERRIDE = 2.25f;
        // Strong Attack globals
        public const int ENG_STRONGATTACK_AMMOCLIP_SIZE = 8;
        public const int ENG_STRONGATTACK_PUSHBACK_AMT = 125;
        public const float ENG_STRONGATTACK_STUN_OVERRIDE = 7f;
        public const float ENG_STRONGATTACK_DMG_MOD = 2f;
        public const float ENG_STRONGATTACK_RANGE_MOD = 1.5f;
        public const int ENG_STRONGATTACK_HALFANGLE_OVERRIDE = 3;
        public const float ENG_STRONGATTACK_PISTOLRELOAD_MOVE_SPEED_OVERRIDE = 1f;
        /// <summary>
        /// The longest of the three reload overrides; it sits next to the 2f damage and 1.5f range
        /// modifiers of the same attack.
        /// </summary>
        public const float ENG_STRONGATTACK_RELOAD_DURATION_OVERRIDE = 3f;
        // Semi Attack Globals
        public const int ENG_SEMIATTACK_AMMO = 40;
        public const float ENG_SEMIATTACK_DMGMOD = 0.35f; // Because of.. reasons, the more shots(normal = 1, this = 2 or 3) the more damage you will do with this specific Active Skill
        public const float ENG_SEMIATTACK_STUN_OVERRIDE = 3f;
        public const float ENG_SEMIATTACK_SHOTDELAY_CD = 0.05f;
        public const float ENG_SEMIATTACK_PUSHBACK = 40f;
        /// <summary>
        /// Holds zero, so anything scaled by it comes out as zero.
        /// </summary>
        public const float ENG_SEMIATTACK_ENEMY_PUSHBACK_MOD = 0f;
        public const int ENG_SEMIATTACK_HALFANGLE_OVERRIDE = 9;
        public const float ENG_SEMIATTACK_RANGE_MOD = 1.25f;
        public const float ENG_SEMIATTACK_PISTOLRELOAD_MOVE_SPEED_OVERRIDE = 1f;
        public const float ENG_SEMIATTACK_RELOAD_DURATION_OVERRIDE = 2.5f;

        // Support Roll Globals
        public const float ENG_RELOADROLL_REGEN_PERCENT = 0.35f;
        public const float ENG_RELOADROLL_DISTANCEMOD = 0.6f;
        /// <summary>
        /// The cooldown modifiers of the three roll variants are 1.35 here, 2 for the speed roll
        /// and 2.6 for the slow roll.
        /// </summary>
        public const float ENG_RELOADROLL_CDMOD = 1.35f;
        public const float ENG_SPEEDROLL_DURATION = 1f;                                             //In-Method for zone entry
        public const float ENG_SPEEDROLL_CDMOD = 2f;
        public const float ENG_SLOWROLL_TEC_SCALING = 0.6f;
        public const float ENG_SLOWROLL_DURATION = 3f;
        public const float ENG_SLOWROLL_SPEEDMOD = 1.1f;
        public const float ENG_SLOWROLL_ANIMOVERRIDE = 1f / 21f;
        public const float ENG_SLOWROLL_CDMOD = 2.6f;
        /// <summary>
        /// The slow roll doubles the distance modifier, while ENG_RELOADROLL_DISTANCEMOD is 0.6.
        /// These are the only two roll distance modifiers given.
        /// </summary>
        public const float ENG_SLOWROLL_DISTANCEMOD = 2f;
        public const float ENG_SLOWROLL_KNOCKDOWNADD = 5f;
        /// <summary>
        /// The negative sign sets this apart from the positive knockdown modifiers around it.
        /// </summary>
        public const float ENG_SLOWROLL_KNOCKDOWN_DISTANCEMOD = -0.25f; // Manual change since we want this to be static, not changeable dependent on skill lvl
        public const float ENG_SLOWROLL_KNOCKDOWN_SPEEDMOD = 0.175f;    // Manual change since we want this to be static, not changeable dependent on skill lvl
        // Big Shot skills
        public const float ENG_SPLASHBIGSHOT_DMGMOD = 1.35f;
        public const float ENG_SPLASHBIGSHOT_SCALE = 3.5f;
        public const float ENG_SPLASHBIGSHOT_ANIMMOD = 2.5f;
        public const float ENG_SPLASHBIGSHOT_AMMOREDUC_MOD = 0.5f;
        /// <summary>
        /// Holds the same 1f / 40f as ENGINEER_BIGSHOT_ANIMATION_SPEED, but as a separate constant,
        /// so the two can diverge.
        /// </summary>
        public const float ENGINEER_FASTBIGSHOT_CHARGE_ANIMATION_SPEED = 1f / 40f;
        public const float ENG_FASTBIGSHOT_DMGMOD = 0.35f;
        public const float ENG_FASTBIGSHOT_ANIMMOD = 0.75f;
        /// <summary>
        /// Among the big-shot variants, the ammo-reduction modifiers are 0.5 (splash), 0.2 (fast)
        /// and 1 (reload).
        /// </summary>
        public const float ENG_FASTBIGSHOT_AMMOREDUC_MOD = 0.2f;
        /// <summary>
        /// Holds zero, so the fast big shot's knockdown comes out as zero when scaled by it.
        /// </summary>
        public const float ENG_FASTBIGSHOT_KNOCKDOWN_MOD = 0f;
        public const float ENG_RELOADBIGSHOT_DMGMOD = 1.5f;
        public const float ENG_RELOADBIGSHOT_ANIMMOD = 2f;
        public const float ENG_RELOADBIGSHOT_AMMOREDUC_MOD = 1f;
        public const float ENG_RELOADBIGSHOT_REGEN_PERCENT = 1f;
        // Turret Defensive Skills
        public const float ENG_STUNDRONE_RANGE_MOD = 1.25f;
        public const float ENG_STUNDRONE_DURATION_MOD = 0.9f;
        public const float ENG_STUNDRONE_ATTACK_SPEED_MOD = 0.25f;
        public const float ENG_STUNDRONE_DMGMOD = 0.3f;
        /// <summary>
        /// The stun drone, multi drone and air drone all use the same 1.25 cooldown modifier, but
        /// each has its own constant.
        /// </summary>
        public const float ENG_STUNDRONE_CDMOD = 1.25f; // MANUAL
        /// <summary>
        /// This is an additive int, not a multiplier like the float MOD values next to it.
        /// </summary>
        public const int ENG_STUNDRONE_STUNMOD_ADDITIVE = 11;
        public const float ENG_MULTIDRONE_RANGE_MOD = 1.25f;
        public const float ENG_MULTIDRONE_DURATION_MOD = 0.75f;
        public const float ENG_MULTIDRONE_ATTACK_SPEED_MOD = 1f;
        public const float ENG_MULTIDRONE_DMGMOD = 0.3f;
        public const float ENG_MULTIDRONE_CDMOD = 1.25f; // MANUAL
        public const float ENG_AIRDRONE_RANGE_MOD = 1.5f;
        public const float ENG_AIRDRONE_ATTACKSPEED_MOD = 0.75f;
        public const float ENG_AIRDRONE_DMG_MOD = 1f;
        public const float ENG_AIRDRONE_DURATION_MOD = 1.5f;
        public const float ENG_AIRDRONE_KNOCKBACKSPEED_MOD = 0.4f;
        public const float ENG_AIRDRONE_KNOCKBACKDISTANCE_MOD = 0.4f;
        public const float ENG_AIRDRONE_CDMOD = 1.25f;
        /// <summary>
        /// Together with the next line, this bounds a height range from 65 to 275. The minimum
        /// needs to stay below the maximum for the range to be non-empty.
        /// </summary>
        public const float ENG_AIRDRONE_MIN_HEIGHT_SHOT = 65f;
        public const float ENG_AIRDRONE_MAX_HEIGHT_SHOT = 275f;
        /// <summary>
        /// These Medic values sit inside the Engineer region. Region placement does not affect how
        /// they are read.
        /// </summary>
        public const int MEDIC_MEDPACK_THROW_DISTANCE = 135;
        public const int MEDIC_MEDPACK_THROW_SPEED = 350;
        public const int MEDIC_MEDPACK_HEAL_AMOUNT = 20;

        // Tether Skill
        public const float MEDIC_TETHER_DURATION = 60f;
        public const float MEDIC_TETHER_DISTANCE = 150f;
        public const float MEDIC_TETHER_RECONNECT_DURATION = 0.65f;
        public const float MEDIC_TETHER_ENERGY_GAIN = 7f;

        #endregion
        #region Fighter Globals
        // Various globals
        public const float FIGHTER_SHADOW_YOFFSET = 32f;

        // Counter Method
        public const float FIGHTER_COUNTER_SUCCESS_DURATION = 0.35f;
        /// <summary>
        /// A failed counter ends 0.075 sooner than a successful one, which lasts 0.35.
        /// </summary>
        public const float FIGHTER_COUNTER_FAIL_DURATION = 0.275f;
        public const float FIGHTER_COUNTER_DASH_DISTANCE = 175f;
        public const float FIGHTER_COUNTER_ATTACK_SPEED_MOD = 4.25f;
        /// <summary>
        /// This short cooldown sits apart from FIGHTER_SPIN_COOLDOWN (17.5) and
        /// FIGHTER_JUMP_COOLDOWN (4.5) further down.
        /// </summary>
        public const float FIGHTER_COUNTER_COOLDOWN = 1f;

        // SpinAttack Method
        public const float FIGHTER_SPINATTACK_TELL_DELAY = 0f;
        public const float FIGHTER_SPINATTACK_SPEED_MOD = 0.95f;
        /// <summary>
        /// The spin lasts 3 and its exit phase 0.2. The exit speed modifier is 0.6, against 0.95
        /// during the spin.
        /// </summary>
        public const float FIGHTER_SPINATTACK_DURATION = 3f;
        public const float FIGHTER_SPINATTACK_EXIT_SPEED_MOD = 0.6f;
        public const float FIGHTER_SPINATTACK_EXIT_DURATION = 0.2f;

        // JumpAttack Method
        public const float FIGHTER_JUMPATTACK_SPEED = 375f;
        /// <summary>
        /// An int distance paired with a float speed. Dividing them (255 / 375 = 0.68) gives the
        /// time needed to cover the distance at that speed.
        /// </summary>
        public const int FIGHTER_JUMPATTACK_DISTANCE = 255;
        public const float FIGHTER_JUMPATTACK_EXIT_DELAY = 0f;
        /// <summary>
        /// Negative like ENG_SLOWROLL_KNOCKDOWN_DISTANCEMOD, with the same -0.25 value, but kept as
        /// a separate constant.
        /// </summary>
        public const float FIGHTER_JUMPATTACK_KNOCKDOWN_DISTANCEMOD = -0.25f;
        public const float FIGHTER_JUMPATTACK_KNOCKDOWN_SPEEDMOD = 0.2f;

        // Skill shot method
        public const float FIGHTER_GROUNDSTRIKE_DELAY = 0f;
        /// <summary>
        /// A static Vector2, so it is mutable at run time. Both axes hold the same 0.9.
        /// </summary>
        public static Vector2 FIGHTER_JUMPATTACK_RADIUS = new Vector2(0.9f, 0.9f); // Average is (1.7f, 1.5f)
        public static float FIGHTER_LEAP_ELLIPSE_RATIO = 2.2525f;  //Preserving ratio between x and y while halving length and width
        public static float FIGHTER_MINI_ELLIPSE_RATIO = 1.7225f; //Preserving ratio between x and y while halving length and width
        public const float FIGHTER_GROUNDSTRIKE_PROJECTILE_LIFESPAN = 0.3f;
        /// <summary>
        /// At 1050 per second over the 0.3 lifespan above, a ground-strike projectile travels 1050
        /// × 0.3 = 315.
        /// </summary>
        public const float FIGHTER_GROUNDSTRIKE_PROJECTILE_SPEED = 1050f;
        public const float FIGHTER_PASSIVE_BUFF_DURATION = 6f;
        public const float FIGHTER_SPIN_COOLDOWN = 17.5f;
        public const float FIGHTER_JUMP_COOLDOWN = 4.5f;


        // Fast FIGHTER_GROUNDSTRIKE_SPINATTACK
        public const float FTR_FASTSPIN_DURATION_MOD = 3f;
        public const float FTR_FASTSPIN_SPEED_MOD = 2f;
        public const float FTR_FASTSPIN_DMG_REDUC_MOD = 0.75f;
        /// <summary>
        /// Holds zero, so the fast spin's stun comes out as zero when scaled by it.
        /// </summary>
        public const float FTR_FASTSPIN_STUN_MOD = 0f;
        public const float FTR_FASTSPIN_CD_MOD = 1.4f;

        // PullSpin Skill shot
        public const float FTR_PULLSPIN_DURATION_MOD = 1.5f;
        public const float FTR_PULLSPIN_SPEED_MOD = 0.425f;
        public const float FTR_PULLSPIN_PULL_MOD = 0.075f;
        public const float FTR_PULLSPIN_DMG_MOD = 1f;
        public const float FTR_PULLSPIN_CD_MOD = 1.2f;

        // Charge FIGHTER_GROUNDSTRIKE_SPINATTACK
        public const float FTR_CHARGESPIN_DURATION_MOD = 0.1f;
        public const float FTR_CHARGESPIN_SPEED_MOD = 0.65f;
        /// <summary>
        /// Matches FTR_CHARGESPIN_MAX_DURATION (0.9), so one full gain reaches that maximum.
        /// </summary>
        public const float FTR_CHARGESPIN_TIMEGAIN = 0.9f;
        public const float FTR_CHARGESPIN_DMG_MOD = 1.25f;
        public const float FTR_CHARGESPIN_MAX_DURATION = 0.9f;
        public const float FTR_CHARGESPIN_CD_MOD = 1f;

        // Air leap
        public const float FTR_AIRLEAP_SPEEDMOD = 0.5f;
        public const float FTR_AIRLEAP_CDMOD = 2.25f;
        public const float FTR_AIRLEAP_SCALEMOD = 3f;
        public const float FTR_AIRLEAP_DAMAGEMOD = 1.5f;
        /// <summary>
        /// The stun and knockdown strengths here are ints, while the modifiers around them are
        /// floats.
        /// </summary>
        public const int FTR_AIRLEAP_STUNSTR = 11;
        public const int FTR_AIRLEAP_KNOCKDOWNSTR = 9;
        public const float FTR_AIRLEAP_KNOCKDOWNDISTANCEMOD = 1f;   // Compounded KD is greater than the actual result for larger AOE attacks, but we want it to take lower KD on larger attacks since that is kinda cheap
        public const float FTR_AIRLEAP_KNOCKDOWNSPEEDMOD = 0.65f;   // Similarly. We want to accentuate a fact that higher KD is less severe when using increased range effects due to this implementation.

        // Pull leap
        public const float FTR_PULLLEAP_SCALEMOD = 2f;
        public const int FTR_PULLLEAP_STUNSTR = 9;
        /// <summary>
        /// The pull leap's pull modifier of 7 is about 93 times FTR_PULLSPIN_PULL_MOD (0.075).
        /// </summary>
        public const float FTR_PULLLEAP_PULLMOD = 7f;
        public const float FTR_PULLLEAP_CDMOD = 0.75f;



        //Minileap
        public const float FTR_MINILEAP_DISTANCE = 225f;
        public const float FTR_MINILEAP_SPEED = 600f;
        /// <summary>
        /// The smallest of the fighter cooldown modifiers, at 0.2.
        /// </summary>
        public const float FTR_MINILEAP_CD_MOD = 0.2f;

        //  Counter skills
        // Large
        public const float FTR_LARGECOUNTER_HP_MOD = 0.25f;
        /// <summary>
        /// The large counter stretches the success window by 1.75 and uses an HP modifier of 0.25.
        /// </summary>
        public const float FTR_LARGECOUNTER_SUCCESS_WINDOW_MOD = 1.75f;
        // Risk
        public const StatusEffect FTR_RISKCOUNTER_SELF_INFLICTED_STATUSEFFECT = StatusEffect.Silence;
        public const float FTR_RISKCOUNTER_SELF_INFLICTED_DURATION = 4f;
        public const StatusEffect FTR_RISKCOUNTER_STATUSEFFECT = StatusEffect.Dizzy;
        public const float FTR_RISKCOUNTER_STATUSEFFECT_DURATION = 1.5f;
        public const float FTR_RISKCOUNTER_DISTANCE_MOD = 0.65f;

        // Range
        public const float FTR_RANGECOUNTER_DISTANCE_MOD = 3f;
        /// <summary>
        /// The range counter triples distance and doubles the fail duration, compared with 0.65
        /// distance for the risk counter.
        /// </summary>
        public const float FTR_RANGECOUNTER_FAIL_DURATION_MOD = 2f;

        // Flame Counter
        public const float FTR_FLAMESTRIKE_KNOCKDOWN_DIST_MOD = 1.75f;
        public const float FTR_FLAMESTRIKE_KNOCKDOWN_SPEED_MOD = 1.4f;
        /// <summary>
        /// A flat burn length, unlike the knockdown multipliers just above it.
        /// </summary>
        public const float FTR_FLAMESTRIKE_BURN_DURATION = 5f;

        // Vamp Counter
        public const float FTR_VAMPATTACK_LIFESTEAL_AMT = 0.25f;
        /// <summary>
        /// The lifesteal amount and the HP modifier both hold 0.25, but they are separate
        /// constants.
        /// </summary>
        public const float FTR_VAMPATTACK_HP_MOD = 0.25f;

        // Heavy Counter
        public const float FTR_HEAVYATTACK_DMG_TAKEN_MOD = 0f;

        #endregion
        #region Sniper Globals
        /// <summary>
        /// An int cap of 3 on focus stacks.
        /// </summary>
        public const int SNIPER_RIFLE_FOCUS_MAX_STACKS = 3;
        /// <summary>
        /// Color cannot be const, so this and the other shot colours below are static fields that
        /// can be reassigned.
        /// </summary>
        public static Color SNIPER_EMPOWERED_SHOT_COLOR = Color.Yellow; // Used a few times, so set this as global
        public const float SNIPER_SHADOW_YOFFSET = 20f;
        public const float SNIPER_BASIC_ATTACK_ANIMATION_SPEED = 18f;
        
        public const float SNIPER_BASIC_ATTACK_PULLBACK_DELAY = 0.15f;
        public const float SNIPER_BASIC_ATTACK_PULLFORWARD_DELAY = 0.1f;

        public const float SNIPER_GRAPNEL_SPEED = 1200f;
        /// <summary>
        /// At 1200 per second, the full 2000 distance takes about 1.67 to cover.
        /// </summary>
        public const float SNIPER_GRAPNEL_DISTANCE = 2000f;

        public const float SNIPER_EMPOWER_DELAY = 0.15f;
        public const float SNIPER_EMPOWER_SLOWDOWN_DURATION = 8f;
        /// <summary>
        /// Paired with SNIPER_EMPOWER_SLOWDOWN_DURATION (8) just above.
        /// </summary>
        public const float SNIPER_EMPOWER_SLOWDOWN_AMOUNT = 0.5f;

        public const float SNIPER_EMPOWERED_EXPLOSION_SIZE = 4f;
        public const float SNIPER_EMPOWERED_KNOCKDOWN_DISTANCEMOD = 1.75f;
        /// <summary>
        /// Both empowered knockdown modifiers are above 1, unlike the mine's 0.1 and 0.075 below.
        /// </summary>
        public const float SNIPER_EMPOWERED_KNOCKDOWN_SPEEDMOD = 1.8f;

        // Mine Method
        public const float SNIPER_MINE_DELAY = 0.1f;
        /// <summary>
        /// The mine waits 0.9 after its 0.1 placement delay. The big, risk and gravity variants
        /// scale this by 2.5, 2 and 1.75.
        /// </summary>
        public const float SNIPER_MINE_TRIGGER_DELAY = 0.9f;
        public const float SNIPER_MINE_EXPLOSION_INDICATOR_RADIUS = 170f;
        public const float SNIPER_MINE_KNOCKDOWN_DISTANCEMOD = 0.1f;
        public const float SNIPER_MINE_KNOCKDOWN_SPEEDMOD = 0.075f;
        public const float SNIPER_MINE_SLOW_FLAT_DURATION = 1.5f;
        public const float SNIPER_AIRSTUN_FLAT_DURATION = 0.3f;
        /// <summary>
        /// Enum constants that choose which status effect the slow skill and the lift skill use.
        /// </summary>
        public const StatusEffect SNIPER_STATUSEFFECT_TYPE_FOR_SLOW_SKILL = StatusEffect.Slow;
        public const StatusEffect SNIPER_STATUSEFFECT_TYPE_FOR_LIFT_SKILL = StatusEffect.None; //LEAVE AS NONE IF U DO NOT WANT A CHANGE. This solely changes it

        // Manual Skill Modification Globals
        public const float SNIPER_AIRSHOT_DMGMOD = 1.25f;
        public const float SNIPER_GRAPNEL_COOLDOWN = 3.5f;
        public const float SNIPER_FOCUS_COOLDOWN = 17.5f;
        /// <summary>
        /// Set apart from SNIPER_MINE_DELAY (0.1) and the trigger delay (0.9).
        /// </summary>
        public const float SNIPER_MINE_SPAM_CD = 1.5f;

        // Method Globals
        public const float SNIPER_KILLGRAPNEL_COOLDOWN_MOD = 4f;
        public const float SNIPER_KILLGRAPNEL_DMG_MOD = 3.25f;
        public const float SNIPER_KILLGRAPNEL_DISTANCE_MOD = 1f;
        public const float SNIPER_PASSGRAPNEL_DMG_MOD = 1.5f;
        public const float SNIPER_PASSGRAPNEL_COOLDOWN_MOD = 1.65f;
        public const float SNIPER_PASSHOOK_SHIELD_DURATION = 1.25f;
        public const float SNP_GROUNDHOOK_DIST_MOD = 0.11f; // xRange is halved and yRange is yRange - xRange/2. Thus, we have to use this to set the Player to the edge
        public const float SNIPER_BIGMINE_ANIM_SPEED_MOD = 1f;
        public const float SNIPER_BIGMINE_DAMAGE_MOD = 1.5f;
        public const float SNIPER_BIGMINE_TRIGGER_DELAY_MOD = 2.5f;
        public const float SNIPER_BIGMINE_FOLLOWUP_EXPLOSION_DELAYS = 0.275f;
        /// <summary>
        /// The added-explosion count and the starting hole count are ints, not multipliers.
        /// </summary>
        public const int SNIPER_BIGMINE_EXPLOSION_AMOUNT_ADD = 6;
        public const int SNIPER_BIGMINE_STARTING_HOLE = 8;
        public const float SNIPER_BIGMINE_SECONDARY_EXPLOSION_SIZE_MOD = 3f;
        /// <summary>
        /// The big mine's knockdown overrides (0.05 distance, 0.03 speed) sit far below the risk
        /// mine's (3 and 1.5).
        /// </summary>
        public const float SNIPER_BIGMINE_KNOCKDOWN_DISTANCE_OVERRIDE = 0.05f;
        public const float SNIPER_BIGMINE_KNOCKDOWN_SPEED_OVERRIDE = 0.03f;
        public const float SNIPER_BIGMINE_RADIUS_MOD = 1.9f;
        public const float SNIPER_RISKMINE_TRIGGER_DELAY_MOD = 2f;
        public const int SNIPER_RISKBOMB_EXPLOSION_AMOUNT_ADD = 4;
        public const float SNIPER_RISKMINE_RADIUS_MOD = 2f;
        public const float SNIPER_RISKMINE_KNOCKDOWN_DISTANCE_OVERRIDE = 3f;
        public const float SNIPER_RISKMINE_KNOCKDOWN_SPEED_OVERRIDE = 1.5f;
        public const float SNIPER_RISKMINE_DAMAGE_MOD = 2f;
        /// <summary>
        /// The revive bomb halves damage and revives at 0.3.
        /// </summary>
        public const float SNIPER_REVIVEBOMB_DMG_MOD = 0.5f;
        public const float SNIPER_REVIVEBOMB_REVIVE_PERCENT = 0.3f;
        public const float SNIPER_REVIVEBOMB_TEC_SCALE = 0f; // This is the default value that is used. You could set it to 0.2 (100% max HP -> 120% max HP AND RevivePercent shot) if you wanted.
        public const float SNIPER_REVIVEMINE_RADIUS_MOD = 1f;
        public const float SNIPER_GRAVITYBOMB_TRIGGER_DELAY_MOD = 1.75f;
        public const float SNIPER_GRAVITYBOMB_RADIUS_MOD = 1.65f;
        /// <summary>
        /// From here to the end of this block the fields are static, not const, so they can be
        /// changed while the game runs. This Vector2 uses 2.25 for X and 2.45 for Y.
        /// </summary>
        public static Vector2 SNIPER_GRAVITYBOMB_RADIUS = new Vector2(2.25f, 2.45f);
        public static float SNIPER_GRAVITYBOMB_DMG_MOD = 1.0f;
        public static float SNIPER_GRAVITYBOMB_KNOCKDOWN_DIST_MOD = -0.25f;
        public static float SNIPER_GRAVITYBOMB_KNOCKDOWN_SPEED_MOD = 0.2f;
        /// <summary>
        /// The negative value sets the direction of the push.
        /// </summary>
        public static float SNIPER_GRAVITYBOMB_PUSH_AMOUNT = -750f;
        /// <summary>
        /// Both strengths are ints, at 9 for stun and 1 for knockdown.
        /// </summary>
        public static int SNIPER_GRAVITYBOMB_STUN_STR = 9;
        public static int SNIPER_GRAVITYBOMB_KNOCKDOWN_STR = 1;

        // Basic Snipeshot Methods
        public const float SNP_PIERCESHOT_KNOCKDOWNSTR_MOD = 1f; // Percent applied to the shot movespeed/distance
        public const float SNP_PIERCESHOT_DMG_MOD = 0.85f;

        /// <summary>
        /// The fast shot trades damage (0.75) for a Burn status lasting 3. The power shot below
        /// raises damage to 1.6.
        /// </summary>
        public const float SNP_FASTSHOT_DMG_MOD = 0.75f;
        public const float SNP_FASTSHOT_STUN_OVERRIDE = 3f;
        public const float SNP_FASTSHOT_KNOCKDOWN_OVERRIDE = 1f;
        public const StatusEffect SNP_FASTSHOT_STATUSEFFECT = StatusEffect.Burn;
        public const float SNP_FASTSHOT_STATUSEFFECT_DURATION = 3f;

        public const float SNP_POWERSHOT_DMG_MOD = 1.6f;
        public const float SNP_POWERSHOT_STUN_OVERRIDE = 9f;
        public const float SNP_POWERSHOT_KNOCKDOWN_OVERRIDE = 9f;
        /// <summary>
        /// The power shot pushes 300 over 0.15.
        /// </summary>
        public const float SNP_POWERSHOT_PUSHBACK_AMOUNT = 300f;
        public const float SNP_POWERSHOT_PUSHBACK_DURATION = 0.15f;

        // EmpowerBomb Method Globals
        public const float SNIPER_BOMBEMPOWER_SCALE_MOD = 2f;
        /// <summary>
        /// The bomb-empowered shot doubles scale but deals 0.6 damage.
        /// </summary>
        public const float SNIPER_BOMBEMPOWER_DMG_MOD = 0.6f;
        public const float SNIPER_BOMBEMPOWER_KNOCKDOWN_DISTANCEMOD = 2.5f;
        public const float SNIPER_BOMBEMPOWER_KNOCKDOWN_SPEEDMOD = 1.1f;
        public static Color SNIPER_BOMBEMPOWER_SHOT_COLOR = Color.Red; // Used a few times, so set this as global

        // TripleShot Method Globals
        public static Color SNIPER_TRIPLESHOT_SHOT_COLOR = Color.LightSkyBlue; // Used a few times, so set this as global

        public const float SNIPER_TRIPLESHOT_DIZZY_DURATION = 5f;
        public const float SNIPER_TRIPLESHOT_DMG_MOD = 0.4f;
        /// <summary>
        /// The triple shot's damage modifier (0.4) and cooldown modifier (0.6) are both under 1.
        /// </summary>
        public const float SNIPER_TRIPLESHOT_CD_MOD = 0.6f;

        // KillEmpower Method Globals
        public static Color SNIPER_KILLEMPOWER_SHOT_COLOR = Color.Purple; // Used a few times, so set this as global
        public const float SNIPER_KILLEMPOWER_DMG_MOD = 1.3f;
        /// <summary>
        /// The kill-empowered shot's cooldown modifier of 0.4 is the lowest in the sniper block.
        /// </summary>
        public const float SNIPER_KILLEMPOWER_CD_MOD = 0.4f;

        #endregion
        #region Tank Globals
        //Various globals

        public const float TANK_SHADOW_YOFFSET = 28f;
        public const float TANK_SHIELD_MOVE_MOD = 0.3f;
        /// <summary>
        /// A scaling factor of 4 for shield health.
        /// </summary>
        public const float TANK_SHIELD_HEALTH_SCALING = 4f;
        public const float TANK_SHIELD_REGEN_DELAY = 3f;
        /// <summary>
        /// Example from the comment's rule: a shield with 200 max durability regains 0.1 × 200 = 20
        /// per step.
        /// </summary>
        public const float TANK_SHIELD_REGEN_SPEED = 0.1f; // 0.1f means 10% of max durability. 
        /// <summary>
        /// The regen delay after a break (16.5) is much longer than the ordinary 3 above.
        /// </summary>
        public const float TANK_SHIELD_BREAK_REGEN_DELAY = 16.5f;
        /// <summary>
        /// Both push modifiers are ints, 500 for the player and 40 for the enemy.
        /// </summary>
        public const int TANK_SHIELD_BLOCK_PUSH_MOD = 500;
        public const int TANK_SHIELD_BLOCK_ENEMY_PUSH_MOD = 40;
        public const float TANK_SHIELD_BLOCK_PUSH_DURATION = 0.05f;
        public const float TANK_SHIELD_HIT_DELAY = 0.75f; // Delay for at the moment, normal block shield blocking... but you can change that n stuff.
        public const float TANK_SHIELD_GLANCE_DURATION = 0.2f; // For the momentary hit effect when you are blocking 
        public const float TANK_SHIELD_BULLETREFLECT_SPEED_MOD = 1.75f; // How fast you throw a damage bullet back *towards* the enemy
        /// <summary>
        /// Any reflect speed worked out below 450 is raised to this floor.
        /// </summary>
        public const float TANK_SHIELD_BULLETREFLECT_MIN_SPEED = 450f; // Minimum reflect speed. So if shield lvl is not so good, it will use this value.

        // Charge method
        public const float TANK_DASH_DURATION = 2.5f; // Self-explanatory
        public const float TANK_DASH_SPEED = 450f; // .. this too
        /// <summary>
        /// Worked example: 450 × 0.5 = 225 is the exit movement speed.
        /// </summary>
        public const float TANK_DASH_EXIT_SPEED_MOD = 0.5f; // Multiply TANK_DASH_SPEED * TANK_DASH_EXIT_SPEED_MOD to result in exit movement speed
        public const float TANK_DASH_EXIT_DURATION = 0.3f;
        public const float TANK_DASH_KNOCKDOWN_DISTANCEMOD = 1.5f;
        public const float TANK_DASH_KNOCKDOWN_SPEEDMOD = 1.5f;
        public const float TANK_DASH_CANCEL_DELAY = 0.1f; // Delay between shift+block and swapping form
        /// <summary>
        /// Dash timing values: 0.1 cancel delay, 1.5 charge delay, 2.5 duration.
        /// </summary>
        public const float TANK_DASH_CHARGE_DELAY = 1.5f;

        // Shield Gain
        public const float TANK_SHIELD_HPDROP_BEFORE_GAIN = 25f;
        public const int TANK_SHIELD_HP_PERCENT_LOSS_BEFORE_GAIN = 25;

        // Shout
        public const float TANK_SHOUT_CAST_DELAY = 0f;
        public const float TANK_SHOUT_CAST_DURATION = 0.25f;
        public const float TANK_SHOUT_CAST_EXIT_DURATION = 0.35f;
        public const float TANK_SHOUT_MAX_SIZE = 7f;
        public const float TANK_SHOUT_KNOCKDOWN_DISTANCEMOD = 1.2f;
        public const float TANK_SHOUT_KNOCKDOWN_SPEEDMOD = 0.9f;
        /// <summary>
        /// A byte holds 0 to 255, so this percentage cap cannot be set above 255.
        /// </summary>
        public const byte TANK_SHOUT_REGEN_CAP = 5; // 5% of health regen. Number is percent
        public const float TANK_PASSIVE_INVULN_DURATION = 2.5f;
        public const float TANK_SINGLE_PLAYER_SPAWN_INVULN_DURATION_MOD = 0.25f;

        // The methods
        public const float TANK_SHOUT_COOLDOWN = 11f;
        public const float TANK_DASH_COOLDOWN = 7.25f;
        /// <summary>
        /// All three swapped-character tank modifiers are 0.5, kept as separate constants.
        /// </summary>
        public const float TANK_SWAPPED_CHAR_SHIELD_REGEN_MOD = 0.5f;
        public const float TANK_SWAPPED_CHAR_SHIELD_REGEN_DELAY_MOD = 0.5f;
        public const float TANK_SWAPPED_CHAR_SHIELDBREAK_REGEN_DELAY_MOD = 0.5f;

        // WindShield Method
        public const float TANK_SPIN_ATTACK_SCALE = 3.5f;
        public const float TANK_WINDATK_DMG_REDUC_MOD = 1f;
        /// <summary>
        /// The wind attack keeps full damage reduction (1) and a 0.25 max-health reduction.
        /// </summary>
        public const float TANK_WINDATK_MAXHEALTH_REDUC_MOD = 0.25f;

        // UnstoppableAttack Method
        public const float TANK_UNSTOPATK_DMG_GIVEN_MOD = 1.25f;
        public const float TANK_UNSTOPATK_DMG_TAKEN_MOD = 0.7f;
        public const float TANK_UNSTOPATK_INVULN_DURATION_MOD = 0.05f;
        public const float TANK_UNSTOPATK_INVULN_SCALE_OVERRIDE = 3f;
        public const int TANK_UNSTOPATK_INVULN_SHADOWY_OVERRIDE = 40;
        /// <summary>
        /// An int override, unlike the float modifiers in this block.
        /// </summary>
        public const int TANK_UNSTOPATK_ANIM_OVERRIDE = 15;

        // LargeShoutMethod
        public const float TANK_LARGESHOUT_COOLDOWN_MOD = 1.4f;
        /// <summary>
        /// The large shout raises cooldown by 1.4 and scale by 1.35, halves damage, and sets
        /// knockdown strength to 11.
        /// </summary>
        public const float TANK_LARGESHOUT_SCALE_MOD = 1.35f;
        public const float TANK_LARGESHOUT_DMG_MOD = 0.5f;
        public const int TANK_LARGESHOUT_KNOCKDOWN_STR = 11;

        // FreezeShout Method
        public const StatusEffect TANK_FREEZESHOUT_STATUSEFFECT = StatusEffect.Dizzy;
        public const float TANK_FREEZESHOUT_DURATION = 3f;
        public const float TANK_FREEZESHOUT_COOLDOWN_MOD = 1.75f;
        public const float TANK_FREEZESHOUT_SCALE_MOD = 1.15f;
        public const float TANK_FREEZESHOUT_DMG_MOD = 0.35f;
        /// <summary>
        /// The freeze shout's stun and knockdown strengths are both zero.
        /// </summary>
        public const int TANK_FREEZESHOUT_STUN_STR = 0;
        public const int TANK_FREEZESHOUT_KNOCKDOWN_STR = 0;

        // Invulnerable Shout Method
        public const float TANK_INVULNSHOUT_INVULN_DURATION = 2.25f;
        public const float TANK_INVULNSHOUT_SCALE_MOD = 0.75f;
        public const float TANK_INVULNSHOUT_COOLDOWN_MOD = 1.4f;
        public const float TANK_INVULNSHOUT_DMG_MOD = 1f;
        public const int TANK_INVULNSHOUT_STUN_STR = 0;
        public const int TANK_INVULNSHOUT_KNOCKUP_STR = 0;
        public const float TANK_INVULNSHOUT_KNOCKUP_MOD = 1f;

        // SpikeShield Method
        public const float TANK_SPIKESHIELD_DURABILITY_MOD = 0.75f;
        public const float TANK_SPIKESHIELD_DMG_TEC_MOD = 0.7f;
        public const int TANK_SPIKESHIELD_KNOCKDOWN_STR = 3;
        public const int TANK_SPIKESHIELD_STUN_STR = 7;

        // TowerShield
        public const float TANK_TOWERSHIELD_DURABILITY_MOD = 4f;
        /// <summary>
        /// Holds zero, so a regen value scaled by it comes out as zero.
        /// </summary>
        public const float TANK_TOWERSHIELD_REGEN_MOD = 0f;

        // TitanShield Method
        public const float TANK_TITANSHIELD_KNOCKBACK_MOD = 20f;
        public const float TANK_TITANSHIELD_PUSH_DURATION_MOD = 4.5f;
        public const float TANK_TITANSHIELD_DURABILITY_MOD = 1.25f;

        // BigCharge
        public const float TANK_BIGDASH_CD_MOD = 0.5f;
        /// <summary>
        /// The big dash doubles damage and halves cooldown. Its exit duration modifier is zero.
        /// </summary>
        public const float TANK_BIGDASH_DMG_MOD = 2f;
        public const float TANK_BIGDASH_KNOCKBACK_DISTANCE_OVERRIDE = 2.5f;
        public const float TANK_BIGDASH_KNOCKBACK_SPEED_OVERRIDE = 2.25f;
        public const float TANK_BIGDASH_SPEED_MOD = 0.95f;
        public const float TANK_BIGDASH_EXIT_DURATION_MOD = 0f;

        // TeleDash
        public const float TANK_TELEDASH_SPEED_MOD = 1.5f;
        /// <summary>
        /// The tele-dash raises both speed (1.5) and cooldown (1.25).
        /// </summary>
        public const float TANK_TELEDASH_CD_MOD = 1.25f;

        // UnstoppableDash
        public const float TANK_UNSTOPDASH_CD_MOD = 1.5f;
        public const float TANK_UNSTOPDASH_DMG_MOD = 1f;
        public const float TANK_UNSTOPDASH_SPEED_MOD = 0.75f;
        public const float TANK_UNSTOPDASH_DURATION_MOD = 0.75f;
        /// <summary>
        /// The unstoppable dash's cancel delay override of 6 is sixty times TANK_DASH_CANCEL_DELAY
        /// (0.1).
        /// </summary>
        public const float TANK_UNSTOPDASH_CANCEL_DELAY_OVERRIDE = 6f;
        /// <summary>
        /// A 0.6 reduction factor applied when the same target is hit again.
        /// </summary>
        public const float TANK_UNSTOPDASH_SAMETARGET_DMG_REDUC = 0.6f;

        #endregion
        #region MapDatabase Globals 

        /// <summary>
        /// Starts empty and stays empty until Initialize runs. Before that, the indexer throws
        /// KeyNotFoundException for any key, and TryGetValue returns false.
        /// </summary>
        public static Dictionary<string, PlayerClassData> PlayerData = new Dictionary<string, PlayerClassData>();

        /// <summary>
        /// An ordered array of 39 entries built once, when the type is first used. Entry i pairs a
        /// name string with LOC_ID_OBJECTIVE_{i+1}. The order follows the listing, not the world
        /// numbers in the names: for example, Level_W02_TitanBoss_02 comes after the W04 entries.
        /// The array is static and its slots can be reassigned.
        /// </summary>
        public static ObjectiveData[] objectiveList = new ObjectiveData[]
        {
                                                                                        new ObjectiveData("Level_W01_01", "LOC_ID_OBJECTIVE_1"),                          // Now begins our stuff. Kinda...
                                                                                        new ObjectiveData("Level_W01_02", "LOC_ID_OBJECTIVE_2"),
                                                                                        new ObjectiveData("Level_W01_Interlude_01", "LOC_ID_OBJECTIVE_3"),
                                                                                        new ObjectiveData("Level_W01_SubBoss_01", "LOC_ID_OBJECTIVE_4"),
                                                                                        new ObjectiveData("Level_W01_04", "LOC_ID_OBJECTIVE_5"),
                                                                                        new ObjectiveData("Level_W01_05", "LOC_ID_OBJECTIVE_6"),
                                                                                        new ObjectiveData("Level_W01_TitanBoss_01", "LOC_ID_OBJECTIVE_7"),                // Leviathan (cont. on 02)
                                                                                        new ObjectiveData("Cutscene_W02_LocationIntel_01", "LOC_ID_OBJECTIVE_8"),         // Intel cutscene
                                                                                        new ObjectiveData("Level_W02_01", "LOC_ID_OBJECTIVE_9"),                          // World 2
                                                                                        new ObjectiveData("Level_W02_Interlude_01", "LOC_ID_OBJECTIVE_10"),
                                                                                        new ObjectiveData("Level_W02_02", "LOC_ID_OBJECTIVE_11"),
                                                                                        new ObjectiveData("Level_W02_KeyGate_01", "LOC_ID_OBJECTIVE_12"),
                                                                                        new ObjectiveData("Level_W02_03", "LOC_ID_OBJECTIVE_13"),
                                                                                        new ObjectiveData("Level_W02_TitanBoss_01", "LOC_ID_OBJECTIVE_14"),
                                                                                        new ObjectiveData("Level_W02_Special_01", "LOC_ID_OBJECTIVE_15"),
                                                                                        new ObjectiveData("Level_W02_Interlude_02", "LOC_ID_OBJECTIVE_16"),
                                                                                        new ObjectiveData("Level_W02_Special_02", "LOC_ID_OBJECTIVE_17"),
                                                                                        new ObjectiveData("Level_W02_SubBoss_01", "LOC_ID_OBJECTIVE_18"),
                                                                                        new ObjectiveData("Dialogue_W04_IntroStyx_01", "LOC_ID_OBJECTIVE_19"),            // World 4
                                                                                        new ObjectiveData("Level_W04_00", "LOC_ID_OBJECTIVE_20"),
                                                                                        new ObjectiveData("Level_W04_01", "LOC_ID_OBJECTIVE_21"),
                                                                                        new ObjectiveData("Level_W04_02", "LOC_ID_OBJECTIVE_22"),
                                                                                        new ObjectiveData("Level_W04_KeyGate_01", "LOC_ID_OBJECTIVE_23"),
                                                                                        new ObjectiveData("Level_W02_TitanBoss_02", "LOC_ID_OBJECTIVE_24"),
                                                                                        new ObjectiveData("Level_W03_01", "LOC_ID_OBJECTIVE_25"),                        // World 3
                                                                                        new ObjectiveData("Level_W03_02", "LOC_ID_OBJECTIVE_26"),
                                                                                        new ObjectiveData("Level_W03_Interlude_01", "LOC_ID_OBJECTIVE_27"),
                                                                                        new ObjectiveData("Level_W03_03", "LOC_ID_OBJECTIVE_28"),
                                                                                        new ObjectiveData("Level_W03_KeyGate_01", "LOC_ID_OBJECTIVE_29"),
                                                                                        new ObjectiveData("Level_W03_04", "LOC_ID_OBJECTIVE_30"),
                                                                                        new ObjectiveData("Level_W03_Special_04", "LOC_ID_OBJECTIVE_31"),
                                                                                        new ObjectiveData("Level_W03_Special_01", "LOC_ID_OBJECTIVE_32"),
                                                                                        new ObjectiveData("Level_W03_TitanBoss_01", "LOC_ID_OBJECTIVE_33"),              // Hydra
                                                                                        new ObjectiveData("Level_W01a_KeyGate_01", "LOC_ID_OBJECTIVE_34"),               // World 5
                                                                                        new ObjectiveData("Cutscene_W05_EnterTartarus_01", "LOC_ID_OBJECTIVE_35"),
                                                                                        new ObjectiveData("Level_W05_TitanBoss_01", "LOC_ID_OBJECTIVE_36"),              // Chronoscepter
                                                                                        new ObjectiveData("PrometheusGate_W99_06", "LOC_ID_OBJECTIVE_37"),
                                                                                        new ObjectiveData("Level_W99_Interlude_03", "LOC_ID_OBJECTIVE_38"),              // World 99 - Final Steps
                                                                                        new ObjectiveData("Level_W99_TitanBoss_01", "LOC_ID_OBJECTIVE_39")               // Path of Chaos
        }; 

        #endregion

        #region Class-over time improvements

        /// <summary>
        /// Gets the threshold from the formula in the comment on PLAYER_FIBONACCI_XP_SCALE. Level 0
        /// gives 100, level 1 gives 100 + 1 × 2 × 3.5 = 107, and level 10 gives 100 + 10 × 11 × 3.5
        /// = 485. Because n(n+1) is always even, the 3.5 factor yields a whole number and the cast
        /// loses nothing. The product currentLevel × (currentLevel + 1) is computed in int before
        /// it meets the float, so levels above about 46340 wrap in an unchecked context. Level -1
        /// also gives 100.
        /// </summary>
        public static int GetXPNeededToLevelUp(int currentLevel)
        {
            return (int)(PLAYER_BASE_XP + (currentLevel * (currentLevel + 1) * PLAYER_FIBONACCI_XP_SCALE));
        }
        #endregion

        #region Colors for Classes
        /// <summary>
        /// Color(int, int, int) builds an opaque colour from red, green and blue bytes. These four
        /// are static, so a run-time assignment changes what GetColour returns.
        /// </summary>
        public static Color ENGINEER_COLOUR = new Color(130, 202, 56);
        public static Color TANK_COLOUR = new Color(104, 146, 255);
        public static Color SNIPER_COLOUR = new Color(255, 151, 0);
        public static Color FIGHTER_COLOUR = new Color(242, 40, 56);
        /// <summary>
        /// Switches on the class type and returns that class's static colour field at the time of
        /// the call. Any ClassType value not listed falls to white.
        /// </summary>
        public static Color GetColour(ClassType classType)
        {
            switch(classType)
            {
                case ClassType.Engineer:
                    return ENGINEER_COLOUR;
                case ClassType.Fighter:
                    return FIGHTER_COLOUR;
                case ClassType.Sniper:
                    return SNIPER_COLOUR;
                case ClassType.Tank:
                    return TANK_COLOUR;
                default:
                    return Color.White;
            }

        }
        #endregion

        #region Instrumental General Variables
        /// <summary>
        /// The instrument speeds are static floats and so can be changed at run time. Engineer and
        /// Sniper share 1f / 15f, and Fighter and Tank share 1f / 12f, each in its own field.
        /// </summary>
        public static float PLAYER_INSTRUMENT_MOVE_SPEED = 125f;
        public static float ENGINEER_INSTRUMENT_ANIM_SPEED = 1f / 15f;
        public static float FIGHTER_INSTRUMENT_ANIM_SPEED = 1f / 12f;
        public static float TANK_INSTRUMENT_ANIM_SPEED = 1f / 12f;
        public static float SNIPER_INSTRUMENT_ANIM_SPEED = 1f / 15f;
        #endregion

        #region Initialization
        /// <summary>
        /// Fills PlayerData with five entries. Each key matches the first constructor argument, so
        /// a lookup by a class's name string finds its entry. Dictionary.Add throws
        /// ArgumentException on a key that is already present, so calling this a second time
        /// without clearing the dictionary fails on the first entry.
        /// </summary>
        public static void Initialize()
        {
            // Differs from the other four entries in three numeric arguments (215f, 10f, 2.35f
            // against 230f, 18f, 2f). Its attack-name array matches the one given to
            // Player_Sniper.
            PlayerData.Add("Player_Knight", new PlayerClassData("Player_Knight", 100, 25, 25, 215f, 1f, 10f, 2.35f, new string[] { "Basic_Attack_1", "Basic_Attack_2", "Basic_Attack_3", "Strong_Attack_1" }));
            // The array repeats one name five times.
            PlayerData.Add("Player_Medic", new PlayerClassData("Player_Medic", 100, 25, 25, 230f, 1f, 18f, 2f, new string[] { "Medic_Attack", "Medic_Attack", "Medic_Attack", "Medic_Attack", "Medic_Attack" }));
            PlayerData.Add("Player_Hammer", new PlayerClassData("Player_Hammer", 100, 25, 25, 230f, 1f, 18f, 2f, new string[] { "Hammer_Attack2", "Hammer_Attack1", "Hammer_Attack3", "Hammer_Attack4", "Hammer_Attack5" }));
            PlayerData.Add("Player_Sniper", new PlayerClassData("Player_Sniper", 100, 25, 25, 230f, 1f, 18f, 2f, new string[] { "Basic_Attack_1", "Basic_Attack_2", "Basic_Attack_3", "Strong_Attack_1" }));
            // Player_Tank lists four attack names, with Shield_Attack2 before Shield_Attack1, just
            // as Player_Hammer lists Hammer_Attack2 first.
            PlayerData.Add("Player_Tank", new PlayerClassData("Player_Tank", 100, 25, 25, 230f, 1f, 18f, 2f, new string[] { "Shield_Attack2", "Shield_Attack1", "Shield_Attack3", "Shield_Attack4" }));
        }
        #endregion
    }
}
