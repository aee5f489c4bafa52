using System;

namespace JalmeVik
{
    /// <summary>
    /// Calls a method of the target, named by string, and runs the first set if it returns true (or non-zero), else
    /// the second, completing when that set ends. In a networked set the authority decides and sends the branch.
    /// </summary>
    public class IfElseAction : LogicAction
    {
        private object m_target;
        private string m_functionName;
        private LogicSet m_ifLogicSet;
        private LogicSet m_elseLogicSet;
        private LogicSet m_runningSet;
        private sbyte m_receivedBranch = -1;

        public IfElseAction(object target, string functionName, LogicSet ifLogicSet, LogicSet elseLogicSet)
            : base("If Else Action")
        {
            m_target = target;
            m_functionName = functionName;
            m_ifLogicSet = ifLogicSet;
            m_elseLogicSet = elseLogicSet;
        }

        protected override void Execute()
        {
            m_runningSet = null;
            if (ParentLogicSet.AwaitsAuthority)
            {
                if (m_receivedBranch >= 0)
                    RunBranch(m_receivedBranch == 1);
                return;
            }

            bool branch = Convert.ToBoolean(LogicReflection.Invoke(m_target, m_functionName, null));
            ParentLogicSet.SendBranch(this, branch);
            RunBranch(branch);
        }

        internal void ReceiveBranch(bool branch)
        {
            m_receivedBranch = (sbyte)(branch ? 1 : 0);
            if (IsActive && m_runningSet == null)
                RunBranch(branch);
        }

        private void RunBranch(bool branch)
        {
            m_runningSet = branch ? m_ifLogicSet : m_elseLogicSet;
            m_runningSet.Execute();
            if (!m_runningSet.IsActive)
                ExecuteNext();
        }

        public override void Update(float elapsedSeconds)
        {
            if (m_runningSet == null)
                return;
            m_runningSet.Update(elapsedSeconds);
            if (!m_runningSet.IsActive)
                ExecuteNext();
        }

        public override void Stop()
        {
            if (m_runningSet != null)
                m_runningSet.Stop();
            base.Stop();
        }

        internal override void ResetNetworkState()
        {
            m_receivedBranch = -1;
            base.ResetNetworkState();
        }

        public override object Clone()
        {
            return new IfElseAction(m_target, m_functionName, m_ifLogicSet, m_elseLogicSet);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_target = null;
                m_ifLogicSet = null;
                m_elseLogicSet = null;
                m_runningSet = null;
                base.Dispose();
            }
        }
    }
}
