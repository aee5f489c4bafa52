/*
 * Throws a medic medpack, tied to the button given as playerAction. It locks all input except
 * SpellA, stops the player and plays the tell section until that button is released. It then
 * spawns the medpack and plays the exit section before restoring speed, state, facing and input.
 * SpawnMedpack takes its direction from the left stick, or from facing when the stick is centred.
 */
using System;
using JalmeVik;
using Tweener;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    class MedicMedpackAttack : BaseAttack
    {
        /// <summary>
        /// This field is set at throw time; Y is flipped when it is passed on.
        /// </summary>
        private Vector2 m_throwDirection;

        /// <summary>
        /// The logic set waits for this button's release before throwing.
        /// </summary>
        private PlayerAction m_playerAction;

        public MedicMedpackAttack(PlayerClassObj_Engineer source, String name, PlayerAction playerAction)
            : base(source, name)
        {
            m_playerAction = playerAction;
        }

        public override void InitializeLogic()
        {
            LogicSet.Begin(m_normalAttackLS);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", new Object[] { true }), 
                SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", new Object[] { PlayerAction.SpellA, false }), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true));
            // While aiming, the target sprite distance is 135, and it returns to 0 just before the
            // throw.
            LogicSet.Add(new ChangePropertyAction(source, "targetSpriteDistance", 135));
            // The tell range stops one frame inside each label, and the exit range below starts at
            // Spell2TellEnd, continuing from there.
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel("Spell2TellStart") + 1, source.GetFrameFromLabel("Spell2TellEnd") - 1, true, false, false));
            LogicSet.Add(new CheckButtonReleasedAction(source.player, m_playerAction));
            LogicSet.Add(new ChangePropertyAction(source, "targetSpriteDistance", 0));
            LogicSet.Add(new RunFunctionAction(this, "SpawnMedpack", new Object[] {}), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel("Spell2TellEnd"), source.GetFrameFromLabel("Spell2ExitEnd"), false, false, false));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false));
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", new Object[] { false }), SequenceType.Serial);
            LogicSet.End();
        }

        public void SpawnMedpack()
        {
            // A stick of (0.6,0.8) throws along (0.6,-0.8). A centred stick gives (1,0) with no
            // flip and (-1,0) when flipped.
            m_throwDirection = source.leftJoystickDirection;
            if (m_throwDirection == Vector2.Zero)
            {
                if (source.Flip == Microsoft.Xna.Framework.Graphics.SpriteEffects.None)
                    m_throwDirection.X = 1;
                else
                    m_throwDirection.X = -1;
            }
            source.Game.ItemDropManager.AddItemDropObj(ItemDropType.Medpack, source,
                new Vector2(m_throwDirection.X, -m_throwDirection.Y),
                false);
        }

        public override void CancelAttack()
        {
            // Only the input locks are reset here; the rest is left to the base cancel.
            source.player.inputMap.SetAllLocks(false);
            base.CancelAttack();
        }
    }
}
