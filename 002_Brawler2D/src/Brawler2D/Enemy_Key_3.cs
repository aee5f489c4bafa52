/*
 * Configures the Key_3 enemy as a variant of Enemy_Key_1 that summons from a four-type pool at a
 * larger distance and swaps the plain stomp for m_stompPatternAttack. SetSummonListData sets the
 * summon parameters, and InitializeData sets pattern and shield values before handing over to the
 * base. InitializeLogic rebuilds the cooldown block plus three identical five-set range blocks.
 */
using System; // Necessary for math stuff
using System.Collections.Generic; // Needs to be called in order to use Lists
using System.Linq; // Lets me use .ToArray

using Microsoft.Xna.Framework; // Contains Vector2
using JalmeVik; // For all of our engine's things

namespace Brawler2D
{
    public class Enemy_Key_3 : Enemy_Key_1
    {
        public Enemy_Key_3(GameController game)
            : base(game)
        {
            Name = "Key_3";
            m_objType = (int)EnemyType.Enemy_Key_3;
            ChangeSprite("Enemy_Key_3");
        }

        /// <summary>
        /// There is no base call here; SUMMON_LIST and SUMMON_LIST2 get the same four types, and
        /// SQUAD_SUMMONAMT2 is not set in this method.
        /// </summary>
        public override void SetSummonListData()
        {
            m_summonedEnemyLevelDifference = 3;
            MIN_SUMMON_DISTANCE = 300;
            MAX_SUMMON_DISTANCE = 500;
            m_summonMoveCD = 26;
            SQUAD_SUMMONAMT = 2;
            m_maxEnemySummonValue = 4;
            summonShieldType = ShieldRotationType.Switch;
            SUMMON_LIST = new List<EnemyType> { EnemyType.Enemy_Sniper_Basic, EnemyType.Enemy_Hexxer_Basic, EnemyType.Enemy_Lycaon_Basic, EnemyType.Enemy_Artillerist_Advanced };
            SUMMON_LIST2 = new List<EnemyType> { EnemyType.Enemy_Sniper_Basic, EnemyType.Enemy_Hexxer_Basic, EnemyType.Enemy_Lycaon_Basic, EnemyType.Enemy_Artillerist_Advanced };
        }

        protected override void InitializeData()
        {
            // These are set before base.InitializeData, so base code that assigns these fields
            // would replace them, while base code that reads them sees these values.
            m_patternMoveCD = 25;
            m_stompPatternCD = 25;
            m_summonShieldHP = 0.05f;
            base.InitializeData();
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_breatheLogic);
            SetCooldownResponseLB(m_cooldownLB, new int[] { 100 });

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_breatheLogic, m_stompPatternAttack, m_patternLogic, m_summonSupport, m_summonShield);
            // Five entries match the five logic sets above and sum to 100; m_summonSupport2 is not
            // used by this enemy.
            SetWanderRangeLogic(m_wanderLB, new int[] { 20, 10, 10, 35, 25 });

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_breatheLogic, m_stompPatternAttack, m_patternLogic, m_summonSupport, m_summonShield);
            SetProjectileRangeLogic(m_projectileLB, new int[] { 20, 10, 10, 35, 25 });

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_breatheLogic, m_stompPatternAttack, m_patternLogic, m_summonSupport, m_summonShield);
            SetMeleeRangeLogic(m_meleeLB, new int[] { 20, 10, 10, 35, 25 });
        }
    }
}
