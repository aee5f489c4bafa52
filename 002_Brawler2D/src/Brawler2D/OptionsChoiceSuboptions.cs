/*
 * Options-menu entries that read and edit persisted settings: a port text field, sliders for
 * sound-effect and music volume, a resolution picker, a display-mode picker, and a resume entry
 * that closes the options screen. Each entry shows the current value when displayed, edits it
 * while entered, and writes it to SaveManager.configFile, which all entries share, then calls
 * SaveManager.SaveConfig. The volume sliders apply changes live, restore a snapshot on cancel and
 * save on exit; the two pickers apply and save on confirm. Per frame, HandleInput sets the
 * held-key state that Update then times for auto-repeat.
 */
using InputSystem2;
using Microsoft.Xna.Framework;
using SpriteSystem2;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
namespace Brawler2D
{
    class PortSuboptionObj : TextSuboptionObj
    {
        /// <summary>
        /// Reads and writes SaveManager.configFile directly with no local copy, so an assignment
        /// changes the stored config at once, even before SaveConfig is called.
        /// </summary>
        public int Port
        {
            get { return SaveManager.configFile.port; }
            set { SaveManager.configFile.port = value; }
        }

        public PortSuboptionObj(OptionsObj parent)
            : base(parent, "LOC_ID_OPTIONS_PORT", 2)
        { }

        public override void OnDisplay()
        {
            // Shows the stored port as plain digits, e.g. 7777 becomes "7777".
            m_optionTextObj.Text = System.Convert.ToString(Port);
            base.OnDisplay();
        }

        public override void HandleConfirm()
        {
            // int.Parse throws a FormatException for empty or non-digit text and an
            // OverflowException for values beyond the int range. The port is assigned before
            // SaveConfig so the saved file holds the new value.
            Port = int.Parse(m_optionTextObj.Text);
            SaveManager.SaveConfig();
            base.HandleConfirm();
        }
    }

