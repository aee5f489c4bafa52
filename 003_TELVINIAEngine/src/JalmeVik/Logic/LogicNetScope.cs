using System;

namespace JalmeVik
{
    /// <summary>
    /// The network settings that LogicSet.NetworkedScope gives to the sets made while it is open (the innermost open
    /// scope wins; inside LogicSet.NetworkedIgnoredScope no set is networked).
    /// isAuthority: this peer runs the sets and decides their flow; sync: the authority sends what it does;
    /// ignoreRemote: drop what the authority sends; ownerLB: the owner's current block, set to the block of a set
    /// executed from the network; stopOwner: called before such an execution.
    /// </summary>
    public class LogicNetScope : IDisposable
    {
        private static LogicNetScope m_current;

        private LogicNetScope m_outer;
        private bool m_ignored;
        private bool m_isDisposed;

        internal readonly Func<bool> isAuthority;
        internal readonly Func<bool> sync;
        internal readonly Func<bool> ignoreRemote;
        internal readonly BoxedLB ownerLB;
        internal readonly Action stopOwner;

        internal LogicNetScope(Func<bool> isAuthority, Func<bool> sync, Func<bool> ignoreRemote, BoxedLB ownerLB, Action stopOwner, bool ignored)
        {
            this.isAuthority = isAuthority;
            this.sync = sync;
            this.ignoreRemote = ignoreRemote;
            this.ownerLB = ownerLB;
            this.stopOwner = stopOwner;
            m_ignored = ignored;
            m_outer = m_current;
            m_current = this;
        }

        /// <summary>The settings for a set made now, or null when it is not networked.</summary>
        internal static LogicNetScope Current
        {
            get
            {
                for (LogicNetScope scope = m_current; scope != null; scope = scope.m_outer)
                {
                    if (scope.m_ignored)
                        return null;
                }
                return m_current;
            }
        }

        public void Dispose()
        {
            if (!m_isDisposed)
            {
                m_isDisposed = true;
                m_current = m_outer;
            }
        }
    }
}
