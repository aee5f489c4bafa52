/*
 * Builds a static lookup of attack tuning data keyed by attack name, filled by Initialize and read
 * afterwards through the public BaseAttackData dictionary. Each entry holds damage scaling, stun
 * and knockdown strength, energy cost, aggro, push amounts for attacker and target, animation
 * speed, and the frame labels and combo frame numbers the attack uses. No validation is done:
 * values are stored exactly as written, except the animation speed, which the constructor inverts.
 * Initialize must run before any lookup, because the dictionary is null until then.
 */
using System.Collections.Generic;
using InputSystem2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;
using Steamworks;
using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// Plain mutable record for one attack; every field is public and set once by the constructor,
    /// with no checks on range or sign.
    /// </summary>
    public class BaseAttackData
    {
        public string name;
        public AttackDmgType damageType;
        public float damageMod;
        public int stunStr;
        public int knockdownStr;
        public int energyCost;
        public int aggroRaise;
        public int pushPlayerAmount;
        public int pushEnemyAmount;
        public float animSpeed;
        public string animFrameStartLabel;
        public string animFrameEndLabel;
        public int animFrameComboRead;
        public int animFrameComboStartPt;
        public int animFrameComboEndPt;

        public BaseAttackData(string name, AttackDmgType dmgType, float dmgMod, int stunStr, int knockdownStr, int energyCost, int aggroRaise, int pushPlayerAmt, int pushEnemyAmt,
                              float animSpeed, string animFrameStartLabel, string animFrameEndLabel, int animFrameComboRead, int animFrameComboStartPt, int animFrameComboEndPt)
        {
            this.name = name;
            this.damageType = dmgType;
            this.damageMod = dmgMod;
            this.stunStr = stunStr;
            this.knockdownStr = knockdownStr;
            this.energyCost = energyCost;
            this.aggroRaise = aggroRaise;
            this.pushPlayerAmount = pushPlayerAmt;
            this.pushEnemyAmount = pushEnemyAmt;
            // Stored as the reciprocal of the value passed in, so larger table numbers give
            // smaller stored values: 26 becomes about 0.0385 and 17 about 0.0588. A zero argument
            // yields positive infinity under float division rather than an exception.
            this.animSpeed = 1f / animSpeed;
            this.animFrameStartLabel = animFrameStartLabel;
            this.animFrameEndLabel = animFrameEndLabel;
            this.animFrameComboRead = animFrameComboRead;
            this.animFrameComboStartPt = animFrameComboStartPt;
            this.animFrameComboEndPt = animFrameComboEndPt;
        }
    }

    public class AttackEV
    {
        /// <summary>
        /// Null until Initialize runs; each key matches the name field of its entry.
        /// </summary>
        public static Dictionary<string, BaseAttackData> BaseAttackData;

        /// <summary>
        /// Public, static and not readonly, so any code can change these tuning values at runtime.
        /// </summary>
        public static float ENERGY_REGEN_DELAY = 1.5f;
        public static float PLAYER_DODGE_COST = 0f;

        /// <summary>
        /// Replaces the dictionary with a new one on every call, so calling it again rebuilds the
        /// table from scratch instead of failing on existing keys; within one call, adding the same
        /// key twice would make Dictionary.Add throw ArgumentException.
        /// </summary>
        public static void Initialize()
        {
            BaseAttackData = new Dictionary<string, BaseAttackData>();

            //Engineer Attacks
            BaseAttackData.Add("Engineer_Attack", new BaseAttackData("Engineer_Attack", AttackDmgType.Strength, 0.375f, 3, 1, 0, 1, 0, 20, 26, "Attack1Start", "Attack1End", 2, 0, 5));
            // Push values may be negative, as with -400 for the attacker here; the sign is stored
            // unchanged.
            BaseAttackData.Add("Engineer_Attack_Big", new BaseAttackData("Engineer_Attack_Big", AttackDmgType.Intelligence, 0.85f, 7, 3, 0, 3, -400, 350, 22, "Attack2Start", "Attack2End", 99, 0, 99));
            // A damage modifier of 0 is allowed; the entry still carries stun, knockdown and combo
            // frame values.
            BaseAttackData.Add("Engineer_Reload", new BaseAttackData("Engineer_Reload", AttackDmgType.Strength, 0.0f, 1, 1, 0, 0, 0, 0, 18, "ReloadStart", "ReloadEnd", 8, 0, 7));

            //Medic Attacks
            BaseAttackData.Add("Medic_Medpack", new BaseAttackData("Medic_Medpack", AttackDmgType.Intelligence, 0.5f, 1, 1, 1, 0, 0, 0, 18, "Spell2TellStart", "Spell2ExitEnd", 0, 3, 8));

            //Class Engineer Specific Attacks
            BaseAttackData.Add("Engineer_Dodge", new BaseAttackData("Engineer_Dodge", AttackDmgType.Intelligence, 0, 3, 1, 1, 0, 0, 0, 18, "Spell2TellStart", "Spell2ExitEnd", 0, 3, 8));
            // Energy cost is 1 here, as for most class-specific entries, while the basic combo
            // attacks use 0.
            BaseAttackData.Add("Engineer_AttackTurret", new BaseAttackData("Engineer_AttackTurret", AttackDmgType.Intelligence, 0.25f, 5, 1, 1, 1, 25, 5, 18, "Spell2TellStart", "Spell2ExitEnd", 1, 0, 2));
            BaseAttackData.Add("Engineer_EnergyDrone", new BaseAttackData("Engineer_EnergyDrone", AttackDmgType.Intelligence, 0.3f, 1, 1, 1, 0, 25, 50, 18, "Spell1TellStart", "Spell1ExitEnd", 1, 0, 2));

            //Hammer Attacks
            BaseAttackData.Add("Hammer_Attack1", new BaseAttackData("Hammer_Attack1", AttackDmgType.Strength, 0.25f, 3, 1, 0, 1, 100, 135, 17, "Attack1Start", "Attack1End", 1, 0, 2));
            BaseAttackData.Add("Hammer_Attack2", new BaseAttackData("Hammer_Attack2", AttackDmgType.Strength, 0.25f, 3, 1, 0, 1, 100, 135, 17, "Attack2Start", "Attack2End", 1, 0, 2));
            BaseAttackData.Add("Hammer_Attack3", new BaseAttackData("Hammer_Attack3", AttackDmgType.Strength, 0.5f, 5, 1, 0, 2, 125, 235, 17, "Attack3Start", "Attack3End", 2, 0, 7));
            BaseAttackData.Add("Hammer_Attack4", new BaseAttackData("Hammer_Attack4", AttackDmgType.Strength, 0.75f, 7, 1, 0, 3, 125, 235, 17, "Attack4Start", "Attack4End", 3, 1, 7));
            // Combo frame numbers across the table range from 0 to 99 (here 16, 1, 15) and are
            // stored as given; nothing here checks them against an animation.
            BaseAttackData.Add("Hammer_Attack5", new BaseAttackData("Hammer_Attack5", AttackDmgType.Strength, 1.00f, 9, 9, 0, 4, 175, 300, 19, "Attack5Start", "Attack5End", 16, 1, 15));

            //Class Hammer Specific Attacks
            BaseAttackData.Add("Hammer_Spin", new BaseAttackData("Hammer_Spin", AttackDmgType.Intelligence, 0.35f, 5, 1, 1, 1, 0, 300, 32, " ", " ", 2, 0, 4));
            BaseAttackData.Add("Hammer_Counter", new BaseAttackData("Hammer_Counter", AttackDmgType.Intelligence, 0.6f, 7, 1, 0, 3, 0, 0, 30, " ", " ", 2, 0, 4));
            BaseAttackData.Add("Hammer_Jump", new BaseAttackData("Hammer_Jump", AttackDmgType.Intelligence, 0.5f, 7, 1, 1, 3, 0, -100, 15, " ", " ", 2, 0, 4));
            BaseAttackData.Add("Hammer_Fire", new BaseAttackData("Hammer_Fire", AttackDmgType.Strength, 1.25f, 9, 9, 1, 3, 175, 300, 15, "Spell3TellStart", "Spell3AttackEnd", 2, 0, 18));

            //Sniper Attacks
            BaseAttackData.Add("Sniper_NormalRound", new BaseAttackData("Sniper_NormalRound", AttackDmgType.Strength, 1.6f, 7, 5, 0, 5, 0, 100, 22, " ", " ", 2, 0, 4));

            //Class Sniper Specific Attacks
            BaseAttackData.Add("Sniper_GrapnelAttack", new BaseAttackData("Sniper_GrapnelAttack", AttackDmgType.Intelligence, 0.75f, 5, 1, 1, 2, 0, 100, 22, " ", " ", 2, 0, 4));
            BaseAttackData.Add("Sniper_EmpowerShot", new BaseAttackData("Sniper_EmpowerShot", AttackDmgType.Intelligence, 2.00f, 11, 9, 1, 5, 0, 100, 17, " ", " ", 2, 0, 4));
            BaseAttackData.Add("Sniper_Mine", new BaseAttackData("Sniper_Mine", AttackDmgType.Intelligence, 1f, 9, 9, 1, 6, 0, 100, 15, " ", " ", 2, 0, 4));

            //Shield Attacks
            BaseAttackData.Add("Shield_Attack1", new BaseAttackData("Shield_Attack1", AttackDmgType.Strength, 0.3f, 3, 1, 0, 1, 175, 285, 19, "Attack1TellStart", "Attack1ExitEnd", 2, 0, 4));
            BaseAttackData.Add("Shield_Attack2", new BaseAttackData("Shield_Attack2", AttackDmgType.Strength, 0.3f, 3, 1, 0, 1, 175, 285, 19, "Attack2TellStart", "Attack2ExitEnd", 2, 0, 4));
            BaseAttackData.Add("Shield_Attack3", new BaseAttackData("Shield_Attack3", AttackDmgType.Strength, 0.6f, 5, 1, 0, 2, 175, 290, 18, "Attack3TellStart", "Attack3ExitEnd", 3, 0, 9));
            BaseAttackData.Add("Shield_Attack4", new BaseAttackData("Shield_Attack4", AttackDmgType.Strength, 0.9f, 9, 7, 0, 3, 225, 400, 16, "Attack5TellStart", "Attack5ExitEnd", 7, 0, 14));

            //Class Shield Specific Attacks
            BaseAttackData.Add("Shield_SpinAttack", new BaseAttackData("Shield_SpinAttack", AttackDmgType.Strength, 0.7f, 9, 9, 0, 2, 225, 600, 16, "Attack4TellStart", "Attack4ExitEnd", 15, 0, 17));

            //Tank Attacks
            BaseAttackData.Add("Tank_Run", new BaseAttackData("Tank_Run", AttackDmgType.Intelligence, 0.8f, 11, 11, 1, 3, 0, 300, 30, " ", " ", 0, 0, 0));
            BaseAttackData.Add("Tank_Wall", new BaseAttackData("Tank_Wall", AttackDmgType.Intelligence, 0.4f, 7, 7, 1, 3, 0, 300, 30, " ", " ", 0, 0, 0));
            BaseAttackData.Add("Tank_Shout", new BaseAttackData("Tank_Shout", AttackDmgType.Intelligence, 0.9f, 11, 11, 1, 10, 0, 300, 30, " ", " ", 0, 0, 0));
        }
    }
}
