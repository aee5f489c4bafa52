/*
 * An options-menu entry that lets the player cycle through four localized display modes with left
 * and right input, wrapping at both ends. Pressing confirm casts the selected index to
 * DisplayType, passes it to the screen manager's resolution change and then deselects every option
 * entry, while cancel only deselects them. The selection goes back to the first entry on
 * Initialize, OnEnter and OnExit.
 */
using CDGCore;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Brawler2D
{
    class FullscreenOptionsObj : OptionsObj
    {
        private int m_selectionIndex;

        /// <summary>
        /// Entry order matters: HandleConfirm casts the index straight to DisplayType, so position
        /// i must line up with DisplayType value i.
        /// </summary>
        string[] m_optionList = new string[]{
            LocaleBuilder.getString("LOC_ID_OPTIONS_WINDOW", null),
            LocaleBuilder.getString("LOC_ID_OPTIONS_WINDOW_NO_BORDER", null),
            LocaleBuilder.getString("LOC_ID_OPTIONS_FULL", null),
            LocaleBuilder.getString("LOC_ID_OPTIONS_FULL_NO_BORDER", null)};

        public FullscreenOptionsObj(OptionsScreen parentScreen) : base(parentScreen, "LOC_ID_OPTIONS_TOGGLE_FULLSCREEN") {
        }


        public override void Initialize()
        {
            m_selectionIndex = 0;
            UpdateSelectionIndex();
            base.Initialize();
        }

        public override void OnEnter()
        {
            m_selectionIndex = 0;
            UpdateSelectionIndex();
            base.OnEnter();
        }

        private void UpdateSelectionIndex()
        {
        }

        public override void HandleInput(BrawlerMap inputMap)
        {
            // Kept so UpdateSelectionIndex runs only when a left or right press actually moved the
            // selection.
            int oldSelectionIndex = m_selectionIndex;

            if (inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
            {
                m_selectionIndex--;
            }
            else if(inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE))
            {
                m_selectionIndex++;
            }

            // Wraps at both ends: with four entries, -1 becomes 3 and 4 becomes 0.
            if (m_selectionIndex < 0)
            {
                m_selectionIndex = m_optionList.Length - 1;
            }
            if (m_selectionIndex > m_optionList.Length - 1)
            {
                m_selectionIndex = 0;
            }

            if (oldSelectionIndex != m_selectionIndex)
            {
                UpdateSelectionIndex();
            }

            // Confirm is checked after navigation, so a direction and confirm pressed in the same
            // frame apply the newly chosen index.
            if (inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE))
            {
                HandleConfirm();
            }
            else if (inputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_IGNORE))
            {
                // Cancel leaves the option without changing the display mode.
                this.optionsScreen.DeselectAllOptionsObjs();
            }
        }

        public override void OnExit()
        {
            m_selectionIndex = 0;
            UpdateSelectionIndex();
            base.OnExit();
        }

        public void HandleConfirm()
        {
            // Example: index 2, the LOC_ID_OPTIONS_FULL entry, is passed as (DisplayType)2.
            optionsScreen.Game.ScreenManager.ChangeResolutionTest((DisplayType)m_selectionIndex);

            this.optionsScreen.DeselectAllOptionsObjs();
        }

        public override void Reset()
        {
        }
    }
}
