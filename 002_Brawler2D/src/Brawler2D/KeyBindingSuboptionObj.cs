/*
 * Rebinds one player action, and optionally a second "alt" action, to the next gamepad button, key
 * or mouse button the player presses. Selecting the row either pulses a lock icon and deselects,
 * when every action is locked, or asks the parent KeyBindingsOptionsObj to show an input dialog.
 * HandleInput then rejects illegal inputs and may move the displaced binding to the action that
 * owned the pressed input. It assigns the input to the main action, or to the alt action if the
 * main one is locked, and then hides the dialog. OnExit saves controls only if something was
 * assigned.
 */
using InputSystem2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using Tweener;
using JalmeVik;

namespace Brawler2D
{
    class KeyBindingSuboptionObj : ChoiceSuboptionObj
    {
        PlayerAction m_playerAction;
        /// <summary>
        /// Optional second action. It receives the new input only when the main action is locked.
        /// </summary>
        PlayerAction? m_altPlayerAction;
        PlayerObj m_player;
        PlayerActionTextObj m_inputIcon;
        SpriteObj m_lockIcon;
        /// <summary>
        /// Rejected per row, in addition to the parent's IsIllegalKey and IsIllegalButton checks.
        /// </summary>
        List<Keys> m_illegalKeys;
        List<Buttons> m_illegalButtons;
        /// <summary>
        /// When true and the pressed input already belongs to another action, that action is given
        /// this action's old binding, unless the parent's AllowKeyBindingSwap returns true for it.
        /// </summary>
        bool m_allowKeySwapping = true;

        /// <summary>
        /// Set whenever an input is assigned after OnEnter. OnExit uses it to decide whether to
        /// save.
        /// </summary>
        bool m_inputChanged;

        public PlayerAction assignedPlayerAction
        {
            get { return m_playerAction; }
        }

        public PlayerAction? assignedAltPlayerAction
        {
            get { return m_altPlayerAction; }
        }

        /// <summary>
        /// The row counts as fully locked when the main action is locked and the alt action is
        /// locked or absent. SetHighlightedAndSelected and Draw both use this test.
        /// </summary>
        public bool playerActionLocked { get; set; }
        public bool altPlayerActionLocked { get; set; }

        public bool allowKeySwapping
        {
            get { return m_allowKeySwapping; }
            set { m_allowKeySwapping = value; }
        }

        public KeyBindingSuboptionObj(OptionsObj parent, string locString, PlayerAction playerAction, PlayerAction? playerActionAlt = null)
            : base(parent, locString)
        {
            m_playSwitchSound = false;
            m_playerAction = playerAction;
            m_altPlayerAction = playerActionAlt;
            m_illegalButtons = new List<Buttons>();
            m_illegalKeys = new List<Keys>();
        }

        public override IEnumerable<object> LoadContent()
        {
            m_inputIcon = new PlayerActionTextObj("LoveYa15");
            m_inputIcon.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Bottom);
            m_inputIcon.FontSize = 14;
            m_inputIcon.TextureColor = OptionsScreen.SuboptionTextColour;
            m_inputIcon.Position = new Vector2(35, 0);
            AddChild(m_inputIcon);

            m_lockIcon = new SpriteObj("SkillTreeLockIcon_Large");
            m_lockIcon.Position = new Vector2(19, 2);
            AddChild(m_lockIcon);

            // Runs the base loader and yields once for each of its steps, so the caller can spread
            // loading over several frames.
            foreach (var item in base.LoadContent())
                yield return null;

            // Only the Menu_Confirm row narrows its title, and only for French and Brazilian
            // Portuguese. ScaleX is reset to 1 first so that changing the language undoes earlier
            // narrowing. RefreshTextObjs repeats the same logic.
            if (m_playerAction == PlayerAction.Menu_Confirm)
            {
                this.m_titleTextObj.ScaleX = 1f;
                switch (LocaleBuilder.languageType)
                {
                    case LanguageType.French:
                        this.m_titleTextObj.ScaleX = 0.90f;
                        break;
                    case LanguageType.Portuguese_Brazil:
                        this.m_titleTextObj.ScaleX = 0.95f;
                        break;
                }
            }

            yield break;
        }

