using System;

namespace JalmeVik
{
    /// <summary>
    /// Opens a network scope of kind T (Forced, IgnoreParent, Uninterruptible) until disposed:
    /// <c>using (new NetScope&lt;Forced&gt;()) { ... }</c>. Scopes nest; status is true while one of kind T is open.
    /// </summary>
    public class NetScope<T> : IDisposable
    {
        private static int m_openCount;
        private bool m_isDisposed;

        public static bool status
        {
            get { return m_openCount > 0; }
        }

        public NetScope()
        {
            m_openCount++;
        }

        public void Dispose()
        {
            if (!m_isDisposed)
            {
                m_isDisposed = true;
                m_openCount--;
            }
        }
    }
}
