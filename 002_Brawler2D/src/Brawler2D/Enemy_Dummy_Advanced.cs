/*
 * Sets up a dummy enemy that keeps its base class's logic sets but reweights them. The constructor
 * swaps in its own name, type number and sprite. InitializeLogic first runs the base setup and
 * then replaces each response block, so every range band resolves to m_attackLogic and every
 * cooldown to idling.
 */
using SpriteSystem2;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using InputSystem2;

namespace Brawler2D
{
    public class Enemy_Dummy_Advanced : Enemy_Dummy_Basic
    {
        public Enemy_Dummy_Advanced(GameController game)
            : base(game)
        {
            Name = "Dummy_Advanced";
            m_objType = 107;

            ChangeSprite("Enemy_Dummy_Advanced");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            // In each block the numbers given to the Set call pair with the logic sets in the
            // order they were added, so here only m_getUpLogic has weight and m_getUpDodgeLogic
            // gets 0.
            var knockdownLB = new LogicBlock(m_rng);
            knockdownLB.AddLogicSet(m_getUpLogic, m_getUpDodgeLogic);
            SetKnockdownResponseLB(knockdownLB, 100, 0);

            var cooldownLB = new LogicBlock(m_rng);
            // The cooldown weights 100, 0, 0, 0 leave m_idleLogic as the only choice.
            cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic);
            SetCooldownResponseLB(cooldownLB, 100, 0, 0, 0);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_attackLogic, m_dashAttackLogic, m_arrowLogic);
            // Wander, projectile and melee blocks all use 0, 100, 0, 0, so m_attackLogic is the
            // only weighted set at every range.
            SetWanderRangeLogic(m_wanderLB, 0, 100, 0, 0);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_attackLogic, m_dashAttackLogic, m_arrowLogic);
            SetProjectileRangeLogic(m_projectileLB, 0, 100, 0, 0);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_attackLogic, m_dashAttackLogic, m_arrowLogic);
            SetMeleeRangeLogic(m_meleeLB, 0, 100, 0, 0);
        }
    }
}
