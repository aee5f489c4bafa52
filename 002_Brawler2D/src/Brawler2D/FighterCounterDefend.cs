/*
 * Builds the fighter's counter stance as a logic sequence. The fighter stops, is flagged as
 * counter-defending, blinks red and loops a hold animation while a delay counts down the counter
 * window. If the sequence gets past that window, it shows a miss text, plays the fail animation,
 * drops the defending flag, waits out a fail delay, then plays a slow recovery and restores
 * animation speed, Idle state and input locks. Both delays are built with base lengths, but
 * ChangeCounterDelay and ChangeCounterFailDelay rewrite their delayCounter when the sequence
 * reaches them, scaled by skill and equipment. RunBlinkFunction uses the same window formula so
 * the blink lasts exactly as long as the window.
 */
using Brawler2D;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public class FighterCounterDefend : BaseAttack
    {
        /// <summary>
        /// Kept as fields so the helper methods can change the delays after they have been added to
        /// the logic set.
        /// </summary>
        private DelayAction m_moddedDelay;
        private DelayAction m_moddedFailDelay;

        public FighterCounterDefend(PlayerClassObj source, string name)
            : base(source, name)
        {
        }

        public override void InitializeLogic()
        {
            LogicSet.Begin(m_normalAttackLS);

            //Make sure player can't use other actions while using this one
            LogicSet.Add(
                new RunFunctionAction(source.player.inputMap, "SetAllLocks", true),
                0);

            LogicSet.Add(
                new RunFunctionAction(source.player.inputMap, "SetMovementLocks", false),
                0);

            // Speed is zeroed so the fighter stops in place for the stance, even with movement
            // unlocked above.
            LogicSet.Add(
                new ChangePropertyAction(source, "CurrentSpeed", 0),
                0);

            //Attacking flag
            LogicSet.Add(
                new ChangePropertyAction(source, "State", CharacterState.Attacking),
                0);

            // isCounterDefending
            LogicSet.Add(new ChangePropertyAction(source, "isCounterDefending", true), 0);

            LogicSet.Add(
                new ChangePropertyAction(source, "AnimationSpeed", animSpeed),
                0);

            LogicSet.Add(
                new RunFunctionAction(this, "RunBlinkFunction"),
                0);

            //Sound Effect
            LogicSet.Add(
                new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Fighter/Counter/sfx_char_ftr_y_prep", source, false, false),
                0);

            // Start anim hold loop.
            LogicSet.Add(
                new PlayAnimationAction(source, "NewCounterHoldStart", "NewCounterHoldEnd"),
                SequenceType.Parallel);

            // Start with this because we are on start of anim
            LogicSet.Add(
                new RunFunctionAction(this, "ChangeCounterDelay"),
                0);

            // Counter window
            m_moddedDelay = new DelayAction(0.35f);
            // 0.35 is the unscaled window. ChangeCounterDelay, which runs just before this step,
            // sets the length actually used.
            LogicSet.Add(m_moddedDelay, 0);

            // Reaching this step means the window expired, so the stance counts as a miss.
            LogicSet.Add(new RunFunctionAction(m_source, "DrawFadeUpTextFast",
                                                  "LOC_ID_STATUS_TEXTS_COUNTER_MISS",
                                                  Color.White),
                          0);
          

            //Sound Effect
            LogicSet.Add(
                new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Fighter/Counter/sfx_char_ftr_y_fail_drop", source, false, false),
                0);

            // Counter Miss Animation and Effect
            LogicSet.Add(
                new PlayAnimationAction(source, "NewCounterFailStart", "NewCounterFailEnd"),
                SequenceType.Parallel);

            // stop being counter defending here, so we can glide
            LogicSet.Add(
                new ChangePropertyAction(source, "isCounterDefending", false),
                0);

            // set up delay for failed counter
            LogicSet.Add(
                new RunFunctionAction(this, "ChangeCounterFailDelay"),
                0);

            // Failed action
            m_moddedFailDelay = new DelayAction(0.275f);
            // 0.275 matches the base fail delay, and ChangeCounterFailDelay sets the actual length
            // one step earlier.
            LogicSet.Add(m_moddedFailDelay, 0);
            
            // continue animation for a "flick"
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", 0.05f), 0);

            //Sound Effect
            LogicSet.Add(
                new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Fighter/Counter/sfx_char_ftr_y_fail_pickup", source, false, false),
                0);

            //Start main animation
            LogicSet.Add(
                new PlayAnimationAction(source, "NewCounterRecoverStart", "NewCounterRecoverEnd", false, false),
                0);

            //Cleanup and go back to idle state
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), 0);


            // Idle is set before the final unlock, after animation speed has been restored.
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle),
                          0);

            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", false),
                          0);


            LogicSet.End();
        }

        public void RunBlinkFunction()
        {
            // The window multiplier starts at 1 plus the skill amount; skill 0.2 with Larger
            // Counter gives 1.2 × 1.75 = 2.1, a 0.735 second blink.
            float counterDuration = 1 + source.player.GetSkillAmount(SkillType.Fight_Counter_Duration);

            // larger counter equipment lengthens the duration.
            if (source.HasEquippedEquipment(Brawler2D.EquipmentType.FTR_LargerCounter))
            {
                counterDuration *= 1.75f;
            }

            var duration = 0.35f * counterDuration;
            // The third argument cancels counterDuration, so it always works out to 0.35 / 6 ≈
            // 0.058 whatever the skill or equipment.
            source.ChangeColour(Color.Red, duration, duration / (6f * counterDuration));

            //Sound Effect
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Fighter/Counter/sfx_char_ftr_y_beep", source, false, false);
        }

        public void ChangeCounterDelay()
        {
            // This must match RunBlinkFunction's formula, or the red blink and the real counter
            // window will differ in length.
            float counterDuration = 1 + source.player.GetSkillAmount(SkillType.Fight_Counter_Duration);

            // larger counter equipment lengthens the duration.
            if (source.HasEquippedEquipment(Brawler2D.EquipmentType.FTR_LargerCounter))
            {
                counterDuration *= 1.75f;
            }

            var duration = 0.35f * counterDuration;
            // The sequence runs this step just before m_moddedDelay, so the new length applies to
            // the window about to start.
            m_moddedDelay.delayCounter = duration;
        }

        public void ChangeCounterFailDelay()
        {
            // The fail delay is 0.275 seconds, doubled to 0.55 with Range Counter equipped.
            var duration = 275f / 1000f;
            if (source.HasEquippedEquipment(Brawler2D.EquipmentType.FTR_RangeCounter))
            {
                duration *= 2f;
            }
            m_moddedFailDelay.delayCounter = duration;
        }

        /// <summary>
        /// Stops the red blink, frees input and clears the defending flag, which the sequence's own
        /// cleanup would otherwise have handled.
        /// </summary>
        public override void CancelAttack()
        {
            source.CancelColourChange();
            source.player.inputMap.SetAllLocks(false);

            (source as PlayerClassObj_Fighter).isCounterDefending = false;

            base.CancelAttack();
        }
    }
}