        public override void RefreshTextObjs()
        {
            base.RefreshTextObjs();

            if (m_playerAction == PlayerAction.Menu_Confirm)
            {
                this.m_titleTextObj.ScaleX = 1f;
                switch (LocaleBuilder.languageType)
                {
                    case LanguageType.French:
                        this.m_titleTextObj.ScaleX = 0.90f;
                        break;
                    case LanguageType.Portuguese_Brazil:
                        this.m_titleTextObj.ScaleX = 0.95f;
                        break;
                }
            }
        }

        public void RefreshInputIcon()
        {
            m_inputIcon.Text = m_inputIcon.Text;
        }

        public void AddIllegalKeys(params Keys[] keys)
        {
            m_illegalKeys.AddRange(keys);
        }

        public void AddIllegalButtons(params Buttons[] buttons)
        {
            m_illegalButtons.AddRange(buttons);
        }

        private void InitializeInput()
        {
            m_inputIcon.player = m_player;
            // Built from the enum names, for example "[Menu_Confirm]", or "[Menu_Confirm], [X]"
            // when an alt action X exists.
            m_inputIcon.Text = "[" + m_playerAction + "]";

            if (m_altPlayerAction != null)
            {
                m_inputIcon.Text += ", [" + m_altPlayerAction.Value + "]";
            }
        }

        public override void SetHighlightedAndSelected()
        {
            if (playerActionLocked)
            {
                // The condition is the fully locked test: the alt action is locked or there is
                // none.
                if (altPlayerActionLocked || (!altPlayerActionLocked && m_altPlayerAction == null))
                {
                    DisallowEntry();
                    return;
                }
            }
            (m_parentOptionObj as KeyBindingsOptionsObj).DisplayInputDialog();
        }

        public void DisallowEntry()
        {
            // Restarts the pulse: it stops running tweens, enlarges the icon to 1.25, shrinks it
            // back to 1 over 0.1 s, and deselects through a zero-delay RunFunction with false.
            Tween.StopAllContaining(m_lockIcon, false);
            m_lockIcon.Scale = new Vector2(1.25f);
            Tween.To(m_lockIcon, .1f, Tween.EaseNone, "ScaleX", 1, "ScaleY", 1);
            Tween.RunFunction(0, m_parentOptionObj, "DeselectAllSuboptions", false);
        }

        public void SetPlayer(PlayerObj player)
        {
            m_player = player;
            InitializeInput();
        }

