/*
 * Holds enemy tuning numbers as constants and static fields, and builds a string-keyed table of
 * per-enemy records. Initialize fills the static EnemyData dictionary with one EnemyData record
 * per key. Each record is built from a name and twenty positional values, several of which reuse
 * constants declared above. The class keeps no other state, and other code reads its values
 * directly. Initialize must run before any lookup in EnemyData, and only once, because
 * Dictionary.Add throws ArgumentException when a key is already present.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace Brawler2D
{
	/// <summary>
	/// The class itself is not static, but every member is static or const, so all values are
	/// shared process-wide and no instance is needed to read them. Const members are copied into
	/// each reading site at compile time, so changing one needs a rebuild of whatever reads it.
	/// </summary>
	public class EnemyEV
	{
		//----------------------------------------------------------//
		//				Enemy Archetype Data						//
		//----------------------------------------------------------//
		//Dictionary of all enemy types and their data
		public static Dictionary<string, EnemyData> EnemyData = new Dictionary<string, EnemyData>();

		//----------------------------------------------------------//
		//				 Health Bars								//
		//----------------------------------------------------------//
		public const int ENEMY_HP_BAR_TOTAL_AMOUNT = 100;
		/// <summary>
		/// ENEMY_HP_BAR_TOTAL_AMOUNT (100) is also passed as a constructor argument by several
		/// entries in Initialize (ShieldKnight_Basic, the Key entries, the Dummy entries and
		/// Homing_Bomb). Editing it therefore changes those records as well as any health-bar code.
		/// </summary>
		public const int ENEMY_MAX_HP_BAR_LENGTH = 70;
		/// <summary>
		/// Passed as the nineteenth value of all four WallCannon entries in Initialize, so those
		/// records take 1000 from here and move with it.
		/// </summary>
		public const int ENEMY_MAX_HP_PER_BAR = 1000;

		//----------------------------------------------------------//
		//				 Knockdown Mechanics						//
		//----------------------------------------------------------//
		//The speed at which the enemy is pushes back from being knocked down
		public const float KNOCKDOWN_SPEED = 375f;
		//The distance that the enemy is pushed back from being knocked down 
		public const float KNOCKDOWN_DISTANCE = 250f;

		//How long the enemy gets knocked down a flat percent shorter
		public static Vector2 ENEMY_DOWN_DURATION = new Vector2(0.1f, 0.4f);
		//----------------------------------------------------------//
		//				Aggro and Agility Mechanics					//
		//----------------------------------------------------------//
		//How much less aggro enemies have towards downed objects
		public const float AGGRO_REDUC_MOD = 0.25f;
		 
		//How much less of a damage penalty downed players take
		public const float DOWNED_PLAYER_DMG_DEF_MOD = 0f;
		/// <summary>
		/// Flat counterpart of the modifier above. Both downed-player values hold 0f.
		/// </summary>
		public const float DOWNED_PLAYER_DMG_DEF_FLAT = 0f;
		//How much slower enemies go when moving away from the player
		public const float BACKWARDS_MOVEMENT_SPEED_MOD = 0.85f;
		 
		//The set of minimum enemy spawns to reduce hotspots occurances
		public readonly static int[] ENEMY_SPAWN_MINIMUM = new int[4]
		//Value brackets 8, 16, 32, 64
		{1, 1, 1, 1}; 

		//The cooldown modifier for shortening enemy spawn times
		public readonly static float[] ENEMY_CDSPAWN_MOD = new float[4] 
		//Value brackets 6, 12, 32, 64
		{1f, 0.75f, 0.7f, 0.65f}; 

		//The value the enemy spawns with
		public static float[] SUMMON_VALUE_ADD = new float[4]
		//Value brackets 6, 12, 32, 64
		{0f, 1.15f, 1.30f, 1.40f};
		//How much the value increases by per enemy score spawned
		public static float[] SUMMON_VALUE_MOD = new float[4]
		//Value brackets 8, 16, 32, 64
		{1f, 1.125f, 1.15f, 1.20f};

		/// <summary>
		/// Same four-slot layout as the SUMMON_VALUE arrays, with slot 0 holding 0f. This field and
		/// the SUMMON_VALUE arrays lack readonly, so the array reference itself can be replaced at
		/// run time. On ENEMY_SPAWN_MINIMUM and ENEMY_CDSPAWN_MOD, readonly fixes only the
		/// reference, and their elements can still be written by any code.
		/// </summary>
		public static float[] RP_ENEMY_MAX_SUMMON_VALUE_ADD = new float[4]
		{0f, 0.75f, 1.50f, 2f};

		//The multipliers used for increasing enemy spawn count over time
		public static Vector4 SUMMON_COOLDOWN_MOD = new Vector4
		//Player count brackets 3, 4, N/A, N/A
		(1f, 0.925f, 0.85f, 0.80f);

		//The percent increase in enemy health from bosses stunning based on the number of players
		public static float[] BOSS_HP_MOD = new float[]
		//Values for necromancer, zeus, charon, sparker 
		{1.175f, 1.45f, 1.88f, 2.31f};

		/// <summary>
		/// Both push durations hold the same 0.1f. Being const, a change to either only reaches
		/// readers after they are rebuilt.
		/// </summary>
		public const float ENEMY_ATTACK_PUSH_DURATION = 0.1f;
		public const float ENEMY_HIT_PUSH_DURATION = 0.1f;

		/// <summary>
		/// A mutable static struct, like ENEMY_DOWN_DURATION: X holds 0.2f and Y holds 0.5f.
		/// Assigning X or Y through the field changes the value for every reader, because a static
		/// non-readonly struct field is a variable rather than a copy.
		/// </summary>
		public static Vector2 ENEMY_LOGICSET_IDLE_DURATION = new Vector2(0.2f, 0.5f);
		/// <summary>
		/// Per the bracket comment, the index is the player count minus one. With 3 players, index
		/// 2 yields 1.42f. An index of 4 or more throws IndexOutOfRangeException.
		/// </summary>
		public static float[] HEALTH_GAIN_PER_PLAYER = new float[4]
		//Player count brackets 1, 2, 3, 4
		{1f, 1.22f, 1.42f, 1.61f}; 
		/// <summary>
		/// Indexed the same way as HEALTH_GAIN_PER_PLAYER, for example 2 players gives index 1 and
		/// 0.975f. The one-player slot, 0.925f, is the only entry below 1f.
		/// </summary>
		public static float[] STRENGTH_GAIN_PER_PLAYER = new float[4]
		//Player count brackets 1, 2, 3, 4
		{0.925f, 0.975f, 1.09f, 1.19f};  
		/// <summary>
		/// Only three slots, so valid indices are 0 to 2 for brackets 1 to 3. Unlike the per-player
		/// arrays above, an index of 3 already throws IndexOutOfRangeException.
		/// </summary>
		public static float[] HEALTH_GAIN_PER_SAME_PLAYER = new float[3]
		//Player count brackets 1, 2, 3
			{1.1f, 1.20f, 1.30f}; 
		/// <summary>
		/// Same three-slot length as HEALTH_GAIN_PER_SAME_PLAYER, so the two arrays can share one
		/// index. For example, bracket 2 gives index 1 and 1.1f here, and 1.20f there.
		/// </summary>
		public static float[] DMG_GAIN_PER_SAME_PLAYER = new float[3]
		//Player count brackets 1, 2, 3
			{1.05f, 1.1f, 1.15f}; 

		//----------------------------------------------------------//
		//				Enemy Shields 								//
		//----------------------------------------------------------//
		//How much bonus enemy health for having shields
		public const float ENEMY_SHIELD_HEALTH_AMT = 0.45f;
		/// <summary>
		/// Sized implicitly by its initializer to four slots, and all four hold 1f.
		/// </summary>
		public static float[] ENEMY_SHIELD_SHATTER_MOD = new float[]
		{1f, 1f, 1f, 1f};

		public const float ENEMY_SHIELD_DMG_REDUC = 1f;
		//The number of rotation cycles for rainbow shields
		public static int[] RAINBOW_SHIELD_ROTATION_CYCLES = new int[4]
			{3, 3, 3, 4};
		//The reduced amount each shield takes for rainbow shields
		public static float[] RAINBOW_SHIELD_HP_PERCENT_PER_CYCLE = new float[4]
			{0.3f, 0.3f, 0.3f, 0.3f};
		//The percent of the boss enemy must be healed for enemy shields to appear
		public const float BOSS_SHIELD_HEALTH_AMT = 0.075f;


		//----------------------------------------------------------//
		//				Leveling 	 								//
		//----------------------------------------------------------//
		//How much health go up by per level
		public const float ENEMY_HP_INCREASE_PER_LEVEL = 0.10f;
		//How much strength go up by
		public const float ENEMY_DMG_INCREASE_PER_LEVEL = 0.0825f;
		//The bonus of enemy levels
		public const int ENEMY_PLAYER_LEVEL_DIFF_MOD = 4;
		//The "Fake" level is determined by the player count and difference in levelups and flat spawn mod
		public const float ENEMY_FAKE_LEVEL_MOD = 1.25f;

		//----------------------------------------------------------//
		//				Stun Mechanics	 							//
		//----------------------------------------------------------//
		//How long (flat) enemies stay stunned for when only attacked by 1 person
		public const float ENEMY_STUN_LIMIT_DURATION = 0.75f;
		//The percent of max health (flat) required for all players to hit and get enemy stunned
		public const float ENEMY_STUN_COUNT_MAX = 20f;

		//----------------------------------------------------------//
		//				Air Combo Mechanics	 						//
		//----------------------------------------------------------//
		public const int ENEMY_AIRCOMBO_DMG_REDUC_COUNT = 8;
		public const float ENEMY_AIRCOMBO_DMG_REDUC_AMT = 0.75f;

		//----------------------------------------------------------//
		//				 XP and Rank Rewards						//
		//----------------------------------------------------------//
		//The multiplication value for XP scaling based on fibonacci logic
		public const float ENEMY_XP_FIBONACCHI_SCALE = 0.01f;
		//The multiplication value for leveling the base XP value
		public const float ENEMY_XP_LINEAR_SCALE = 0.20f;
		//The multiplication value for leveling the base XP value exponentially
		public const float ENEMY_XP_EXPONENTIAL_SCALE = 0.10f;
		//The mod value for minimum XP requirement to start multiplying exponentially
		public const float ENEMY_XP_EXPONENTIAL_MOD = 1f;
		//The mod value for increasing XP per player count for leveling the base XP value
		public const float ENEMY_XP_INCREASE_PER_LEVEL_MOD = 0.75f;

		//----------------------------------------------------------//
		//					Stun penalitzes						    //
		//----------------------------------------------------------//
		public const int ENEMY_STUN_ADD_FIGHTER = 2;
		public const int ENEMY_STUN_ADD_TANK = 2;
		public const int ENEMY_STUN_ADD_ENGINEER = 1;
		/// <summary>
		/// ENEMY_STUN_ADD_SNIPER (10) is also the twentieth argument of every chest, barrel, bag,
		/// scenery, landmine and hazard entry in Initialize, and of Prometheus_Computer and
		/// Monolith_Stone. Raising it therefore changes all of those records too.
		/// </summary>
		public const int ENEMY_STUN_ADD_SNIPER = 10;

		//----------------------------------------------------------//
		//					Gold penalitzes						    //
		//----------------------------------------------------------//
		//Amount of stun value required for boss to get reduced gold drop
		public const float BOSS_GOLDDROP_SUMMON_VALUE = 10f;
		//Player value considered complete health with the first value, second value is 
		public static float[] BOSS_GOLDDROP_HEALTH_VALUES = new float[2]
		//Values for the first health amount, second health amount
			{0.66f, 0.33f};

		//----------------------------------------------------------//
		//						Misc 			    				//
		//----------------------------------------------------------//
		//How far away enemies can start being active outside combat (inlcluding non-aggro)
		public const int ENEMY_ACTIVATION_RADIUS = 3000;
		/// <summary>
		/// Also passed as the nineteenth value for Cat_Basic and Dog_Basic in Initialize, so both
		/// records take 50 from here.
		/// </summary>
		public const int ENEMY_SPAWN_CHECK_DIAMETER = 50;
		//The counter duration for non-looping attacks
		public const float COUNTER_RESET_DURATION = 2.5f;
		//The counter duration for spell casting
		public const float ENEMY_LOGICSET_ATTEMPT_DURATION = 2.25f;
		//The modifier value for if enemy logic is given to a player not walking in the direction toward them
		public const float NO_WALK_PLAYER_Y_MOD = 0.6f;
		/// <summary>
		/// X is 50 and Y is 25, so the vertical extent is half the horizontal one. Like the other
		/// Vector2 statics, its components can be reassigned by any code.
		/// </summary>
		public static Vector2 NO_WALK_PLAYER_RADIUS = new Vector2(50, 25);
		//The tag part of the cooldown logic sets that the cooldown must not break
		public const string UNBREAKABLE_LS_TAG = "UNBREAKABLE";

		//Easy Mode Changes (Default)
		public const float EASYMODE_ENEMY_HP_REDUC = 0.275f;
		public const float EASYMODE_ENEMY_STR_REDUC = 0.375f;
		/// <summary>
		/// The cooldown value is 1.75f, above 1, while the health, strength and gold easy-mode
		/// values are fractions below 1.
		/// </summary>
		public const float EASYMODE_ENEMY_CD_INCREASE = 1.75f;
		public const float EASYMODE_GOLD_VALUE_REDUC = 0.15f;

		//----------------------------------------------------------//
		//				 	Expert Enemy Data						//
		//----------------------------------------------------------//
		public const float EXPERT_ENEMY_BUFF_DURATION = 99999f;
		/// <summary>
		/// Much shorter than the 99999f general expert buff duration above.
		/// </summary>
		public const float EXPERT_ENEMY_INVULN_BUFF_DURATION = 10f;
		
		/// <summary>
		/// The reflected-bullet pair holds a 0.2f modifier and a 0.5f duration. Both are const.
		/// </summary>
		public const float REFLECTED_BULLET_DMG_REDUC_MOD = 0.2f;
		public const float REFLECTED_BULLET_DMG_REDUC_DURATION = 0.5f;


		/// <summary>
		/// Adds one record per key, and in each entry the key string equals the name passed to the
		/// constructor. Inside this class, EnemyData.Add binds to the static field, while new
		/// EnemyData(...) binds to the type of the same name. Later comments number the twenty
		/// values after the name from one. Every entry passes 0 as the fourth and sixth values, 3
		/// and 4 as the sixteenth and seventeenth, and ENEMY_SHIELD_HEALTH_AMT as the eighteenth,
		/// so changing that constant changes every record. A second call throws on the first key,
		/// because Dictionary.Add rejects duplicates.
		/// </summary>
		public static void Initialize()
		{
			//--------------------------------------------------------------//
			//					Single Basic Idlers 						//
			//--------------------------------------------------------------//
			EnemyData.Add("BlackMask_Basic", new EnemyData("BlackMask_Basic", 
				1f, 80, 22, 		0, 185f, 0, 	0.75f, 2, 2, 	0.32f, 	1f,			5, 7, 17f, 
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 200, 475));
			// Matches BlackMask_Basic except that the second value rises from 80 to 125.
			EnemyData.Add("BlackMask_Advanced", new EnemyData("BlackMask_Advanced", 
				1f, 125, 22, 		0, 185f, 0, 	0.75f, 2, 2, 	0.32f, 	1f,			5, 7, 17f, 
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 200, 475));
			// Compared with Advanced, the first value doubles to 2f, the third rises from 22 to
			// 26, and the fifteenth from 2f to 2.5f.
			EnemyData.Add("BlackMask_Expert", new EnemyData("BlackMask_Expert", 
				2f, 125, 26, 		0, 185f, 0, 	0.75f, 2, 2, 	0.32f, 	1f,			5, 7, 17f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 200, 475));
			// Compared with Expert, the first value is 10f and the second drops to 1. The fifth
			// rises to 355f, the seventh is 0f, the eighth and ninth become 20, the fourteenth
			// falls to 11f, and the third is 27.
			EnemyData.Add("BlackMask_Miniboss", new EnemyData("BlackMask_Miniboss", 
				10f, 1, 27, 		0, 355f, 0, 	0f, 20, 20, 	0.32f, 	1f,			5, 7, 11f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 200, 475));

			// The Leech family keeps 225 and 500 as its last two values across every variant,
			// including Big_Leech.
			EnemyData.Add("Leech_Basic", new EnemyData("Leech_Basic", 
				0.25f, 17, 5,		0, 90f, 0,		1.75f, 0, 2, 	0.32f, 	1f,			5, 7, 12f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT,	225, 500));
			// The second and third values (10 and 3) are lower than Basic's 17 and 5, while all
			// other values match Basic.
			EnemyData.Add("Leech_Advanced", new EnemyData("Leech_Advanced", 
				0.25f, 10, 3,		0, 90f, 0,		1.75f, 0, 2, 	0.32f, 	1f,			5, 7, 12f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT,	225, 500));
			// Raises the first value to 0.5f, the second and third to 21 and 7, the fifth to 125f
			// and the fifteenth to 3f.
			EnemyData.Add("Leech_Expert", new EnemyData("Leech_Expert", 
				0.5f, 21, 7,		0, 125f, 0,		1.75f, 0, 2, 	0.32f, 	1f,			5, 7, 12f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT,	225, 500));
			// The seventh value drops to 0.5f from 1.75f, and the first and fifteenth values are
			// both 5f.
			EnemyData.Add("Leech_Miniboss", new EnemyData("Leech_Miniboss", 
				5f, 16, 8,			0, 90f, 0,		0.5f, 0, 2, 	0.32f, 	1f,			5, 7, 12f,
				5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT,	225, 500));
			// The eleventh value is 0.02f, far below the 1f used by most entries and the 0.4f or
			// 0.5f of the MGTurret entries. The eighth and ninth values are 4.
			EnemyData.Add("Big_Leech", new EnemyData("Big_Leech",
				10f, 425, 20,		0, 50f, 0,		2f, 4, 4, 		0.32f, 	0.02f,		5, 7, 12f,
				7f, 3, 4, ENEMY_SHIELD_HEALTH_AMT,	225, 500));

			// Basic differs from Advanced only in the fifth (175f vs 185f), fourteenth (13f vs
			// 15f) and twentieth (375 vs 425) values.
			EnemyData.Add("Hoplite_Basic", new EnemyData("Hoplite_Basic", 
				1f, 90, 22,			0, 175f, 0, 	0.75f, 2, 2, 	0.32f, 	1f,			4, 6, 13f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 200, 375));
			// The fifth, fourteenth and twentieth values are the ones raised over Hoplite_Basic;
			// everything else matches.
			EnemyData.Add("Hoplite_Advanced", new EnemyData("Hoplite_Advanced", 
				1f, 90, 22, 		0, 185f, 0, 	0.75f, 2, 2, 	0.32f, 	1f,			4, 6, 15f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 200, 425));
			// Raises the first value to 2f, the second to 135 and the third to 28. The fifth
			// becomes 200f, the fourteenth 16f and the fifteenth 2.5f, while the seventh drops to
			// 0.6f.
			EnemyData.Add("Hoplite_Expert", new EnemyData("Hoplite_Expert", 
				2f, 135, 28, 		0, 200f, 0, 	0.6f, 2, 2, 	0.32f, 	1f,			4, 6, 16f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 200, 425));
			// The tenth value is 0.4f, which no non-Hoplite entry uses.
			EnemyData.Add("Hoplite_Miniboss", new EnemyData("Hoplite_Miniboss", 
				5f, 360, 28,		0, 220f, 0,		0.25f, 2, 2, 	0.4f, 	1f,			5, 7, 17f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 200, 425));
			// Every value matches Hoplite_Miniboss, so the two keys yield records that differ only
			// in name.
			EnemyData.Add("Hoplite_Miniboss2", new EnemyData("Hoplite_Miniboss2", 
				5f, 360, 28,		0, 220f, 0,		0.25f, 2, 2, 	0.4f, 	1f,			5, 7, 17f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 200, 425));

			// Basic and Advanced pass identical values after the name.
			EnemyData.Add("Artillerist_Basic", new EnemyData("Artillerist_Basic", 
				1f, 75, 25,			0, 140f, 0, 	1.1f, 2, 2, 	0.32f, 	1f,			3, 5, 18f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 675));
			// Same values as Artillerist_Basic, so only the key and name differ.
			EnemyData.Add("Artillerist_Advanced", new EnemyData("Artillerist_Advanced", 
				1f, 75, 25,			0, 140f, 0,		1.1f, 2, 2, 	0.32f, 	1f,			3, 5, 18f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 675));
			// Compared with Basic, the first value is 2f, the second 115, the third 30, the eighth
			// 4, the twelfth 4 and the fifteenth 2.5f.
			EnemyData.Add("Artillerist_Expert", new EnemyData("Artillerist_Expert", 
				2f, 115, 30,		0, 140f, 0,		1.1f, 4, 2, 	0.32f, 	1f,			4, 5, 18f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 675));
			// The seventh value is BACKWARDS_MOVEMENT_SPEED_MOD, so this record takes 0.85f from
			// that constant and follows any change to it. The eighth and ninth values are 6 and 8.
			EnemyData.Add("Artillerist_Miniboss", new EnemyData("Artillerist_Miniboss", 
				10f, 550, 32,		0, 175f, 0,		BACKWARDS_MOVEMENT_SPEED_MOD, 6, 8, 0.32f, 	1f,			4, 5, 18f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 675));

			// All Minitaur entries except Minitaur_Friendly pass 2 as the nineteenth value. Basic
			// and Advanced are identical apart from the key.
			EnemyData.Add("Minitaur_Basic", new EnemyData("Minitaur_Basic", 
				1.5f, 135, 25, 		0, 125f, 0, 	1.8f, 4, 8, 	0.32f, 	1f,			6, 8, 13f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 2, 550));
			// Same values as Minitaur_Basic.
			EnemyData.Add("Minitaur_Advanced", new EnemyData("Minitaur_Advanced", 
				1.5f, 135, 25, 		0, 125f, 0, 	1.8f, 4, 8, 	0.32f, 	1f,			6, 8, 13f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 2, 550));
			// Raises the first value to 3f and the second to 210. The twelfth and thirteenth
			// become 7 and 9, and the fifteenth 3.5f.
			EnemyData.Add("Minitaur_Expert", new EnemyData("Minitaur_Expert", 
				3f, 210, 30, 		0, 125f, 0, 	1.8f, 4, 8, 	0.32f, 	1f,			7, 9, 13f,
				3.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 2, 550));
			// The twentieth value is 2000, against 550 for the other Minitaur entries. The seventh
			// is 3.75f, and the eighth and ninth are 20.
			EnemyData.Add("Minitaur_Miniboss", new EnemyData("Minitaur_Miniboss", 
				10f, 650, 28, 		0, 125f, 0, 	3.75f, 20, 20, 	0.32f, 	1f,			7, 9, 13f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 2, 2000));

			// The nineteenth value is ENEMY_HP_BAR_TOTAL_AMOUNT, so it takes 100 from that
			// constant. The tenth value, 0.62f, is shared only with the GiantBrute entries.
			EnemyData.Add("ShieldKnight_Basic", new EnemyData("ShieldKnight_Basic", 
				1f, 80, 25, 		0, 135f, 0, 	3f, 2, 2, 		0.62f, 	1f,			5, 7, 13f, 
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, ENEMY_HP_BAR_TOTAL_AMOUNT, 350));
			// Unlike Basic, the nineteenth value is a literal 125, the twentieth is 675 and the
			// seventh is 2.75f.
			EnemyData.Add("ShieldKnight_Advanced", new EnemyData("ShieldKnight_Advanced", 
				1f, 80, 25, 		0, 135f, 0, 	2.75f, 2, 2, 	0.62f, 	1f,			5, 7, 13f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 125, 675));
			// Compared with Advanced, the first value is 2f, the second 150, the third 30, the
			// fifteenth 3f and the twentieth 750.
			EnemyData.Add("ShieldKnight_Expert", new EnemyData("ShieldKnight_Expert", 
				2f, 150, 30, 		0, 135f, 0, 	2.75f, 2, 2, 	0.62f, 	1f,			5, 7, 13f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 125, 750));
			// The first and second values (0.75f and 50) are lower than those of every other
			// ShieldKnight entry. The eighth and ninth are 10.
			EnemyData.Add("ShieldKnight_Miniboss", new EnemyData("ShieldKnight_Miniboss", 
				0.75f, 50, 28, 		0, 135f, 0, 	3.25f, 10, 10, 	0.62f, 	1f,			5, 7, 12f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 125, 800));

			// The fifth value is 0f. Across the turret entries, the eleventh is 0.4f or 0.5f, the
			// eighth and ninth are 2 and 20 (20 and 20 for the miniboss), and the last two are 300
			// and 1400.
			EnemyData.Add("MGTurret_Basic", new EnemyData("MGTurret_Basic",
				1f, 34, 20, 		0, 0f, 0,		1f, 2, 20, 		0.32f, 	0.4f,		2, 4, 13f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 300, 1400));
			// Differs from MGTurret_Basic only in the seventh value, which is 4f instead of 1f.
			EnemyData.Add("MGTurret_Advanced", new EnemyData("MGTurret_Advanced",
				1f, 34, 20,			0, 0f, 0,		4f, 2, 20, 		0.32f,	0.4f,		2, 4, 13f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 300, 1400));
			// The seventh value is 0f. The first is 2f, the second 55, the third 23, the
			// fourteenth 20f and the fifteenth 2.5f.
			EnemyData.Add("MGTurret_Expert", new EnemyData("MGTurret_Expert",
				2f, 55, 23,			0, 0f, 0,		0f, 2, 20, 		0.32f, 	0.4f,		2, 4, 20f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 300, 1400));
			// The only turret with 0.5f as the eleventh value. The second value is 615.
			EnemyData.Add("MGTurret_Miniboss", new EnemyData("MGTurret_Miniboss",
				10f, 615, 24, 		0, 0f, 0,		2.5f, 20, 20, 	0.32f, 	0.5f,		2, 4, 18f,
				4f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 300, 1400));

			// The twelfth and thirteenth values are 9999 in all four Buffer entries. Basic and
			// Advanced are identical.
			EnemyData.Add("Buffer_Basic", new EnemyData("Buffer_Basic", 
				1f, 85, 20,			0, 210f, 0,		3f, 2, 2, 		0.35f, 	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 275, 650));
			// Same values as Buffer_Basic.
			EnemyData.Add("Buffer_Advanced", new EnemyData("Buffer_Advanced", 
				1f, 85, 20,			0, 210f, 0,		3f, 2, 2, 		0.35f, 	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 275, 650));
			// Raises the first value to 2f, the second to 130, the third to 25, the fifth to 235f
			// and the fifteenth to 2.5f.
			EnemyData.Add("Buffer_Expert", new EnemyData("Buffer_Expert", 
				2f, 130, 25,		0, 235f, 0,		3f, 2, 2, 		0.35f, 	1f,			9999, 9999, 20f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 275, 650));
			// The eighth and ninth values are 20, the second 550 and the third 22.
			EnemyData.Add("Buffer_Miniboss", new EnemyData("Buffer_Miniboss", 
				10f, 550, 22, 		0, 210f, 0,		3f, 20, 20, 	0.35f, 	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 275, 650));

			// The nineteenth value is 90, the lowest literal in that position among the combat
			// entries. Basic and Advanced are identical.
			EnemyData.Add("Sniper_Basic", new EnemyData("Sniper_Basic", 
				1f, 80, 27, 		0, 90f, 0, 		2.5f, 2, 2, 	0.32f, 	1f,			4, 6, 11f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 90, 400));
			// Same values as Sniper_Basic.
			EnemyData.Add("Sniper_Advanced", new EnemyData("Sniper_Advanced", 
				1f, 80, 27, 		0, 90f, 0, 		2.5f, 2, 2, 	0.32f, 	1f,			4, 6, 11f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 90, 400));
			// The seventh value drops to 1.5f from 2.5f, and the fourteenth rises to 16f.
			EnemyData.Add("Sniper_Expert", new EnemyData("Sniper_Expert", 
				2f, 120, 30, 		0, 110f, 0, 	1.5f, 2, 2, 	0.32f, 	1f,			4, 6, 16f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 90, 400));
			// The third value is 50, the highest third value among the Sniper entries. The
			// fifteenth value is 1f, and the last two are 300 and 600 instead of 90 and 400.
			EnemyData.Add("Sniper_Miniboss", new EnemyData("Sniper_Miniboss", 
				10f, 275, 50, 		0, 120f, 0, 	0.25f, 4, 4, 	0.32f, 	1f,			4, 6, 18f,
				1f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 300, 600));

			// Basic and Advanced differ only in the fifth (100f vs 175f) and fourteenth (10f vs
			// 15f) values.
			EnemyData.Add("GiantBrute_Basic", new EnemyData("GiantBrute_Basic", 
				2f, 225, 28, 		0, 100f, 0, 	1.25f, 10, 10, 	0.62f, 	1f,			6, 8, 10f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 600));
			// Only the fifth and fourteenth values are raised over GiantBrute_Basic.
			EnemyData.Add("GiantBrute_Advanced", new EnemyData("GiantBrute_Advanced", 
				2f, 225, 28, 		0, 175f, 0, 	1.25f, 10, 10, 	0.62f, 	1f,			6, 8, 15f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 600));
			// The first value is 4f and the second 320. The fifth is 150f and the fourteenth 12f.
			EnemyData.Add("GiantBrute_Expert", new EnemyData("GiantBrute_Expert", 
				4f, 320, 30, 		0, 150f, 0, 	1.25f, 10, 10, 	0.62f, 	1f,			6, 8, 12f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 600));
			// The seventh value is 5.25f and the fifteenth 2.75f. The eighth and ninth are 20.
			EnemyData.Add("GiantBrute_Miniboss", new EnemyData("GiantBrute_Miniboss", 
				10f, 750, 31, 		0, 110f, 0, 	5.25f, 20, 20, 	0.62f, 	1f,			6, 8, 10f,
				2.75f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 600));

			// Basic and Advanced pass identical values.
			EnemyData.Add("Spinner_Basic", new EnemyData("Spinner_Basic", 
				1f, 70, 22,			0, 160f, 0,		3f, 2, 2, 		0.32f, 	1f,			4, 6, 14f, 
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 275, 625));
			// Same values as Spinner_Basic.
			EnemyData.Add("Spinner_Advanced", new EnemyData("Spinner_Advanced", 
				1f, 70, 22,			0, 160f, 0,		3f, 2, 2, 		0.32f, 	1f,			4, 6, 14f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 275, 625));
			// The seventh value drops to 2f from 3f. The fifth rises to 175f and the fourteenth to
			// 17f.
			EnemyData.Add("Spinner_Expert", new EnemyData("Spinner_Expert", 
				2f, 110, 25,		0, 175f, 0,		2f, 2, 2, 		0.32f, 	1f,			4, 6, 17f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 275, 625));
			// The eighth and ninth values are 4 and 2, and the first value is 3f rather than the
			// 10f of most minibosses.
			EnemyData.Add("Spinner_Miniboss", new EnemyData("Spinner_Miniboss", 
				3f, 265, 26,		0, 175f, 0,		3.5f, 4, 2,		0.32f,	1f,			4, 6, 14f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 275, 625));

			// Sparker entries pass 2 and 4 as the twelfth and thirteenth values. Basic's
			// fourteenth value is 25f.
			EnemyData.Add("Sparker_Basic", new EnemyData("Sparker_Basic", 
				1f, 80, 20, 		0, 155f, 0,		1.65f, 2, 2, 	0.32f, 	1f,			2, 4, 25f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 200, 575));
			// Differs from Sparker_Basic only in the seventh value, 1.8f instead of 1.65f.
			EnemyData.Add("Sparker_Advanced", new EnemyData("Sparker_Advanced", 
				1f, 80, 20, 		0, 155f, 0,		1.8f, 2, 2, 	0.32f, 	1f,			2, 4, 25f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 200, 575));
			// The fourteenth value drops to 20f, while the fifth rises to 175f.
			EnemyData.Add("Sparker_Expert", new EnemyData("Sparker_Expert", 
				2f, 125, 24,		0, 175f, 0,		1.65f, 2, 2, 	0.32f, 	1f,			2, 4, 20f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 200, 575));
			// The fifth value is 35f, far below the 155f or 175f of the other Sparker entries. The
			// seventh is 7.5f.
			EnemyData.Add("Sparker_Miniboss", new EnemyData("Sparker_Miniboss", 
				10f, 675, 22,		0, 35f, 0,		7.5f, 20, 20, 	0.32f, 	1f,			2, 4, 25f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 200, 575));

			// Basic and Advanced differ only in the seventh value (1.25f vs 1.75f).
			EnemyData.Add("Grenadier_Basic", new EnemyData("Grenadier_Basic", 
				1f, 85, 21,			0, 175f, 0,		1.25f, 2, 2, 	0.32f, 	1f,			4, 6, 15f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 250, 550));
			// Only the seventh value changes from Grenadier_Basic, rising to 1.75f.
			EnemyData.Add("Grenadier_Advanced", new EnemyData("Grenadier_Advanced", 
				1f, 85, 21,			0, 175f, 0,		1.75f, 2, 2, 	0.32f, 	1f,			4, 6, 15f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 250, 550));
			// The seventh value drops to 1f. The fifth rises to 200f and the fourteenth to 18f.
			EnemyData.Add("Grenadier_Expert", new EnemyData("Grenadier_Expert", 
				2f, 135, 25, 		0, 200f, 0,		1f, 2, 2, 		0.32f, 	1f,			4, 6, 18f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 250, 550));
			// The nineteenth value is 200 here, against 250 for the other Grenadier entries.
			EnemyData.Add("Grenadier_Miniboss", new EnemyData("Grenadier_Miniboss", 
				10f, 525, 28,		0, 235f, 0,		1.25f, 2, 2, 	0.32f, 	1f,			4, 6, 22f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 200, 550));

			// Basic and Advanced pass identical values.
			EnemyData.Add("Lycaon_Basic", new EnemyData("Lycaon_Basic", 
				1f, 80, 23,			0, 230f, 0,		0.55f, 2, 2, 	0.32f, 	1f,			4, 6, 17f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 500));
			// Same values as Lycaon_Basic.
			EnemyData.Add("Lycaon_Advanced", new EnemyData("Lycaon_Advanced", 
				1f, 80, 23,			0, 230f, 0,		0.55f, 2, 2, 	0.32f, 	1f,			4, 6, 17f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 500));
			// Differs from Basic in the first (2f), second (125), third (27) and fifteenth (2.5f)
			// values.
			EnemyData.Add("Lycaon_Expert", new EnemyData("Lycaon_Expert", 
				2f, 125, 27,		0, 230f, 0,		0.55f, 2, 2, 	0.32f, 	1f,			4, 6, 17f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 500));
			// The seventh value is 2.75f, against 0.55f for the other Lycaon entries.
			EnemyData.Add("Lycaon_Miniboss", new EnemyData("Lycaon_Miniboss", 
				5f, 375, 28,		0, 230f, 0,		2.75f, 2, 2,	0.32f, 	1f,			4, 6, 17f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 500));
			// Same values as Lycaon_Miniboss.
			EnemyData.Add("Lycaon_Miniboss2", new EnemyData("Lycaon_Miniboss2", 
				5f, 375, 28,		0, 230f, 0,		2.75f, 2, 2,	0.32f, 	1f,			4, 6, 17f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 500));

			// The nineteenth value is ENEMY_MAX_HP_PER_BAR, so all four WallCannon records take
			// 1000 from that constant. The tenth value is 0.1f in each of them.
			EnemyData.Add("WallCannon_Basic", new EnemyData("WallCannon_Basic", 
				1f,  99999, 32,		0, 225f, 0, 	1.5f, 20, 20,	0.1f,	1f,		9999, 9999, 20f,
				1f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, ENEMY_MAX_HP_PER_BAR, 2000));
			// Drops the first value to 0.1f and the seventh to 0f compared with Basic.
			EnemyData.Add("WallCannon_Advanced", new EnemyData("WallCannon_Advanced", 
				0.1f,  99999, 32,	0, 225f, 0, 	0f, 20, 20,		0.1f,	1f,		9999, 9999, 20f,
				1f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, ENEMY_MAX_HP_PER_BAR, 2000));
			// Same values as WallCannon_Advanced.
			EnemyData.Add("WallCannon_Expert", new EnemyData("WallCannon_Expert", 
				0.1f,  99999, 32,	0, 225f, 0, 	0f, 20, 20,		0.1f,	1f,		9999, 9999, 20f,
				1f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, ENEMY_MAX_HP_PER_BAR, 2000));
			// Differs from Advanced only in the third value, 150 instead of 32.
			EnemyData.Add("WallCannon_Miniboss", new EnemyData("WallCannon_Miniboss", 
				0.1f,  99999, 150,	0, 225f, 0, 	0f, 20, 20,		0.1f,	1f,		9999, 9999, 20f,
				1f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, ENEMY_MAX_HP_PER_BAR, 2000));

			// TimeBomb entries pass 0f as the fifth value and 3 and 30 as the twelfth and
			// thirteenth.
			EnemyData.Add("TimeBomb_Basic", new EnemyData("TimeBomb_Basic",
				1f, 12, 42,			0, 0f, 0, 		2.5f, 20, 20, 	0.32f, 	1f,			3, 30, 12f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 175, 375));
			// Differs from TimeBomb_Basic only in the second value, 1 instead of 12.
			EnemyData.Add("TimeBomb_Advanced", new EnemyData("TimeBomb_Advanced",
				1f, 1, 42,			0, 0f, 0, 		2.5f, 20, 20, 	0.32f, 	1f,			3, 30, 12f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 175, 375));
			// The first value is 2f, the second 24, the third 45 and the fifteenth 2.5f.
			EnemyData.Add("TimeBomb_Expert", new EnemyData("TimeBomb_Expert",
				2f, 24, 45, 		0, 0f, 0, 		2.5f, 20, 20, 	0.32f, 	1f,			3, 30, 12f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 175, 375));		
			// The third value is 99999 and the second is 1.
			EnemyData.Add("TimeBomb_Miniboss", new EnemyData("TimeBomb_Miniboss",
				1f, 1, 99999, 		0, 0f, 0,		2.5f, 20, 20, 	0.32f, 	1f,			3, 30, 12f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 175, 375));			
			// Same as TimeBomb_Miniboss except that the second value is 5.
			EnemyData.Add("TimeBomb_Miniboss2", new EnemyData("TimeBomb_Miniboss2",
				1f, 5, 99999, 		0, 0f, 0,		2.5f, 20, 20, 	0.32f, 	1f,			3, 30, 12f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 175, 375));

			// Hexxer entries pass 3 and 30 as the twelfth and thirteenth values, like the TimeBomb
			// entries.
			EnemyData.Add("Hexxer_Basic", new EnemyData("Hexxer_Basic", 
				1f, 80, 23,			0, 260f, 0,		5f, 2, 2, 		0.32f, 	1f,			3, 30, 14f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 750));
			// Differs from Hexxer_Basic only in the third value, 10 instead of 23.
			EnemyData.Add("Hexxer_Advanced", new EnemyData("Hexxer_Advanced", 
				1f, 80, 10,			0, 260f, 0,		5f, 2, 2, 		0.32f, 	1f,			3, 30, 14f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 750));
			// Same values as Hexxer_Basic.
			EnemyData.Add("Hexxer_Expert", new EnemyData("Hexxer_Expert", 
				1f, 80, 23,			0, 260f, 0,		5f, 2, 2, 		0.32f, 	1f,			3, 30, 14f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 750));
			// The fifth value rises to 280f, the seventh to 6f, and the eighth and ninth to 20.
			EnemyData.Add("Hexxer_Miniboss", new EnemyData("Hexxer_Miniboss", 
				10f, 500, 32,		0, 280f, 0,		6f, 20, 20, 	0.32f, 	1f,			3, 30, 14f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 225, 750));
			
			// The thirteenth value is ENEMY_HP_BAR_TOTAL_AMOUNT (100) in every Key and Key_Small
			// entry. Key_1, Key_2 and Key_3 pass identical values.
			EnemyData.Add("Key_1", new EnemyData("Key_1",
				10f, 880, 26,		0, 10f, 0, 		3f, 20, 20, 	0.32f, 	1f,		8, ENEMY_HP_BAR_TOTAL_AMOUNT, 18f, 
				4f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 250, 600));
			// Same values as Key_1.
			EnemyData.Add("Key_2", new EnemyData("Key_2",
				10f, 880, 26,		0, 10f, 0, 		3f, 20, 20, 	0.32f, 	1f,		8, ENEMY_HP_BAR_TOTAL_AMOUNT, 18f, 
				4f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 250, 600));
			// Same values as Key_1.
			EnemyData.Add("Key_3", new EnemyData("Key_3",
				10f, 880, 26,		0, 10f, 0, 		3f, 20, 20, 	0.32f, 	1f,		8, ENEMY_HP_BAR_TOTAL_AMOUNT, 18f, 
				4f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 250, 600));
			// Differs from Key_1 in the first value (1f), the second (10) and the third (25).
			EnemyData.Add("Key_4", new EnemyData("Key_4",
				1f, 10, 25,			0, 10f, 0, 		3f, 20, 20, 	0.32f, 	1f,		8, ENEMY_HP_BAR_TOTAL_AMOUNT, 18f, 
				4f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 250, 600));
			// The eight Key_Small entries that follow all pass identical values, with a third
			// value of 1, so only their keys and names differ.
			EnemyData.Add("Key_Small_Hoplite", new EnemyData("Key_Small_Hoplite",
				3f, 220, 1,			0, 10f, 0, 		1.5f, 20, 20, 	0.32f, 	1f,		8, ENEMY_HP_BAR_TOTAL_AMOUNT, 10f, 
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 500, 800));
			// Same values as Key_Small_Hoplite.
			EnemyData.Add("Key_Small_Sparker", new EnemyData("Key_Small_Sparker",
				3f, 220, 1,			0, 10f, 0, 		1.5f, 20, 20, 	0.32f, 	1f,		8, ENEMY_HP_BAR_TOTAL_AMOUNT, 10f, 
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 500, 800));
			// Same values as Key_Small_Hoplite.
			EnemyData.Add("Key_Small_Artillerist", new EnemyData("Key_Small_Artillerist",
				3f, 220, 1,			0, 10f, 0, 		1.5f, 20, 20, 	0.32f, 	1f,		8, ENEMY_HP_BAR_TOTAL_AMOUNT, 10f, 
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 500, 800));
			// Same values as Key_Small_Hoplite.
			EnemyData.Add("Key_Small_Minitaur", new EnemyData("Key_Small_Minitaur",
				3f, 220, 1,			0, 10f, 0, 		1.5f, 20, 20, 	0.32f, 	1f,		8, ENEMY_HP_BAR_TOTAL_AMOUNT, 10f, 
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 500, 800));
			// Same values as Key_Small_Hoplite.
			EnemyData.Add("Key_Small_Leech", new EnemyData("Key_Small_Leech",
				3f, 220, 1,			0, 10f, 0, 		1.5f, 20, 20, 	0.32f, 	1f,		8, ENEMY_HP_BAR_TOTAL_AMOUNT, 10f, 
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 500, 800));
			// Same values as Key_Small_Hoplite.
			EnemyData.Add("Key_Small_Grenadier", new EnemyData("Key_Small_Grenadier",
				3f, 220, 1,			0, 10f, 0, 		1.5f, 20, 20, 	0.32f, 	1f,		8, ENEMY_HP_BAR_TOTAL_AMOUNT, 10f, 
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 500, 800));
			// Same values as Key_Small_Hoplite.
			EnemyData.Add("Key_Small_Lycaon", new EnemyData("Key_Small_Lycaon",
				3f, 220, 1,			0, 10f, 0, 		1.5f, 20, 20,	0.32f, 	1f,		8, ENEMY_HP_BAR_TOTAL_AMOUNT, 10f, 
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 500, 800));
			// Same values as Key_Small_Hoplite.
			EnemyData.Add("Key_Small_Spinner", new EnemyData("Key_Small_Spinner",
				3f, 220, 1,			0, 10f, 0,		1.5f, 20, 20,	0.32f,	1f,		8, ENEMY_HP_BAR_TOTAL_AMOUNT, 10f, 
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 500, 800));

			//----------------------------------------------------------------------//
			//					Necromancer Stats 									//
			//----------------------------------------------------------------------//
			EnemyData.Add("Minotaur", new EnemyData("Minotaur",
				10f, 1525, 29, 		0, 80f, 0, 		1.5f, 20, 20, 	0.32f, 	1f,			8, 12, 8f,
				4f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 250, 600));
			// Compared with Minotaur, the third value rises to 38 and the fifth to 100f. The
			// seventh drops to 0f, the fourteenth is 10f, the fifteenth 8f, and the last two are
			// 300 and 675.
			EnemyData.Add("Minotaur_Advanced", new EnemyData("Minotaur_Advanced",
				10f, 1525, 38, 		0, 100f, 0, 	0f, 20, 20, 	0.32f, 	1f,			8, 12, 10f,
				8f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 300, 675));
			// Turtle and Turtle_Advanced pass identical values.
			EnemyData.Add("Turtle", new EnemyData("Turtle", 
				10f, 1600, 31, 		0, 55f, 0,		2.5f, 20, 20, 	0.32f, 	1f,			8, 12, 10f,
				4f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 500, 800));
			// Same values as Turtle.
			EnemyData.Add("Turtle_Advanced", new EnemyData("Turtle_Advanced", 
				10f, 1600, 31, 		0, 55f, 0,		2.5f, 20, 20, 	0.32f, 	1f,			8, 12, 10f,
				4f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 500, 800));
			// Differs from Turtle only in the fourteenth value, 8f instead of 10f.
			EnemyData.Add("Turtle_Expert", new EnemyData("Turtle_Expert", 
				10f, 1600, 31, 		0, 55f, 0,		2.5f, 20, 20, 	0.32f, 	1f,			8, 12, 8f,
				4f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 500, 800));
			// The fifth value is 180f and the fifteenth 8f. The last two values are 450 and 1100.
			EnemyData.Add("Scorpion", new EnemyData("Scorpion", 
				10f, 1550, 30, 		0, 180f, 0,		1.35f, 20, 20,	0.32f, 	1f,			8, 12, 16f,
				8f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 450, 1100));
			// Differs from Scorpion only in the second value, which is halved: 775 against 1550.
			EnemyData.Add("Scorpion_Advanced", new EnemyData("Scorpion_Advanced", 
				10f, 775, 30, 		0, 180f, 0,		1.35f, 20, 20,	0.32f, 	1f,			8, 12, 16f,
				8f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 450, 1100));
			// The last two values, 3500 and 4000, are the largest literals in those positions.
			EnemyData.Add("Cronus", new EnemyData("Cronus",
				10f, 1675, 30, 		0, 55f, 0,		1.5f, 20, 20, 	0.32f, 	1f,			8, 12, 12f,
				5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 3500, 4000));
			// The twentieth value is ENEMY_ACTIVATION_RADIUS, so it takes 3000 from that constant.
			// The first value is 1f.
			EnemyData.Add("Sun", new EnemyData("Sun",
				1f, 1600, 30, 		0, 55f, 0,		2.5f, 20, 20, 	0.32f, 	1f,			8, 12, 12f,
				5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 2500, ENEMY_ACTIVATION_RADIUS));
			// The eighth and ninth values are 4 and 2 in all three Charon entries.
			EnemyData.Add("Charon", new EnemyData("Charon", 
				10f, 1625, 27,		0, 195f, 0,		1.35f, 4, 2, 	0.32f, 	1f,			8, 12, 18f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 250, 600));
			// Lowers the first value to 1f and the second to 130, and raises the seventh to 1.9f.
			EnemyData.Add("Charon_Clone", new EnemyData("Charon_Clone", 
				1f, 130, 27,		0, 195f, 0,		1.9f, 4, 2, 	0.32f, 	1f,			8, 12, 18f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 250, 600));
			// Same as Charon_Clone except that the third value is 0.
			EnemyData.Add("Charon_Dementia", new EnemyData("Charon_Dementia", 
				1f, 130, 0,			0, 195f, 0,		1.9f, 4, 2, 	0.32f, 	1f,			8, 12, 18f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 250, 600));
			// Like Sun, the twentieth value is ENEMY_ACTIVATION_RADIUS (3000). The second value is
			// 9999.
			EnemyData.Add("Styx", new EnemyData("Styx",
				1f, 9999, 31, 		0, 55f, 0,		2.5f, 20, 20, 	0.32f, 	1f,			8, 12, 12f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 2500, ENEMY_ACTIVATION_RADIUS));
			// The tenth value is 0.5f and the fifteenth 6f.
			EnemyData.Add("Prometheus", new EnemyData("Prometheus",
				10f, 1500, 30, 		0, 165f, 0, 	1.1f, 20, 20,  	0.5f, 	1f, 		8, 12, 13f,
				6f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 325, 575));
			// Cat_Basic and Dog_Basic pass identical values. The nineteenth value is
			// ENEMY_SPAWN_CHECK_DIAMETER (50), the third is 0, and the eighth and ninth are 0 and
			// 2.
			EnemyData.Add("Cat_Basic", new EnemyData("Cat_Basic",
				1f, 9999, 0, 		0, 65f, 0,		2.5f, 0, 2,		0.32f, 	1f,			9999, 9999, 14f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, ENEMY_SPAWN_CHECK_DIAMETER, 300));
			// Same values as Cat_Basic.
			EnemyData.Add("Dog_Basic", new EnemyData("Dog_Basic", 
				1f, 9999, 0,		0, 65f, 0,		2.5f, 0, 2, 	0.32f, 	1f,			9999, 9999, 14f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, ENEMY_SPAWN_CHECK_DIAMETER, 300));
			// Each chest passes 0 as the third value, 5 as the nineteenth and
			// ENEMY_STUN_ADD_SNIPER (10) as the twentieth. Across the chest variants, only the
			// second value changes (15, 20 or 25).
			EnemyData.Add("Chest_Basic", new EnemyData("Chest_Basic", 
				1f, 15, 0,			0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Differs from Chest_Basic only in the second value, 20.
			EnemyData.Add("Chest_Advanced", new EnemyData("Chest_Advanced", 
				1f, 20, 0,			0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// The second value is 25.
			EnemyData.Add("Chest_Expert", new EnemyData("Chest_Expert", 
				1f, 25, 0,			0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Same values as Chest_Expert.
			EnemyData.Add("Chest_ExpertDud", new EnemyData("Chest_ExpertDud", 
				1f, 25, 0,			0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Same values as Chest_Basic.
			EnemyData.Add("Chest_Special", new EnemyData("Chest_Special", 
				1f, 15, 0,			0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Same values as Chest_Basic.
			EnemyData.Add("Chest_Special2", new EnemyData("Chest_Special2", 
				1f, 15, 0,			0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// The second value is 1, and the fifteenth is 3f.
			EnemyData.Add("Barrel_Basic", new EnemyData("Barrel_Basic", 
				1f, 1, 0,			0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// The first value is 0f, one of only a few entries with a zero first value.
			EnemyData.Add("Bag_Basic", new EnemyData("Bag_Basic",
				0f, 1, 0,			0, 225f, 0,		1f, 20, 20,		0.32f, 	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// The first value is 0.5f and the fifteenth 1.5f.
			EnemyData.Add("Grass_Basic", new EnemyData("Grass_Basic", 
				0.5f, 1, 0,			0, 225f, 0, 	1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				1.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// The fourteenth value is 9f, lower than the 20f used by most scenery entries.
			EnemyData.Add("CampFire_Basic", new EnemyData("CampFire_Basic", 
				1f, 1, 0,			0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 9f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Same values as CampFire_Basic.
			EnemyData.Add("ElectricFan_Basic", new EnemyData("ElectricFan_Basic", 
				1f, 1, 0,			0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 9f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// The first value is 0f and the second 65.
			EnemyData.Add("WallTile_Basic", new EnemyData("WallTile_Basic", 
				0f, 65, 0,			0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// The first value is 0f and the second 9999.
			EnemyData.Add("ForceWallTile_Basic", new EnemyData("ForceWallTile_Basic", 
				0f, 9999, 0,		0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Same as ForceWallTile_Basic except that the fifteenth value is 6f.
			EnemyData.Add("CrystalWallTile_Basic", new EnemyData("CrystalWallTile_Basic", 
				0f, 9999, 0,		0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				6f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// The fifteenth value is 2.5f, and the second is 1.
			EnemyData.Add("SnowMound_Basic", new EnemyData("SnowMound_Basic", 
				1f, 1, 0,			0, 225f, 0, 	1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				2.5f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// The first value is 1.25f and the second 18.
			EnemyData.Add("TreeTrunk_Basic", new EnemyData("TreeTrunk_Basic", 
				1.25f, 18, 0,		0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Same as TreeTrunk_Basic except that the second value is 40.
			EnemyData.Add("Debris_Basic", new EnemyData("Debris_Basic", 
				1.25f, 40, 0,		0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// The first value is 2.5f and the fifteenth 3f.
			EnemyData.Add("Balloon_Basic", new EnemyData("Balloon_Basic", 
				2.5f, 1, 0,			0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// The second value is 9999 and the fifteenth 1.25f.
			EnemyData.Add("Signpost_Basic", new EnemyData("Signpost_Basic", 
				1f, 9999, 0,		0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				1.25f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Same as Signpost_Basic except that the fifteenth value is 0.25f.
			EnemyData.Add("Signpost_Tiny", new EnemyData("Signpost_Tiny", 
				1f, 9999, 0,		0, 225f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				0.25f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Landmine_Basic and Landmine_Advanced pass identical values, with a third value of
			// 32.
			EnemyData.Add("Landmine_Basic", new EnemyData("Landmine_Basic", 
				1f, 99999, 32,		0, 225f, 0, 	1f, 20, 20,		0.32f,	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Same values as Landmine_Basic.
			EnemyData.Add("Landmine_Advanced", new EnemyData("Landmine_Advanced", 
				1f, 99999, 32,		0, 225f, 0, 	1f, 20, 20,		0.32f,	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// The third value is 10000 instead of 32.
			EnemyData.Add("Landmine_Expert", new EnemyData("Landmine_Expert", 
				1f, 99999, 10000,	0, 225f, 0, 	1f, 20, 20,		0.32f,	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Same values as Landmine_Expert.
			EnemyData.Add("Landmine_Minotaur", new EnemyData("Landmine_Minotaur", 
				1f, 99999, 10000,	0, 225f, 0, 	1f, 20, 20,		0.32f,	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Dummy entries pass 0.1f, 99999 and 0 as the first three values, and
			// ENEMY_HP_BAR_TOTAL_AMOUNT (100) as the nineteenth.
			EnemyData.Add("Dummy_Basic", new EnemyData("Dummy_Basic", 
				0.1f, 99999, 0,		0, 125f, 0,		1.5f, 2, 2, 	0.32f, 	1f,			9999, 9999, 15f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, ENEMY_HP_BAR_TOTAL_AMOUNT, 200));
			// Same values as Dummy_Basic.
			EnemyData.Add("Dummy_Advanced", new EnemyData("Dummy_Advanced", 
				0.1f, 99999, 0, 	0, 125f, 0,		1.5f, 2, 2, 	0.32f, 	1f,			9999, 9999, 15f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, ENEMY_HP_BAR_TOTAL_AMOUNT, 200));
			// Differs from Dummy_Basic only in the fifth value, 500f instead of 125f.
			EnemyData.Add("Dummy_Expert", new EnemyData("Dummy_Expert", 
				0.1f, 99999, 0, 	0, 500f, 0,		1.5f, 2, 2, 	0.32f, 	1f,			9999, 9999, 15f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, ENEMY_HP_BAR_TOTAL_AMOUNT, 200));
			// Like the Dummy entries, the nineteenth value is ENEMY_HP_BAR_TOTAL_AMOUNT (100). The
			// third value is 75.
			EnemyData.Add("Homing_Bomb", new EnemyData("Homing_Bomb", 
				1f, 125, 75,		0, 50f, 0,		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, ENEMY_HP_BAR_TOTAL_AMOUNT, 200));
			// The three spike hazards pass identical values, with the fifth value 0f and the third
			// 26.
			EnemyData.Add("Hazard_SpikeTrap_Floor", new EnemyData("Hazard_SpikeTrap_Floor", 
				1f, 99999, 26, 		0, 0f, 0, 		1f, 20, 20,		0.32f, 	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Same values as Hazard_SpikeTrap_Floor.
			EnemyData.Add("Hazard_Spike_Floor", new EnemyData("Hazard_Spike_Floor",
				1f, 99999, 26, 		0, 0f, 0, 		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Same values as Hazard_SpikeTrap_Floor.
			EnemyData.Add("Hazard_Spike_Block", new EnemyData("Hazard_Spike_Block", 
				1f, 99999, 26, 		0, 0f, 0, 		1f, 20, 20,		0.32f, 	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// The third value is 5 and the fourteenth 10f.
			EnemyData.Add("Hazard_Acid", new EnemyData("Hazard_Acid", 
				1f, 99999, 5, 		0, 0f, 0, 		1f, 20, 20,		0.32f, 	1f,			9999, 9999, 10f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Same values as Hazard_Acid.
			EnemyData.Add("Prometheus_Computer", new EnemyData("Prometheus_Computer", 
				1f, 99999, 5, 		0, 0f, 0, 		1f, 20, 20,		0.32f, 	1f,			9999, 9999, 10f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Same as the spike hazards except that the third value is 28.
			EnemyData.Add("Monolith_Stone", new EnemyData("Monolith_Stone", 
				1f, 99999, 28, 		0, 0f, 0, 		1f, 20, 20, 	0.32f, 	1f,			9999, 9999, 20f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 5, ENEMY_STUN_ADD_SNIPER));
			// Compared with Minitaur_Basic, the fifth value drops to 85f and the fourteenth to
			// 11f. The last two become 250 and 500 instead of 2 and 550.
			EnemyData.Add("Minitaur_Friendly", new EnemyData("Minitaur_Friendly",
				1.5f, 135, 25,		0, 85f, 0,		1.8f, 4, 8, 	0.32f, 	1f,			6, 8, 11f,
				3f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 250, 500));
			// Compared with Hoplite_Basic, the fifth value drops to 95f and the fourteenth to 11f.
			// The last two become 250 and 500.
			EnemyData.Add("Hoplite_Friendly", new EnemyData("Hoplite_Friendly",
				1f, 90, 22,			0, 95f, 0,		0.75f, 2, 2, 	0.32f, 	1f,			4, 6, 11f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 250, 500));
			// Compared with Artillerist_Basic, the fifth value drops to 110f and the fourteenth to
			// 14f. The last two become 250 and 500.
			EnemyData.Add("Artillerist_Friendly", new EnemyData("Artillerist_Friendly",
				1f, 75, 25,			0, 110f, 0,		1.1f, 2, 2,		0.32f, 	1f,			3, 5, 14f,
				2f, 3, 4, ENEMY_SHIELD_HEALTH_AMT, 250, 500));
		}	
	}
}
