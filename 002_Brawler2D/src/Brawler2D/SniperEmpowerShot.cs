/*
 * Runs the sniper's empowered shot as one scripted sequence built on SniperNormalShot. All input
 * is locked except SpellA, and the sniper aims with a charge sound and an aim clip chosen by stick
 * angle. Time slows once the 0.15 s charge window has passed. The shot fires only when SpellB is
 * released: the cooldown starts, FindObjectToHit resolves the hit, and time returns to normal.
 * Fire and reload animations then play before input unlocks. m_empowerSound carries the charge
 * sound between PlayEmpowerSound, the sequence and CancelAttack, which also clears the empowered
 * flag and the slowdown if the sequence is cut off.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using FMOD.Studio;

namespace Brawler2D
{
    class SniperEmpowerShot : SniperNormalShot
    {
        /// <summary>
        /// Handle of the charge sound. It is kept so the sound can be faded out in the sequence or
        /// on cancel, and cut before a new one starts.
        /// </summary>
        private EventInstance m_empowerSound;
        
        public SniperEmpowerShot(PlayerClassObj_Sniper source, string name, string explosionEVName) : base (source, name, explosionEVName)
		{
            
        }

        public override void InitializeLogic()
		{
            LogicSet.Begin(m_normalAttackLS);
                LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", true), SequenceType.Serial);
                // SpellA is unlocked right after everything is locked, so it stays the only usable
                // action while aiming.
                LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", new object[] { PlayerAction.SpellA, false }), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(source, "ResetJoystickDirection"), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed), SequenceType.Serial);
                // Cleared here and set again after the 0.15 s delay below, which marks when the
                // aim-in counts as finished.
                LogicSet.Add(new ChangePropertyAction(source, "aimingAnimComplete", false), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "isAiming", true), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "enableMouseAiming", true), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "PlayEmpowerSound"), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "isEmpowered", true), SequenceType.Serial);

                LogicSet.Add(new RunFunctionAction(this, "RunCorrectEmpowerAnimation"), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(source, "SetSniperLaserColour"), SequenceType.Serial);

                LogicSet.Add(new DelayAction(0.15f), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "aimingAnimComplete", true), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "StopEmpowerSound", FMOD.Studio.STOP_MODE.ALLOWFADEOUT), SequenceType.Serial);
                // The slowdown starts only after the charge window and lasts while SpellB is held.
                LogicSet.Add(new RunFunctionAction(source, "StartTimeSlowdown"), SequenceType.Serial);
                
                // The sequence holds here until SpellB is released, and aiming continues in the
                // meantime.
                LogicSet.Add(new CheckButtonReleasedAction(source.player, PlayerAction.SpellB), SequenceType.Serial);
                LogicSet.Add(new DelayAction(0.0001f), SequenceType.Serial);//this is A hack to ensure the SpellArrow button release is polled before we set all button locks to false below
                LogicSet.Add(new ChangePropertyAction(source, "isAiming", false), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "enableMouseAiming", false), SequenceType.Serial);

                LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true), SequenceType.Serial);
                // The cooldown starts at release, not when the charge began.
                LogicSet.Add(new RunFunctionAction(source, "StartSpellBCoolDown"), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "FindObjectToHit"), SequenceType.Serial);
                // The slowdown ends right after the hit is resolved, before the fire animation
                // plays.
                LogicSet.Add(new RunFunctionAction(source, "ResetTimeSlowdown", true), SequenceType.Serial);
                
                LogicSet.Add(new RunFunctionAction(this, "RunCorrectFireAnimation"), SequenceType.Serial);
                // Polled on each update until it returns true, so the shell drops only after the
                // fire clip finishes.
                LogicSet.Add(new RunFunctionUntilTrueAction(this, "WaitUntilAnimationComplete"), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "DropBulletShell"), SequenceType.Serial);

                LogicSet.Add(new DelayAction(0.15f), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "RunCorrectReloadAnimation"), SequenceType.Serial);
                LogicSet.Add(new RunFunctionUntilTrueAction(this, "WaitUntilAnimationComplete"), SequenceType.Serial);
                
                LogicSet.Add(new DelayAction(0.1f), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false), SequenceType.Serial);
                // Inputs unlock last, after the animation speed, state and flip have been
                // restored.
                LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", false), SequenceType.Serial);
            LogicSet.End();
        }
        
        /// <summary>
        /// Plays the aim sound and picks the aim clip from the stored stick angle in degrees.
        /// Between 45 and 135 gives the down clip, between -135 and -45 gives the up clip, and
        /// anything else, including the exact boundaries, gives the forward loop. For example, 90
        /// picks down, -60 picks up and 10 picks forward.
        /// </summary>
        public void RunCorrectEmpowerAnimation()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Rifle/Aim/sfx_char_sni_x_rifle_aim", m_source, false, false);
            Vector2 m_joystickDirection = (source as PlayerClassObj_Sniper).storedLeftStickDirection;
            // A centred stick while facing left is replaced with (-1, 0) so the aim follows the
            // facing. Facing right with a centred stick keeps the zero vector.
            if (m_joystickDirection == Vector2.Zero && source.Flip == Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally)
                m_joystickDirection = new Vector2(-1, 0);
            float m_angle = CDGMath.VectorToAngle(new Vector2(m_joystickDirection.X, m_joystickDirection.Y));
            if (m_angle > 45 && m_angle < 135)
            {
                (source as DisplayObj).PlayAnimation("Spell1DownStart", "Spell1DownEnd", true, false);
                // Each branch records its own end frame, so m_storedLastFrame always matches the
                // clip just started.
                m_storedLastFrame = (source as DisplayObj).GetFrameFromLabel("Spell1DownEnd"); 
                return;
            }
            if (m_angle < -45 && m_angle > -135)
            {
                (source as DisplayObj).PlayAnimation("Spell1UpStart", "Spell1UpEnd", true, false);
                m_storedLastFrame = (source as DisplayObj).GetFrameFromLabel("Spell1UpEnd"); 
                return;
            }

            (source as DisplayObj).PlayAnimation("Spell1ForwardLoopStart", "Spell1ForwardLoopEnd", true, false);
            m_storedLastFrame = (source as DisplayObj).GetFrameFromLabel("Spell1ForwardLoopEnd");
        }

        public void PlayEmpowerSound()
        {
            // Any earlier instance is cut immediately first, so repeated charges never layer two
            // copies of the sound.
            StopEmpowerSound(STOP_MODE.IMMEDIATE);
            m_empowerSound = GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Empower/sfx_char_sni_b_emp_charge", source, false, false);
        }

        public void UpdateEmpowerSound()
        {

        }

        public void StopEmpowerSound(STOP_MODE stopMode)
        {
            GameController.soundManager.StopEvent(m_empowerSound, stopMode);
        }

        /// <summary>
        /// Undoes what the sequence sets if it is interrupted: the empowered flag, the time
        /// slowdown, the charge sound and the input locks, then runs the base cleanup.
        /// </summary>
        public override void CancelAttack()
        {
            (source as PlayerClassObj_Sniper).isEmpowered = false;
            (source as PlayerClassObj_Sniper).ResetTimeSlowdown(true);
            StopEmpowerSound(STOP_MODE.ALLOWFADEOUT);
            source.player.inputMap.SetAllLocks(false);
            base.CancelAttack();
        }
    }
}
