/*
 * Sets up a small homing bomb enemy. It passes its sprite to the base enemy and sets the shadow
 * and collision sizes. It then builds four range-specific logic blocks from idle and walk
 * behaviours only, keeping them in fields so Dispose can release them before the base disposes.
 */
using Tweener;
using SpriteSystem2;
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    public class Enemy_Homing_Bomb : EnemyObj
    {
        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;
        protected LogicBlock m_cooldownLB;

        public Enemy_Homing_Bomb(GameController game) : base(game, "Enemy_HomingBomb_Character")
        {
            Name = "Homing_Bomb";
            m_objType = (int)EnemyType.Enemy_Homing_Bomb;
            armorSFXStrength = 2;
            landSize = 2;
        }

        protected override void InitializeData()
        {
            // Base data runs first, so the sizes below replace its values.
            base.InitializeData();
            
            shadowWidth = 30;
            collisionEllipseWidth = 30;
            shadowYOffset = 30;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic );
            // In every block the three values, one per logic set, sum to 100; the melee block's
            // first value is zero.
            SetCooldownResponseLB(m_cooldownLB, 20, 20, 60);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetWanderRangeLogic(m_wanderLB, 30, 20, 50);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic );
            SetProjectileRangeLogic(m_projectileLB, 10, 30, 60);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic );
            SetMeleeRangeLogic(m_meleeLB, 0, 50, 50);         
        }

        public override void Dispose()
        {
            // Each block is disposed only if it was created, then set to null, and base.Dispose
            // runs last. The IsDisposed check makes repeat calls do nothing.
            if (!IsDisposed)
            {
                if (m_meleeLB != null)
                {
                    m_meleeLB.Dispose();
                }
                m_meleeLB = null;

                if (m_projectileLB != null)
                {
                    m_projectileLB.Dispose();
                }
                m_projectileLB = null;

                if (m_wanderLB != null)
                {
                    m_wanderLB.Dispose();
                }
                m_wanderLB = null;

                if (m_cooldownLB != null)
                {
                    m_cooldownLB.Dispose();
                }
                m_cooldownLB = null;

                base.Dispose();
            }
        }
    }
}
