namespace Brawler2D
{
    public class GlobalSettings
    {
        // Scales animation timings written in 60 Hz frames (6 / 60f) to the rate the game draws at: the same 60 Hz
        public const float DisplayFrameRate = 1f;
    }
}
