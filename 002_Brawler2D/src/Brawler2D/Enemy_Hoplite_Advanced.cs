/*
 * Sets up a stronger hoplite enemy on top of the basic one: it renames itself, switches sprite and
 * type, changes two spell values, and replaces the response tables the base logic built. Each
 * table is a LogicBlock of shared logic sets from the base class, paired with a weight array, and
 * all of this runs after base initialization so these settings take effect.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SpriteSystem2;

namespace Brawler2D
{
    public class Enemy_Hoplite_Advanced : Enemy_Hoplite_Basic
    {
        public Enemy_Hoplite_Advanced(GameController game) : base(game)
        {
            Name = "Hoplite_Advanced";
            m_objType = (int) EnemyType.Enemy_Hoplite_Advanced;
            ChangeSprite("Enemy_Hoplite_Advanced");
        }

        protected override void InitializeData()
        {
            // Base data is set first, so the two fields below replace the inherited values rather
            // than being replaced by them.
            base.InitializeData();

            m_spellLoop = 3;
            m_spellCD = 0.50f;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            LogicBlock knockLB;
            knockLB = new LogicBlock(m_rng);
            // The weight arrays match their sets by position (here 10 getUp, 60 getUpDodge, 30
            // dodge-multi-dash); each array in this class adds up to 100.
            knockLB.AddLogicSet(m_getUpLogic, m_getUpDodgeLogic, m_dodgeMultiDashAttackLogic);
            SetKnockdownResponseLB(knockLB, new int[] { 10, 60, 30});

            LogicBlock cdLB;
            cdLB = new LogicBlock(m_rng);
            cdLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic);
            SetCooldownResponseLB(cdLB, new int[] { 10, 10, 30, 50});

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic);
            // The zero keeps walk-to-melee in the wander block but gives it no weight, leaving
            // idle, walk-to-projectile and dodge (10/60/30).
            SetWanderRangeLogic(m_wanderLB, new int[] { 10, 00, 60, 30 });

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(
                                        m_idleLogic, 
                                        m_walkToMeleeLogic, m_walkToProjectileLogic,
                                        m_attackLogic, m_arrowLogic,
                                        m_multiDashAttackLogic,
                                        m_dodgeLogic
                                        );
            SetProjectileRangeLogic(m_projectileLB, new int[] { 05, 05, 05, 00, 30, 40, 15 });

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(
                                    m_idleLogic, 
                                    m_walkToMeleeLogic, m_walkToProjectileLogic,
                                    m_attackLogic, m_arrowLogic,
                                    m_multiDashAttackLogic,
                                    m_dodgeLogic
                                    );
            // At melee range idle and walk-to-melee get zero weight, and dodge has the largest
            // share at 40.
            SetMeleeRangeLogic(m_meleeLB, new int[] { 00, 00, 10, 20, 20, 10, 40});
        }
        
    }
}
