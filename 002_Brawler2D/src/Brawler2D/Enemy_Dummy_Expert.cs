using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// The dummy that fights back fully: it closes in fast, attacks, dashes, shoots and dodges, and rolls away when
    /// knocked down.
    /// </summary>
    public class Enemy_Dummy_Expert : Enemy_Dummy_Basic
    {
        public Enemy_Dummy_Expert(GameController game)
            : base(game)
        {
            Name = "Dummy_Expert";
            m_objType = (int)EnemyType.Enemy_Dummy_Expert;

            ChangeSprite("Enemy_Dummy_Expert");
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            var knockdownLB = new LogicBlock(m_rng);
            knockdownLB.AddLogicSet(m_getUpLogic, m_getUpDodgeLogic);
            SetKnockdownResponseLB(knockdownLB, 40, 60);

            var cooldownLB = new LogicBlock(m_rng);
            cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic);
            SetCooldownResponseLB(cooldownLB, 20, 30, 30, 20);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_attackLogic, m_dashAttackLogic, m_arrowLogic);
            SetWanderRangeLogic(m_wanderLB, 10, 30, 30, 30);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_attackLogic, m_dashAttackLogic, m_arrowLogic, m_dodgeDashAttackLogic);
            SetProjectileRangeLogic(m_projectileLB, 5, 20, 30, 25, 20);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_attackLogic, m_dashAttackLogic, m_arrowLogic, m_dodgeLogic);
            SetMeleeRangeLogic(m_meleeLB, 5, 40, 25, 10, 20);
        }
    }
}
