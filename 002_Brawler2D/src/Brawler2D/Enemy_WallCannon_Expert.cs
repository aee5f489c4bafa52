/*
 * Makes the expert wall cannon spray a rotating two-way stream. Its range logic blocks are rebuilt
 * to pick the base rotating logic set instead of idle, and that set fires m_fireAmount pairs of
 * opposite shots, each shot advancing the aim by m_angleDelta.
 */
using Tweener;
using Tweener.Ease;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Brawler2D
{
    public class Enemy_WallCannon_Expert : Enemy_WallCannon_Basic
    {
        public Enemy_WallCannon_Expert(GameController game)
            : base(game)
        {
            Name = "WallCannon_Expert";
            m_objType = (int)EnemyType.Enemy_WallCannon_Expert;

            ChangeSprite("Enemy_WallCannon_Expert");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            // Overrides any Dur tag read by the base, giving 10000 pairs. With a delta of 5
            // starting from angle 0, the shots go 0, -175, 10, -165.
            m_fireAmount = 10000;
            m_angleDelta = 5f;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic);
            SetCooldownResponseLB(m_cooldownLB, new int[] { 100 });

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic);
            m_wanderLB.AddLogicSet(m_rotatingLogic);
            SetWanderRangeLogic(m_wanderLB, new int[] { 0, 100 });

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic);
            m_projectileLB.AddLogicSet(m_rotatingLogic);
            SetProjectileRangeLogic(m_projectileLB, new int[] { 0, 100 });

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic);
            m_meleeLB.AddLogicSet(m_rotatingLogic);
            SetMeleeRangeLogic(m_meleeLB, new int[] { 0, 100 });
        }
    }
}
