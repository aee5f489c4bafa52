/*
 * Defines a tougher artillerist that keeps the basic artillerist's data and logic sets but changes
 * how it chooses between them after a knockdown, during cooldown, and at wander, projectile and
 * melee range. The constructor only sets its name, enemy type and sprite. InitializeLogic calls
 * base.InitializeLogic first because every logic set it references is created there.
 */
using System.Linq;
using JalmeVik;
using Brawler2D;

namespace Brawler2D
{
    public class Enemy_Artillerist_Advanced : Enemy_Artillerist_Basic
    {
        public Enemy_Artillerist_Advanced(GameController game)
            : base(game)
        {
            this.Name = "Artillerist_Advanced";
            m_objType = (int)EnemyType.Enemy_Artillerist_Advanced;

            this.ChangeSprite("Enemy_Artillerist_Advanced");
        }

        //Loads important enemy EV data and other generalities into the enemy
        protected override void InitializeData()
        {
            base.InitializeData();
        }

        //Defines the enemy's Logic Blocks
        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            #region Change the enemy's combat styles from default

            #region LB For Knockdown
            LogicBlock KdLogicBlock = new LogicBlock(m_rng);
            KdLogicBlock.AddLogicSet(m_getUpLogic, m_getUpDodgeLogic);
            // Weights pair with the sets in the order they were added, so the plain get-up has
            // weight 10 and the dodging get-up has weight 90. Each weight array in this file sums
            // to 100.
            SetKnockdownResponseLB(KdLogicBlock, new int[] { 10, 90 });
            #endregion

            #region LB For Cooldown
            LogicBlock cooldownLogicBlock = new LogicBlock(m_rng);
            cooldownLogicBlock.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_dodgeLogic);
            SetCooldownResponseLB(cooldownLogicBlock, new int[] { 20, 55, 25 });
            #endregion

            #region LB For WanderRange
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic);
            SetWanderRangeLogic(m_wanderLB, new int[] { 15, 85 });
            #endregion
            
            #region LB For ProjectileRange
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_dodgeLogic, m_callArtilleryLineLogic);
            // At projectile range the artillery line strike has weight 70 out of 100.
            SetProjectileRangeLogic(m_projectileLB, new int[] { 5, 10, 15, 70});
            #endregion
            #region LB For MeleeRange
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_dodgeLogic, m_callArtilleryLineLogic);
            // At melee range the same four sets are weighted 0, 25, 35 and 40, so the enemy never
            // idles here and dodges or strikes more often.
            SetMeleeRangeLogic(m_meleeLB, new int[] { 0, 25, 35, 40});
            #endregion
            #endregion
        }

    }
}
