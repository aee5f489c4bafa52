using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    /// <summary>
    /// An invisible stand-in character with no sprite, status or UI: a place (position, shadow offset, facing) for an
    /// enemy to aim at or play sounds from, such as the snapshot of its target that UpdateDummyTarget takes.
    /// </summary>
    public class DummyCharacterObj : CharacterObj
    {
        public DummyCharacterObj(GameController game)
            : base(game, "")
        {
        }

        public override IEnumerable<object> LoadContent()
        {
            yield break;
        }

        public override bool hasStatusEffect(StatusEffect statusEffect)
        {
            return false;
        }

        public override float statusEffectDuration(StatusEffect statusEffect)
        {
            return 0;
        }

        public override void ApplyStatusEffect(CharacterObj source, StatusEffect statusEffect, float duration, bool playSound = true)
        {
        }

        public override void RemoveStatusEffect(StatusEffect statusEffect, bool playSound = true)
        {
        }

        public override void RemoveAllStatusEffects(bool playSounds = true)
        {
        }

        public override void UpdateHasteShadows(float elapsedSeconds)
        {
        }

        public override void ResetHasteShadows()
        {
        }

        public override void DrawFadeUpTextSlow(string locString, Color textColour)
        {
        }

        public override void DrawFadeUpTextFast(string locString, Color textColour)
        {
        }

        public override void DrawUIs(Camera2D camera, float elapsedSeconds)
        {
        }
    }
}
