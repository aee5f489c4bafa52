using System;
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// Stops the parent LogicSet's execution until an external call to ExecuteExternalCall() is made.
    /// </summary>
    public class WaitForExternalResumeCallAction: LogicAction
    {
        #region Private Fields

        private ArenaZone m_zone;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiates a new WaitForExternalResumeCallAction.
        /// </summary>
        /// <param name="zone">The zone in which the logic set resides.</param>
        public WaitForExternalResumeCallAction(ArenaZone zone) : base("Wait For External Resume Call Action")
        {
            m_zone = zone;
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Does nothing as this action doesn't do anything when the Logic Set's execution reaches it.
        /// </summary>
        protected override void Execute()
        {
        }

        /// <summary>
        /// Tells the parent LogicSet to continue executing.
        /// </summary>
        public void ExecuteExternalCall()
        {
            // Tell LogicSet to continue execution
            ParentLogicSet.ExecuteNext(this, false);
        }

        /// <summary>
        /// Duplicates this logic action.
        /// </summary>
        /// <returns>A copy of 'this' LogicAction.</returns>
        public override object Clone()
        {
            return new WaitForExternalResumeCallAction(m_zone);
        }

        /// <summary>
        /// Disposes of non-managed objects and calls the parents Dispose() method.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                // Get rid of all non-disposable items
                m_zone = null;

                // Let LogicAction figure out whether it should dispose of other items
                base.Dispose();
            }
        }

        #endregion
    }
}
