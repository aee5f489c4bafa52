// Stand-in for System.Windows.Forms.MessageBox, which .NET on Linux does not have:
// a message box writes its caption and text to standard error instead of showing a dialog.
using System;

namespace System.Windows.Forms
{
    public enum MessageBoxButtons
    {
        OK,
    }

    public enum MessageBoxIcon
    {
        None,
        Hand,
    }

    public static class MessageBox
    {
        public static void Show(string text)
        {
            Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static void Show(string text, string caption, MessageBoxButtons buttons)
        {
            Show(text, caption, buttons, MessageBoxIcon.None);
        }

        public static void Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Console.Error.WriteLine(caption.Length > 0 ? caption + ": " + text : text);
        }
    }
}
