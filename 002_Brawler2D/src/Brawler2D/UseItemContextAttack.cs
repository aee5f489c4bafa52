/*
 * Runs a player's use of the current context-sensitive object as one serial logic set. It flags
 * the object active, calls its first hook, locks movement and class swapping, and freezes the
 * character in an Attacking pose. It then waits the object's intro time, calls its second hook,
 * waits its outtro time and undoes every flag and lock. Two delay actions are added to the set
 * once and retimed on each use from the object's durations. CancelAttack repeats the player-level
 * undo for when the sequence stops before its tail.
 */
using Microsoft.Xna.Framework;
using Tweener;
using Tweener.Ease;
using JalmeVik;

namespace Brawler2D
{
    public class UseItemContextAttack : BaseAttack
    {
        /// <summary>
        /// Both delays are built with zero delay and kept as fields so SetDelayTimers can overwrite
        /// their counters each run; these same instances are the ones added to the logic set.
        /// </summary>
        DelayAction m_introDelay;
        DelayAction m_outtroDelay;
        public UseItemContextAttack(PlayerClassObj source, string name)
            : base(source, name)
        {
            m_introDelay = new DelayAction(0);
            m_outtroDelay = new DelayAction(0);
        }

        public override void InitializeLogic()
        {
            LogicSet.Begin(m_normalAttackLS);

            //mark the player's context object as active
            LogicSet.Add(new ChangePropertyAction(this.source.player, "contextObjActive", true), SequenceType.Serial);

            //run any prework
            LogicSet.Add(new RunFunctionAction(this, "RunMethod1"), SequenceType.Serial);

            //prevent input changes to class
            LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetMovementLocks", true), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetLock", PlayerAction.SwapPlayerClass, true), SequenceType.Serial);

            //lock class currentAction
            LogicSet.Add(new ChangePropertyAction(this.source, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this.source, "CurrentSpeed", 0), SequenceType.Serial);
            // animSpeed here and m_sourceAnimationSpeed below are read when InitializeLogic builds
            // the set, not when these steps execute.
            LogicSet.Add(new ChangePropertyAction(this.source, "AnimationSpeed", animSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this.source, "LockFlip", true), SequenceType.Serial);//stop movement so we cant orient change us
            LogicSet.Add(new PlayAnimationAction(this.source, "UseStart", "UseEnd", false), SequenceType.Serial);

            // Durations are read only after the UseStart animation step, so they come from
            // whatever contextObj the player holds at that moment.
            LogicSet.Add(new RunFunctionAction(this, "SetDelayTimers"), SequenceType.Serial);
            LogicSet.Add(m_introDelay, SequenceType.Serial);

            LogicSet.Add(new RunFunctionAction(this, "RunMethod2"), SequenceType.Serial);

            LogicSet.Add(m_outtroDelay, SequenceType.Serial);

            LogicSet.Add(new PlayAnimationAction(this.source, "UseEnd", "UseStart", false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this.source, "AnimationSpeed", m_sourceAnimationSpeed), SequenceType.Serial);

            //reset after complete
            LogicSet.Add(new ChangePropertyAction(this.source, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this.source, "LockFlip", false), SequenceType.Serial);

            LogicSet.Add(new ChangePropertyAction(this.source.player, "contextObjActive", false), SequenceType.Serial);

            LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetMovementLocks", false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetLock", PlayerAction.SwapPlayerClass, false), SequenceType.Serial);


            LogicSet.End();
        }
        public void SetDelayTimers()
        {
            m_introDelay.delayCounter = source.player.contextObj.introDuration;
            m_outtroDelay.delayCounter = source.player.contextObj.outtroDuration;
        }
        public void RunMethod1()
        {
            ContextSensitiveObj obj = source.player.contextObj;
            // An empty or null name skips the call, so an object without this hook just proceeds;
            // Tween.RunFunction is given a zero delay.
            if (obj.method1Name != "" && obj.method1Name != null)
            {
                Tweener.Tween.RunFunction(0, obj.methodObject1, obj.method1Name);
            }
        }
        public void RunMethod2()
        {
            ContextSensitiveObj obj = source.player.contextObj;
            if (obj.method2Name != "" && obj.method2Name != null)
            {
                Tweener.Tween.RunFunction(0, obj.methodObject2, obj.method2Name);
            }
        }

        public override void CancelAttack()
        {
            // A cancelled sequence never reaches its reset steps, so the player-level flag and the
            // movement and swap locks are cleared here before the base cancel runs.
            source.player.contextObjActive = false;
            source.player.inputMap.SetMovementLocks(false);
            source.player.inputMap.SetLock(PlayerAction.SwapPlayerClass, false);

            base.CancelAttack();
        }
    }
}
