using System;
using Microsoft.Xna.Framework;

namespace JalmeVik
{
    /// <summary>
    /// Geometry helpers. Angles are in degrees, except GameObj.Orientation (radians).
    /// A rotated rectangle turns about its top-left corner plus origin; its X and Y stay its top-left corner.
    /// </summary>
    public static class CDGMath
    {
        #region Points, vectors and angles

        public static float DistanceBetweenPts(Vector2 pt1, Vector2 pt2)
        {
            return Vector2.Distance(pt1, pt2);
        }

        public static Vector2 VectorBetweenPts(Vector2 pt1, Vector2 pt2)
        {
            return pt2 - pt1;
        }

        public static float AngleBetweenPts(Vector2 pt1, Vector2 pt2)
        {
            return VectorToAngle(pt2 - pt1);
        }

        public static float VectorToAngle(Vector2 vector)
        {
            return MathHelper.ToDegrees((float)Math.Atan2(vector.Y, vector.X));
        }

        public static Vector2 AngleToVector(float angle)
        {
            float radians = MathHelper.ToRadians(angle);
            return new Vector2((float)Math.Cos(radians), (float)Math.Sin(radians));
        }

        /// <summary>The point on a circle of this radius about center, at this angle.</summary>
        public static Vector2 GetCirclePosition(float angle, float radius, Vector2 center)
        {
            return center + AngleToVector(angle) * radius;
        }

        /// <summary>The point turned by angle about the origin (0, 0).</summary>
        public static Vector2 RotatedPoint(Vector2 point, float angle)
        {
            float radians = MathHelper.ToRadians(angle);
            float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
            return new Vector2(point.X * cos - point.Y * sin, point.X * sin + point.Y * cos);
        }

        /// <summary>The point turned by angle about pivot.</summary>
        public static Vector2 RotatedPoint(Vector2 point, Vector2 pivot, float angle)
        {
            return pivot + RotatedPoint(point - pivot, angle);
        }

        /// <summary>Turns obj.Orientation (radians) towards target by at most obj.TurnSpeed degrees a second.</summary>
        public static void TurnToFace(GameObj obj, Vector2 target, float elapsedSeconds)
        {
            TurnToFace(obj, AngleBetweenPts(obj.AbsPosition, target), elapsedSeconds);
        }

        /// <summary>
        /// Turns obj.Orientation (radians) towards angle (degrees) by at most obj.TurnSpeed degrees a second, and its
        /// Heading with it.
        /// </summary>
        public static void TurnToFace(GameObj obj, float angle, float elapsedSeconds)
        {
            float difference = MathHelper.WrapAngle(MathHelper.ToRadians(angle) - obj.Orientation);
            float maxTurn = MathHelper.ToRadians(obj.TurnSpeed) * elapsedSeconds;
            obj.Orientation = MathHelper.WrapAngle(obj.Orientation + MathHelper.Clamp(difference, -maxTurn, maxTurn));
            obj.Heading = new Vector2((float)Math.Cos(obj.Orientation), (float)Math.Sin(obj.Orientation));
        }

        public static float GetSmallestFloat(float[] values)
        {
            float smallest = values[0];
            foreach (float value in values)
            {
                smallest = Math.Min(smallest, value);
            }
            return smallest;
        }

        public static float GetLargestFloat(float[] values)
        {
            float largest = values[0];
            foreach (float value in values)
            {
                largest = Math.Max(largest, value);
            }
            return largest;
        }

        #endregion

        #region Rotated rectangle corners

        public static Vector2 UpperLeftCorner(CDGRect rect, float rotation = 0, Vector2 origin = default(Vector2))
        {
            return Corner(rect, rotation, origin, 0, 0);
        }

        public static Vector2 UpperRightCorner(CDGRect rect, float rotation = 0, Vector2 origin = default(Vector2))
        {
            return Corner(rect, rotation, origin, rect.Width, 0);
        }

        public static Vector2 LowerLeftCorner(CDGRect rect, float rotation = 0, Vector2 origin = default(Vector2))
        {
            return Corner(rect, rotation, origin, 0, rect.Height);
        }

        public static Vector2 LowerRightCorner(CDGRect rect, float rotation = 0, Vector2 origin = default(Vector2))
        {
            return Corner(rect, rotation, origin, rect.Width, rect.Height);
        }

        public static void CalcCorners(ref Vector2 upperLeft, ref Vector2 upperRight, ref Vector2 lowerLeft, ref Vector2 lowerRight, CDGRect rect, float rotation, Vector2 origin)
        {
            upperLeft = UpperLeftCorner(rect, rotation, origin);
            upperRight = UpperRightCorner(rect, rotation, origin);
            lowerLeft = LowerLeftCorner(rect, rotation, origin);
            lowerRight = LowerRightCorner(rect, rotation, origin);
        }

        private static Vector2 Corner(CDGRect rect, float rotation, Vector2 origin, float offsetX, float offsetY)
        {
            return RotatedPoint(new Vector2(rect.X + offsetX, rect.Y + offsetY), new Vector2(rect.X + origin.X, rect.Y + origin.Y), rotation);
        }

        // Clockwise from the upper left corner.
        private static Vector2[] Corners(CDGRect rect, float rotation, Vector2 origin)
        {
            return new Vector2[] { UpperLeftCorner(rect, rotation, origin), UpperRightCorner(rect, rotation, origin), LowerRightCorner(rect, rotation, origin), LowerLeftCorner(rect, rotation, origin) };
        }

