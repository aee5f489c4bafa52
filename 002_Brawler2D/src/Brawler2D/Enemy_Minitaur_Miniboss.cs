/*
 * The Minitaur miniboss is a boss that exposes gold-drop health fractions through the
 * IGoldDropEnemyObj properties. Its data override retunes the enrage trigger, the rage charge and
 * both fire patterns after the base values are set. Its logic override replaces the wander,
 * projectile and melee blocks with blocks built only from random fire, spread fire, walk-to-melee
 * and rage-attack sets, and it makes idling the only cooldown response.
 */
namespace Brawler2D
{
    using JalmeVik;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class Enemy_Minitaur_Miniboss : Enemy_Minitaur_Basic, IGoldDropEnemyObj
    {
        /// <summary>
        /// Health fractions, highest first, read through goldDropHealthValues; the setter swaps in
        /// a whole new array rather than editing this one.
        /// </summary>
        private float[] m_goldDropHealthValues = new float[] { 0.75f, 0.5f, 0.25f };
        private float m_goldDropSummonValue = 5;
        public float[] goldDropHealthValues
        {
            get { return m_goldDropHealthValues; }
            set { m_goldDropHealthValues = value; }
        }

        public float goldDropSummonValue
        {
            get { return m_goldDropSummonValue; }
            set { m_goldDropSummonValue = value; }
        }

        public Enemy_Minitaur_Miniboss(GameController game)
            : base(game)
        {
            Name = "Minitaur_Miniboss";

            m_objType = 22;

            this.ChangeSprite("Enemy_Minitaur_Miniboss");
            isBoss = true;
        }
        protected override void InitializeData()
        {
            base.InitializeData();
            ENRAGE_HP_TRIGGER = 0.25f;
            ENRAGE_CD_MOD = 0.3f;
            m_enrageInvulnDuration = 15.0f;

            m_rageAttackTellDelay = 0.4f;
            m_rageAttackMoveDistance = 475;
            m_rageAttackMoveSpeed = 700;
            m_rageAttackExitDelay = 0.45f;

            m_idleDuration = new Vector2(0.4f, 1.05f);
            m_attemptDuration = 0;

            m_firingAngleRandomCap = 2;
            m_firingAngleSpreadCap = 5;
            m_fireAmount = 90;
            m_fireAngle = 85;

            m_firingDelay = 1.25f;
            m_bulletSpeed = 350;
            m_firingPostPause = 0.75f;
            m_bulletDelay = 0.025f;

            m_spreadFireAmount = 20;
            m_spreadFiringDelay = 1.25f;
            m_spreadBulletSpeed = 500;
            m_spreadFiringPostPause = 0.75f;
            m_spreadBulletDelay = 0.075f;
            m_spreadFireSpread = 10;
            m_spreadFireWidth = 11;
            m_middleShot = true;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            LogicBlock reactiveLB = new LogicBlock(m_rng);
            reactiveLB.AddLogicSet(m_idleLogic);
            // The single idle set is paired with 100, so the cooldown response block holds nothing
            // but idling.
            SetCooldownResponseLB(reactiveLB, 100);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_fireRandLogic, m_fireSpreadLogic);
            // Each range setter takes one number per set, in the order the sets were added, and
            // every group in this method totals 100.
            SetWanderRangeLogic(m_wanderLB, 50, 50);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_fireRandLogic, m_fireSpreadLogic);
            // Same two firing sets and split as the wander block, so behaviour at projectile range
            // matches wandering.
            SetProjectileRangeLogic(m_projectileLB, 50, 50);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_walkToMeleeLogic, m_rageAttackLogic);
            // In this block walk-to-melee is paired with 0 and the rage attack with 100.
            SetMeleeRangeLogic(m_meleeLB, 0, 100);
        }
    }
}
