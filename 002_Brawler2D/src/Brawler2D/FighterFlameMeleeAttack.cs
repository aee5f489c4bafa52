/*
 * Builds the flaming hammer swing as two action sequences, one for the normal attack and one for
 * the fast attack, with the same steps. Each puts the source into the attacking state, makes its
 * hits knock harder and apply Burn, pushes it toward the closest enemy, plays the swing sound and
 * a two-part animation, then restores every changed property. PlayAttackSound is called from
 * inside both sequences. CancelAttack resets the hit modifiers when a sequence stops before its
 * restoring steps run.
 */
using JalmeVik;
using cs.Blit;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class FighterFlameMeleeAttack : BaseAttack
    {
        /// <summary>
        /// Sound event name supplied by the caller and played at the start of each swing.
        /// </summary>
        private string m_soundName;

        public override bool isComboAttack
        {
            get { return true; }
        }

        /// <summary>
        /// The attack name is fixed to "Hammer_Fire" whatever the caller passes, so only the sound
        /// varies between instances.
        /// </summary>
        public FighterFlameMeleeAttack(PlayerClassObj source, string soundName) : base(source, "Hammer_Fire")
        {
            isMeleeAttack = true;
            m_soundName = soundName;
        }

        public override void InitializeLogic()
        {
            // Every property changed before the swing is reset by the steps after it. A property
            // added to this block needs a matching reset there and in CancelAttack.
            LogicSet.Begin(m_normalAttackLS);

            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed));
            // Hits during this swing get knockdown speed ×1.4 and distance ×1.75, and both go back
            // to 1 once the animation finishes.
            LogicSet.Add(new ChangePropertyAction(source, "knockdownSpeedMod", 1.4f));
            LogicSet.Add(new ChangePropertyAction(source, "knockdownDistanceMod", 1.75f));
            LogicSet.Add(new ChangePropertyAction(source, "givenStatusEffect", StatusEffect.Burn));
            LogicSet.Add(new ChangePropertyAction(source, "givenStatusEffectDuration", 5f));

            LogicSet.Add(new RunFunctionAction(source, "ConePushTowardClosestEnemy"));

            //swing animation
            LogicSet.Add(new PlayEventAction(GameController.soundManager, m_soundName, source, false, false));
            LogicSet.Add(new RunFunctionAction(this, "PlayAttackSound"));
            // Cleared before the swing animations play, so a hit recorded by an earlier attack
            // doesn't carry into this one.
            LogicSet.Add(new ChangePropertyAction(source, "hitEnemyWithLastAttack", false));
            // The anticipation plays the start label's frame and the next one, and the swing
            // starts two frames past the label. With the start label on frame 10, frames 10–11
            // wind up and frames 12 through the end label swing.
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel(animFrameStartLabel), source.GetFrameFromLabel(animFrameStartLabel)+1, false, false, false));//anticipation
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel(animFrameStartLabel)+2, source.GetFrameFromLabel(animFrameEndLabel), false, false, false));//swing

            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(source, "knockdownSpeedMod", 1));
            LogicSet.Add(new ChangePropertyAction(source, "knockdownDistanceMod", 1));
            LogicSet.Add(new ChangePropertyAction(source, "givenStatusEffect", StatusEffect.None));
            LogicSet.Add(new ChangePropertyAction(source, "givenStatusEffectDuration", 0));

            LogicSet.End();

            // Same steps as the normal sequence, except that LockFlip is set first and released
            // last.
            LogicSet.Begin(m_fastAttackLS);
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", animSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "knockdownSpeedMod", 1.4f));
            LogicSet.Add(new ChangePropertyAction(source, "knockdownDistanceMod", 1.75f));
            LogicSet.Add(new ChangePropertyAction(source, "givenStatusEffect", StatusEffect.Burn));
            LogicSet.Add(new ChangePropertyAction(source, "givenStatusEffectDuration", 5f));

            LogicSet.Add(new RunFunctionAction(source, "ConePushTowardClosestEnemy"));

            //swing animation
            LogicSet.Add(new PlayEventAction(GameController.soundManager, m_soundName, source, false, false));
            LogicSet.Add(new RunFunctionAction(this, "PlayAttackSound"));
            LogicSet.Add(new ChangePropertyAction(source, "hitEnemyWithLastAttack", false));
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel(animFrameStartLabel), source.GetFrameFromLabel(animFrameStartLabel) + 1, false, false, false));//anticipation
            LogicSet.Add(new PlayAnimationAction(source, source.GetFrameFromLabel(animFrameStartLabel) + 2, source.GetFrameFromLabel(animFrameEndLabel), false, false, false));//swing

            LogicSet.Add(new ChangePropertyAction(source, "AnimationSpeed", m_sourceAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(source, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(source, "knockdownSpeedMod", 1));
            LogicSet.Add(new ChangePropertyAction(source, "knockdownDistanceMod", 1));
            LogicSet.Add(new ChangePropertyAction(source, "givenStatusEffect", StatusEffect.None));
            LogicSet.Add(new ChangePropertyAction(source, "givenStatusEffectDuration", 0));
            LogicSet.Add(new ChangePropertyAction(source, "LockFlip", false));
            LogicSet.End();
        }

        public void PlayAttackSound()//chance to play an attack sound
        {
            // Rolls of 71 and above play the effort vocal, so on a 0 to 100 range it plays on
            // about 30 percent of swings.
            int roll = RNG.get(134).RandomInt(0, 100);
            if (roll > 70)
            {
                source.PlayVocals("event:/Vocalizations/Characters/Fighter/Efforts/vox_char_ftr_effort", false);
            }
        }

        /// <summary>
        /// Resets the knockdown modifiers and the Burn status to neutral values so an interrupted
        /// swing doesn't leave later hits boosted. The base class handles the rest of the cancel.
        /// </summary>
        public override void CancelAttack()
        {
            source.knockdownDistanceMod = 1;
            source.knockdownSpeedMod = 1;
            source.givenStatusEffect = StatusEffect.None;
            source.givenStatusEffectDuration = 0;
            base.CancelAttack();
        }
    }
}
