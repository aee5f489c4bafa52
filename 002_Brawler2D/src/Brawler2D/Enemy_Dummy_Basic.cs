using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// A training dummy with a hoplite's moves (attack, dash attack, arrow, dodge) that it does not use: it stands and
    /// takes hits, gets up when knocked down, and gives no gold or mastery. Its Advanced and Expert variants fight.
    /// </summary>
    public class Enemy_Dummy_Basic : Enemy_Hoplite_Basic
    {
        public Enemy_Dummy_Basic(GameController game)
            : base(game)
        {
            Name = "Dummy_Basic";
            m_objType = (int)EnemyType.Enemy_Dummy_Basic;

            ChangeSprite("Enemy_Dummy_Basic");

            dropsGold = false;
            givesMastery = false;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            var knockdownLB = new LogicBlock(m_rng);
            knockdownLB.AddLogicSet(m_getUpLogic);
            SetKnockdownResponseLB(knockdownLB, 100);

            var cooldownLB = new LogicBlock(m_rng);
            cooldownLB.AddLogicSet(m_idleLogic);
            SetCooldownResponseLB(cooldownLB, 100);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic);
            SetWanderRangeLogic(m_wanderLB, 100);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic);
            SetProjectileRangeLogic(m_projectileLB, 100);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic);
            SetMeleeRangeLogic(m_meleeLB, 100);
        }
    }
}
