/*
 * Builds the fighter's counter strike as a scripted sequence of logic actions run in order. Inputs
 * other than movement are locked, the fighter is flagged as attacking and counter-attacking, made
 * unstunnable and given its run speed, and the strike animation plays until counterAttackComplete
 * is set true elsewhere. After that the exit animation plays, haste may be applied, and every
 * flag, lock and speed it changed is put back before returning to Idle. The public helpers are
 * invoked by name from the sequence. CancelAttack undoes the locks and flags when the sequence is
 * cut short.
 */
using Brawler2D;
using JalmeVik;
using Microsoft.Xna.Framework;
using SpriteSystem2;

namespace Brawler2D
{
    public class FighterCounterAttack : BaseAttack
    {
        public FighterCounterAttack(PlayerClassObj source, string name)
            : base(source, name)
        {
        }

        public override void InitializeLogic()
        {
            // Every Add until End goes into m_normalAttackLS, and the steps are listed in the
            // order they run.
            LogicSet.Begin(m_normalAttackLS);

            //Make sure player can't use other actions while using this one
            LogicSet.Add(
                new RunFunctionAction(source.player.inputMap, "SetAllLocks", true),
                0);

            // Movement is reopened right after the full lock, so only the other actions stay
            // blocked while the strike carries the fighter forward.
            LogicSet.Add(
                new RunFunctionAction(source.player.inputMap, "SetMovementLocks", false),
                0);

            //Attacking flag
            LogicSet.Add(
                new ChangePropertyAction(source, "State", CharacterState.Attacking),
                0);

            LogicSet.Add(new ChangePropertyAction(source, "isCounterAttacking", true), 0);

            // Crucial so I can't get interrupted. Given back in the cleanup below.
            LogicSet.Add(new ChangePropertyAction(source, "canBeStunned", false), 0);

            // so empty attack doesn't go off
            LogicSet.Add(new ChangePropertyAction(source, "counterAttackComplete", false), 0);

            // Lock flipping during anim, so goes away from target correctly
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true), 0);

            // The strike plays at animSpeed; the fighter's own m_sourceAnimationSpeed is restored
            // during cleanup.
            LogicSet.Add(
                new ChangePropertyAction(source, "AnimationSpeed", animSpeed),
                0);

            LogicSet.Add(
                new RunFunctionAction(this, "RunCounterAttackEffect"),
                0);

            // Stops any colour change still running on the fighter, such as the red blink
            // FighterCounterDefend starts.
            LogicSet.Add(
                new RunFunctionAction(source, "CancelColourChange"),
                0);

            //Sound Effect
            LogicSet.Add(
                new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Fighter/Counter/sfx_char_ftr_y_impact", source, false, false),
                0);

            LogicSet.Add(
                new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Fighter/Counter/sfx_char_ftr_y_dash", source, false, false),
                0);

            // Paired with RemoveRiskCounterStatusEffect in cleanup, so the Dizzy effect is only
            // set for the length of the strike.
            LogicSet.Add(
                new RunFunctionAction(this, "ApplyRiskCounterStatusEffect"),
                0);

            // Move towards stored counter target.
            LogicSet.Add(new ChangePropertyByRefAction(source, "CurrentSpeed", source, "Speed"), 0);

            LogicSet.Add(new PlayAnimationAction(source, "CounterStrikeStart", "CounterStrikeStart", true), 0);

            //Wait for the counter attack to complete
            LogicSet.Add(
                new PropertyValueReachedAction(source, "counterAttackComplete", System.Convert.ToSingle(true)),
                0);

            // Runs from the start frame through to CounterExitEnd once the wait above ends, before
            // any cleanup step.
            LogicSet.Add(
                new PlayAnimationAction(source, "CounterStrikeStart", "CounterExitEnd", false, false),
                0);

            //Cleanup and go back to idle state
            LogicSet.Add(
                new RunFunctionAction(this, "ApplyHaste"),
                0);

            LogicSet.Add(
                new RunFunctionAction(this, "RemoveRiskCounterStatusEffect"),
                0);

            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), 0);

            LogicSet.Add(new ChangePropertyAction(source, "canBeStunned", true), 0);

            LogicSet.Add(new ChangePropertyAction(source, "isCounterAttacking", false), 0);


            // Locks are released before LockFlip and State, so Idle is set last, after input and
            // facing are free again.
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks",
                                                false),
                          0);

            // cleanup from LockFlipping.
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false), 0);



            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle),
                          0);

            LogicSet.End();
        }

        public void ApplyRiskCounterStatusEffect()
        {
            // With Risk Counter equipped the fighter's given status effect becomes Dizzy for 1.5
            // seconds; without it nothing changes.
            if (source.HasEquippedEquipment(Brawler2D.EquipmentType.FTR_RiskCounter))
            {
                source.givenStatusEffect = StatusEffect.Dizzy;
                source.givenStatusEffectDuration = 1.5f;
            }
        }

        public void RemoveRiskCounterStatusEffect()
        {
            // Clears only under the same equipment check that set the values; CancelAttack clears
            // them regardless.
            if (source.HasEquippedEquipment(Brawler2D.EquipmentType.FTR_RiskCounter))
            {
                source.givenStatusEffect = StatusEffect.None;
                source.givenStatusEffectDuration = 0f;
            }
        }

        public void RunCounterAttackEffect()
        {
            // Risk Counter owners get no counter text; every other fighter sees the red fade-up
            // text.
            if (source.HasEquippedEquipment(Brawler2D.EquipmentType.FTR_RiskCounter))
            {
                return;
            }

            source.DrawFadeUpTextFast("LOC_ID_STATUS_TEXTS_COUNTER", Color.Red);
        }

        public void ApplyHaste()
        {
            // The skill amount both gates the effect and is passed to ApplyStatusEffect, so an
            // amount of zero or less gives no haste.
            var skillAmt = source.player.GetSkillAmount(SkillType.Fight_Counter_Speed);
            if (skillAmt > 0)
            {
                source.ApplyStatusEffect(source, StatusEffect.Haste, skillAmt, true);
            }
        }

        /// <summary>
        /// Resets the locks and flags the sequence set, because its cleanup steps are skipped when
        /// the attack is cancelled.
        /// </summary>
        public override void CancelAttack()
        {
            source.player.inputMap.SetAllLocks(false);
            source.canBeStunned = true;

            (source as PlayerClassObj_Fighter).isCounterAttacking = false;
            (source as PlayerClassObj_Fighter).counterAttackComplete = false;
            source.givenStatusEffect = StatusEffect.None;
            source.givenStatusEffectDuration = 0f;

            base.CancelAttack();
        }
    }
}
