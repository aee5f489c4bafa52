/*
 * Sets up a red minotaur boss variant on top of Boss_Minotaur. After the base setup it zeroes the
 * attempt duration and sets the colour. It then rebuilds the four range-based logic blocks with
 * its own weights, adding stomp, dash and jump attacks, and resets each summon block to a single
 * summon set.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using SpriteSystem2;
using Tweener;

namespace Brawler2D
{
    public class Boss_Minotaur_Advanced : Boss_Minotaur
    {

        public Boss_Minotaur_Advanced(GameController game)
            : base(game)
        {
            Name = "Minotaur_Advanced";
            m_objType = (int)EnemyType.Boss_Minotaur_Advanced;
        }

        protected override void InitializeData()
        {
            // This call runs first, so the assignments below replace anything the base
            // initialization set.
            base.InitializeData();


            // different attempt durations compared to other elemental minotaurs.
            m_attemptDurationOverride = 0;

            m_attemptDuration = m_attemptDurationOverride;

            originalColour = Color.Red;
        }

        protected override void InitializeLogic()
        {
            // SETTING LOGIC BLOCKS
            base.InitializeLogic();

            LogicBlock cooldownLB = new LogicBlock(m_rng);
            cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            // Each block takes one value per logic set, and the values sum to 100: three here, and
            // five each for the wander, projectile and melee blocks below.
            SetCooldownResponseLB(cooldownLB, 30, 20, 50);

            LogicBlock wanderLB = new LogicBlock(m_rng);
            wanderLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_stompAttack, m_dashAttackLogic, m_jumpAttackLogic);
            SetWanderRangeLogic(wanderLB, 10, 10, 25, 20, 35);

            LogicBlock projectileLB = new LogicBlock(m_rng);
            projectileLB.AddLogicSet(m_idleLogic, m_attackLogic, m_stompAttack, m_dashAttackLogic, m_jumpAttackLogic);
            SetProjectileRangeLogic(projectileLB, 10, 20, 25, 10, 35);

            LogicBlock meleeLB = new LogicBlock(m_rng);
            meleeLB.AddLogicSet(m_idleLogic, m_attackLogic, m_stompAttack, m_dashAttackLogic, m_jumpAttackLogic);
            SetMeleeRangeLogic(meleeLB, 5, 35, 20, 20, 20);

            // Clearing first leaves the block holding only the summon set added next, instead of
            // adding to whatever it already contained.
            m_summon1LB.Clear();
            m_summon1LB.AddLogicSet(m_summonMinions1LS);

            m_summon2LB.Clear();
            m_summon2LB.AddLogicSet(m_summonMinions2LS);
        }
    }
}
