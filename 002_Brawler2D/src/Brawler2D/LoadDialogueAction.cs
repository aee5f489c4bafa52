using System;
using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// Runs the dialogue of that class name for the host unless the host has seen it (see PlayerObj.HasSeenDialogue;
    /// alwaysPlay runs it anyway), and completes once the dialogue screen has closed.
    /// </summary>
    public class LoadDialogueAction : LogicAction, MNetUpdateMaster
    {
        private ArenaScreen m_arenaScreen;
        private string m_dialogueName;
        private bool m_alwaysPlay;

        public LoadDialogueAction(ArenaScreen arenaScreen, string dialogueName, bool alwaysPlay) : base("Load Dialogue Action")
        {
            m_arenaScreen = arenaScreen;
            m_dialogueName = dialogueName;
            m_alwaysPlay = alwaysPlay;
        }

        protected override void Execute()
        {
            PlayerObj hostPlayer = m_arenaScreen.Game.PlayerManager.hostPlayer;
            if (hostPlayer != null && (m_alwaysPlay || !hostPlayer.HasSeenDialogue(m_dialogueName)))
            {
                hostPlayer.AddDialogueSeen(m_dialogueName);
                IDialogueObj dialogue = (IDialogueObj)Activator.CreateInstance(Type.GetType("Brawler2D." + m_dialogueName));
                dialogue.RunDialogue(m_arenaScreen.Game, hostPlayer.controllerIndex, m_arenaScreen.stageName);
            }
            else
            {
                ExecuteNext();
            }
        }

        public override void Update(float elapsedSeconds)
        {
            ScreenType screenType = m_arenaScreen.Game.ScreenManager.CurrentScreenType;
            if (screenType != ScreenType.Dialogue && screenType != ScreenType.Options)
            {
                ParentLogicSet.ExecuteNext(this, false);
            }
        }

        public override Object Clone()
        {
            return new LoadDialogueAction(m_arenaScreen, m_dialogueName, m_alwaysPlay);
        }

        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_arenaScreen = null;

                base.Dispose();
            }
        }
    }
}
