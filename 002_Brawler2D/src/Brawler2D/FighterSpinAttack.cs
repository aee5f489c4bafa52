/*
 * Runs the fighter's spin attack as two scripted action sequences built once in InitializeLogic.
 * The normal sequence locks input and plays a windup. It then starts a looping spin with its sound
 * and waits on a delay whose length is set at runtime. After that it runs the exit sequence, which
 * winds the spin down and restores input, speed, flipping and idle state. Execute jumps straight
 * to the exit sequence when the fighter is already spinning, so a second press ends the spin
 * early. The shared DelayAction lets ChangeSpinDuration and AddToSpinDuration change the remaining
 * spin time mid-sequence, and the stored sound instance lets each exit path stop the loop.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
	public class FighterSpinAttack : BaseAttack
	{
        /// <summary>
        /// Seconds of spinning before the attack's own input is unlocked again, so a second press
        /// can end the spin only after this delay.
        /// </summary>
        const float INPUT_CANCEL_DELAY = 0.75f;

        LogicSet m_breakEarlyLS;
        /// <summary>
        /// Final spin delay. Its 2.25 s starting value is overwritten by ChangeSpinDuration on
        /// every run, so InitializeLogic must run before either duration method is called.
        /// </summary>
        DelayAction m_moddedDelay;
        PlayerAction m_playerAction;
        FMOD.Studio.EventInstance m_spinLoopInstance;

        public override int pushEnemyAmount
        {
            get
            {
                // With this equipment the push drops to 7.5%: a base of 200 gives (int)15.0 = 15.
                // The cast truncates, so any base of 13 or less gives 0.
                if (m_source.HasEquippedEquipment(EquipmentType.FTR_PullSpin) == true)
                {
                    return (int)((float)base.pushEnemyAmount * 0.075f);
                }
                else
                {
                    return base.pushEnemyAmount;
                }
            }
        }

        public FighterSpinAttack(PlayerClassObj source, String name, PlayerAction playerAction) : base(source, name)
		{
			isMeleeAttack = true;
            m_playerAction = playerAction;
        }

        public override void InitializeLogic()
        {
            m_breakEarlyLS = new LogicSet(this.GetType().ToString() + ":m_breakEarlyLS");
            LogicSet.Begin(m_breakEarlyLS);
            LogicSet.Add(new RunFunctionAction(this, "StopSpinSound"));
            LogicSet.Add(new RunFunctionAction(this, "FaceCorrectDirection"));
            LogicSet.Add(new ChangePropertyAction(m_source, "isSpinAttacking", false));
            LogicSet.Add(new ChangePropertyAction(m_source, "LockFlip", true));
            // The fighter drifts at 60% speed during the exit and is stopped at zero once the exit
            // animation finishes.
            LogicSet.Add(new ChangePropertyAction(m_source, "CurrentSpeed", m_source.Speed * 0.6f));
            LogicSet.Add(new ChangePropertyAction(m_source, "disableBCDCounter", false));
            // Everything except the two spell actions stays locked until the exit animation has
            // played.
            LogicSet.Add(new RunFunctionAction(m_source.player.inputMap, "SetAllLocks", true));
            LogicSet.Add(new RunFunctionAction(m_source.player.inputMap, "SetLock", PlayerAction.SpellA, false));
            LogicSet.Add(new RunFunctionAction(m_source.player.inputMap, "SetLock", PlayerAction.SpellY, false));

            //Slow down spin
            LogicSet.Add(new RunFunctionAction(m_source, "PlayVocals", "event:/Vocalizations/Characters/Fighter/Efforts/vox_char_ftr_effort", false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Fighter/Hammer/sfx_char_ftr_b_exit", m_source, false, false));
            // The exit animation is split around a 0.2 s pause: first all but its last two frames,
            // then those final two frames.
            LogicSet.Add(new PlayAnimationAction(m_source, m_source.GetFrameFromLabel("Spell2ExitStart"), m_source.GetFrameFromLabel("Spell2ExitEnd") - 2, false));
            LogicSet.Add(new DelayAction(0.2f));
            LogicSet.Add(new PlayAnimationAction(m_source, m_source.GetFrameFromLabel("Spell2ExitEnd") - 1, m_source.GetFrameFromLabel("Spell2ExitEnd"), false));

            LogicSet.Add(new ChangePropertyAction(m_source, "CurrentSpeed", 0));
            LogicSet.Add(new RunFunctionAction(m_source.player.inputMap, "SetAllLocks", false));
            // Sets AnimationSpeed back to m_sourceAnimationSpeed, undoing the windup and spin
            // speeds.
            LogicSet.Add(new ChangePropertyAction(m_source, "AnimationSpeed", m_sourceAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(m_source, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(m_source, "canBeStunned", true));
            LogicSet.Add(new ChangePropertyAction(m_source, "State", CharacterState.Idle));
            LogicSet.End();

            LogicSet.Begin(m_normalAttackLS);
            //Doing heavy attack.
            LogicSet.Add(new RunFunctionAction(m_source.player.inputMap, "SetAllLocks", true));
            LogicSet.Add(new RunFunctionAction(m_source.player.inputMap, "SetLock", PlayerAction.SpellA, false));
            LogicSet.Add(new RunFunctionAction(m_source.player.inputMap, "SetLock", PlayerAction.SpellY, false));
            LogicSet.Add(new ChangePropertyAction(m_source, "disableBCDCounter", true));
            LogicSet.Add(new ChangePropertyAction(m_source, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(m_source, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(m_source, "State", CharacterState.Attacking));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Fighter/Hammer/sfx_char_ftr_b_prep", m_source, false, false));

            //Windup
            LogicSet.Add(new ChangePropertyAction(m_source, "AnimationSpeed", 0.045454547f));
            LogicSet.Add(new PlayAnimationAction(m_source, "Spell2TellStart", "Spell2TellEnd"));

            LogicSet.Add(new DelayAction(0f));
            LogicSet.Add(new ChangePropertyAction(m_source, "AnimationSpeed", animSpeed));
            LogicSet.Add(new RunFunctionAction(m_source, "StartSpellBCounter"));
            LogicSet.Add(new ChangePropertyAction(m_source, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(m_source, "canBeStunned", true));
            LogicSet.Add(new RunFunctionAction(m_source.player.inputMap, "SetMovementLocks", false));
            LogicSet.Add(new RunFunctionAction(m_source, "StartChargeSpinCount"));

            //Spinning
            LogicSet.Add(new RunFunctionAction(this, "PlaySpinSound"));
            LogicSet.Add(new RunFunctionAction(m_source, "PlayVocals", "event:/Vocalizations/Characters/Fighter/Efforts/vox_char_ftr_effort", false));
            LogicSet.Add(new ChangePropertyAction(m_source, "isSpinAttacking", true));
            LogicSet.Add(new ChangePropertyAction(m_source, "AnimationSpeed", animSpeed));
            LogicSet.Add(new PlayAnimationAction(m_source, "Spell2AttackStart", "Spell2AttackEnd", true));

            // This must run before m_moddedDelay is reached, so the delay uses the computed
            // duration rather than the 2.25 s it was built with. The total spin is therefore 0.75
            // s plus that duration.
            LogicSet.Add(new RunFunctionAction(this, "ChangeSpinDuration"));
            LogicSet.Add(new DelayAction(INPUT_CANCEL_DELAY));
            LogicSet.Add(new RunFunctionAction(m_source.player.inputMap, "SetLock", m_playerAction, false));
            m_moddedDelay = new DelayAction(2.25f);
            LogicSet.Add(m_moddedDelay);
            // When the spin time runs out, the same exit sequence used for an early break runs, so
            // both endings share one cleanup path.
            LogicSet.Add(new RunLogicSetAction(m_breakEarlyLS));
            LogicSet.End();
        }

        public override void Execute()
        {
            // A press while spinning goes to the exit sequence instead of restarting the attack.
            // The cast requires the source to be a PlayerClassObj_Fighter.
            if ((m_source as PlayerClassObj_Fighter).isSpinAttacking == true)
            {
                BreakEarlyExecute();
                return;
            }

            base.Execute();
        }

        public void BreakEarlyExecute()
        {
            m_source.State = CharacterState.Attacking;
            m_source.continueCombo = false;
            // The attack's current set and the fighter's active set both point at the exit
            // sequence before it runs.
            m_currentAttackLS = m_breakEarlyLS;
            m_source.currentActiveLS = m_currentAttackLS;
            m_source.currentActiveLS.Execute();

            return;
        }

        public void FaceCorrectDirection()
        {
            m_source.Flip = SpriteEffects.None;

            // Faces left only when the heading is negative; a zero heading faces right.
            if (m_source.HeadingX < 0)
            {
                m_source.Flip = SpriteEffects.FlipHorizontally;
            }
        }

        /// <summary>
        /// Undoes what the spin sequences set: spin flag, charge count, input locks, stun and
        /// counter flags, and the looping sound. This is needed because a cancel can interrupt
        /// either sequence before its own reset steps run.
        /// </summary>
        public override void CancelAttack()
        {
            (m_source as PlayerClassObj_Fighter).StopChargeSpinCount();
            (m_source as PlayerClassObj_Fighter).isSpinAttacking = false;
            m_source.player.inputMap.SetAllLocks(false);
            m_source.canBeStunned = true;
            m_source.disableBCDCounter = false;
            StopSpinSound();

            base.CancelAttack();
        }

        public void ChangeSpinDuration()
        {
            // The multipliers stack on a 2.25 s base. For example, skill 0.2 with FTR_PullSpin and
            // FTR_ChargeSpin gives 2.25 × 1.2 × 1.5 × 0.1 = 0.405 s.
            float spinDuration = 2.25f;
            float spin1Skill = (m_source as PlayerClassObj_Fighter).player.GetSkillAmount(SkillType.Fight_Spin_Duration);
            spinDuration *= 1.0f + spin1Skill;

            if (m_source.HasEquippedEquipment(EquipmentType.FTR_PullSpin) == true)
            {
                spinDuration *= 1.5f;
            }

            if (m_source.HasEquippedEquipment(EquipmentType.FTR_FastSpin) == true)
            {
                spinDuration *= 3.0f;
            }

            if(m_source.HasEquippedEquipment(EquipmentType.FTR_ChargeSpin) == true)
            {
                spinDuration *= 0.1f;
            }

            m_moddedDelay.delayCounter = spinDuration;
        }

        public void AddToSpinDuration(float amount)
        {
            float spinDurationMod = (m_source as PlayerClassObj_Fighter).player.GetSkillAmount(SkillType.Fight_Spin_Duration);
            // The cap is 9 × (1 + skill); skill 0.5 gives 13.5. Once chargeSpinCount reaches it,
            // further additions are ignored.
            float maxDuration = 3.0f * (1.0f + spinDurationMod);
            maxDuration *= 3.0f;

            if((m_source as PlayerClassObj_Fighter).chargeSpinCount >= maxDuration)
            {
                Console.WriteLine("Charge spin reached max duration: " + maxDuration);
                return;
            }

            // The remaining delay is clamped to 0.9 s, so 0.7 + 0.5 gives 0.9, and a counter
            // already above 0.9 is cut down to 0.9.
            m_moddedDelay.delayCounter += amount;

            if (m_moddedDelay.delayCounter > 0.9f)
            {
                m_moddedDelay.delayCounter = 0.9f;
            }
        }

        public void PlaySpinSound()
        {
            // Stops the previous loop first so repeated starts don't stack loop instances.
            StopSpinSound();

            m_spinLoopInstance = GameController.soundManager.PlayEvent("event:/SFX/Characters/Fighter/Hammer/sfx_char_ftr_b_spin", m_source, true, false);
            m_spinLoopInstance.setParameterValue("movement_speed", 1.0f);
        }

        public void StopSpinSound()
        {
            // Called from the exit sequence, from CancelAttack and before each new loop, so it may
            // run on an instance that has already been stopped.
            GameController.soundManager.StopEvent(m_spinLoopInstance);
        }
    }
}
