/*
 * Presents the host controller's player's easy-mode flag as a yes/no choice in an options menu.
 * OnEnter or OnDisplay loads the player's current flag into a local copy. Input flips only that
 * copy, HandleConfirm writes it back to the player, and HandleCancel restores the value captured
 * at OnEnter.
 */
using System;

namespace Brawler2D
{
    class EasyModeSuboptionObj : ChoiceSuboptionObj
    {
        /// <summary>
        /// Working copy that input edits; the player itself changes only on confirm.
        /// </summary>
        bool m_enableEasyMode;
        /// <summary>
        /// Value captured at OnEnter so that cancel can undo any edits made since then.
        /// </summary>
        bool m_storedEasyModeState;
        PlayerObj m_player;

        public EasyModeSuboptionObj(OptionsObj parent)
            : base(parent, "LOC_ID_OPTIONS_EASY_MODE")
        {
        }

        public override void SetHighlightedButNotSelected()
        {
            (m_parentOptionObj as GameTweaksOptionsObj).SetDescriptionText("LOC_ID_OPTIONS_EASY_MODE_DESCRIPTION");
            base.SetHighlightedButNotSelected();
        }

        public override void HandleInput(BrawlerMap inputMap)
        {
            // With only two states, left and right both just flip the flag, so the direction
            // pressed does not matter.
            if (inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
            {
                ToggleOption();
            }
            else if (inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE)
                || CheckMouseIncrement(inputMap))
            {
                ToggleOption();
            }

            base.HandleInput(inputMap);
        }

        public override void OnEnter()
        {
            // This must run before HandleConfirm, which writes through m_player.
            m_player = m_parentOptionObj.optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(m_parentOptionObj.optionsScreen.hostControllerIndex);
            m_enableEasyMode = m_player.enableEasyMode;
            m_storedEasyModeState = m_enableEasyMode;
            UpdateText();
            base.OnEnter();
        }

        public override void OnDisplay()
        {
            // Refreshes the copy and the label without touching the stored state, so a later
            // cancel still reverts to the value from OnEnter.
            m_player = m_parentOptionObj.optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(m_parentOptionObj.optionsScreen.hostControllerIndex);
            m_enableEasyMode = m_player.enableEasyMode;
            UpdateText();
            base.OnDisplay();
        }

        private void ToggleOption()
        {
            m_enableEasyMode = !m_enableEasyMode;
            UpdateText();
        }

        private void UpdateText()
        {
            String locString = "LOC_ID_GENERAL_YES";
            if (m_enableEasyMode == false)
            {
                locString = "LOC_ID_GENERAL_NO";
            }
            m_optionTextObj.Text = LocaleBuilder.getString(locString, m_optionTextObj);
        }

        public override void HandleConfirm()
        {
            m_player.enableEasyMode = m_enableEasyMode;
            // The player's flag is set before the suboptions are deselected and the base confirm
            // runs.
            m_parentOptionObj.DeselectAllSuboptions(true);
            base.HandleConfirm();
        }

        public override void HandleCancel()
        {
            // Only the working copy is reverted; the player was never changed, because
            // HandleConfirm is the only method that writes to it.
            m_enableEasyMode = m_storedEasyModeState;
            UpdateText();
            base.HandleCancel();
        }
    }
}
