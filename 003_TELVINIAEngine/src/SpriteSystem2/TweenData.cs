namespace SpriteSystem2
{
    /// <summary>
    /// A key frame of a sprite's own tween: the rotation that the sprite has at tween frame Index.
    /// </summary>
    public struct TweenData
    {
        public int Index;
        public float Rotation;
    }
}
