/*
 * A tougher Minitaur built on the basic one: the constructor sets its identity and sprite, and the
 * data override adjusts a few inherited values after the base values are set. The logic override
 * rebuilds the projectile-range block with a fifth set for spread fire.
 */
namespace Brawler2D
{
    using JalmeVik;

    public class Enemy_Minitaur_Advanced : Enemy_Minitaur_Basic
    {
        public Enemy_Minitaur_Advanced(GameController game)
            : base(game)
        {
            Name = "Minitaur_Advanced";

            m_objType = 20;

            this.ChangeSprite("Enemy_Minitaur_Advanced");
        }
        protected override void InitializeData()
        {
            base.InitializeData();
            shadowYOffset = 30;
            m_enrageInvulnDuration = 0;
            ENRAGE_HP_TRIGGER = 0.6f;
            m_summonShieldHP = 0.3f;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            // The block built by base.InitializeLogic is disposed before it is replaced.
            if (m_projectileLB != null)
                m_projectileLB.Dispose();

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackLogic, m_fireSpreadLogic);
            // The five numbers pair in order with the five sets just added, and they total 100.
            SetProjectileRangeLogic(m_projectileLB, 2, 0, 8, 10, 80);
        }
    }
}
