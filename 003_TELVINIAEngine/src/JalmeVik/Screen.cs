using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace JalmeVik
{
    /// <summary>
    /// One screen of the ScreenManager's stack. The top screen handles input, updates and draws; a covered screen
    /// updates only when UpdateIfCovered and draws only when DrawIfCovered.
    /// </summary>
    public class Screen : IDisposableObj
    {
        bool m_isDisposed;
        bool m_isContentLoaded;
        bool m_isInitialized;
        bool m_isPaused;
        ScreenManager m_screenManager;
        protected Camera2D m_camera;

        public bool IsDisposed { get { return m_isDisposed; } }
        public bool IsContentLoaded { get { return m_isContentLoaded; } }
        public bool IsInitialized { get { return m_isInitialized; } }
        public bool IsPaused { get { return m_isPaused; } }
        public bool UpdateIfCovered { get; set; }
        public bool DrawIfCovered { get; set; }

        public Camera2D Camera { get { return m_camera; } }

        // The resolution the screens are laid out in, before the VirtualScreen scales it to the window.
        public Vector2 BaseResolution { get { return new Vector2(JalmeVikEV.ScreenWidth, JalmeVikEV.ScreenHeight); } }

        public ScreenManager ScreenManager
        {
            get { return m_screenManager; }
            set
            {
                m_screenManager = value;
                m_camera = value.Camera;
            }
        }

        public virtual IEnumerable<object> LoadContent()
        {
            m_isContentLoaded = true;
            yield break;
        }

        public virtual void Initialize()
        {
            m_isInitialized = true;
        }

        // Called by the ScreenManager once the screen is on the stack.
        public virtual void OnEnter()
        {
            if (BlitNet.Online)
                NetHandlerInit();
        }

        // Called by the ScreenManager when the screen leaves the stack.
        public virtual void OnExit() { }

        // Called by the ScreenManager on the top screen only, before the updates.
        public virtual void HandleInput() { }

        public virtual void Update(float elapsedSeconds)
        {
            if (BlitNet.Online)
                NetUpdaterStep(elapsedSeconds);
        }

        public virtual void Draw(float elapsedSeconds) { }

        // Network hooks of the screens that sync online: set up when entered, stepped each update.
        protected virtual void NetHandlerInit() { }
        protected virtual void NetUpdaterStep(float elapsedSeconds) { }

        public virtual void PauseScreen()
        {
            m_isPaused = true;
        }

        public virtual void UnpauseScreen()
        {
            m_isPaused = false;
        }

        public virtual void Dispose()
        {
            if (!IsDisposed)
            {
                m_screenManager = null;
                m_camera = null;
                m_isDisposed = true;
            }
        }
    }
}
