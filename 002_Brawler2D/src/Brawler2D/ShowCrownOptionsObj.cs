/*
 * An options-menu entry that toggles whether crowns show on the title screen. Selecting it flips
 * the saved crown setting between on and off, keeps its one- or two-crown count, and saves the
 * config. It then updates the title screen's crowns if that screen can be found, relabels itself
 * Show or Hide, and schedules every option to be deselected.
 */
using JalmeVik;
using Tweener;

namespace Brawler2D
{
    class ShowCrownOptionsObj : OptionsObj
    {
        public ShowCrownOptionsObj(OptionsScreen parentScreen)
            : base(parentScreen, "LOC_ID_OPTIONS_SHOW_CROWN")
        {
        }

        /// <summary>
        /// The title reads Show while the setting is off and Hide while it is on; any other
        /// showCrown value leaves the current title untouched.
        /// </summary>
        public void RefreshState()
        {
            if (SaveManager.configFile.showCrown == CrownType.OneCrownOff ||
                SaveManager.configFile.showCrown == CrownType.TwoCrownsOff)
            {
                m_titleLocString = "LOC_ID_OPTIONS_SHOW_CROWN";
                m_titleTextObj.Text = LocaleBuilder.getString(m_titleLocString, m_titleTextObj);
            }
            else if (SaveManager.configFile.showCrown == CrownType.OneCrownOn ||
                SaveManager.configFile.showCrown == CrownType.TwoCrownsOn)
            {
                m_titleLocString = "LOC_ID_OPTIONS_HIDE_CROWN";
                m_titleTextObj.Text = LocaleBuilder.getString(m_titleLocString, m_titleTextObj);
            }
        }

        public override void OnEnter()
        {
            base.OnEnter();
            // The as-cast yields null when no TitleScreen is returned, in which case only the
            // saved setting changes.
            TitleScreen titleScreen = optionsScreen.Game.ScreenManager.GetScreenFromType(ScreenType.Title, false) as TitleScreen;
            // Each case flips only on/off and keeps the crown count; on shows the first crown and
            // shows the second only for two crowns, while off hides both. Unlisted values change
            // and save nothing.
            switch (SaveManager.configFile.showCrown)
            {
                case CrownType.OneCrownOff://one crown turned off, turn one crown on
                    SaveManager.configFile.showCrown = CrownType.OneCrownOn;
                    SaveManager.SaveConfig();
                    if (titleScreen != null)
                    {
                        titleScreen.DisplayFirstCrown(true);
                        titleScreen.DisplaySecondCrown(false);
                    }
                    break;
                case CrownType.OneCrownOn://one crown turned on, turn crown off
                    SaveManager.configFile.showCrown = CrownType.OneCrownOff;
                    SaveManager.SaveConfig();
                    if (titleScreen != null)
                    {
                        titleScreen.DisplayFirstCrown(false);
                        titleScreen.DisplaySecondCrown(false);
                    }
                    break;
                case CrownType.TwoCrownsOff://two crowns turned off, turn crown on
                    SaveManager.configFile.showCrown = CrownType.TwoCrownsOn;
                    SaveManager.SaveConfig();
                    if (titleScreen != null)
                    {
                        titleScreen.DisplayFirstCrown(true);
                        titleScreen.DisplaySecondCrown(true);
                    }
                    break;
                case CrownType.TwoCrownsOn://two crowns turned on, turn crown off
                    SaveManager.configFile.showCrown = CrownType.TwoCrownsOff;
                    SaveManager.SaveConfig();
                    if (titleScreen != null)
                    {
                        titleScreen.DisplayFirstCrown(false);
                        titleScreen.DisplaySecondCrown(false);
                    }
                    break;
            }

            // Runs after the switch so the label matches the new value, e.g. OneCrownOff becomes
            // OneCrownOn and the title becomes Hide.
            RefreshState();
            // The target method is named by string, so renaming DeselectAllOptionsObjs is not
            // caught at compile time.
            Tween.RunFunction(0, optionsScreen, "DeselectAllOptionsObjs");
        }

        /// <summary>
        /// Left empty: the toggle's state lives only in the saved config.
        /// </summary>
        public override void Reset()
        {
        }
    }
}
