/*
 * A miniboss variant of the basic leech. It always reports a max health of 1 and never kills on
 * spawn, and both setters have no effect on those reads. The constructor flags it as a boss, hides
 * its health bar and swaps its sprite. InitializeLogic builds new cooldown, wander, projectile and
 * melee logic blocks on top of the base logic.
 */
using SpriteSystem2;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class Enemy_Leech_Miniboss : Enemy_Leech_Basic
    {
        public override float MaxHealth
        {
            get
            {
                return 1;
            }
            // The value is still stored in the base, but this getter never reads it back.
            set
            {
                base.MaxHealth = value;
            }
        }

        public override bool killOnSpawn
        {
            get
            {
                return false;
            }
            set
            {
                return;
            }
        }

        public Enemy_Leech_Miniboss(GameController game)
            : base(game)
        {
            Name = "Leech_Miniboss";
            m_objType = 4;
            isBoss = true;
            showHealthBar = false;
            ChangeSprite("Enemy_Leech_Miniboss");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
            var cooldownLB = new LogicBlock(m_rng);
            cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            // Three values go with the three logic sets in order and sum to 100. The idle set is
            // given 15.
            SetCooldownResponseLB(cooldownLB, 15, 20, 65);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetWanderRangeLogic(m_wanderLB, 10, 30, 60);

            //projectileLB
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackLogic);
            // Four values go with idle, walk-to-melee, walk-to-projectile and attack, and sum to
            // 100. Attack is given 50.
            SetProjectileRangeLogic(m_projectileLB, 5, 25, 20, 50);

            //meleeLB
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackLogic);
            // In melee range the attack set gets the largest share, 70 of 100.
            SetMeleeRangeLogic(m_meleeLB, 5, 10, 15, 70);
        }
    }
}
