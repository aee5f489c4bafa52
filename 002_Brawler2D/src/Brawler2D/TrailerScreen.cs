/*
 * Plays a trailer video full-screen, then hands control to the title screen. LoadContent builds a
 * DirectShow-backed or XNA-backed player depending on a global flag and subscribes to its
 * completion event. OnEnter sets the volume and schedules playback a quarter second later.
 * Completion, a skip input or a missing player all go through LeaveTrailerScreen, which schedules
 * the title load and disposes the player; after that, every method sees the null player and does
 * nothing with it. Draw paints a black 960x540 backdrop and overlays the current frame while the
 * video is not stopped.
 */
using System;
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using Tweener.Ease;
using Microsoft.Xna.Framework.Graphics;
using Tweener;

namespace Brawler2D
{
    public class TrailerScreen : BrawlerScreen
    {
        private VideoPlayer m_videoPlayer = null;

        public TrailerScreen(GameController game)
            : base(game)
        {
            m_screenType = ScreenType.Trailer;
        }

        public override IEnumerable<object> LoadContent()
        {
            // Any failure while building the player is swallowed and leaves m_videoPlayer null, so
            // PlayTrailer later sends the screen straight to the title.
            try
            {
                if (GlobalEV.USE_DIRECTSHOW_VIDEO)
                {
                    string trailerFile = this.Game.Content.RootDirectory + "\\Video\\" + "FMF_Trailer0215_Steam_no_ESRB.wmv";
                    m_videoPlayer = new DSVideoPlayer(trailerFile, this.Game.GraphicsDevice);
                }
                else
                    m_videoPlayer = new XNAVideoPlayer("Video//FMF_Trailer0215_MS_no_ESRB", this.Game.disposableContent);



                m_videoPlayer.VideoComplete += new EventHandler(LeaveTrailerScreen);
            }
            catch (Exception)
            {
                System.Console.WriteLine("Cannot load trailer");
            }

            // Yields once after creating the player, then once per step of the base loader; each
            // yield hands control back to whatever enumerates this method.
            yield return null;

            foreach (object obj in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void OnEnter()
        {
            if (m_videoPlayer != null)
            {
                // The DirectShow player gets double the configured sfx volume and the XNA player
                // gets it unchanged, so an sfxVolume of 0.4 gives 0.8 versus 0.4.
                if (GlobalEV.USE_DIRECTSHOW_VIDEO)
                    m_videoPlayer.CurrentVolume = SaveManager.configFile.sfxVolume * 2;
                else
                    m_videoPlayer.CurrentVolume = SaveManager.configFile.sfxVolume;
            }

            // Playback is started by method name through Tween after 0.25 seconds rather than
            // called directly.
            Tween.RunFunction(0.25f, this, "PlayTrailer");

            base.OnEnter();
        }

        public override void OnExit()
        {
            if (m_videoPlayer != null)
                m_videoPlayer.Stop();


            base.OnExit();
        }

        public void PlayTrailer()
        {
            if (m_videoPlayer != null)
                m_videoPlayer.Play();
            else
            {
                System.Console.WriteLine("Cannot load trailer video. Please make sure the correct file is added to the solution explorer.");
                LeaveTrailerScreen();
            }
        }

        private void LeaveTrailerScreen()
        {
            LeaveTrailerScreen(null, null);
        }

        private void LeaveTrailerScreen(object sender, EventArgs e)
        {
            // The title load is scheduled 0.1 seconds out, but the player is disposed and nulled
            // right away, so later Update, Draw and HandleInput calls skip it.
            Tween.RunFunction(0.1f, Game.ScreenManager, "LoadScreen", ScreenType.Title, "", 0);

            if (m_videoPlayer != null)
                m_videoPlayer.Dispose();
            m_videoPlayer = null;
        }

        public override void HandleInput()
        {
            int controllingPlayer = Game.UpdateGlobalInputState() - 1;
            // The result of UpdateGlobalInputState minus one is clamped to 0..3 to give a valid
            // PlayerIndex; a return of 0 gives -1, which clamps to index 0.
            PlayerIndex playerIndex = (PlayerIndex)MathHelper.Clamp(controllingPlayer, 0, 3);

            if (m_videoPlayer != null)
            {
                if (Game.QueuedOnlineRequest() == true || Game.InputManager.AnyButtonJustPressed(playerIndex) || Game.InputManager.AnyKeyJustPressed() || Game.InputManager.MouseLeftJustPressed())
                {
                    // A button, key or click only skips once the video is actually playing, so
                    // presses during the start delay are ignored; a queued online request skips in
                    // any state.
                    if (Game.QueuedOnlineRequest() == true || m_videoPlayer.CurrentState == VideoState.Playing)
                    {
                        LeaveTrailerScreen();
                    }
                }
            }

            base.HandleInput();
        }

        public override void Update(float elapsedSeconds)
        {
            if (m_videoPlayer != null)
                m_videoPlayer.Update();

            base.Update(elapsedSeconds);
        }

        public override void Draw(float elapsedSeconds)
        {
            base.Draw(elapsedSeconds);

            this.Camera.Begin(SpriteSortMode.Deferred, BlendState.Opaque, SamplerState.LinearClamp, null, null);

            this.Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black);

            // When the game window is inactive no frame is drawn, leaving only the black
            // rectangle.
            if (m_videoPlayer != null && m_videoPlayer.CurrentState != VideoState.Stopped && Game.IsActive)
            {
                Texture2D texture = m_videoPlayer.OutputFrame;
                Rectangle screenRect = new Rectangle(0, 0, 960, 540);
                this.Camera.Draw(texture, screenRect, Color.White);
            }

            this.Camera.End();
        }

        public override void Dispose()
        {
            // The IsDisposed check stops a second Dispose from disposing the base twice; the
            // player may already be null if LeaveTrailerScreen ran.
            if (IsDisposed == false)
            {
                if (m_videoPlayer != null)
                    m_videoPlayer.Dispose();
                m_videoPlayer = null;

                base.Dispose();
            }
        }
    }
}
