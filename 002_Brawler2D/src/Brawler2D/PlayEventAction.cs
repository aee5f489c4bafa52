using System;
using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// Plays an FMOD event through the sound manager (from the source's position, following it if asked), then completes.
    /// </summary>
    public class PlayEventAction : LogicAction
    {
        private FMODManager m_soundManager;
        private string m_eventName;
        private IPositionalObj m_source;
        private bool m_followSource;
        private bool m_isMusic;

        public PlayEventAction(FMODManager soundManager, string eventName, IPositionalObj source, bool followSource = false, bool isMusic = false)
            : base("Play Event Action")
        {
            m_soundManager = soundManager;
            m_eventName = eventName;
            m_source = source;
            m_followSource = followSource;
            m_isMusic = isMusic;
        }

        protected override void Execute()
        {
            m_soundManager.PlayEvent(m_eventName, m_source, m_followSource, m_isMusic);
            ExecuteNext();
        }

        public override Object Clone()
        {
            return new PlayEventAction(m_soundManager, m_eventName, m_source, m_followSource, m_isMusic);
        }

        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_soundManager = null;
                m_source = null;

                base.Dispose();
            }
        }
    }
}
