/*
 * The Sniper miniboss is a boss that exposes gold-drop fractions and turns invincible twice as its
 * health falls. Its constructor and data override set four black reticles and retune dodge,
 * reticle and laser values over the base data. Its logic blocks use multi-dodges, and the wander
 * and projectile blocks each list the attack set twice. ChooseLogic runs only on the lobby master;
 * it checks health gates before deferring to the base choice, so the call that crosses a gate
 * picks no logic.
 */
namespace Brawler2D
{
    using JalmeVik;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class Enemy_Sniper_Miniboss : Enemy_Sniper_Basic, IGoldDropEnemyObj
    {
        /// <summary>
        /// Holds the same array object as EnemyEV.BOSS_GOLDDROP_HEALTH_VALUES, not a copy, so
        /// writing its elements changes that shared table.
        /// </summary>
        private float[] m_goldDropHealthValues = EnemyEV.BOSS_GOLDDROP_HEALTH_VALUES;
        private float m_goldDropSummonValue = 10;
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
        /// Health fractions, highest first, at which invincibility starts; m_healthModIndex points
        /// at the next one still pending.
        /// </summary>
        private float[] m_healthLBMod = { 0.66f, 0.33f };
        protected float m_invulnShieldDuration = 10;
        private int m_healthModIndex;

        public Enemy_Sniper_Miniboss(GameController game)
            : base(game)
        {
            Name = "Sniper_Miniboss";

            m_objType = 38;

            m_reticleNumber = 4;
            m_reticleColour = Color.Black;

            isBoss = true;
            ChangeSprite("Enemy_Sniper_Miniboss");
        }
        protected override void InitializeData()
        {
            base.InitializeData();
            shadowYOffset = 10;
            shadowWidth = 20;
            m_dodgeSpeed = 750;
            m_dodgeDistance = 350;
            m_dodgeAnimationSpeed = 30f;

            m_attackStartDelay = 0.75f;
            m_reticleShrinkSpeed = 0.25f;
            m_reticleScale = 1.0f;
            m_attackExitDelay = 1.15f;
            m_recticleChaseSpeed = 200;
            m_sniperFadeSpeed = 0.075f;
            m_sniperOpacity = 0.03f;
            m_laserLineSpeed = 0.4f;
            m_laserLineWidth = 10;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();
            LogicBlock reactiveLB = new LogicBlock(m_rng);
            reactiveLB.AddLogicSet(m_getUpLogic, m_multiDodgeLogic);
            SetKnockdownResponseLB(reactiveLB, 0, 100);

            // The first block has already been handed to the knockdown response, so the variable
            // can be reused for the cooldown block.
            reactiveLB = new LogicBlock(m_rng);
            reactiveLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_attackLS, m_multiDodgeLogic);
            SetCooldownResponseLB(reactiveLB, 0, 0, 30, 70);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_attackLS, m_attackLS, m_multiDodgeLogic);
            // The numbers match the five sets in order, so the two attack entries get 30 each.
            SetWanderRangeLogic(m_wanderLB, 0, 0, 40, 30, 30);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_attackLS, m_attackLS, m_multiDodgeLogic);
            SetProjectileRangeLogic(m_projectileLB, 0, 0, 60, 20, 20);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_attackLS, m_multiDodgeLogic);
            SetMeleeRangeLogic(m_meleeLB, 0, 0, 30, 70);
        }

        protected override void ChooseLogic(float elapsedSeconds)
        {
            // Peers that are not the lobby master return here, so they neither test the gates nor
            // pick logic in this method.
            if (BlitNet.Lobby.IsMaster == false)
                return;

            if (m_healthModIndex < m_healthLBMod.Length)
            {
                // With MaxHealth 1000 the first gate is 660 and the second is 330.
                float healthGate = m_healthLBMod[m_healthModIndex] * MaxHealth;
                if (CurrentHealth < healthGate)
                {
                    switch (m_healthModIndex)
                    {
                        case 0:
                            this.ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);
                            break;
                        case 1:
                            this.ApplyStatusEffect(this, StatusEffect.Invincible, m_invulnShieldDuration, true);
                            break;
                    }

                    // The index only rises, so each gate fires once; a hit from 700 to 200 trips
                    // gate 0 on this call and gate 1 on the next, and base.ChooseLogic is skipped
                    // both times.
                    m_healthModIndex++;
                }
                else
                {
                    base.ChooseLogic(elapsedSeconds);

                }
            }
            else
            {
                // Once both gates are spent, every call goes straight to the base choice.
                base.ChooseLogic(elapsedSeconds);
            }
        }
    }
}
