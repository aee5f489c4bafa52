/*
 * Holds one Action and runs it on Call; a null action makes Call throw NullReferenceException.
 */
using System;

namespace cs.Blit
{
    public class Capture
    {
        private System.Action m_action;

        public Capture(System.Action action)
        {
            m_action = action;
        }

        public void Call()
        {
            m_action.Invoke();
        }
    }
}
