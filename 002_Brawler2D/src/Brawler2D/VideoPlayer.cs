using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    /// <summary>
    /// Plays a video to a texture. The game's videos did not ship and MonoGame's DesktopGL plays none, so every video
    /// is blank: it still runs its states for its screens. A looping video plays until stopped; one that does not loop
    /// has no length to play out and completes on its first update.
    /// </summary>
    public abstract class VideoPlayer : IDisposable
    {
        private Texture2D m_outputFrame;
        private VideoState m_currentState = VideoState.Stopped;
        private bool m_isDisposed;

        public event EventHandler VideoComplete;

        public bool IsLooped { get; set; }
        public float CurrentVolume { get; set; } = 1f;
        public VideoState CurrentState { get { return m_currentState; } }

        /// <summary>The current frame: one black pixel, which the screens stretch over their video rectangle.</summary>
        public Texture2D OutputFrame { get { return m_outputFrame; } }

        protected VideoPlayer(GraphicsDevice graphicsDevice)
        {
            m_outputFrame = new Texture2D(graphicsDevice, 1, 1);
            m_outputFrame.SetData(new[] { Color.Black });
        }

        public void Play()
        {
            m_currentState = VideoState.Playing;
        }

        public void Stop()
        {
            m_currentState = VideoState.Stopped;
        }

        public void Update()
        {
            if (m_currentState == VideoState.Playing && !IsLooped)
            {
                m_currentState = VideoState.Stopped;
                VideoComplete?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            if (!m_isDisposed)
            {
                m_currentState = VideoState.Stopped;
                m_outputFrame.Dispose();
                m_outputFrame = null;
                m_isDisposed = true;
            }
        }
    }
}
