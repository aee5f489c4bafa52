namespace JalmeVik
{
    /// <summary>
    /// Sets a property or field of the target to the value that a member of the source has when the action runs.
    /// </summary>
    public class ChangePropertyByRefAction : LogicAction
    {
        private object m_target;
        private string m_propertyName;
        private object m_source;
        private string m_sourcePropertyName;

        public ChangePropertyByRefAction(object target, string propertyName, object source, string sourcePropertyName)
            : base("Change Property By Ref Action")
        {
            m_target = target;
            m_propertyName = propertyName;
            m_source = source;
            m_sourcePropertyName = sourcePropertyName;
        }

        protected override void Execute()
        {
            LogicReflection.SetValue(m_target, m_propertyName, LogicReflection.GetValue(m_source, m_sourcePropertyName));
            ExecuteNext();
        }

        public override object Clone()
        {
            return new ChangePropertyByRefAction(m_target, m_propertyName, m_source, m_sourcePropertyName);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_target = null;
                m_source = null;
                base.Dispose();
            }
        }
    }
}
