/*
 * Builds and runs the options page where the player at the options screen's host controller index
 * rebinds controls. LoadContent creates every row in a fixed order, plus a hidden "press any
 * button" popup and a reset-to-defaults confirmation dialog. On each OnEnter the row list is
 * reshaped for keyboard or gamepad play, and the rows are bound to that player. DisplayInputDialog
 * and HideInputDialog scale the popup in and out with tweens, and Update runs a three-second
 * countdown that closes it. m_isTransitioning blocks input while a tween runs, and
 * m_displayResetDefault sends input and drawing to the reset dialog.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using JalmeVik;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;

namespace Brawler2D
{
    /// <summary>
    /// An options page whose rows are key-binding, dead-zone, rumble, input-icon and reset
    /// suboptions; mouse-wheel scrolling is turned on for it in the constructor.
    /// </summary>
    class KeyBindingsOptionsObj : OptionsObj
    {

        /// <summary>
        /// The popup's background is drawn each frame; it is hidden only by having a zero scale.
        /// </summary>
        SpriteObj m_inputKeyBG;
        BrawlerTextObj m_inputKeyCounterText;
        BrawlerTextObj m_inputKeyText;
        bool m_displayInputKey;
        /// <summary>
        /// Seconds left before the popup closes itself; Update counts it down only while it is
        /// above zero.
        /// </summary>
        float m_inputKeyCounter;

        OptionsDialogObj m_resetDialog;
        /// <summary>
        /// While true, HandleInput and DrawSuboptions use m_resetDialog instead of the page's own
        /// rows.
        /// </summary>
        bool m_displayResetDefault;

        /// <summary>
        /// These rows are kept in fields so InitializeSuboptions can take them out of
        /// m_subOptionList and put them back, depending on the input device.
        /// </summary>
        KeyBindingSuboptionObj m_gamePadMoveConfig;
        DeadZoneSuboptionObj m_gamePadDeadZoneConfig;
        ChangeInputIconsSuboptionObj m_changeInputIconsSuboptionObj;
        RumbleSuboptionObj m_rumbleSuboptionObj;
        KeyBindingSuboptionObj m_keyboardMoveUpConfig;
        KeyBindingSuboptionObj m_keyboardMoveDownConfig;
        KeyBindingSuboptionObj m_keyboardMoveLeftConfig;
        KeyBindingSuboptionObj m_keyboardMoveRightConfig;

        /// <summary>
        /// Lists consulted by IsIllegalKey and IsIllegalButton; per-row restrictions are added
        /// separately through AddIllegalKeys and AddIllegalButtons.
        /// </summary>
        Keys[] m_illegalKeys;
        Buttons[] m_illegalButtons;

        /// <summary>
        /// Set while a popup tween is running and cleared by TransitionComplete; HandleInput
        /// ignores all input while it is set.
        /// </summary>
        bool m_isTransitioning;

        public KeyBindingsOptionsObj(OptionsScreen parentScreen)
            : base(parentScreen, "LOC_ID_MENU_KEY_BINDINGS")
        {
            m_mouseScrollable = true;
        }

        public override IEnumerable<object> LoadContent()
        {
            // Row order matters: InitializeSuboptions inserts the movement rows at index 8, right
            // after the first eight rows here (attack through pause), once the device-specific
            // rows have been removed.
            KeyBindingSuboptionObj spellXConfig = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_CONFIG_ATTACK", PlayerAction.Attack, null);
            this.AddSuboption(spellXConfig);

            KeyBindingSuboptionObj spellYConfig = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_SPELLY", PlayerAction.SpellY, null);
            this.AddSuboption(spellYConfig);

            KeyBindingSuboptionObj spellAConfig = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_SPELLA", PlayerAction.SpellA, null);
            this.AddSuboption(spellAConfig);

            KeyBindingSuboptionObj spellBConfig = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_SPELLB", PlayerAction.SpellB, null);
            this.AddSuboption(spellBConfig);

            KeyBindingSuboptionObj rTriggerConfig = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_SWAP_CHARACTERS", PlayerAction.SwapPlayerClass, null);
            this.AddSuboption(rTriggerConfig);

            KeyBindingSuboptionObj rButtonConfig = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_RELOAD", PlayerAction.SpecialR, null);
            this.AddSuboption(rButtonConfig);

            KeyBindingSuboptionObj unusedConfig = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_UNUSED", PlayerAction.SpecialL, null);
            this.AddSuboption(unusedConfig);

            KeyBindingSuboptionObj pauseConfig = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_PAUSE", PlayerAction.Pause, null);
            // A locked row is reported through AllowKeyBindingSwap by its playerActionLocked flag.
            pauseConfig.playerActionLocked = true;
            this.AddSuboption(pauseConfig);

            // The gamepad move row uses PlayerAction.Left, the same action as the keyboard
            // move-left row; after OnEnter only one of the two remains in the list, so
            // AllowKeyBindingSwap finds the right one.
            m_gamePadMoveConfig = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_MOVE", PlayerAction.Left, null);
            m_gamePadMoveConfig.playerActionLocked = true;
            AddSuboption(m_gamePadMoveConfig);

            m_keyboardMoveUpConfig = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_MOVE_UP", PlayerAction.Up, null);
            this.AddSuboption(m_keyboardMoveUpConfig);
            m_keyboardMoveDownConfig = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_MOVE_DOWN", PlayerAction.Down, null);
            this.AddSuboption(m_keyboardMoveDownConfig);
            m_keyboardMoveLeftConfig = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_MOVE_LEFT", PlayerAction.Left, null);
            this.AddSuboption(m_keyboardMoveLeftConfig);
            m_keyboardMoveRightConfig = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_MOVE_RIGHT", PlayerAction.Right, null);
            this.AddSuboption(m_keyboardMoveRightConfig);

            // Menu direction rows bind a primary and an alternate action, cannot swap keys, and
            // refuse the A and B buttons and the arrow keys.
            KeyBindingSuboptionObj menuUp = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_MENU_UP", PlayerAction.Menu_Up, PlayerAction.Menu_AltUp);
            menuUp.playerActionLocked = true;
            menuUp.allowKeySwapping = false;
            menuUp.AddIllegalButtons(new Buttons[] { Buttons.A, Buttons.B });
            menuUp.AddIllegalKeys(new Keys[] { Keys.Up, Keys.Down, Keys.Left, Keys.Right });
            
            this.AddSuboption(menuUp);

            KeyBindingSuboptionObj menuDown = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_MENU_DOWN", PlayerAction.Menu_Down, PlayerAction.Menu_AltDown);
            menuDown.playerActionLocked = true;
            menuDown.allowKeySwapping = false;
            menuDown.AddIllegalButtons(new Buttons[] { Buttons.A, Buttons.B });
            menuDown.AddIllegalKeys(new Keys[] { Keys.Up, Keys.Down, Keys.Left, Keys.Right });
            this.AddSuboption(menuDown);

            KeyBindingSuboptionObj menuLeft = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_MENU_LEFT", PlayerAction.Menu_Left, PlayerAction.Menu_AltLeft);
            menuLeft.playerActionLocked = true;
            menuLeft.allowKeySwapping = false;
            menuLeft.AddIllegalButtons(new Buttons[] { Buttons.A, Buttons.B });
            menuLeft.AddIllegalKeys(new Keys[] { Keys.Up, Keys.Down, Keys.Left, Keys.Right });
            this.AddSuboption(menuLeft);

            KeyBindingSuboptionObj menuRight = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_MENU_RIGHT", PlayerAction.Menu_Right, PlayerAction.Menu_AltRight);
            menuRight.playerActionLocked = true;
            menuRight.allowKeySwapping = false;
            menuRight.AddIllegalButtons(new Buttons[] { Buttons.A, Buttons.B });
            menuRight.AddIllegalKeys(new Keys[] { Keys.Up, Keys.Down, Keys.Left, Keys.Right });
            this.AddSuboption(menuRight);

            KeyBindingSuboptionObj menuConfirm = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_MENU_CONFIRM", PlayerAction.Menu_Confirm, null);
            menuConfirm.playerActionLocked = true;
            this.AddSuboption(menuConfirm);

            KeyBindingSuboptionObj menuCancel = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_MENU_CANCEL", PlayerAction.Menu_Cancel, null);
            menuCancel.playerActionLocked = true;
            this.AddSuboption(menuCancel);

            KeyBindingSuboptionObj menuYConfig = new KeyBindingSuboptionObj(this, "LOC_ID_MENU_DELETE", PlayerAction.Menu_Delete, null);
            menuYConfig.playerActionLocked = true;
            this.AddSuboption(menuYConfig);

            m_changeInputIconsSuboptionObj = new ChangeInputIconsSuboptionObj(this);
            this.AddSuboption(m_changeInputIconsSuboptionObj);

            m_gamePadDeadZoneConfig = new DeadZoneSuboptionObj(this);
            AddSuboption(this.m_gamePadDeadZoneConfig);

            m_rumbleSuboptionObj = new RumbleSuboptionObj(this);
            this.AddSuboption(m_rumbleSuboptionObj);

            ResetDefaultsSuboptionObj resetDefault = new ResetDefaultsSuboptionObj(this);
            this.AddSuboption(resetDefault);

            // The popup is centred on (610, 250); the prompt sits 10 pixels above that point and
            // the countdown 20 pixels below it.
            this.m_inputKeyBG = new SpriteObj("SmallDialogBG_Sprite");
            m_inputKeyBG.forceDraw = true;
            m_inputKeyBG.Position = new Vector2(610, 250);

            m_inputKeyText = new BrawlerTextObj( "LoveYa35");
            m_inputKeyText.Text = LocaleBuilder.getString("LOC_ID_MENU_ANY_BUTTON", m_inputKeyText);
            m_inputKeyText.WordWrap = 200;
            m_inputKeyText.AlignText(TextAlign.Center, JalmeVik.WidthAlign.Left, JalmeVik.HeightAlign.Center);
            m_inputKeyText.TextureColor = Color.Black;
            m_inputKeyText.FontSize = 11;
            m_inputKeyText.Position = m_inputKeyBG.Position + new Vector2(0, -10);

            m_inputKeyCounterText = new BrawlerTextObj( "LoveYa35");
            // This is only a placeholder; Update overwrites it with the rounded-up seconds left.
            m_inputKeyCounterText.Text = "0";
            m_inputKeyCounterText.AlignText(TextAlign.Center, JalmeVik.WidthAlign.Left, JalmeVik.HeightAlign.Center);
            m_inputKeyCounterText.TextureColor = Color.Black;
            m_inputKeyCounterText.FontSize = m_inputKeyText.FontSize;
            m_inputKeyCounterText.Position = m_inputKeyBG.Position + new Vector2(0, 20);

            m_resetDialog = new OptionsDialogObj(m_parentScreen.Game);
            // Each load step of the dialog is passed on as one step of this iterator, so the
            // caller advances both loads together.
            foreach (var item in m_resetDialog.LoadContent()) { yield return null; }
            m_resetDialog.SetDialogText("LOC_ID_MENU_CONFIRM_CONTROL_RESET");
            // ConfirmReset and CancelReset are the dialog's callbacks; both close the dialog and
            // deselect all rows.
            m_resetDialog.SetConfirm("LOC_ID_GENERAL_YES", ConfirmReset);
            m_resetDialog.SetCancel("LOC_ID_GENERAL_NO", CancelReset);
            m_resetDialog.Position = new Vector2(480, 270);

            // The keys the page returns as refused through IsIllegalKey.
            m_illegalKeys = new Keys[]
            {
                Keys.Enter,
                Keys.Escape,
                Keys.Back
            };

            // Start, the big button and every thumbstick direction are refused through
            // IsIllegalButton.
            m_illegalButtons = new Buttons[]
            {
                Buttons.BigButton,
                Buttons.Start,
                Buttons.LeftThumbstickDown,
                Buttons.LeftThumbstickLeft,
                Buttons.LeftThumbstickRight,
                Buttons.LeftThumbstickUp,
                Buttons.RightThumbstickDown,
                Buttons.RightThumbstickLeft,
                Buttons.RightThumbstickRight,
                Buttons.RightThumbstickUp,
            };
            // Starts the popup at zero scale so it is invisible until DisplayInputDialog tweens it
            // up.
            ResetPositions();

            // Base loading runs last, after every suboption has been added.
            foreach (var item in base.LoadContent()) { yield return null; }
        }

        /// <summary>
        /// Looks up the player at the host controller index, who may be null, and hands that player
        /// to every key-binding row now in the list. The dead-zone, icon and rumble rows are not
        /// KeyBindingSuboptionObj, and in keyboard mode they are not in the list, so they are set
        /// directly.
        /// </summary>
        private void InitializeInputButtons()
        {
            GameController parentGame = optionsScreen.Game;
            PlayerObj playerObj = parentGame.PlayerManager.GetPlayerAtControllerIndex(optionsScreen.hostControllerIndex);

            foreach (SuboptionObj subOption in m_subOptionList)
            {
                KeyBindingSuboptionObj keyBindingSubOption = subOption as KeyBindingSuboptionObj;
                if (keyBindingSubOption != null)
                {
                    keyBindingSubOption.SetPlayer(playerObj);
                }
            }

            m_gamePadDeadZoneConfig.SetPlayer(playerObj);
            m_changeInputIconsSuboptionObj.SetPlayer(playerObj);
            m_rumbleSuboptionObj.SetPlayer(playerObj);
        }

        /// <summary>
        /// The device-specific rows are removed first so that repeated OnEnter calls do not add
        /// them twice and the insert indices always count from the same base list.
        /// </summary>
        private void InitializeSuboptions()
        {
            m_subOptionList.Remove(m_gamePadMoveConfig);
            m_subOptionList.Remove(m_keyboardMoveDownConfig);
            m_subOptionList.Remove(m_keyboardMoveLeftConfig);
            m_subOptionList.Remove(m_keyboardMoveRightConfig);
            m_subOptionList.Remove(m_keyboardMoveUpConfig);
            m_subOptionList.Remove(m_changeInputIconsSuboptionObj);
            m_subOptionList.Remove(m_gamePadDeadZoneConfig);
            m_subOptionList.Remove(m_rumbleSuboptionObj);

            PlayerObj playerObj = optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(optionsScreen.hostControllerIndex);
            // No player counts as keyboard play.
            if (playerObj == null || playerObj.useKeyboard)
            {
                // Example: after removal, the list has attack through pause at indices 0–7 and
                // menu-up at 8, so the four movement rows land at 8–11, directly after pause.
                m_subOptionList.Insert(8, m_keyboardMoveUpConfig);
                m_subOptionList.Insert(9, m_keyboardMoveDownConfig);
                m_subOptionList.Insert(10, m_keyboardMoveLeftConfig);
                m_subOptionList.Insert(11, m_keyboardMoveRightConfig);
            }
            else
            {
                m_subOptionList.Insert(8, m_gamePadMoveConfig);

                // ResetDefaultsSuboptionObj is the last row, so each Count - 1 insert goes just
                // before it, giving the order icons, dead zone, rumble, reset.
                m_subOptionList.Insert(m_subOptionList.Count - 1, m_changeInputIconsSuboptionObj);
                m_subOptionList.Insert(m_subOptionList.Count - 1, m_gamePadDeadZoneConfig);
                m_subOptionList.Insert(m_subOptionList.Count - 1, m_rumbleSuboptionObj);
            }
        }

        /// <summary>
        /// Only rows currently in m_subOptionList are refreshed; rows taken out by
        /// InitializeSuboptions keep their old icons.
        /// </summary>
        public void RefreshAllButtonIcons()
        {
            foreach (SuboptionObj subOption in m_subOptionList)
            {
                KeyBindingSuboptionObj keyBindingsubOption = subOption as KeyBindingSuboptionObj;
                if (keyBindingsubOption != null)
                {
                    keyBindingsubOption.RefreshInputIcon();
                }
            }
        }

        /// <summary>
        /// Returns the locked flag of the first key-binding row whose primary action matches, or
        /// whose alternate action is set and matches; the result is false if no row matches. List
        /// order decides which row answers when two share an action.
        /// </summary>
        public bool AllowKeyBindingSwap(PlayerAction playerAction)
        {
            foreach (SuboptionObj suboption in m_subOptionList)
            {
                KeyBindingSuboptionObj keyBindingsubOption = suboption as KeyBindingSuboptionObj;
                if (keyBindingsubOption != null)
                {
                    if (keyBindingsubOption.assignedPlayerAction == playerAction)
                        return keyBindingsubOption.playerActionLocked;
                    else if (keyBindingsubOption.assignedAltPlayerAction == playerAction && keyBindingsubOption.assignedAltPlayerAction.HasValue)
                        return keyBindingsubOption.altPlayerActionLocked;
                }
            }
            return false;
        }

        /// <summary>
        /// Linear scan of the small fixed list built in LoadContent.
        /// </summary>
        public bool IsIllegalButton(Buttons buttonPressed)
        {
            foreach (Buttons item in m_illegalButtons)
            {
                if (item == buttonPressed) { return true; }
            }
            return false;
        }

        public bool IsIllegalKey(Keys keyPressed)
        {
            foreach (Keys item in m_illegalKeys)
            {
                if (item == keyPressed) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Zero scale hides the popup parts, because DrawSuboptions draws them every frame
        /// regardless.
        /// </summary>
        void ResetPositions()
        {
            m_inputKeyText.Scale = Vector2.Zero;
            m_inputKeyCounterText.Scale = Vector2.Zero;
            m_inputKeyBG.Scale = Vector2.Zero;
        }

        /// <summary>
        /// Clears m_isTransitioning in case the page was left mid-tween, then rebuilds the row list
        /// before binding the player, so the binding loop sees the rows for the current device.
        /// </summary>
        public override void OnEnter()
        {
            m_isTransitioning = false;
            InitializeSuboptions();
            InitializeInputButtons();

            base.OnEnter();
        }

        /// <summary>
        /// Rebuilds the player's input icons so screens outside this page show any changed
        /// bindings; this is skipped when no player is found.
        /// </summary>
        public override void OnExit()
        {
            PlayerObj playerObj = optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(optionsScreen.hostControllerIndex);
            if (playerObj != null) { playerObj.InitializeInputIcons(); }

            base.OnExit();
        }


        /// <summary>
        /// Raising the flag moves input and drawing over to the dialog until
        /// HideResetDefaultsDialog clears it.
        /// </summary>
        public void DisplayResetDefaultsDialog()
        {
            m_resetDialog.Display();
            m_displayResetDefault = true;
        }

        public void HideResetDefaultsDialog()
        {
            m_displayResetDefault = false;
        }

        /// <summary>
        /// All three tweens last 0.25 s, so the end handler on the last one (the countdown text)
        /// marks the end of the whole pop-in.
        /// </summary>
        public void DisplayInputDialog()
        {
            m_displayInputKey = true;

            m_isTransitioning = true;
            Tween.To(m_inputKeyBG, 0.25f, Ease.Back.EaseOut, "ScaleX", 1, "ScaleY", 1);
            Tween.To(m_inputKeyText, 0.25f, Ease.Back.EaseOut, "ScaleX", 1, "ScaleY", 1);
            Tween.To(m_inputKeyCounterText, 0.25f, Ease.Back.EaseOut, "ScaleX", 1, "ScaleY", 1);
            Tween.AddEndHandlerToLastTween(this, "TransitionComplete");

            // The player has three seconds to press an input before Update closes the popup.
            m_inputKeyCounter = 3;
        }

        public void TransitionComplete()
        {
            m_isTransitioning = false;
        }

        /// <summary>
        /// Setting the counter to zero keeps Update from calling this again. The text tween's end
        /// clears m_isTransitioning, and the countdown tween's end deselects every row. When
        /// reinitializeInput is true, the rows are rebound to the player so new bindings show up.
        /// </summary>
        public void HideInputDialog(bool reinitializeInput)
        {
            m_displayInputKey = false;
            m_inputKeyCounter = 0;

            m_isTransitioning = true;
            Tween.To(m_inputKeyBG, 0.25f, Ease.Back.EaseIn, "ScaleX", 0, "ScaleY", 0);
            Tween.To(m_inputKeyText, 0.25f, Ease.Back.EaseIn, "ScaleX", 0, "ScaleY", 0);
            Tween.AddEndHandlerToLastTween(this, "TransitionComplete");

            Tween.To(m_inputKeyCounterText, 0.25f, Ease.Back.EaseIn, "ScaleX", 0, "ScaleY", 0);
            Tween.AddEndHandlerToLastTween(this, "DeselectAllSuboptions", false);

            if (reinitializeInput) { InitializeInputButtons(); }
        }

        public override void HandleInput(BrawlerMap inputMap)
        {
            // Input during a popup tween is dropped, so a press cannot land on a half-open or
            // half-closed popup.
            if (m_isTransitioning) { return; }
            if (m_displayResetDefault)
            {
                // The second argument is passed as false to the dialog's input handler.
                m_resetDialog.HandleInput(inputMap, false);
            }
            else
            {
                base.HandleInput(inputMap);
            }
        }

        /// <summary>
        /// Example: with 3 seconds left and a 0.016 s frame, the counter becomes 2.984 and the text
        /// shows ceil = "3". It reads "1" until the counter reaches zero, and then the popup is
        /// hidden without rebinding.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            if (m_inputKeyCounter > 0)
            {
                m_inputKeyCounter -= elapsedSeconds;
                m_inputKeyCounterText.Text = ((int)Math.Ceiling(m_inputKeyCounter)).ToString();
            }

            // HideInputDialog clears m_displayInputKey, so this fires only once per timeout.
            if (m_inputKeyCounter <= 0 && m_displayInputKey)
            {
                HideInputDialog(false);
            }

            base.Update(elapsedSeconds);
        }

        public override void DrawSuboptions(Camera2D camera, float elapsedSeconds)
        {
            // The popup is drawn after the rows so it appears over them, and the reset dialog is
            // drawn last so it appears above everything.
            base.DrawSuboptions(camera, elapsedSeconds);

            m_inputKeyBG.Draw(camera, elapsedSeconds);
            m_inputKeyCounterText.Draw(camera, elapsedSeconds);
            m_inputKeyText.Draw(camera, elapsedSeconds);

            if (m_displayResetDefault)
            {
                m_resetDialog.Draw(camera, elapsedSeconds);
            }
        }

        /// <summary>
        /// Restores default gamepad buttons or default keys, depending on the player's input map,
        /// then rebinds the rows so they show the new bindings. The controls are saved only when a
        /// player exists.
        /// </summary>
        public void ConfirmReset()
        {
            PlayerObj player = optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(optionsScreen.hostControllerIndex);

            if (player != null)
            {
                if (!player.inputMap.useKeyboard)
                    PlayerObj.InitializeDefaultButtons(player.inputMap);
                else
                    PlayerObj.InitializeDefaultKeys(player.inputMap);
            }

            this.InitializeInputButtons();

            this.HideResetDefaultsDialog();
            this.DeselectAllSuboptions(false);

            if (player != null) { SaveManager.SaveControls(player); }
        }

        /// <summary>
        /// Leaves every binding unchanged and only closes the dialog and clears row selection.
        /// </summary>
        public void CancelReset()
        {
            this.HideResetDefaultsDialog();
            this.DeselectAllSuboptions(false);
        }

        public override void Reset()
        {
        }
    }
}
