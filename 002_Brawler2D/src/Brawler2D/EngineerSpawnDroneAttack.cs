/*
 * Builds the engineer's hold-and-release attack as a single logic set: input and movement are
 * locked, the character aims while the tell frames play, and once the button is released the aim
 * is reset, SpawnEnergyDrone picks a throw direction and the exit frames run before speed, state,
 * facing and input are restored. CancelAttack repeats the input and aiming resets, so an attack
 * that stops partway through the set doesn't leave them on.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    class EngineerSpawnDroneAttack : BaseAttack
    {
        private Vector2 m_throwDirection;
        /// <summary>
        /// The action whose button release ends the aiming phase of the logic set.
        /// </summary>
        private PlayerAction m_playerAction;

        public EngineerSpawnDroneAttack(PlayerClassObj source, String name, PlayerAction playerAction)
            : base(source, name)
        {
            m_playerAction = playerAction;
        }

        public override void InitializeLogic()
        {
            LogicSet.Begin(m_normalAttackLS);
            // Every input is locked first and then SpellA alone is unlocked again; reversing these
            // two steps would leave SpellA locked as well.
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", true));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.SpellA, false));
            LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(source, "targetSpriteDistance", 75));
            LogicSet.Add(new ChangePropertyAction(source, "enableMouseAiming", true));
            // Plays only the frames strictly between the two tell labels, so labels at frames 10
            // and 20 would give frames 11 to 19.
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel("Spell2TellStart") + 1, source.GetFrameFromLabel("Spell2TellEnd") - 1, true));
            // The steps after this one wait on the release check for m_playerAction's button, so
            // aiming lasts while that button is held.
            LogicSet.Add(new CheckButtonReleasedAction(source.player, m_playerAction));
            LogicSet.Add(new ChangePropertyAction(source, "targetSpriteDistance", 0));
            LogicSet.Add(new ChangePropertyAction(source, "enableMouseAiming", false));
            LogicSet.Add(new RunFunctionAction(this, "SpawnEnergyDrone"));
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel("Spell2TellEnd"), source.GetFrameFromLabel("Spell2ExitEnd")));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", false));
            LogicSet.End();
        }

        public void SpawnEnergyDrone()
        {
            // A non-zero stick direction is kept as it is; only an exactly zero stick falls back
            // to the facing, giving (1, 0) when unflipped and (-1, 0) when flipped.
            m_throwDirection = source.leftJoystickDirection;

            if (m_throwDirection == Vector2.Zero)
            {
                if (source.Flip == Microsoft.Xna.Framework.Graphics.SpriteEffects.None)
                {
                    m_throwDirection.X = 1;
                }
                else
                {
                    m_throwDirection.X = -1;
                }
            }
        }

        public override void CancelAttack()
        {
            source.player.inputMap.SetAllLocks(false); ;
            source.targetSpriteDistance = 0;
            source.enableMouseAiming = false;

            base.CancelAttack();
        }
    }
}
