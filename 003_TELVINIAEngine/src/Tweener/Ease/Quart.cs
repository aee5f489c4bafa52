namespace Tweener.Ease
{
    public static class Quart
    {
        public static float EaseIn(float t, float b, float c, float d)
        {
            t /= d;
            return c * t * t * t * t + b;
        }

        public static float EaseOut(float t, float b, float c, float d)
        {
            t = t / d - 1;
            return -c * (t * t * t * t - 1) + b;
        }
    }
}
