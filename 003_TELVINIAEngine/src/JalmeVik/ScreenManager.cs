using System.Collections.Generic;
using Microsoft.Xna.Framework;
using CDGCore;

namespace JalmeVik
{
    /// <summary>
    /// The stack of screens; the last one is the current (top) screen. Each Update the current screen handles input,
    /// then every screen updates that is current or UpdateIfCovered; Draw draws bottom to top every screen that is
    /// current or DrawIfCovered. While the console is open, the keys are typed into it and the current screen takes none.
    /// </summary>
    public class ScreenManager
    {
        protected Camera2D m_camera;
        protected List<Screen> m_screenArray;
        // the screens of this update: screens may add or remove screens while they update
        List<Screen> m_screensToUpdate;

        public Camera2D Camera { get { return m_camera; } }
        public CDConsole console { get; set; }

        public Screen CurrentScreen
        {
            get
            {
                int count = m_screenArray.Count;
                return count > 0 ? m_screenArray[count - 1] : null;
            }
        }

        public ScreenManager(Game game, Camera2D camera)
        {
            m_camera = camera;
            m_screenArray = new List<Screen>();
            m_screensToUpdate = new List<Screen>();
        }

        public virtual IEnumerable<object> LoadContent()
        {
            yield break;
        }

        public virtual void Initialize() { }

        // Puts the screen on top.
        public void AddScreen(Screen screen)
        {
            AddScreenAt(screen, m_screenArray.Count);
        }

        // Puts the screen at the index; the screens from there up move one up.
        public void AddScreenAt(Screen screen, int index)
        {
            m_screenArray.Insert(index, screen);
            screen.OnEnter();
        }

        public void RemoveScreen(Screen screen, bool disposeScreen = false)
        {
            if (m_screenArray.Contains(screen))
            {
                screen.OnExit();
                m_screenArray.Remove(screen);
                if (disposeScreen)
                    screen.Dispose();
            }
        }

        public bool HasScreen(Screen screen)
        {
            return m_screenArray.Contains(screen);
        }

        public Screen[] GetScreens()
        {
            return m_screenArray.ToArray();
        }

        public virtual void Update(float elapsedSeconds)
        {
            if (CurrentScreen == null)
                return;

            if (console == null || !console.isActive)
                CurrentScreen.HandleInput();
            Screen current = CurrentScreen;
            m_screensToUpdate.AddRange(m_screenArray);
            foreach (Screen screen in m_screensToUpdate)
            {
                if ((screen == current || screen.UpdateIfCovered) && m_screenArray.Contains(screen))
                    screen.Update(elapsedSeconds);
            }
            m_screensToUpdate.Clear();
        }

        public virtual void Draw(float elapsedSeconds)
        {
            Screen current = CurrentScreen;
            foreach (Screen screen in m_screenArray)
            {
                if (screen == current || screen.DrawIfCovered)
                    screen.Draw(elapsedSeconds);
            }
        }
    }
}
