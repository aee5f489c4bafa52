/*
 * Provides two yes/no suboptions for the gameplay-tweaks page, one for allowing same-class choice
 * and one for disabling arrow indicators. Each reads its flag from the player at the host
 * controller index and flips a local copy on left or right input. It writes the copy to the player
 * only on confirm and restores the value recorded at OnEnter on cancel. OnDisplay refreshes the
 * copy and the text without touching the recorded value. On highlight, each one puts its own
 * description into the parent's box, so the parent must be a GameTweaksOptionsObj.
 */
using SpriteSystem2;
using Microsoft.Xna.Framework.Input;
using InputSystem2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalmeVik;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    class AllowSameClassSuboption : ChoiceSuboptionObj
    {
        /// <summary>
        /// Working copy of the player's allowSameClass. It reaches the player only in
        /// HandleConfirm.
        /// </summary>
        private bool m_allowSameClass;
        /// <summary>
        /// Value recorded on entry, which HandleCancel restores.
        /// </summary>
        private bool m_storedDialogueState;
        private PlayerObj m_player;

        public AllowSameClassSuboption(OptionsObj parent)
            : base(parent, "LOC_ID_OPTIONS_ALLOW_SAME_CLASS")
        {
        }

        public override void SetHighlightedButNotSelected()
        {
            (m_parentOptionObj as GameTweaksOptionsObj).SetDescriptionText("LOC_ID_OPTIONS_ALLOW_SAME_CLASS_DESCRIPTION");

            base.SetHighlightedButNotSelected();
        }


        /// <summary>
        /// Left and right both call ToggleOption, so for a two-state choice any direction flips it.
        /// base.HandleInput runs on every call, whatever the input.
        /// </summary>
        public override void HandleInput(BrawlerMap inputMap)
        {
            if (inputMap.JustPressed(PlayerAction.Menu_Left) == true ||
                inputMap.JustPressed(PlayerAction.Menu_AltLeft) == true)
            {
                ToggleOption();
            }
            else if (inputMap.JustPressed(PlayerAction.Menu_Right) == true ||
                inputMap.JustPressed(PlayerAction.Menu_AltRight) == true ||
                CheckMouseIncrement(inputMap) == true)
            {
                ToggleOption();
            }
            base.HandleInput(inputMap);
        }

        public override void OnEnter()
        {
            // Needs a player at the host controller index, because the next line dereferences it.
            m_player = m_parentOptionObj.optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(m_parentOptionObj.optionsScreen.hostControllerIndex);

            m_allowSameClass = m_player.allowSameClass;
            m_storedDialogueState = m_allowSameClass;

            UpdateText();
            base.OnEnter();
        }

        /// <summary>
        /// Reloads the shown value but leaves the stored cancel value as set in OnEnter.
        /// </summary>
        public override void OnDisplay()
        {
            m_player = m_parentOptionObj.optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(m_parentOptionObj.optionsScreen.hostControllerIndex);

            m_allowSameClass = m_player.allowSameClass;

            UpdateText();
            base.OnDisplay();
        }

        private void ToggleOption()
        {
            m_allowSameClass = !m_allowSameClass;
            UpdateText();
        }

        private void UpdateText()
        {
            // Shows YES when same-class is allowed and NO otherwise.
            string locString = "LOC_ID_GENERAL_YES";
            if (m_allowSameClass == false)
                locString = "LOC_ID_GENERAL_NO";

            m_optionTextObj.Text = LocaleBuilder.getString(locString, m_optionTextObj);
        }

        /// <summary>
        /// Commits the working copy to the player, then deselects all suboptions.
        /// </summary>
        public override void HandleConfirm()
        {
            m_player.allowSameClass = m_allowSameClass;
            m_parentOptionObj.DeselectAllSuboptions(true);

            base.HandleConfirm();
        }

        public override void HandleCancel()
        {
            m_allowSameClass = m_storedDialogueState;
            UpdateText();

            base.HandleCancel();
        }
    }

    /// <summary>
    /// Same pattern as the same-class option, backed by the player's disableArrowIndicators.
    /// </summary>
    class DisableIndicatorsSuboptionObj : ChoiceSuboptionObj
    {
        private bool m_disableIndicators;
        private bool m_storedIndicatorState;
        private PlayerObj m_player;

        public DisableIndicatorsSuboptionObj(OptionsObj parent)
            : base(parent, "LOC_ID_OPTIONS_DISABLE_INDICATORS")
        {
        }

        public override void SetHighlightedButNotSelected()
        {
            (m_parentOptionObj as GameTweaksOptionsObj).SetDescriptionText("LOC_ID_OPTIONS_DISABLE_INDICATORS_DESCRIPTION");

            base.SetHighlightedButNotSelected();
        }


        public override void HandleInput(BrawlerMap inputMap)
        {
            if (inputMap.JustPressed(PlayerAction.Menu_Left) == true ||
                inputMap.JustPressed(PlayerAction.Menu_AltLeft) == true)
            {
                ToggleOption();
            }
            else if (inputMap.JustPressed(PlayerAction.Menu_Right) == true ||
                inputMap.JustPressed(PlayerAction.Menu_AltRight) == true ||
                CheckMouseIncrement(inputMap) == true)
            {
                ToggleOption();
            }
            base.HandleInput(inputMap);
        }

        /// <summary>
        /// Records the flag on entry, which is the value HandleCancel restores.
        /// </summary>
        public override void OnEnter()
        {
            m_player = m_parentOptionObj.optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(m_parentOptionObj.optionsScreen.hostControllerIndex);

            m_disableIndicators = m_player.disableArrowIndicators;
            m_storedIndicatorState = m_disableIndicators;

            UpdateText();
            base.OnEnter();
        }

        public override void OnDisplay()
        {
            m_player = m_parentOptionObj.optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(m_parentOptionObj.optionsScreen.hostControllerIndex);

            m_disableIndicators = m_player.disableArrowIndicators;

            UpdateText();
            base.OnDisplay();
        }

        private void ToggleOption()
        {
            m_disableIndicators = !m_disableIndicators;
            UpdateText();
        }

        private void UpdateText()
        {
            // YES means the indicators are disabled, not that they are shown.
            string locString = "LOC_ID_GENERAL_YES";
            if (m_disableIndicators == false)
                locString = "LOC_ID_GENERAL_NO";

            m_optionTextObj.Text = LocaleBuilder.getString(locString, m_optionTextObj);
        }

        /// <summary>
        /// Writes to the player only here, so toggling without confirming leaves the player
        /// unchanged.
        /// </summary>
        public override void HandleConfirm()
        {
            m_player.disableArrowIndicators = m_disableIndicators;
            m_parentOptionObj.DeselectAllSuboptions(true);
            base.HandleConfirm();
        }

        /// <summary>
        /// Restores the value from OnEnter and updates the text before the base cancel.
        /// </summary>
        public override void HandleCancel()
        {
            m_disableIndicators = m_storedIndicatorState;
            UpdateText();

            base.HandleCancel();
        }
    }
}
