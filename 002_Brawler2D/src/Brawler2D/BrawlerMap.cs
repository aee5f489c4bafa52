/*
 * Maps player actions to gamepad buttons, keyboard keys and mouse buttons, and turns each frame's
 * device states into one uint bit set by OR-ing the PlayerAction value of every assigned input
 * that is down. Update shifts the current set into the previous one, so Pressed, JustPressed and
 * JustReleased compare consecutive frames, while a separate lock mask hides chosen bits from
 * lock-aware queries. Gamepad polling also stores dead-zoned thumbstick vectors; keyboard and
 * mouse are read only when useKeyboard is on, and an action holds at most one of a key or a mouse
 * button. Record and Replay carry the per-frame state and tuning values, and the prompt helpers
 * turn an action's assignment into a sprite name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// This class is responsible for mapping player actions such as 'button press' or 'shield' to a set of keyboard or gamepad input.
    /// </summary>
    public class BrawlerMap
    {

        #region Member Variables/Structures

        /// <summary>
        /// Mirrors m_buttons as a list in first-assignment order; AddInput replaces an action's
        /// entry in place, so Clone can re-add buttons in that same order.
        /// </summary>
        private List<Tuple<PlayerAction, Buttons>> m_buttonsOrdered;
        private Dictionary<PlayerAction, Buttons> m_buttons;
        /// <summary>
        /// AddInput keeps m_keys and m_mouse from both holding the same action: adding to one
        /// removes the action from the other.
        /// </summary>
        private Dictionary<PlayerAction, Keys> m_keys;
        private Dictionary<PlayerAction, MouseButton> m_mouse;

        /// <summary>
        /// Stick vectors after both dead zones from the last gamepad poll; they are returned to
        /// callers as analogue input alongside the action bits.
        /// </summary>
        private Vector2 m_leftStick;
        private Vector2 m_rightStick;
        /// <summary>
        /// Refreshed only by the mouse poll (which returns early when useKeyboard is off) or by
        /// SetMousePos.
        /// </summary>
        private Vector2 m_mousePos;

        /// <summary>
        /// Bit sets built from PlayerAction values; each Update moves m_currentState into
        /// m_previousState.
        /// </summary>
        private uint m_previousState;
        private uint m_currentState;
        /// <summary>
        /// Bits set here are masked out of m_currentState whenever a query uses Locking.LOCK_USE.
        /// </summary>
        private uint m_lockState;

        private float m_directionalDeadZone;   //deadzone for digital versions of thumbstick, ex: left stick becomes the dpad
        private float m_radialDeadZone;        //deadzone for analogue version

        private bool m_useKeyboard;
        private bool m_lockMovement;
        private float m_acceptedStickAngle;
        /// <summary>
        /// LOCK_USE makes state queries ignore locked bits; LOCK_IGNORE reports the raw polled
        /// state.
        /// </summary>
        public enum Locking { LOCK_IGNORE, LOCK_USE };

        #endregion

        #region Save/Load

        /// <summary>
        /// Writes the stick and mouse vectors, the three state words and the tuning values; Replay
        /// must read them back in exactly this order and with the same types. The action
        /// assignments and disableRumble are not part of the stream.
        /// </summary>
        public void Record(BinaryWriter w)
        {
            CustomTypes.Write(w, m_leftStick);
            CustomTypes.Write(w, m_rightStick);
            CustomTypes.Write(w, m_mousePos);

            w.Write(m_previousState);
            w.Write(m_currentState);
            w.Write(m_lockState);

            w.Write(m_directionalDeadZone);
            w.Write(m_radialDeadZone);

            w.Write(m_useKeyboard);
            w.Write(m_lockMovement);
            w.Write(m_acceptedStickAngle);

        }

        /// <summary>
        /// Reads fields in the same order Record wrote them, restoring frame state so queries like
        /// JustPressed answer as they did when recorded. The current assignments are left as they
        /// are.
        /// </summary>
        public void Replay(BinaryReader r)
        {
            m_leftStick = CustomTypes.ReadVector2(r);
            m_rightStick = CustomTypes.ReadVector2(r);
            m_mousePos = CustomTypes.ReadVector2(r);

            m_previousState = r.ReadUInt32();
            m_currentState = r.ReadUInt32();
            m_lockState = r.ReadUInt32();

            m_directionalDeadZone = r.ReadSingle();
            m_radialDeadZone = r.ReadSingle();

            m_useKeyboard = r.ReadBoolean();
            m_lockMovement = r.ReadBoolean();
            m_acceptedStickAngle = r.ReadSingle();
        }

        #endregion


        #region Getters

        /// <summary>
        /// Returns the live dictionary, not a copy, so edits through it bypass the key/mouse
        /// exclusivity that AddInput keeps.
        /// </summary>
        public Dictionary<PlayerAction, Keys> keysDict
        {
            get { return m_keys; }
        }

        public Dictionary<PlayerAction, Buttons> buttonDict
        { get { return m_buttons; } }

        public Dictionary<PlayerAction, MouseButton> mouseDict
        { get { return m_mouse; } }

        #endregion

        #region Properties

        /// <summary>
        /// Disables controller rumble/vibration
        /// </summary>
        public bool disableRumble
        {
            get;
            set;
        }

        public bool lockMovement
        {
            get { return m_lockMovement; }
        }

        public bool useKeyboard
        {
            get { return m_useKeyboard; }
            set { m_useKeyboard = value; }
        }

        public float acceptedStickAngle
        {
            get { return m_acceptedStickAngle; }
            // The stored value is clamped to 0..45 degrees; because ThumbstickAngleIsSignificant
            // uses strict comparisons, 0 accepts no direction at all.
            set
            {
                m_acceptedStickAngle = value;
                m_acceptedStickAngle = MathHelper.Clamp(m_acceptedStickAngle, 0, 45); //set clamp to always be between 0 and 45
            }
        }

        public float directionalDeadZone
        {
            get { return m_directionalDeadZone; }
            // Clamped to 0..1; each stick axis whose magnitude is below this is zeroed before the
            // radial check.
            set
            {
                m_directionalDeadZone = value;
                m_directionalDeadZone = MathHelper.Clamp(m_directionalDeadZone, 0, 1); //set clamp to always be between 0 and 1
            }
        }

        public float radialDeadZone
        {
            get { return m_radialDeadZone; }
            // Clamped to 0..0.9; compared against the stick's length, so at 0.9 only near-full
            // deflection registers.
            set
            {
                m_radialDeadZone = value;
                m_radialDeadZone = MathHelper.Clamp(m_radialDeadZone, 0f, 0.9f); //set clamp to always be between 0 and 0.9
            }
        }
        #endregion

        #region Inputs/Actions Assignments



        #region Getting Input Assignments

        /// <summary>
        /// Get the action that is currently assigned to a 'gamepad' button.
        /// </summary>
        /// <param name="button">Button of the gamepad to get the action assigned to.</param>
        /// <returns>If a valid button was passed in and is assigned to an action,
        /// the action is returned. If there is no action assigned to this button, then
        /// null is returned. </returns>
        public PlayerAction? GetButtonAssignedAction(Buttons button)
        {
            // Linear scan of the values; if several actions share one button, whichever the
            // dictionary enumerates first is returned.
            foreach (KeyValuePair<PlayerAction, Buttons> pair in m_buttons)
            {
                if (pair.Value == button)
                    return pair.Key;
            }

            return null;
        }

        /// <summary>
        /// Get the action that is currently assigned to a 'keyboard' button.
        /// </summary>
        /// <param name="key">key to get the action that is assigned to it.</param>
        /// <returns>If a valid key was passed in and is assigned to an action
        /// the action is returned.  if there is no action assigned to this key,
        /// then null is returned.
        /// </returns>
        public PlayerAction? GetKeyAssignedAction(Keys key)
        {
            // Same reverse lookup as for buttons, over the keyboard assignments.
            foreach (KeyValuePair<PlayerAction, Keys> pair in m_keys)
            {
                if (pair.Value == key)
                    return pair.Key;
            }

            return null;
        }

        public PlayerAction? GetMouseButtonAssignedAction(MouseButton mouseButton)
        {
            // Same reverse lookup, over the mouse assignments.
            foreach (KeyValuePair<PlayerAction, MouseButton> pair in m_mouse)
            {
                if (pair.Value == mouseButton)
                    return pair.Key;
            }

            return null;
        }

        /// <summary>
        /// Returns null when the action has no button, letting callers tell 'unassigned' from any
        /// real button value.
        /// </summary>
        public Buttons? GetActionAssignedButton(PlayerAction action)
        {
            if (m_buttons.ContainsKey(action)) return m_buttons[action];
            return null;
        }
        public Keys? GetActionAssignedKey(PlayerAction action)
        {
            if (m_keys.ContainsKey(action)) return m_keys[action];
            return null;
        }
        public MouseButton? GetActionAssignedMouseButton(PlayerAction action)
        {
            if (m_mouse.ContainsKey(action)) return m_mouse[action];
            return null;
        }
        #endregion

        #region Sprite Names for Key and Button prompts
        /// <summary>
        /// A null key yields an empty string; otherwise the key picks a background sprite by size,
        /// and every key not listed (PageDown, letters and so on) falls to the small background.
        /// </summary>
        public String getKeySpriteName(Keys? key)
        {
            if (key.HasValue)
            {
                switch (key.Value)
                {
                    case Keys.Back:
                    case Keys.Tab:
                    case Keys.Escape:
                        return "KeyboardBG_Med";
                    case Keys.Enter:
                        return "KeyboardBG_Large";
                    case Keys.Left:
                        return "ArrowKey_Left";
                    case Keys.Right:
                        return "ArrowKey_Right";
                    case Keys.Up:
                        return "ArrowKey_Up";
                    case Keys.Down:
                        return "ArrowKey_Down";
                    case Keys.Space:
                        return "KeyboardBG_Large";

                    case Keys.LeftShift:
                    case Keys.RightShift:
                    case Keys.LeftControl:
                    case Keys.RightControl:
                    case Keys.LeftAlt:
                    case Keys.RightAlt:
                        return "KeyboardBG_Large";
                    case Keys.F1:
                    case Keys.F2:
                    case Keys.F3:
                    case Keys.F4:
                    case Keys.F5:
                    case Keys.F6:
                    case Keys.F7:
                    case Keys.F8:
                    case Keys.F9:
                    case Keys.F10:
                    case Keys.F11:
                    case Keys.F12:
                        return "KeyboardBG_Med";
                    case Keys.PageDown:
                    case Keys.PageUp:
                    case Keys.Home:
                    case Keys.End:
                    default:
                        return "KeyboardBG_Small";
                }
            }
            return "";
        }

        /// <summary>
        /// Gamepad buttons map one-to-one to prompt sprites, except that the four directions of a
        /// stick share one joystick sprite; unlisted buttons return an empty string.
        /// </summary>
        public String getButtonSpriteName(Buttons button)
        {
            switch (button)
            {

                case Buttons.A:
                    return "ButtonA";
                case Buttons.B:
                    return "ButtonB";
                case Buttons.X:
                    return "ButtonX";
                case Buttons.Y:
                    return "ButtonY";
                case Buttons.LeftThumbstickUp:
                case Buttons.LeftThumbstickDown:
                case Buttons.LeftThumbstickLeft:
                case Buttons.LeftThumbstickRight:
                    return "JoystickLeft";
                case Buttons.RightThumbstickUp:
                case Buttons.RightThumbstickDown:
                case Buttons.RightThumbstickLeft:
                case Buttons.RightThumbstickRight:
                    return "JoystickRight";
                case Buttons.DPadUp:
                    return "DPadUp";
                case Buttons.DPadDown:
                    return "DPadDown";
                case Buttons.DPadLeft:
                    return "DPadLeft";
                case Buttons.DPadRight:
                    return "DPadRight";
                case Buttons.RightTrigger:
                    return "ButtonRT";
                case Buttons.LeftTrigger:
                    return "ButtonLT";
                case Buttons.RightShoulder:
                    return "ButtonRB";
                case Buttons.LeftShoulder:
                    return "ButtonLB";
                case Buttons.Start:
                    return "ButtonStart";
                case Buttons.Back:
                    return "ButtonBack";
                case Buttons.LeftStick:
                    return "ButtonL3";
                case Buttons.RightStick:
                    return "ButtonR3";
                default:
                    return "";
            }
        }

        /// <summary>
        /// With useKeyboard on, a key assignment wins; the mouse is consulted only when no key is
        /// set. A mouse value outside the three handled cases, or no assignment at all, ends in
        /// getKeySpriteName(null), which returns an empty string.
        /// </summary>
        public String getButtonSpriteName(PlayerAction playerAction)
        {
            if (useKeyboard)
            {
                Keys? key = GetActionAssignedKey(playerAction);
                if (!key.HasValue)
                {
                    MouseButton? mouseButton = GetActionAssignedMouseButton(playerAction);
                    if (mouseButton.HasValue)
                    {
                        switch (mouseButton.Value)
                        {
                            case MouseButton.left:
                                return "Mouse_LeftButton";
                            case MouseButton.right:
                                return "Mouse_RightButton";
                            case MouseButton.middle:
                                return "Mouse_MiddleButton";
                        }
                    }
                }
                return getKeySpriteName(key);
            }
            else
            {
                // In gamepad mode an unassigned action also yields an empty string, so callers get
                // the same 'no prompt' signal from both branches.
                Buttons? button = GetActionAssignedButton(playerAction);
                if (!button.HasValue) return "";
                return getButtonSpriteName(button.Value);
            }
        }
        #endregion
        #endregion

        #region Setup

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BrawlerMap()
        {
            //initialize the dictionaries
            m_buttons = new Dictionary<PlayerAction, Buttons>();
            // All four collections start empty, so every action is unassigned until AddInput is
            // called.
            m_buttonsOrdered = new List<Tuple<PlayerAction, Buttons>>();
            m_keys = new Dictionary<PlayerAction, Keys>();
            m_mouse = new Dictionary<PlayerAction, MouseButton>();
        }

        /// <summary>
        /// Creates a copy of this map.
        /// </summary>
        /// <returns>Returns a new BrawlerMap instance with the same keyboard setting
        /// and input assignments as this one.
        /// </returns>
        public BrawlerMap Clone()
        {
            // Only useKeyboard and the assignments are copied; dead zones, stick angle, locks and
            // frame state start at their defaults in the new map.
            BrawlerMap copy = new BrawlerMap();
            copy.useKeyboard = this.useKeyboard;
            foreach (var tuple in m_buttonsOrdered)
            {
                // Buttons are re-added from the ordered list so the copy's m_buttonsOrdered keeps
                // the original order.
                copy.AddInput(tuple.Item1, tuple.Item2);
            }
            foreach (var pair in m_keys)
            {
                copy.AddInput(pair.Key, pair.Value);
            }
            // Mouse entries go in after keys, so if an action somehow holds both, the copy keeps
            // only the mouse button because AddInput removes the key.
            foreach (var pair in m_mouse)
            {
                copy.AddInput(pair.Key, pair.Value);
            }

            return copy;
        }

        /// <summary>
        /// Clears all input assignments and resets the action states.
        /// </summary>
        public void Dispose()
        {
            // The collections are cleared and then set to null, so any later AddInput,
            // ConvertInput or lookup on this map throws; the map must not be used after this call.
            if (m_keys != null) m_keys.Clear();
            if (m_mouse != null) m_mouse.Clear();
            m_keys = null;
            m_mouse = null;

            if (m_buttons != null) m_buttons.Clear();
            if (m_buttonsOrdered != null) m_buttonsOrdered.Clear();
            m_buttons = null;
            m_buttonsOrdered = null;

            m_previousState = m_currentState = m_lockState = 0;
        }

        /// <summary>
        /// Create a new association between an action and a keyboard key.
        /// Any mouse button assigned to the action is removed.
        /// </summary>
        /// <param name="action">Action to assign to the key</param>
        /// <param name="key">Keyboard key to assign to the action.</param>
        public void AddInput(PlayerAction action, Keys key)
        {
            // Reassigning replaces the previous key, so each action holds a single key.
            if (m_keys.ContainsKey(action))
                m_keys[action] = key;
            else
                m_keys.Add(action, key);

            // Keyboard and mouse are exclusive per action, so getButtonSpriteName and polling see
            // only one of them.
            if (m_mouse.ContainsKey(action))
                m_mouse.Remove(action);
        }

        /// <summary>
        /// Create a new association between an action and a gamepad key.
        /// </summary>
        /// <param name="action">Action to assign to the key.</param>
        /// <param name="button">Gamepad key to assign to the action.</param>
        public void AddInput(PlayerAction action, Buttons button)
        {
            // Unlike keys and mouse, a gamepad button does not clear other device assignments,
            // because the gamepad is polled alongside them.
            if (m_buttons.ContainsKey(action))
                m_buttons[action] = button;
            else
                m_buttons.Add(action, button);

            // Keeps the ordered list in step with the dictionary: an existing action keeps its
            // position with the new button, a new action is appended.
            int orderedIndex = m_buttonsOrdered.FindIndex(t => t.Item1 == action);
            if (orderedIndex >= 0)
                m_buttonsOrdered[orderedIndex] = Tuple.Create(action, button);
            else
                m_buttonsOrdered.Add(Tuple.Create(action, button));
        }

        /// <summary>
        /// Create a new association between an action and a mouse key.
        /// Any keyboard key assigned to the action is removed.
        /// </summary>
        /// <param name="action">Action to assign to the key.</param>
        /// <param name="mouseButton">Mouse key to assign to the action.</param>
        public void AddInput(PlayerAction action, MouseButton mouseButton)
        {
            // Mirror of the keyboard overload: assigning a mouse button removes the action's key.
            if (m_mouse.ContainsKey(action))
                m_mouse[action] = mouseButton;
            else
                m_mouse.Add(action, mouseButton);

            if (m_keys.ContainsKey(action))
                m_keys.Remove(action);
        }
        #endregion

        #region Input Update/Poll

        /// <summary>
        /// Must run exactly once per frame for JustPressed and JustReleased to mean 'changed since
        /// the last frame'; calling it twice with the same state erases the edge.
        /// </summary>
        public void Update(uint newState)
        {
            m_previousState = m_currentState;
            m_currentState = newState;
        }

        /// <summary>
        /// The gamepad is always polled, but its trigger bits and the keyboard and mouse readers
        /// may add more bits; the default trigger byte of 0 adds none.
        /// </summary>
        public void Update(ref GamePadState pad, ref KeyboardState keys, ref MouseState mouse, byte triggers = 0x00)
        {
            Update(ConvertInput(ref pad, ref keys, ref mouse, triggers));
        }

        public uint ConvertInput(ref GamePadState pad, ref KeyboardState keys, ref MouseState mouse, byte triggers)
        {
            // The four sources are OR-ed, so an action counts as down if any device assigned to it
            // is down.
            return ConvertInput(ref mouse) | ConvertInput(ref pad) | ConvertInput(ref keys) | ConvertInput(triggers);
        }
        /// <summary>
        /// Bit 0x02 of the trigger byte drives actions mapped to LeftTrigger and bit 0x01 those
        /// mapped to RightTrigger, e.g. triggers = 0x03 sets both; other buttons are ignored here.
        /// </summary>
        public uint ConvertInput(byte triggers)
        {
            uint action = 0;
            foreach (KeyValuePair<PlayerAction, Buttons> pair in m_buttons)
            {
                Buttons button = pair.Value;
                switch (button)
                {
                    case Buttons.LeftTrigger:
                        if ((triggers & 0x02) > 0) action |= (uint)pair.Key;
                        break;
                    case Buttons.RightTrigger:
                        if ((triggers & 0x01) > 0) action |= (uint)pair.Key;
                        break;
                }
            }
            return action;
        }

        public uint ConvertInput(ref GamePadState pad)
        {
            //---------------------------------- Set Up Gamepad Input -----------------------------------

            //this is used as motion/vibration input if gamestate needs it
            m_leftStick = pad.ThumbSticks.Left;
            // The stick vectors are stored before filtering and then filtered in place, so
            // GetLeftStick and GetRightStick return the dead-zoned values.
            m_rightStick = pad.ThumbSticks.Right;

            // Per-axis dead zone: with directionalDeadZone 0.2, a stick at (0.15, 0.8) becomes (0,
            // 0.8), which points straight up for the angle test.
            if (directionalDeadZone != 0) //microsoft recommends this * Basic DeadZone calculation *
            {
                if (System.Math.Abs(m_leftStick.X) < directionalDeadZone)
                    m_leftStick.X = 0;

                if (System.Math.Abs(m_leftStick.Y) < directionalDeadZone)
                    m_leftStick.Y = 0;

                if (System.Math.Abs(m_rightStick.X) < directionalDeadZone)
                    m_rightStick.X = 0;

                if (System.Math.Abs(m_rightStick.Y) < directionalDeadZone)
                    m_rightStick.Y = 0;
            }
            // Radial dead zone runs after the per-axis one, zeroing a vector that is short overall
            // even if one axis survived.
            if (!ThumbstickMovementIsSignificant(m_leftStick))
                m_leftStick = Vector2.Zero;
            if (!ThumbstickMovementIsSignificant(m_rightStick))
                m_rightStick = Vector2.Zero;

            uint action = 0;
            // Each assignment is tested on its own, so two actions mapped to different directions
            // of the same stick can both be set when the angle window allows it.
            foreach (KeyValuePair<PlayerAction, Buttons> pair in m_buttons)
            {
                Buttons button = pair.Value;

                switch (button)
                {
                    #region left stick Options

                    case Buttons.LeftThumbstickLeft: //Means the button for the left stick IS LEFT
                        // The direction must lie within acceptedStickAngle of the button's angle
                        // and the stick must clear the radial dead zone; a zeroed stick fails the
                        // angle test at once.
                        if (ThumbstickAngleIsSignificant(m_leftStick, button))
                        {
                            if (ThumbstickMovementIsSignificant(m_leftStick))
                            {
                                action |= (uint)pair.Key;
                            }
                        }
                        break;
                    case Buttons.LeftThumbstickRight:
                        if (ThumbstickAngleIsSignificant(m_leftStick, button))
                        {
                            if (ThumbstickMovementIsSignificant(m_leftStick))
                            {
                                action |= (uint)pair.Key;
                            }
                        }
                        break;
                    case Buttons.LeftThumbstickUp:
                        if (ThumbstickAngleIsSignificant(m_leftStick, button))
                        {
                            if (ThumbstickMovementIsSignificant(m_leftStick))
                            {
                                action |= (uint)pair.Key;
                            }
                        }
                        break;
                    case Buttons.LeftThumbstickDown:
                        if (ThumbstickAngleIsSignificant(m_leftStick, button))
                        {
                            if (ThumbstickMovementIsSignificant(m_leftStick))
                            {
                                action |= (uint)pair.Key;
                            }
                        }
                        break;

                    #endregion
                    #region right stick Options

                    case Buttons.RightThumbstickLeft:
                        if (ThumbstickAngleIsSignificant(m_rightStick, button))
                        {
                            if (ThumbstickMovementIsSignificant(m_rightStick))
                            {
                                action |= (uint)pair.Key;
                            }
                        }
                        break;
                    case Buttons.RightThumbstickRight:
                        if (ThumbstickAngleIsSignificant(m_rightStick, button))
                        {
                            if (ThumbstickMovementIsSignificant(m_rightStick))
                            {
                                action |= (uint)pair.Key;
                            }
                        }
                        break;
                    case Buttons.RightThumbstickUp:
                        if (ThumbstickAngleIsSignificant(m_rightStick, button))
                        {
                            if (ThumbstickMovementIsSignificant(m_rightStick))
                            {
                                action |= (uint)pair.Key;
                            }
                        }
                        break;
                    case Buttons.RightThumbstickDown:
                        if (ThumbstickAngleIsSignificant(m_rightStick, button))
                        {
                            if (ThumbstickMovementIsSignificant(m_rightStick))
                            {
                                action |= (uint)pair.Key;
                            }
                        }
                        break;
                    #endregion
                    #region otherwise
                    default:
                        // Face buttons, shoulders, triggers, the d-pad and stick clicks are read
                        // straight from the pad state with no dead zone.
                        if (pad.IsButtonDown(button))
                        {
                            action |= (uint)pair.Key;
                        }
                        break;
                    #endregion
                }
            }
            return action;
        }

        public uint ConvertInput(ref KeyboardState keys)
        {

            // With useKeyboard off, keyboard assignments stay stored but contribute no bits.
            if (!useKeyboard) return 0; //Don't read from keystates

            //NOTE: We need to remove our shift modifier so the game doesn't think it's read an input for the shift command - only if the shift key has been pressed
            
            bool shiftPressed = Net.im.KeyPressed(Keys.LeftAlt) || Net.im.KeyPressed(Keys.RightAlt) || Net.im.KeyPressed(Keys.LeftControl) || Net.im.KeyPressed(Keys.RightControl) || Net.im.KeyPressed(Keys.LeftShift) || Net.im.KeyPressed(Keys.RightShift) || Net.im.KeyPressed(Keys.RightWindows) || Net.im.KeyPressed(Keys.LeftWindows);
            // shiftPressed is true when any of the eight listed modifier keys reports through
            // Net.im.KeyPressed, not only the shift keys.
            uint action = 0;
            foreach (KeyValuePair<PlayerAction, Keys> pair in m_keys)
            {
                if (keys.IsKeyDown(pair.Value))
                {
                    // Only Tab and Enter are suppressed while a modifier is held, e.g. Alt+Enter
                    // leaves the Enter-mapped action unset; every other key sets its action
                    // whenever it is down.
                    if ((pair.Value != Keys.Tab || (pair.Value == Keys.Tab && !shiftPressed)) && (pair.Value != Keys.Enter || (pair.Value == Keys.Enter && !shiftPressed))) //Only allow these keys if there isn't a shiftpress modifier
                            action |= (uint)pair.Key;
                }
            }
            return action;
        }

        public uint ConvertInput(ref MouseState mouse)
        {
            // Returning early here also skips the m_mousePos refresh below, so the stored position
            // stays stale while useKeyboard is off.
            if (!useKeyboard) return 0; //Don't read from mousestate

            uint action = 0;
            foreach (KeyValuePair<PlayerAction, MouseButton> pair in m_mouse)
            {
                switch (pair.Value)
                {
                    case MouseButton.left:
                        if (mouse.LeftButton == ButtonState.Pressed) action |= (uint)pair.Key;
                        break;
                    case MouseButton.middle:
                        if (mouse.MiddleButton == ButtonState.Pressed) action |= (uint)pair.Key;
                        break;
                    case MouseButton.right:
                        if (mouse.RightButton == ButtonState.Pressed) action |= (uint)pair.Key;
                        break;
                }

            }

            // Position is copied every poll regardless of whether any mouse action is assigned.
            m_mousePos.X = mouse.X;
            m_mousePos.Y = mouse.Y;

            return action;
        }

        #endregion

        #region Lock Logic

        /// <summary>
        /// Sets or clears just the action's bits in the lock mask; other locks are untouched.
        /// </summary>
        public void SetLock(PlayerAction action, bool set)
        {
            if (set)
            {
                m_lockState |= (uint)action;
            }
            else
            {
                m_lockState &= ~(uint)action;
            }
        }

        public bool GetLock(PlayerAction action)
        {
            // True if any bit of the action is locked.
            return (m_lockState & (uint)action) != 0;
        }

        
        /// <summary>
        /// Locking sets all 32 bits (~0) and the movement flag; unlocking clears every lock,
        /// including ones set by SetLock.
        /// </summary>
        public void SetAllLocks(bool set)
        {

            uint noState = 0;
            if (set)
            {
                m_lockState = ~noState;
                m_lockMovement = true;
            }
            else
            {
                m_lockState = noState;
                m_lockMovement = false;
            }
        }

        public void SetMovementLocks(bool set)
        {
                // The mask covers bits 0-3 and 15-18; clearing removes those bits even if they
                // were locked individually through SetLock.
                uint movementLock = 0x7800Fu;
                if (set)
                {
                    m_lockMovement = true;
                    m_lockState |= movementLock;
                }
                else
                {
                    m_lockMovement = false;
                    m_lockState &= ~movementLock;
                }
        }

        #endregion

        #region Action State Logic

        public uint GetCurrentState(Locking useLock)
        {
            uint curState = m_currentState;
            // Locked bits are cleared from the copy only; m_currentState itself keeps them, so
            // LOCK_IGNORE still sees the real input.
            if (useLock == Locking.LOCK_USE) curState = m_currentState & ~m_lockState;
            return curState;
        }

        public bool Pressed(PlayerAction action, Locking useLock = Locking.LOCK_USE)
        {
            // True when any bit of the action is present, so a combined action value counts as
            // pressed if one of its parts is.
            return (GetCurrentState(useLock) & (uint)action) != 0;
        }

        /// <summary>
		/// Returns true if the action was just pressed (current frame).
		/// Overload takes an extra parameter for use with locks (on/off).
		/// </summary>
		/// <returns>True if the action was just pressed; otherwise false.</returns>
		public bool JustPressed(PlayerAction action, Locking useLock = Locking.LOCK_USE)
        {
            // The previous state is not masked by locks: an action held while locked and then
            // unlocked reports false here, since its bit was already set last frame.
            uint prevBits = m_previousState & (uint)action;
            uint curBits = GetCurrentState(useLock) & (uint)action;
            return curBits > 0 && prevBits == 0;
        }

        public bool JustReleased(PlayerAction action)
        {
            // Uses raw states on both frames, so lock settings never hide a release.
            uint prevBits = m_previousState & (uint)action;
            uint curBits = m_currentState & (uint)action;
            return prevBits > 0 && curBits == 0;
        }

        #endregion

        #region Movement

        public Vector2 GetLeftStick()
        {
            // Vector2 is a value type, so callers get a copy and cannot change the stored stick.
            Vector2 lStick = m_leftStick;
            return lStick;
        }

        public Vector2 GetRightStick()
        {
            return m_rightStick;
        }

        public Vector2 GetMousePos()
        {
            return m_mousePos;
        }

        /// <summary>
        /// Moves the system cursor and the stored position together, so GetMousePos matches before
        /// the next poll.
        /// </summary>
        public void SetMousePos(Vector2 pos)
        {
            Microsoft.Xna.Framework.Input.Mouse.SetPosition((int)pos.X, (int)pos.Y);
            m_mousePos = pos;
        }

        private bool ThumbstickMovementIsSignificant(Vector2 movementAmount)
        {
            bool radVal = true;
            // A zero radial dead zone accepts every vector, including the zero vector.
            if (m_radialDeadZone > 0)
            {
                float x = movementAmount.X;
                float y = movementAmount.Y;
                float com = m_radialDeadZone;

                //uses Pythagorean theorem to calculate radial distance 
                //without the sqrt function
                if ((x * x + y * y) < (com * com)) // dead zone is being used here
                {
                    // Squared comparison avoids a square root: with m_radialDeadZone 0.25 the
                    // threshold is 0.0625, and a stick at (0.2, 0.1) gives 0.05, so it is
                    // rejected.
                    radVal = false;
                }
            }
            return radVal;
        }

        private bool ThumbstickAngleIsSignificant(Vector2 movementAmount, Buttons button)
        {


            float currentAngle = CDGMath.VectorToAngle(movementAmount);
            float desiredAngle = 0; //Retrieve the DesiredAngle from the passed in button

            // A centred stick has no meaningful direction, so it never matches any button.
            if (movementAmount == Vector2.Zero) return false;

            switch (button)
            {
                #region Angles

                case Buttons.LeftThumbstickLeft:
                case Buttons.RightThumbstickLeft:
                    // The left direction sits at the ±180 seam, so the target follows the sign of
                    // the current angle: with acceptedStickAngle 30, an angle of 170 checks
                    // 150..210 and -170 checks -210..-150, both passing.
                    desiredAngle = 180; //Either using 180 or -180 (this is a bit of a problematic angle in terms of generalization)
                    if (currentAngle < 0) desiredAngle = -180;
                    break;

                case Buttons.LeftThumbstickDown:
                case Buttons.RightThumbstickDown:
                    desiredAngle = -90;
                    break;

                case Buttons.LeftThumbstickRight:
                case Buttons.RightThumbstickRight:
                    desiredAngle = 0;
                    break;

                case Buttons.LeftThumbstickUp:
                case Buttons.RightThumbstickUp:
                    desiredAngle = 90;
                    break;

                #endregion
            }
            // Strict bounds on both sides: with acceptedStickAngle 45, an exact diagonal at 45
            // fails both the right (45 < 45) and up (45 > 45) checks, so no direction fires. A
            // button outside the cases keeps desiredAngle 0 and is tested like right.
            return currentAngle < (desiredAngle + acceptedStickAngle) &&
                currentAngle > (desiredAngle - acceptedStickAngle);
        }
        #endregion
    }
}
