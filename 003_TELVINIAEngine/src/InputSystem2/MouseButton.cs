namespace Microsoft.Xna.Framework.Input
{
    /// <summary>A mouse button that a player action can be bound to (saved by name).</summary>
    public enum MouseButton
    {
        left,
        middle,
        right,
    }
}
