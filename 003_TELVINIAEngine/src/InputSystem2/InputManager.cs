using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace InputSystem2
{
    /// <summary>
    /// Reads the keyboard, the mouse and the gamepads once an update and keeps that state beside the last update's:
    /// a button is "just pressed" when it is down in this update and was up in the last one. Gamepads are numbered
    /// from 1 (controller index 0 is the keyboard). Each gamepad's deadzone rests stick tilts and trigger pulls below
    /// it, and its angle hysteresis keeps a stick's direction (LeftThumbstickUp, ...) until the stick turns that many
    /// degrees past the edge between two directions. Record writes this update's input; Replay reads it back in place
    /// of the devices' input of the update.
    /// </summary>
    public class InputManager
    {
        #region Private Attributes

        private static readonly Buttons[] m_digitalButtons =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Start, Buttons.Back, Buttons.BigButton,
            Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.LeftStick, Buttons.RightStick,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight,
        };

        // A stick's directions counterclockwise from the right, a quarter turn apart.
        private static readonly Buttons[] m_leftStickButtons = { Buttons.LeftThumbstickRight, Buttons.LeftThumbstickUp, Buttons.LeftThumbstickLeft, Buttons.LeftThumbstickDown };
        private static readonly Buttons[] m_rightStickButtons = { Buttons.RightThumbstickRight, Buttons.RightThumbstickUp, Buttons.RightThumbstickLeft, Buttons.RightThumbstickDown };

        private GameWindow m_window;
        private bool m_clipCursor;

        private KeyboardState m_keyboard;
        private KeyboardState m_previousKeyboard;
        private MouseState m_mouse;
        private MouseState m_previousMouse;

        private GamePadState[] m_gamepads;      // with the deadzones applied
        private GamePadState[] m_readGamepads;
        private Buttons[] m_buttons;            // every button down, stick directions and triggers included
        private Buttons[] m_previousButtons;
        private float[] m_deadzones;
        private float[] m_angleHystereses;

        #endregion

        public InputManager(byte numGamepads, GameServiceContainer services, GameWindow window)
        {
            m_window = window;
            m_gamepads = new GamePadState[numGamepads];
            m_readGamepads = new GamePadState[numGamepads];
            m_buttons = new Buttons[numGamepads];
            m_previousButtons = new Buttons[numGamepads];
            m_deadzones = new float[numGamepads];
            m_angleHystereses = new float[numGamepads];
        }

        #region Properties

        /// <summary>Keeps the cursor inside the window's client area while the game updates its input.</summary>
        public bool clipCursor
        {
            get { return m_clipCursor; }
            set { m_clipCursor = value; }
        }

        public int mouseX { get { return m_mouse.X; } }
        public int mouseY { get { return m_mouse.Y; } }
        public int mouseScroll { get { return m_mouse.ScrollWheelValue; } }

        #endregion

        #region Update, Record and Replay

        public void SetDeadzone(sbyte controllerIndex, float deadzone)
        {
            m_deadzones[controllerIndex - 1] = deadzone;
        }

        public void SetAngleHysteresis(sbyte controllerIndex, float degrees)
        {
            m_angleHystereses[controllerIndex - 1] = degrees;
        }

        public void Update(float elapsedSeconds)
        {
            if (m_clipCursor)
            {
                MouseState mouse = Mouse.GetState(m_window);
                Rectangle bounds = m_window.ClientBounds;
                int x = MathHelper.Clamp(mouse.X, 0, bounds.Width - 1);
                int y = MathHelper.Clamp(mouse.Y, 0, bounds.Height - 1);
                if (x != mouse.X || y != mouse.Y)
                    Mouse.SetPosition(x, y);
            }

            m_previousKeyboard = m_keyboard;
            m_previousMouse = m_mouse;
            Array.Copy(m_buttons, m_previousButtons, m_buttons.Length);

            for (int i = 0; i < m_readGamepads.Length; ++i)
            {
                m_readGamepads[i] = GamePad.GetState(i, GamePadDeadZone.None);
            }
            SetState(Keyboard.GetState(), Mouse.GetState(m_window), m_readGamepads);
        }

        /// <summary>
        /// Writes this update's input: the count of keys down and each key (bytes); the mouse's X, Y and scroll wheel
        /// (ints) and its left, middle and right buttons (bits 1, 2, 4 of a byte); for each gamepad whether it is
        /// connected and, if so, its left and right sticks (X, Y), left and right triggers (floats) and buttons (uint).
        /// </summary>
        public void Record(BinaryWriter writer)
        {
            Keys[] keys = m_keyboard.GetPressedKeys();
            writer.Write((byte)keys.Length);
            foreach (Keys key in keys)
            {
                writer.Write((byte)key);
            }

            writer.Write(m_mouse.X);
            writer.Write(m_mouse.Y);
            writer.Write(m_mouse.ScrollWheelValue);
            writer.Write((byte)((m_mouse.LeftButton == ButtonState.Pressed ? 1 : 0) | (m_mouse.MiddleButton == ButtonState.Pressed ? 2 : 0) | (m_mouse.RightButton == ButtonState.Pressed ? 4 : 0)));

            foreach (GamePadState pad in m_gamepads)
            {
                writer.Write(pad.IsConnected);
                if (pad.IsConnected)
                {
                    writer.Write(pad.ThumbSticks.Left.X);
                    writer.Write(pad.ThumbSticks.Left.Y);
                    writer.Write(pad.ThumbSticks.Right.X);
                    writer.Write(pad.ThumbSticks.Right.Y);
                    writer.Write(pad.Triggers.Left);
                    writer.Write(pad.Triggers.Right);
                    writer.Write((uint)DigitalButtons(pad));
                }
            }
        }

        /// <summary>Reads an update's input written by Record and takes it as this update's input.</summary>
        public void Replay(BinaryReader reader)
        {
            Keys[] keys = new Keys[reader.ReadByte()];
            for (int i = 0; i < keys.Length; ++i)
            {
                keys[i] = (Keys)reader.ReadByte();
            }

            int x = reader.ReadInt32();
            int y = reader.ReadInt32();
            int scroll = reader.ReadInt32();
            byte mouseButtons = reader.ReadByte();
            MouseState mouse = new MouseState(x, y, scroll, PressedIf(mouseButtons & 1), PressedIf(mouseButtons & 2), PressedIf(mouseButtons & 4), ButtonState.Released, ButtonState.Released);

            for (int i = 0; i < m_readGamepads.Length; ++i)
            {
                m_readGamepads[i] = reader.ReadBoolean()
                    ? new GamePadState(new Vector2(reader.ReadSingle(), reader.ReadSingle()), new Vector2(reader.ReadSingle(), reader.ReadSingle()), reader.ReadSingle(), reader.ReadSingle(), (Buttons)reader.ReadUInt32())
                    : new GamePadState();
            }
            SetState(new KeyboardState(keys), mouse, m_readGamepads);
        }

        private static ButtonState PressedIf(int bit)
        {
            return bit != 0 ? ButtonState.Pressed : ButtonState.Released;
        }

        private void SetState(KeyboardState keyboard, MouseState mouse, GamePadState[] gamepads)
        {
            m_keyboard = keyboard;
            m_mouse = mouse;

            for (int i = 0; i < m_gamepads.Length; ++i)
            {
                GamePadState pad = gamepads[i];
                if (!pad.IsConnected)
                {
                    m_gamepads[i] = new GamePadState();
                    m_buttons[i] = 0;
                    continue;
                }

                float deadzone = m_deadzones[i];
                Vector2 left = pad.ThumbSticks.Left.LengthSquared() < deadzone * deadzone ? Vector2.Zero : pad.ThumbSticks.Left;
                Vector2 right = pad.ThumbSticks.Right.LengthSquared() < deadzone * deadzone ? Vector2.Zero : pad.ThumbSticks.Right;
                float leftTrigger = pad.Triggers.Left < deadzone ? 0f : pad.Triggers.Left;
                float rightTrigger = pad.Triggers.Right < deadzone ? 0f : pad.Triggers.Right;
                Buttons buttons = DigitalButtons(pad);

                m_gamepads[i] = new GamePadState(left, right, leftTrigger, rightTrigger, buttons);

                if (leftTrigger > 0f)
                    buttons |= Buttons.LeftTrigger;
                if (rightTrigger > 0f)
                    buttons |= Buttons.RightTrigger;
                m_buttons[i] = buttons | StickDirection(left, m_leftStickButtons, i) | StickDirection(right, m_rightStickButtons, i);
            }
        }

        private static Buttons DigitalButtons(GamePadState pad)
        {
            Buttons buttons = 0;
            foreach (Buttons button in m_digitalButtons)
            {
                if (pad.IsButtonDown(button))
                    buttons |= button;
            }
            return buttons;
        }

        // The direction a stick points to: the one it pointed to in the last update while the stick stays within
        // 45 degrees plus half the hysteresis of it, else the nearest one.
        private Buttons StickDirection(Vector2 stick, Buttons[] directions, int pad)
        {
            if (stick == Vector2.Zero)
                return 0;

            float angle = (float)Math.Atan2(stick.Y, stick.X);
            float keptAngle = MathHelper.ToRadians(45f + m_angleHystereses[pad] / 2f);
            for (int i = 0; i < directions.Length; ++i)
            {
                if ((m_previousButtons[pad] & directions[i]) != 0 && Math.Abs(MathHelper.WrapAngle(angle - i * MathHelper.PiOver2)) < keptAngle)
                    return directions[i];
            }
            return directions[(int)Math.Round(angle / MathHelper.PiOver2) & 3];
        }

        #endregion

        #region Keyboard

        public KeyboardState GetKeyboardState()
        {
            return m_keyboard;
        }

        public bool KeyPressed(Keys key)
        {
            return m_keyboard.IsKeyDown(key);
        }

        public bool KeyJustPressed(Keys key)
        {
            return m_keyboard.IsKeyDown(key) && m_previousKeyboard.IsKeyUp(key);
        }

        public bool AnyKeyPressed()
        {
            return m_keyboard.GetPressedKeyCount() > 0;
        }

        public bool AnyKeyJustPressed()
        {
            return KeysJustPressedArray()[0] != Keys.None;
        }

        /// <summary>The keys just pressed, or { Keys.None } if there are none.</summary>
        public Keys[] KeysJustPressedArray()
        {
            Keys[] keys = m_keyboard.GetPressedKeys().Where(key => m_previousKeyboard.IsKeyUp(key)).ToArray();
            return keys.Length > 0 ? keys : new Keys[] { Keys.None };
        }

        #endregion

        #region Gamepads

        public GamePadState GetGamepadState(sbyte controllerIndex)
        {
            return IsGamepad(controllerIndex) ? m_gamepads[controllerIndex - 1] : new GamePadState();
        }

        /// <summary>The triggers pulled past the deadzone: 0x01 the right one, 0x02 the left one.</summary>
        public byte GetGamepadTriggerState(sbyte controllerIndex)
        {
            Buttons buttons = IsGamepad(controllerIndex) ? m_buttons[controllerIndex - 1] : 0;
            return (byte)(((buttons & Buttons.RightTrigger) != 0 ? 0x01 : 0) | ((buttons & Buttons.LeftTrigger) != 0 ? 0x02 : 0));
        }

        public bool ButtonPressed(Buttons button, sbyte controllerIndex)
        {
            return IsGamepad(controllerIndex) && (m_buttons[controllerIndex - 1] & button) != 0;
        }

        public bool ButtonJustPressed(Buttons button, sbyte controllerIndex)
        {
            return (ButtonsJustPressed(controllerIndex) & button) != 0;
        }

        /// <summary>The controller index of the first gamepad that just pressed the button, 0 if none did.</summary>
        public sbyte ButtonJustPressed(Buttons button)
        {
            for (sbyte i = 1; i <= m_buttons.Length; ++i)
            {
                if (ButtonJustPressed(button, i))
                    return i;
            }
            return 0;
        }

        public bool AnyButtonJustPressed(PlayerIndex playerIndex)
        {
            return ButtonsJustPressed((sbyte)(playerIndex + 1)) != 0;
        }

        public Buttons[] ButtonsJustPressedArray(PlayerIndex playerIndex)
        {
            Buttons buttons = ButtonsJustPressed((sbyte)(playerIndex + 1));
            return Enum.GetValues<Buttons>().Where(button => button != 0 && (buttons & button) != 0).ToArray();
        }

        private Buttons ButtonsJustPressed(sbyte controllerIndex)
        {
            return IsGamepad(controllerIndex) ? m_buttons[controllerIndex - 1] & ~m_previousButtons[controllerIndex - 1] : 0;
        }

        private bool IsGamepad(sbyte controllerIndex)
        {
            return controllerIndex >= 1 && controllerIndex <= m_gamepads.Length;
        }

        #endregion

        #region Mouse

        public MouseState GetMouseState()
        {
            return m_mouse;
        }

        public bool MouseLeftPressed()
        {
            return m_mouse.LeftButton == ButtonState.Pressed;
        }

        public bool MouseLeftJustPressed()
        {
            return m_mouse.LeftButton == ButtonState.Pressed && m_previousMouse.LeftButton == ButtonState.Released;
        }

        public bool MouseLeftJustReleased()
        {
            return m_mouse.LeftButton == ButtonState.Released && m_previousMouse.LeftButton == ButtonState.Pressed;
        }

        public bool MouseRightJustPressed()
        {
            return m_mouse.RightButton == ButtonState.Pressed && m_previousMouse.RightButton == ButtonState.Released;
        }

        public MouseButton? MouseButtonJustPressed()
        {
            if (MouseLeftJustPressed())
                return MouseButton.left;
            if (m_mouse.MiddleButton == ButtonState.Pressed && m_previousMouse.MiddleButton == ButtonState.Released)
                return MouseButton.middle;
            if (MouseRightJustPressed())
                return MouseButton.right;
            return null;
        }

        public bool AnyMousePressed()
        {
            return m_mouse.LeftButton == ButtonState.Pressed || m_mouse.MiddleButton == ButtonState.Pressed || m_mouse.RightButton == ButtonState.Pressed;
        }

        #endregion
    }
}
