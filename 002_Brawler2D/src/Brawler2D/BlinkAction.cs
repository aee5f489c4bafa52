/*
 * Wraps one CharacterObj.Blink call as a LogicAction step so blinking can be queued in a logic
 * sequence; the character and blink settings are fixed at construction.
 */
using System;
using JalmeVik;

namespace Brawler2D
{
    public class BlinkAction : LogicAction
    {
        private float m_opacity;
        private float m_blinkDuration;
        private float m_blinkInterval;
        private CharacterObj m_characterObj;

        public BlinkAction(CharacterObj characterObj, float opacity, float blinkDuration, float blinkInterval) : base("Blink Action")
        {
            m_characterObj = characterObj;
            m_opacity = opacity;
            m_blinkDuration = blinkDuration;
            m_blinkInterval = blinkInterval;
        }

        protected override void Execute()
        {
            // ExecuteNext runs as soon as Blink returns, so this step does not itself wait out the
            // blink duration.
            m_characterObj.Blink(m_opacity, m_blinkDuration, m_blinkInterval);
            ExecuteNext();
        }

        public override object Clone()
        {
            return new BlinkAction(m_characterObj, m_opacity, m_blinkDuration, m_blinkInterval);
        }

        public override void Dispose()
        {
            // The guard makes repeated Dispose calls no-ops.
            if (!IsDisposed)
            {
                m_characterObj = null;
                base.Dispose();
            }
        }
    }
}
