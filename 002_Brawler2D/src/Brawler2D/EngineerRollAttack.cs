/*
 * Builds the engineer's dodge roll as a serial logic set. It softens knockdown, locks every input
 * except SpecialR, SpellY and SpellB, sets roll speed and animation rate, plays the dodge
 * animation with a dash effect, and then waits for the dodging flag to clear before restoring
 * input, state and knockdown. SetDodgeSpeed runs after the default speed step so that slow-roll
 * equipment can replace it. CancelAttack repeats the lock and knockdown resets when the roll is
 * cut short.
 */
using System;
using JalmeVik;
using Tweener;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    class EngineerRollAttack : BaseAttack
    {
        public EngineerRollAttack(PlayerClassObj source, String name)
            : base(source, name)
        {
        }

        public override void InitializeLogic()
        {
            LogicSet.Begin(m_normalAttackLS);
            // Knockdown speed and distance mods hold these values only for the roll and are set
            // back to 1 at the end.
            LogicSet.Add(new ChangePropertyAction(source, "knockdownSpeedMod", 0.175f));
            LogicSet.Add(new ChangePropertyAction(source, "knockdownDistanceMod", -0.25f));
            // All locks go on first and three are then released; in the reverse order, SetAllLocks
            // would lock them again.
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", new Object[] { true }),
                SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", new Object[] { PlayerAction.SpecialR, false }), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", new Object[] { PlayerAction.SpellY, false }), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", new Object[] { PlayerAction.SpellB, false }), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source, "OrientMousePosToLeftStick", new Object[] {}),
            SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 450f));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", 1.0f / 30.0f));
            // Runs after the 450 and 1/30 defaults, so ENG_SlowRoll replaces them with 495 and
            // 1/21.
            LogicSet.Add(new RunFunctionAction(this, "SetDodgeSpeed", new Object[] {}), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source, "PlayVocals", new Object[] { "event:/Vocalizations/Characters/Engineer/Efforts/vox_char_eng_effort", false }),
                SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Dodging));
            LogicSet.Add(new ChangePropertyAction(source, "dodging", true));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(source, "DodgeStart", "DodgeEnd", true, false, false));
            LogicSet.Add(new RunFunctionAction(this, "DashEffect", new Object[] { }), SequenceType.Serial);
            // Wait until not dodging, then end the routine
            LogicSet.Add(new PropertyValueReachedAction(source, "dodging", Convert.ToSingle(false)));
            // Nothing in this set clears dodging, so the steps below run only once other code sets
            // it false.
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", new Object[] { false }), SequenceType.Serial);
            // Returns the animation speed to the saved m_sourceAnimationSpeed.
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(source, "knockdownSpeedMod", 1));
            LogicSet.Add(new ChangePropertyAction(source, "knockdownDistanceMod", 1));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false));
            LogicSet.End();
        }

        public void SetDodgeSpeed() {
            if (source.HasEquippedEquipment(EquipmentType.ENG_SlowRoll))
            {
                source.CurrentSpeed = 495;
                source.AnimationSpeed = 1.0f / 21.0f;
            }
        }

        public void DashEffect()
        {
            BrawlerSpriteObj effect = source.Game.SpriteManager.GetLayeredSprite("Dash_Effect");
            effect.PlayAnimation(false, false);
            // The effect is placed at the shadow position rather than the sprite position and is
            // mirrored to match the player's facing.
            effect.Position = source.shadowPosition;
            effect.AnimationSpeed = 1.0f / 20.0f;
            effect.Flip = source.Flip;
        }

        public override void CancelAttack()
        {
            // The dodge cooldown starts only if the roll was still under way when it was
            // cancelled; dodging is then cleared either way.
            PlayerClassObj_Engineer engr = source as PlayerClassObj_Engineer;
            if (engr.dodging)
            {
                engr.RunDodgeCooldown();
            }
            engr.dodging = false;
            source.player.inputMap.SetAllLocks(false);
            source.knockdownDistanceMod = 1;
            source.knockdownSpeedMod = 1;
            base.CancelAttack();
        }
    }
}
