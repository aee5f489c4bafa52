/*
 * A miniboss time bomb with its own sprite and enemy type; all its data comes from
 * Enemy_TimeBomb_Miniboss.
 */
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    public class Enemy_TimeBomb_Miniboss2 : Enemy_TimeBomb_Miniboss
    {
        public Enemy_TimeBomb_Miniboss2(GameController game)
            : base(game)
        {
            Name = "TimeBomb_Miniboss2";
            m_objType = (int)EnemyType.Enemy_TimeBomb_Miniboss2;

            dropsGold = false;
            ChangeSprite("Enemy_TimeBomb_Miniboss2");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            // Rebuilds the death-animation block, then replaces the explode block again with one
            // holding only the non-lethal set.
            InitializeDeathAnimationLogic();

            if (m_explodeLB != null)
            {
                m_explodeLB.Dispose();
            }
            m_explodeLB = new LogicBlock(m_rng);
            m_explodeLB.AddLogicSet(m_explodeAttackNoDeath);
        }
    }
}
