/*
 * The engineer's turret throw is a held attack. Its logic set locks the player's inputs except one
 * spell and turns on mouse aiming at a 250 target distance. It then loops a tell animation with a
 * prepare sound until the bound button is released. On release it fades the sound, ends aiming,
 * plays effort and throw audio, and spawns a turret in the stored stick direction, or in the
 * facing direction if the stick is centered. It unlocks one more spell, plays the throw animation
 * and restores state, flip and inputs. CancelAttack undoes the aiming, sound and locks if the
 * attack is interrupted.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using static BlitNet;

namespace Brawler2D
{
    public class EngineerTurretAttack : BaseAttack
    {
        /// <summary>
        /// Holds the current prepare-sound instance so it can be stopped on release, restart or
        /// cancel.
        /// </summary>
        FMOD.Studio.EventInstance m_turretPrepSound;

        Vector2 m_throwDirection;

        /// <summary>
        /// The button whose release ends the tell and triggers the throw.
        /// </summary>
        PlayerAction m_playerAction;

        public EngineerTurretAttack(PlayerClassObj source, string name, PlayerAction playerAction) : base(source, name)
        {
            m_playerAction = playerAction;
        }

        /*INITIALIZE FUNCTIONS*/
        public override void InitializeLogic()
        {
            /*NORMAL ATTACK*/
            LogicSet.Begin(m_normalAttackLS);
            // All inputs are locked, then SpellA alone is reopened for the duration of the tell.
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", true), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.SpellA, false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true), SequenceType.Serial);
            // While held, mouse aiming is on and the target sprite sits 250 away. Both are reset
            // right after release.
            LogicSet.Add(new ChangePropertyAction(source, "targetSpriteDistance", 250), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "enableMouseAiming", true), SequenceType.Serial);

            LogicSet.Add(new RunFunctionAction(this, "PlayTurretPrepSound"), SequenceType.Serial);
            // The tell frames run from one past Spell2TellStart to one before Spell2TellEnd.
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel("Spell2TellStart") + 1, source.GetFrameFromLabel("Spell2TellEnd") - 1, true), SequenceType.Serial);
            // The set waits here until the player lets go of the bound button.
            LogicSet.Add(new CheckButtonReleasedAction(source.player, m_playerAction), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "StopTurretPrepSound", FMOD.Studio.STOP_MODE.ALLOWFADEOUT), SequenceType.Serial);

            LogicSet.Add(new ChangePropertyAction(source, "enableMouseAiming", false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "targetSpriteDistance", 0), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source, "PlayVocals", "event:/Vocalizations/Characters/Engineer/Efforts/vox_char_eng_effort", false), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Engineer/Turret/sfx_char_eng_b_turret_throw", source, false), SequenceType.Serial);
            // The turret spawns before SpellY is unlocked and the throw animation plays.
            LogicSet.Add(new RunFunctionAction(this, "SpawnTurret"), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetLock", PlayerAction.SpellY, false), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel("Spell1TellStart"), source.GetFrameFromLabel("Spell1ExitEnd")), SequenceType.Serial);

            // State, animation speed, flip lock and input locks are restored only after the full
            // throw animation.
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source.player.inputMap, "SetAllLocks", false), SequenceType.Serial);
            LogicSet.End();
        }

        public void PlayTurretPrepSound()
        {
            // Any earlier prepare sound is cut immediately first, so two instances never overlap.
            StopTurretPrepSound(FMOD.Studio.STOP_MODE.IMMEDIATE);
            m_turretPrepSound = GameController.soundManager.PlayEvent("event:/SFX/Characters/Engineer/Turret/sfx_char_eng_b_turret_prepare", source, false);
        }

        public void StopTurretPrepSound(FMOD.Studio.STOP_MODE stopMode)
        {
            GameController.soundManager.StopEvent(m_turretPrepSound, stopMode);
        }

        public void SpawnTurret()
        {
            // The cast requires the source to be an engineer. Its stored stick direction becomes
            // the throw direction.
            m_throwDirection = ((PlayerClassObj_Engineer)source).storedLeftStickDirection;

            // A centered stick falls back to facing, giving (1, 0) when unflipped and (-1, 0) when
            // flipped.
            if (m_throwDirection == Vector2.Zero)
            {
                if (source.Flip == SpriteEffects.None)
                    m_throwDirection.X = 1;
                else
                    m_throwDirection.X = -1;
            }

            // The engineer faces the throw. A positive X clears the flip, and anything else,
            // including a straight vertical (0, -1), leaves it flipped.
            source.Flip = SpriteEffects.FlipHorizontally;


            if (m_throwDirection.X > 0)
                source.Flip = SpriteEffects.None;

            ((PlayerClassObj_Engineer)source).SpawnTurret(m_throwDirection);
        }

        /// <summary>
        /// Interruption can land mid-tell, so the prepare sound, aiming, target distance and input
        /// locks are all reset before the base cancel runs.
        /// </summary>
        public override void CancelAttack()
        {
            StopTurretPrepSound(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            source.player.inputMap.SetAllLocks(false);
            source.enableMouseAiming = false;
            source.targetSpriteDistance = 0;
            base.CancelAttack();
        }
    }
}
