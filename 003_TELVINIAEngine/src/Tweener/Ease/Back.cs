namespace Tweener.Ease
{
    /// <summary>
    /// Eases that overshoot (out) or pull back (in) by an amount set by s: about 4% (Small), 10% (normal) or 20% (Large) of the change.
    /// </summary>
    public static class Back
    {
        private const float SMALL = 1f;
        private const float NORMAL = 1.70158f;
        private const float LARGE = 2.6f;

        public static float EaseIn(float t, float b, float c, float d) { return In(t, b, c, d, NORMAL); }
        public static float EaseOut(float t, float b, float c, float d) { return Out(t, b, c, d, NORMAL); }
        public static float EaseInOut(float t, float b, float c, float d) { return InOut(t, b, c, d, NORMAL); }
        public static float EaseInSmall(float t, float b, float c, float d) { return In(t, b, c, d, SMALL); }
        public static float EaseOutSmall(float t, float b, float c, float d) { return Out(t, b, c, d, SMALL); }
        public static float EaseInLarge(float t, float b, float c, float d) { return In(t, b, c, d, LARGE); }
        public static float EaseOutLarge(float t, float b, float c, float d) { return Out(t, b, c, d, LARGE); }
        public static float EaseInOutLarge(float t, float b, float c, float d) { return InOut(t, b, c, d, LARGE); }

        private static float In(float t, float b, float c, float d, float s)
        {
            t /= d;
            return c * t * t * ((s + 1) * t - s) + b;
        }

        private static float Out(float t, float b, float c, float d, float s)
        {
            t = t / d - 1;
            return c * (t * t * ((s + 1) * t + s) + 1) + b;
        }

        private static float InOut(float t, float b, float c, float d, float s)
        {
            s *= 1.525f;
            t /= d / 2;
            if (t < 1)
                return c / 2 * (t * t * ((s + 1) * t - s)) + b;
            t -= 2;
            return c / 2 * (t * t * ((s + 1) * t + s) + 2) + b;
        }
    }
}
