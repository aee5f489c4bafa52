/*
 * Holds fixed tuning numbers for New Game Plus as static constants with no instance state: level
 * additions, extra spawn counts, and multipliers for enemy strength, health, cooldowns, gold and
 * mastery.
 */
namespace Brawler2D
{
    public class NGPlusEV
    {
        public const int NGPLUS_LEVEL_ADD = 45;
        public const float ENEMY_NG_PLUS_ADDITIONAL_LVL_SCALING_MOD = 2.0f;

        /// <summary>
        /// Has four entries, one per tier as the entry comments label them, so any index above 3 is
        /// out of range.
        /// </summary>
        public static readonly float[] NGPLUS_MAX_SUMMON_VALUE =
        {
            7f, // NG =
            8f, // NG +
            9f, // NG ++
            9f, // NG +++
        };
        public const float NGPLUS_SUMMON_VALUE_MOD = 0.25f;
        public const float NGPLUS_SUMMON_VALUE_ADD = 0.75f; // NG Summoning value add modifier
        public const float NGPLUS_SPAWNLIMIT_ADD = 1f; // NG Spawn Limiter Add

        public const int NGPLUS_ENEMY_ADD_ON_SPAWN = 3;
        public const int NGPLUS_ENEMY_VARIANT_ADD_ON_SPAWN = 4;
        public const int NGPLUS_EXPERT_ENEMY_ADD_ON_SPAWN = 1;

        public const float NGPLUS_ENEMY_STRENGTH_MOD = .9f;

        public const float NGPLUS_ENEMY_HP_MOD = .8f;
        public const float NGPLUS_CD_MOD = 0.6f;
        public const float NGPLUS_GOLD_MOD = 1.25f;

        public const int NGPLUS_MASTERY_FLAT_MOD = 1;
        public const float NGPLUS_MASTERY_BONUS_GAIN_FLAT_MOD = .0075f;
        public const float NGPLUS_PLAYER_CD_MOD = 0.65f;
    }
}
