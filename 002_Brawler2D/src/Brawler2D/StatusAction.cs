/*
 * Two logic actions that hold a logic set until a local player's input matches a condition: the
 * first waits for an action's button to be pressed, the second for it to be released. Execute
 * tests the condition once. If it already holds, the set moves on at once through
 * ParentLogicSet.ExecuteNext. If not, a flag is set so that Update re-tests the condition every
 * frame until it holds.
 */
using System;
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    public class CheckButtonPressedAction : LogicAction
    {
        private PlayerObj m_source;
        private PlayerAction m_playerAction;
        /// <summary>
        /// Set only when the first test in Execute fails, so Update polls only after the action has
        /// started.
        /// </summary>
        private bool m_execute;

        public CheckButtonPressedAction(PlayerObj source, PlayerAction playerAction) 
            : base("Check Button Pressed Action")
        {
            m_source = source;
            m_playerAction = playerAction;
            m_execute = false;
        }

        protected override void Execute()
        {
            // A non-local player never passes this test, so the set stays on this action for that
            // player.
            if (m_source.IsLocal() && m_source.inputMap.Pressed(m_playerAction, BrawlerMap.Locking.LOCK_IGNORE))
                this.ParentLogicSet.ExecuteNext(this);
            else
                m_execute = true;
        }

        public override void Update(float elapsedSeconds)
        {
            if (m_execute && m_source.IsLocal() && m_source.inputMap.Pressed(m_playerAction, BrawlerMap.Locking.LOCK_IGNORE))
            {
                ParentLogicSet.ExecuteNext(this);
            }
            // The base update still runs on the frame the set is advanced.
            base.Update(elapsedSeconds);
        }
        public override object Clone()
        {
            // The copy shares the same player and starts with the polling flag cleared.
            return new CheckButtonPressedAction(m_source, m_playerAction);
        }
        public override void Dispose()
        {
            // The IsDisposed guard makes a second Dispose call do nothing.
            if (!IsDisposed)
            {
                m_source = null;
                base.Dispose();
            }
        }
    }

    public class CheckButtonReleasedAction : LogicAction
    {
        private PlayerObj m_source;
        private PlayerAction m_playerAction;
        private bool m_execute;

        public CheckButtonReleasedAction(PlayerObj source, PlayerAction playerAction)
            : base("Check Button Released Action")
        {
            m_source = source;
            m_playerAction = playerAction;
            m_execute = false;
        }

        protected override void Execute()
        {
            // This mirrors the pressed check with the test inverted, so it advances as soon as the
            // button is not held.
            if (m_source.IsLocal() && !m_source.inputMap.Pressed(m_playerAction, BrawlerMap.Locking.LOCK_IGNORE))
                this.ParentLogicSet.ExecuteNext(this);
            else
                m_execute = true;
        }

        public override void Update(float elapsedSeconds)
        {
            if (m_execute && m_source.IsLocal() && !m_source.inputMap.Pressed(m_playerAction, BrawlerMap.Locking.LOCK_IGNORE))
            {
                ParentLogicSet.ExecuteNext(this);
            }
            base.Update(elapsedSeconds);
        }
        public override object Clone()
        {
            return new CheckButtonReleasedAction(m_source, m_playerAction);
        }
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_source = null;
                base.Dispose();
            }
        }
    }
}
