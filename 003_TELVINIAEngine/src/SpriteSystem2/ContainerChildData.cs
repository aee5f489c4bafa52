namespace SpriteSystem2
{
    /// <summary>
    /// A sprite of a container, placed at X, Y within it.
    /// </summary>
    public struct ContainerChildData
    {
        public string SpriteName;
        public float X;
        public float Y;
    }
}
