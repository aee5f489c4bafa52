/*
 * Sets up a variant of the basic machine-gun turret. After the base setup runs, it fixes its own
 * fire amount and angle and rebuilds all four range logic blocks from the idle and random-fire
 * sets.
 */
using JalmeVik;

namespace Brawler2D
{
    public class Enemy_MGTurret_Advanced : Enemy_MGTurret_Basic
    {
        public Enemy_MGTurret_Advanced(GameController game)
            : base(game)
        {
            this.Name = "MGTurret_Advanced";
            m_objType = 28;
            this.ChangeSprite("Enemy_MGTurret_Advanced");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            m_fireAmount = 40;
            m_fireAngle = 0;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
            // These blocks replace the ones made by base.InitializeLogic. The numbers passed to
            // each Set call pair with the logic sets in the order they were added and total 100.
            // Here, projectile range gets 20 idle and 80 random fire.
            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic);
            SetCooldownResponseLB(m_cooldownLB, 100);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_fireRandLogic);
            SetWanderRangeLogic(m_wanderLB, 100, 0);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_fireRandLogic);
            SetProjectileRangeLogic(m_projectileLB, 20, 80);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_fireRandLogic);
            SetMeleeRangeLogic(m_meleeLB, 30, 70);
        }
    }
}
