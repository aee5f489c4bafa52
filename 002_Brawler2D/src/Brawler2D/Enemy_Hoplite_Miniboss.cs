/*
 * Defines a boss-flagged hoplite enemy that reuses Enemy_Hoplite_Basic's behaviours but retunes
 * its dodge, attack and volley numbers, rebuilds the arrow attack as a long fanned barrage and
 * reweights every decision block. InitializeLogic reads m_spellLoop, m_spellAngle and m_spellCD
 * when it builds the arrow set, so InitializeData must have set them before then. On the lobby
 * master, each decision passes through ChooseLogic, which grants a lasting Haste effect once, when
 * health first falls below half, and then defers to the base choice. On spawn the enemy also
 * receives a rainbow shield.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using static BlitNet;

namespace Brawler2D
{
    public class Enemy_Hoplite_Miniboss : Enemy_Hoplite_Basic, IGoldDropEnemyObj
    {
        /// <summary>
        /// Health fractions exposed through IGoldDropEnemyObj; the single 0.5 entry marks half of
        /// MaxHealth.
        /// </summary>
        float[] m_goldDropHealthValues = new float[] { 0.5f }; //Percent of total health.
        float m_goldDropSummonValue = 5f;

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
        /// Fractions of MaxHealth that ChooseLogic checks in order, one threshold per entry.
        /// </summary>
        float[] m_healthLBMod = new float[] { 0.5f }; //Percent of total health.
        /// <summary>
        /// Index of the next threshold still to fire; it only grows, and once it equals
        /// m_healthLBMod.Length the threshold check is skipped from then on.
        /// </summary>
        int m_healthModIndex;

        protected float m_invulnShieldDuration = 15f;

        public Enemy_Hoplite_Miniboss(GameController game)
            : base(game)
        {
            Name = "Hoplite_Miniboss";

            m_objType = (int)EnemyType.Enemy_Hoplite_Miniboss;

            ChangeSprite("Enemy_Hoplite_Miniboss");

            isBoss = true;
        }

        protected override void InitializeData()
        {
            // The base runs first so these assignments replace the basic hoplite's defaults rather
            // than being overwritten by them.
            base.InitializeData();

            m_dodgeSpeed = 465;
            m_dodgeDistance = 250;

            m_attackSpeed = 600;

            m_spellAngle = 22;
            // 20 volleys of 3 arrows each, aimed at 0, +22 and -22, give 60 arrows per barrage.
            m_spellLoop = 20;

            m_spellCD = 1f;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            #region StunLogicSet (m_stunLogic)
            // Holds the StunStart frame for stunDuration, then plays the frames after StunStart
            // through StunEnd, with flipping locked so facing stays fixed until the enemy returns
            // to Idle.
            var stunLS = new LogicSet(GetType().ToString() + ":stunLS");
            LogicSet.Begin(stunLS);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Stunned));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(this, "StunStart", "StunStart"));
            LogicSet.Add(new DelayAction(stunDuration));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("StunStart")+1, GetFrameFromLabel("StunEnd")));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.End();
            #endregion

            #region Arrow Attack Logic (m_arrowLogic)
            // An arrow set already held in m_arrowLogic is disposed and replaced so that only this
            // barrage is added to the blocks below.
            if (m_arrowLogic != null)
            {
                m_arrowLogic.Dispose();
                m_arrowLogic = null;
            }

            m_arrowLogic = new LogicSet(GetType().ToString() + ":m_arrowLogic");
            LogicSet.Begin(m_arrowLogic);
            LogicSet.Add(new RunLogicSetAction(m_enterArrowRange));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Gun/sfx_enemy_hoplite_shot_prep", this, false, false));
            LogicSet.Add(new PlayAnimationAction(this, "Attack3TellStart", "Attack3TellEnd", false, false, false));
            LogicSet.Add(new ChangeColourAction(this, Color.Red, 0.1f, -1f));
            LogicSet.Add(new DelayAction(m_spellDelay));

            // The loop is unrolled into the set at build time, so m_spellLoop and m_spellAngle are
            // read only here; changing them later has no effect until the logic is rebuilt.
            for (int i = 0; i < m_spellLoop; i++)
            {
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hoplite/Gun/sfx_enemy_hoplite_shot", this, false, false));
                LogicSet.Add(new RunFunctionAction(this, "FireArrow", new object[] { 0 }));
                LogicSet.Add(new RunFunctionAction(this, "FireArrow", new object[] { m_spellAngle }));
                LogicSet.Add(new RunFunctionAction(this, "FireArrow", new object[] { -m_spellAngle }));

                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 0.05f));
                // Parallel starts the attack animation without waiting for it, so the speed
                // restore and the 0.1 s pause follow at once and volleys come at least 0.1 s
                // apart.
                LogicSet.Add(new PlayAnimationAction(this, "Attack3ActionStart", "Attack3ActionEnd", false, false, true), SequenceType.Parallel);
                LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
                LogicSet.Add(new DelayAction(0.1f));
            }

            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new DelayAction(m_attackPostPause));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            
            // Attaches the m_spellCD cooldown (1 s here) to m_arrowLogic after the barrage
            // finishes.
            LogicSet.Add(new AddLSCooldownAction(this, m_spellCD, m_arrowLogic));
            m_arrowLogic.Tag = "Tag_CD_Arrow";

            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();
            #endregion

            #region Knockdown Response Logicblock
            // Each Set...LB call below passes one number per logic set, in the order the sets were
            // added, and every row totals 100; here the get-up dodge gets 60, the plain get-up 10
            // and the dodge-dash attack 30.
            var knockdownResponseLB = new LogicBlock(m_rng);
            knockdownResponseLB.AddLogicSet(m_getUpLogic, m_getUpDodgeLogic, m_dodgeMultiDashAttackLogic);
            SetKnockdownResponseLB(knockdownResponseLB, 10, 60, 30);
            #endregion

            #region Stun Response Logicblock (Contains Miniboss Logic)
            var stunResponseLB = new LogicBlock(m_rng);
            stunResponseLB.AddLogicSet(stunLS, m_dodgeMBLogic, m_dodgeMultiDashMBAttackLogic);
            // The plain stun takes 90 of 100, with the two miniboss dodge sets at 8 and 2.
            SetStunResponseLB(stunResponseLB, 90, 8, 2);
            #endregion

            #region Cooldown Response Logicblock
            var cooldownResponseLB = new LogicBlock(m_rng);
            cooldownResponseLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic);
            SetCooldownResponseLB(cooldownResponseLB, 0, 10, 30, 60);
            #endregion

            #region Wander Logicblock
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic);
            SetWanderRangeLogic(m_wanderLB, 5, 0, 35, 60);
            #endregion

            #region Ranged Logicblock
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackLogic, m_arrowLogic, m_dashAttackLogic, m_multiDashAttackLogic, m_dodgeLogic);
            // Idle and both walk sets get 0 at range, leaving all of the value on the four attacks
            // and the dodge.
            SetProjectileRangeLogic(m_projectileLB,
                                   0, 0, 0, 20, 25, 20, 10, 25);
            #endregion

            #region Melee Logicblock
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_attackLogic, m_arrowLogic, m_dashAttackLogic, m_dodgeMultiDashAttackLogic, m_dodgeLogic);
            // In melee, walking back out to projectile range gets 10, while the melee attack and
            // the arrow barrage get 25 and 20.
            SetMeleeRangeLogic(m_meleeLB,
                               0, 0, 10, 25, 20, 15, 5, 25);
            #endregion
        }

        /// <summary>
        /// Only the lobby master chooses logic; every other peer returns at once. With MaxHealth
        /// 1000 the limit is 0.5 × 1000 = 500, so at CurrentHealth 499 case 0 applies Haste for
        /// 999999, makes the base choice, moves the index to 1 and returns; after that 1 is not
        /// less than the length of 1, so only the base choice runs.
        /// </summary>
        protected override void ChooseLogic(float elapsedSeconds)
        {
            if (!Lobby.IsMaster)
                return;

            if (m_healthModIndex < m_healthLBMod.Length)
            {
                var healthLimit = m_healthLBMod[m_healthModIndex]*MaxHealth;
                if (CurrentHealth < healthLimit)
                {
                    var index = m_healthModIndex;
                    switch (index)
                    {
                        case 0:
                            ApplyStatusEffect(this, StatusEffect.Haste, 999999f, true);
                            base.ChooseLogic(elapsedSeconds);
                            break;
                    }
                    // The index advances even for an index no case handles, so no threshold fires
                    // twice; the return stops the base choice from running a second time in this
                    // call.
                    m_healthModIndex++;
                    return;
                }
            }

            base.ChooseLogic(elapsedSeconds);
        }

        public override void OnSpawn()
        {
            base.OnSpawn();

            // Applied after base.OnSpawn, so the shield goes on once the base spawn setup has run.
            ApplyShield(ShieldRotationType.Rainbow, 0.125f, true);
        }
    }
}