        #endregion

        #region Intersections

        public static bool Intersects(CDGRect rect1, CDGRect rect2)
        {
            return rect1.Intersects(rect2);
        }

        public static bool Intersects(Rectangle rect1, Rectangle rect2)
        {
            return rect1.Intersects(rect2);
        }

        public static bool RotatedRectContains(Vector2 point, CDGRect rect, float rotation, Vector2 origin)
        {
            return rect.Contains(RotatedPoint(point, new Vector2(rect.X + origin.X, rect.Y + origin.Y), -rotation));
        }

        public static bool RotatedRectIntersects(CDGRect rect1, float rotation1, Vector2 origin1, CDGRect rect2, float rotation2, Vector2 origin2)
        {
            return RotatedRectIntersectsMTD(rect1, rotation1, origin1, rect2, rotation2, origin2) != Vector2.Zero;
        }

        /// <summary>
        /// The shortest move of rect1 that takes it out of rect2 (separating axes), or Vector2.Zero if they do not
        /// overlap.
        /// </summary>
        public static Vector2 RotatedRectIntersectsMTD(CDGRect rect1, float rotation1, Vector2 origin1, CDGRect rect2, float rotation2, Vector2 origin2)
        {
            return PolygonMTD(Corners(rect1, rotation1, origin1), Corners(rect2, rotation2, origin2));
        }

        /// <summary>The shortest move of rect1 that takes it out of rect2, or Vector2.Zero if they do not overlap.</summary>
        public static Vector2 CalculateMTD(CDGRect rect1, CDGRect rect2)
        {
            return RotatedRectIntersectsMTD(rect1, 0, Vector2.Zero, rect2, 0, Vector2.Zero);
        }

        public static bool CDGRectTriangleIntersects(CDGRect rect, Vector2 pt1, Vector2 pt2, Vector2 pt3)
        {
            return PolygonMTD(Corners(rect, 0, Vector2.Zero), new Vector2[] { pt1, pt2, pt3 }) != Vector2.Zero;
        }

        /// <summary>
        /// The point where the segment from lineStart to lineEnd first meets the edge of the rotated rectangle, or
        /// (float.MaxValue, float.MaxValue) if it does not meet it.
        /// </summary>
        public static Vector2 LineToCDGRectIntersectPt(Vector2 lineStart, Vector2 lineEnd, CDGRect rect, float rotation, Vector2 origin)
        {
            Vector2[] corners = Corners(rect, rotation, origin);
            Vector2 line = lineEnd - lineStart;
            float nearest = float.MaxValue;
            for (int i = 0; i < corners.Length; i++)
            {
                Vector2 edgeStart = corners[i];
                Vector2 edge = corners[(i + 1) % corners.Length] - edgeStart;
                float denominator = Cross(line, edge);
                if (denominator == 0) { continue; }

                float t = Cross(edgeStart - lineStart, edge) / denominator;
                float u = Cross(edgeStart - lineStart, line) / denominator;
                if (t >= 0 && t <= 1 && u >= 0 && u <= 1)
                {
                    nearest = Math.Min(nearest, t);
                }
            }
            return nearest == float.MaxValue ? new Vector2(float.MaxValue, float.MaxValue) : lineStart + line * nearest;
        }

        private static float Cross(Vector2 a, Vector2 b)
        {
            return a.X * b.Y - a.Y * b.X;
        }

        // Separating axis test of two convex polygons: the shortest move of the first out of the second, or
        // Vector2.Zero if an axis separates them (touching edges included).
        private static Vector2 PolygonMTD(Vector2[] polygon1, Vector2[] polygon2)
        {
            float smallestOverlap = float.MaxValue;
            Vector2 mtdAxis = Vector2.Zero;
            Vector2[][] polygons = { polygon1, polygon2 };
            foreach (Vector2[] polygon in polygons)
            {
                for (int i = 0; i < polygon.Length; i++)
                {
                    Vector2 edge = polygon[(i + 1) % polygon.Length] - polygon[i];
                    if (edge == Vector2.Zero) { continue; }
                    Vector2 axis = Vector2.Normalize(new Vector2(-edge.Y, edge.X));

                    float min1, max1, min2, max2;
                    Project(polygon1, axis, out min1, out max1);
                    Project(polygon2, axis, out min2, out max2);
                    // how far the first polygon must go along the axis (forwards, backwards) to clear the second
                    float forwards = max2 - min1, backwards = max1 - min2;
                    if (forwards <= 0 || backwards <= 0) { return Vector2.Zero; }

                    if (Math.Min(forwards, backwards) < smallestOverlap)
                    {
                        smallestOverlap = Math.Min(forwards, backwards);
                        mtdAxis = forwards < backwards ? axis : -axis;
                    }
                }
            }
            return mtdAxis * smallestOverlap;
        }

        private static void Project(Vector2[] polygon, Vector2 axis, out float min, out float max)
        {
            min = float.MaxValue;
            max = float.MinValue;
            foreach (Vector2 point in polygon)
            {
                float projection = Vector2.Dot(point, axis);
                min = Math.Min(min, projection);
                max = Math.Max(max, projection);
            }
        }

        #endregion
    }
}
