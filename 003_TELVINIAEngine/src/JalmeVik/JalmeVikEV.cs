namespace JalmeVik
{
    /// <summary>
    /// Engine values that the game sets at start: the virtual screen size and the longest frame time (in seconds)
    /// that time-based logic accepts.
    /// </summary>
    public static class JalmeVikEV
    {
        public static int ScreenWidth;
        public static int ScreenHeight;
        public static float MinimumFPS;
    }
}
