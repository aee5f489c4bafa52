using JalmeVik;

namespace Brawler2D
{
    //this miniboss is literally just a large portrait with attachable hand and orb
    //boss can still move around and provide the same gameplay solutions that a shot of Enemy_BlackMask_Basic would.
    public class Enemy_BlackMask_Miniboss : Enemy_BlackMask_Basic, IGoldDropEnemyObj
    {

        //mini-boss-specific gold dropping rules

        private float[] m_goldDropHealthValues = new float[1];
        public float[] goldDropHealthValues { get { return m_goldDropHealthValues; } set { m_goldDropHealthValues = value; } }

        private float m_goldDropSummonValue = 10;
        public float goldDropSummonValue { get { return m_goldDropSummonValue; } set { m_goldDropSummonValue = value; } }

        public Enemy_BlackMask_Miniboss(GameController game) : base(game)
        {
            Name = "BlackMask_Miniboss";
            m_objType = (int)EnemyType.Enemy_BlackMask_Miniboss;
            isBoss = true;
            ChangeSprite("Enemy_BlackMask_Miniboss");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            //we really want this thing to be fast
            m_orbSpawnOrb = true;
            m_orbSpawnProjectile = true;
            m_orbSummoningColor = Microsoft.Xna.Framework.Color.White;
            m_dodgeSpeed = 700;
            m_orbSummoningCD = 0;
            m_orbProjectileLoop = 6;
            m_orbSummoningTellDelay = .1f;
            shadowYOffset = 30;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            //we have a lot more logic now that we can attack ranged
            LogicBlock triage = new LogicBlock(m_rng);
            triage.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic);
            SetCooldownResponseLB(triage, 5, 25, 15, 55);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackLogic, m_orbAttackLogic, m_dodgeLogic);
            SetWanderRangeLogic(m_wanderLB, 15, 0, 10, 0, 55, 20);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackLogic, m_orbAttackLogic, m_dodgeLogic);
            SetProjectileRangeLogic(m_projectileLB, 0, 5, 0, 15, 55, 25);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackLogic, m_orbAttackLogic, m_dodgeLogic);
            SetMeleeRangeLogic(m_meleeLB, 0, 0, 5, 15, 55, 25);
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
            ApplyStatusEffect(this, StatusEffect.Invincible, 32, true);
        }
    }
}
