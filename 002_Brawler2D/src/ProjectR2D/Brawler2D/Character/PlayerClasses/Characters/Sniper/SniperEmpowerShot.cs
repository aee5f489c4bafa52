using JalmeVik.Core;
using JalmeVik;
using Microsoft.Xna.Framework;
using FMOD_.Studio;

namespace Brawler2D
{
    class SniperEmpowerShot : SniperNormalShot
    {
        private EventInstance m_empowerSound;
        
        public SniperEmpowerShot(PlayerClassObj_Sniper source, string name, string explosionEVName) : base (source, name, explosionEVName)
		{
            
        }

        public override void InitializeLogic()
		{
            LogicSet.Begin(m_normalAttackLS);
                LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", true), SequenceType.PARALLEL);
                LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", new object[] { PlayerAction.SpellA, false }), SequenceType.PARALLEL);
                LogicSet.Add(new RunFunctionAction(source, "ResetJoystickDirection"), SequenceType.PARALLEL);
                LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking), SequenceType.PARALLEL);
                LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0), SequenceType.PARALLEL);
                LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed), SequenceType.PARALLEL);
                LogicSet.Add(new ChangePropertyAction(source, "aimingAnimComplete", false), SequenceType.PARALLEL);
                LogicSet.Add(new ChangePropertyAction(source, "isAiming", true), SequenceType.PARALLEL);
                LogicSet.Add(new ChangePropertyAction(source, "enableMouseAiming", true), SequenceType.PARALLEL);
                LogicSet.Add(new RunFunctionAction(this, "PlayEmpowerSound"), SequenceType.PARALLEL);
                LogicSet.Add(new ChangePropertyAction(source, "isEmpowered", true), SequenceType.PARALLEL);

                LogicSet.Add(new RunFunctionAction(this, "RunCorrectEmpowerAnimation"), SequenceType.PARALLEL);
                LogicSet.Add(new RunFunctionAction(source, "SetSniperLaserColour"), SequenceType.PARALLEL);

                LogicSet.Add(new DelayAction(0.15f), SequenceType.PARALLEL);
                LogicSet.Add(new ChangePropertyAction(source, "aimingAnimComplete", true), SequenceType.PARALLEL);
                LogicSet.Add(new RunFunctionAction(this, "StopEmpowerSound", FMOD_.Studio.STOP_MODE.ALLOWFADEOUT), SequenceType.PARALLEL);
                LogicSet.Add(new RunFunctionAction(source, "StartTimeSlowdown"), SequenceType.PARALLEL);
                
                LogicSet.Add(new CheckButtonReleasedAction(source.player, PlayerAction.SpellB), SequenceType.PARALLEL);
                LogicSet.Add(new DelayAction(0.0001f), SequenceType.PARALLEL);//this is A hack to ensure the SpellArrow button release is polled before we set all button locks to false below
                LogicSet.Add(new ChangePropertyAction(source, "isAiming", false), SequenceType.PARALLEL);
                LogicSet.Add(new ChangePropertyAction(source, "enableMouseAiming", false), SequenceType.PARALLEL);

                LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true), SequenceType.PARALLEL);
                LogicSet.Add(new RunFunctionAction(source, "StartSpellBCoolDown"), SequenceType.PARALLEL);
                LogicSet.Add(new RunFunctionAction(this, "FindObjectToHit"), SequenceType.PARALLEL);
                LogicSet.Add(new RunFunctionAction(source, "ResetTimeSlowdown", true), SequenceType.PARALLEL);
                
                LogicSet.Add(new RunFunctionAction(this, "RunCorrectFireAnimation"), SequenceType.PARALLEL);
                LogicSet.Add(new RunFunctionUntilTrueAction(this, "WaitUntilAnimationComplete"), SequenceType.PARALLEL);
                LogicSet.Add(new RunFunctionAction(this, "DropBulletShell"), SequenceType.PARALLEL);

                LogicSet.Add(new DelayAction(0.15f), SequenceType.PARALLEL);
                LogicSet.Add(new RunFunctionAction(this, "RunCorrectReloadAnimation"), SequenceType.PARALLEL);
                LogicSet.Add(new RunFunctionUntilTrueAction(this, "WaitUntilAnimationComplete"), SequenceType.PARALLEL);
                
                LogicSet.Add(new DelayAction(0.1f), SequenceType.PARALLEL);
                LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), SequenceType.PARALLEL);
                LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle), SequenceType.PARALLEL);
                LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false), SequenceType.PARALLEL);
                LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", false), SequenceType.PARALLEL);
            LogicSet.End();
        }
        
        public void RunCorrectEmpowerAnimation()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Sniper/Rifle/Aim/sfx_char_sni_x_rifle_aim", m_source, false, false);
            Vector2 m_joystickDirection = (source as PlayerClassObj_Sniper).storedLeftStickDirection;
            if (m_joystickDirection == Vector2.Zero && source.Flip == Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally)
                m_joystickDirection = new Vector2(-1, 0);
            float m_angle = CDGMath.VectorToAngle(new Vector2(m_joystickDirection.X, m_joystickDirection.Y));
            if (m_angle > 45 && m_angle < 135)
            {
                (source as DisplayObj).PlayAnimation("Spell1DownStart", "Spell1DownEnd", true, false);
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
