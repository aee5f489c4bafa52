using CDGCore;

namespace JalmeVik
{
    /// <summary>
    /// Writes its message to the console (a level script's trace), then completes.
    /// </summary>
    public class TraceAction : LogicAction
    {
        private string m_message;

        public TraceAction(string message)
            : base("Trace Action")
        {
            m_message = message;
        }

        protected override void Execute()
        {
            CDConsole.Log(m_message);
            ExecuteNext();
        }

        public override object Clone()
        {
            return new TraceAction(m_message);
        }
    }
}
