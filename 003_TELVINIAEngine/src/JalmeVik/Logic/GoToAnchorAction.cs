namespace JalmeVik
{
    /// <summary>
    /// Makes its set go on from the anchor action.
    /// </summary>
    public class GoToAnchorAction : LogicAction
    {
        private LogicAction m_anchor;

        public GoToAnchorAction(LogicAction anchor)
            : base("Go To Anchor Action")
        {
            m_anchor = anchor;
        }

        protected override void Execute()
        {
            m_anchor.ExecuteIfActive();
        }

        public override object Clone()
        {
            return new GoToAnchorAction(m_anchor);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_anchor = null;
                base.Dispose();
            }
        }
    }
}
