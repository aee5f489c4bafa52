using System;
using Tweener;

namespace JalmeVik
{
    /// <summary>
    /// Tweens members of the target ("delay", seconds, and name/value pairs, as Tween takes them) to the values
    /// (tweenTo) or by them, and completes when the tween ends.
    /// </summary>
    public class TweenPropertyAction : LogicAction
    {
        private object m_target;
        private float m_duration;
        private Easing m_easing;
        private bool m_tweenTo;
        private object[] m_properties;
        private float m_timeLeft;

        public TweenPropertyAction(object target, float duration, Easing easing, bool tweenTo, params object[] properties)
            : base("Tween Property Action")
        {
            m_target = target;
            m_duration = duration;
            m_easing = easing;
            m_tweenTo = tweenTo;
            m_properties = properties;
        }

        protected override void Execute()
        {
            m_timeLeft = m_duration;
            for (int i = 0; i < m_properties.Length; i += 2)
            {
                if ((string)m_properties[i] == "delay")
                    m_timeLeft += Convert.ToSingle(m_properties[i + 1]);
            }

            if (m_tweenTo)
                Tween.To(m_target, m_duration, m_easing, m_properties);
            else
                Tween.By(m_target, m_duration, m_easing, m_properties);
        }

        public override void Update(float elapsedSeconds)
        {
            m_timeLeft -= elapsedSeconds;
            if (m_timeLeft <= 0)
                ExecuteNext();
        }

        public override object Clone()
        {
            return new TweenPropertyAction(m_target, m_duration, m_easing, m_tweenTo, m_properties);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_target = null;
                m_easing = null;
                m_properties = null;
                base.Dispose();
            }
        }
    }
}
