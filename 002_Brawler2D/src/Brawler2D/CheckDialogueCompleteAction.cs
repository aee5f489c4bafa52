/*
 * Polling logic action that holds its logic set while the current screen is Dialogue or Options.
 * Execute advances at once if neither screen is showing. Otherwise Update re-checks the screen
 * every frame and calls ParentLogicSet.ExecuteNext(this, false) once both have closed. Options
 * counts as still waiting, so opening it from a dialogue keeps the set paused.
 */
using System;
using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// This action keeps waiting by polling until the dialogue screen has ended.
    /// Used for logic where we need dialogue to end before continuing.
    /// </summary>
    public class CheckDialogueCompleteAction : LogicAction, MNetUpdateMaster
    {
        GameController m_game;
        public CheckDialogueCompleteAction(GameController game) : base("Check Dialogue Complete Action")
        {
            m_game = game;
        }
        protected override void Execute()
        {
            if (m_game.ScreenManager.CurrentScreenType != ScreenType.Dialogue && m_game.ScreenManager.CurrentScreenType != ScreenType.Options)
            {
                ExecuteNext();
            }
        }
        public override void Update(float elapsedSeconds)
        {
            if (m_game.ScreenManager.CurrentScreenType != ScreenType.Dialogue && m_game.ScreenManager.CurrentScreenType != ScreenType.Options)
            {
                ParentLogicSet.ExecuteNext(this, false);
            }
            base.Update(elapsedSeconds);
        }
        public override object Clone()
        {
            // The clone holds the same GameController reference as the original.
            return new CheckDialogueCompleteAction(m_game);
        }
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                // Clears the reference so the disposed action no longer holds the game.
                m_game = null;
                base.Dispose();
            }
        }
    }
}
