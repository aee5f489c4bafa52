using Microsoft.Xna.Framework;

namespace SpriteSystem2
{
    /// <summary>
    /// A collision rectangle of a sprite frame or an object, with its rotation in degrees and its type.
    /// A value type: a copy taken from a frame's data can be flipped or moved without changing the frame.
    /// </summary>
    public struct Hitbox
    {
        public HitboxType Type;
        public float X;
        public float Y;
        public float Width;
        public float Height;
        public float Rotation;

        public float Left { get { return X; } }
        public float Right { get { return X + Width; } }
        public float Top { get { return Y; } }
        public float Bottom { get { return Y + Height; } }

        public Vector2 Centre
        {
            get { return new Vector2(X + Width / 2f, Y + Height / 2f); }
        }

        public Rectangle ToRect()
        {
            return new Rectangle((int)X, (int)Y, (int)Width, (int)Height);
        }
    }
}
