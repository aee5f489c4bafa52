/*
 * A boss spinner that adds gold-drop settings, a shooting-spin configuration and a one-time health
 * threshold stage. Its decision logic runs only on the lobby master. Each call first checks
 * whether health has dropped below the next threshold in the table. If it has, the call applies
 * that stage's effect, advances the index and returns without running the base decision. Otherwise
 * it falls back to the base spinner logic.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class Enemy_Spinner_Miniboss : Enemy_Spinner_Basic, IGoldDropEnemyObj
    {
        private float[] m_goldDropHealthValues = new float[] { 0 };
        /// <summary>
        /// Exposes the gold-drop health values through IGoldDropEnemyObj, and the setter lets them
        /// be replaced wholesale.
        /// </summary>
        public float[] goldDropHealthValues { get { return m_goldDropHealthValues; } set { m_goldDropHealthValues = value; } }

        private float m_goldDropSummonValue = 2;
        public float goldDropSummonValue { get { return m_goldDropSummonValue; } set { m_goldDropSummonValue = value; } }

        /// <summary>
        /// These are fractions of MaxHealth checked in order by ChooseLogic, and an entry's
        /// position selects the matching case in its switch.
        /// </summary>
        private float[] m_healthLBMod =
            new float[]{
                0.5f //Below 50% health, buff its movement speed
            };

        /// <summary>
        /// This is the index of the next threshold to check. It only increases, so each threshold
        /// fires at most once.
        /// </summary>
        private int m_healthModIndex = 0;

        protected float m_invulnShieldDuration = 15;

        public Enemy_Spinner_Miniboss(GameController game)
            : base(game)
        {
            Name = "Spinner_Miniboss";
            m_objType = 46;
            isBoss = true;
            ChangeSprite("Enemy_Spinner_Miniboss");

            m_bouncesOffWalls = true;
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            m_attackStartDelay =
                new Vector2(0.1f, 0.5f);

            m_spinAttackAnimSpeed = 30;
            m_spinDuration = 0;
            m_spinMoveSpeed = 475;
            m_spinAttackEndDelay = 0.75f;
            m_spinTurnSpeed = 100;
            m_spinAttackStunDefense = 8;
            m_spinAttackKnockdownDefense = 8;

            m_shootStartDelay = new Vector2(0.1f, 0.5f);
            m_shootTellDelay = 0.2f;
            m_shootAttackAnimSpeed = 22;
            m_shootPreSpinDuration = 0.25f;
            m_actualShootTellDelay = 0.75f;
            m_shootSpinShotDelay = 0.15f;
            m_shootSpinShotAmount = 18;
            m_shootSpinShotPerSpin = 3;
            m_shootSpinMoveSpeed = 0;
            m_shootSpinTurnSpeed = 0;
            m_shootSpinAttackStunDefense = 8;
            m_shootSpinAttackKnockdownDefense = 8;

            m_bouncesOffWalls = true;
            shadowWidth = 57;
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 38;

        }
        protected override void InitializeLogic()
        {
            base.InitializeLogic();
        }

        protected override void ChooseLogic(float elapsedSeconds)
        {
            if (BlitNet.Lobby.IsMaster == false)
            {
                return;
            }

            // Once the index passes the end of the table, every call goes straight to the base
            // logic.
            if (m_healthModIndex < m_healthLBMod.Length)
            {
                // For example, with MaxHealth 1000 the first threshold is 0.5 * 1000 = 500, so the
                // stage triggers once CurrentHealth falls below 500.
                float healthNum = m_healthLBMod[m_healthModIndex] * MaxHealth;
                if (CurrentHealth < healthNum)
                {
                    switch (m_healthModIndex)
                    {
                        case 0:
                            //Buff move speed, permanently
                            ApplyStatusEffect(this, StatusEffect.Haste, 999999, true);
                            break;

                        case 1:
                            //Summoning is handled by IGoldDropEnemyObj
                            break;
                    }
                    m_healthModIndex++;
                    // Returning here means the call that crosses a threshold makes no base
                    // decision. The base logic resumes on the next call.
                    return;
                }

            }
            base.ChooseLogic(elapsedSeconds);
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
        }



    }
}
