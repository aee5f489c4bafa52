using System;

namespace Tweener.Ease
{
    public static class Expo
    {
        public static float EaseIn(float t, float b, float c, float d)
        {
            return t == 0 ? b : c * (float)Math.Pow(2, 10 * (t / d - 1)) + b;
        }

        public static float EaseOut(float t, float b, float c, float d)
        {
            return t == d ? b + c : c * (1 - (float)Math.Pow(2, -10 * t / d)) + b;
        }
    }
}
