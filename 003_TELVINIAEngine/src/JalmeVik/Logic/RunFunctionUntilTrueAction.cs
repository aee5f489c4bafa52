using System;

namespace JalmeVik
{
    /// <summary>
    /// Calls a method of the target, named by string, when it starts and every update, and completes once it returns true.
    /// </summary>
    public class RunFunctionUntilTrueAction : LogicAction
    {
        private object m_target;
        private string m_functionName;
        private object[] m_args;

        public RunFunctionUntilTrueAction(object target, string functionName, params object[] args)
            : base("Run Function Until True Action")
        {
            m_target = target;
            m_functionName = functionName;
            m_args = args;
        }

        protected override void Execute()
        {
            Check();
        }

        public override void Update(float elapsedSeconds)
        {
            Check();
        }

        private void Check()
        {
            if (Convert.ToBoolean(LogicReflection.Invoke(m_target, m_functionName, m_args)))
                ExecuteNext();
        }

        public override object Clone()
        {
            return new RunFunctionUntilTrueAction(m_target, m_functionName, m_args);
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
