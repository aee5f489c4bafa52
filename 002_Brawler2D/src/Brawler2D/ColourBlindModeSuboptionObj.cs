/*
 * Yes/no option for the host player's colour-blind mode that edits a local copy and writes it to
 * the player only on confirm. OnEnter reads the player's flag and keeps a snapshot. Left or right
 * input, or a mouse click, toggles the copy and refreshes the text. HandleConfirm stores the copy
 * on the player, and HandleCancel restores the snapshot.
 */
using Tweener.Ease;
using cs;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    class ColourBlindModeSuboptionObj : ChoiceSuboptionObj
    {
        bool m_enableColourBlindMode;
        bool m_storedColourBlindEnabledState;
        PlayerObj m_player;

        public ColourBlindModeSuboptionObj(OptionsObj parent) : base(parent, "LOC_ID_OPTIONS_COLOUR_BLIND_MODE") { }

        /// <summary>
        /// The parent must be a GameTweaksOptionsObj, because with any other parent the as cast
        /// gives null and the description call throws.
        /// </summary>
        public override void SetHighlightedButNotSelected()
        {
            (m_parentOptionObj as GameTweaksOptionsObj).SetDescriptionText("LOC_ID_OPTIONS_COLOUR_BLIND_MODE_DESCRIPTION");
            base.SetHighlightedButNotSelected();
        }
        
        public override void HandleInput(BrawlerMap inputMap)
        {
            // With only two states, left and right both just flip the value. CheckMouseIncrement
            // runs before base.HandleInput updates the click bounds, so it uses the bounds from
            // the previous pass.
            if (inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
            {
                ToggleOption();
            }
            else if (inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE) || CheckMouseIncrement(inputMap))
            {
                ToggleOption();
            }

            base.HandleInput(inputMap);
        }

        public override void OnEnter()
        {
            m_player = m_parentOptionObj.optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(m_parentOptionObj.optionsScreen.hostControllerIndex);
            m_enableColourBlindMode = m_player.enableColorBlindMode;
            
            m_storedColourBlindEnabledState = m_enableColourBlindMode;
            

            UpdateText();
            base.OnEnter();
        }

        public override void OnDisplay()
        {
            // The shown value is refreshed from the player without touching the snapshot kept by
            // OnEnter.
            m_player = m_parentOptionObj.optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(m_parentOptionObj.optionsScreen.hostControllerIndex);
            m_enableColourBlindMode = m_player.enableColorBlindMode;
            UpdateText();

            base.OnDisplay();
        }

        private void ToggleOption()
        {
            m_enableColourBlindMode = !m_enableColourBlindMode;
            UpdateText();
        }

        private void UpdateText()
        {
            string yesno = "LOC_ID_GENERAL_YES";
            if (!m_enableColourBlindMode)
            {
                yesno = "LOC_ID_GENERAL_NO";
            }
            m_optionTextObj.Text = LocaleBuilder.getString(yesno, m_optionTextObj);
        }

        public override void HandleConfirm()
        {
            // Until this point, toggles live only in m_enableColourBlindMode, and the player's own
            // flag is unchanged.
            m_player.enableColorBlindMode = m_enableColourBlindMode;
            m_parentOptionObj.DeselectAllSuboptions(true);
            base.HandleConfirm();
        }

        public override void HandleCancel()
        {
            m_enableColourBlindMode = m_storedColourBlindEnabledState;
            UpdateText();
            base.HandleCancel();
        }
    }
}
