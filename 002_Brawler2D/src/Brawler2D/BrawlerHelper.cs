/*
 * Holds static helpers for characters and terrain in the arena, mostly the maths behind aiming,
 * hit tests and steering around obstacles. A source-to-end-point segment becomes a thin rectangle:
 * the detection rect gives its length and thickness, and the detection angle gives its rotation.
 * GetClosestCollisionObj uses that rectangle to pick the nearest rigid terrain object in the
 * current arena zone. CreatePath takes that object and a seek position and returns its four
 * corners, pushed outward and ordered in the shorter walking direction. The lookups share the
 * physics manager's object list and the screen manager's arena screen, both reached through the
 * source character's Game.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using JalmeVik;
using SpriteSystem2;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public static class BrawlerHelper
    {
        /// <summary>
        /// Distance used by CreatePath to push surviving obstacle corners outward: twice this value
        /// (40) on X and this value (20) on Y.
        /// </summary>
        private const int COLL_OFFSET = 20;

        /// <summary>
        /// Converts a Microsoft.Xna.Framework.Color to an RGB formatted string.
        /// </summary>
        /// <returns>An RGB string in the format: 'R,G,B' (without quotes)</returns>
        public static string CDGToString(this Microsoft.Xna.Framework.Color color)
        {
            // Writes the decimal byte values without alpha, so pure red gives "255,0,0".
            return color.R + "," + color.G + "," + color.B;
        }

        /// <summary>
        /// Smoothly orient CharacterObj to face given position.
        /// </summary>
        public static void TurnToFace(CharacterObj obj, Vector2 facePosition, float elapsedSeconds)
        {
            // The direction is measured from the character's shadow position, not its Position.
            float dx = facePosition.X - obj.shadowPosition.X;
            float dy = facePosition.Y - obj.shadowPosition.Y;

            // Calculate the new orientation
            float angle = (float)Math.Atan2(dy, dx);

            // Calculate the shortest path to the new direction.
            float deltaAngle = MathHelper.WrapAngle(angle - obj.Orientation);

            // Clamp the change in angle by the amount of turning
            // the entity can do in one update.
            float maxAngleChange = MathHelper.ToRadians(obj.TurnSpeed) * elapsedSeconds;
            // TurnSpeed is treated as degrees per second, so the turn is limited per frame. With
            // TurnSpeed 180 and 0.016 s elapsed, the limit is about 0.0503 rad, and a wanted
            // change of 1 rad is clamped to that.
            deltaAngle = MathHelper.Clamp(deltaAngle, -maxAngleChange, maxAngleChange);

            // Add the change in angle to the current orientation to
            // get the new orientation, and make sure it is within the
            // -Pi..Pi range.
            obj.Orientation = MathHelper.WrapAngle(obj.Orientation + deltaAngle);

            // Calculate the new heading
            obj.HeadingX = (float)Math.Cos(obj.Orientation);
            // The heading is the unit vector of the new orientation, so it stays in step with
            // Orientation after every call.
            obj.HeadingY = (float)Math.Sin(obj.Orientation);
        }

        /// <summary>
        /// Returns the minimum translation distance if the ray intersected with a hitbox on the target character,
        /// otherwise returns Vector2.Zero.
        /// </summary>
        public static Vector2 RaytraceCollision(CDGRect sourceRect, float angle, Vector2 sourceRotOrigin, CharacterObj target, HitboxType hitboxType)
        {
            // Targets that are invisible, killed, dodging or knocked down can't be hit and fall
            // through to Vector2.Zero.
            if (target.Visible && !target.IsKilled &&
                target.State != CharacterState.Dodging &&
                target.State != CharacterState.KnockedDown)
            {
                // Loop for all of the targets hitboxes
                Hitbox[] hitboxes = target.HitboxesArray;
                // The loop is bounded by HitboxesCount rather than the array length, so only that
                // many entries are read.
                for (int i = 0; i < target.HitboxesCount; i++)
                {
                    Hitbox hitbox = hitboxes[i];
                    // Only hitboxes of the requested type are tested; all others are ignored.
                    if (hitbox.Type == hitboxType)
                    {
                        // Convert the hitbox into a rect 
                        CDGRect hitboxRect = new CDGRect(hitbox.X, hitbox.Y, hitbox.Width, hitbox.Height);


                        // If the line intersects the target charcater, return the translation distance
                        Vector2 dist = CDGMath.RotatedRectIntersectsMTD(sourceRect, angle, sourceRotOrigin, hitboxRect, target.Rotation, Vector2.Zero);
                        // The first matching hitbox with a non-zero translation wins, in array
                        // order, not the one with the largest overlap. A zero result counts as a
                        // miss.
                        if (dist != Vector2.Zero)
                        {
                            return dist;
                        }
                    }
                }
            }
            return Vector2.Zero;
        }

        # region Blit functions
        /// <summary>
        /// Formats with the current culture, unlike the invariant-culture helper below.
        /// </summary>
        public static string BlitSingleFormatHelper(float value, string format)
        {
            return value.ToString(format);
        }

        /// <summary>
        /// Formats a float with at most maxDecimals digits, trimming trailing zeros, and drops a
        /// zero integer part unless mandatoryIntPart is set. For example, 0.25 with maxDecimals 3
        /// and mandatoryIntPart false gives "" then "0.250", then "250" trimmed to "25", so the
        /// result is ".25". For 3.0 with maxDecimals 2, "00" is trimmed away entirely and "3" is
        /// returned.
        /// </summary>
        private static string unsharpFormatSingleString(float val, bool mandatoryIntPart, int maxDecimals)
        {
            // The cast truncates toward zero, so the integer part is computed apart from the
            // rounding done by the "F" format.
            int intPart = (int)val;
            string s1 = "";

            if (mandatoryIntPart || intPart != 0)
            {
                s1 = intPart.ToString();
            }
            if (maxDecimals > 0)
            {
                string s = "F" + maxDecimals;
                // InvariantCulture guarantees '.' as the separator. An "F" format with at least
                // one decimal always contains it, so index 1 exists.
                string s2 = val.ToString(s, CultureInfo.InvariantCulture).Split('.')[1];
                // remove trailing zeroes
                int dropped = 0;
                // Scans from the last digit leftward and stops at the first non-zero digit.
                for (int i = maxDecimals - 1; i >= 0; i--)
                {
                    if (s2[i] != '0') break;
                    dropped++;
                }
                s2 = s2.Substring(0, maxDecimals - dropped);
                // When every decimal digit was zero, no point is appended at all.
                if (s2.Length > 0)
                {
                    s1 += "." + s2;
                }
            }
            return s1;
        }
        #endregion

        /// <summary>
        /// Builds an unrotated rectangle starting at the shadow position, as long as the distance
        /// to endPt, with the thickness centred on the shadow Y. Source (100,200), end (130,240)
        /// and thickness 4 give dist 50 and rect (100,198,50,4). Callers pair it with
        /// GetDetectionAngle and a zero rotation origin.
        /// </summary>
        public static CDGRect GetDetectionRect(CharacterObj source, Vector2 endPt, float thickness)
        {
            // Find the distance between the two points
            float dist = CDGMath.DistanceBetweenPts(source.shadowPosition, endPt);

            // Create rectagle to represent the line
            CDGRect newRect = new CDGRect(source.shadowPosition.X,
                source.shadowPosition.Y - thickness / 2f, dist, thickness);

            return newRect;
        }

        public static float GetDetectionAngle(CharacterObj source, Vector2 endPt)
        {
            // The angle of the vector from the shadow position to endPt, used as the rotation of
            // the detection rect.
            return CDGMath.VectorToAngle(endPt - source.shadowPosition);
        }

        /// <summary>
        /// Returns the rigid, active, collidable object whose terrain bounds are crossed by a
        /// 4-unit-thick line from the source toward endPt, whose corners reach into the current
        /// zone, and whose centre is nearest the source. Returns null if none qualifies.
        /// </summary>
        public static GameObj GetClosestCollisionObj(CharacterObj source, Vector2 endPt)
        {
            // Find out which zone the source is in
            ArenaScreen screen = (ArenaScreen)source.Game.ScreenManager.arenaScreen;
            // Without an arena screen or a current zone there is nothing to search, so null is
            // returned.
            ArenaZone zone = null;
            if (screen != null)
            {
                zone = screen.currentZone;
            }

            if (zone == null)
            {
                return null;
            }

            // Get the zone rect
            CDGRect zoneRect = zone.zoneRect.ToCDGRect();

            // Find the dominant angle from the source to the end point
            float dominantAngle = GetDetectionAngle(source, endPt);

            // Create a rect to represent the area that hitboxes are being checked against
            // from the source of the ability onward
            CDGRect detectionRect = GetDetectionRect(source, endPt, 4);

            // Search the current zone for any rigid objects that intersect the search rect
            GameObj closestObj = null;

            // Closeness is measured from the shadow position to the centre of each object's
            // terrain bounds, not to where the line meets it.
            float closestDist = float.MaxValue;
            foreach (GameObj obj in source.Game.PhysicsManager.objList)
            {
                // Only rigid, active and collidable objects are considered.
                if (obj.rigidBody && obj.Active && obj.Collidable)
                {                    
                    // Create an AABB for the object's physics hitboxes
                    float minX = float.MaxValue;
                    // The min/max values accumulate the axis-aligned bounds of all the object's
                    // Terrain hitboxes; other hitbox types don't widen the box.
                    float maxX = float.MinValue;
                    float minY = float.MaxValue;
                    float maxY = float.MinValue;

                    CDGRect objRect = new CDGRect();
                    Hitbox[] objHitboxes = obj.HitboxesArray;
                    for (int k = 0; k < obj.HitboxesCount; k++)
                    {
                        Hitbox objHitbox = objHitboxes[k];
                        if (objHitbox.Type == HitboxType.Terrain)
                        {
                            if (objHitbox.X < minX)
                            {
                                minX = objHitbox.X;
                            }

                            if (objHitbox.X + objHitbox.Width > maxX)
                            {
                                maxX = objHitbox.X + objHitbox.Width;
                            }

                            if (objHitbox.Y < minY)
                            {
                                minY = objHitbox.Y;
                            }

                            if (objHitbox.Y + objHitbox.Height > maxY)
                            {
                                maxY = objHitbox.Y + objHitbox.Height;
                            }
                        }
                    }

                    // The bounding box itself is unrotated; the object's Rotation is applied in
                    // the intersection test and the corner lookups.
                    objRect.X = minX;
                    objRect.Y = minY;

                    objRect.Width = maxX - minX;
                    objRect.Height = maxY - minY;

                    // Check if the detectionRect intersects the object
                    if (CDGMath.RotatedRectIntersects(detectionRect, dominantAngle, Vector2.Zero, objRect, obj.Rotation, Vector2.Zero))
                    {
                        // Make sure at least one of the 4 points of the objrect is inside the zone

                        // Get the 4 corners
                        Vector2 ul = CDGMath.UpperLeftCorner(objRect, obj.Rotation, Vector2.Zero);
                        // Corners are taken with the object's Rotation about a zero origin, so
                        // they match the rotated shape used in the intersection test.
                        Vector2 ll = CDGMath.LowerLeftCorner(objRect, obj.Rotation, Vector2.Zero);

                        Vector2 ur = CDGMath.UpperRightCorner(objRect, obj.Rotation, Vector2.Zero);
                        Vector2 lr = CDGMath.LowerRightCorner(objRect, obj.Rotation, Vector2.Zero);

                        // Check if each is contained in the zonerect
                        bool inZone = false;
                        // One corner inside the zone is enough for the object to count.
                        if (zoneRect.Contains(ul) || zoneRect.Contains(ur) ||
                            zoneRect.Contains(ll) || zoneRect.Contains(lr))
                        {
                            inZone = true;
                        }

                        // Check if the object is closest for the end point of the ray
                        if (inZone)
                        {
                            // A strictly smaller distance is required, so on a tie the earlier
                            // object in objList is kept.
                            float dist = CDGMath.DistanceBetweenPts(source.shadowPosition, objRect.Center);
                            if (dist < closestDist)
                            {
                                closestObj = obj;
                                closestDist = dist;
                            }
                        }
                    }
                }
            }

            return closestObj;
        }

        /// <summary>
        /// Returns four points ordered around the obstacle's terrain bounds. The order starts at
        /// the corner nearest the source and goes in the direction with the smaller summed
        /// distance. Removed corners stay in the array as Vector2.Zero. Returns null when no
        /// obstacle is given or every corner is removed.
        /// </summary>
        public static Vector2[] CreatePath(CharacterObj source, GameObj closestCollisionObj, Vector2 seekPos)
        {
            // Index order is 0 upper-left, 1 upper-right, 2 lower-right, 3 lower-left; increasing
            // the index walks clockwise on a y-down screen.
            Vector2[] corners = new Vector2[4];

            // Declared outside the branch because the start-corner adjustment later reads its Top,
            // Bottom, Left and Right.
            CDGRect hitbox = new CDGRect();

            if (closestCollisionObj != null)
            {
                float minX = float.MaxValue;
                float maxX = float.MinValue;
                float minY = float.MaxValue;
                float maxY = float.MinValue;

                Hitbox[] hitboxes = closestCollisionObj.HitboxesArray;
                for (int i = 0; i < closestCollisionObj.HitboxesCount; i++)
                {
                    Hitbox hitbox2 = hitboxes[i];
                    if (hitbox2.Type == HitboxType.Terrain)
                    {
                        if (hitbox2.X < minX)
                        {
                            minX = hitbox2.X;
                        }

                        if (hitbox2.X + hitbox2.Width > maxX)
                        {
                            maxX = hitbox2.X + hitbox2.Width;
                        }

                        if (hitbox2.Y < minY)
                        {
                            minY = hitbox2.Y;
                        }

                        if (hitbox2.Y + hitbox2.Height > maxY)
                        {
                            maxY = hitbox2.Y + hitbox2.Height;
                        }
                    }
                }

                hitbox.X = minX;
                hitbox.Y = minY;

                hitbox.Width = maxX - minX;
                hitbox.Height = maxY - minY;

                // These corners come from the unrotated bounding box, unlike
                // GetClosestCollisionObj, which applies the object's rotation.
                corners[0] = CDGMath.UpperLeftCorner(hitbox);
                corners[1] = CDGMath.UpperRightCorner(hitbox);
                corners[2] = CDGMath.LowerRightCorner(hitbox);
                corners[3] = CDGMath.LowerLeftCorner(hitbox);

                // Removed corners that are within any other collidable object
                for (int i = 0; i < corners.Length; i++)
                {
                    // Each corner is tested against the Terrain hitboxes of every other rigid
                    // object. A corner inside one is set to Vector2.Zero, which marks a removed
                    // corner for the rest of the method.
                    foreach (GameObj obj in source.Game.PhysicsManager.objList)
                    {
                        if (obj != closestCollisionObj && obj.rigidBody)
                        {
                            Hitbox[] objHitboxes = obj.HitboxesArray;
                            for (int k = 0; k < obj.HitboxesCount; k++)
                            {
                                Hitbox objHitbox = objHitboxes[k];
                                if (objHitbox.Type == HitboxType.Terrain)
                                {
                                    Vector2 testPos = new Vector2(corners[i].X, corners[i].Y);
                                    // For a rotated hitbox, the corner is rotated by the hitbox's
                                    // Rotation about its (X,Y) before the axis-aligned containment
                                    // test.
                                    if (objHitbox.Rotation != 0)
                                    {
                                        // Rotate the corner
                                        testPos = CDGMath.RotatedPoint(testPos, new Vector2(objHitbox.X, objHitbox.Y), objHitbox.Rotation);
                                    }

                                    Rectangle test = objHitbox.ToRect();
                                    // The test point is truncated to integers before the Rectangle
                                    // containment check.
                                    if (test.Contains((int)testPos.X, (int)testPos.Y))
                                    {
                                        corners[i] = Vector2.Zero;
                                        // Leaves only this object's hitbox loop; the remaining
                                        // objects are still visited with the zeroed corner.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                return null;
            }

            // Offset the corners by the collision offset constant (helps path the object)
            int zeroCount = 0;
            // Pushes each surviving corner diagonally outward from the box. Upper-left moves by
            // (-40,-20), upper-right by (+40,-20), lower-right by (+40,+20) and lower-left by
            // (-40,+20), so an upper-left corner at (100,50) becomes (60,30).
            for (int i = 0; i < corners.Length; i++)
            {
                if (corners[i] == Vector2.Zero)
                {
                    // zeroCount counts only corners removed in the first pass; corners removed
                    // after being pushed outward aren't added.
                    zeroCount++;
                    continue;
                }

                switch (i)
                {
                    case 0:
                        corners[i].X -= COLL_OFFSET * 2;
                        corners[i].Y -= COLL_OFFSET;
                        break;
                    case 1:
                        corners[i].X += COLL_OFFSET * 2;
                        corners[i].Y -= COLL_OFFSET;
                        break;
                    case 2:
                        corners[i].X += COLL_OFFSET * 2;
                        corners[i].Y += COLL_OFFSET;
                        break;
                    case 3:
                        corners[i].X -= COLL_OFFSET * 2;
                        corners[i].Y += COLL_OFFSET;
                        break;
                }

                // Removed corners that are within any other collidable object
                foreach (GameObj obj in source.Game.PhysicsManager.objList)
                {
                    // The pushed corner is re-tested the same way and dropped if it now lands
                    // inside other terrain.
                    if (obj != closestCollisionObj && obj.rigidBody)
                    {
                        Hitbox[] objHitboxes = obj.HitboxesArray;
                        for (int k = 0; k < obj.HitboxesCount; k++)
                        {
                            Hitbox objHitbox = objHitboxes[k];
                            if (objHitbox.Type == HitboxType.Terrain)
                            {
                                Vector2 testPos = new Vector2(corners[i].X, corners[i].Y);
                                if (objHitbox.Rotation != 0)
                                {
                                    // Rotate the corner
                                    testPos = CDGMath.RotatedPoint(testPos, new Vector2(objHitbox.X, objHitbox.Y), objHitbox.Rotation);
                                }

                                Rectangle test = objHitbox.ToRect();
                                if (test.Contains((int)testPos.X, (int)testPos.Y))
                                {
                                    corners[i] = Vector2.Zero;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // All four corners were removed before offsetting, so there is no path.
            if (zeroCount == corners.Length)
            {
                return null;
            }

            // The start corner is chosen by distance from source.Position, while the later side
            // checks use the shadow position.
            float minCornerToMe = float.MaxValue;
            int closestCorner1 = -1;

            // Find the closest point
            for (int i = 0; i < corners.Length; i++)
            {
                if (corners[i] == Vector2.Zero)
                {
                    continue;
                }

                float distToMe = CDGMath.DistanceBetweenPts(source.Position, corners[i]);
                if (distToMe < minCornerToMe)
                {
                    minCornerToMe = distToMe;
                    closestCorner1 = i;
                }                
            }

            bool clockwise = true;

            // The end corner is the surviving corner nearest the seek position.
            float minCornerToSeek2 = float.MaxValue;
            int closestCorner2 = -1;

            // Find the closest corner from me to the target position
            for (int i = 0; i < corners.Length; i++)
            {
                if (corners[i] == Vector2.Zero)
                {
                    continue;
                }

                float distToSeek = CDGMath.DistanceBetweenPts(seekPos, corners[i]);
                if (distToSeek < minCornerToSeek2)
                {
                    minCornerToSeek2 = distToSeek;
                    closestCorner2 = i;
                }
            }

            // Both indexes stay -1 only when every corner ended as Vector2.Zero, which also covers
            // corners removed after offsetting.
            if (closestCorner1 < 0 || closestCorner2 < 0)
            {
                return null;
            }

            // Find the total distance from the two points on each side of the rect
            float dist1 = 0;
            // Each direction sums the distance from the start corner to every surviving corner
            // visited before reaching the end corner. In a 100-unit square with start 0 and end 1,
            // forward gives 0 and backward gives 0+100+141, so the walk is clockwise. With start 0
            // and end 2, both sums are 100 and the walk is counterclockwise. Equal start and end
            // also give equal zeros.
            float dist2 = 0;
            int i2 = closestCorner1;
            Vector2 firstPoint = corners[closestCorner1];
            // The loop ends because the index wraps within 0..3 and the end corner is a valid
            // index.
            while (closestCorner2 != i2)
            {
                Vector2 curCorner = corners[i2];
                if (curCorner != Vector2.Zero)
                {
                    dist1 += CDGMath.DistanceBetweenPts(curCorner, firstPoint);
                }
                i2++;

                // Looped back around
                if (i2 > corners.Length - 1)
                {
                    i2 = 0;
                }
            }

            i2 = closestCorner1;
            while (closestCorner2 != i2)
            {
                Vector2 curCorner = corners[i2];
                if (curCorner != Vector2.Zero)
                {
                    dist2 += CDGMath.DistanceBetweenPts(curCorner, firstPoint);
                }
                i2--;

                // Looped back around
                if (i2 < 0)
                {
                    i2 = corners.Length - 1;
                }
            }

            // Find out if we are going clockwise or counterclock wise to
            // most quickly get around the rectangle
            if (dist1 < dist2)
            {
                // On a tie the else branch picks counterclockwise.
                clockwise = true;
            }
            else
            {
                clockwise = false;
            }

            // The point of the closest corner
            Vector2 pt1 = corners[closestCorner1];

            // Adjust points based on where npc is in comparison to the closest corner (to help with angled hitboxs)
            Vector2 myPos = source.shadowPosition;
            // If the character is already past the start corner in the chosen direction, the path
            // starts at the next corner instead. For example, going clockwise from upper-left
            // while right of that corner and above the top edge moves the start to upper-right.
            if (clockwise)
            {
                switch (closestCorner1)
                {
                    case 0:
                        if (source.X > pt1.X && myPos.Y < hitbox.Top)
                        {
                            closestCorner1++;
                        }
                        break;
                    case 1:
                        if (myPos.Y > pt1.Y && myPos.X > hitbox.Right)
                        {
                            closestCorner1++;
                        }
                        break;
                    case 2:
                        if (myPos.X < pt1.X && myPos.Y > hitbox.Bottom)
                        {
                            closestCorner1++;
                        }
                        break;
                    case 3:
                        if (myPos.Y < pt1.Y && myPos.X < hitbox.Left)
                        {
                            closestCorner1++;
                        }
                        break;
                }
            }
            else
            {
                switch (closestCorner1)
                {
                    case 0:
                        if (myPos.Y > pt1.Y && myPos.X < hitbox.Left)
                        {
                            closestCorner1--;
                        }
                        break;
                    case 1:
                        if (myPos.X < pt1.X && myPos.Y < hitbox.Top)
                        {
                            closestCorner1--;
                        }
                        break;
                    case 2:
                        if (myPos.Y < pt1.Y && myPos.X > hitbox.Right)
                        {
                            closestCorner1--;
                        }
                        break;
                    case 3:
                        if (myPos.X > pt1.X && myPos.Y > hitbox.Bottom)
                        {
                            closestCorner1--;
                        }
                        break;
                }
            }

            // The loop around if needed
            if (closestCorner1 < 0)
            {
                // The adjustment can step to -1 or 4; these wrap the index back into 0..3.
                closestCorner1 = 3;
            }
            else if (closestCorner1 > 3)
            {
                closestCorner1 = 0;
            }

            // Sort the points from closest corner1 to corner2
            Vector2[] path = new Vector2[4];
            // Lists all four corners from the start corner in the chosen direction, including
            // removed ones as Vector2.Zero. It doesn't stop at the end corner: start 3 clockwise
            // gives 3,0,1,2.
            int curIndex = closestCorner1;
            for (int i = 0; i < 4; i++)
            {
                // The index is wrapped before each read because it is stepped after every read.
                if (curIndex < 0)
                {
                    curIndex = 3;
                }
                else if (curIndex > 3)
                {
                    curIndex = 0;
                }

                path[i] = corners[curIndex];

                if (clockwise)
                {
                    curIndex++;
                }
                else
                {
                    curIndex--;
                }
            }
            return path;
        }
    }
}
