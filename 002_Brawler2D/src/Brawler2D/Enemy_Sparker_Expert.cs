/*
 * Defines a tougher variant of the basic sparker enemy. Each override runs the base version first,
 * then replaces the sprite, shadow and collision size, projectile loop value and per-range
 * behavior weights. On spawn it adds a rainbow shield scaled to the number of active players, plus
 * a random commander effect.
 */
namespace Brawler2D
{
    using JalmeVik;

    public class Enemy_Sparker_Expert : Enemy_Sparker_Basic
    {
        public Enemy_Sparker_Expert(GameController game) : base(game)
        {
            Name = "Sparker_Expert";
            m_objType = 49;
            ChangeSprite("Enemy_Sparker_Expert");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            shadowWidth = 42;
            // The collision ellipse is kept as wide as the shadow, 42.
            collisionEllipseWidth = this.shadowWidth;
            shadowYOffset = 38;
            m_projectileLoop = 5;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            //Cooldown logic
            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            // Weights follow the order of the logic sets: 20 idle, 0 walk-to-melee, 80
            // walk-to-projectile-range.
            SetCooldownResponseLB(m_cooldownLB, new int[3] { 20, 0, 80 });
            //Wander logic
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetWanderRangeLogic(m_wanderLB, new int[3] { 20, 0, 80 });
            //Projectile range logic
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_projectileSpreadLogic);
            // Within projectile range, the spread attack gets 75 of 100 weight, and walking to
            // melee is never picked.
            SetProjectileRangeLogic(m_projectileLB, new int[4] { 5, 0, 20, 75 });
            //Melee range logic
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_projectileSpreadLogic);
            // Melee range uses the same sets, with 80 on the spread attack and none on idling.
            SetMeleeRangeLogic(m_meleeLB, new int[4] { 0, 0, 20, 80 });
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
            int numPlayers = Game.PlayerManager.numActivePlayers;
            // The guard keeps the index numPlayers - 1 from becoming -1 when no players are
            // active.
            if (numPlayers > 0)
            {
                ApplyShield(ShieldRotationType.Rainbow, EnemyEV.RAINBOW_SHIELD_HP_PERCENT_PER_CYCLE[numPlayers - 1], true);
            }
            // The commander effect is applied even when no shield was added.
            this.ApplyRandomCommanderEffect();
        }
    }
}
