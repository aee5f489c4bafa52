/*
 * Configures the Key_2 enemy as a variant of Enemy_Key_1 with its own summons, shield and attack
 * weighting. The constructor raises ENEMY_MAX_SUMMON_AMOUNT after the base constructor runs.
 * SetSummonListData fills the summon settings and two single-type summon lists, and InitializeData
 * adjusts stomp and shield values after the base. InitializeLogic replaces the cooldown, wander,
 * projectile and melee logic blocks.
 */
using System; // Necessary for math stuff
using System.Collections.Generic; // Needs to be called in order to use Lists
using System.Linq; // Lets me use .ToArray
using Microsoft.Xna.Framework; // Contains Vector2
using JalmeVik; // For all of our engine's things

namespace Brawler2D
{
    public class Enemy_Key_2 : Enemy_Key_1
    {
        public Enemy_Key_2(GameController game)
            : base(game)
        {
            Name = "Key_2";
            m_objType = (int)EnemyType.Enemy_Key_2;
            ChangeSprite("Enemy_Key_2");
            ENEMY_MAX_SUMMON_AMOUNT = 6; // Allows support summoning in bosses
        }

        /// <summary>
        /// Does not call the base version, so every summon setting this enemy relies on is assigned
        /// here; each list holds exactly one type.
        /// </summary>
        public override void SetSummonListData()
        {
            m_summonedEnemyLevelDifference = 0;
            MIN_SUMMON_DISTANCE = 150;
            MAX_SUMMON_DISTANCE = 200;
            m_summonMoveCD = 26;
            SQUAD_SUMMONAMT = 1.5f;
            SQUAD_SUMMONAMT2 = 2;
            SUMMON_LIST = new List<EnemyType> { EnemyType.Enemy_Leech_Expert };
            SUMMON_LIST2 = new List<EnemyType> { EnemyType.Enemy_BlackMask_Basic };
            summonShieldType = ShieldRotationType.None;
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // Assigned after base.InitializeData, so these values override whatever the base gave
            // them.
            shieldType = ShieldRotationType.Switch;
            m_stompScale = 3.5f;
            m_summonShieldHP = 0.03f;
            m_summonShieldCD = 5;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_breatheLogic);
            // m_breatheLogic is the only logic set in this block, with the full weight of 100.
            SetCooldownResponseLB(m_cooldownLB, new int[] { 100 });

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_breatheLogic, m_stompAttack, m_patternLogic, m_summonSupport, m_summonSupport2, m_summonShield);
            // All three range blocks use the same six logic sets and the same weights, which sum
            // to 100, so range does not change the choice; the 0 falls on m_patternLogic.
            SetWanderRangeLogic(m_wanderLB, new int[] { 10, 15, 0, 40, 20, 15 });

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_breatheLogic, m_stompAttack, m_patternLogic, m_summonSupport, m_summonSupport2, m_summonShield);
            SetProjectileRangeLogic(m_projectileLB, new int[] { 10, 15, 0, 40, 20, 15 });

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_breatheLogic, m_stompAttack, m_patternLogic, m_summonSupport, m_summonSupport2, m_summonShield);
            SetMeleeRangeLogic(m_meleeLB, new int[] { 10, 15, 0, 40, 20, 15 });
        }
    }
}
