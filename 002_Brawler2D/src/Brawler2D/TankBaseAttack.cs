/*
 * Defines a combo-capable tank melee swing whose swing sound is supplied per instance. Both
 * sequences push the tank toward the closest enemy in a cone, play the swing sound with a chance
 * of a grunt, and run the attack animation. The fast one starts from the combo start frame instead
 * of the start label. Both restore animation speed, the idle state and flipping at the end.
 */
using JalmeVik;
using FMOD.Studio;
using cs.Blit;
namespace Brawler2D
{
    public class TankBaseAttack : BaseAttack
	{
        public override bool isComboAttack { get { return true; } }
        private string m_soundName;
        private EventInstance m_swingSFX;

        public TankBaseAttack(PlayerClassObj source, string name, string soundName) : base(source, name)
        {
            m_soundName = soundName;
            // Marks the attack as melee for anything that reads isMeleeAttack.
            isMeleeAttack = true;
        }

        public override void InitializeLogic()
		{
            LogicSet.Begin(m_normalAttackLS);
                LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(source, "ConePushTowardClosestEnemy"), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "PlayAttackSound"), SequenceType.Serial);
                // Frame numbers are looked up from the labels once, while the sequence is built,
                // not each time it plays.
                LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel(animFrameStartLabel), source.GetFrameFromLabel(animFrameEndLabel), false, false, false), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false), SequenceType.Serial);
            LogicSet.End();

            LogicSet.Begin(m_fastAttackLS);
                LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(source, "ConePushTowardClosestEnemy"), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "PlayAttackSound"), SequenceType.Serial);
                // Starts at AbsAnimFrameComboStartPt rather than the start label, skipping the
                // frames before that point when chained.
                LogicSet.Add(new PlayAnimationAction(source, AbsAnimFrameComboStartPt, source.GetFrameFromLabel(animFrameEndLabel), false, false, false), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle), SequenceType.Serial);
                LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false), SequenceType.Serial);
            LogicSet.End();
        }

        public void PlayAttackSound()
        {
            m_swingSFX = GameController.soundManager.PlayEvent(m_soundName, source, false, false); 
            // Rolls between 0 and 100 from RNG.get(147). Only values above 70 voice an effort, so
            // roughly three swings in ten get one.
            int m_vocalizeChance = RNG.get(147).RandomInt(0, 100);
            if (m_vocalizeChance > 70)
            {
                // When NextComboAttackNum is 3 or more, the bigger effort plays instead of the
                // normal one.
                if (source.NextComboAttackNum >= 3)
                    source.PlayVocals("event:/Vocalizations/Characters/Tank/Efforts/vox_char_tank_effort_big", false);
                else
                    source.PlayVocals("event:/Vocalizations/Characters/Tank/Efforts/vox_char_tank_effort", false);
            }
        }
    }
}
