/*
 * Base screen that adds shared behaviour on top of the engine Screen: screen shake with controller
 * rumble, a full-screen colour fade, background music through one static FMOD event, pause-menu
 * access, a mouse cursor sprite and an optional host-player banner that sweeps in from below.
 * Subclasses set protected flags such as m_displayControllingPlayer and m_defaultSongType in their
 * constructors, because LoadContent reads them to decide what to build and which song bank to
 * record. Update advances the shake timer before the base update and moves the cursor after it.
 * PauseScreen and UnpauseScreen save and restore global state, so they must be called in pairs.
 */
using JalmeVik;
using FMOD.Studio;
using Microsoft.Xna.Framework;
using Steamworks;
using System;
using System.Collections.Generic;
using InputSystem2;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Tweener.Ease;

namespace Brawler2D
{
    public class BrawlerScreen : Screen
    {
        /// <summary>
        /// HandlePauseControls checks this every input frame; the constructor sets it to
        /// CannotPause, so a subclass must choose another value before anyone can open the pause
        /// menu.
        /// </summary>
        public enum PauseType 
        {
            CannotPause, // pause menu cannot open
            Anyone, //anyone can pause
            HostControllerOnly, //only host controller can pause
            HostPlayerOnly, //only host player can pause
        }
        protected ScreenType m_screenType;
        private GameController m_game;
        private int m_hostControllerIndex;
        private bool m_shakeScreen;
        private float m_shakeDurationCounter;
        /// <summary>
        /// Static, so every BrawlerScreen instance shares one music event. Starting music on one
        /// screen stops the event another screen started, and disposing any screen stops and clears
        /// it for all of them.
        /// </summary>
        protected static EventInstance musicEvent;
        protected SongType m_defaultSongType = SongType.None;
        /// <summary>
        /// Set by either PlayMusic overload; the string overload records Custom, because there is
        /// no matching enum value.
        /// </summary>
        private SongType m_currentSongType = SongType.None;

        public bool displayCursor { get; set; }
        public bool disableAutoIntensity { get; set; }
        public PauseType pauseType { get; set; }

        /// <summary>
        /// Sets the background music value defined for this screen.
        /// </summary>
        public void SetDefaultSongType(SongType songType)
        {
            m_defaultSongType = songType;
        }

        /// <summary>
        /// Gets the background music value defined for this screen.
        /// </summary>
        public SongType defaultSongType{get { return m_defaultSongType; }}
        /// <summary>
        /// Gets the currently running song type.
        /// </summary>
        public SongType currentSongType { get { return m_currentSongType; } }

        public bool isInterlude { set; get; }

        private Microsoft.Xna.Framework.Color m_fadeColour = Microsoft.Xna.Framework.Color.Black;
        public Microsoft.Xna.Framework.Color globalFadeColour
        {
            get { return m_fadeColour; }
            set { m_fadeColour = value; }
        }

        /// <summary>
        /// When true, Draw covers the whole 960x540 view with globalFadeColour scaled by
        /// fadeOpacity after the base draw, so 0 shows the screen unchanged and 1 hides it
        /// completely.
        /// </summary>
        public bool hasGlobalFade { get; set; }
        private float m_fadeOpacity;
        public float fadeOpacity
        {
            get { return m_fadeOpacity; }
            set { m_fadeOpacity = value; }
        }

        public bool isScreenShaking
        {
            get
            {
                return m_shakeScreen;
            }
        }

        public ScreenType screenType
        {
            get { return m_screenType; }
        }

        public int hostControllerIndex
        {
            get { return m_hostControllerIndex; }
            set { m_hostControllerIndex = value; }
        }

        public GameController Game
        {
            get { return m_game; }
        }

        /// <summary>
        /// Holds the value PauseScreen replaces with 1; UnpauseScreen writes it back.
        /// </summary>
        private float m_storedTimeScale;

        /// <summary>
        /// Every song bank name this screen registers, with no duplicates, so Dispose unloads each
        /// one once.
        /// </summary>
        private List<string> m_songsLoadedList;

