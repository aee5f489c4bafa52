/*
 * Advanced grenadier that changes only its decision tables. After the base logic is set up, it
 * replaces the knockdown, cooldown, wander, projectile-range and melee-range blocks with new ones
 * drawn from the same random source. Each block pairs a list of logic sets with a weight array of
 * the same length and order.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JalmeVik;

namespace Brawler2D
{
    public class Enemy_Grenadier_Advanced : Enemy_Grenadier_Basic
    {
        public Enemy_Grenadier_Advanced(GameController game)
            : base(game)
        {
            this.Name = "Grenadier_Advanced";
            m_objType = (int)EnemyType.Enemy_Grenadier_Advanced;
            ChangeSprite("Enemy_Grenadier_Advanced");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
        }

        protected override void InitializeLogic()
        {
            // Runs first so the blocks assigned below replace whatever the base put in these
            // fields.
            base.InitializeLogic();

            m_knockdownLB = new LogicBlock(m_rng);
            m_knockdownLB.AddLogicSet(m_getUpLogic, m_getUpDodgeLogic);
            // Weights 70 and 30 favour a plain get-up over a dodging get-up after a knockdown.
            SetKnockdownResponseLB(m_knockdownLB, new int[] { 70, 30 });

            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_mineAttackLogic);
            // The mine attack, last in each set, weighs 0 after a cooldown and while wandering. It
            // only gets weight at projectile range (45) and melee range (65).
            SetCooldownResponseLB(m_cooldownLB, new int[] { STANDARD_TRIGGER * 2, STANDARD_TRIGGER, STANDARD_TRIGGER * 6, 55, 0 });

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_mineAttackLogic);
            SetWanderRangeLogic(m_wanderLB, new int[] { STANDARD_TRIGGER * 2, STANDARD_TRIGGER * 4, 70, 0, 0 });

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_mineAttackLogic);
            SetProjectileRangeLogic(m_projectileLB, new int[] { STANDARD_TRIGGER, STANDARD_TRIGGER, STANDARD_TRIGGER * 3, 30, 45 });

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_mineAttackLogic);
            // At melee range, idling and walking to melee weigh 0, so the choice falls among
            // backing off to projectile range, dodging and laying mines.
            SetMeleeRangeLogic(m_meleeLB, new int[] { 0, 0, STANDARD_TRIGGER, 30, 65 });
        }

        #region UTIL_METHODS

        #endregion

        #region HIGH_LEVEL_METHODS

        #endregion
    }
}
