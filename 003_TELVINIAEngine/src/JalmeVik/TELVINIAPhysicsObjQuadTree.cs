using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JalmeVik
{
    /// <summary>
    /// Utilized in the PhysicsManager. Divides physics objects into nodes based on their spatial location. This allows for collision checks to be much faster;
    /// instead of checking every single object, we know which nodes the object exists in, and we can check only the ones in a relevant sector.
    /// </summary>
    public class PhysicsObjQuadTree : IDisposableObj
    {
        // Dispose pattern:
        // 1) IsDisposed (value to be set to true when the item is being disposed)
        // 2) IsDisposed protected get { return m_isDisposed; }
        // 3) m_isDisposed = true
        // 4) if (!IsDisposed)
        bool m_isDisposed;
        public bool IsDisposed { get { return m_isDisposed; } }

        int MAX_OBJECTS = 5;
        int MAX_LEVELS = 5;

        int m_level;
        List<IPhysicsObj> m_objList;
        Rectangle m_bounds;
        PhysicsObjQuadTree[] m_nodes;

        public Rectangle Bounds
        {
            get { return m_bounds; }
            set { m_bounds = value; }
        }

        public int GetNodeIndex(IPhysicsObj obj)
        {
            CDGRect objBounds = obj.AbsBounds;

            int index = -1;
            float verticalMidpoint = m_bounds.X + (m_bounds.Width / 2.0f);
            float horizontalMidpoint = m_bounds.Y + (m_bounds.Height / 2.0f);

            // object can completely fit within the top quadrants
            bool topQuadrant = (objBounds.Y < horizontalMidpoint && objBounds.Y + objBounds.Height < horizontalMidpoint);
            bool bottomQuadrant = (objBounds.Y > horizontalMidpoint);

            // object can completely fit within the left quadrants
            if (objBounds.X < verticalMidpoint && objBounds.X + objBounds.Width < verticalMidpoint)
            {
                if (topQuadrant)
                {
                    index = 1;
                }
                else if (bottomQuadrant)
                {
                    index = 2;
                }
            }

            // object can completely fit within the right quadrants
            else if (objBounds.X > verticalMidpoint)
            {
                if (topQuadrant)
                {
                    index = 0;
                }
                else if (bottomQuadrant)
                {
                    index = 3;
                }
            }
            return index;
        }

        public int GetNodeIndex(IPhysicsObj obj, CDGRect absBounds)
        {
            CDGRect objBounds = absBounds;

            int index = -1;
            float verticalMidpoint = m_bounds.X + (m_bounds.Width / 2.0f);
            float horizontalMidpoint = m_bounds.Y + (m_bounds.Height / 2.0f);

            // object can completely fit within the top quadrants
            bool topQuadrant = (objBounds.Y < horizontalMidpoint && objBounds.Y + objBounds.Height < horizontalMidpoint);
            bool bottomQuadrant = (objBounds.Y > horizontalMidpoint);

            // object can completely fit within the left quadrants
            if (objBounds.X < verticalMidpoint && objBounds.X + objBounds.Width < verticalMidpoint)
            {
                if (topQuadrant)
                {
                    index = 1;
                }
                else if (bottomQuadrant)
                {
                    index = 2;
                }
            }

            // object can completely fit within the right quadrants
            else if (objBounds.X > verticalMidpoint)
            {
                if (topQuadrant)
                {
                    index = 0;
                }
                else if (bottomQuadrant)
                {
                    index = 3;
                }
            }
            return index;
        }

        public PhysicsObjQuadTree(int level, Rectangle bounds)
        {
            m_level = level;
            m_bounds = bounds;
            m_objList = new List<IPhysicsObj>();
            m_nodes = new PhysicsObjQuadTree[4];
        }

        void Split()
        {
            int subWidth = (int)(Bounds.Width / 2);
            int subHeight = (int)(Bounds.Height / 2);
            int x = Bounds.X;
            int y = Bounds.Y;

            m_nodes[0] = new PhysicsObjQuadTree(m_level + 1, new Rectangle(x + subWidth, y, subWidth, subHeight));
            m_nodes[1] = new PhysicsObjQuadTree(m_level + 1, new Rectangle(x, y, subWidth, subHeight));
            m_nodes[2] = new PhysicsObjQuadTree(m_level + 1, new Rectangle(x, y + subHeight, subWidth, subHeight));
            m_nodes[3] = new PhysicsObjQuadTree(m_level + 1, new Rectangle(x + subWidth, y + subHeight, subWidth, subHeight));
        }

        /*
         * Insert the object into the quadtree. If the node
         * exceeds the capacity, it will split and add all
         * objects to their corresponding nodes.
         */
        public void Insert(IPhysicsObj obj, CDGRect absBounds)
        {
            if (m_nodes[0] != null)
            {
                int index = GetNodeIndex(obj, absBounds);

                if (index != -1)
                {
                    m_nodes[index].Insert(obj, absBounds);
                    return;
                }
            }

            m_objList.Add(obj);
            if (m_objList.Count > MAX_OBJECTS && m_level < MAX_LEVELS)
            {
                if (m_nodes[0] == null)
                {
                    Split();
                }

                int i = 0;
                while (i < m_objList.Count)
                {
                    CDGRect objBounds = m_objList[i].AbsBounds;
                    int index = GetNodeIndex(m_objList[i], objBounds);

                    if (index != -1)
                    {
                        IPhysicsObj removedPhysicsObj = m_objList[i];
                        m_objList.RemoveAt(i);
                        m_nodes[index].Insert(removedPhysicsObj, objBounds);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }

        /*
         * Return all objects that could collide with the given object
         */
        public int Retrieve( IPhysicsObj[] dst, IPhysicsObj obj, CDGRect absBounds)
        {
            int dstIndex = 0;

            if (m_nodes[0] != null)
            {
                int index = GetNodeIndex( obj, absBounds);

                if (index != -1)
                {
                    dstIndex = m_nodes[index].Retrieve( dst, obj, absBounds);
                }
            }

            int count = m_objList.Count;
            for (int i = 0; i < count; i++)
            {
                dst[dstIndex++] = m_objList[i];
            }

            return dstIndex;
        }

        /// <summary>
        /// Draws portions of QuadTrees for debugging purposes. Draws over the relevant nodes, but not the PhysicsObjs inside them.
        /// </summary>
        public void DrawQuadTree(Texture2D texture, Camera2D camera, Color color)
        {
            camera.Draw(texture, new Rectangle(Bounds.X + 2, Bounds.Y + 2, Bounds.Width - 4, Bounds.Height - 4), color);

            for (int index = 0; index < m_nodes.Length; index++)
            {
                if (m_nodes[index] != null)
                    m_nodes[index].DrawQuadTree(texture, camera, color);
            }
        }

        // Get number of nodes 
        public void NumNodes(ref int nodes)
        {
            nodes++;
            for (int index = 0; index < m_nodes.Length; index++)
            {
                if (m_nodes[index] != null)
                    m_nodes[index].NumNodes(ref nodes);
            }
        }

        /// <summary>
        /// Clears this quadtree.
        /// </summary>
        /// <param name="nullNodes">Determines whether the child nodes are set to null after being cleared.</param>
        public void Clear(bool nullNodes)
        {
            m_objList.Clear();

            for (int index = 0; index < m_nodes.Length; index++)
            {
                if (m_nodes[index] != null)
                {
                    m_nodes[index].Clear(nullNodes);

                    if (nullNodes == true)
                        m_nodes[index] = null;
                }
            }
        }

        public void Dispose()
        {
            if (!IsDisposed)
            {
                Clear(true);
                m_isDisposed = true;
            }
        }
    }
}
