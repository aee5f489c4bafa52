using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// Coeus fought to the end: he does not flee at half health, shoots at the end of his spins, and after each
    /// bullet storm (at 66% and 33% health) upgrades himself to a harder set of attacks: double stomps and homing
    /// bombs, then triple stomps and sky crackers.
    /// </summary>
    public class Boss_Turtle_Advanced : Boss_Turtle
    {
        // Chances of idle, walk to melee, walk to projectile range, spin, stomp, bullet focus, artillery or sky
        // cracker, homing bomb, summon; the same for both upgraded phases.
        private static readonly int[] UPGRADED_PROJECTILE_PARAMS = { 3, 8, 0, 12, 10, 17, 20, 15, 15 };
        private static readonly int[] UPGRADED_MELEE_PARAMS = { 5, 0, 5, 15, 15, 10, 20, 15, 15 };

        public Boss_Turtle_Advanced(GameController game)
            : base(game)
        {
            Name = "Turtle_Advanced";
            m_objType = (int)EnemyType.Boss_Turtle_Advanced;
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            m_spinShootAtEnd = true;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            m_projectileLB2 = new LogicBlock(m_rng);
            m_projectileLB2.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_spinAttack, m_stompAttack2,
                m_bulletFocusAttack, m_artilleryAttack, m_homingBombAttack, m_summonSupport);

            m_meleeLB2 = new LogicBlock(m_rng);
            m_meleeLB2.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_spinAttack, m_stompAttack2,
                m_bulletFocusAttack, m_artilleryAttack, m_homingBombAttack, m_summonSupport);

            m_projectileLB3 = new LogicBlock(m_rng);
            m_projectileLB3.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_spinAttack, m_stompAttack3,
                m_bulletFocusAttack, m_skyCrackerAttack, m_homingBombAttack, m_summonSupport);

            m_meleeLB3 = new LogicBlock(m_rng);
            m_meleeLB3.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_spinAttack, m_stompAttack3,
                m_bulletFocusAttack, m_skyCrackerAttack, m_homingBombAttack, m_summonSupport);
        }

        protected override void SetLogic(int healthModIndex)
        {
            base.SetLogic(healthModIndex);

            switch (healthModIndex)
            {
                case 0:
                    SetProjectileRangeLogicNoDispose(m_projectileLB2, UPGRADED_PROJECTILE_PARAMS);
                    SetMeleeRangeLogicNoDispose(m_meleeLB2, UPGRADED_MELEE_PARAMS);
                    break;
                case 1:
                    SetProjectileRangeLogicNoDispose(m_projectileLB3, UPGRADED_PROJECTILE_PARAMS);
                    SetMeleeRangeLogicNoDispose(m_meleeLB3, UPGRADED_MELEE_PARAMS);
                    break;
                default:
                    break;
            }
        }
    }
}
