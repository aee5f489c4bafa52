/*
 * A key enemy variant built on Enemy_Key_1, with its own name, type id and sprite and no gold
 * drop. It summons only Enemy_Leech_Expert, at zero level difference, 150 to 200 units away. After
 * the base logic is set up, it builds new cooldown, wander, projectile and melee logic blocks and
 * registers each with weight 100.
 */
using System.Collections.Generic;
using JalmeVik;
using static BlitNet;

namespace Brawler2D
{
    public class Enemy_Key_4 : Enemy_Key_1
    {
        public Enemy_Key_4(GameController game)
            : base(game)
        {
            this.Name = "Key_4";
            m_objType = 73;
            this.ChangeSprite("Enemy_Key_4");
            this.dropsGold = false;
        }

        public override void SetSummonListData()
        {
            m_summonedEnemyLevelDifference = 0;
            MIN_SUMMON_DISTANCE = 150;
            MAX_SUMMON_DISTANCE = 200;
            SUMMON_LIST = new List<EnemyType>() { EnemyType.Enemy_Leech_Expert };
        }

        protected override void InitializeData()
        {
            base.InitializeData();
        }

        protected override void InitializeLogic()
        {
            // Base setup runs first. Each of the four blocks below gets only the breathe set, so
            // in every one of these states the enemy just breathes.
            base.InitializeLogic();

            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_breatheLogic);
            SetCooldownResponseLB(m_cooldownLB, 100);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_breatheLogic);
            SetWanderRangeLogic(m_wanderLB, 100);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_breatheLogic);
            SetProjectileRangeLogic(m_projectileLB, 100);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_breatheLogic);
            SetMeleeRangeLogic(m_meleeLB, 100);
        }
    }
}
