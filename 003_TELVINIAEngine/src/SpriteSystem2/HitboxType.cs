namespace SpriteSystem2
{
    public enum HitboxType
    {
        Terrain,
        Weapon,
        Body,
        Bounds,
    }
}
