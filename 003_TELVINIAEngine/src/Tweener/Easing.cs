namespace Tweener
{
    /// <summary>
    /// An easing curve: the value at time t of a change c from b over a duration d.
    /// </summary>
    public delegate float Easing(float t, float b, float c, float d);
}
