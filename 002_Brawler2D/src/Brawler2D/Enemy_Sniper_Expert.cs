/*
 * The expert Sniper draws three yellow reticles, widens its shadow and collision ellipse, dodges
 * faster and farther, and rebuilds its cooldown, projectile and melee blocks from idle, walk,
 * attack and dodge sets. On spawn it gets a rainbow shield sized by the number of active players,
 * then a random commander effect.
 */
namespace Brawler2D
{
    using JalmeVik;

    public class Enemy_Sniper_Expert : Enemy_Sniper_Basic
    {
        public Enemy_Sniper_Expert(GameController game)
            : base(game)
        {
            Name = "Sniper_Expert";

            m_objType = 37;

            m_reticleNumber = 3;
            m_reticleColour = Microsoft.Xna.Framework.Color.Yellow;
            ChangeSprite("Enemy_Sniper_Expert");
        }
        protected override void InitializeData()
        {
            base.InitializeData();
            shadowWidth = 60;
            // Assigned after shadowWidth so the collision ellipse picks up the new width of 60.
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 20;
            m_attackStartDelay = 0.65f;
            m_reticleShrinkSpeed = 0.45f;
            m_attackExitDelay = 0.6f;
            m_dodgeSpeed = 600;
            m_dodgeDistance = 300;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            LogicBlock reactiveLB = new LogicBlock(m_rng);
            reactiveLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_dodgeLogic);
            // One number per set in order, totalling 100: idle 10, walk 20, dodge 70.
            SetCooldownResponseLB(reactiveLB, 10, 20, 70);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_attackLS, m_dodgeLogic);
            // At projectile range idle is paired with 0, walk with 10, attack with 60 and dodge
            // with 30.
            SetProjectileRangeLogic(m_projectileLB, 0, 10, 60, 30);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_attackLS, m_dodgeLogic);
            // At melee range idle and walk are paired with 0, leaving attack 25 and dodge 75.
            SetMeleeRangeLogic(m_meleeLB, 0, 0, 25, 75);
        }

        public override void OnSpawn()
        {
            base.OnSpawn();

            var count = Game.PlayerManager.numActivePlayers;
            if (count > 0)
            {
                // With zero active players the shield is skipped; otherwise the per-cycle table is
                // read at count minus one.
                ApplyShield(ShieldRotationType.Rainbow, EnemyEV.RAINBOW_SHIELD_HP_PERCENT_PER_CYCLE[count - 1], true);
            }

            ApplyRandomCommanderEffect();
        }
    }
}
