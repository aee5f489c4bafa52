namespace JalmeVik
{
    /// <summary>
    /// Puts the set's Tag on cooldown for the duration, through the owner's AddCooldownTimerToActiveLS(duration, tag)
    /// (the tag is read when the action runs), then completes.
    /// </summary>
    public class AddLSCooldownAction : LogicAction
    {
        private const string COOLDOWN_METHOD = "AddCooldownTimerToActiveLS";

        private object m_owner;
        private float m_duration;
        private LogicSet m_logicSet;

        public AddLSCooldownAction(object owner, float duration, LogicSet logicSet)
            : base("Add LS Cooldown Action")
        {
            m_owner = owner;
            m_duration = duration;
            m_logicSet = logicSet;
        }

        protected override void Execute()
        {
            LogicReflection.Invoke(m_owner, COOLDOWN_METHOD, new object[] { m_duration, m_logicSet.Tag });
            ExecuteNext();
        }

        public override object Clone()
        {
            return new AddLSCooldownAction(m_owner, m_duration, m_logicSet);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_owner = null;
                m_logicSet = null;
                base.Dispose();
            }
        }
    }
}
