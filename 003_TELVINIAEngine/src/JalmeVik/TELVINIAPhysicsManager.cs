using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using SpriteSystem2;
using CDGCore;

namespace JalmeVik
{
    /// <summary>
    /// Handles updating physics components of the game. Uses quadtrees to determine collisions much more efficiently than a naive approach of checking every single physics object to see if they're colliding or not.
    /// </summary>
    public class PhysicsManager : IDisposableObj
    {
        // Dispose pattern:
        // 1) IsDisposed (value to be set to true when the item is being disposed) 
        // 2) IsDisposed protected get { return m_isDisposed; } 
        // 3) m_isDisposed = true 
        // 4) if (!IsDisposed) 
        bool m_isDisposed;
        public bool IsDisposed { get { return m_isDisposed; } }

        bool m_useCameraBounds;
        float m_terminalVelocity;

        CDGRect m_collisionBounds;

        Vector2 m_gravity;

        bool m_collisionIDsCollide;

        bool m_updateQuadTreeCollBounds;
        PhysicsObjQuadTree m_quadTree;
        LinkedList<IPhysicsObj> m_objList;
        IPhysicsObj[] m_collObjArray;
        int m_collObjArray_count;
        IPhysicsObj[] m_sortedObjArray;
        int m_sortedObjArray_count;

        // reused rects for the hitbox intersection checks (avoids allocating a CDGRect every frame for each object)
        CDGRect m_hb1Rect;
        CDGRect m_hb2Rect;

        // Determines if a physics object is in the list of physics objects
        public bool Contains(IPhysicsObj obj)
        {
            for(LinkedListNode<IPhysicsObj> curNode = m_objList.First; curNode != null; curNode = curNode.Next)
            {
                if (obj == curNode.Value)
                    return true;
            }

            return false;
        }

        public CDGRect CollisionBounds
        {
            get { return m_collisionBounds; }
            set 
            {
                m_updateQuadTreeCollBounds |= m_collisionBounds != value;
                m_collisionBounds = value; 
            }
        }

        public int NumObjects { get { return m_objList.Count; } }

        public Vector2 Gravity
        {
            get { return m_gravity; }
            set { m_gravity = value; }
        }

        public float TerminalVelocity
        {
            get { return m_terminalVelocity; }
            set { m_terminalVelocity = value; }
        }

        public bool UseCameraBounds
        {
            get { return m_useCameraBounds; }
            set { m_useCameraBounds = value; }
        }

        public bool CollisionIDsCollide
        {
            get { return m_collisionIDsCollide; }
            set { m_collisionIDsCollide = value; }
        }

        // Uses a target hitbox (specified with a target hitbox type) on an object to determine how much force is needed to move if out of the way of a hitbox type from a another physics object. Useful
        // for overlaying a bunch of objects and "sliding" them away from each other. (Or for moving the overlaid objects away from a terrain tile.)
        public Vector2 CalculateMTD(CDGRect collisionBox, HitboxType hitboxType)
        {
            // this is the target object hitbox that we'll be applying the MTD to
            CDGRect box = collisionBox;
            for (LinkedListNode<IPhysicsObj> curNode = m_objList.First; curNode != null; curNode = curNode.Next)
            {
                Hitbox[] hitboxesArray = curNode.Value.HitboxesArray;
                int hitboxesCount = curNode.Value.HitboxesCount;

                for (int j = 0; j < hitboxesCount; j++)
                {
                    Hitbox h2 = hitboxesArray[j];

                    if (h2.Type == hitboxType)
                    {
                        CDGRect currentMultHitbox = new CDGRect(h2.X, h2.Y, h2.Width, h2.Height);
                        Vector2 mtd = CDGMath.RotatedRectIntersectsMTD(box, 0, Vector2.Zero, currentMultHitbox, 0, Vector2.Zero);

                        if (mtd != Vector2.Zero)
                            return mtd;
                    }
                }
            }
            return Vector2.Zero;
        }

        public LinkedList<IPhysicsObj> objList { get { return m_objList; } }

        #region Hitbox Drawing Variables
        Color m_bodyHitboxColor = new Color(255, 0, 0, 100);
        Color m_weaponHitboxColor = new Color(0, 0, 155, 100);
        Color m_terrainHitboxColor = new Color(0, 53, 0, 100);
        Color m_boundsHitboxColor = new Color(255, 20, 20, 100);
        #endregion Hitbox Drawing Variables

        public PhysicsManager()
        {
            m_quadTree = new PhysicsObjQuadTree(0, new Rectangle());
            m_objList = new LinkedList<IPhysicsObj>();

            // fill the sorted array with enough space for 16384 objects to be physics-updated in a frame
            m_sortedObjArray = new IPhysicsObj[16384];
            m_sortedObjArray_count = 0;

            // fill the collision array with enough space for 16384 objects to be collision-queried in a frame
            m_collObjArray = new IPhysicsObj[16384];
            m_collObjArray_count = 0;

            TerminalVelocity = 1000;
        }

