namespace JalmeVik
{
    /// <summary>
    /// Calls a method of the target, named by string, with the arguments, then completes.
    /// </summary>
    public class RunFunctionAction : LogicAction
    {
        private object m_target;
        private string m_functionName;
        private object[] m_args;

        public RunFunctionAction(object target, string functionName, params object[] args)
            : base("Run Function Action")
        {
            m_target = target;
            m_functionName = functionName;
            m_args = args;
        }

        protected override void Execute()
        {
            LogicReflection.Invoke(m_target, m_functionName, m_args);
            ExecuteNext();
        }

        public override object Clone()
        {
            return new RunFunctionAction(m_target, m_functionName, m_args);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_target = null;
                m_args = null;
                base.Dispose();
            }
        }
    }
}
