/*
 * Makes the advanced wall cannon fire in a straight line at its configured angle instead of aiming
 * at a player. After the base class builds its logic sets, this replaces the cooldown block and
 * the three range logic blocks with new ones that reuse those sets.
 */
using Tweener;
using Tweener.Ease;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Brawler2D
{
    public class Enemy_WallCannon_Advanced : Enemy_WallCannon_Basic
    {
        public Enemy_WallCannon_Advanced(GameController game)
            : base(game)
        {
            Name = "WallCannon_Advanced";
            m_objType = (int)EnemyType.Enemy_WallCannon_Advanced;

            ChangeSprite("Enemy_WallCannon_Advanced");

        }

        protected override void InitializeLogic()
        {
            // Must run first, because it builds m_idleLogic and m_fireStraightLogic, which the
            // blocks below reference.
            base.InitializeLogic();

            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic);
            SetCooldownResponseLB(m_cooldownLB, new int[] { 100 });

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic);
            m_wanderLB.AddLogicSet(m_fireStraightLogic);
            // Weights follow the order the sets were added, so idle gets 0 and straight fire gets
            // 100.
            SetWanderRangeLogic(m_wanderLB, new int[] { 0, 100 });

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic);
            m_projectileLB.AddLogicSet(m_fireStraightLogic);
            SetProjectileRangeLogic(m_projectileLB, new int[] { 0, 100 });

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic);
            m_meleeLB.AddLogicSet(m_fireStraightLogic);
            SetMeleeRangeLogic(m_meleeLB, new int[] { 0, 100 });

        }
    }
}
