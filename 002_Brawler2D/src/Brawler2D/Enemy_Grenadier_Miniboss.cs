/*
 * Defines a tougher boss version of the grenadier enemy. InitializeData calls the base first and
 * then overrides its size, dodge and throw settings. InitializeLogic builds one weighted
 * LogicBlock for each situation (knockdown, cooldown, wander, projectile and melee range), each
 * reusing the inherited logic sets. The two properties expose the gold-drop values required by
 * IGoldDropEnemyObj.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JalmeVik;

namespace Brawler2D
{
    public class Enemy_Grenadier_Miniboss: Enemy_Grenadier_Basic, IGoldDropEnemyObj
    {
        /// <summary>
        /// Holds the same array object as EnemyEV.BOSS_GOLDDROP_HEALTH_VALUES, so changing an
        /// element through goldDropHealthValues changes it for every holder of that array.
        /// </summary>
        private float[] m_goldDropHealthValues = EnemyEV.BOSS_GOLDDROP_HEALTH_VALUES;
        private float m_goldDropSummonValue = 10;

        private float[] m_healthLBMod = EnemyEV.BOSS_GOLDDROP_HEALTH_VALUES;
        protected float m_invulnShieldDuration = 15;

        public Enemy_Grenadier_Miniboss(GameController game)
            : base(game)
        {
            this.Name = "Grenadier_Miniboss";
            m_objType = (int)EnemyType.Enemy_Grenadier_Miniboss;
            ChangeSprite("Enemy_Grenadier_Miniboss");
            isBoss = true;
        }

        protected override void InitializeData()
        {
            // The base runs first so the values below replace the grenadier defaults it sets.
            base.InitializeData();

            shadowWidth = 70;
            collisionEllipseWidth = 70;
            shadowYOffset = 43;

            m_dodgeSpeed = 625;
            m_dodgeDistance = 350;
            m_dodgeAnimationSpeed = 30;
            m_grenadeAttackDelay = 0;
            m_grenadeDistanceRandom = new Vector2(125, 600);
            m_grenadeAmount = 7;
            m_mineAttackDelay = 0;
            m_mineDistanceRandom = new Vector2(175, 550);
            m_mineAmount = 2;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            m_knockdownLB = new LogicBlock(m_rng);
            // After a knockdown the boss picks getting up with weight 10 or a dodge with weight
            // 90.
            m_knockdownLB.AddLogicSet(m_getUpLogic, m_bossDodge);
            SetKnockdownResponseLB(m_knockdownLB, new int[] { 10, 90 });

            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_bossDodge, m_grenadeAttackLogic, m_mineAttackLogic);
            // Weights match the order of AddLogicSet, so grenades get 30 and idling gets 5; every
            // weight array in this method sums to 100.
            SetCooldownResponseLB(m_cooldownLB, new int[] {5, 10, 10, 20, 30, 25});

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_bossDodge, m_grenadeAttackLogic, m_mineAttackLogic);
            // Walking to melee gets weight 0 here, so the wandering boss closes in only by walking
            // to projectile range.
            SetWanderRangeLogic(m_wanderLB, new int[] { 5, 0, 20, 25, 25, 25 });

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_bossDodge, m_grenadeAttackLogic, m_mineAttackLogic);
            SetProjectileRangeLogic(m_projectileLB, new int[] { 5, 0, 20, 20, 30, 25 });

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_bossDodge, m_grenadeAttackLogic, m_mineAttackLogic);
            // Next to the target, dodging has the largest weight at 35 and idling has 0.
            SetMeleeRangeLogic(m_meleeLB, new int[] { 0, 5, 5, 35, 25, 30 });
        }

        #region UTIL_METHODS

        #endregion

        #region HIGH_LEVEL_METHODS

        public override void Dispose()
        {
            // The guard makes a second Dispose call do nothing.
            if (!IsDisposed)
            {
                // Only this field is cleared; the shared EnemyEV array itself is left as it is.
                m_healthLBMod = null;
                base.Dispose();
            }
        }
        #endregion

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
    }
}
