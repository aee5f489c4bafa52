namespace JalmeVik
{
    /// <summary>
    /// Runs another LogicSet as a child of its own set, updating it, and completes when that set ends.
    /// </summary>
    public class RunLogicSetAction : LogicAction
    {
        private LogicSet m_logicSet;

        public RunLogicSetAction(LogicSet logicSet)
            : base("Run Logic Set Action")
        {
            m_logicSet = logicSet;
        }

        public LogicSet logicSet { get { return m_logicSet; } }

        protected override void Execute()
        {
            m_logicSet.Execute();
            if (!m_logicSet.IsActive)
                ExecuteNext();
        }

        public override void Update(float elapsedSeconds)
        {
            m_logicSet.Update(elapsedSeconds);
            if (!m_logicSet.IsActive)
                ExecuteNext();
        }

        public override void Stop()
        {
            m_logicSet.Stop();
            base.Stop();
        }

        public override object Clone()
        {
            return new RunLogicSetAction(m_logicSet);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_logicSet = null;
                base.Dispose();
            }
        }
    }
}
