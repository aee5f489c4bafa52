/*
 * Represents a walkable area as a list of rectangles and answers overlap, containment and push-out
 * queries against it. AddRect appends a rectangle and recomputes the enclosing bounds, which
 * Bounds and AbsBounds both return and isEmpty reads. The object reports no hitboxes, and its Draw
 * and CollisionResponse do nothing, so its use lies in the query methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using Microsoft.Xna.Framework;
using SpriteSystem2;

namespace Brawler2D
{
    public class NavMeshObj : GameObj
    {
        private CDGRect m_bounds;
        public override CDGRect Bounds { get { return m_bounds; } }
        public override CDGRect AbsBounds { get { return m_bounds; } }
        public override Hitbox[] HitboxesArray { get { return null; } }
        public override int HitboxesCount { get { return 0; } }

        private List<CDGRect> m_rectList;
        public List<CDGRect> rectList { get { return m_rectList; } }

        public bool Intersects(CDGRect value)
        {
            foreach (CDGRect rect in m_rectList)
            {
                if (rect.Intersects(value) == true)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the overlap with the first rectangle in list order that intersects value; if
        /// none does, it returns value itself after conversion to an integer Rectangle.
        /// </summary>
        public CDGRect IntersectRect(CDGRect value)
        {
            Rectangle otherRectangle = value.ToRectangle();
            Rectangle r;
            bool intersects;
            foreach (CDGRect rect in m_rectList)
            {
                intersects = false;
                rect.ToRectangle().Intersects(ref otherRectangle, out intersects);
                if (intersects == true)
                {
                    r = Rectangle.Intersect(rect.ToRectangle(), otherRectangle);
                    return new CDGRect(r);
                }
            }

            return new CDGRect(otherRectangle);
        }

        /// <summary>
        /// Each corner must lie in some rectangle, but the corners may lie in different ones; for
        /// example, rectangles (0,0,100,100) and (100,0,100,100) together accept a box from (50,10)
        /// to (150,90).
        /// </summary>
        public bool Contains(CDGRect value)
        {
            Vector2 topLeft = new Vector2(value.Left, value.Top);
            Vector2 topRight = new Vector2(value.Right, value.Top);
            Vector2 bottomLeft = new Vector2(value.Left, value.Bottom);
            Vector2 bottomRight = new Vector2(value.Right, value.Bottom);

            bool topLeftIsValid = false;
            bool topRightIsValid = false;
            bool bottomLeftIsValid = false;
            bool bottomRightIsValid = false;

            foreach (CDGRect rect in m_rectList)
            {
                if (rect.Contains(topLeft) == true) topLeftIsValid = true;
                if (rect.Contains(topRight) == true) topRightIsValid = true;
                if (rect.Contains(bottomLeft) == true) bottomLeftIsValid = true;
                if (rect.Contains(bottomRight) == true) bottomRightIsValid = true;

            }

            if (topRightIsValid && topLeftIsValid && bottomLeftIsValid && bottomRightIsValid)
                return true;

            return false;
        }

        /// <summary>
        /// Point test: true when any single rectangle contains the point.
        /// </summary>
        public bool Contains(Vector2 value)
        {
            foreach (CDGRect rect in m_rectList)
            {
                if (rect.Contains(value) == true)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Tests against each rectangle grown by 50 on every side, so (0,0,100,100) becomes
        /// (-50,-50,200,200) and the point (120,40) passes here even though Contains(Vector2)
        /// rejects it.
        /// </summary>
        public bool BufferedContains(Vector2 value)
        {
            CDGRect r;
            foreach (CDGRect rect in m_rectList)
            {
                r = rect;
                r.X -= 50;
                r.Y -= 50;
                r.Width += 100;
                r.Height += 100;
                if (r.Contains(value) == true)
                    return true;
            }
            return false;
        }

        public bool isEmpty { get { return Bounds.Width == 0 || Bounds.Height == 0; } }


        public NavMeshObj()
            : base()
        {
            m_rectList = new List<CDGRect>();
        }

        public void AddRect(float x, float y, float width, float height)
        {
            m_rectList.Add(new CDGRect(x, y, width, height));

            UpdateBounds();
        }

        /// <summary>
        /// Called only after an append, so the list always has at least one rectangle here. For
        /// example, rectangles (0,0,100,50) and (80,20,40,100) give bounds (0,0,120,120).
        /// </summary>
        private void UpdateBounds()
        {
            float left = float.MaxValue;
            float right = float.MinValue;
            float top = float.MaxValue;
            float bottom = float.MinValue;

            CDGRect rect;
            foreach (CDGRect obj in m_rectList)
            {
                rect = obj;
                if (rect.Left < left)
                    left = rect.Left;
                if (rect.Right > right)
                    right = rect.Right;
                if (rect.Top < top)
                    top = rect.Top;
                if (rect.Bottom > bottom)
                    bottom = rect.Bottom;
            }

            m_bounds.X = left;
            m_bounds.Y = top;
            m_bounds.Width = right - left;
            m_bounds.Height = bottom - top;
        }

        /// <summary>
        /// For the rectangles that intersect value, keeps the smallest-magnitude X and the
        /// smallest-magnitude Y separately, so the two components can come from different
        /// rectangles; MTDs (5,-30) and (-12,8) give (5,8). When nothing intersects, both
        /// components stay float.MaxValue.
        /// </summary>
        public Vector2 CalculateMTD(CDGRect value)
        {
            Vector2 lowestMTD = new Vector2(float.MaxValue, float.MaxValue);
            Vector2 mtd;
            foreach (CDGRect rect in m_rectList)
            {
                if (rect.Intersects(value))
                {
                    mtd = CDGMath.CalculateMTD(rect, value);
                    if (Math.Abs(mtd.X) < Math.Abs(lowestMTD.X))
                        lowestMTD.X = mtd.X;
                    if (Math.Abs(mtd.Y) < Math.Abs(lowestMTD.Y))
                        lowestMTD.Y = mtd.Y;
                }
            }

            return lowestMTD;
        }

        public override GameObj CreateClone()
        {
            // Rebuilding through AddRect also recomputes the clone's bounds before the base fields
            // are copied.
            NavMeshObj clone = new NavMeshObj();

            foreach (CDGRect rect in m_rectList)
            {
                clone.AddRect(rect.X, rect.Y, rect.Width, rect.Height);
            }

            PopulateClone(clone);
            return clone;
        }

        public override void PopulateClone(object obj)
        {
            base.PopulateClone(obj);
        }

        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox) { }

        public override void Draw(Camera2D camera, float elapsedSeconds) { }

        /// <summary>
        /// Guarded by IsDisposed so that repeated calls are skipped.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_rectList.Clear();
                m_rectList = null;

                base.Dispose();
            }
        }

    }
}