        //bools
        private bool m_storedUpdateIfCoveredFlag;
       
        private BrawlerTextObj m_controllingPlayerName;
        private BrawlerSpriteObj m_controllerIcon;
        /// <summary>
        /// Must be true before LoadContent runs, because the banner objects are only created then.
        /// SetControllingPlayer can clear it later, and the animation and draw helpers check it
        /// before touching those objects.
        /// </summary>
        protected bool m_displayControllingPlayer;
        private PlayerActionTextObj m_continueText;
        protected bool m_useSkipText;
        protected bool m_hideContinueText;

        protected BrawlerSpriteObj m_cursorSprite;

        /// <summary>
        /// Covered screens keep drawing and updating by default; PauseScreen turns UpdateIfCovered
        /// off for as long as the pause lasts.
        /// </summary>
        public BrawlerScreen(GameController game)
        {
            m_game = game;
            ScreenManager = (ScreenManager)Game.ScreenManager;
            DrawIfCovered = true;
            UpdateIfCovered = true;

            m_songsLoadedList = new List<string>();

            pauseType = PauseType.CannotPause;
        }

        public override IEnumerable<object> LoadContent()
        {
            // The bank name returned for the default song is recorded so Dispose unloads it, even
            // when the song is None.
            AddLoadedSong(SongEV.BankLoader(m_defaultSongType, false));

            if (m_displayControllingPlayer)
            {
                m_controllerIcon = new BrawlerSpriteObj("GameController_Icon");
                m_controllerIcon.forceDraw = true;
                m_controllerIcon.Position = new Vector2(40, 521);
                m_controllerIcon.Scale = new Vector2(0.5f);

                m_controllingPlayerName = new BrawlerTextObj("LoveYa15");
                m_controllingPlayerName.forceDraw = true;
                m_controllingPlayerName.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Center);
                // With the icon at (40, 521), the name sits at (70, 520), and the continue text is
                // right-aligned at x 930 on the same row.
                m_controllingPlayerName.Position = new Vector2(m_controllerIcon.X + 30, m_controllerIcon.Y - 1); //bit spacing between icon and name
                m_controllingPlayerName.dropShadowOffset = new Vector2(1f, 2f);
                m_controllingPlayerName.FontSize = 10f;

                m_continueText = new PlayerActionTextObj("LoveYa15");
                m_continueText.FontSize = m_controllingPlayerName.FontSize;
                m_continueText.TextureColor = new Microsoft.Xna.Framework.Color(255, 241, 203);
                m_continueText.forceDraw = true;
                m_continueText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Center);
                m_continueText.Position = new Vector2(930, m_controllingPlayerName.Y);
                m_continueText.dropShadowOffset = new Vector2(1f, 2f);
                m_continueText.FontSize = 10f;

                // All banner parts start invisible; RunControllingPlayerAnimationIn fades them in.
                m_controllingPlayerName.Opacity = 0f;
                m_controllerIcon.Opacity = 0f;
                m_continueText.Opacity = 0f;
            }

            m_cursorSprite = new BrawlerSpriteObj("CursorIcon_Sprite");
            m_cursorSprite.Scale = new Vector2(0.8f);
            m_cursorSprite.forceDraw = true;

