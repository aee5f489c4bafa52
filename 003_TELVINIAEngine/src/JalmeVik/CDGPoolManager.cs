using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JalmeVik
{
    /// <summary>
    /// Base of the managers of pooled game objects: one CDGPool per pool type (an enum value). Objects that turn
    /// inactive are reset and returned to their pool on Update. m_poolDirty tells subclasses that an active list changed.
    /// </summary>
    public abstract class CDGPoolManager : IDisposableObj
    {
        bool m_isDisposed;
        protected Dictionary<Enum, CDGPool<GameObj>> m_poolDict;
        protected bool m_poolDirty;

        public bool IsDisposed { get { return m_isDisposed; } }

        public CDGPoolManager()
        {
            m_poolDict = new Dictionary<Enum, CDGPool<GameObj>>();
        }

        // Makes a new object for the pool of the given type when that pool runs out.
        protected abstract GameObj CreateNewObj(Enum enumType);

        public void CreateNewPoolType(Enum enumType)
        {
            m_poolDict.Add(enumType, new CDGPool<GameObj>());
        }

        public void AddObjToPool(Enum enumType, GameObj obj)
        {
            m_poolDict[enumType].AddToPool(obj);
        }

        // Checks out a free object, making a new one when the pool is empty.
        public GameObj GetFreeObj(Enum enumType)
        {
            CDGPool<GameObj> pool = m_poolDict[enumType];
            GameObj obj = pool.CheckOutReturnNull();
            if (obj == null)
            {
                pool.AddToPool(CreateNewObj(enumType));
                obj = pool.CheckOut();
            }
            m_poolDirty = true;
            return obj;
        }

        public LinkedList<GameObj> GetActiveObjList(Enum enumType)
        {
            return m_poolDict[enumType].ActiveObjList;
        }

        public int GetNumActiveObjs(Enum enumType)
        {
            return m_poolDict[enumType].NumActiveObjs;
        }

        // Called before an object goes back to its pool.
        public virtual void ResetObj(Enum enumType, GameObj obj)
        {
            obj.Active = false;
            obj.Visible = false;
            obj.Opacity = 1;
            obj.Scale = Vector2.One;
            obj.Rotation = 0;
            obj.Flip = SpriteEffects.None;
        }

        public virtual void DestroyObj(Enum enumType, GameObj obj)
        {
            ResetObj(enumType, obj);
            m_poolDict[enumType].CheckIn(obj);
            m_poolDirty = true;
        }

        public virtual void DestroyNode(Enum enumType, LinkedListNode<GameObj> node)
        {
            ResetObj(enumType, node.Value);
            m_poolDict[enumType].CheckInNode(node);
            m_poolDirty = true;
        }

        // Returns every object that is no longer active to its pool.
        public virtual void Update(float elapsedSeconds)
        {
            foreach (KeyValuePair<Enum, CDGPool<GameObj>> kvp in m_poolDict)
            {
                LinkedListNode<GameObj> node = kvp.Value.ActiveObjList.First;
                while (node != null)
                {
                    LinkedListNode<GameObj> next = node.Next;
                    if (!node.Value.Active)
                        DestroyNode(kvp.Key, node);
                    node = next;
                }
            }
        }

        public void Dispose()
        {
            if (!IsDisposed)
            {
                foreach (CDGPool<GameObj> pool in m_poolDict.Values)
                    pool.Dispose();
                m_poolDict.Clear();
                m_isDisposed = true;
            }
        }
    }
}
