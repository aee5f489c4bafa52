using System;
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    public struct ArenaZoneRect : IEquatable<ArenaZoneRect>
    {

        public float X;
        /// <summary>
        /// The y coordinate of the top-left corner of this <see cref="Rectangle"/>.
        /// </summary>
        public float Y;
        /// <summary>
        /// The width of this <see cref="Rectangle"/>.
        /// </summary>
        public float Width;
        /// <summary>
        /// The height of this <see cref="Rectangle"/>.
        /// </summary>
        public float Height;
        public float innerZonePercent;
        public AxisLock axisLock;
        #region internal properties

        /// <summary>
        /// Returns the x coordinate of the right edge of this <see cref="Rectangle"/>.
        /// </summary>
        public float Right
        {
            get
            {
                return X + Width;
            }
        }

        /// <summary>
        /// Returns the x coordinate of the left edge of this <see cref="Rectangle"/>.
        /// </summary>
        public float Left
        {
            get
            {
                return X;
            }
        }

        /// <summary>
        /// Returns the y coordinate of the top edge of this <see cref="Rectangle"/>.
        /// </summary>
        public float Top
        {
            get
            {
                return Y;
            }
        }

        /// <summary>
        /// Returns the y coordinate of the bottom edge of this <see cref="Rectangle"/>.
        /// </summary>
        public float Bottom
        {
            get
            {
                return Y + Height;
            }
        }

        /// <summary>
        /// Returns an empty <see cref="ArenaZoneRect"/>.
        /// </summary>
        public static ArenaZoneRect Empty { get; }

        /// <summary>
        /// Returns whether or not this <see cref="Rectangle"/> is empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (X == 0 && Y == 0 && Width == 0 && Height == 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets the center of this <see cref="Rectangle"/>.
        /// </summary>
        public Vector2 Center
        {
            get
            {
                return new Vector2(X + (Width / 2f), Y + (Height / 2f));
            }
        }
        #endregion

        #region sturct ctors
        public static bool operator ==(ArenaZoneRect a, ArenaZoneRect b)
        {
            return (a.X == b.X)
                && (a.Y == b.Y)
                && (a.Width == b.Width)
                && (a.Height == b.Height);
        }

        public static bool operator !=(ArenaZoneRect a, ArenaZoneRect b)
        {
            return !(a == b);
        }

        public ArenaZoneRect(float x, float y, float width, float height, float innerZonePercent, AxisLock axisLock)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
            this.innerZonePercent = innerZonePercent;
            this.axisLock = axisLock;
        }
        #endregion

        #region contains
        /// <summary>
        /// Determines whether a point lays within this <see cref="Rectangle"/>.
        /// </summary>
        /// <param name="value">The coordinates to check for inclusion in this <see cref="Rectangle"/>.</param>
        /// <returns>True if the point lies within the bounds of this <see cref="Rectangle"/>; False otherwise.</returns>
        public bool Contains(Vector2 value)
        {
            //first check x and y since that's probably the most likely scenario and if it's true
            //we wouldn't have to check the other side

            if (value.X < X)
            { return false; }
            if (value.X > X + Width)
            { return false; }
            if (value.Y < Y)
            { return false; }
            if (value.Y > Y + Height)
            { return false; }
            return true;
        }

        /// <summary>
        /// Determines whether this <see cref="Rectangle"/> contains another rect.
        /// </summary>
        /// <param name="value">The <see cref="Rectangle"/> to be checked.</param>
        /// <returns>True if the rect is fully contained within this <see cref="Rectangle"/>; false otherwise.</returns>
        public bool Contains(ArenaZoneRect value)
        {
            //first check x and y since that's probably the most likely scenario and if it's true
            //we wouldn't have to check the other side

            if (value.Left < this.Left)
            { return false; }
            if (value.Right > this.Right)
            { return false; }
            if (value.Top < this.Top)
            { return false; }
            if (value.Bottom > this.Bottom)
            { return false; }
            return true;
        }

        public bool Contains(CDGRect value)
        {
            //first check x and y since that's probably the most likely scenario and if it's true
            //we wouldn't have to check the other side

            if (value.Left < this.Left)
            { return false; }
            if (value.Right > this.Right)
            { return false; }
            if (value.Top < this.Top)
            { return false; }
            if (value.Bottom > this.Bottom)
            { return false; }
            return true;
        }
        #endregion

        #region intersects
        /// <summary>
        /// Determines whether a specified <see cref="Rectangle"/> intersects with this <see cref="Rectangle"/>.
        /// </summary>
        /// <param name="value">The rectangle for testing.</param>
        /// <returns>True if the other <see cref="Rectangle"/> intersects with this <see cref="Rectangle"/>; false otherwise.</returns>
        public bool Intersects(ArenaZoneRect value)
        {
            if (X + Width < value.X)
            { return false; }
            if (value.X + value.Width < X)
            { return false; }
            if (Y + Height < value.Y)
            { return false; }
            if (value.Y + value.Height < Y)
            { return false; }
            return true;
        }

        public bool Intersects(CDGRect value)
        {
            if (X + Width < value.X)
            { return false; }
            if (value.X + value.Width < X)
            { return false; }
            if (Y + Height < value.Y)
            { return false; }
            if (value.Y + value.Height < Y)
            { return false; }
            return true;
        }
        #endregion

        /// <summary>
        /// Compares whether current instance is equal to specified object.
        /// </summary>
        /// <param name="obj">The <see cref="Rectangle"/> to compare.</param>
        /// <returns>True if the instances are equal; False otherwise.</returns>
        public override bool Equals(object obj)
        {
            return (obj is ArenaZoneRect) && this == (ArenaZoneRect)obj;
        }

        public bool Equals(ArenaZoneRect rect)
        {
            return (this == rect);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return this.X.GetHashCode() ^ Y.GetHashCode() ^ Width.GetHashCode() ^ Height.GetHashCode();
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return "(X:" + X + " Y:" + Y + " Width:" + Width + " Height:" + Height + ")";
        }

        /// <summary>
        /// Returns a <see cref="Rectangle"/>
        /// </summary>
        public Rectangle ToRectangle()
        {
            return new Rectangle((int)X, (int)Y, (int)Width, (int)Height);
        }

        /// <summary>
        /// Returns a <see cref="CDGRect"/>
        /// </summary>
        public CDGRect ToCDGRect()
        {
            return new CDGRect(X, Y, Width, Height);
        }
    }
}
