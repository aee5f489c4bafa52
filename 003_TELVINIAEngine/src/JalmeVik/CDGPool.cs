using System;
using System.Collections.Generic;

namespace JalmeVik
{
    /// <summary>
    /// A pool of reusable objects. CheckOut moves a free object to the active list, CheckIn moves it back.
    /// The list nodes travel with the objects, so checking out and in allocates nothing.
    /// </summary>
    public class CDGPool<T> : IDisposableObj where T : class, IDisposableObj
    {
        bool m_isDisposed;
        LinkedList<T> m_freeObjList;
        LinkedList<T> m_activeObjList;

        public bool IsDisposed { get { return m_isDisposed; } }
        public LinkedList<T> ActiveObjList { get { return m_activeObjList; } }
        public int NumActiveObjs { get { return m_activeObjList.Count; } }

        public CDGPool()
        {
            m_freeObjList = new LinkedList<T>();
            m_activeObjList = new LinkedList<T>();
        }

        public void AddToPool(T obj)
        {
            m_freeObjList.AddLast(obj);
        }

        // Returns null when every object is checked out.
        public T CheckOutReturnNull()
        {
            LinkedListNode<T> node = m_freeObjList.First;
            if (node == null)
                return null;

            m_freeObjList.Remove(node);
            m_activeObjList.AddLast(node);
            return node.Value;
        }

        public T CheckOut()
        {
            T obj = CheckOutReturnNull();
            if (obj == null)
                throw new InvalidOperationException("CDGPool<" + typeof(T).Name + ">: no free object left to check out.");
            return obj;
        }

        // An object that is not checked out (already checked in) is left alone.
        public void CheckIn(T obj)
        {
            LinkedListNode<T> node = m_activeObjList.Find(obj);
            if (node != null)
                CheckInNode(node);
        }

        public void CheckInNode(LinkedListNode<T> node)
        {
            m_activeObjList.Remove(node);
            m_freeObjList.AddLast(node);
        }

        public void Dispose()
        {
            if (!IsDisposed)
            {
                foreach (T obj in m_activeObjList)
                    obj.Dispose();
                foreach (T obj in m_freeObjList)
                    obj.Dispose();
                m_activeObjList.Clear();
                m_freeObjList.Clear();
                m_isDisposed = true;
            }
        }
    }
}