        public override void HandleInput(BrawlerMap inputMap)
        {
            if (!m_player.inputMap.useKeyboard)
            {
                // controllerIndex is treated as 1-based. For example, controllerIndex 1 becomes
                // PlayerIndex.One, whose value is 0.
                PlayerIndex realIndex = (PlayerIndex)(m_player.controllerIndex - 1);
                if (m_player.game.InputManager.AnyButtonJustPressed(realIndex))
                {
                    // When several buttons go down in the same frame, only the first in the array
                    // is used.
                    Buttons buttonPressed = (m_player.game.InputManager.ButtonsJustPressedArray(realIndex))[0];
                    if ((m_parentOptionObj as KeyBindingsOptionsObj).IsIllegalButton(buttonPressed))
                    {
                        return;
                    }
                    else
                    {
                        foreach (var button in m_illegalButtons)
                        {
                            if (button == buttonPressed) return;
                        }
                    }
                    Buttons? oldPressButton = m_player.inputMap.GetActionAssignedButton(m_playerAction);
                    PlayerAction? assignedAction = m_player.inputMap.GetButtonAssignedAction(buttonPressed);

                    //swap keys
                    if (m_allowKeySwapping && assignedAction != null &&
                        oldPressButton != null
                        && !(m_parentOptionObj as KeyBindingsOptionsObj).AllowKeyBindingSwap(assignedAction.Value))
                    {
                        m_player.inputMap.AddInput(assignedAction.Value, oldPressButton.Value);
                    }

                    // With the main action locked, the alt action takes the input if it exists and
                    // is unlocked. Otherwise nothing is assigned, but the dialog is still hidden.
                    if (playerActionLocked == false)
                    {
                        m_inputChanged = true;
                        m_player.inputMap.AddInput(m_playerAction, buttonPressed);
                    }
                    else
                    {
                        if (m_altPlayerAction != null && !altPlayerActionLocked)
                        {
                            m_inputChanged = true;
                            m_player.inputMap.AddInput(m_altPlayerAction.Value, buttonPressed);
                        }
                    }

                    (m_parentOptionObj as KeyBindingsOptionsObj).HideInputDialog(true);
                }
            }
            else
            {
                // Keyboard mode covers both keys and mouse buttons. Element 0 is read as the first
                // key pressed this frame.
                Keys[] keysPressed = m_player.game.InputManager.KeysJustPressedArray();

                MouseButton? mouseButton = m_player.game.InputManager.MouseButtonJustPressed();
                Keys? oldPressKey = m_player.inputMap.GetActionAssignedKey(m_playerAction);
                MouseButton? oldMouseButton = m_player.inputMap.GetActionAssignedMouseButton(m_playerAction);

                // (Keys)0 is Keys.None, so this waits until a key or a mouse button has actually
                // been pressed.
                if (keysPressed[0] != (Keys)0 || mouseButton != null)
                {
                    if (keysPressed[0] != (Keys)0)
                    {
                        if ((m_parentOptionObj as KeyBindingsOptionsObj).IsIllegalKey(keysPressed[0]))
                            return;

                        // Keys whose display string is empty are refused, so nothing is bound to
                        // an input that cannot be labelled.
                        string keyTest = InputSystem2.InputReader.GetInputString(keysPressed[0], false, false, false).ToUpper();
                        if (keyTest == null || keyTest == "")
                        {
                            return;
                        }

                        foreach (var key in m_illegalKeys)
                        {
                            if (key == keysPressed[0])
                                return;
                        }
                    }
                    PlayerAction? assignedAction = null;
                    // A mouse button pressed in the same frame as a key takes precedence, both for
                    // the owner lookup and for the assignment.
                    if (mouseButton != null)
                    {
                        assignedAction = m_player.inputMap.GetMouseButtonAssignedAction(mouseButton.Value);
                    }
                    else
                    {
                        assignedAction = m_player.inputMap.GetKeyAssignedAction(keysPressed[0]);
                    }

                    //swap keys
                    if (m_allowKeySwapping)
                    {
                        // When this action had both a key and a mouse button, the displaced action
                        // gets the key. It gets the mouse button only when there was no old key.
                        if (assignedAction != null && oldPressKey != null)
                        {
                            if (!(m_parentOptionObj as KeyBindingsOptionsObj).AllowKeyBindingSwap(assignedAction.Value))
                                m_player.inputMap.AddInput(assignedAction.Value, oldPressKey.Value);
                        }
                        else if (assignedAction != null && oldMouseButton != null)
                        {
                            if (!(m_parentOptionObj as KeyBindingsOptionsObj).AllowKeyBindingSwap(assignedAction.Value))
                                m_player.inputMap.AddInput(assignedAction.Value, oldMouseButton.Value);
                        }
                    }
                    if (mouseButton != null)
                    {
                        if (playerActionLocked == false)
                        {
                            m_inputChanged = true;
                            m_player.inputMap.AddInput(m_playerAction, mouseButton.Value);
                        }
                        else
                        {
                            if (m_altPlayerAction != null && !altPlayerActionLocked)
                            {
                                m_inputChanged = true;
                                m_player.inputMap.AddInput(m_altPlayerAction.Value, mouseButton.Value);
                            }
                        }
                    }
                    else
                    {
                        if (playerActionLocked == false)
                        {
                            m_inputChanged = true;
                            m_player.inputMap.AddInput(m_playerAction, keysPressed[0]);
                        }
                        else
                        {
                            if (m_altPlayerAction != null && !altPlayerActionLocked)
                            {
                                // The alt action is given a key only when it differs from the key
                                // currently bound to the main action, so the two do not share one
                                // key on this path.
                                if (keysPressed[0] != oldPressKey)
                                {
                                    m_inputChanged = true;
                                    m_player.inputMap.AddInput(m_altPlayerAction.Value, keysPressed[0]);
                                }
                            }
                        }
                    }
                    (m_parentOptionObj as KeyBindingsOptionsObj).HideInputDialog(true);
                }
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Recomputed every frame, so the icon follows changes to the lock properties at once.
            m_lockIcon.Visible = false;
            if (playerActionLocked)
            {
                if (altPlayerActionLocked || (!altPlayerActionLocked && m_altPlayerAction == null))
                {
                    m_lockIcon.Visible = true;
                }
            }
            base.Draw(camera, elapsedSeconds);
        }

        public override void OnEnter()
        {
            m_inputChanged = false;
            base.OnEnter();
        }

        public override void OnExit()
        {
            // Controls are saved only when this visit assigned at least one input.
            if (m_inputChanged)
            {
                SaveManager.SaveControls(m_player);
            }
            base.OnExit();
        }

        public override void Reset()
        {
        }
    }
}
