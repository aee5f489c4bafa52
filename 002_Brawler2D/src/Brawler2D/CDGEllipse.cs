using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// Implements Ellipse-shaped structures, useful for graphics and collision detection
    /// When an Ellipse is used as a hitbox and it is rotated, it is recommended 
    /// that it have equal x and y radii so it appears to not rotate at all.
    /// </summary>
    public struct CDGEllipse : IEquatable<CDGEllipse>
    {
        #region Constructor

        /// <summary>
        ///  instantiates a new <see cref="CDGEllipse"/> with the specified x, y, radiusX and radiusY values.
        /// </summary>
        /// <param name="x">x coordinate.</param>
        /// <param name="y">y coordinate.</param>
        /// <param name="radiusX">Ellipse width / 2.</param>
        /// <param name="radiusY">Ellipse height / 2.</param>
        public CDGEllipse(float x, float y, float radiusX, float radiusY)
        {
            this.x = x;
            this.y = y;
            this.radiusX = radiusX;
            this.radiusY = radiusY;
        }

        #endregion

        #region Public Fields

        /// <summary>
        /// x coordinate
        /// </summary>
        public float x;
        /// <summary>
        /// y coordinate
        /// </summary>
        public float y;
        /// <summary>
        /// Ellipse width / 2
        /// </summary>
        public float radiusX;
        /// <summary>
        /// Ellipse height / 2
        /// </summary>
        public float radiusY;

        #endregion

        #region Operators

        /// <summary>
        /// Compares whether two <see cref="CDGEllipse"/> instances are equal.
        /// </summary>
        /// <param name="a"><see cref="CDGEllipse"/> instance on the left of the equal sign.</param>
        /// <param name="b"><see cref="CDGEllipse"/> instance on the right of the equal sign.</param>
        /// <returns><c>true</c> if the instances are equal; <c>false</c> otherwise.</returns>
        public static bool operator ==(CDGEllipse a, CDGEllipse b)
        {
            return a.x == b.x && a.y == b.y && a.radiusX == b.radiusX && a.radiusY == b.radiusY;
        }

        /// <summary>
        /// Compares whether two <see cref="CDGEllipse"/> instances are not equal.
        /// </summary>
        /// <param name="a"><see cref="CDGEllipse"/> instance on the left of the not equal sign.</param>
        /// <param name="b"><see cref="CDGEllipse"/> instance on the right of the not equal sign.</param>
        /// <returns><c>true</c> if the instances are not equal; <c>false</c> otherwise.</returns>
        public static bool operator !=(CDGEllipse a, CDGEllipse b)
        {
            return !(a == b);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Right x (x plus x radius).
        /// </summary>
        public float right
        {
            get
            {
                return x + radiusX;
            }
        }

        /// <summary>
        /// Left x (x minus x radius).
        /// </summary>
        public float left
        {
            get
            {
                return x - radiusX;
            }
        }

        /// <summary>
        /// Top Y (y minus y radius)
        /// </summary>
        public float top
        {
            get
            {
                return y - radiusY;
            }
        }

        /// <summary>
        /// Bottom Y (y plus y radius).
        /// </summary>
        public float bottom
        {
            get
            {
                return y + radiusY;
            }
        }

        /// <summary>
        /// Returns an Empty Ellipse ( 0, 0, 0, 0 )
        /// </summary>
        public static CDGEllipse Empty
        {
            get
            {
                return new CDGEllipse();
            }
        }

        /// <summary>
        /// Returns whether is Empty or not
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return ((((this.x == 0f) && (this.y == 0f)) && (this.radiusX == 0f)) && (this.radiusY == 0f));
            }
        }

        /// <summary>
        /// xy coordinates values
        /// </summary>
        public Vector2 position
        {
            get
            {
                return new Vector2(x, y);
            }
            set
            {
                this.x = value.X;
                this.y = value.Y;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets whether the <see cref="CDGEllipse"/> intersects with a <see cref="CDGEllipse"/>.
        /// </summary>
        /// <param name="value">The <see cref="CDGEllipse"/> to check for intersection with.</param>
        /// <returns><c>true</c> if the object intersects with the <see cref="CDGEllipse"/>; <c>false</c> otherwise.</returns>
        public bool Intersects(CDGEllipse value)
        {
            // Early out for lines and wire dots
            if (this.radiusY == 0 || value.radiusY == 0)
            {
                return false;
            }

            float radX0;    // Ratio between the radii
            float radY0;    // Smaller radius

            // Get the smaller radius and the radii ratio of both ellipses
            if (radiusY < radiusX)
            {
                radY0 = this.radiusY;
                radX0 = this.radiusX / this.radiusY;     // Adjustment for ovals
            }
            else
            {
                if (radiusX == 0)
                {
                    return false;
                }
                radX0 = this.radiusY / this.radiusX;     // Adjustment for ovals
                radY0 = this.radiusX;
            }

            float radX1;    // Ratio between the radii
            float radY1;    // Smaller radius

            if (value.radiusY < value.radiusX)
            {
                radY1 = value.radiusY;
                radX1 = value.radiusX / value.radiusY;     // Adjustment for ovals
            }
            else
            {
                if (value.radiusX == 0)
                {
                    return false;
                }

                radX1 = value.radiusY / value.radiusX;     // Adjustment for ovals
                radY1 = value.radiusX;
            }

            float radSum = radY0 + radY1;
            float dx = value.x - this.x;
            float dy = value.y - this.y;

            double dist = Math.Sqrt(((dx / radX0) * (dx / radX1)) + (dy * dy));
            if (dist < radSum)
                return true;
            else
                return false;
        }
        
        /// <summary>
        /// Returns the minimum translation distance needed for collision resolution if this entity collided with another.
        /// Moving this entity by the MTD will make the entities no longer collide.
        /// See also http://www.metanetsoftware.com/technique/tutorialA.html
        /// </summary>
        /// <param name="value">Entity with which this entity is being checked for collsion.</param>
        /// <returns>Minimum translation distance.</returns>
        public Vector2 MTD(CDGEllipse value)
        {
            // Early out for lines and wire dots (which don't have collisions)
            if (this.radiusY == 0 || value.radiusY == 0)
            {
                return Vector2.Zero;
            }

            float radX0;    // Ratio between the radii
            float radY0;    // Smaller radius

            // Get the smaller radius and the radii ratio of both ellipses
            if (radiusY < radiusX)
            {
                radY0 = this.radiusY;
                radX0 = this.radiusX / this.radiusY;     // Adjustment for ovals
            }
            else
            {
                if (radiusX == 0)
                {
                    return Vector2.Zero;
                }
                radX0 = this.radiusY / this.radiusX;     // Adjustment for ovals
                radY0 = this.radiusX;
            }

            float radX1;    // Ratio between the radii
            float radY1;    // Smaller radius

            if (value.radiusY < value.radiusX)
            {
                radY1 = value.radiusY;
                radX1 = value.radiusX / value.radiusY;     // Adjustment for ovals
            }
            else
            {
                if (value.radiusX == 0)
                {
                    return Vector2.Zero;
                }

                radX1 = value.radiusY / value.radiusX;     // Adjustment for ovals
                radY1 = value.radiusX;
            }

            float radSum = radY0 + radY1;
            float dx = value.x - this.x;
            float dy = value.y - this.y;

            double dist = Math.Sqrt(((dx / radX0) * (dx / radX1)) + (dy * dy));
            if (dist < radSum)
            {
                // Compute projection
                float ovrlp = (float)dist - radSum;
                Vector2 proj = CDGMath.VectorBetweenPts(position, value.position);
                proj.X /= (radX0 * radX1);   // Division by one part of the Ellipse equation
                if (proj != Vector2.Zero)
                {
                    proj.Normalize();
                }
                proj.X *= (ovrlp * radX0);
                proj.Y *= ovrlp;
                return proj;
            }
            return Vector2.Zero;
        }

        /// <summary>
        /// Returns the inverted minimum translation distance needed for collision resolution if this entity collided with another.
        /// Moving Collider will make the entities no longer collide.
        /// See also http://www.metanetsoftware.com/technique/tutorialA.html
        /// </summary>
        /// <param name="value">Entity with which this entity is being checked for collsion.</param>
        /// <returns>Inverted minimum translation distance.</returns>
        public Vector2 InvertedMTD(CDGEllipse value)
        {
            // Early out for lines and wire dots
            if (this.radiusY == 0 || value.radiusY == 0)
            {
                return Vector2.Zero;
            }

            float radX0;    // Ratio between the radii
            float radY0;    // Smaller radius

            // Get the smaller radius and the radii ratio of both ellipses
            if (radiusY < radiusX)
            {
                radY0 = this.radiusY;
                radX0 = this.radiusX / this.radiusY;     // Adjustment for ovals
            }
            else
            {
                if (radiusX == 0)
                {
                    return Vector2.Zero;
                }
                radX0 = this.radiusY / this.radiusX;     // Adjustment for ovals
                radY0 = this.radiusX;
            }

            float radX1;    // Ratio between the radii
            float radY1;    // Smaller radius

            if (value.radiusY < value.radiusX)
            {
                radY1 = value.radiusY;
                radX1 = value.radiusX / value.radiusY;     // Adjustment for ovals
            }
            else
            {
                if (value.radiusX == 0)
                {
                    return Vector2.Zero;
                }

                radX1 = value.radiusY / value.radiusX;     // Adjustment for ovals
                radY1 = value.radiusX;
            }

            float radSum = radY1 - radY0;
            float dx = value.x - this.x;
            float dy = value.y - this.y;

            double dist = Math.Sqrt(((dx / radX0) * (dx / radX1)) + (dy * dy));
            if (dist > radSum)
            {
                // Compute projection
                float ovrlp = radSum - (float)dist;
                Vector2 proj = CDGMath.VectorBetweenPts(position, value.position);
                proj.X /= (radX0 * radX1);   // Division by one part of the Ellipse equation
                if (proj != Vector2.Zero)
                {
                    proj.Normalize();
                }
                proj.X *= (ovrlp * radX0);
                proj.Y *= ovrlp;
                return proj;
            }
            return Vector2.Zero;
        }

        /// <summary>
        /// Gets whether the <see cref="CDGEllipse"/> contains a point
        /// </summary>
        /// <param name="pt">Point to check.</param>
        /// <returns><c>true</c> if the point intersects; <c>false</c> otherwise.</returns>
        public bool Contains(Vector2 pt)
        {
            float dx = pt.X - this.x;
            float dy = pt.Y - this.y;
            float ellipsePart = ((dx * dx) / (this.radiusX * this.radiusX)) + ((dy * dy) / (this.radiusY * this.radiusY));
            return (ellipsePart <= 1);
        }

        /// <summary>
        /// Checks if a rectangle is contained into this <see cref="CDGEllipse"/>
        /// </summary>
        /// <param name="rect"><see cref="CDGRect"/></param>
        /// <returns><c>true</c> if the rectangle is totally inside the ellipse. <c>false</c> if any of its vertices is
        /// outside the ellipse</returns>
        public bool Contains(CDGRect rect)
        {
            if (!Contains(new Vector2(rect.Left, rect.Top)))
                return false;
            if (!Contains(new Vector2(rect.Right, rect.Top)))
                return false;
            if (!Contains(new Vector2(rect.Left, rect.Bottom)))
                return false;
            if (!Contains(new Vector2(rect.Right, rect.Bottom)))
                return false;
            return true;
        }

        /// <summary>
        /// Checks if a rectangle is contained into this <see cref="Brawler2D.CDGEllipse"/>
        /// </summary>
        /// <param name="rect"><see cref="Rectangle"/></param>
        /// <returns><c>True</c> if the rectangle is totally inside the ellipse. <c>false</c> if any of its vertices is
        /// outside the ellipse</returns>
        public bool Contains(Rectangle rect)
        {
            if (!Contains(new Vector2(rect.Left, rect.Top)))
                return false;
            if (!Contains(new Vector2(rect.Right, rect.Top)))
                return false;
            if (!Contains(new Vector2(rect.Left, rect.Bottom)))
                return false;
            if (!Contains(new Vector2(rect.Right, rect.Bottom)))
                return false;
            return true;
        }

        /// <summary>
        /// Gets whether the <see cref="CDGEllipse"/> intersects with a <see cref="CDGRect"/>.
        /// </summary>
        /// <param name="rect">The <see cref="CDGRect"/> to check for intersection with.</param>
        /// <returns><c>true</c> if the object intersects with the <see cref="CDGRect"/>; <c>false</c> otherwise.</returns>
        /// <remarks>
        /// First, we check if the middle of the rectangle is inside the ellipse. Then, if the center of the ellipse is
        /// in the rectangle, there is an intersection. Otherwise, we check the rectangle edges that face the
        /// ellipse, because only in these there is any possibility that they intersect with the ellipse
        /// </remarks>
        public bool Intersects(CDGRect rect)
        {
            // First, we check if the middle of the rectangle is inside the ellipse
            if (this.Contains(new Vector2(rect.Center.X, rect.Center.Y)))
                return true;

            // At this point, the center of the rectangle is outside the ellipse. So, if the center of the ellipse is
            // inside the rectangle the result will be true.
            if (rect.Contains(new Vector2(this.x, this.y)))
                return true;

            // There are several lines that are candidates to intersect with the rect and our ellipse. The best way to
            // attack this problem is to identify which quadrant of the rectangle the ellipse is and then check the
            // corresponding lines. 

            // Top-left quadrant: check the left and top lines for intersection with ellipse
            if (this.x < rect.Center.X && this.y < rect.Center.Y)
            {
                if (this.LineIntersection(new Vector2(rect.Left, rect.Top), new Vector2(rect.Left, rect.Bottom)).Length > 0)
                    return true;
                if (this.LineIntersection(new Vector2(rect.Left, rect.Top), new Vector2(rect.Right, rect.Top)).Length > 0)
                    return true;
            }

            // Top-right
            if (this.x >= rect.Center.X && this.y <= rect.Center.Y)
            {
                if (this.LineIntersection(new Vector2(rect.Right, rect.Top), new Vector2(rect.Right, rect.Bottom)).Length > 0)
                    return true;
                if (this.LineIntersection(new Vector2(rect.Left, rect.Top), new Vector2(rect.Right, rect.Top)).Length > 0)
                    return true;
            }

            // Bottom left
            if (this.x <= rect.Center.X && this.y >= rect.Center.Y)
            {
                if (this.LineIntersection(new Vector2(rect.Left, rect.Top), new Vector2(rect.Left, rect.Bottom)).Length > 0)
                    return true;
                if (this.LineIntersection(new Vector2(rect.Left, rect.Bottom), new Vector2(rect.Right, rect.Bottom)).Length > 0)
                    return true;
            }

            // Bottom right
            if (this.x > rect.Center.X && this.y > rect.Center.Y)
            {
                if (this.LineIntersection(new Vector2(rect.Right, rect.Top), new Vector2(rect.Right, rect.Bottom)).Length > 0)
                    return true;
                if (this.LineIntersection(new Vector2(rect.Left, rect.Bottom), new Vector2(rect.Right, rect.Bottom)).Length > 0)
                    return true;
            }

            // At this point, there is no intersection
            // Still, if the rectangle is completely inside the ellipse, then we have a collision
            return this.Contains(rect);
        }

        /// <summary>
        /// Gets whether the <see cref="CDGEllipse"/> intersects with a <see cref="Rectangle"/>.
        /// </summary>
        /// <param name="rect">The <see cref="Rectangle"/> to check for intersection with.</param>
        /// <returns><c>true</c> if the object intersects with the <see cref="Rectangle"/>; <c>false</c> otherwise.</returns>
        /// <remarks>
        /// First, we check if the middle of the rectangle is inside the ellipse. Then, if the center of the ellipse is
        /// in the rectangle, there is an intersection. Otherwise, we check the rectangle edges that face the
        /// ellipse, because only those lines can run through the ellipse.
        /// </remarks>
        public bool Intersects(Rectangle rect)
        {
            // First, we check if the middle of the rectangle is inside the ellipse
            if (this.Contains(new Vector2(rect.Center.X, rect.Center.Y)))
                return true;

            // At this point, the center of the rectangle is outside the ellipse. So, if the center of the ellipse is
            // inside the rectangle the result will be true.
            if (rect.Contains((int)this.x, (int)this.y))
                return true;

            // There are several lines that are candidates to intersect with the rect and our ellipse. The best way to
            // attack this problem is to identify which quadrant of the rectangle the ellipse is and then check the
            // corresponding lines. 

            // Top-left quadrant: check the left and top lines for intersection with ellipse
            if (this.x < rect.Center.X && this.y < rect.Center.Y)
            {
                if (this.LineIntersection(new Vector2(rect.Left, rect.Top), new Vector2(rect.Left, rect.Bottom)).Length > 0)
                    return true;
                if (this.LineIntersection(new Vector2(rect.Left, rect.Top), new Vector2(rect.Right, rect.Top)).Length > 0)
                    return true;
            }

            // Top-right
            if (this.x >= rect.Center.X && this.y <= rect.Center.Y)
            {
                if (this.LineIntersection(new Vector2(rect.Right, rect.Top), new Vector2(rect.Right, rect.Bottom)).Length > 0)
                    return true;
                if (this.LineIntersection(new Vector2(rect.Left, rect.Top), new Vector2(rect.Right, rect.Top)).Length > 0)
                    return true;
            }

            // Bottom left
            if (this.x <= rect.Center.X && this.y >= rect.Center.Y)
            {
                if (this.LineIntersection(new Vector2(rect.Left, rect.Top), new Vector2(rect.Left, rect.Bottom)).Length > 0)
                    return true;
                if (this.LineIntersection(new Vector2(rect.Left, rect.Bottom), new Vector2(rect.Right, rect.Bottom)).Length > 0)
                    return true;
            }

            // Bottom right
            if (this.x > rect.Center.X && this.y > rect.Center.Y)
            {
                if (this.LineIntersection(new Vector2(rect.Right, rect.Top), new Vector2(rect.Right, rect.Bottom)).Length > 0)
                    return true;
                if (this.LineIntersection(new Vector2(rect.Left, rect.Bottom), new Vector2(rect.Right, rect.Bottom)).Length > 0)
                    return true;
            }

            // At this point, there is no intersection
            // Still, if the rectangle is completely inside the ellipse, then we have a collision
            return this.Contains(rect);
        }

        /// <summary>
        /// Gets whether the <see cref="CDGEllipse"/> intersects with a line.
        /// </summary>
        /// <param name="pt1">One of the pts that define the line.</param>
        /// <param name="pt2">The other point the define the line.</param>
        /// <returns>An array with the intersection pts. 
        /// Returns an empty array when there are no intersection pts.</returns>
        /// <remarks>
        /// Here, we model our ellipse as the limit state of this two-variables quadratic equation: 
        ///    (((x - Xc) / Rx)^2) + (((y - Yc) / Ry)^2) = 1
        /// where Xc and Yc are the coordinates of the center point of the ellipse, and Rx and Ry are its x and y radii
        /// Now, we also model our line as the temporal evolution of the point that defines it, from pt1 to pt2
        ///    x = x1 + (x2 - x1) * t;      0 &lt;= t &lt;= 1
        ///    y = y1 + (y2 - y1) * t;      0 &lt;= t &lt;= 1
        /// With pt1 as [x1, y1] and pt2 as [x2, y2]
        /// If we replace x and y for their quadratic expressions into our line expression ellipse equation and then
        /// solve the quadratic for t, we can find the solutions for t. There can be two pts of intersection, at most
        /// (if any), which means that the quadratic has two solutions. Once we get those solutions, we replace back
        /// into the line equation and get the pts of intersection. 
        /// If the discriminant of the equation if zero, the one solution is the vertix of the parabola, and the line
        /// solution means that the line is tangent to the ellipse
        /// If the discriminant is negative, the equation has no roots, which means that there are no pts of intersection
        /// and the line crosses the ellipse's plane outside of the ellipse.
        /// </remarks>
        /// <seealso cref="CDGEllipse.Intersects(CDGEllipse)"/>
        public Vector2[] LineIntersection(Vector2 pt1, Vector2 pt2)
        {
            if (pt1.X == pt2.X && pt1.Y == pt2.Y)
                return new Vector2[0];  // Empty array: invalid result

            // Translate our problem to the origin of the plane, which has the effect of simplyfing the equation. 
            float Xc = this.x;
            float Yc = this.y;
            pt1.X -= Xc;
            pt1.Y -= Yc;
            pt2.X -= Xc;
            pt2.Y -= Yc;

            float Rx = this.radiusX;
            float Ry = this.radiusY;
            float a = (((pt2.X - pt1.X) * (pt2.X - pt1.X) / (Rx * Rx)) + ((pt2.Y - pt1.Y) * (pt2.Y - pt1.Y) / (Ry * Ry)));
            float b = 2 * pt1.X * (pt2.X - pt1.X) / (Rx * Rx) + 2 * pt1.Y * (pt2.Y - pt1.Y) / (Ry * Ry);
            float c = (pt1.X * pt1.X / (Rx * Rx) + pt1.Y * pt1.Y / (Ry * Ry) - 1);

            // Solve quadratic
            List<float> solutionsT = new List<float>();

            // Calculate discriminant
            float discriminant = b * b - 4 * a * c;

            if (discriminant == 0)
            {
                // One solution which is the vertix of the parabola and means that the line is tangent to the ellipse
                solutionsT.Add(-b / (2 * a));
            }
            else if (discriminant > 0)
            {
                // Two solutions
                solutionsT.Add((float)((-b + Math.Sqrt(discriminant)) / (2 * a)));
                solutionsT.Add((float)((-b - Math.Sqrt(discriminant)) / (2 * a)));
            }

            // Now, we should have an array with all solutions. Plug them all in our line equation to find the coordinates
            List<Vector2> results = new List<Vector2>();

            foreach (float t in solutionsT)
            {
                if (t >= 0 && t <= 1)
                {
                    // Solve equation
                    float tempX = pt1.X + (pt2.X - pt1.X) * t + Xc;
                    float tempY = pt1.Y + (pt2.Y - pt1.Y) * t + Yc;
                    results.Add(new Vector2(tempX, tempY));
                }
            }
            return results.ToArray();
        }

        /// <summary>
        /// Calculates the point where another entity is colliding with this entity (i.e., where the smaller entity is
        /// within or is on the edge of the larger entity).
        /// </summary>
        /// <param name="value">Entity with which this entity is being checked for collision.</param>
        /// <returns>Collision point.</returns>
        public Vector2 CollisionPt(CDGEllipse value)
        {
            float colPointX = ((this.x * value.radiusY) + (value.x * this.radiusY)) / (this.radiusY + value.radiusY);
            float colPointY = ((this.y * value.radiusY) + (value.y * this.radiusY)) / (this.radiusY + value.radiusY);
            return new Vector2(colPointX, colPointY);
        }

        #endregion

        #region  Overriden Methods

        /// <summary>
        /// Determines whether the specified System.Object is equal to the <see cref="CDGEllipse"/>.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the <see cref="CDGEllipse"/>.</param>
        /// <returns><b>true</b> if the specified object is equal to the <see cref="CDGEllipse"/>; <b>false</b> otherwise.</returns>
        public override bool Equals(object obj)
        {
            return (obj is CDGEllipse) ? this == (CDGEllipse)obj : false;
        }

        /// <summary>
        /// Determines whether the specified <see cref="CDGEllipse"/> is equal to the current <see cref="CDGEllipse"/>.
        /// </summary>
        /// <param name="ellipsis">The <see cref="CDGEllipse"/> to compare with the current <see cref="CDGEllipse"/>.</param>
        /// <returns><b>true</b> if the specified <see cref="CDGEllipse"/> is equal to the current <see cref="CDGEllipse"/>,
        /// <b>false</b> otherwise.</returns>
        public bool Equals(CDGEllipse ellipsis)
        {
            return ellipsis == this;
        }

        /// <summary>
        /// Gets the hash code for the current <see cref="CDGEllipse"></see>
        /// </summary>
        /// <returns>Hash code of the object</returns>
        public override int GetHashCode()
        {
            return this.x.GetHashCode() ^ this.y.GetHashCode() ^ this.radiusX.GetHashCode() ^ this.radiusY.GetHashCode();
        }

        /// <summary>
        /// Prints the ellipse into a string. Useful for debugging.
        /// </summary>
        /// <returns>String holding the ellipse coordinates and radii</returns>
        public override string ToString()
        {
            return "(X:" + this.x + " Y:" + this.y + " RadiusX:" + this.radiusX + " RadiusY:" + this.radiusY + ")";
        }

        #endregion
    }
}
