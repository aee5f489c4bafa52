using System.Collections.Generic;
using System.Globalization;
using JalmeVik;
using Brawler2D.Resources;

namespace Brawler2D
{
    /// <summary>
    /// The game's text in the chosen language: strings and UI numbers by id from the LocStrings resources (read in the
    /// culture of languageType, falling back to the neutral English ones), the font each language draws with, and the
    /// text objects that take their text again when the language changes.
    /// </summary>
    public static class LocaleBuilder
    {
        private static readonly string[] m_cultureNames = { "en-US", "fr-FR", "de-DE", "ru-RU", "zh-CN", "pt-BR", "es-ES" };

        private static LanguageType m_languageType;
        private static HashSet<BrawlerTextObj> m_textRefreshList = new HashSet<BrawlerTextObj>();

        public static LanguageType languageType
        {
            get { return m_languageType; }
            set
            {
                m_languageType = value;
                LocStrings.Culture = new CultureInfo(m_cultureNames[(int)value], false);
            }
        }

        /// <summary>The text of id; given a text object, it takes the text again (and its language's font) whenever the language changes.</summary>
        public static string getString(string id, BrawlerTextObj textObj = null)
        {
            if (textObj != null)
            {
                textObj.locStringID = id;
                m_textRefreshList.Add(textObj);
            }
            return getResourceString(id) ?? id;
        }

        public static string getResourceString(string id)
        {
            return LocStrings.ResourceManager.GetString(id, LocStrings.Culture);
        }

        /// <summary>A number of the text resources, as the font sizes that a language needs.</summary>
        public static int getResourceInt(string id)
        {
            return int.Parse(getResourceString(id), CultureInfo.InvariantCulture);
        }

        /// <summary>The font that text set in fontName draws with in the current language.</summary>
        public static string GetLanguageFont(string fontName)
        {
            switch (m_languageType)
            {
                case LanguageType.Chinese_Simp:
                    return "NotoSans35CJK";
                case LanguageType.Russian:
                    return "NotoSans35";
                case LanguageType.English:
                    return fontName;
                default: // The hand-lettered fonts lack the accented letters
                    if (fontName == "LoveYa15")
                        return "RobotoSlab15";
                    if (fontName == "LoveYa35")
                        return "RobotoSlab35";
                    return fontName;
            }
        }

        public static void AddToTextRefreshList(BrawlerTextObj textObj)
        {
            m_textRefreshList.Add(textObj);
        }

        public static void RemoveFromTextRefreshList(BrawlerTextObj textObj)
        {
            m_textRefreshList.Remove(textObj);
        }

        public static bool TextRefreshListContains(BrawlerTextObj textObj)
        {
            return m_textRefreshList.Contains(textObj);
        }

        /// <summary>After a change of language: every registered text takes its font and text again, then every screen refreshes its own.</summary>
        public static void RefreshAllText(GameController game)
        {
            foreach (BrawlerTextObj textObj in m_textRefreshList)
            {
                textObj.ChangeFontNoDefault(textObj.defaultFontName);
                textObj.Text = getString(textObj.locStringID);
                textObj.FontSize = textObj.FontSize;
            }

            foreach (Screen screen in game.ScreenManager.GetScreens())
            {
                BrawlerScreen brawlerScreen = screen as BrawlerScreen;
                if (brawlerScreen != null)
                {
                    brawlerScreen.RefreshTextObjs();
                }
            }
        }
    }
}
