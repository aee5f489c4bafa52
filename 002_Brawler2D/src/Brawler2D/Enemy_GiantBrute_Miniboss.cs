/*
 * A miniboss GiantBrute that is flagged as a boss, cannot be knocked down in the air, and carries
 * gold-drop settings through IGoldDropEnemyObj. InitializeData retunes the attacks after the base
 * values are set. InitializeLogic runs base setup first and then assigns its own weighted blocks
 * to the cooldown, wander, projectile and melee fields.
 */
using JalmeVik;

namespace Brawler2D
{
    public class Enemy_GiantBrute_Miniboss : Enemy_GiantBrute_Basic, IGoldDropEnemyObj
    {
        /// <summary>
        /// Default gold-drop health values in descending order; the property lets callers replace
        /// the whole array.
        /// </summary>
        float[] m_goldDropHealthValues = new float[] { 0.75f, 0.5f, 0.25f };
        public float[] goldDropHealthValues { get { return m_goldDropHealthValues; } set { m_goldDropHealthValues = value; } }

        float m_goldDropSummonValue = 5;
        public float goldDropSummonValue { get { return m_goldDropSummonValue; } set { m_goldDropSummonValue = value; } }

        public Enemy_GiantBrute_Miniboss(GameController game) : base(game)
        {
            Name = "GiantBrute_Miniboss";
            m_objType = (int)EnemyType.Enemy_GiantBrute_Miniboss;
            isBoss = true;
            ChangeSprite("Enemy_GiantBrute_Miniboss");
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowYOffset = 75;
            shadowWidth = 160;
            // Keeps the collision ellipse as wide as the 160-wide shadow.
            collisionEllipseWidth = shadowWidth;

            //Overrides Enemy
            disableAirKnockdown = true;

            m_smashTotalAmount = 25;
            m_smashShockwaveSize = 1.1f;
            m_smashShockwaveScale = 0.15f;
            m_smashExitDelay = 0.5f;
            m_smashIdleDelay = 1.5f;
            m_smashAttackCD = 0.75f;
            m_jumpAttackLandTime = 2;
            m_jumpAttackTellDelay = 1;
            m_jumpAttackExitDelay = 0.5f;
            m_jumpAttackIdleDelay = 0.75f;
            m_jumpAttackShockwaveSize = 3.75f;
            m_jumpAttackAmount = 1;
        }

        protected override void InitializeLogic()
        {
            // Base runs first so that the block fields assigned below overwrite any blocks it
            // built.
            base.InitializeLogic();

            //Cooldown
            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            // The weights pair by position with the three sets added above and total 100.
            SetCooldownResponseLB(m_cooldownLB, new int[]
            {
                45, 35, 20, //Idle, Walk, Charge
            });

            //Wander
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_smashGroundLS, m_jumpAttackLS);
            // Each row pairs by position with the five sets added above and totals 100. Here Walk
            // gets 0 and Jump gets the largest share at 55.
            SetWanderRangeLogic(m_wanderLB, new int[]
            {
                5, 0, 5, 35, 55, //Idle, Walk, Charge, Smash, Jump
            });

            //Projectile
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_smashGroundLS, m_jumpAttackLS);
            // Idle and Walk get 0 here, which leaves Charge, Smash and Jump at 5, 35 and 60.
            SetProjectileRangeLogic(m_projectileLB, new int[]
            {
                0, 0, 5, 35, 60, //Idle, Walk, Charge, Smash, Jump
            });

            //Melee 
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_smashGroundLS, m_jumpAttackLS);
            // In melee range Smash leads at 55, and Jump drops to 30.
            SetMeleeRangeLogic(m_meleeLB, new int[]
            {
                2, 3, 10, 55, 30, //Idle, Walk, Charge, Smash, Jump
            });
        }
    }
}
