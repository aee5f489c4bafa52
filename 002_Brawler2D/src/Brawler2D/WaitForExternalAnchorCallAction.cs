/*
 * A logic action that holds its parent logic set in place until outside code calls it by anchor
 * name. The constructor builds a list of names and a parallel list of empty action slots.
 * LinkLogicActionsToName fills a slot, and ExecuteLogicActionAtAnchor runs the linked action. If
 * that slot is still null, it logs and completes the parent set instead. Because ExecuteNext and
 * Execute do nothing, the parent thread moves on only through these calls, so an action must be
 * linked before its anchor is called for it to run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using CDGCore;

namespace Brawler2D
{
    public class WaitForExternalAnchorCallAction : LogicAction
    {
        /// <summary>
        /// Parallel to m_actionNameList: slot i holds the action for name i and stays null until
        /// linked.
        /// </summary>
        private List<LogicAction> m_actionList; //List of the logic actions to execute
        private List<string> m_actionNameList; //List of the logic to refer to

        public List<string> actionNameList
        {
            get { return m_actionNameList; }
        }

        public WaitForExternalAnchorCallAction(List<string> actionNameArray) : base("Wait For External Anchor Call Action")
        {
            m_actionNameList = new List<string>();
            m_actionList = new List<LogicAction>();
            // Both lists grow together, so an index found in the name list is always valid for the
            // action list.
            for (int i = 0; i < actionNameArray.Count; i++)
            {
                m_actionList.Add(null);
                m_actionNameList.Add(actionNameArray[i]);
            }
        }

        #region Pod Specific

        public void LinkLogicActionsToName(string name, LogicAction action)
        {
            // IndexOf returns the first match, so with duplicate names only the first slot is ever
            // linked or executed.
            int index = m_actionNameList.IndexOf(name);
            CDGDebug.Assert(index > -1, "Cannot link logic action to anchor name: " + name + " as it does not exist");
            m_actionList[index] = action;
        }

        public void ExecuteLogicActionAtAnchor(string name)
        {
            int index = m_actionNameList.IndexOf(name);
            CDGDebug.Assert(index > -1, "Cannot execute logic action with anchor name: " + name + " as it does not exist");
            LogicAction action = m_actionList[index];

            if (action != null)
            {
                action.ExecuteIfActive();
            }
            else if (action == null) //Action failed to link, assume Pod exited before call could be made
            {
                System.Console.WriteLine("Could not find Anchor of name: " + name + " to run Logic action.");
                // Completing the parent set here releases the thread that the empty ExecuteNext
                // otherwise keeps waiting.
                this.ParentLogicSet.ExecuteComplete();
            }
        }
        #endregion

        public override void ExecuteNext()
        {
            //Must be empty to prevent the parent logic thread from continuing
        }

        protected override void Execute()
        {
            //This action must make no action when executed
        }

        #region Cloning/Disposables
        public override object Clone()
        {
            // Only the names are carried over, into a new list, so every slot in the clone starts
            // unlinked.
            return new WaitForExternalAnchorCallAction(m_actionNameList);
        }
        public override void Dispose()
        {
            if (!this.IsDisposed)
            {
                for (int i = 0; i < m_actionList.Count; i++)
                {
                    m_actionList[i] = null;
                }
                m_actionList.Clear();
                m_actionNameList.Clear();

                // After disposal both lists are null, so linking or executing by name can no
                // longer be used on this instance.
                m_actionNameList = null;
                m_actionList = null;
                base.Dispose();
            }
        }
        #endregion
    }
}
