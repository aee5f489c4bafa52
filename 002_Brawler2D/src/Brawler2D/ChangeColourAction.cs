/*
 * Wraps one CharacterObj.ChangeColour call as a LogicAction step, holding the target character,
 * colour, duration and interval fixed at construction.
 */
using System;
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    public class ChangeColourAction : LogicAction
    {
        private Color m_colour;
        private float m_colourDuration;
        private float m_colourInterval;
        private CharacterObj m_characterObj;

        /// <summary>
        /// The blink-named parameters fill the colour duration and interval fields; the interval
        /// defaults to -1 when omitted and is passed on unchanged.
        /// </summary>
        public ChangeColourAction(CharacterObj characterObj, Color colour, float blinkDuration, float blinkInterval = -1) : base("Change Colour Action")
        {
            m_characterObj = characterObj;
            m_colour = colour;
            m_colourDuration = blinkDuration;
            m_colourInterval = blinkInterval;
        }

        protected override void Execute()
        {
            m_characterObj.ChangeColour(m_colour, m_colourDuration, m_colourInterval);
            ExecuteNext();
        }

        public override object Clone()
        {
            // The clone shares the same character reference rather than a copy of the character.
            return new ChangeColourAction(m_characterObj, m_colour, m_colourDuration, m_colourInterval);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_characterObj = null;
                base.Dispose();
            }
        }
    }
}
