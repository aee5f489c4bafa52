/*
 * Expert grenadier with a wider shadow and collision ellipse, more grenades and mines, and faster,
 * longer dodges. It rebuilds its cooldown, wander and range logic blocks with a grenade attack
 * added beside the mine attack. On spawn it gets a rainbow shield scaled to the number of active
 * players, then a random commander effect.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JalmeVik;

namespace Brawler2D
{
    public class Enemy_Grenadier_Expert : Enemy_Grenadier_Basic
    {
        public Enemy_Grenadier_Expert(GameController game)
            : base(game)
        {
            this.Name = "Grenadier_Expert";
            m_objType = (int)EnemyType.Enemy_Grenadier_Expert;
            ChangeSprite("Enemy_Grenadier_Expert");
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 60;
            // The collision ellipse follows the shadow width, so both are 60.
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 36;

            m_grenadeAmount = 3;
            m_mineAmount = 1;

            m_dodgeSpeed = 350;
            m_dodgeDistance = 220;
        }

        protected override void InitializeLogic()
        {
            // Knockdown handling is not reassigned here, so it stays as the base set it.
            base.InitializeLogic();

            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_grenadeAttackLogic, m_mineAttackLogic);
            // Six weights per block, one per logic set above in the same order. After a cooldown,
            // the grenade and mine attacks get equal weight (25 each).
            SetCooldownResponseLB(m_cooldownLB, new int[] { STANDARD_TRIGGER, STANDARD_TRIGGER, STANDARD_TRIGGER * 4, STANDARD_TRIGGER * 4, 25, 25 });

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_grenadeAttackLogic, m_mineAttackLogic);
            // While wandering, only idle and the two walk sets have weight; dodge and both attacks
            // are 0.
            SetWanderRangeLogic(m_wanderLB, new int[] { STANDARD_TRIGGER * 2, STANDARD_TRIGGER * 4, 70, 0, 0, 0 });

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_grenadeAttackLogic, m_mineAttackLogic);
            // At projectile range, dodging gets four times the trigger weight and each attack 30.
            SetProjectileRangeLogic(m_projectileLB, new int[] { STANDARD_TRIGGER, STANDARD_TRIGGER, STANDARD_TRIGGER * 2, STANDARD_TRIGGER * 4, 30, 30 });

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic, m_grenadeAttackLogic, m_mineAttackLogic);
            SetMeleeRangeLogic(m_meleeLB, new int[] { 0, 0, STANDARD_TRIGGER, 25, 35, 35 });
        }

        #region UTIL_METHODS

        #endregion

        #region HIGH_LEVEL_METHODS

        public override void OnSpawn()
        {
            base.OnSpawn();

            int numActivePlayers = Game.PlayerManager.numActivePlayers;
            // The player count picks the per-count shield value at index numActivePlayers - 1,
            // e.g. 2 players reads entry 1. The check keeps the index from reaching -1 when nobody
            // is active.
            if (numActivePlayers > 0)
            {
                ApplyShield(ShieldRotationType.Rainbow, EnemyEV.RAINBOW_SHIELD_HP_PERCENT_PER_CYCLE[numActivePlayers - 1], true); 
            }

            this.ApplyRandomCommanderEffect();
        }
        #endregion

    }
}
