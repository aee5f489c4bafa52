using JalmeVik;
using Microsoft.Xna.Framework.Input;

namespace Brawler2D
{
    /// <summary>PlayerObj's controls: its input map and its defaults, the input icons it shows, and its gamepad's rumble.</summary>
    public partial class PlayerObj
    {
        #region Variables
        private BrawlerMap m_inputMap;
        private PlayerActionTextObj m_inputIcon;
        private bool m_iconsInitialized;

        private float m_rumbleIntensity;
        private float m_rumbleCounter;
        private bool m_rumblePaused;

        public string gamepadIconName;
        public bool invertYInput;
        #endregion

        #region Properties
        public BrawlerMap inputMap { get { return m_inputMap; } }
        public bool useKeyboard { get { return m_inputMap.useKeyboard; } set { m_inputMap.useKeyboard = value; } }
        public bool iconsInitialized { get { return m_iconsInitialized; } }
        #endregion

        private void InitializeInput()
        {
            m_inputMap = new BrawlerMap();
            InitializeDefaultButtons(m_inputMap);
            InitializeDefaultKeys(m_inputMap);
            if (m_game.gamepadIconNameList.Count > 0) { gamepadIconName = m_game.gamepadIconNameList[0]; }
        }

        #region Default Controls
        /// <summary>The gamepad layout: face buttons cast, left stick and d-pad move and browse menus.</summary>
        public static void InitializeDefaultButtons(BrawlerMap inputMap)
        {
            inputMap.buttonDict.Clear();
            inputMap.acceptedStickAngle = 45;
            inputMap.radialDeadZone = 0.2f;

            inputMap.AddInput(PlayerAction.Attack, Buttons.X);
            inputMap.AddInput(PlayerAction.SpellY, Buttons.Y);
            inputMap.AddInput(PlayerAction.SpellA, Buttons.A);
            inputMap.AddInput(PlayerAction.SpellB, Buttons.B);
            inputMap.AddInput(PlayerAction.SpecialR, Buttons.RightShoulder);
            inputMap.AddInput(PlayerAction.SpecialL, Buttons.LeftShoulder);
            inputMap.AddInput(PlayerAction.SpecialL3, Buttons.LeftStick);
            inputMap.AddInput(PlayerAction.SpecialR3, Buttons.RightStick);
            inputMap.AddInput(PlayerAction.SwapPlayerClass, Buttons.RightTrigger);
            inputMap.AddInput(PlayerAction.TriggerL, Buttons.LeftTrigger);
            inputMap.AddInput(PlayerAction.Pause, Buttons.Start);

            inputMap.AddInput(PlayerAction.Left, Buttons.LeftThumbstickLeft);
            inputMap.AddInput(PlayerAction.Right, Buttons.LeftThumbstickRight);
            inputMap.AddInput(PlayerAction.Up, Buttons.LeftThumbstickUp);
            inputMap.AddInput(PlayerAction.Down, Buttons.LeftThumbstickDown);
            inputMap.AddInput(PlayerAction.AltLeft, Buttons.DPadLeft);
            inputMap.AddInput(PlayerAction.AltRight, Buttons.DPadRight);
            inputMap.AddInput(PlayerAction.AltUp, Buttons.DPadUp);
            inputMap.AddInput(PlayerAction.AltDown, Buttons.DPadDown);

            inputMap.AddInput(PlayerAction.Menu_Confirm, Buttons.A);
            inputMap.AddInput(PlayerAction.Menu_Cancel, Buttons.B);
            inputMap.AddInput(PlayerAction.Menu_Delete, Buttons.Y);
            inputMap.AddInput(PlayerAction.Menu_ProfileLetterDelete, Buttons.X);
            inputMap.AddInput(PlayerAction.Menu_Invite, Buttons.Back);
            inputMap.AddInput(PlayerAction.Menu_Left, Buttons.LeftThumbstickLeft);
            inputMap.AddInput(PlayerAction.Menu_Right, Buttons.LeftThumbstickRight);
            inputMap.AddInput(PlayerAction.Menu_Up, Buttons.LeftThumbstickUp);
            inputMap.AddInput(PlayerAction.Menu_Down, Buttons.LeftThumbstickDown);
            inputMap.AddInput(PlayerAction.Menu_AltLeft, Buttons.DPadLeft);
            inputMap.AddInput(PlayerAction.Menu_AltRight, Buttons.DPadRight);
            inputMap.AddInput(PlayerAction.Menu_AltUp, Buttons.DPadUp);
            inputMap.AddInput(PlayerAction.Menu_AltDown, Buttons.DPadDown);
        }

