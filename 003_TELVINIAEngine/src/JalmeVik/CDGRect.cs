using System;
using Microsoft.Xna.Framework;

namespace JalmeVik
{
    /// <summary>
    /// A rectangle in floats. Like XNA's Rectangle, it holds its left and top edges but not its right and bottom ones:
    /// rectangles that only share an edge do not intersect.
    /// </summary>
    public struct CDGRect : IEquatable<CDGRect>
    {
        public float X;
        public float Y;
        public float Width;
        public float Height;

        public CDGRect(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public CDGRect(Rectangle rect)
            : this(rect.X, rect.Y, rect.Width, rect.Height)
        {
        }

        public static CDGRect Empty { get { return new CDGRect(); } }

        public float Left { get { return X; } }
        public float Right { get { return X + Width; } }
        public float Top { get { return Y; } }
        public float Bottom { get { return Y + Height; } }
        public Vector2 Center { get { return new Vector2(X + Width / 2f, Y + Height / 2f); } }
        public bool IsEmpty { get { return Width == 0 && Height == 0 && X == 0 && Y == 0; } }

        public bool Contains(Vector2 point)
        {
            return point.X >= X && point.X < Right && point.Y >= Y && point.Y < Bottom;
        }

        public bool Contains(CDGRect rect)
        {
            return rect.X >= X && rect.Right <= Right && rect.Y >= Y && rect.Bottom <= Bottom;
        }

        /// <summary>Whether the point lies within the rectangle grown by margin on every side.</summary>
        public bool ContainsMargin(Vector2 point, float margin)
        {
            return new CDGRect(X - margin, Y - margin, Width + margin * 2, Height + margin * 2).Contains(point);
        }

        public bool Intersects(CDGRect rect)
        {
            return rect.X < Right && X < rect.Right && rect.Y < Bottom && Y < rect.Bottom;
        }

        public Rectangle ToRectangle()
        {
            return new Rectangle((int)X, (int)Y, (int)Width, (int)Height);
        }

        public bool Equals(CDGRect other)
        {
            return X == other.X && Y == other.Y && Width == other.Width && Height == other.Height;
        }

        public override bool Equals(object obj)
        {
            return obj is CDGRect && Equals((CDGRect)obj);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(X, Y, Width, Height);
        }

        public static bool operator ==(CDGRect a, CDGRect b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(CDGRect a, CDGRect b)
        {
            return !a.Equals(b);
        }
    }
}
