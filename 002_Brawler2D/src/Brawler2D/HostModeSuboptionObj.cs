/*
 * Shows a two-way Manual/Auto choice backed by the config file's autoHost flag. Initialize and
 * OnDisplay turn the flag into an index. Left and right input moves the index with wraparound.
 * UpdateSelectionIndexText both shows the label and writes the flag back, so the in-memory config
 * follows every change while the player browses. HandleConfirm deselects and writes the config to
 * disk.
 */
using System;

namespace Brawler2D
{
    class HostModeSuboptionObj : ChoiceSuboptionObj
    {
        /// <summary>
        /// Reads and writes the config object directly, with no local copy, so other readers see
        /// changes at once.
        /// </summary>
        public bool AutoHost
        {
            get { return SaveManager.configFile.autoHost; }
            set { SaveManager.configFile.autoHost = value; }
        }

        int m_selectionIndex = 0;
        /// <summary>
        /// The order matters: index 1 means AutoHost is true, and index 0 means it is false.
        /// </summary>
        string[] m_optionList = new String[] { "Manual", "Auto" };
        public HostModeSuboptionObj(OptionsObj parent)
            : base(parent, "LOC_ID_OPTIONS_HOST_MODE")
        {
        }

        public override void Initialize()
        {
            m_selectionIndex = (AutoHost ? 1 : 0);
            UpdateSelectionIndexText();
            base.Initialize();
        }

        public override void OnDisplay()
        {
            m_selectionIndex = (AutoHost ? 1 : 0);
            UpdateSelectionIndexText();
            base.OnDisplay();
        }

        public override void OnEnter()
        {
            base.OnEnter();
        }

        private void UpdateSelectionIndexText()
        {
            m_optionTextObj.Text = m_optionList[m_selectionIndex];
            // Writing back here applies each shown change straight away, not only on confirm.
            AutoHost = (m_selectionIndex == 1);
        }

        public override void HandleInput(BrawlerMap inputMap)
        {
            int oldselectionIndex = m_selectionIndex;
            if (inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
            {
                m_selectionIndex--;
            }
            else if (inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE))
            {
                m_selectionIndex++;
            }
            // With two entries the index wraps: left from 0 gives 1, and right from 1 gives 0.
            if (m_selectionIndex < 0)
            {
                m_selectionIndex = m_optionList.Length - 1;
            }

            if (m_selectionIndex > m_optionList.Length - 1)
            {
                m_selectionIndex = 0;
            }

            // The text and flag are refreshed only when the index actually moved.
            if (oldselectionIndex != m_selectionIndex)
            {
                UpdateSelectionIndexText();
            }
            base.HandleInput(inputMap);
        }

        public override void HandleConfirm()
        {
            m_parentOptionObj.DeselectAllSuboptions(true);
            // Confirming writes the config to disk. Cancelling leaves the in-memory flag already
            // changed.
            SaveManager.SaveConfig();
        }

        public override void Reset()
        {
        }
    }
}
