namespace JalmeVik
{
    /// <summary>
    /// Sets a property or field of the target, named by string, to the value, then completes.
    /// </summary>
    public class ChangePropertyAction : LogicAction
    {
        private object m_target;
        private string m_propertyName;
        private object m_value;

        public ChangePropertyAction(object target, string propertyName, object value)
            : base("Change Property Action")
        {
            m_target = target;
            m_propertyName = propertyName;
            m_value = value;
        }

        protected override void Execute()
        {
            LogicReflection.SetValue(m_target, m_propertyName, m_value);
            ExecuteNext();
        }

        public override object Clone()
        {
            return new ChangePropertyAction(m_target, m_propertyName, m_value);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_target = null;
                m_value = null;
                base.Dispose();
            }
        }
    }
}
