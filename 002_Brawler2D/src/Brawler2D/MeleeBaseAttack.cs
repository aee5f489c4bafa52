/*
 * Defines a melee attack that reports itself as a combo attack and builds two logic sequences for
 * its owning player class. Both sequences lock facing, switch to the Attacking state, apply
 * animSpeed, push toward the closest enemy, play the attack animation, then set AnimationSpeed
 * back to m_sourceAnimationSpeed and return to Idle with facing unlocked. They differ only in
 * where the animation starts: the normal set from the start label's frame, the fast set from
 * AbsAnimFrameComboStartPt.
 */
using JalmeVik;

namespace Brawler2D
{
    public class MeleeBaseAttack : BaseAttack
    {
        public override bool isComboAttack
        {
            get { return true; }
        }

        public MeleeBaseAttack(PlayerClassObj source, string name) : base(source, name)
        {
            isMeleeAttack = true; //to test cone collision
        }

        public override void InitializeLogic()
        {
            //Build normal attack LogicSet
            LogicSet.Begin(m_normalAttackLS);

            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source, "ConePushTowardClosestEnemy"), SequenceType.Serial);
            // Frame numbers are resolved from the labels once, while the set is built, and stored
            // in the action.
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel(animFrameStartLabel), source.GetFrameFromLabel(animFrameEndLabel), false, false, false), SequenceType.Serial); //playPerUpdate being true or false did not really make difference
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false), SequenceType.Serial);

            LogicSet.End();

            //Build fast attack LogicSet
            LogicSet.Begin(m_fastAttackLS);

            // This set locks facing before entering the Attacking state, the reverse of the normal
            // set; every step in both sets is added as Serial.
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source, "ConePushTowardClosestEnemy"), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(source, AbsAnimFrameComboStartPt, source.GetFrameFromLabel(animFrameEndLabel), false, false, false), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false), SequenceType.Serial);

            LogicSet.End();
        }
    }
}
