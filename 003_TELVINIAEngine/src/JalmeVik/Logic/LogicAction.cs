namespace JalmeVik
{
    /// <summary>
    /// One step of a LogicSet. The set starts it (Execute) and updates it every frame until it completes by calling
    /// ExecuteNext; its sequenceType tells whether the set waits for that (Serial) or goes on at once (Parallel).
    /// </summary>
    public abstract class LogicAction : IDisposableObj
    {
        private string m_name;
        private bool m_isActive;
        private bool m_isDisposed;

        internal LogicAction m_nextAction;
        // The authority's "next" for this action, arrived before the action completed here.
        internal bool m_netNextReceived;

        public LogicAction(string name)
        {
            m_name = name;
        }

        #region Properties

        public LogicSet ParentLogicSet { get; internal set; }
        public LogicAction NextLogicAction { get { return m_nextAction; } }
        public SequenceType sequenceType { get; set; }
        /// <summary>True from the start of the action until it completes or stops.</summary>
        public bool IsActive { get { return m_isActive; } internal set { m_isActive = value; } }
        public bool IsDisposed { get { return m_isDisposed; } }

        #endregion

        #region Methods

        internal void Run()
        {
            m_isActive = true;
            Execute();
        }

        protected abstract void Execute();

        /// <summary>Completes this action: its set goes on.</summary>
        public virtual void ExecuteNext()
        {
            ParentLogicSet.ExecuteNext(this);
        }

        /// <summary>Makes the set, if it is running, go on from this action (as a jump).</summary>
        public void ExecuteIfActive()
        {
            if (ParentLogicSet != null && ParentLogicSet.IsActive)
                ParentLogicSet.JumpTo(this);
        }

        public virtual void Update(float elapsedSeconds)
        {
        }

        /// <summary>Stops the action while it runs, because its set stops or moves elsewhere.</summary>
        public virtual void Stop()
        {
            m_isActive = false;
        }

        /// <summary>Returns the action to its state before running; the set calls it before each run.</summary>
        public virtual void Reset()
        {
            m_isActive = false;
            ResetNetworkState();
        }

        /// <summary>Forgets what the network authority sent for this action.</summary>
        internal virtual void ResetNetworkState()
        {
            m_netNextReceived = false;
        }

        /// <summary>A new action doing the same as this one, in no set.</summary>
        public abstract object Clone();

        public override string ToString()
        {
            return m_name;
        }

        public virtual void Dispose()
        {
            if (!m_isDisposed)
            {
                m_isDisposed = true;
                m_isActive = false;
                ParentLogicSet = null;
                m_nextAction = null;
            }
        }

        #endregion
    }
}
