/*
 * Lets the host controller's player choose how game dialogue is shown, cycling among three display
 * types with left and right input. The player's setting is loaded as an int working copy in
 * OnEnter and OnDisplay, and the toggle methods edit that copy. HandleConfirm writes it back as a
 * DialogueDisplayType, and HandleCancel resets it to the snapshot taken in OnEnter. UpdateText
 * maps the current value to a localized label.
 */
namespace Brawler2D
{
    class SkipAllDialogueSuboptionObj : ChoiceSuboptionObj
    {
        /// <summary>
        /// Held as an int so the wraparound arithmetic can run on it; it is cast back to the enum
        /// on confirm.
        /// </summary>
        int m_dialogueDisplayType;
        int m_storedDialogueState;
        PlayerObj m_player;

        public SkipAllDialogueSuboptionObj(OptionsObj parent)
            : base(parent, "LOC_ID_OPTIONS_SKIP_GAME_DIALOGUE")
        {
        }

        public override void SetHighlightedButNotSelected()
        {
            (m_parentOptionObj as GameTweaksOptionsObj).SetDescriptionText("LOC_ID_OPTIONS_SKIP_GAME_DIALOGUE_DESCRIPTION");
            base.SetHighlightedButNotSelected();
        }

        public override void HandleInput(BrawlerMap inputMap)
        {
            if (inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
            {
                // Left steps down and right steps up, unlike easy mode, because there are three
                // states here.
                ToggleOptionLeft();
            }
            else if (inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE)
                || CheckMouseIncrement(inputMap))
            {
                ToggleOptionRight();
            }

            base.HandleInput(inputMap);
        }

        public override void OnEnter()
        {
            m_player = m_parentOptionObj.optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(m_parentOptionObj.optionsScreen.hostControllerIndex);
            m_dialogueDisplayType = (int)m_player.dialogueDisplayType;
            // Snapshot kept for HandleCancel; OnDisplay does not refresh it, so cancel returns to
            // the value from entry.
            m_storedDialogueState = m_dialogueDisplayType;
            UpdateText();
            base.OnEnter();
        }

        public override void OnDisplay()
        {
            m_player = m_parentOptionObj.optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(m_parentOptionObj.optionsScreen.hostControllerIndex);
            m_dialogueDisplayType = (int)m_player.dialogueDisplayType;
            UpdateText();
            base.OnDisplay();
        }

        private void ToggleOptionRight()
        {
            m_dialogueDisplayType += 1;

            // Keeps the value in 1..3: stepping right from 3 gives 4, which wraps to 1, and 0 is
            // never produced by stepping.
            if (m_dialogueDisplayType >= 4)
            {
                m_dialogueDisplayType = 1;
            }
            UpdateText();
        }

        private void ToggleOptionLeft()
        {
            m_dialogueDisplayType -= 1;

            // Stepping left from 1 gives 0, which wraps to 3.
            if (m_dialogueDisplayType <= 0)
            {
                m_dialogueDisplayType = 3;
            }
            UpdateText();
        }

        private void UpdateText()
        {
            // A value that matches none of the three cases leaves the previous label in place.
            switch ((DialogueDisplayType)m_dialogueDisplayType)
            {
                case DialogueDisplayType.PlayOnce:
                    m_optionTextObj.Text = LocaleBuilder.getString("LOC_ID_OPTIONS_PLAY_ONCE", m_optionTextObj);
                    break;
                case DialogueDisplayType.PlayAlways:
                    m_optionTextObj.Text = LocaleBuilder.getString("LOC_ID_OPTIONS_PLAY_ALWAYS", m_optionTextObj);
                    break;
                case DialogueDisplayType.NeverPlay:
                    m_optionTextObj.Text = LocaleBuilder.getString("LOC_ID_OPTIONS_PLAY_NEVER", m_optionTextObj);
                    break;
            }
        }

        public override void HandleConfirm()
        {
            // The player's setting changes only here; cancelling before this point leaves it
            // untouched.
            m_player.dialogueDisplayType = (DialogueDisplayType)m_dialogueDisplayType;
            m_parentOptionObj.DeselectAllSuboptions(true);
            base.HandleConfirm();
        }

        public override void HandleCancel()
        {
            // Restores the entry snapshot and relabels, so the display matches the player's
            // unchanged setting.
            m_dialogueDisplayType = m_storedDialogueState;
            UpdateText();
            base.HandleCancel();
        }
    }
}
