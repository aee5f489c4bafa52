/*
 * Defines an attack whose normal sequence locks all player input except four actions and marks the
 * source as attacking with facing locked. It then plays a ready animation and a looping one,
 * waits, and restores input, state and facing. Cancelling unlocks input before the base reset
 * runs.
 */
using Microsoft.Xna.Framework;
using Tweener;
using Tweener.Ease;
using JalmeVik;

namespace Brawler2D
{
    public class TauntAttack : BaseAttack
    {
        public override bool isComboAttack
        {
            get { return false; }
        }
        /// <summary>
        /// Stats come from the "Engineer_Attack" table entry.
        /// </summary>
        public TauntAttack(PlayerClassObj source)
            : base(source, "Engineer_Attack")
        {
            isMeleeAttack = true;
        }

        public override void InitializeLogic()
        {
            LogicSet.Begin(m_normalAttackLS);

            //prevent input changes to class
            LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetAllLocks", true), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetLock", PlayerAction.SpellA, false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetLock", PlayerAction.Attack, false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetLock", PlayerAction.SpellY, false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetLock", PlayerAction.SpellB, false), SequenceType.Serial);

            //lock class state
            LogicSet.Add(new ChangePropertyAction(this.source, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this.source, "LockFlip", true), SequenceType.Serial);

            LogicSet.Add(new PlayAnimationAction(this.source, "ReadyStart", "ReadyEnd", false), SequenceType.Serial);
            // Started with looping on; the delay that follows sets how long the sequence waits
            // before the reset steps.
            LogicSet.Add(new PlayAnimationAction(this.source, "ReadyLoopStart", "ReadyLoopEnd", true), SequenceType.Serial);

            LogicSet.Add(new DelayAction(1), SequenceType.Serial);

            //reset after complete
            LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetAllLocks", false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this.source, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this.source, "LockFlip", false), SequenceType.Serial);

            LogicSet.End();
        }

        public override void CancelAttack()
        {
            // Input is unlocked here because a set stopped partway does not reach its own unlock
            // step; base.CancelAttack then resets state and facing.
            source.player.inputMap.SetAllLocks(false);
            base.CancelAttack();
        }
    }
}
