/*
 * Runs the fighter's mini leap. A scripted sequence locks input and sets the attacking state, then
 * JumpAttack launches the fighter in the direction opposite the left stick, or opposite its facing
 * when the stick is idle. Launch speed and jump distance come from the radius of an ellipse in
 * that direction, so leaps along the two axes can differ in length. The sequence waits for
 * source's isJumpAttacking flag to drop, then plays the stand animation and restores input,
 * flipping and the idle state. CancelAttack releases the input lock and resets aiming fields when
 * the sequence is cut short.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;
using FMOD.Studio;

namespace Brawler2D
{
    public class FighterMiniLeap : BaseAttack
	{
        /// <summary>
        /// Leap direction picked by the latest JumpAttack call, stored after it has been reversed.
        /// </summary>
        private Vector2 m_jumpDirection;
        private PlayerAction m_playerAction;
        
        public FighterMiniLeap(PlayerClassObj source, string name, PlayerAction playerAction) : base(source, name)
        {
            m_playerAction = playerAction;
        }

        public override void InitializeLogic()
		{
            LogicSet.Begin(m_normalAttackLS);
                LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", true), SequenceType.Serial); //Lock all inputs, so player can not affect aiming during the attack
                LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking), SequenceType.Serial);
                // Speed is zeroed before JumpAttack gives the leap its own speed.
                LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(source, "PlayVocals", "event:/Vocalizations/Characters/Fighter/Efforts/vox_char_ftr_effort", false), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "isJumpAttacking", true), SequenceType.Serial);
                // JumpAttack runs after isJumpAttacking is set true, because the wait step below
                // stalls until that flag reads false again.
                LogicSet.Add(new RunFunctionAction(this, "JumpAttack"), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true), SequenceType.Serial);
                
                // Holds the sequence until isJumpAttacking reads 0. The flag is compared as a
                // float, so false is converted to 0.
                LogicSet.Add(new PropertyValueReachedAction(source, "isJumpAttacking", Convert.ToSingle(false)), SequenceType.Serial);

                // This step is added as Parallel, unlike its neighbours, so the restore steps
                // after it are not held back by the animation.
                LogicSet.Add(new PlayAnimationAction(source, "StandStart", "StandEnd", true, false, false), SequenceType.Parallel);
                LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", false), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.End();
        }
        
        public void JumpAttack()
        {
            m_jumpDirection = source.leftJoystickDirection;

            // An idle stick falls back to the facing: an unflipped sprite gives +X and a flipped
            // one gives -X.
            if (m_jumpDirection == Vector2.Zero)
            {
                if (source.Flip == Microsoft.Xna.Framework.Graphics.SpriteEffects.None)
                    m_jumpDirection.X = 1;
                else
                    m_jumpDirection.X = -1;
            }

            // Negated so the fighter leaps away from the stick or facing direction. For example,
            // stick (1,0) leaps toward (-1,0).
            m_jumpDirection = -m_jumpDirection;

            float m_angle = CDGMath.VectorToAngle(m_jumpDirection);

            // Converts the direction's polar angle in degrees to the ellipse's parametric angle:
            // tan θ = ratio × tan(angle), with semi-axes DISTANCE on X and DISTANCE/ratio on Y.
            // For example, with ratio 2 and angle 45°, θ = atan(2) ≈ 63.4°.
            double m_thetaRadians = Math.Atan((PlayerEV.FTR_MINILEAP_DISTANCE * Math.Tan(m_angle * Math.PI / 180)) / (PlayerEV.FTR_MINILEAP_DISTANCE * (1/PlayerEV.FIGHTER_MINI_ELLIPSE_RATIO)));
            // Math.Atan only returns -90°..90°, so angles past ±90° are shifted by π to land on
            // the correct half of the ellipse.
            if (m_angle > 90f)
            {
                m_thetaRadians += Math.PI;
            }
            else if (m_angle < -90f)
            {
                m_thetaRadians -= Math.PI;
            }

            // Point on the ellipse at θ. Continuing the example with distance D: (D·cos 63.4°,
            // D/2·sin 63.4°) ≈ (0.447D, 0.447D).
            Vector2 m_ellipsePoint = new Vector2((float)(PlayerEV.FTR_MINILEAP_DISTANCE * Math.Cos(m_thetaRadians)), (float)(PlayerEV.FTR_MINILEAP_DISTANCE * (1/PlayerEV.FIGHTER_MINI_ELLIPSE_RATIO) * Math.Sin(m_thetaRadians)));
            
            float m_pointDistance = CDGMath.DistanceBetweenPts(Vector2.Zero, m_ellipsePoint);

            // Fraction of the full distance in this direction, ≈ 0.632 in the example. It scales
            // the leap speed, while jumpDistance below takes the raw radius.
            float m_speedPercent = m_pointDistance / PlayerEV.FTR_MINILEAP_DISTANCE;

            source.HeadingX = m_jumpDirection.X;
            source.HeadingY = m_jumpDirection.Y;
            source.CurrentSpeed = PlayerEV.FTR_MINILEAP_SPEED * m_speedPercent;
            source.jumpDistance = m_pointDistance;
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Fighter/Dunk/sfx_char_ftr_a_leap_up", source, false, false);
            source.CalculateFakeAccelerationY();
            source.UpdateFlipInput();

            DashEffect();
        }
        
        public void DashEffect()
        {
            BrawlerSpriteObj m_effect = source.Game.SpriteManager.GetLayeredSprite("Dash_Effect") as BrawlerSpriteObj;
            m_effect.PlayAnimation(false, false);
            // Placed at the fighter's shadowPosition rather than at its sprite position.
            m_effect.Position = source.shadowPosition;
            m_effect.AnimationSpeed = .05f;
            m_effect.Flip = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;
            // The effect faces opposite the fighter: an unflipped fighter gets a horizontally
            // flipped effect.
            if (source.Flip == Microsoft.Xna.Framework.Graphics.SpriteEffects.None)
                m_effect.Flip = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
            m_effect.Scale = new Vector2(2, 2);
        }

        /// <summary>
        /// Reached when the sequence is interrupted before its own unlock step. It releases all
        /// input locks and clears mouse aiming and target distance before the base cleanup.
        /// </summary>
        public override void CancelAttack()
        {
            source.player.inputMap.SetAllLocks(false);
            source.enableMouseAiming = false;
            source.targetSpriteDistance = 0;
            base.CancelAttack();
        }
    }
}