        // Adds a physics object to the physics object list.
        public void AddObj(IPhysicsObj obj)
        {
            if (obj.Node == null)
                obj.Node = m_objList.AddLast(obj);
            else
                m_objList.AddLast(obj.Node);
            obj.PhysicsManager = this;
        }

        // Removes a physics object from the physics object list
        public void RemoveObj(IPhysicsObj obj)
        {
            if (obj.Node != null && obj.PhysicsManager != null)
            {
                m_objList.Remove(obj.Node); obj.PhysicsManager = null;
            }
            else
            {
                CDConsole.Log("Could not remove " + obj + " from Physics Manager as it was not found");
            }   
        }
        
        /// <summary>
        /// Removes all physics objects from the physics manager.
        /// </summary>
        public void Clear()
        {
            int count = m_objList.Count;
            for (int i = count; i > 0; i--)
            {
                RemoveObj(m_objList.Last.Value);
            }
        }

        /// <summary>
        /// Updates the physics manager. First, update each physics object (which calculates position changing for velocities as well as checks terrain collisions), then see which physics objects are in
        /// the same quadtree node to each other. From there, query each individual hitbox of each physics object to see if there's any intersecting. In addition, determine the "distance away" that the intersection
        /// is from the hitbox. We use this distance to execute a collision response for each physics object.
        /// </summary>
        public void Update(float elapsedSeconds, CDGRect cameraBounds)
        {
            if (UseCameraBounds)
            {
                CollisionBounds = cameraBounds;   
            }

            // for each physics object, apply the physics and hitbox updates, then store it in the sorted array
            int prevSortedArrayLength = m_sortedObjArray_count;
            m_sortedObjArray_count = 0;

            LinkedListNode<IPhysicsObj> curNode = m_objList.First;

            for (; curNode != null; curNode = curNode.Next)
            {
                GameObj b = (GameObj)curNode.Value;

                if (b.HitboxesCalculated == false || (b.Active && b.Collidable && b.rigidBody == false))
                {
                    b.UpdatePhysics(elapsedSeconds);
                    b.UpdateHitboxes();
                }

                m_sortedObjArray[m_sortedObjArray_count++] = b;
            }

            // clear leftover sorted objects from previous frames
            if(prevSortedArrayLength > m_sortedObjArray_count)
            {
                for (int i = m_sortedObjArray_count; i < prevSortedArrayLength; i++)
                {
                    m_sortedObjArray[i] = null;   
                }
            }

            // add objects to quadtree nodes
            UpdateQuadTree();

            int prevCollObjArrayLength = m_collObjArray_count;
            // loop through each physics object and get a list of objects it CAN potentially collide with. Loop through those to see if there's actually a collision. If so, execute a collision response.
            for (int i = 0; i < m_sortedObjArray_count; i++)
            {
                IPhysicsObj p = m_sortedObjArray[i];

                if (p.Active && p.Collidable)
                {
                    // query the quad tree in that node; the number of objects found is stored in the collObjArray_count variable
                    m_collObjArray_count = m_quadTree.Retrieve(m_collObjArray, p, p.AbsBounds);

                    for (int j = 0; j < m_collObjArray_count; j++)
                    {
                        // hold onto the value we're querying on
                        IPhysicsObj p2 = m_collObjArray[j];

                        // make sure that we're not checking the same object, that the other object is collidable, and that they can actually collide.
                        if (p2.Collidable && p2.Active && (CollisionIDsCollide || p.CollisionID != p2.CollisionID) && (p.rigidBody == false || p2.rigidBody == false))
                        {
                            if (p2 != p)
                            {    
                                // get hitboxes' arrays and counts (we access the array instead of the ArrayList because accessing the array is much faster)
                                Hitbox[] hb1ArrayRef = p.HitboxesArray, hb2ArrayRef = p2.HitboxesArray;
                                int hb1Count = p.HitboxesCount, hb2Count = p2.HitboxesCount;

                                // we need to find the appropriate hitbox to use. Hitboxes have a certain type the user can set. This is used for defining what we're colliding with. 
                                // For instance, we might have a hurt/damage hitbox which damages other objects on collision, a body hitbox which interacts with the stage, etc.
                                for (int k = 0; k < hb1Count; k++)
                                {
                                    Hitbox h1 = hb1ArrayRef[k];
                                    for (int m = 0; m < hb2Count; m++)
                                    {
                                        Hitbox h2 = hb2ArrayRef[m];

                                        // only register terrain<->terrain and weapon<->body hitbox collisions
                                        // (and make sure that the hitbox types match exactly as well)

                                        if (((h1.Type == HitboxType.Terrain && h2.Type == HitboxType.Terrain) && p.terrainCollidable && p2.terrainCollidable) ||
                                            ((h1.Type == HitboxType.Weapon  && h2.Type == HitboxType.Body && p2.weaponCollidable)) ||
                                            ((h1.Type == HitboxType.Body && h2.Type == HitboxType.Weapon && p.weaponCollidable)))
                                        {
                                            // get the distance needed for our sprite to "untouch" the other sprite and get the positions of each sprite to put into our collision callback
                                            // it's also possible that the other hitbox registered for a collision, but since we're calculating on each object, there will be a stronger
                                            // response towards the object

                                            // the "untouch" distance is inverted for whichever sprite is #2. This way, we can use both distances to calculate movement away from each other
                                            // in a more efficient process.

                                            // the altered rect is only used and changed for the RotatedRectIntersectsMTD call. This was done because memory was being allocated for a CDGRect every frame for each object.
                                            m_hb1Rect.X = h1.X; m_hb1Rect.Y = h1.Y; m_hb1Rect.Width = h1.Width; m_hb1Rect.Height = h1.Height;
                                            m_hb2Rect.X = h2.X; m_hb2Rect.Y = h2.Y; m_hb2Rect.Width = h2.Width; m_hb2Rect.Height = h2.Height;
                                            Vector2 mtd = CDGMath.RotatedRectIntersectsMTD(m_hb1Rect, h1.Rotation, Vector2.Zero, m_hb2Rect, h2.Rotation, Vector2.Zero);

                                            if (mtd != Vector2.Zero)
                                            {
                                                p.CollisionResponse(p2 as GameObj, mtd, h1, h2);
                                                p2.CollisionResponse(p as GameObj, (-mtd), h2, h1);

                                                if (!p.rigidBody)
                                                    p.UpdateHitboxes();
                                                if (!p2.rigidBody)
                                                    p2.UpdateHitboxes();
                                            }
                                        }
                                    }
                                }
                            }
                        }	
                    }
                }
            }
            // clear leftover collision objects from previous frames
            if (prevCollObjArrayLength > m_collObjArray_count)
            {
                for (int i = m_collObjArray_count; i < prevCollObjArrayLength; i++)
                {
                    m_collObjArray[i] = null;
                }
            }
        }

