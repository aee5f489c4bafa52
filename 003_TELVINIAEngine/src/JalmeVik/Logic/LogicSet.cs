using System;
using System.Collections.Generic;
using System.IO;

namespace JalmeVik
{
    /// <summary>
    /// A list of LogicActions run in order: Execute starts the first, and each Serial action holds the next back until
    /// it completes, while a Parallel one lets the next start in the same frame. Update updates every running action;
    /// the set completes when its last action completes. Built with LogicSet.Begin(set), LogicSet.Add(action), LogicSet.End().
    ///
    /// Network: a set made inside NetworkedScope gets an id and that scope's settings. Its authority peer executes it
    /// and sends what it does (execute, stop, finish, the completion of MNetUpdateMaster actions, IfElseAction branches,
    /// predictions); the other peers do it when the message arrives (NetExecute). A set executed by an action of a
    /// running set is that set's child: it runs on every peer with its parent, sends nothing and stops with it.
    /// </summary>
    public class LogicSet : IDisposableObj
    {
        #region Network codes (the first values of the game's RPC enum)

        private const byte NET_EXECUTE = 0;
        private const byte NET_NEXT = 1;
        private const byte NET_STOP = 2;
        private const byte NET_UNINTERRUPTIBLE = 4;
        private const byte NET_PREDICT = 5;
        private const byte NET_IF_ELSE = 6;
        private const byte NET_FINISH = 7;

        #endregion

        #region Static Attributes

        private static LogicSet m_building;
        // The set whose action runs now: the parent of the sets executed meanwhile.
        private static LogicSet m_running;
        private static bool m_receiving;

        private static uint m_nextID;
        private static Dictionary<uint, LogicSet> m_networkedSets = new Dictionary<uint, LogicSet>();
        private static uint m_nextIDZero;
        private static Dictionary<uint, LogicSet> m_networkedSetsZero;

        #endregion

        #region Private Attributes

        private string m_name;
        private LogicAction m_firstAction;
        private LogicAction m_lastAction;
        private LogicAction m_activeAction;

        private LogicAction m_pendingAction;
        private bool m_hasPending;
        private bool m_inRun;
        private int m_runCount;
        private List<LogicAction> m_updateList = new List<LogicAction>();

        private LogicSet m_parent;
        private List<LogicSet> m_children = new List<LogicSet>();

        private bool m_isActive;
        private bool m_isComplete;
        private bool m_uninterruptible;
        private bool m_isDisposed;

        private LogicNetScope m_net;
        private uint m_id;

        // The LogicBlock that holds this set (a block holds copies of the sets given to it).
        internal LogicBlock m_block;

        #endregion

        public LogicSet(string name)
            : this(name, LogicNetScope.Current)
        {
        }

        private LogicSet(string name, LogicNetScope net)
        {
            m_name = name;
            Tag = "";
            m_net = net;
            if (net != null)
            {
                m_id = m_nextID++;
                m_networkedSets[m_id] = this;
            }
        }

        #region Properties

        public string Tag { get; set; }
        public LogicAction firstNode { get { return m_firstAction; } }
        /// <summary>The action the set waits on (the last one started).</summary>
        public LogicAction ActiveLogicAction { get { return m_activeAction; } }
        public bool IsActive { get { return m_isActive; } }
        public bool isEmpty { get { return m_firstAction == null; } }
        /// <summary>True once the set has run to its end (or has nothing to run), until it runs again.</summary>
        public bool isComplete { get { return !m_isActive && (m_isComplete || m_firstAction == null); } }
        /// <summary>True while a run that started inside NetScope&lt;Uninterruptible&gt; goes on.</summary>
        public bool uninterruptible { get { return m_uninterruptible; } }
        public bool IsDisposed { get { return m_isDisposed; } }

        #endregion

        #region Building

        public static void Begin(LogicSet logicSet)
        {
            m_building = logicSet;
        }

        public static void Add(LogicAction action, SequenceType sequenceType = SequenceType.Serial)
        {
            if (m_building == null)
                throw new InvalidOperationException("LogicSet.Add called outside LogicSet.Begin/End.");
            m_building.AddAction(action, sequenceType);
        }

        public static void End()
        {
            m_building = null;
        }

