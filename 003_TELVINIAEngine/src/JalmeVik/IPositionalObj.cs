using Microsoft.Xna.Framework;

namespace JalmeVik
{
    /// <summary>
    /// An object with a position in the world, such as the source of a sound.
    /// </summary>
    public interface IPositionalObj
    {
        Vector2 Position { get; }
    }
}
