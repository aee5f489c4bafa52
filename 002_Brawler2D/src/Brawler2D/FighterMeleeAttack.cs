/*
 * Defines a combo-capable melee attack whose normal and fast logic sets hold the same steps. Each
 * set locks facing, enters the attacking state, calls the source's ConePushTowardClosestEnemy,
 * plays the swing sound and clears the last-hit flag. It then plays the attack frames and restores
 * animation speed, state and facing. Both sets reach PlayAttackSound through RunFunctionAction by
 * its name string, so renaming the method breaks both sets.
 */
using System;
using JalmeVik;
using cs.Blit;
using FMOD;
using FMOD.Studio;

namespace Brawler2D
{
    public class FighterMeleeAttack : BaseAttack
    {
        /// <summary>
        /// Holds the event instance from the latest PlayAttackSound call; each swing overwrites it.
        /// </summary>
        EventInstance m_swingSFX;
        String m_soundName;

        public override bool isComboAttack
        {
            get
            {
                return true;
            }
        }

        public FighterMeleeAttack(PlayerClassObj source, String name, String soundName)
            : base(source, name)
        {
            isMeleeAttack = true;
            m_soundName = soundName;
        }

        public override void InitializeLogic()
        {
            LogicSet.Begin(m_normalAttackLS);
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed));
            LogicSet.Add(new RunFunctionAction(source, "ConePushTowardClosestEnemy"));
            LogicSet.Add(new RunFunctionAction(this, "PlayAttackSound"));
            // Cleared before the frames play, so the flag can only be set by hits from this swing.
            LogicSet.Add(new ChangePropertyAction(source, "hitEnemyWithLastAttack", false));
            // The frames from the start label to the end label are played as two consecutive
            // actions: first the start frame and the one after it, then the third frame through
            // the end-label frame.
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel(animFrameStartLabel), source.GetFrameFromLabel(animFrameStartLabel) + 1));
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel(animFrameStartLabel) + 2, source.GetFrameFromLabel(animFrameEndLabel)));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false));
            LogicSet.End();

            // Same steps as the normal set, except that LockFlip is set before State.
            LogicSet.Begin(m_fastAttackLS);
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed));
            LogicSet.Add(new RunFunctionAction(source, "ConePushTowardClosestEnemy"));
            LogicSet.Add(new RunFunctionAction(this, "PlayAttackSound"));
            LogicSet.Add(new ChangePropertyAction(source, "hitEnemyWithLastAttack", false));
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel(animFrameStartLabel), source.GetFrameFromLabel(animFrameStartLabel) + 1));
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel(animFrameStartLabel) + 2, source.GetFrameFromLabel(animFrameEndLabel)));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false));
            LogicSet.End();
        }

        public void PlayAttackSound()
        {
            m_swingSFX = GameController.soundManager.PlayEvent(m_soundName, source);

            // A roll between 0 and 100; only rolls above 70 add the effort vocal on top of the
            // swing sound.
            int rand = RNG.get(135).RandomInt(0, 100);
            if (rand > 70)
                source.PlayVocals("event:/Vocalizations/Characters/Fighter/Efforts/vox_char_ftr_effort");
        }
    }
}