        public void AddAction(LogicAction action, SequenceType sequenceType = SequenceType.Serial)
        {
            action.ParentLogicSet = this;
            action.sequenceType = sequenceType;
            action.m_nextAction = null;
            if (m_lastAction == null)
                m_firstAction = action;
            else
                m_lastAction.m_nextAction = action;
            m_lastAction = action;
        }

        /// <summary>A new set with copies of this set's actions, its tag and its network settings.</summary>
        internal LogicSet Clone()
        {
            LogicSet clone = new LogicSet(m_name, m_net);
            clone.Tag = Tag;
            for (LogicAction action = m_firstAction; action != null; action = action.m_nextAction)
                clone.AddAction((LogicAction)action.Clone(), action.sequenceType);
            return clone;
        }

        #endregion

        #region Running

        public void Execute()
        {
            LogicSet parent = Caller;
            bool local = IsLocalCall(parent);
            if (!local && !m_net.isAuthority())
                return; // the authority's message runs it here

            if (m_isActive)
                StopActions();

            if (parent != this)
            {
                m_parent = parent;
                if (parent != null && !parent.m_children.Contains(this))
                    parent.m_children.Add(this);
            }
            m_uninterruptible = NetScope<Uninterruptible>.status;
            if (!local && ShouldSend)
            {
                Message(NET_EXECUTE).Send();
                if (m_uninterruptible)
                    Message(NET_UNINTERRUPTIBLE).Send();
            }

            m_isActive = true;
            m_isComplete = false;
            m_runCount++;
            for (LogicAction action = m_firstAction; action != null; action = action.m_nextAction)
                action.Reset();
            Continue(m_firstAction);
        }

        /// <summary>Executes on this peer whatever its network authority, sending nothing.</summary>
        public void ForceExecute()
        {
            using (new NetScope<Forced>())
            {
                Execute();
            }
        }

        public void Update(float elapsedSeconds)
        {
            if (!m_isActive)
                return;

            // Actions started during this update wait for the next one.
            m_updateList.Clear();
            for (LogicAction action = m_firstAction; action != null; action = action.m_nextAction)
            {
                if (action.IsActive)
                    m_updateList.Add(action);
            }

            int runCount = m_runCount;
            LogicSet outer = m_running;
            m_running = this;
            try
            {
                for (int i = 0; i < m_updateList.Count && m_isActive && m_runCount == runCount; i++)
                {
                    if (m_updateList[i].IsActive)
                        m_updateList[i].Update(elapsedSeconds);
                }
            }
            finally
            {
                m_running = outer;
            }
        }

        /// <summary>
        /// Completes the action: if the set waits on it, the set goes on. On a peer that is not the authority of a
        /// networked set, an MNetUpdateMaster action completes only by the authority's message (forced), however the
        /// set was started.
        /// </summary>
        public void ExecuteNext(LogicAction action, bool forced = false)
        {
            if (!action.IsActive || action.ParentLogicSet != this)
                return;

            if (action is MNetUpdateMaster && m_net != null && !forced)
            {
                if (!m_net.isAuthority())
                    return;
                if (!m_receiving && ShouldSend)
                    Message(NET_NEXT).Put((ushort)IndexOf(action)).Send();
            }

            action.IsActive = false;
            if (m_isActive && action == m_activeAction)
                Continue(action.m_nextAction);
        }

        /// <summary>Ends the run now, as if it had reached its end.</summary>
        public void ExecuteComplete()
        {
            if (!IsLocalCall(Caller) && ShouldSend)
                Message(NET_FINISH).Send();
            Complete();
        }

        public void Stop()
        {
            if (!m_isActive)
                return;
            if (!IsLocalCall(Caller) && ShouldSend)
                Message(NET_STOP).Send();

            StopActions();
            m_isActive = false;
            m_uninterruptible = false;
        }

        /// <summary>Stops the set and takes its actions out, without disposing them.</summary>
        public void Clear()
        {
            StopActions();
            m_isActive = false;
            for (LogicAction action = m_firstAction; action != null; action = action.m_nextAction)
                action.ParentLogicSet = null;
            m_firstAction = null;
            m_lastAction = null;
        }

