using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public static class BezierHelper
    {
        /// <summary>The point at t (0 to 1) on the Bezier curve whose first and last points are the ends and the others its control points.</summary>
        public static Vector2 GetBezierPt(List<Vector2> points, float t)
        {
            Vector2[] pts = points.ToArray();
            for (int n = pts.Length - 1; n > 0; n--)
            {
                for (int i = 0; i < n; i++)
                {
                    pts[i] = Vector2.Lerp(pts[i], pts[i + 1], t);
                }
            }
            return pts[0];
        }
    }
}
