using System;

namespace JalmeVik
{
    /// <summary>
    /// Waits until a property or field of the target, named by string, has the value (compared as a float: a bool is
    /// 0 or 1), then completes.
    /// </summary>
    public class PropertyValueReachedAction : LogicAction
    {
        private object m_target;
        private string m_propertyName;
        private float m_value;

        public PropertyValueReachedAction(object target, string propertyName, float value)
            : base("Property Value Reached Action")
        {
            m_target = target;
            m_propertyName = propertyName;
            m_value = value;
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
            if (Convert.ToSingle(LogicReflection.GetValue(m_target, m_propertyName)) == m_value)
                ExecuteNext();
        }

        public override object Clone()
        {
            return new PropertyValueReachedAction(m_target, m_propertyName, m_value);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_target = null;
                base.Dispose();
            }
        }
    }
}