            // Forwards each loading step of the base class so the caller can keep stepping through
            // loading one yield at a time.
            foreach (var a in base.LoadContent())
            {
                yield return null;
            }
        }

        public virtual void RefreshTextObjs()
        {
            
        }
        public void SetCurrentMusicParam(string paramName, float value)
        {
            //we don't always have music for a particular screen
            if (musicEvent != null)
            {
                // A screen may have no music playing, so a null event is skipped.
                musicEvent.setParameterValue(paramName, value);
            }
        }

        public void AddLoadedSong(string eventName)
        {
            if (!m_songsLoadedList.Contains(eventName))
            {
                m_songsLoadedList.Add(eventName);
            }
        }
        public void ShakeScreen(float duration, Vector2 amount)
        {
            // Keeps the longer time. For example, with 0.3 s left, a new 0.1 s shake leaves 0.3 s,
            // while a new 0.5 s shake raises it to 0.5 s.
            if (duration > m_shakeDurationCounter)
            {
                m_shakeDurationCounter = duration;
            }
            m_shakeScreen = true;

            // While paused, only the timer and flag change; ResumeScreenShake turns the camera
            // shake on later. An amount of zero keeps the camera's previous shake amount.
            if (!IsPaused)
            {
                m_game.Camera.shakeCamera = true;
                if (amount != Vector2.Zero)
                {
                    m_game.Camera.cameraShakeAmount = amount;
                }
            }
            PlayerManager playerManager = m_game.PlayerManager;
            // Counts down from the last active player to index 0, starting rumble at strength 0.2
            // for the shake duration.
            for( int i = playerManager.activePlayerArray_count; i-- > 0;)
            {
                playerManager.activePlayerArray[i].StartRumble(0.2f, duration);
            }
        }

        /// <summary>
        /// Works the same as ShakeScreen but leaves the controllers alone.
        /// </summary>
        public void ShakeScreenNoRumble(float duration, Vector2 amount)
        {
            if (duration > m_shakeDurationCounter)
            {
                m_shakeDurationCounter = duration;
            }
            m_shakeScreen = true;

            if (!IsPaused)
            {
                m_game.Camera.shakeCamera = true;
                if (amount != Vector2.Zero)
                {
                    m_game.Camera.cameraShakeAmount = amount;
                }
            }
        }

        /// <summary>
        /// Leaves m_shakeScreen and the remaining time untouched, so ResumeScreenShake can restart
        /// both the camera and the rumble.
        /// </summary>
        public void PauseScreenShake()
        {
            if (m_shakeScreen)
            {
                m_game.Camera.shakeCamera = false;
                PlayerManager playerManager = m_game.PlayerManager;
                for( int i = playerManager.activePlayerArray_count; i-- > 0;)
                {
                    playerManager.activePlayerArray[i].StopRumble();
                }
            }
        }

        public void ResumeScreenShake()
        {
            if (m_shakeScreen)
            {
                m_game.Camera.shakeCamera = true;
                PlayerManager playerManager = m_game.PlayerManager;
                for( int i = playerManager.activePlayerArray_count; i-- > 0;)
                {
                    // Rumble restarts only for the time still left on the shake, not the duration
                    // originally requested.
                    playerManager.activePlayerArray[i].StartRumble(0.2f, m_shakeDurationCounter);
                }
            }
        }

        /// <summary>
        /// Called by UpdateScreenShake when the timer runs out, and also usable on its own to end a
        /// shake at once.
        /// </summary>
        public void ForceStopScreenShake()
        {
            m_shakeDurationCounter = 0;
            m_shakeScreen = false;
            m_game.Camera.shakeCamera = false;
            PlayerManager playerManager = m_game.PlayerManager;
            for( int i = playerManager.activePlayerArray_count; i-- > 0;)
            {
                playerManager.activePlayerArray[i].StopRumble();
            }
        }

        public void FadeScreen(float duration, float startingOpacity, float fadeToOpacity)
        {
            // The starting value is set first, and the tween then moves the property named by the
            // string to the target value. That string must match the fadeOpacity property.
            fadeOpacity = startingOpacity;
            Tweener.Tween.To(this, duration, Tweener.Tween.EaseNone, 
                                "fadeOpacity", fadeToOpacity);
        }

        public override void OnEnter()
        {
            if (m_displayControllingPlayer)
            {
                // Looks up the player on the host controller each time the screen is entered, so
                // the banner shows whoever is host at that moment.
                PlayerObj playerObj = Game.PlayerManager.GetPlayerAtControllerIndex(hostControllerIndex);
                SetControllingPlayer(playerObj);
            }

            base.OnEnter();
        }

        protected void SetControllingPlayer(PlayerObj player)
        {
            // A missing player, or one with no name, turns the banner off for this screen.
            if (player != null && player.playerName != null && player.playerName != string.Empty)
            {
                m_controllingPlayerName.Text = player.playerName;
                m_controllingPlayerName.TextureColor = PlayerEV.GetColour(player.currentClassType);

                m_continueText.player = player;
                if (!m_hideContinueText)
                {
                    m_continueText.Visible = true;

                    // The bracketed tokens are kept in front of the localised text; the text
                    // object is passed to the localisation call along with the string ID.
                    if (m_useSkipText)
                    {
                        m_continueText.Text = "[Pause]  " + LocaleBuilder.getString("LOC_ID_OPTIONS_SKIP_GENERAL", m_continueText);
                    }

                    else
                    {
                        m_continueText.Text = "[Menu_Confirm]  " + LocaleBuilder.getString("LOC_ID_WRAPUP_CONTINUE", m_continueText);
                    }
                }

                else
                {
                    m_continueText.Visible = false;
                }
            }

            else
            {
                m_displayControllingPlayer = false;
            }
        }

        protected void RunControllingPlayerAnimationIn()
        {
            if (!m_displayControllingPlayer)
            {
                return;
            }

            // Moves the parts 700 below their resting spots, then they fade in over 0.2 s while
            // rising 700 over 0.5 s with a quartic ease-out. For example, the icon goes from Y
            // 1221 back to 521.
            ResetControllingPlayerAnimPositions();
            m_controllingPlayerName.Opacity = 0f;
            m_controllerIcon.Opacity = 0f;
            m_continueText.Opacity = 0f;
            Tweener.Easing sweepIn = new Tweener.Easing(Tweener.Ease.Quart.EaseOut);
            Tweener.Tween.To(m_controllingPlayerName, 0.2f, Tweener.Tween.EaseNone, "Opacity", 1);
            Tweener.Tween.To(m_controllerIcon, 0.2f, Tweener.Tween.EaseNone, "Opacity", 1);
            Tweener.Tween.To(m_continueText, 0.2f, Tweener.Tween.EaseNone, "Opacity", 1);

            Tweener.Tween.By(m_controllerIcon, 0.5f, sweepIn, "Y", -700);
            Tweener.Tween.By(m_controllingPlayerName, 0.5f, sweepIn, "Y", -700);
            Tweener.Tween.By(m_continueText, 0.5f, sweepIn, "Y", -700);
        }

        protected void RunControllingPlayerAnimationOut()
        {
            if (!m_displayControllingPlayer)
            {
                return;
            }

            // Opacity stays at 1 while the parts drop 700 with a quartic ease-in, so they slide
            // off the bottom of the 540-high view instead of fading out.
            m_controllingPlayerName.Opacity = 1f;
            m_controllerIcon.Opacity = 1f;
            m_continueText.Opacity = 1f;
            Tweener.Easing sweepOut = new Tweener.Easing(Tweener.Ease.Quart.EaseIn);

            Tweener.Tween.By(m_controllerIcon, 0.5f, sweepOut, "Y", 700);
            Tweener.Tween.By(m_controllingPlayerName, 0.5f, sweepOut, "Y", 700);
            Tweener.Tween.By(m_continueText, 0.5f, sweepOut, "Y", 700);
        }

        protected void ResetControllingPlayerAnimPositions()
        {
            if (!m_displayControllingPlayer)
            {
                return;
            }

            m_controllingPlayerName.Opacity = 0f;
            m_controllerIcon.Opacity = 0f;
            m_continueText.Opacity = 0f;
            // Rebuilds the same layout LoadContent uses, then moves every part down 700 so the
            // animation in can tween back to it.
            m_controllerIcon.Position = new Vector2(40, 521);
            m_controllingPlayerName.Position = new Vector2(m_controllerIcon.X + 30, m_controllerIcon.Y - 1);
            m_continueText.Position = new Vector2(930, m_controllingPlayerName.Y);
            m_controllerIcon.Y += 700;
            m_controllingPlayerName.Y += 700;
            m_continueText.Y += 700;
        }
        
        protected void DrawControllingPlayerAnimation(float elapsedSeconds)
        {
            if (m_displayControllingPlayer)
            {
                m_controllingPlayerName.Draw(Camera, elapsedSeconds);
                m_controllerIcon.Draw(Camera, elapsedSeconds);
                m_continueText.Draw(Camera, elapsedSeconds);
            }
        }
        public override void HandleInput()
        {
            HandlePauseControls();
            base.HandleInput();
        }

        /// <summary>
        /// The first active player in array order who passes the filter and just pressed Pause
        /// opens the Options screen with their controller index. The return stops a second player
        /// from opening it in the same frame.
        /// </summary>
        protected void HandlePauseControls()
        {
            if ( pauseType != PauseType.CannotPause )
            {
                PlayerManager playerManager = m_game.PlayerManager;
                for( int i = 0; i < playerManager.activePlayerArray_count; i++)
                {
                    PlayerObj playerObj = playerManager.activePlayerArray[i];
                    // HostControllerOnly accepts only the controller at hostControllerIndex, and
                    // HostPlayerOnly accepts only a player marked as host. Anyone accepts every
                    // active player.
                    if ( pauseType != PauseType.HostControllerOnly || playerObj.controllerIndex == this.hostControllerIndex )
                    {
                        if ( pauseType != PauseType.HostPlayerOnly || playerObj.isHost )
                        {
                            // LOCK_IGNORE is passed so the press is read even if input locking is
                            // in effect.
                            if ( playerObj.inputMap.JustPressed(PlayerAction.Pause, BrawlerMap.Locking.LOCK_IGNORE) )
                            {
                                Game.ScreenManager.DisplayScreen(ScreenType.Options, (int)playerObj.controllerIndex);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The timer only counts down while the screen is not paused. When it reaches zero or less
        /// it stops everything through ForceStopScreenShake, and the camera's own shake still
        /// advances every unpaused frame.
        /// </summary>
        protected void UpdateScreenShake(float elapsedSeconds)
        {
            if (!IsPaused)
            {
                if (m_shakeDurationCounter > 0)
                {
                    m_shakeDurationCounter -= elapsedSeconds;
                    if (m_shakeDurationCounter <= 0)
                    {
                        ForceStopScreenShake();
                    }
                }

                Game.Camera.UpdateShake(elapsedSeconds);
            }
        }

        public void UpdateMouseBasePosition()
        {
            if ( displayCursor )
            {
                float scaleX = m_game.ScreenManager.virtualScreen.physicalScaleX;
                float scaleY = m_game.ScreenManager.virtualScreen.physicalScaleY;
                // Divides physical mouse coordinates by the physical scale to get virtual-screen
                // coordinates. For example, mouse x 1920 at a scale of 2 puts the cursor at x 960.
                m_cursorSprite.X = Game.InputManager.mouseX * 1.0f / scaleX;
                m_cursorSprite.Y = Game.InputManager.mouseY * 1.0f / scaleY;
            }
        }

        public override void Update(float elapsedSeconds)
        {
            UpdateScreenShake(elapsedSeconds);

            base.Update(elapsedSeconds);

            UpdateMouseBasePosition();
        }

        public override void Draw(float elapsedSeconds)
        {
            // When the display_prints CVar is on, this prints the screen's type name on every
            // frame it draws.
            if (CDGCore.CVarSystem.GetCVarBool("display_prints"))
            {
                Console.WriteLine("Screen: " + GetType().Name);
            }

            base.Draw(elapsedSeconds);

            if (hasGlobalFade)
            {
                Camera.Begin();
                // The overlay is drawn in its own Begin/End pass after the base draw, so it sits
                // over everything the screen drew.
                Camera.Draw(GameController.GenericTexture, new Microsoft.Xna.Framework.Rectangle(0, 0, 960, 540), globalFadeColour * fadeOpacity);
                Camera.End();
            }
        }
        
        public void DrawCursor(float elapsedSeconds)
        {
            // Only the current screen draws the cursor, so screens drawn underneath it do not add
            // a second cursor.
            if ( displayCursor && Game.ScreenManager.CurrentScreen == this )
                m_cursorSprite.Draw(Camera, elapsedSeconds);
        }

        public static void PlaySecretStinger()
        {
            GameController.soundManager.PlayEvent("event:/Music/sting_foundsecret", null, false, false);
        }

        public virtual void PlayMusic(SongType songType)
        {
            m_currentSongType = songType;

            // Stops the shared event with a fade-out before starting the new one; passing
            // SongType.None only stops the music.
            GameController.soundManager.StopEvent(musicEvent, STOP_MODE.ALLOWFADEOUT);
            if (songType != SongType.None)
            {
                musicEvent = GameController.soundManager.PlayEvent(SongEV.SongDict[songType], null, false, true);
            }                
        }

        public virtual void PlayMusic(string songName)
        {
            m_currentSongType = SongType.Custom;

            GameController.soundManager.StopEvent(musicEvent, STOP_MODE.ALLOWFADEOUT);
            if (songName != null && songName != string.Empty)
            {
                musicEvent = GameController.soundManager.PlayEvent(songName, null, false, true);
            }
        }

        public void SetMusicIntensity(float intensity)
        {
            if (musicEvent != null)
            {
                // Maps intensity onto the bosshealth parameter the other way round: intensity 1
                // gives 0, 0 gives 100, and 0.25 gives 75.
                musicEvent.setParameterValue("bosshealth", 100 * ((1) - intensity));
            }
        }

        public virtual void StopMusic(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(musicEvent, stopMode);
        }

        //Store the time scale and covered-update flag, and pause the screen shake.
        public override void PauseScreen()
        {
            // Sets the global time scale to 1 while paused and keeps the old value for
            // UnpauseScreen. Calling this twice without an unpause in between would store 1 and
            // lose the original value.
            m_storedTimeScale = GameController.timeScaleMod;
            GameController.timeScaleMod = 1;
            m_storedUpdateIfCoveredFlag = UpdateIfCovered;
            UpdateIfCovered = false;
            
            PauseScreenShake();
            
            base.PauseScreen();
        }

        //Resume anything that we've paused.
        public override void UnpauseScreen()
        {
            GameController.timeScaleMod = m_storedTimeScale;
            // Puts back the covered-update flag saved at pause and restarts any shake that was
            // still running.
            UpdateIfCovered = m_storedUpdateIfCoveredFlag;
            ResumeScreenShake();

            base.UnpauseScreen();
        }

        public override void Dispose()
        {
            // The IsDisposed guard makes repeat calls do nothing. The shared music is stopped at
            // once, not faded, and each recorded bank is unloaded.
            if (!IsDisposed)
            {
                GameController.soundManager.StopEvent(musicEvent, STOP_MODE.IMMEDIATE);
                musicEvent = null;
                foreach (string song in m_songsLoadedList)
                {
                    GameController.soundManager.UnloadBank(song);
                }
                m_songsLoadedList.Clear();
                m_songsLoadedList = null;

                DisposeHelper(m_controllerIcon);
                m_controllerIcon = null;

                DisposeHelper(m_controllingPlayerName);
                m_controllingPlayerName = null;

                DisposeHelper(m_continueText);
                m_continueText = null;

                if (m_cursorSprite != null)
                {
                    m_cursorSprite.Dispose();
                }
                m_cursorSprite = null;
                m_game = null;

                base.Dispose();
            }
        }

        /// <summary>
        /// These hooks do nothing here; subclasses can override them.
        /// </summary>
        public virtual void OnExitOnline() { }
        public virtual void OnEnterOnline() { }

        protected void DisposeHelper(IDisposableObj disposableObj)
        {
            if( disposableObj != null )
            {
                disposableObj.Dispose();
            }
        }
    }
}
