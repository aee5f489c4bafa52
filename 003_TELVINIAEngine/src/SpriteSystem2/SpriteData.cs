namespace SpriteSystem2
{
    /// <summary>
    /// One frame of a sprite: its rectangle on the spritesheet, its anchor, its label, its bounding box and hitboxes
    /// (relative to the anchor). Index counts the sprite's frames from 1.
    /// </summary>
    public struct SpriteData
    {
        public int Index;
        public int SSX;
        public int SSY;
        public int SSWidth;
        public int SSHeight;
        public float AnchorX;
        public float AnchorY;
        public string Label;
        public Hitbox BoundingBox;
        public Hitbox[] HitboxArray;
        public int HitboxArray_count;
    }
}
