namespace Tweener.Ease
{
    public static class Linear
    {
        public static float EaseIn(float t, float b, float c, float d)
        {
            return Tween.EaseNone(t, b, c, d);
        }

        public static float EaseOut(float t, float b, float c, float d)
        {
            return Tween.EaseNone(t, b, c, d);
        }
    }
}
