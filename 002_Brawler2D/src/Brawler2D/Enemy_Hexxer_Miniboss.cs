/*
 * Turns the hexxer into a miniboss that shields itself as its health falls. On the master only,
 * ChooseLogic compares current health with fractions of max health in order. The first time each
 * fraction is crossed, it applies a temporary invincibility status before choosing the next
 * action. When the gold drop check reports an interval, the boss stops, is knocked down and flags
 * a state change, and the next ChooseLogic call consumes that flag. A knockdown that leaves it at
 * zero health calls KillAllEnemies.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Tweener;
using SpriteSystem2;
using System.Timers;
using static BlitNet;

namespace Brawler2D
{
    public class Enemy_Hexxer_Miniboss : Enemy_Hexxer_Basic, IGoldDropEnemyObj
    {
        private float[] m_goldDropHealthValues = new float[] { 0.66f, 0.33f };
        private float m_goldDropSummonValue = 6f;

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

        /// <summary>
        /// These health fractions are checked in order. m_healthModIndex points at the next one
        /// still to trigger and only ever increases, so each threshold fires once.
        /// </summary>
        private float[] m_healthLBMod = new float[] { 0.66f, 0.33f };
        private int m_healthModIndex;

        protected bool m_changingStates;
        protected float m_invulnShieldDuration = 15f;

        public Enemy_Hexxer_Miniboss(GameController game)
            : base(game)
        {
            Name = "Hexxer_Miniboss";
            m_objType = (int)EnemyType.Enemy_Hexxer_Miniboss;
            ChangeSprite("Enemy_Hexxer_Miniboss");
            isBoss = true;
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 55;
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 45f;
            shadowXOffset = -5;

            m_idleDuration = new Vector2(.25f, .75f);

            m_castHexDelay = new float[] { 1.75f, 1.75f, 1.75f, 1.75f };

            m_teleportDelay = 0f;
            m_teleportAnimationSpeed = 1f / 30f;

            m_statusEffect = StatusEffect.None;

            m_castHexChannelingStunDef = 20;
            m_castHexChannelingKnockdownDef = 20;

            m_castHexCursingStunDef = 20;
            m_castHexCursingKnockdownDef = 20;

            m_lightningStrikeInitialDelay = 3f;
            m_lightningStrikeWarningDelay = 2.25f;

            m_summonShieldHP = 0.075f;
            m_swapShield = false;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_teleportLogic, m_castInstantDoomHexLogic);
            // Each of the four blocks passes five values for its five logic sets, and the values
            // sum to 100.
            SetCooldownResponseLB(m_cooldownLB, 15, 0, 25, 60, 0);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_teleportLogic, m_castInstantDoomHexLogic);
            SetWanderRangeLogic(m_wanderLB, 10, 0, 20, 70, 0);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_teleportLogic, m_castInstantDoomHexLogic);
            SetProjectileRangeLogic(m_projectileLB, 5, 0, 5, 15, 75);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_teleportLogic, m_castInstantDoomHexLogic);
            SetMeleeRangeLogic(m_meleeLB, 5, 0, 15, 30, 50);
        }

        protected override void ChooseLogic(float elapsedSeconds)
        {
            if (!Lobby.IsMaster) return;

            // A state change flagged by PerformGoldDropCheck clears the debug counter. This call
            // then falls through to the health checks instead of taking the cooldown branch below.
            if (m_cooldownDebugCounter > 0 && m_changingStates)
            {
                m_changingStates = false;
                m_cooldownDebugCounter = 0f;
            }

            if (m_cooldownDebugCounter > 0)
            {
                base.ChooseLogic(elapsedSeconds);
                return;
            }

            // Once both thresholds have fired, the index equals the array length and only the base
            // choice runs.
            if (m_healthModIndex < m_healthLBMod.Length)
            {
                float adjustedHealth = m_healthLBMod[m_healthModIndex] * MaxHealth;

                // Example with MaxHealth 1000: index 0 triggers below 660 and index 1 below 330.
                // If one hit drops health from 700 to 300, the first call shields and advances,
                // and the next call shields again for the second threshold.
                if (CurrentHealth < adjustedHealth)
                {
                    m_changingStates = false;

                    switch (m_healthModIndex)
                    {
                        case 0:
                            // Grants invincibility for m_invulnShieldDuration, which is 15 unless
                            // changed.
                            ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);

                            break;
                        case 1:
                            ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);

                            break;
                        case 2:

                            ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);

                            break;
                    }

                    base.ChooseLogic(elapsedSeconds);

                    // The index advances only after the base choice, so the next call tests the
                    // next, lower threshold.
                    m_healthModIndex += 1;
                    return;
                }

                base.ChooseLogic(elapsedSeconds);
                return;
            }

            base.ChooseLogic(elapsedSeconds);

        }

        public override bool PerformGoldDropCheck()
        {
            bool playInterval = base.PerformGoldDropCheck();

            if (playInterval)
            {
                // This runs only when the base check reports an interval. Actions are halted and
                // the boss is knocked down with no attacker, and m_changingStates makes the next
                // ChooseLogic clear its debug cooldown counter.
                StopAllActions();

                Knockdown(null);

                m_changingStates = true;
            }
            return playInterval;
        }

        public override void Knockdown(IDamageObj attacker)
        {
            base.Knockdown(attacker);

            // Checked after the base knockdown has run, so a fatal knockdown also triggers
            // KillAllEnemies.
            if (CurrentHealth <= 0)
            {
                Game.EnemyManager.KillAllEnemies(false);
            }
        }

        public override void Dispose()
        {
            // The IsDisposed guard makes a second Dispose call do nothing.
            if (!IsDisposed)
            {
                m_healthLBMod = null;
                base.Dispose();
            }
        }
    }
}
