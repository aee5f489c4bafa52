using System.Runtime.InteropServices;

namespace Brawler2D
{
    /// <summary>Keeps the screensaver and display sleep away while the game runs, through SDL (which MonoGame has loaded).</summary>
    public static class SleepUtil
    {
        [DllImport("libSDL2-2.0.so.0")]
        private static extern void SDL_DisableScreenSaver();

        public static void DisableScreensaver()
        {
            SDL_DisableScreenSaver();
        }
    }
}
