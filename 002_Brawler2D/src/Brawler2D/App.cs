namespace Brawler2D
{
    public static class App
    {
        // Game units per unit of the scaled constants (Boss_Minotaur writes its artillery width as 3 * 50).
        public const float SCALE_FACTOR = 50f;
    }
}