        /// <summary>Goes on from the action (one of this set's), leaving the action it waited on.</summary>
        internal void JumpTo(LogicAction action)
        {
            if (m_activeAction != null && m_activeAction != action && m_activeAction.IsActive)
                m_activeAction.Stop();
            Continue(action);
        }

        // Starts actions from next on until one must be waited for; an action completing or jumping while it starts
        // only queues its successor here, so that long sets of instant actions run in a loop.
        private void Continue(LogicAction next)
        {
            m_pendingAction = next;
            m_hasPending = true;
            if (m_inRun)
                return;

            m_inRun = true;
            LogicSet outer = m_running;
            m_running = this;
            try
            {
                while (m_hasPending && m_isActive)
                {
                    LogicAction action = m_pendingAction;
                    m_hasPending = false;
                    if (action == null)
                    {
                        if (m_lastAction != null && m_lastAction.IsActive)
                            m_activeAction = m_lastAction; // a Parallel last action still runs
                        else
                            Complete();
                        break;
                    }

                    m_activeAction = action;
                    action.Run();
                    if (action.IsActive && action.m_netNextReceived)
                        ExecuteNext(action, true);

                    if (!m_hasPending && m_activeAction == action && (!action.IsActive || action.sequenceType == SequenceType.Parallel))
                    {
                        m_pendingAction = action.m_nextAction;
                        m_hasPending = true;
                    }
                }
            }
            finally
            {
                m_inRun = false;
                m_running = outer;
            }
        }

        private void Complete()
        {
            for (LogicAction action = m_firstAction; action != null; action = action.m_nextAction)
            {
                if (action.IsActive)
                    action.Stop();
            }
            m_activeAction = null;
            m_hasPending = false;
            m_children.Clear();
            m_isActive = false;
            m_isComplete = true;
            m_uninterruptible = false;
        }

        private void StopActions()
        {
            for (LogicAction action = m_firstAction; action != null; action = action.m_nextAction)
            {
                if (action.IsActive)
                    action.Stop();
            }
            m_activeAction = null;
            m_hasPending = false;

            LogicSet[] children = m_children.ToArray();
            m_children.Clear();
            foreach (LogicSet child in children)
            {
                if (child.m_parent == this)
                    child.Stop();
            }
        }

        private int IndexOf(LogicAction action)
        {
            int index = 0;
            for (LogicAction node = m_firstAction; node != action; node = node.m_nextAction)
                index++;
            return index;
        }

        private LogicAction ActionAt(int index)
        {
            LogicAction action = m_firstAction;
            for (int i = 0; i < index; i++)
                action = action.m_nextAction;
            return action;
        }

        #endregion

        #region Network

        /// <summary>Sets made while the returned scope is open are networked with these settings (see LogicNetScope).</summary>
        public static LogicNetScope NetworkedScope(Func<bool> isAuthority, Func<bool> sync, Func<bool> ignoreRemote,
                                                   BoxedLB ownerLB = null, Action stopOwner = null)
        {
            return new LogicNetScope(isAuthority, sync, ignoreRemote, ownerLB, stopOwner, false);
        }

        /// <summary>Sets made while the returned scope is open are not networked, whatever scope is open inside it.</summary>
        public static LogicNetScope NetworkedIgnoredScope()
        {
            return new LogicNetScope(null, null, null, null, null, true);
        }

        public static LogicSet Get(uint id)
        {
            LogicSet logicSet;
            if (m_networkedSets.TryGetValue(id, out logicSet) && !logicSet.IsDisposed)
                return logicSet;
            return null;
        }

        /// <summary>The ids go back to where they were at the first reset (the sets made at start-up keep theirs).</summary>
        public static void NetReset()
        {
            if (m_networkedSetsZero == null)
            {
                m_networkedSetsZero = new Dictionary<uint, LogicSet>(m_networkedSets);
                m_nextIDZero = m_nextID;
            }
            m_nextID = m_nextIDZero;
            m_networkedSets = new Dictionary<uint, LogicSet>(m_networkedSetsZero);
        }

