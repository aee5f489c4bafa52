/*
 * Sets up another machine-gun turret variant with a smaller fire amount and a wider shadow and
 * collision footprint. Its projectile and melee blocks give all their weight to random fire. On
 * spawn it adds a rainbow shield scaled by the number of active players, and then a random
 * commander effect.
 */
using JalmeVik;

namespace Brawler2D
{
    public class Enemy_MGTurret_Expert : Enemy_MGTurret_Basic
    {
        public Enemy_MGTurret_Expert(GameController game)
            : base(game)
        {
            this.Name = "MGTurret_Expert";
            m_objType = 29;
            this.ChangeSprite("Enemy_MGTurret_Expert");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            m_fireAmount = 15;
            m_fireAngle = 0;

            // The collision ellipse copies the shadow width, so changing shadowWidth here also
            // resizes the hit area to match.
            shadowWidth = 44;
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 26;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic);
            SetCooldownResponseLB(m_cooldownLB, 100);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_fireRandLogic);
            SetWanderRangeLogic(m_wanderLB, 100, 0);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_fireRandLogic);
            SetProjectileRangeLogic(m_projectileLB, 0, 100);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_fireRandLogic);
            SetMeleeRangeLogic(m_meleeLB, 0, 100);
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
            int numPlayers = this.Game.PlayerManager.numActivePlayers;
            // The table is indexed by player count minus one, so the check keeps zero players from
            // reading index -1. Two players use element 1. The commander effect below is applied
            // whether or not a shield was added.
            if (numPlayers > 0)
            {
                this.ApplyShield(ShieldRotationType.Rainbow, EnemyEV.RAINBOW_SHIELD_HP_PERCENT_PER_CYCLE[numPlayers - 1], true);
            }
            ApplyRandomCommanderEffect();
        }
    }
}