    class SFXVolSuboptionObj : ChoiceSuboptionObj
    {
        /// <summary>
        /// The setter clamps to the range 0 to 1 before storing, e.g. 1.005 becomes 1, and then
        /// pushes the clamped value to the sound manager so the change is heard immediately.
        /// </summary>
        public float sfxVolume
        {
            get { return SaveManager.configFile.sfxVolume; }
            set
            {
                SaveManager.configFile.sfxVolume = MathHelper.Clamp(value, 0, 1);
                GameController.soundManager.sfxVolume = sfxVolume;
            }
        }
        /// <summary>
        /// Seconds accumulated while a direction is held. It times the 0.5 s delay before repeating
        /// starts and then the 0.05 s gap between repeat steps.
        /// </summary>
        float m_inputPressCounter = 0;
        /// <summary>
        /// Becomes true once a hold has lasted 0.5 s. It is cleared when a direction key or the
        /// left mouse button is released.
        /// </summary>
        bool m_changeValueOnPress = false;
        bool m_inputHeld = false;
        /// <summary>
        /// Set by Update after each 0.05 s of repeat time and consumed by the next LeftPressed or
        /// RightPressed, so each interval yields one step.
        /// </summary>
        bool m_forceInput = false;
        /// <summary>
        /// Volume captured in OnEnter, which HandleCancel restores.
        /// </summary>
        float m_storedVolume;
        public SFXVolSuboptionObj(OptionsObj parent)
            : base(parent, "LOC_ID_OPTIONS_SFX_VOLUME")
        {
            // Left at false here. LeftPressed and RightPressed play the switch event themselves,
            // and only when the clamped value actually moved.
            m_playSwitchSound = false;
        }
        public override void OnDisplay()
        {
            UpdateVolumeText();
            base.OnDisplay();
        }
        public override void OnEnter()
        {
            // Snapshot for cancel. The repeat state is also cleared, so a hold from an earlier
            // visit cannot fire a step on entry.
            m_storedVolume = sfxVolume;
            m_changeValueOnPress = false;
            m_forceInput = false;
            m_inputHeld = false;
            m_inputPressCounter = 0;
            base.OnEnter();
        }
        void UpdateVolumeText()
        {
            // The cast truncates toward zero, e.g. 0.5 gives "50%".
            if (sfxVolume > 0)
                m_optionTextObj.Text = System.Convert.ToString((int)(sfxVolume * 100)) + "%";
            else
                m_optionTextObj.Text = "0%";
        }
        public override void HandleConfirm()
        {
            // The volume is already applied live, so confirming only deselects the suboptions and
            // hands off to the base.
            m_parentOptionObj.DeselectAllSuboptions(false);
            base.HandleConfirm();
        }
        public override void HandleCancel()
        {
            // Restores through the setter, which re-clamps the value and updates the sound manager
            // as well as the config.
            sfxVolume = m_storedVolume;
            base.HandleCancel();
        }
        public override void HandleInput(BrawlerMap inputMap)
        {
            // Cleared every frame and set again below only while a direction is still down, so
            // Update counts time only during a continuous hold.
            m_inputHeld = false;
            // Any release ends the repeat phase. The next hold must wait the full 0.5 s again.
            // Mouse release counts only in keyboard mode.
            if (inputMap.JustReleased(PlayerAction.Menu_Left) || inputMap.JustReleased(PlayerAction.Menu_AltLeft) ||
                inputMap.JustReleased(PlayerAction.Menu_Right) || inputMap.JustReleased(PlayerAction.Menu_AltRight) ||
                (inputMap.useKeyboard && m_parentOptionObj.optionsScreen.Game.InputManager.MouseLeftJustReleased()))
            { 
                m_changeValueOnPress = false;
            }
            // Left is checked before right, so holding both steps left. While held, a step happens
            // only when Update has set m_forceInput.
            if (inputMap.Pressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.Pressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE) 
               || CheckMouseLeftHeldIncrement(inputMap))
            {
                m_inputHeld = true;
                if (m_forceInput == true)
                    LeftPressed();
            }
            else if (inputMap.Pressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.Pressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE) || CheckMouseRightHeldIncrement(inputMap))
            {
                m_inputHeld = true;
                if (m_forceInput == true)
                    RightPressed();
            }
            
