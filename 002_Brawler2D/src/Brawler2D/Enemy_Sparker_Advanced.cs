using System.Collections.Generic; //Needed to specify the type of the list
using Microsoft.Xna.Framework; //This is needed for the XNA vector class
using Microsoft.Xna.Framework.Graphics; //This is needed to draw the sprites
using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// This is a semi-trained punching bag, a halfway point between a negative and a soft-positive.
    /// </summary>
    public class Enemy_Sparker_Advanced : Enemy_Sparker_Basic
    {
        public Enemy_Sparker_Advanced(GameController game)
            : base(game)
        {
            Name = "Sparker_Advanced";
            m_objType = (int)EnemyType.Enemy_Sparker_Advanced;
            ChangeSprite("Enemy_Sparker_Advanced");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetCooldownResponseLB(m_cooldownLB, 20, 0, 80);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetWanderRangeLogic(m_wanderLB, 20, 0, 80);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_projectilePatternLogic);
            SetProjectileRangeLogic(m_projectileLB, 5, 0, 15, 80);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_projectilePatternLogic);
            SetMeleeRangeLogic(m_meleeLB, 0, 0, 15, 85);
        }
    }
}
