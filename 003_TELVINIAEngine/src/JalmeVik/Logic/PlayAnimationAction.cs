namespace JalmeVik
{
    /// <summary>
    /// Plays an animation of the target, between two labels or two frames, and completes when it ends; a looping
    /// animation, or one asked not to be waited for (dontWait), completes the action at once.
    /// </summary>
    public class PlayAnimationAction : LogicAction
    {
        private DisplayObj m_target;
        private string m_startLabel;
        private string m_endLabel;
        private int m_startFrame;
        private int m_endFrame;
        private bool m_loopAnimation;
        private bool m_reverseLoop;
        private bool m_dontWait;

        public PlayAnimationAction(DisplayObj target, string startLabel, string endLabel, bool loopAnimation = false, bool reverseLoop = false, bool dontWait = false)
            : base("Play Animation Action")
        {
            m_target = target;
            m_startLabel = startLabel;
            m_endLabel = endLabel;
            m_loopAnimation = loopAnimation;
            m_reverseLoop = reverseLoop;
            m_dontWait = dontWait;
        }

        public PlayAnimationAction(DisplayObj target, int startFrame, int endFrame, bool loopAnimation = false, bool reverseLoop = false, bool dontWait = false)
            : this(target, null, null, loopAnimation, reverseLoop, dontWait)
        {
            m_startFrame = startFrame;
            m_endFrame = endFrame;
        }

        protected override void Execute()
        {
            if (m_startLabel != null)
                m_target.PlayAnimation(m_startLabel, m_endLabel, m_loopAnimation, m_reverseLoop);
            else
                m_target.PlayAnimation(m_startFrame, m_endFrame, m_loopAnimation, m_reverseLoop);

            if (m_loopAnimation || m_dontWait)
                ExecuteNext();
        }

        public override void Update(float elapsedSeconds)
        {
            if (!m_target.IsAnimating)
                ExecuteNext();
        }

        public override object Clone()
        {
            if (m_startLabel != null)
                return new PlayAnimationAction(m_target, m_startLabel, m_endLabel, m_loopAnimation, m_reverseLoop, m_dontWait);
            return new PlayAnimationAction(m_target, m_startFrame, m_endFrame, m_loopAnimation, m_reverseLoop, m_dontWait);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_target = null;
                base.Dispose();
            }
        }
    }
}
