using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;

namespace InputSystem2
{
    /// <summary>
    /// The text of a key on a US keyboard: the character it types, or its short name ("Shift", "F1", "Space") if it
    /// types none; "" for a key with neither, which cannot be bound or shown.
    /// </summary>
    public static class InputReader
    {
        // The unshifted and shifted character of each key that types one, besides the letters and the digits.
        private static readonly Dictionary<Keys, string> m_characters = new Dictionary<Keys, string>
        {
            { Keys.OemSemicolon, ";:" }, { Keys.OemPlus, "=+" }, { Keys.OemComma, ",<" }, { Keys.OemMinus, "-_" },
            { Keys.OemPeriod, ".>" }, { Keys.OemQuestion, "/?" }, { Keys.OemTilde, "`~" }, { Keys.OemOpenBrackets, "[{" },
            { Keys.OemPipe, "\\|" }, { Keys.OemCloseBrackets, "]}" }, { Keys.OemQuotes, "'\"" }, { Keys.OemBackslash, "\\|" },
            { Keys.Multiply, "**" }, { Keys.Add, "++" }, { Keys.Subtract, "--" }, { Keys.Decimal, ".." }, { Keys.Divide, "//" },
        };

        private static readonly Dictionary<Keys, string> m_names = new Dictionary<Keys, string>
        {
            { Keys.Space, "Space" }, { Keys.Enter, "Enter" }, { Keys.Tab, "Tab" }, { Keys.Escape, "Esc" }, { Keys.Back, "Back" },
            { Keys.Insert, "Ins" }, { Keys.Delete, "Del" }, { Keys.Home, "Home" }, { Keys.End, "End" },
            { Keys.PageUp, "PgUp" }, { Keys.PageDown, "PgDn" },
            { Keys.Left, "Left" }, { Keys.Right, "Right" }, { Keys.Up, "Up" }, { Keys.Down, "Down" },
            { Keys.LeftShift, "Shift" }, { Keys.RightShift, "Shift" }, { Keys.LeftControl, "Ctrl" }, { Keys.RightControl, "Ctrl" },
            { Keys.LeftAlt, "Alt" }, { Keys.RightAlt, "Alt" },
        };

        /// <summary>The text of the key; with control held a key types no character.</summary>
        public static string GetInputString(Keys? key, bool shift = false, bool capsLock = false, bool control = false)
        {
            if (key == null)
                return "";

            Keys k = key.Value;
            string text;
            if (k >= Keys.F1 && k <= Keys.F24)
                return k.ToString();
            if (m_names.TryGetValue(k, out text))
                return text;
            if (control)
                return "";
            if (k >= Keys.A && k <= Keys.Z)
                return shift != capsLock ? k.ToString() : k.ToString().ToLower();
            if (k >= Keys.D0 && k <= Keys.D9)
                return (shift ? ")!@#$%^&*(" : "0123456789")[k - Keys.D0].ToString();
            if (k >= Keys.NumPad0 && k <= Keys.NumPad9)
                return (k - Keys.NumPad0).ToString();
            if (m_characters.TryGetValue(k, out text))
                return text.Substring(shift ? 1 : 0, 1);
            return "";
        }
    }
}
