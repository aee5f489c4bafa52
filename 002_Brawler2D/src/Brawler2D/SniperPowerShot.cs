/*
 * Builds the sniper's power shot as one serial logic set, stored in the m_normalAttackLS field
 * that the base class supplies. The sequence locks input, stops the player and plays an aiming
 * animation with mouse aiming on. It then stops at a check on the Attack button being released
 * before it resolves the hit and fires. After firing, it plays the reload animation three times
 * with pauses between them and drops a shell before the last one. It ends by restoring animation
 * speed, idle state, flipping and input.
 */
using JalmeVik;
using InputSystem2;
using System;

namespace Brawler2D
{
    /// <summary>
    /// The Sniper's Power Shot. Same as Normal Shot, only with aiming animations and extra reloads.
    /// </summary>
    class SniperPowerShot : SniperNormalShot
    {
        /// <summary>
        /// Overrides the base property so that it always reports true.
        /// </summary>
        public override bool isComboAttack
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="source">Player who is attacking</param>
        /// <param name="name">Name of the object</param>
        /// <param name="explosionEVName">If there is an explosive object that needs to spawn, specify both the EV for it</param>
        public SniperPowerShot(PlayerClassObj_Sniper source, String name, String explosionEVName) : base(source, name, explosionEVName)
        {
            
        }

        /// <summary>
        /// Refills m_normalAttackLS with this attack's steps. Every step is added as Serial, so the
        /// order of the Add calls is the order in which the steps run.
        /// </summary>
        public override void InitializeLogic()
        {
            //Start the LogicSet
            JalmeVik.LogicSet.Begin(m_normalAttackLS);

            // All locks are set first and then SpellA and SpellB are unlocked, so those two stay
            // usable during the shot. Swapping this order would lock them again.
            JalmeVik.LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", true), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.SpellA, false), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.SpellB, false), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new RunFunctionAction(source, "ResetJoystickDirection"), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", 0.055555556f), SequenceType.Serial);

            //Animation stuff
            JalmeVik.LogicSet.Add(new ChangePropertyAction(source, "aimingAnimComplete", false), SequenceType.Serial);
            // Aiming flags are set before the aim animation starts, and aimingAnimComplete was
            // cleared just above.
            JalmeVik.LogicSet.Add(new ChangePropertyAction(source, "isAiming", true), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(source, "enableMouseAiming", true), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new RunFunctionAction(this, "RunCorrectAimAnimation"), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new RunFunctionAction(source, "SetSniperLaserColour"), SequenceType.Serial);
            // Repeats WaitUntilAnimationComplete until it returns true, so aimingAnimComplete
            // turns true only after the aim animation ends.
            JalmeVik.LogicSet.Add(new RunFunctionUntilTrueAction(this, "WaitUntilAnimationComplete"), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(source, "aimingAnimComplete", true), SequenceType.Serial);

            // The sequence waits here while Attack is held, so the shot fires when the button is
            // released.
            JalmeVik.LogicSet.Add(new CheckButtonReleasedAction(source.player, PlayerAction.Attack), SequenceType.Serial);

            JalmeVik.LogicSet.Add(new DelayAction(0.00001f), SequenceType.Serial);

            // Mouse aiming is turned off and flipping is locked before FindObjectToHit, so the
            // target comes from a fixed aim and facing.
            JalmeVik.LogicSet.Add(new ChangePropertyAction(source, "enableMouseAiming", false), SequenceType.Serial);

            JalmeVik.LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true), SequenceType.Serial);

            JalmeVik.LogicSet.Add(new RunFunctionAction(this, "FindObjectToHit"), SequenceType.Serial);

            //Fire the shot
            JalmeVik.LogicSet.Add(new ChangePropertyAction(source, "isAiming", false), SequenceType.Serial);
            // Runs only once aiming has ended, with false as its argument.
            JalmeVik.LogicSet.Add(new RunFunctionAction(source, "ResetTimeSlowdown", false), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new RunFunctionAction(this, "RunCorrectFireAnimation"), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new RunFunctionUntilTrueAction(this, "WaitUntilAnimationComplete"), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(0.15f), SequenceType.Serial);
            // First of three reload cycles. The first two are each followed by pauses of 0.1 s and
            // 0.15 s, 0.25 s in all, while the last is followed by only 0.1 s.
            JalmeVik.LogicSet.Add(new RunFunctionAction(this, "RunCorrectReloadAnimation"), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new RunFunctionUntilTrueAction(this, "WaitUntilAnimationComplete"), SequenceType.Serial);

            JalmeVik.LogicSet.Add(new DelayAction(0.1f), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(0.15f), SequenceType.Serial);

            JalmeVik.LogicSet.Add(new RunFunctionAction(this, "RunCorrectReloadAnimation"), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new RunFunctionUntilTrueAction(this, "WaitUntilAnimationComplete"), SequenceType.Serial);

            JalmeVik.LogicSet.Add(new DelayAction(0.1f), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new DelayAction(0.15f), SequenceType.Serial);

            // The shell drops just before the third and final reload animation.
            JalmeVik.LogicSet.Add(new RunFunctionAction(this, "DropBulletShell"), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new RunFunctionAction(this, "RunCorrectReloadAnimation"), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new RunFunctionUntilTrueAction(this, "WaitUntilAnimationComplete"), SequenceType.Serial);

            JalmeVik.LogicSet.Add(new DelayAction(0.1f), SequenceType.Serial);

            // The float m_sourceAnimationSpeed is read when this action is built during
            // InitializeLogic, not when the step runs.
            JalmeVik.LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle), SequenceType.Serial);
            JalmeVik.LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false), SequenceType.Serial);

            // Clears every lock, including SpellA and SpellB, as the final step.
            JalmeVik.LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", false), SequenceType.Serial);

            JalmeVik.LogicSet.End();
        }
    }
}
