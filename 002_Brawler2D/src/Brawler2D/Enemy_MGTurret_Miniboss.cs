/*
 * Defines a boss version of the machine-gun turret. It has larger projectiles and adds focus,
 * spray, double-focus and summon logic sets. While deciding its next action, it compares current
 * health against a list of fractions of max health. Each time health falls below the next
 * fraction, it spends that decision on applying a switch shield instead of acting.
 */
using JalmeVik;

namespace Brawler2D
{
    public class Enemy_MGTurret_Miniboss : Enemy_MGTurret_Basic, IGoldDropEnemyObj
    {
        private int m_healthModIndex;

        private float[] m_goldDropHealthValues = EnemyEV.BOSS_GOLDDROP_HEALTH_VALUES;
        public float[] goldDropHealthValues { get { return m_goldDropHealthValues; } set { m_goldDropHealthValues = value; } }

        private float m_goldDropSummonValue = 10;
        public float goldDropSummonValue { get { return m_goldDropSummonValue; } set { m_goldDropSummonValue = value; } }

        /// <summary>
        /// Starts as the same array reference as m_goldDropHealthValues. Entries are fractions of
        /// MaxHealth, consumed in order from m_healthModIndex.
        /// </summary>
        private float[] m_healthLBMod = EnemyEV.BOSS_GOLDDROP_HEALTH_VALUES;

        /// <summary>
        /// Passed to ApplyShield as the shield amount at each of the first two thresholds.
        /// </summary>
        protected float m_shieldHealth = 0.15f;

        public Enemy_MGTurret_Miniboss(GameController game)
            : base(game)
        {
            this.Name = "MGTurret_Miniboss";
            m_objType = 30;
            isBoss = true;
            this.ChangeSprite("Enemy_MGTurret_Miniboss");
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            m_projectileScale = 3;

            shadowYOffset = 40;
            shadowWidth = 80;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_summonSupport);
            // In cooldown, the turret idles or summons support, split 30 to 70.
            SetCooldownResponseLB(m_cooldownLB, 30, 70);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_focusFireLogic, m_fireSprayLogic, m_focus2FireLogic, m_summonSupport);
            SetWanderRangeLogic(m_wanderLB, 100, 0, 0, 0, 0);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_focusFireLogic, m_fireSprayLogic, m_focus2FireLogic, m_summonSupport);
            SetProjectileRangeLogic(m_projectileLB, 0, 34, 33, 33, 0);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_focusFireLogic, m_fireSprayLogic, m_focus2FireLogic, m_summonSupport);
            SetMeleeRangeLogic(m_meleeLB, 0, 34, 33, 33, 0);
        }

        protected override void ChooseLogic(float elapsedSeconds)
        {
            // Only the lobby master chooses logic, so the health checks and shield calls below
            // never run on other clients.
            if (BlitNet.Lobby.IsMaster == false)
                return;

            if (m_healthModIndex < m_healthLBMod.Length)
            {
                // For example, with an entry of 0.5 and MaxHealth 1000, health of 499 passes this
                // check while 500 does not.
                if (CurrentHealth < m_healthLBMod[m_healthModIndex] * MaxHealth)
                {
                    switch (m_healthModIndex)
                    {
                        case 0:
                            this.ApplyShield(ShieldRotationType.Switch, m_shieldHealth, true);
                            break;
                        case 1:
                            this.ApplyShield(ShieldRotationType.Switch, m_shieldHealth, true);
                            break;
                    }
                    // Only one threshold is consumed per call. If a single hit drops health past
                    // several thresholds, each one takes its own call, and base logic is skipped
                    // every time. Indices from 2 onward advance without any shield.
                    m_healthModIndex++;
                }
                else
                    base.ChooseLogic(elapsedSeconds);
            }
            else
                base.ChooseLogic(elapsedSeconds);
        }

        public override void Dispose()
        {
            if (!this.IsDisposed)
            {
                // The IsDisposed guard makes a second Dispose call do nothing, so base.Dispose
                // runs only once.
                m_healthLBMod = null;

                base.Dispose();
            }
        }
    }
}