        int HighestToLowestAbsY(IPhysicsObj a, IPhysicsObj b)
        {
            if (a.AbsY > b.AbsY)
                return 1;
            else if (a.AbsY < b.AbsY)
                return -1;
            else
                return 0;
        }

        void UpdateQuadTree()
        {
            if(m_updateQuadTreeCollBounds)
            {
                m_quadTree.Bounds = CollisionBounds.ToRectangle();
                m_updateQuadTreeCollBounds = false;   
            }

            // clear the quadtree's node data (clear out it's stored node ID, but keep the nodes themselves)
            m_quadTree.Clear(false);

            // add the physics object to the quad tree. Only physics objects that can collide with others are added
            foreach (IPhysicsObj obj in m_objList)
            {
                if (obj.Collidable)
                    m_quadTree.Insert(obj, obj.AbsBounds);
            }
        }

        #region Drawing Functions
        public void DrawHitbox( Camera2D camera, Texture2D texture, SpriteSystem2.HitboxType hitboxType)
        {
            Color color = Color.White;
            switch (hitboxType)
            {
                case HitboxType.Terrain: color = m_terrainHitboxColor; break;
                case HitboxType.Weapon: color = m_weaponHitboxColor; break;
                case HitboxType.Body: color = m_bodyHitboxColor; break;
                case HitboxType.Bounds: color = m_boundsHitboxColor; break;
            }

            foreach (GameObj obj in m_objList)
            {
                if (obj.Collidable && obj.Active)
                {
                    if (hitboxType != HitboxType.Bounds)
                    {
                        Hitbox[] hitboxesArray = obj.HitboxesArray;
                        int hitboxesCount = obj.HitboxesCount;

                        for (int i = 0; i < hitboxesCount; i++)
                        {
                            Hitbox h = hitboxesArray[i];

                            if (h.Type == hitboxType)
                            {
                                if ((hitboxType != HitboxType.Terrain || obj.terrainCollidable) && (hitboxType != HitboxType.Body || obj.weaponCollidable))
                                {
                                    CDGRect hitbox = new CDGRect(h.X, h.Y, h.Width, h.Height);
                                    camera.Draw(texture, hitbox.ToRectangle(), null, color, MathHelper.ToRadians(h.Rotation), Vector2.Zero, SpriteEffects.None, 1f);
                                }
                            }
                        }
                    }
                    else
                        camera.Draw(texture, obj.AbsBounds.ToRectangle(), null, color, 0, Vector2.Zero, SpriteEffects.None, 1f);
                }
            }
        }

        public void DrawQuadTree(Camera2D camera, Texture2D texture, Color color)
        {
            m_quadTree.DrawQuadTree(texture, camera, color);
        }
        #endregion Drawing Functions

        #region Dispose Functions
        public void Dispose()
        {
            if(!IsDisposed)
                m_isDisposed = true;
        }
        #endregion Dispose Functions
    }
}
