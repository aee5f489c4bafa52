using cs.Blit;
using Microsoft.Xna.Framework;

namespace JalmeVik
{
    /// <summary>
    /// Waits its time in seconds (a random time in [min, max] when given two, or a Vector2 of them), then completes.
    /// </summary>
    public class DelayAction : LogicAction
    {
        private const int RNG_ID = 900;

        private float m_minDelay;
        private float m_maxDelay;
        private float m_delayCounter;
        private bool m_delayModified;
        private float m_storedDelay;

        public DelayAction(float delayInSecs)
            : this(delayInSecs, delayInSecs)
        {
        }

        public DelayAction(Vector2 delayRangeInSecs)
            : this(delayRangeInSecs.X, delayRangeInSecs.Y)
        {
        }

        public DelayAction(float minDelayInSecs, float maxDelayInSecs)
            : base("Delay Action")
        {
            m_minDelay = minDelayInSecs;
            m_maxDelay = maxDelayInSecs;
        }

        /// <summary>The seconds left while it runs; setting it changes them, and the delay of every later run.</summary>
        public float delayCounter
        {
            get { return m_delayCounter; }
            set
            {
                m_delayCounter = value;
                m_storedDelay = value;
                m_delayModified = true;
            }
        }

        protected override void Execute()
        {
            if (m_delayModified)
                m_delayCounter = m_storedDelay;
            else if (m_maxDelay > m_minDelay)
                m_delayCounter = RNG.get(RNG_ID).RandomFloat(m_minDelay, m_maxDelay);
            else
                m_delayCounter = m_minDelay;
        }

        public override void Update(float elapsedSeconds)
        {
            m_delayCounter -= elapsedSeconds;
            if (m_delayCounter <= 0)
                ExecuteNext();
        }

        public override object Clone()
        {
            if (m_delayModified)
                return new DelayAction(m_storedDelay);
            return new DelayAction(m_minDelay, m_maxDelay);
        }
    }
}
