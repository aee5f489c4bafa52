/*
 * The shield knight miniboss builds on the basic knight. It sets larger shadow and collision
 * sizes, faster dashes with a long tell and an exit delay, raised stun and knockdown defense
 * during dashes, and a visible timer. After the base logic is built, it constructs new cooldown,
 * wander, projectile-range and melee-range logic blocks from the base's logic sets.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using static BlitNet;
using FMOD;

namespace Brawler2D
{
    public class Enemy_ShieldKnight_Miniboss : Enemy_ShieldKnight_Basic
    {
        public Enemy_ShieldKnight_Miniboss(GameController game) : base(game)
        {
            Name = "ShieldKnight_Miniboss";
            m_objType = (int)EnemyType.Enemy_ShieldKnight_Miniboss;
            ChangeSprite("Enemy_ShieldKnight_Miniboss");
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 65;
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 24;

            m_dashRunSpeed = 375;
            m_dashAttackSpeed = 400;
            m_dashAttackDistance = 250;
            // The tell before a dash lasts 6, and 0.85 is spent exiting it.
            m_dashTellDelay = 6;
            m_dashExitDelay = 0.85f;

            m_displayTimer = true;
            m_applyHaste = true;
            m_applyInvuln = true;
            m_applyEnrage = false;

            // Stun and knockdown defense while dashing are both set to 10.
            m_dashStunDefense = 10;
            m_dashKnockdownDefense = 10;
        }

        protected override void InitializeLogic()
        {
            // The base runs first, so the wander, projectile and melee block fields assigned below
            // overwrite whatever it stored in them.
            base.InitializeLogic();

            LogicBlock rangeIdleMelee = new LogicBlock(m_rng);
            rangeIdleMelee.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetCooldownResponseLB(rangeIdleMelee, 100, 0, 0);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetWanderRangeLogic(m_wanderLB, 100, 0, 0);

            // Only the projectile-range and melee-range blocks include the dash attack set. Both
            // are registered with the values 85, 0, 0 and 15.
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_attackLogic, m_dashAttackLogic);
            SetProjectileRangeLogic(m_projectileLB, 85, 0, 0, 15);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_attackLogic, m_dashAttackLogic);
            SetMeleeRangeLogic(m_meleeLB, 85, 0, 0, 15);
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
        }
    }
}
