/*
 * Options entry that sets whether gamepad rumble is disabled for the player on the options
 * screen's host controller. The choice is kept as a pending value while the menu is open. Confirm
 * writes it to the player's input map, and Cancel restores the value captured on entry. On exit
 * the controls are saved when the pending value differs from that captured value. The title text
 * is resized for some languages when content loads and again when text is refreshed.
 */
using System.Collections.Generic;
using JalmeVik;
using Brawler2D;

namespace Brawler2D
{
    class RumbleSuboptionObj : ChoiceSuboptionObj
    {
        PlayerObj m_player;
        /// <summary>
        /// Pending choice shown on screen, where true means rumble is disabled.
        /// </summary>
        bool m_disableGamepadRumble;
        /// <summary>
        /// Value captured in OnEnter, used to revert on Cancel and to decide whether OnExit saves.
        /// </summary>
        bool m_storedDisableGamepadRumble;

        public RumbleSuboptionObj(OptionsObj parent)
            : base(parent, "LOC_ID_OPTIONS_DISABLE_RUMBLE")
        {
            m_playSwitchSound = true;
        }

        /// <summary>
        /// Passes through every item from the base loader, then shrinks the title to fit languages
        /// with longer labels. Example: French gives font size 10 at 0.85 width.
        /// </summary>
        public override IEnumerable<object> LoadContent()
		{
			foreach (object obj in base.LoadContent())
			{
				yield return obj;
			}
			m_titleTextObj.FontSize = 12;
			m_titleTextObj.ScaleX = 1f;
			switch (LocaleBuilder.languageType)
			{
				case LanguageType.English:
				case LanguageType.Russian:
					m_titleTextObj.ScaleX = 0.92f;
					break;
				case LanguageType.French:
					m_titleTextObj.FontSize = 10;
					m_titleTextObj.ScaleX = 0.85f;
					break;
				case LanguageType.German:
					break;
				case LanguageType.Chinese_Simp:
					break;
				case LanguageType.Portuguese_Brazil:
					m_titleTextObj.FontSize = 11;
					m_titleTextObj.ScaleX = 0.95f;
					break;
				default:
					break;
			}
		}

        /// <summary>
        /// Applies the same size rules as LoadContent so that a language change after loading keeps
        /// the same layout.
        /// </summary>
        public override void RefreshTextObjs()
        {
            base.RefreshTextObjs();
            m_titleTextObj.FontSize = 12f;
            m_titleTextObj.ScaleX = 1f;
            LanguageType languageType = LocaleBuilder.languageType;
            switch (languageType)
            {
                case LanguageType.English:
                case LanguageType.Russian:
                    m_titleTextObj.ScaleX = 0.92f;
                    return;
                case LanguageType.French:
                    m_titleTextObj.FontSize = 10f;
                    m_titleTextObj.ScaleX = 0.85f;
                    return;
                case LanguageType.German:
                    break;
                case LanguageType.Chinese_Simp:
                    break;
                case LanguageType.Portuguese_Brazil:
                    m_titleTextObj.FontSize = 11f;
                    m_titleTextObj.ScaleX = 0.95f;
                    break;
                default:
                    return;
            }
        }

        public void SetPlayer(PlayerObj player) {
            m_player = player;
        }

        public override void HandleInput(BrawlerMap inputMap)
        {

            // Left and right both flip the value, since the option has only two states.
            if ( inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
            {
                ToggleOption();
            }
            else if (inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE) || this.CheckMouseIncrement(inputMap))
            {
                 ToggleOption();
            }

            base.HandleInput(inputMap);

        }

        public override void OnEnter()
        {
            // Looks up the host controller's player again on each entry. If none is found, the
            // pending value keeps whatever it held before.
            m_player = m_parentOptionObj.optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(m_parentOptionObj.optionsScreen.hostControllerIndex);
            if (m_player != null)
            {
                m_disableGamepadRumble = m_player.inputMap.disableRumble;
            }
            // Taken after the player's value is read, so Cancel and OnExit compare against the
            // setting as it was on entry.
            m_storedDisableGamepadRumble = m_disableGamepadRumble;
            UpdateText();
            base.OnEnter();
        }

        public override void OnDisplay()
        {
            // Refreshes the pending value but leaves the stored value alone, so Cancel still
            // returns to the value from entry.
            m_player = m_parentOptionObj.optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(m_parentOptionObj.optionsScreen.hostControllerIndex);
            if (m_player != null)
            {
                m_disableGamepadRumble = m_player.inputMap.disableRumble;
            }
            UpdateText();
            base.OnDisplay();
        }

        void ToggleOption() {
            m_disableGamepadRumble = !m_disableGamepadRumble;
            UpdateText();
        }

        void UpdateText() {
            // Shows "Yes" when rumble is disabled, because the option's label asks whether to
            // disable rumble.
            string text = "LOC_ID_GENERAL_YES";
            if (!m_disableGamepadRumble)
            {
                text = "LOC_ID_GENERAL_NO";
            }
            m_optionTextObj.Text = LocaleBuilder.getString(text, m_optionTextObj);
        }

 

        /// <summary>
        /// Only at this point does the choice reach the player's input map; it is skipped when no
        /// player was found.
        /// </summary>
        public override void HandleConfirm()
        {
            if (m_player != null)
            {
                m_player.inputMap.disableRumble = m_disableGamepadRumble;
            }
            m_parentOptionObj.DeselectAllSuboptions(true);
            base.HandleConfirm();
        }

        /// <summary>
        /// Restores the value from entry and redraws the text.
        /// </summary>
        public override void HandleCancel()
        {
            m_disableGamepadRumble = m_storedDisableGamepadRumble;
            UpdateText();
            base.HandleCancel();
        }

        /// <summary>
        /// Saves only when the value differs from the one captured on entry. Toggling twice
        /// therefore writes nothing.
        /// </summary>
        public override void OnExit()
        {
            if (m_player != null && m_storedDisableGamepadRumble != m_disableGamepadRumble) {
                SaveManager.SaveControls(m_player);
            }
            base.OnExit();
        }
    }
}