        /// <summary>The keyboard and mouse layout: WASD moves, the arrows are the fixed alternates, the mouse attacks and aims.</summary>
        public static void InitializeDefaultKeys(BrawlerMap inputMap)
        {
            inputMap.keysDict.Clear();
            inputMap.mouseDict.Clear();

            inputMap.AddInput(PlayerAction.Attack, MouseButton.left);
            inputMap.AddInput(PlayerAction.SpellY, MouseButton.right);
            inputMap.AddInput(PlayerAction.SpellA, Keys.Space);
            inputMap.AddInput(PlayerAction.SpellB, Keys.E);
            inputMap.AddInput(PlayerAction.SpecialR, Keys.R);
            inputMap.AddInput(PlayerAction.SpecialL, Keys.Q);
            inputMap.AddInput(PlayerAction.SwapPlayerClass, Keys.Tab);
            inputMap.AddInput(PlayerAction.TriggerL, Keys.LeftShift);
            inputMap.AddInput(PlayerAction.Pause, Keys.Escape);

            inputMap.AddInput(PlayerAction.Left, Keys.A);
            inputMap.AddInput(PlayerAction.Right, Keys.D);
            inputMap.AddInput(PlayerAction.Up, Keys.W);
            inputMap.AddInput(PlayerAction.Down, Keys.S);
            inputMap.AddInput(PlayerAction.AltLeft, Keys.Left);
            inputMap.AddInput(PlayerAction.AltRight, Keys.Right);
            inputMap.AddInput(PlayerAction.AltUp, Keys.Up);
            inputMap.AddInput(PlayerAction.AltDown, Keys.Down);

            inputMap.AddInput(PlayerAction.Menu_Confirm, Keys.Enter);
            inputMap.AddInput(PlayerAction.Menu_Cancel, Keys.Escape);
            inputMap.AddInput(PlayerAction.Menu_Delete, Keys.Delete);
            inputMap.AddInput(PlayerAction.Menu_ProfileLetterDelete, Keys.Back);
            inputMap.AddInput(PlayerAction.Menu_Invite, Keys.I);
            inputMap.AddInput(PlayerAction.Menu_Left, Keys.A);
            inputMap.AddInput(PlayerAction.Menu_Right, Keys.D);
            inputMap.AddInput(PlayerAction.Menu_Up, Keys.W);
            inputMap.AddInput(PlayerAction.Menu_Down, Keys.S);
            inputMap.AddInput(PlayerAction.Menu_AltLeft, Keys.Left);
            inputMap.AddInput(PlayerAction.Menu_AltRight, Keys.Right);
            inputMap.AddInput(PlayerAction.Menu_AltUp, Keys.Up);
            inputMap.AddInput(PlayerAction.Menu_AltDown, Keys.Down);
        }
        #endregion

        #region Input Icons
        // The icon over the character that prompts a use (revive, talk, shop...): the swap/use button.
        private void LoadInputIcon()
        {
            m_inputIcon = new PlayerActionTextObj("LoveYa15");
            m_inputIcon.player = this;
            m_inputIcon.FontSize = 12;
            m_inputIcon.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Bottom);
            m_inputIcon.forceDraw = true;
        }

        /// <summary>Builds the icons from the current bindings and device (after the controls load or change).</summary>
        public void InitializeInputIcons()
        {
            RefreshInputIcons();
            m_iconsInitialized = true;
        }

        public void RefreshInputIcons()
        {
            m_inputIcon.Text = "[" + PlayerAction.SwapPlayerClass + "]";
            for (int i = 1; i < m_classArray.Length; i++) { m_classArray[i].InitializeInputIcons(); }
        }

        public void DrawInputIcons(Camera2D camera, float elapsedSeconds)
        {
            if (!displayInputIcon) { return; }

            PlayerClassObj playerClass = currentPlayerClass;
            m_inputIcon.Position = (playerClass.Position - camera.RelTopLeftCorner - playerClass.Anchor * playerClass.Scale) * camera.Zoom;
            m_inputIcon.Y -= playerClass.smallHUDHeight * camera.Zoom + 10;
            m_inputIcon.Draw(camera, elapsedSeconds);
        }
        #endregion

        #region Rumble
        // Rumble runs on a local player's own gamepad (controller 1-4 is gamepad 0-3; 0 is the keyboard).
        private bool canRumble { get { return controllerIndex > 0 && !useKeyboard && !m_inputMap.disableRumble && IsLocal(); } }

        public void StartRumble(float intensity, float duration)
        {
            if (!canRumble) { return; }

            m_rumbleIntensity = intensity;
            if (duration > m_rumbleCounter) { m_rumbleCounter = duration; }
            if (!m_rumblePaused) { GamePad.SetVibration(controllerIndex - 1, intensity, intensity); }
        }

        public void StopRumble()
        {
            m_rumbleCounter = 0;
            if (controllerIndex > 0) { GamePad.SetVibration(controllerIndex - 1, 0, 0); }
        }

        public void PauseRumble()
        {
            m_rumblePaused = true;
            if (controllerIndex > 0) { GamePad.SetVibration(controllerIndex - 1, 0, 0); }
        }

        public void ResumeRumble()
        {
            m_rumblePaused = false;
            if (m_rumbleCounter > 0 && canRumble) { GamePad.SetVibration(controllerIndex - 1, m_rumbleIntensity, m_rumbleIntensity); }
        }

        private void UpdateRumble(float elapsedSeconds)
        {
            if (m_rumbleCounter <= 0 || m_rumblePaused) { return; }

            m_rumbleCounter -= elapsedSeconds;
            if (m_rumbleCounter <= 0) { StopRumble(); }
        }
        #endregion
    }
}
