/*
 * Loads the title-screen spritesheet and one attract video, picked at random, and then plays the
 * video full-screen over black with a blinking start prompt drawn on top. LoadContent is a
 * coroutine that yields between loading steps and builds the video player inside a try block, so a
 * failed load leaves the player null. OnEnter starts playback after a short Tween delay. Update,
 * HandleInput and the video's completion event all go back to the title screen through
 * LeaveAttractMode. LeaveAttractMode schedules that screen load, then disposes and nulls the
 * player, so every later method must check it for null first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;
using JalmeVik;
using Tweener;


namespace Brawler2D
{
    /// <summary>
    /// Shows the 'Attract' mode or Start at Title screen when playing
    /// an attract video.
    /// </summary>
    public class AttractModeScreen : BrawlerScreen
    {
        /// <summary>
        /// Seconds between visibility toggles of the prompt and its two side lines.
        /// </summary>
        const float BLINK_TIMER = 1;

        private SpriteObj m_attractLogo;
        /// <summary>
        /// Null when construction failed or after LeaveAttractMode disposed it.
        /// </summary>
        private VideoPlayer m_videoPlayer;

        private BrawlerTextObj m_pressStartText;

        private SpriteObj m_leftLine;
        private SpriteObj m_rightLine;

        /// <summary>
        /// Seconds left until the next toggle; set to BLINK_TIMER in OnEnter and after each toggle.
        /// </summary>
        private float m_blinkCounter;

        public AttractModeScreen(GameController game)
            : base(game)
        {
            m_screenType = ScreenType.AttractMode;
        }

        public override System.Collections.Generic.IEnumerable<object> LoadContent()
        {
            // Yields once per spritesheet loading step so the caller can spread loading over
            // several frames.
            foreach (var load in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "Art//Misc//TitleScreenSpritesheet"))
            {
                yield return null;
            }

            m_videoPlayer = null;
            Game.ScreenManager.AddLoadedSpritesheetPath("Art//Misc//TitleScreenSpritesheet");

            // If construction throws, m_videoPlayer stays null, and PlayRandomVideo later sends
            // the game straight to the title screen.
            try
            {
                if (GlobalEV.USE_DIRECTSHOW_VIDEO == true)
                {
                    // The DirectShow path opens a .wmv file under the content root, while the XNA
                    // path loads through the disposable content manager with no extension; both
                    // append a random number to the file name.
                    m_videoPlayer = new DSVideoPlayer(Game.Content.RootDirectory + "\\Video\\attract_video_0" + cs.Blit.RNG.get(593).RandomInt(1, 3) + ".wmv", Game.GraphicsDevice);
                }
                else
                {
                    m_videoPlayer = new XNAVideoPlayer("Video//attract_video_0" + cs.Blit.RNG.get(595).RandomInt(1, 3), Game.disposableContent);
                }
                m_videoPlayer.VideoComplete += VideoFinishHandler;
                m_videoPlayer.IsLooped = false;
            }
            catch (Exception)
            {
                Console.WriteLine("Cannot load attract mode video");
            }


            m_attractLogo = new SpriteObj("AttractMode_GameLogo");
            m_attractLogo.forceDraw = true;
            m_attractLogo.Position = new Vector2(150, 80);

            m_pressStartText = new BrawlerTextObj("Banger35");
            m_pressStartText.forceDraw = true;
            m_pressStartText.Text = LocaleBuilder.getString("LOC_ID_TITLESCREEN_START_TO_PLAY", m_pressStartText);
            m_pressStartText.dropShadowOffset = new Vector2(2);
            m_pressStartText.FontSize = 15;
            m_pressStartText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_pressStartText.Position = new Vector2(480, 90);

            m_leftLine = new SpriteObj("AttractMode_LeftLine");
            m_leftLine.forceDraw = true;
            // The side lines are placed 20 px outside the prompt's bounds, so the prompt's text,
            // size and alignment must be set before these lines read AbsBounds.
            m_leftLine.Position = new Vector2(m_pressStartText.AbsBounds.Left - 20, m_pressStartText.Y);

            m_rightLine = new SpriteObj("AttractMode_RightLine");
            m_rightLine.forceDraw = true;
            m_rightLine.Position = new Vector2(m_pressStartText.AbsBounds.Right + 20, m_pressStartText.Y);

            foreach (var load in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void OnEnter()
        {
            if (m_videoPlayer != null)
            {
                m_videoPlayer.CurrentVolume = SaveManager.configFile.sfxVolume;
            }

            m_blinkCounter = BLINK_TIMER;

            // Tween calls the method by its name, so this string must match PlayRandomVideo.
            Tween.RunFunction(0.25f, this, "PlayRandomVideo");
            base.OnEnter();
        }

        public void PlayRandomVideo()
        {
            if (m_videoPlayer != null)
            {
                m_videoPlayer.Play();
            }
            else
            {
                Console.WriteLine("Cannot load attract mode video. Please make sure the correct file is added to the solution explorer.");
                LeaveAttractMode();
            }
        }


        public override void OnExit()
        {
            if (m_videoPlayer != null)
            {
                m_videoPlayer.Stop();
            }
            base.OnExit();
        }

        private void VideoFinishHandler(object sender, EventArgs e)
        {
            LeaveAttractMode();
        }

        private void LeaveAttractMode()
        {
            // The title screen loads 0.1 s later, but the player is disposed and nulled at once,
            // so Update from then on takes its null branch.
            Tween.RunFunction(0.1f, Game.ScreenManager, "LoadScreen", ScreenType.Title, "", 0);

            if (m_videoPlayer != null)
            {
                m_videoPlayer.Dispose();
            }
            m_videoPlayer = null;
        }

        public override void HandleInput()
        {
            int joystickId = Game.UpdateGlobalInputState();
            // Maps the id to a controller index: 1 gives PlayerIndex.One, 4 gives Four, and values
            // below 1 or above 4 are clamped to One or Four.
            PlayerIndex controllerId = (PlayerIndex)MathHelper.Clamp(joystickId - 1, 0, 3);

            if (m_videoPlayer != null)
            {
                if (Game.QueuedOnlineRequest() || Game.InputManager.AnyButtonJustPressed(controllerId) || Game.InputManager.AnyKeyJustPressed() || Game.InputManager.MouseLeftJustPressed())
                {
                    // Input during the 0.25 s before playback starts is ignored unless an online
                    // request is queued.
                    if (Game.QueuedOnlineRequest() || m_videoPlayer.CurrentState == VideoState.Playing)
                    {
                        LeaveAttractMode();
                    }
                }
            }

            base.HandleInput();
        }

        public override void Update(float elapsedSeconds)
        {
            if (m_videoPlayer != null)
            {
                if (m_videoPlayer.CurrentState == VideoState.Playing)
                {
                    // Losing window focus while the video plays ends attract mode.
                    if (Game.IsActive)
                    {
                        m_videoPlayer.Update();

                        // With 1/60 s frames, the counter falls from 1 to 0 after about 60 frames,
                        // so the prompt switches on or off about once a second.
                        m_blinkCounter -= elapsedSeconds;
                        if (m_blinkCounter <= 0)
                        {
                            m_blinkCounter = BLINK_TIMER;

                            m_pressStartText.Visible = !m_pressStartText.Visible;
                            m_leftLine.Visible = !m_leftLine.Visible;
                            m_rightLine.Visible = !m_rightLine.Visible;
                        }
                    }
                    else
                    {
                        LeaveAttractMode();
                    }
                }
            }
            else
            {
                LeaveAttractMode();
            }

            base.Update(elapsedSeconds);
        }

        public override void Draw(float elapsedSeconds)
        {
            base.Draw(elapsedSeconds);

            // The black fill covers the screen, and it is all that shows when the video is stopped
            // or the game is inactive.
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);
            Rectangle rectBG = new Rectangle(0, 0, GlobalEV.ScreenWidth, GlobalEV.ScreenHeight);
            Camera.Draw(GameController.GenericTexture, rectBG, Color.Black);
            if (m_videoPlayer != null && m_videoPlayer.CurrentState != VideoState.Stopped)
            {
                if (Game.IsActive == true)
                {
                    Texture2D videoTexture = m_videoPlayer.OutputFrame;
                    Viewport v = Game.GraphicsDevice.Viewport;
                    Rectangle rectVideoTexture = new Rectangle(0, 0, GlobalEV.ScreenWidth, GlobalEV.ScreenHeight);
                    // The frame is stretched to the full screen size, whatever the video's own
                    // dimensions.
                    Camera.Draw(videoTexture, rectVideoTexture, Color.White);
                    // The batch restarts with LinearClamp so the overlays are filtered linearly
                    // while the video uses point sampling; the End after the if closes whichever
                    // batch is open.
                    Camera.End();

                    Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
                    m_attractLogo.Draw(Camera, elapsedSeconds);
                    m_pressStartText.Draw(Camera, elapsedSeconds);
                    m_leftLine.Draw(Camera, elapsedSeconds);
                    m_rightLine.Draw(Camera, elapsedSeconds);
                }
            }
            Camera.End();
        }

        public override void Dispose()
        {
            // The guard makes a repeated Dispose do nothing; the overlay objects are disposed
            // without null checks, so LoadContent must have run.
            if (!IsDisposed)
            {
                if (m_videoPlayer != null)
                {
                    m_videoPlayer.Dispose();
                }
                m_videoPlayer = null;

                m_attractLogo.Dispose();
                m_attractLogo = null;

                m_pressStartText.Dispose();
                m_pressStartText = null;

                m_leftLine.Dispose();
                m_leftLine = null;

                m_rightLine.Dispose();
                m_rightLine = null;

                base.Dispose();
            }
        }
    }
}