            // A fresh press steps once on its first frame. For example, holding right steps once
            // at once, then after 0.5 s steps about every 0.05 s, roughly 20 steps per second.
            if (inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE) || CheckMouseLeftIncrement(inputMap))
                LeftPressed();
            else if (inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE) || CheckMouseRightIncrement(inputMap))
                RightPressed();

            base.HandleInput(inputMap);
        }
        void LeftPressed()
        {
            m_forceInput = false;
            m_inputPressCounter = 0;
            // The before/after comparison detects clamping. At 0, subtracting 0.01 clamps back to
            // 0, so no sound plays and the text stays "0%".
            float starting = sfxVolume;
            sfxVolume -= 0.01f;
            if (starting != sfxVolume)
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_switch", null, false, false);
            
            UpdateVolumeText();
        }
        void RightPressed()
        {
            m_forceInput = false;
            m_inputPressCounter = 0;
            float starting = sfxVolume;
            // Float steps of 0.01 may not land exactly on a hundredth, and the text truncates, so
            // a displayed percentage can occasionally repeat or skip.
            sfxVolume += 0.01f;
            if (starting != sfxVolume)
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_switch", null, false, false);

            UpdateVolumeText();
        }
        public override void Update(float elapsedSeconds)
        {
            // Reads the held flag that the latest HandleInput left behind. The first phase waits
            // 0.5 s, and the second phase raises m_forceInput every 0.05 s.
            if (m_inputHeld == true)
            {
                if (m_changeValueOnPress == false)
                {
                    m_inputPressCounter += elapsedSeconds;
                    if (m_inputPressCounter >= 0.5f)
                    {
                        m_inputPressCounter = 0;
                        m_changeValueOnPress = true;
                    }
                }
                else
                {
                    m_inputPressCounter += elapsedSeconds;
                    if (m_inputPressCounter >= 0.05f)
                    {
                        m_inputPressCounter = 0;
                        m_forceInput = true;
                    }
                }
            }
            base.Update(elapsedSeconds);
        }
        public override void OnExit()
        {
            // Saves whatever is in the config on leaving, which includes a volume restored by
            // HandleCancel.
            SaveManager.SaveConfig();
            base.OnExit();
        }
        public override void Reset()
        {
        }
    }
    class MusicVolSuboptionObj : ChoiceSuboptionObj
    {
        /// <summary>
        /// Same clamping and live update as the sound-effect slider. This setter also refreshes the
        /// text, so LeftPressed and RightPressed here do not call UpdateVolumeText.
        /// </summary>
        public float musicVolume
        {
            get { return SaveManager.configFile.musicVolume; }
            set 
            {
                SaveManager.configFile.musicVolume = MathHelper.Clamp(value, 0, 1);
                GameController.soundManager.musicVolume = musicVolume;
                UpdateVolumeText();
            }
        }
        float m_inputPressCounter = 0;
        bool m_changeValueOnPress = false;
        bool m_inputHeld = false;
        bool m_forceInput = false;
        float m_storedVolume;
        public MusicVolSuboptionObj(OptionsObj parent)
            : base(parent, "LOC_ID_OPTIONS_MUSIC_VOLUME")
        {
            m_playSwitchSound = false;
            // Also cleared here, unlike in the sound-effect slider.
            m_cycleMouseUpOnly = false;
        }
        public override void OnDisplay()
        {
            UpdateVolumeText();
            base.OnDisplay();
        }
        public override void OnEnter()
        {
            m_storedVolume = musicVolume;
            m_changeValueOnPress = false;
            m_forceInput = false;
            m_inputHeld = false;
            m_inputPressCounter = 0;
            base.OnEnter();
        }
        void UpdateVolumeText()
        {
            if (musicVolume > 0)
                m_optionTextObj.Text = System.Convert.ToString((int)(musicVolume * 100)) + "%";
            else
                m_optionTextObj.Text = "0%";
        }
        public override void HandleConfirm()
        {
            m_parentOptionObj.DeselectAllSuboptions(false);
            base.HandleConfirm();
        }
        public override void HandleCancel()
        {
            // Restores the snapshot from OnEnter. The setter re-clamps the value, updates the
            // sound manager and refreshes the text.
            musicVolume = m_storedVolume;
            base.HandleCancel();
        }
        public override void HandleInput(BrawlerMap inputMap)
        {
            m_inputHeld = false;
            // Release of any direction, or of the left mouse button in keyboard mode, ends the
            // repeat phase. The next hold then waits 0.5 s again.
            if (inputMap.JustReleased(PlayerAction.Menu_Left) || inputMap.JustReleased(PlayerAction.Menu_AltLeft) ||
                inputMap.JustReleased(PlayerAction.Menu_Right) || inputMap.JustReleased(PlayerAction.Menu_AltRight) ||
                (inputMap.useKeyboard && m_parentOptionObj.optionsScreen.Game.InputManager.MouseLeftJustReleased()))
           {
                m_changeValueOnPress = false;
            }
            // Holding steps only when Update has raised m_forceInput. Left wins if both directions
            // are held.
            if (inputMap.Pressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.Pressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE) || CheckMouseLeftHeldIncrement(inputMap))
            {
                m_inputHeld = true;
                if (m_forceInput == true)
                    LeftPressed();
            }
            else if (inputMap.Pressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.Pressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE) || CheckMouseRightHeldIncrement(inputMap))
            {
                m_inputHeld = true;
                if (m_forceInput == true)
                    RightPressed();
            }
            // One immediate step on the first pressed frame. Auto-repeat takes over after 0.5 s of
            // holding.
            if (inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE) || CheckMouseLeftIncrement(inputMap))
                LeftPressed();
            else if (inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE) || CheckMouseRightIncrement(inputMap))
                RightPressed();

            base.HandleInput(inputMap);
        }
        void LeftPressed()
        {
            m_forceInput = false;
            m_inputPressCounter = 0;
            float starting = musicVolume;
            musicVolume -= 0.01f;
            // No sound when clamping left the value unchanged, e.g. raising past 1.
            if (starting != musicVolume)
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_switch", null, false, false);
        }
        void RightPressed()
        {
            m_forceInput = false;
            m_inputPressCounter = 0;
            float starting = musicVolume;
            musicVolume += 0.01f;
            if (starting != musicVolume)
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_switch", null, false, false);
        }
        public override void Update(float elapsedSeconds)
        {
            // Two phases: an initial 0.5 s delay, then one m_forceInput pulse every 0.05 s while
            // the direction stays held.
            if (m_inputHeld == true)
            {
                if (m_changeValueOnPress == false)
                {
                    m_inputPressCounter += elapsedSeconds;
                    if (m_inputPressCounter >= 0.5f)
                    {
                        m_inputPressCounter = 0;
                        m_changeValueOnPress = true;
                    }
                }
                else
                {
                    m_inputPressCounter += elapsedSeconds;
                    if (m_inputPressCounter >= 0.05f)
                    {
                        m_inputPressCounter = 0;
                        m_forceInput = true;
                    }
                }
            }
            base.Update(elapsedSeconds);
        }
        public override void OnExit()
        {
            // Persists the live-edited or restored music volume on leaving.
            SaveManager.SaveConfig();
            base.OnExit();
        }
        public override void Reset()
        {
        }
    }
    class ResolutionSuboptionObj : ChoiceSuboptionObj
    {
        /// <summary>
        /// Index into m_resolutionList of the size currently shown while the entry is being edited.
        /// </summary>
        int m_selectionIndex;
        /// <summary>
        /// The back-buffer size in use, compared in HandleConfirm to skip unchanged picks.
        /// </summary>
        Vector2 m_currentGameResolution;
        /// <summary>
        /// Desktop display size, captured in Initialize. It is used as the back-buffer size for
        /// borderless fullscreen.
        /// </summary>
        Vector2 m_currentScreenResolution;
        /// <summary>
        /// Its ratio, 960/540 = 1.777…, decides which display modes are offered. Its width is the
        /// smallest accepted.
        /// </summary>
        Vector2 m_minimumResolution;
        /// <summary>
        /// Always holds at least the minimum resolution at index 0, so index 0 is always valid.
        /// </summary>
        List<Vector2> m_resolutionList;
        BrawlerTextObj m_warningText;
        public ResolutionSuboptionObj(OptionsObj parent)
            : base(parent, "LOC_ID_OPTIONS_RESOLUTION")
        {
            m_minimumResolution = new Vector2(960, 540);
            m_resolutionList = new List<Vector2>();
        }
        public override IEnumerable<object> LoadContent()
        {
            // Yields once per base loading step so loading can be spread out. The warning text is
            // built only after the base content.
            foreach (object obj in base.LoadContent())
            { yield return null; }
            m_warningText = new BrawlerTextObj("LoveYa15");
            m_warningText.forceDraw = true;
            m_warningText.WidthAnchorAlign = JalmeVik.WidthAlign.Center;
            m_warningText.TextAlign = TextAlign.Center;
            // The red warning is created here. Its visibility is set in OnDisplay.
            m_warningText.Text = LocaleBuilder.getString("LOC_ID_OPTIONS_RESOLUTION_WARNING_FULL", m_warningText);
            m_warningText.WordWrap = 550;
            m_warningText.Position = new Vector2(30, 220);
            m_warningText.FontSize = 9;
            m_warningText.TextureColor = Color.Red;
            AddChild(m_warningText);
        }
        public override void Initialize()
        {
            m_selectionIndex = 0;
            GameController game = m_parentOptionObj.optionsScreen.Game;
            // Current back-buffer size, which OnEnter looks up in the list.
            m_currentGameResolution = new Vector2(game.graphics.PreferredBackBufferWidth, game.graphics.PreferredBackBufferHeight);
            m_currentScreenResolution = new Vector2(game.GraphicsDevice.Adapter.CurrentDisplayMode.Width, game.GraphicsDevice.Adapter.CurrentDisplayMode.Height);
            GetSupportedResolutions();
            base.Initialize();
        }
        /// <summary>
        /// Re-reads the back-buffer size each time it is shown, so the text reflects the applied
        /// resolution. The warning appears only in the two fullscreen display types.
        /// </summary>
        public override void OnDisplay()
        {
            GameController game = m_parentOptionObj.optionsScreen.Game;
            m_currentGameResolution = new Vector2(game.graphics.PreferredBackBufferWidth, game.graphics.PreferredBackBufferHeight);
            m_optionTextObj.Text = System.Convert.ToString((int)m_currentGameResolution.X) + "x" + System.Convert.ToString((int)m_currentGameResolution.Y);
            m_warningText.Visible = false;
            if(game.ScreenManager.currentDisplayType == DisplayType.FullscreenBorderless || game.ScreenManager.currentDisplayType == DisplayType.Fullscreen)
                m_warningText.Visible = true;
            base.OnDisplay();
        }
        /// <summary>
        /// Ratios are compared as integers scaled by 1000 and truncated. Both 960x540 and 1920x1080
        /// give 1777 and are kept. 1366x768 gives 1778 and 1280x1024 gives 1250, so both are
        /// dropped. Modes narrower than 960 are also dropped.
        /// </summary>
        void GetSupportedResolutions()
        {
            m_resolutionList.Clear();
            m_resolutionList.Add(m_minimumResolution);
            int targetAspectRatio = (int)((m_minimumResolution.X / m_minimumResolution.Y) * 1000);
            int aspectRatio;
            foreach(Microsoft.Xna.Framework.Graphics.DisplayMode display in m_parentOptionObj.optionsScreen.Game.GraphicsDevice.Adapter.SupportedDisplayModes)
            {
                aspectRatio = (int)(display.AspectRatio * 1000);
                if(aspectRatio == targetAspectRatio)
                {
                    if(display.Width >= m_minimumResolution.X)
                        m_resolutionList.Add(new Vector2(display.Width, display.Height));
                }
            }
            // The same width and height can appear in several modes, and 960x540 may also come
            // from the adapter. Distinct keeps one of each, with the minimum still first.
            m_resolutionList = m_resolutionList.Distinct().ToList();
        }
        public override void OnEnter()
        {
            // In either fullscreen type, editing is refused: all suboptions are deselected and
            // base.OnEnter is skipped.
            if (m_parentOptionObj.optionsScreen.Game.ScreenManager.currentDisplayType == DisplayType.FullscreenBorderless ||
                m_parentOptionObj.optionsScreen.Game.ScreenManager.currentDisplayType == DisplayType.Fullscreen)
            {
                m_parentOptionObj.DeselectAllSuboptions(false);
                return;
            }
            // The current size is exact integer-valued floats, so equality lookup works. A size
            // not in the list, e.g. 1366x768, falls back to index 0.
            m_selectionIndex = m_resolutionList.IndexOf(m_currentGameResolution);
            if (m_selectionIndex < 0)
                m_selectionIndex = 0;
            UpdateSelectionIndex();
            base.OnEnter();
        }
        void UpdateSelectionIndex()
        {
            // Requires m_selectionIndex to be within the list. OnEnter and the wrapping in
            // HandleInput keep it there.
            Vector2 chosenResolution = m_resolutionList[m_selectionIndex];
            m_optionTextObj.Text = BrawlerHelper.BlitSingleFormatHelper(chosenResolution.X, "#")+"x"+BrawlerHelper.BlitSingleFormatHelper(chosenResolution.Y, "#");
        }
        public override void HandleInput(BrawlerMap inputMap)
        {
            // The old index is remembered so the text is rebuilt only when the selection moved.
            int index = m_selectionIndex;
            if (inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
                m_selectionIndex--;
            else if (inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE) || CheckMouseIncrement(inputMap))
                m_selectionIndex++;
            // Wraps at both ends. With 3 entries, left from 0 goes to 2 and right from 2 goes to
            // 0. Mouse increments only move forward.
            if (m_selectionIndex < 0)
                m_selectionIndex = m_resolutionList.Count - 1;
            if (m_selectionIndex > m_resolutionList.Count - 1)
                m_selectionIndex = 0;
            if (index != m_selectionIndex)
            {
                UpdateSelectionIndex();
            }

            base.HandleInput(inputMap);
        }
        public override void OnExit()
        {
            // Resets to the first entry, so the text shows the minimum size until OnDisplay next
            // writes the current back-buffer size.
            m_selectionIndex = 0;
            UpdateSelectionIndex();
            base.OnExit();
        }
        public override void HandleConfirm()
        {
            // Only a changed size is applied. Otherwise the entry just confirms and deselects,
            // with no graphics change or save.
            if (m_currentGameResolution != m_resolutionList[m_selectionIndex])
            {
                GameController game = m_parentOptionObj.optionsScreen.Game;
                m_currentGameResolution = m_resolutionList[m_selectionIndex];
                // The config keeps the chosen size, even when the back buffer below is set to the
                // desktop size instead.
                SaveManager.configFile.screenWidth = (int)m_currentGameResolution.X;
                SaveManager.configFile.screenHeight = (int)m_currentGameResolution.Y;
                // Borderless fullscreen sizes the back buffer to the desktop and moves the window
                // to the top-left corner. Other display types use the chosen size directly.
                if (game.ScreenManager.currentDisplayType == DisplayType.FullscreenBorderless)
                {
                    game.graphics.PreferredBackBufferWidth = (int)m_currentScreenResolution.X;
                    game.graphics.PreferredBackBufferHeight = (int)m_currentScreenResolution.Y;
                    game.ScreenManager.MoveScreenToTopLeftCorner();
                }
                else
                {
                    game.graphics.PreferredBackBufferWidth = (int)m_currentGameResolution.X;
                    game.graphics.PreferredBackBufferHeight = (int)m_currentGameResolution.Y;
                }
                // Applies the new back-buffer size first, then tells the virtual screen that the
                // physical resolution changed.
                game.graphics.ApplyChanges();
                game.ScreenManager.virtualScreen.PhysicalResolutionChanged();
                m_parentOptionObj.DeselectAllSuboptions(false);
                SaveManager.SaveConfig();
                base.HandleConfirm();
                return;
            }
            base.HandleConfirm();
            m_parentOptionObj.DeselectAllSuboptions(false);
        }
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);
        }
        public override void Reset()
        {
        }
    }
    class DisplayModeSuboptionObj : ChoiceSuboptionObj
    {
        int m_selectionIndex;
        /// <summary>
        /// Parallel to m_displayTypes: entry i here is the label for type i there. The loops index
        /// m_displayTypes using this array's length, so both must stay the same length.
        /// </summary>
        string[] m_optionList = new string[]{"LOC_ID_OPTIONS_WINDOW",
                                                   "LOC_ID_OPTIONS_WINDOW_NO_BORDER",
                                                   "LOC_ID_OPTIONS_FULL",
                                                   "LOC_ID_OPTIONS_FULL_NO_BORDER" };
        DisplayType[] m_displayTypes = { DisplayType.Windowed, DisplayType.WindowedBorderless, DisplayType.Fullscreen, DisplayType.FullscreenBorderless };
        public DisplayModeSuboptionObj(OptionsObj parent)
            : base(parent, "LOC_ID_OPTIONS_DISPLAY_MODE")
        {
        }
        public override void Initialize()
        {
            // Starts on the first entry, windowed, until OnDisplay or OnEnter looks up the active
            // type.
            m_selectionIndex = 0;
            UpdateSelectionIndexText();
            base.Initialize();
        }
        public override void OnDisplay()
        {
            // Selects the entry whose type matches the active display type. If none matches, it
            // stays 0.
            m_selectionIndex = 0;
            for (int i = 0; i != m_optionList.Length; i++)
            {
                if (m_displayTypes[i] == m_parentOptionObj.optionsScreen.Game.ScreenManager.currentDisplayType)
                    m_selectionIndex = i;
            }
            UpdateSelectionIndexText();
            base.OnDisplay();
        }
        public override void OnEnter()
        {
            // Same lookup as OnDisplay, so editing starts on the active display type.
            m_selectionIndex = 0;
            for (int i = 0; i != m_optionList.Length; i++)
            {
                if (m_displayTypes[i] == m_parentOptionObj.optionsScreen.Game.ScreenManager.currentDisplayType)
                    m_selectionIndex = i;
            }
            UpdateSelectionIndexText();
            base.OnEnter();
        }
        void UpdateSelectionIndexText()
        {
            // Text comes from the localized string for the selected label ID.
            m_optionTextObj.Text = LocaleBuilder.getString(m_optionList[m_selectionIndex], m_optionTextObj);
        }
        public override void HandleInput(BrawlerMap inputMap)
        {
            int index = m_selectionIndex;
            if (inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
                m_selectionIndex--;
            else if (inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE) || CheckMouseIncrement(inputMap))
                m_selectionIndex++;
            // Wraps across the four entries. Left from windowed goes to borderless fullscreen, and
            // right from the last entry returns to windowed.
            if (m_selectionIndex < 0)
                m_selectionIndex = m_optionList.Length - 1;
            if (m_selectionIndex > m_optionList.Length - 1)
                m_selectionIndex = 0;
            if (index != m_selectionIndex)
            {
                UpdateSelectionIndexText();
            }
            base.HandleInput(inputMap);
        }
        public override void HandleConfirm()
        {
            DisplayType chosenType = m_displayTypes[m_selectionIndex];
            // The chosen display type is applied before the text is refreshed and the suboptions
            // are deselected.
            m_parentOptionObj.optionsScreen.Game.ScreenManager.ChangeResolutionTest(chosenType);
            UpdateSelectionIndexText();
            m_parentOptionObj.DeselectAllSuboptions(false);
            base.HandleConfirm();
            // Stored as the enum's integer value narrowed to a byte, then saved.
            SaveManager.configFile.screenMode = (byte)(int)chosenType;
            SaveManager.SaveConfig();
        }
        public override void Reset()
        {
        }
    }
    class ResumeOptionsObj : OptionsObj
    {
        public ResumeOptionsObj(OptionsScreen parentScreen)
            : base(parentScreen, "LOC_ID_OPTIONS_RESUME")
        {
        }
        public void ChangeTitleText(string locID)
        {
            // Stores the ID and sets the localized title text.
            m_titleLocString = locID;
            m_titleTextObj.Text = LocaleBuilder.getString(locID, m_titleTextObj);
            // Keeps the host-only text 10 px right of the title's bounds on the same line. For
            // example, a title at X 100 with width 200 puts it at X 310.
            m_hostOnlyText.Position = new Vector2(m_titleTextObj.X + m_titleTextObj.Bounds.Width + 10, m_titleTextObj.Y);
        }
        public override void OnEnter()
        {
            // Entering this option closes the options screen, then runs the base entry logic.
            optionsScreen.CloseOptions();
            base.OnEnter();
        }

        public override void HandleInput(BrawlerMap inputMap)
        {
            // Returns without calling the base, so no menu input is handled while this option is
            // entered.
            return;
        }
        public override void Reset()
        {
        }
    }
}
