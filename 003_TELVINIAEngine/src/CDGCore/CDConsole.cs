using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using InputSystem2;
using SpriteSystem2;

namespace CDGCore
{
    /// <summary>
    /// The in-game console: the tilde key opens and closes it where it is shown (drawn each frame, unless it has no
    /// graphics device to draw on), and a frame undrawn closes it; a typed line "name args" runs the command registered
    /// under name with args, else sets the cvar of that name to args ("name" alone shows the cvar). Log adds a line.
    /// </summary>
    public class CDConsole
    {
        #region Private Attributes

        private const int MAX_LINES = 100;
        private const int VISIBLE_LINES = 12;

        private static List<string> m_lines = new List<string>();

        private InputManager m_inputManager;
        private GraphicsDevice m_graphicsDevice;
        private string m_fontName;
        private SpriteFont m_font;
        private Texture2D m_background;
        private string m_inputLine = "";
        private bool m_isActive;
        private bool m_drawn;   // drawn since the last Update
        private bool m_shown;   // shown in the frame before this one

        #endregion

        public CDConsole(InputManager inputManager, GraphicsDevice graphicsDevice, string fontName)
        {
            m_inputManager = inputManager;
            m_graphicsDevice = graphicsDevice;
            m_fontName = fontName;
        }

        public bool isActive
        {
            get { return m_isActive && m_shown; }
        }

        public static void Log(string text)
        {
            m_lines.Add(text);
            if (m_lines.Count > MAX_LINES)
                m_lines.RemoveAt(0);
        }

        /// <summary>Takes the font, which must be loaded into the SpriteLibrary first.</summary>
        public void OnLoadContent()
        {
            m_font = SpriteLibrary.GetSpriteFont(m_fontName);
            if (m_graphicsDevice == null)
                return;
            m_background = new Texture2D(m_graphicsDevice, 1, 1);
            m_background.SetData(new[] { Color.White });
        }

        public void Update(float elapsedSeconds)
        {
            m_shown = m_drawn || m_graphicsDevice == null;
            m_drawn = false;
            if (m_inputManager.KeyJustPressed(Keys.OemTilde))
                m_isActive = !m_isActive;
            else if (!m_shown)
                m_isActive = false;
            if (!isActive)
                return;

            KeyboardState keyboard = m_inputManager.GetKeyboardState();
            bool shift = keyboard.IsKeyDown(Keys.LeftShift) || keyboard.IsKeyDown(Keys.RightShift);
            bool control = keyboard.IsKeyDown(Keys.LeftControl) || keyboard.IsKeyDown(Keys.RightControl);
            foreach (Keys key in m_inputManager.KeysJustPressedArray())
            {
                switch (key)
                {
                    case Keys.Enter:
                        Execute(m_inputLine.Trim());
                        m_inputLine = "";
                        break;
                    case Keys.Back:
                        if (m_inputLine.Length > 0)
                            m_inputLine = m_inputLine.Remove(m_inputLine.Length - 1);
                        break;
                    case Keys.Space:
                        m_inputLine += " ";
                        break;
                    case Keys.OemTilde:
                        break;
                    default:
                        string text = InputReader.GetInputString(key, shift, keyboard.CapsLock, control);
                        if (text.Length == 1)
                            m_inputLine += text;
                        break;
                }
            }
        }

        private void Execute(string line)
        {
            if (line.Length == 0)
                return;

            Log("> " + line);
            int space = line.IndexOf(' ');
            string name = space < 0 ? line : line.Substring(0, space);
            string args = space < 0 ? "" : line.Substring(space + 1).Trim();
            if (CmdSystem.Execute(name, args))
                return;

            CVar cvar = CVarSystem.Find(name);
            if (cvar == null)
                Log("Unknown command or cvar: " + name);
            else if (args.Length == 0)
                Log(cvar.Name + " = " + cvar.StringValue + "  " + cvar.Description);
            else if (!cvar.Accepts(args))
                Log(cvar.Name + " cannot be set to " + args);
            else
                cvar.StringValue = args;
        }

        /// <summary>Draws the console, when open, into a batch the caller has begun.</summary>
        public void Draw(SpriteBatch spriteBatch, float elapsedSeconds)
        {
            m_drawn = true;
            if (!m_isActive)
                return;

            int lineHeight = m_font.LineSpacing;
            int count = Math.Min(VISIBLE_LINES, m_lines.Count);
            spriteBatch.Draw(m_background, new Rectangle(0, 0, m_graphicsDevice.Viewport.Width, lineHeight * (VISIBLE_LINES + 1)), Color.Black * 0.75f);
            for (int i = 0; i < count; ++i)
            {
                spriteBatch.DrawString(m_font, m_lines[m_lines.Count - count + i], new Vector2(4, lineHeight * (VISIBLE_LINES - count + i)), Color.White);
            }
            spriteBatch.DrawString(m_font, "> " + m_inputLine + "_", new Vector2(4, lineHeight * VISIBLE_LINES), Color.Yellow);
        }
    }
}