        /// <summary>Does what the authority sent: code is the message's RPC value, message the rest of it.</summary>
        public static void NetExecute(LogicSet logicSet, int code, BinaryReader message)
        {
            bool outer = m_receiving;
            m_receiving = true;
            try
            {
                switch (code)
                {
                    case NET_EXECUTE:
                        logicSet.ExecuteFromNetwork();
                        break;
                    case NET_NEXT:
                        LogicAction action = logicSet.ActionAt(message.ReadUInt16());
                        if (action.IsActive)
                            logicSet.ExecuteNext(action, true);
                        else
                            action.m_netNextReceived = true;
                        break;
                    case NET_STOP:
                        logicSet.Stop();
                        break;
                    case NET_UNINTERRUPTIBLE:
                        logicSet.m_uninterruptible = true;
                        break;
                    case NET_PREDICT:
                        if (logicSet.m_block != null)
                            logicSet.m_block.n_predictedLS = logicSet;
                        break;
                    case NET_IF_ELSE:
                        IfElseAction ifElse = (IfElseAction)logicSet.ActionAt(message.ReadUInt16());
                        ifElse.ReceiveBranch(message.ReadBoolean());
                        break;
                    case NET_FINISH:
                        logicSet.ExecuteComplete();
                        break;
                    default:
                        throw new ArgumentException("LogicSet.NetExecute: no logic message has the code " + code + ".");
                }
            }
            finally
            {
                m_receiving = outer;
            }
        }

        /// <summary>Forgets the network state of the last run: uninterruptibility and messages not yet used.</summary>
        public void ResetNetworkState()
        {
            m_uninterruptible = false;
            for (LogicAction action = m_firstAction; action != null; action = action.m_nextAction)
                action.ResetNetworkState();
        }

        /// <summary>True when this peer must wait for the authority's decisions in this set.</summary>
        internal bool AwaitsAuthority
        {
            get { return m_net != null && !m_net.isAuthority(); }
        }

        internal void SendBranch(LogicAction action, bool branch)
        {
            if (m_net != null && !m_receiving && ShouldSend)
                Message(NET_IF_ELSE).Put((ushort)IndexOf(action)).Put(branch).Send();
        }

        internal void SendPrediction()
        {
            if (m_net != null && !m_receiving && ShouldSend)
                Message(NET_PREDICT).Send();
        }

        /// <summary>Makes this set's block the current block of the owner named by the network scope.</summary>
        internal void MakeBlockCurrent()
        {
            if (m_net != null && m_net.ownerLB != null && m_block != null)
                m_net.ownerLB.logicBlock = m_block;
        }

        private void ExecuteFromNetwork()
        {
            if (m_net == null || (m_net.ignoreRemote != null && m_net.ignoreRemote()))
                return;
            LogicBlock ownerBlock = m_net.ownerLB != null ? m_net.ownerLB.logicBlock : null;
            if (ownerBlock != null && ownerBlock.ActiveLS != null && ownerBlock.ActiveLS.uninterruptible)
                return;

            if (m_net.stopOwner != null)
                m_net.stopOwner();
            if (m_block != null)
                m_block.ActiveLS = this;
            MakeBlockCurrent();
            Execute();
        }

        // The running set on whose behalf a call is made (a set stopped meanwhile is nobody's parent).
        private static LogicSet Caller
        {
            get { return NetScope<IgnoreParent>.status || m_running == null || !m_running.m_isActive ? null : m_running; }
        }

        // A call made while a set runs an action (every peer runs that action), from the network or forced is this
        // peer's own: it sends nothing and needs no authority.
        private bool IsLocalCall(LogicSet caller)
        {
            return m_net == null || caller != null || m_receiving || NetScope<Forced>.status;
        }

        private bool ShouldSend
        {
            get { return m_net.sync() && m_net.isAuthority() && BlitNet.Online; }
        }

        private BlitNet.Channel Message(byte code)
        {
            return BlitNet.Ordered.Make().Put(code).Put(m_id);
        }

        #endregion

        public void Dispose()
        {
            if (!m_isDisposed)
            {
                StopActions();
                m_isActive = false;
                LogicAction action = m_firstAction;
                while (action != null)
                {
                    LogicAction next = action.m_nextAction;
                    action.Dispose();
                    action = next;
                }
                m_firstAction = null;
                m_lastAction = null;

                LogicSet registered;
                if (m_net != null && m_networkedSets.TryGetValue(m_id, out registered) && registered == this)
                    m_networkedSets.Remove(m_id);
                m_block = null;
                m_isDisposed = true;
            }
        }
    }
}
