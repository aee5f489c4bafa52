namespace JalmeVik
{
    /// <summary>
    /// An object whose frames can be played.
    /// </summary>
    public interface IDrawableObj
    {
        bool IsAnimating { get; }
        void PlayAnimation(bool loopAnimation = false, bool reverseLoop = false);
    }
}
