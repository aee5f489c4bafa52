/*
 * Runs the tank's shield dash as two scripted action sequences that share the tank's isRunning
 * flag. Execute first sets the heading, then either starts the run sequence or goes straight to
 * the slam sequence in m_breakEarlyLS. The run sequence locks input, speeds the tank up and plays
 * the dash sound and effect. It unlocks this attack's own input after a short delay, then waits
 * for isRunning to become false before running the slam sequence. The slam plays its animation and
 * sounds, holds for a delay that ChangeDelay adjusts, and then restores the tank's state.
 * CancelAttack undoes the same settings when the attack is interrupted partway.
 */
using System;
using InputSystem2;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class TankShieldRun: BaseAttack
    {
        /// <summary>
        /// Seconds after the dash starts before this attack's own input is unlocked, so a second
        /// press can end the run early.
        /// </summary>
        private const float INPUT_CANCEL_DELAY = 0.25f;

        /// <summary>
        /// Slam-and-recover sequence, entered either from BreakEarlyExecute or from the end of the
        /// run sequence.
        /// </summary>
        private LogicSet m_breakEarlyLS;
        public LogicSet breakEarlyLS { get { return m_breakEarlyLS; } }

        /// <summary>
        /// Input bound to this attack; the run sequence unlocks only this one of the locked
        /// actions, after INPUT_CANCEL_DELAY.
        /// </summary>
        private PlayerAction m_playerAction;

        /// <summary>
        /// The same instance is added to m_breakEarlyLS, so ChangeDelay's write to its counter sets
        /// the hold that actually runs after the slam.
        /// </summary>
        private DelayAction m_moddedDelay;

        /// <summary>
        /// Handle for the dash sound started by PlayDashEvent; it is kept so the sound can be
        /// stopped on the slam or on cancel.
        /// </summary>
        private FMOD.Studio.EventInstance m_dashEvent;


        public TankShieldRun(PlayerClassObj_Tank source, String name, PlayerAction playerAction)
            : base(source, name)
        {
            m_playerAction = playerAction;
        }

        public override void InitializeLogic()
        {
            // The set is named after the runtime type name plus a suffix.
            m_breakEarlyLS = new LogicSet(this.GetType().ToString() + ":m_breakEarlyLS");
            LogicSet.Begin(m_breakEarlyLS);
                // Knockdown is raised to 1.5 here; SetBigDashValues may raise it further with
                // BigDash, and the tail of the set puts both values back to 1.
                LogicSet.Add(new ChangePropertyAction(this.source, "knockdownSpeedMod", 1.5f));
                LogicSet.Add(new ChangePropertyAction(this.source, "knockdownDistanceMod", 1.5f));
                LogicSet.Add(new ChangePropertyAction(this.source, "LockFlip", true));
                LogicSet.Add(new RunFunctionAction(this, "FaceCorrectDirection"));
                LogicSet.Add(new ChangePropertyAction(this.source, "disableACDCounter", false));
                LogicSet.Add(new RunFunctionAction(this, "SetBigDashValues"));
                LogicSet.Add(new RunFunctionAction(this, "CancelUnstopDash"));

                // Everything is locked, then SpellY, SpellB and SwapPlayerClass are reopened so
                // those actions stay usable during the slam.
                LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetAllLocks", true));
                LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetLock", PlayerAction.SpellY, false));
                LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetLock", PlayerAction.SpellB, false));
                LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetLock", PlayerAction.SwapPlayerClass, false));

                LogicSet.Add(new RunFunctionAction(this.source, "PlayVocals", new object[] { "event:/Vocalizations/Characters/Tank/Efforts/vox_char_tank_effort", false }));

                LogicSet.Add(new PlayAnimationAction(this.source, "Spell2ActionStart", "Spell2ActionEnd", false, false, false));

                LogicSet.Add(new RunFunctionAction(this, "StopDashEvent", FMOD.Studio.STOP_MODE.ALLOWFADEOUT));
                LogicSet.Add(new RunFunctionAction(this, "RunShieldSlamEffect"));
                // Created here and added right after the ChangeDelay call, so the adjusted counter
                // is in place before this delay starts.
                m_moddedDelay = new DelayAction(0.3f);
                LogicSet.Add(new RunFunctionAction(this, "ChangeDelay"));
                LogicSet.Add(m_moddedDelay);

                LogicSet.Add(new PlayAnimationAction(this.source, "Spell2ExitStart", "Spell2ExitEnd", false, false, false));
                LogicSet.Add(new DelayAction(0.1f));
                LogicSet.Add(new ChangePropertyAction(this.source, "CurrentSpeed", 0));
                // The argument is read once, when the set is built, so the speed restored is
                // whatever m_sourceAnimationSpeed held at that moment.
                LogicSet.Add(new ChangePropertyAction(this.source, "AnimationSpeed", m_sourceAnimationSpeed));
                LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetAllLocks", false));
                LogicSet.Add(new ChangePropertyAction(this.source, "isRunning", false));
                LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false));
                LogicSet.Add(new ChangePropertyAction(this.source, "canBeStunned", true));
                LogicSet.Add(new ChangePropertyAction(this.source, "State", CharacterState.Idle));
                LogicSet.Add(new ChangePropertyAction(this.source, "canHitDowned", false));
                LogicSet.Add(new ChangePropertyAction(this.source, "canHitAir", false));

                LogicSet.Add(new ChangePropertyAction(this.source, "knockdownSpeedMod", 1));
                LogicSet.Add(new ChangePropertyAction(this.source, "knockdownDistanceMod", 1));
            LogicSet.End();


            LogicSet.Begin(m_normalAttackLS);
                //Start Up
                LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetAllLocks", true));
                // Movement is reopened so the run can be steered; CheckForUnstopDash locks it
                // again when UnstopDash is equipped.
                LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetMovementLocks", false));
                LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetLock", PlayerAction.SpellY, false));
                LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetLock", PlayerAction.SpellB, false));
                LogicSet.Add(new ChangePropertyAction(this.source, "knockdownSpeedMod", 1.5f));
                LogicSet.Add(new ChangePropertyAction(this.source, "knockdownDistanceMod", 1.5f));
                LogicSet.Add(new ChangePropertyAction(this.source, "State", CharacterState.Attacking));
                LogicSet.Add(new ChangePropertyAction(this.source, "disableACDCounter", true));
                LogicSet.Add(new ChangePropertyAction(this.source, "canHitDowned", true));
                LogicSet.Add(new ChangePropertyAction(this.source, "canHitAir", true));
                LogicSet.Add(new ChangePropertyAction(this.source, "AnimationSpeed", animSpeed));
                // this.source.Speed is read once, at build time, and passed as a fixed value.
                LogicSet.Add(new ChangePropertyAction(this.source, "CurrentSpeed", this.source.Speed));

                LogicSet.Add(new RunFunctionAction(this.source, "PlayVocals", new object[] { "event:/Vocalizations/Characters/Tank/Efforts/vox_char_tank_effort_big", false }));

                //Distance Run
                LogicSet.Add(new ChangePropertyAction(this.source, "isRunning", true));
                LogicSet.Add(new PlayAnimationAction(this.source, "Spell2TellStart", "Spell2TellEnd", true, false, false));
                LogicSet.Add(new RunFunctionAction(this, "CheckForUnstopDash"));
                LogicSet.Add(new RunFunctionAction(this, "PlayDashEvent"));
                LogicSet.Add(new RunFunctionAction(this, "DashEffect"));
                //Break early inputs
                LogicSet.Add(new DelayAction(INPUT_CANCEL_DELAY));
                // Reopens the attack's own input, so a second press reaches Execute while
                // isRunning is true and triggers the early break.
                LogicSet.Add(new RunFunctionAction(this.source.player.inputMap, "SetLock", m_playerAction, false));

                // Convert.ToSingle(false) is 0, so this waits until isRunning reads as 0 (false),
                // and then the slam sequence runs.
                LogicSet.Add(new PropertyValueReachedAction(this.source, "isRunning", Convert.ToSingle(false)));
                LogicSet.Add(new RunLogicSetAction(m_breakEarlyLS));

            LogicSet.End();
        }

        public void ChangeDelay()
        {
            // The base hold is 0.3 seconds; with BigDash it becomes 0.3 * 0 = 0, so the slam has
            // no hold before the exit animation.
            float delay = 0.3f;
            if (this.source.HasEquippedEquipment(EquipmentType.TNK_BigDash))
            {
                delay *= 0f;
            }
            m_moddedDelay.delayCounter = delay;
        }

        //Unstoppable Dash (UnstopDash)
        public void CheckForUnstopDash()
        {
            if (this.source.HasEquippedEquipment(EquipmentType.TNK_UnstopDash))
            {
                // The tank is made invincible for 9999 (by the caller's duration units);
                // CancelUnstopDash and CancelAttack remove it. Movement is locked and facing is
                // fixed from HeadingX: a positive value faces right, and zero or negative is
                // flipped.
                this.source.ApplyStatusEffect(this.source, StatusEffect.Invincible, 9999, true);
                this.source.player.inputMap.SetMovementLocks(true);
                this.source.LockFlip = true;
                this.source.Flip = SpriteEffects.FlipHorizontally;
                if (this.source.HeadingX > 0)
                {
                    this.source.Flip = SpriteEffects.None;
                }
            }
        }

        /// <summary>
        /// Runs in the slam sequence and removes only the invincibility added by
        /// CheckForUnstopDash, and only when UnstopDash is equipped.
        /// </summary>
        public void CancelUnstopDash()
        {
            if (this.source.HasEquippedEquipment(EquipmentType.TNK_UnstopDash))
            {
                this.source.RemoveStatusEffect(StatusEffect.Invincible, true);
            }
        }

        public void DashEffect()
        {
            // Takes a layered "Dash_Effect" sprite and plays it once at the tank's shadow, at
            // double scale and facing the same way as the tank.
            BrawlerSpriteObj dash = this.source.Game.SpriteManager.GetLayeredSprite("Dash_Effect") as BrawlerSpriteObj;
            dash.PlayAnimation(false, false);
            dash.Position = this.source.shadowPosition;
            dash.AnimationSpeed = 0.05f;
            dash.Flip = this.source.Flip;
            dash.Scale = new Vector2(2, 2);
        }

        public void SetBigDashValues()
        {
            if (this.source.HasEquippedEquipment(EquipmentType.TNK_BigDash))
            {
                // With BigDash the slam moves at 95% of Speed with knockdown 2.5/2.25, replacing
                // the 1.5 set earlier; otherwise it moves at half Speed and knockdown stays at
                // 1.5.
                source.CurrentSpeed = source.Speed * 0.95f;
                source.knockdownDistanceMod = 2.5f;
                source.knockdownSpeedMod = 2.25f;
            }
            else
            {
                source.CurrentSpeed = source.Speed * 0.5f;
            }
        }

        public override void Execute()
        {
            //If we are currently not heading any direction, force us to face # direction we are currently facing.
            if (this.source.leftJoystickDirection == Vector2.Zero)
            {
                // With no stick input, heading follows the current facing: None gives 1, any other
                // flip gives -1.
                this.source.HeadingX = -1;
                if (this.source.Flip == SpriteEffects.None)
                {
                    this.source.HeadingX = 1;
                }
            }
            else
            {  
                // Otherwise the raw stick vector becomes the heading.
                this.source.Heading = this.source.leftJoystickDirection;
            }

            (this.source as PlayerClassObj_Tank).lastEnemyDashedThrough = null;

            //If we are currently in a distance run, break early.
            if ((this.source as PlayerClassObj_Tank).isRunning || this.source.HasEquippedEquipment(EquipmentType.TNK_BigDash))
            {
                // When a run is already in progress (a second press) or BigDash is equipped, the
                // run is skipped and the slam starts directly.
                this.BreakEarlyExecute();
            }
            else
            {
                base.Execute();
            }
        }

        public void FaceCorrectDirection ()
        {
            // A negative HeadingX flips the sprite; zero or positive faces right.
            m_source.Flip = SpriteEffects.None;
            if (m_source.HeadingX < 0) { m_source.Flip = SpriteEffects.FlipHorizontally; }
        }

        public void RunShieldSlamEffect()
        {
            // The exit sound always plays; a second sound is chosen by whether BigDash is
            // equipped.
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Dash/sfx_char_tank_a_dash_exit", source);

            if (this.source.HasEquippedEquipment(EquipmentType.TNK_BigDash))
            {
                GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Dash/sfx_char_tank_a_dash_fire_punch", source);
            }
            else
            {
                GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Dash/sfx_char_tank_a_dash_exit_fire", source);
            }

            BrawlerSpriteObj shieldOverlay = m_source.Game.SpriteManager.GetLayeredSprite("PlayerTank_ShieldSlam") as BrawlerSpriteObj;
            // The overlay is drawn just above the tank's layer and follows it, offset 15 units
            // forward scaled by ScaleX, with matching speed, scale and position.
            shieldOverlay.Layer = m_source.Layer + 0.0001f;
            shieldOverlay.target = m_source;
            shieldOverlay.matchTargetFlip = true;
            shieldOverlay.targetOffsetX = 15 * m_source.ScaleX;
            shieldOverlay.targetOffsetY = 1f;
            shieldOverlay.AnimationSpeed = m_source.AnimationSpeed;
            shieldOverlay.Scale = m_source.Scale;
            shieldOverlay.Position = m_source.Position;
            
            shieldOverlay.PlayAnimation(false,false);
        }

        public void BreakEarlyExecute()
        {
            // isRunning is cleared before the switch, so it is already false when the run sequence
            // checks it.
            m_source.State = CharacterState.Attacking;
            m_source.LockFlip = true;
            (source as PlayerClassObj_Tank).isRunning = false;
            source.canHitAir = true;
            source.canHitDowned = true;

            //Stop the action
            m_source.continueCombo = false;

            //Set the base attack's attack LS to the break early attack LS
            m_currentAttackLS = m_breakEarlyLS;

            //Set the currentLS value = to the new attack LS
            m_source.currentActiveLS = m_currentAttackLS;

            //Execute the new LS
            m_source.currentActiveLS.Execute();
        }

        public void PlayDashEvent()
        {
            // The previous loop is stopped at once before a new one starts, so repeated dashes do
            // not stack dash sounds.
            StopDashEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);
            m_dashEvent = GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Dash/sfx_char_tank_a_dash", source, true);
        }

        public void StopDashEvent(FMOD.Studio.STOP_MODE stopMode)
        {
            GameController.soundManager.StopEvent(m_dashEvent, stopMode);
        }

        public override void CancelAttack()
        {
            // Repeats the resets at the end of the slam sequence, because an interrupted attack
            // may never reach them, then lets the base finish the cancel.
            if (this.source.HasEquippedEquipment(EquipmentType.TNK_UnstopDash))
            {
                this.source.RemoveStatusEffect(StatusEffect.Invincible, true);
            }
            StopDashEvent(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            this.source.player.inputMap.SetAllLocks(false);
            this.source.canBeStunned = true;
            this.source.knockdownDistanceMod = 1f;
            this.source.knockdownSpeedMod = 1f;
            this.source.canHitDowned = false;
            this.source.canHitAir = false;
            this.source.disableACDCounter = false;
            (this.source as PlayerClassObj_Tank).isRunning = false;
            base.CancelAttack();
        }

    }
}
