/*
 * Defines a boss Lycaon that can drop gold and that replaces its base class's decision tables with
 * its own. InitializeData lets the base fill in defaults, then overwrites attack animation speed
 * and the swipe and lunge tuning. InitializeLogic lets the base build its logic, then assigns new
 * LogicBlocks for knockdown, cooldown, wander, projectile range and melee range, all built on the
 * same m_rng. The two gold-drop fields are exposed read-write through the properties that
 * IGoldDropEnemyObj requires.
 */
using System;
using Microsoft.Xna.Framework;
using 
    JalmeVik;
using Brawler2D;

namespace Brawler2D
{
    public class Enemy_Lycaon_Miniboss : Enemy_Lycaon_Basic, IGoldDropEnemyObj
    {
        /// <summary>
        /// Holds a reference to the shared EnemyEV array, not a copy, so changing its elements
        /// through the property also changes the shared values.
        /// </summary>
        private float[] m_goldDropHealthValues = EnemyEV.BOSS_GOLDDROP_HEALTH_VALUES;
        private float m_goldDropSummonValue = 10f;

        public float[] goldDropHealthValues
        { get { return m_goldDropHealthValues; }
            set { m_goldDropHealthValues = value; }
        }
        public float goldDropSummonValue
        { get { return m_goldDropSummonValue; } 
            set { m_goldDropSummonValue = value; }
        }
        

        public Enemy_Lycaon_Miniboss(GameController game)
            : base(game) 
        {
            Name = "Lycaon_Miniboss";
            m_objType = (int)EnemyType.Enemy_Lycaon_Miniboss;
            isBoss = true;

            ChangeSprite("Enemy_Lycaon_Miniboss");
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            m_attackAnimationSpeed = 30f;

            m_swipeAttackTellDelay = 0.65f;
            m_swipePushAmount = 225;
            m_swipeAttackAmount = new Vector3(10f, 15f, 20f);
            m_swipeAttackExitDelay = 0.25f;

            m_lungeDelay = 0.45f;
            m_lungeSpeed = 550f;
            m_lungeDistance = new Vector2(150f, 400f);
        }
        protected override void InitializeLogic()
        {
            //Init base logic
            base.InitializeLogic();

            //Knockdown Logic: Can getup or dodge
            m_knockdownLB = new LogicBlock(m_rng);
            m_knockdownLB.AddLogicSet(m_getUpLogic, m_dodgeLogic);
            // The two entries pair in order with get-up and dodge and sum to 100, so dodge holds
            // 90 of the total.
            SetKnockdownResponseLB(m_knockdownLB, new int[] { 10, 90 });

            //Out of Cooldown Range responses
            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_attack1Logic, m_attack2Logic, m_attack3Logic, m_lungeAttackLogic);
            // The eight entries pair by position with the eight sets added above and sum to 100.
            // Idle and lunge hold 0, dodge holds 40, and the three attacks hold 10, 15 and 25.
            SetCooldownResponseLB(m_cooldownLB, new int[]
            {
                0, 5, 5, 40, 10, 15, 25, 0
            });

            //Wander Logic
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_attack1Logic, m_attack2Logic, m_attack3Logic, m_lungeAttackLogic);
            SetWanderRangeLogic(m_wanderLB, new int[]
            {
                0, 5, 5, 40, 10, 15, 25, 0
            });

            //Projectile Attack Range Logic
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_attack1Logic, m_attack2Logic, m_attack3Logic, m_lungeAttackLogic);
            // At projectile range only the attack shares shift, to 15, 20 and 15, and the total
            // stays 100.
            SetProjectileRangeLogic(m_projectileLB, new int[]
            {
                0, 5, 5, 40, 15, 20, 15, 0
            });

            //Melee Attack Range Logic
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_attack1Logic, m_attack2Logic, m_attack3Logic, m_lungeAttackLogic);
            // At melee range the walk-to-melee entry also drops to 0, and attack1 rises to 25.
            SetMeleeRangeLogic(m_meleeLB, new int[]
            {
                0, 0, 5, 40, 25, 15, 15, 0
            });
        }
    }
}
