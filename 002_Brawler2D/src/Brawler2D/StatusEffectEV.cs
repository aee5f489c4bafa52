/*
 * Holds tuning constants for status effects (damage and speed multipliers, sprite scale, animation
 * speed and draw offsets) and two static lookups. One lookup maps an effect to a sprite name and
 * the other maps a class type to its shield effect. They share no state, and any input without a
 * case falls to a default value.
 */
namespace Brawler2D
{
    public class StatusEffectEV
    {
        // ARMOR SHRED =================
        public const float ARMOR_SHRED_DMG_MOD = 1.10f;
        public const float ARMOR_SHRED_ANIMATIONSPEED = 30f;
        public const float ARMOR_SHRED_SCALE = 2f;
        public const float ARMOR_SHRED_Y_OFFSET = 0f;
        public const float ARMOR_SHRED_X_OFFSET = 15f;

        // SLOW ======================
        public const float SLOW_MOD = 0.6f;

        // DOOM ======================
        public const float DOOM_SCALE = 4f;
        public const float DOOM_ANIMATIONSPEED = 25f;
        public const float DOOM_Y_OFFSET = -30f;

        public const float DOOM_TRIGGER_DURATION = 0.65f;
        public const float DOOM_SHIELD_DAMAGE_STRENGTH_MOD = 4f;

        // PETRIFY ======================
        public const float PETRIFY_DMG_AMT = 10f;

        // BURN =========================
        public const float BURN_DMG_PERCENT_PER_TICK = 0.15f;
        /// <summary>
        /// With two ticks a second at 0.15 per tick, burn adds up to 0.30 per second if the percent
        /// is applied on each tick.
        /// </summary>
        public const int BURN_TICK_PER_SEC = 2;

        // HASTE ==========================
        public const float HASTE_SPEED_MOD = 1.5f;
        public const float SUPER_HASTE_SPEED_MOD = 1.75f;
        /// <summary>
        /// The three haste tiers rise in order: 1.5, then 1.75, then 2.75.
        /// </summary>
        public const float CRONUS_HASTE_SPEED_MOD = 2.75f;

        // ENERGYGAIN ==========================
        public const float ENERGYGAIN_ANIMATIONSPEED = 22f;
        public const float ENERGYGAIN_SCALE = 5f;

        // POWERBOOST & TECHBOOST ===========================
        public const float POWERBOOST_INCREASE_MOD = 1.25f;
        /// <summary>
        /// Both boosts use the same 1.25 multiplier, which is a 25% increase where it scales a
        /// stat.
        /// </summary>
        public const float TECHBOOST_INCREASE_MOD = 1.25f;

        // Unstoppable ============================
        public const int UNSTOPPABLE_KNOCKDOWN_DEF_ADD = 4;
        public const int UNSTOPPABLE_STUN_DEF_ADD = 4;

        /// <summary>
        /// Uses a switch to map an effect to the sprite name drawn for it. Some effects share a
        /// name through case fall-through.
        /// </summary>
        public static string GetStatusEffectSpriteName(StatusEffect effect)
        {
            switch (effect)
            {
                case StatusEffect.ArmorShred:
                    return "Armor_Shred_Effect";
                case StatusEffect.Slow:
                    return "SFX_Slow_Sprite";
                case StatusEffect.Petrify:
                // Petrify has no sprite of its own and falls through to the Doom sprite.
                case StatusEffect.Doom:
                    return "SFX_Doom_Sprite";
                case StatusEffect.Burn:
                    return "SFX_Burn_Sprite";
                case StatusEffect.Silence:
                    return "SFX_Silence_Sprite";
                case StatusEffect.Blind:
                    return "PlayerSniper_PiercingIcon";
                case StatusEffect.Dizzy:
                    return "MapIcon_Star_Sprite";

                // General invincibility and all four class shields share one container sprite.
                case StatusEffect.Invincible:
                case StatusEffect.Shield_Engineer:
                case StatusEffect.Shield_Tank:
                case StatusEffect.Shield_Fighter:
                case StatusEffect.Shield_Sniper:
                    return "InvincibilityEffect_Container";

                default:
                    // Any effect without a case, including None, gets an empty name.
                    return "";
            }
        }
        /// <summary>
        /// Gives the class-specific shield effect. Every non-None result is one of the shield cases
        /// above, so it resolves to the shared invincibility container sprite.
        /// </summary>
        public static StatusEffect GetClassShieldType(ClassType classType)
        {
            switch (classType)
            {
                case ClassType.Fighter:
                    return StatusEffect.Shield_Fighter;
                case ClassType.Tank:
                    return StatusEffect.Shield_Tank;
                case ClassType.Sniper:
                    return StatusEffect.Shield_Sniper;
                case ClassType.Engineer:
                    return StatusEffect.Shield_Engineer;

                default:
                    // Class types outside these four get None, which the sprite lookup turns into
                    // an empty name.
                    return StatusEffect.None;
            }
        }
    }
}
