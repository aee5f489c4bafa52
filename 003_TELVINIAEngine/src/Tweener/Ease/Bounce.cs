namespace Tweener.Ease
{
    public static class Bounce
    {
        public static float EaseOut(float t, float b, float c, float d)
        {
            t /= d;
            if (t < 1 / 2.75f)
                return c * (7.5625f * t * t) + b;
            if (t < 2 / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return c * (7.5625f * t * t + 0.75f) + b;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return c * (7.5625f * t * t + 0.9375f) + b;
            }
            t -= 2.625f / 2.75f;
            return c * (7.5625f * t * t + 0.984375f) + b;
        }

        public static float EaseIn(float t, float b, float c, float d)
        {
            return c - EaseOut(d - t, 0, c, d) + b;
        }
    }
}
