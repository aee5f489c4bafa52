using System;
using Brawler2D;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;

namespace Brawler2D
{
    public class FighterJumpAttack : BaseAttack
    {
        private Vector2 m_jumpDirection;
        private PlayerAction m_playerAction;

        public FighterJumpAttack(PlayerClassObj source, string name, PlayerAction playerAction)
            : base(source, name)
        {
            m_playerAction = playerAction;
        }

        public override void InitializeLogic()
        {
            LogicSet.Begin(m_normalAttackLS);

            //Make sure player can't use other actions while using this one
            LogicSet.Add(
                new RunFunctionAction(source.player.inputMap, "SetAllLocks", true),
                0);

            //Unlock attack button when this action is about to run
            LogicSet.Add(
                new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.SpellY, false),
                0);

            //Unlock attack button when this action is about to run
            LogicSet.Add(
                new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.Attack, false),
                0);

            //Unlock attack button when this action is about to run
            LogicSet.Add(
                new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.SpellB, false),
                0);

            //Attacking flag
            LogicSet.Add(
                new ChangePropertyAction(source, "State", CharacterState.Attacking),
                0);

            LogicSet.Add(
                new ChangePropertyAction(source, "CurrentSpeed", 0),
                0);

            LogicSet.Add(
                new ChangePropertyAction(source, "AnimationSpeed", animSpeed),
                0);

            LogicSet.Add(
                new ChangePropertyAction(source, "targetSpriteDistance", 255),
                0);

            LogicSet.Add(
                new ChangePropertyAction(source, "enableMouseAiming", true),
                0);

            //Sound Effect
            LogicSet.Add(
                new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Fighter/Dunk/sfx_char_ftr_a_prep", source, false, false),
                0);

            //Start Animation. This is used to play a squash and stretch animation.
            LogicSet.Add(
                new PlayAnimationAction(source, "JumpTellStart", "JumpTellEnd"),
                SequenceType.Parallel);

            //If the player releases the button before the animation finishes, we need  to cancel the attack.
            LogicSet.Add(
                new CheckButtonReleasedAction(source.player, m_playerAction), 0);

            //Cleanup
            LogicSet.Add(
                new ChangePropertyAction(source, "targetSpriteDistance", 0),
                0);

            LogicSet.Add(
                new ChangePropertyAction(source, "enableMouseAiming", false),
                0);

            //Vocal
            LogicSet.Add(
                new RunFunctionAction(source, "PlayVocals", "event:/Vocalizations/Characters/Fighter/Efforts/vox_char_ftr_effort", false),
                0);

            LogicSet.Add(
                new ChangePropertyAction(source, "isJumpAttacking", true),
                0);

            // This does the jump movement and plays an animation effect.
            LogicSet.Add(
                new RunFunctionAction(this, "JumpAttack"),
                0);

            // Lock the flip, the direction should have been decided in the JumpAttack function.
            LogicSet.Add(
                new ChangePropertyAction(source, "LockFlip", true),
                0);

            LogicSet.Add(
                new PropertyValueReachedAction(source, "isJumpAttacking", Convert.ToSingle(false)),
                0);

            //Start main animation
            LogicSet.Add(
                new PlayAnimationAction(source, "Spell1AttackStart", "Spell1ExitEnd", false, false),
                SequenceType.Parallel);

            //Do nothing
            LogicSet.Add(
                new DelayAction(0),
                0);

            //Cleanup and go back to idle state
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), 0);


            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks",
                                                false),
                          0);




            //Cleanup lock flipping.
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false), 0);

            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle),
                          0);

            LogicSet.End();
        }

        public void JumpAttack()
        {
            #region Direction and movement calculations

            // Grab the left stick direction, that is where we want to go
            m_jumpDirection = (source as PlayerClassObj_Fighter).storedLeftStickDirection;

            // in the case they don't hold anything, we want to sway forward
            // this seems to be default behaviour, but let's make it explicit
            if (m_jumpDirection == Vector2.Zero)
            {
                if (source.Flip == SpriteEffects.None)
                    m_jumpDirection.X = 1f;
                else
                    m_jumpDirection.X = -1f;
            }

            float pointAngle = CDGMath.VectorToAngle(m_jumpDirection);

            // We now do a reverse calculation to find the x and z
            // however, we need to make sure we snap it back onto the circumference of the ellipse.
            // thus, first we'll calculate the angle of a perfect circle. Then we'll plug that into a formula
            // to find the closest point on the ellipse.
            double tan = Math.Tan(pointAngle * Math.PI / 180);
            double theta = Math.Atan(255f * tan / (255f * (1f / PlayerEV.FIGHTER_LEAP_ELLIPSE_RATIO)));

            // Adjustments, the formula is ambiguous
            if (pointAngle > 90)
            {
                theta += Math.PI;
            }
            else if (pointAngle < -90)
            {
                theta -= Math.PI;
            }
            // Convert polar to cartesian coordinates
            Vector2 finDist =
                new Vector2((float)(255 * Math.Cos(theta)),
                            (float)(255 * (1f / PlayerEV.FIGHTER_LEAP_ELLIPSE_RATIO) * Math.Sin(theta)));

            // we now calculate the necessary info from this distance. This distance, remember, is relative to the center.
            float jumpDistance = CDGMath.DistanceBetweenPts(Vector2.Zero, finDist);

            // the power is a fraction of the total distance (i.e size of the ellipse)
            float power = jumpDistance / 255f;


            // Setup basic movement values.
            source.HeadingX = m_jumpDirection.X;
            source.HeadingY = m_jumpDirection.Y;
            
            // halve leap speed with the air leap equipment
            float leapMlt = 1f;
            if (source.HasEquippedEquipment(Brawler2D.EquipmentType.FTR_AirLeap))
                leapMlt *= 0.5f;

            source.CurrentSpeed = 375f * power * leapMlt;
            source.jumpDistance = jumpDistance;

            #endregion

            // Play an appropriate jump sound.
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Fighter/Dunk/sfx_char_ftr_a_leap_up", source, false, false);

            source.CalculateFakeAccelerationY();

            // Update flip manually because things get glitchy.
            source.UpdateFlipInput();

            JumpEffect(source.shadowPosition, source.Layer - 0.0001f); // sprite should be immediately below
        }

        public void JumpEffect(Vector2 pos, float layer)
        {
            BrawlerSpriteObj sprite;
            sprite = (BrawlerSpriteObj)source.Game.SpriteManager.GetLayeredSprite("Jump_Attack");

            sprite.Position = pos;
            sprite.AnimationSpeed = .05f;
            sprite.Scale = new Vector2(1.5f);
            sprite.PlayAnimation(false, false);
            sprite.lockLayer = true;
            sprite.Layer = layer;

            if (source.HasEquippedEquipment(Brawler2D.EquipmentType.FTR_AirLeap))
            {
                sprite.Scale = new Vector2(3.0f);
            }
        }

        public override void CancelAttack()
        {
            source.player.inputMap.SetAllLocks(false);
            source.enableMouseAiming = false;
            source.targetSpriteDistance = 0;
            base.CancelAttack();
        }
    }
}
