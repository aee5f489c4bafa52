// Stand-in for the System.Windows.Forms window members that BrawlerScreenManager applies to the game window.
// MonoGame DesktopGL's Window.Handle is an SDL window, so the border and position are set through SDL2,
// which MonoGame has already loaded.
using System;
using System.Runtime.InteropServices;

namespace System.Windows.Forms
{
    public enum FormBorderStyle
    {
        None,
        FixedSingle,
    }

    public class Control
    {
        protected IntPtr m_sdlWindow;

        protected Control(IntPtr sdlWindow)
        {
            m_sdlWindow = sdlWindow;
        }

        public static Control FromHandle(IntPtr handle)
        {
            return new Form(handle);
        }

        public Form FindForm()
        {
            return (Form)this;
        }
    }

    public class Form : Control
    {
        private const string SDL = "libSDL2-2.0.so.0";

        [DllImport(SDL, CallingConvention = CallingConvention.Cdecl)]
        private static extern void SDL_SetWindowBordered(IntPtr window, int bordered);

        [DllImport(SDL, CallingConvention = CallingConvention.Cdecl)]
        private static extern void SDL_SetWindowPosition(IntPtr window, int x, int y);

        private FormBorderStyle m_formBorderStyle = FormBorderStyle.FixedSingle;
        private System.Drawing.Point m_location;

        public Form(IntPtr sdlWindow) : base(sdlWindow)
        {
        }

        public FormBorderStyle FormBorderStyle
        {
            get { return m_formBorderStyle; }
            set
            {
                m_formBorderStyle = value;
                SDL_SetWindowBordered(m_sdlWindow, value == FormBorderStyle.None ? 0 : 1);
            }
        }

        public System.Drawing.Point Location
        {
            get { return m_location; }
            set
            {
                m_location = value;
                SDL_SetWindowPosition(m_sdlWindow, value.X, value.Y);
            }
        }
    }
}
