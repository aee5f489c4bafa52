/*
 * A title attract screen that stays up until the player presses gamepad A or Enter, which loads
 * the Title screen. LoadContent builds the prompt text, background, logo and two randomised layers
 * of ember sprites, so it must finish before OnEnter, Update or Draw touch those fields. Each
 * Update drifts every ember rightwards, wraps it back to the left edge with fresh random height
 * and speed once it leaves the frame, and toggles the prompt's visibility on a timer. Draw paints
 * everything back to front inside one Camera Begin/End pair.
 */
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using InputSystem2;
using SpriteSystem2;
using cs.Blit;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    class EngagementScreen : BrawlerScreen
    {
        private BrawlerTextObj m_engagementText;
        private BrawlerSpriteObj m_engagementBG;
        private BrawlerSpriteObj m_logo;
        private List<BrawlerSpriteObj> m_bgEmbersList;
        private List<BrawlerSpriteObj> m_fgEmbersList;

        /// <summary>
        /// Seconds left until the prompt next toggles visibility; reset in OnEnter and reloaded in
        /// Update.
        /// </summary>
        private float m_blinkCounter;
        protected bool saveInitializing = false;
        protected bool saveInitialized = false;

        public float trailerFadeOpacity { get; set; }

        public EngagementScreen(GameController game)
            : base(game)
        {
            this.m_screenType = ScreenType.Engagement;
            this.hasGlobalFade = true;
            m_defaultSongType = SongType.Title;
            UpdateIfCovered = false;
        }

        public override IEnumerable<object> LoadContent()
        {
            // Yields once per step of the spritesheet load so the caller can spread the work
            // across frames; the path is then registered with the screen manager.
            foreach (object o in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "Art//Misc//EngagementScreenSpritesheet"))
                yield return null;
            Game.ScreenManager.AddLoadedSpritesheetPath("Art//Misc//EngagementScreenSpritesheet");

            this.m_engagementText = new BrawlerTextObj("LoveYa35");
            this.m_engagementText.forceDraw = true;
            this.m_engagementText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            this.m_engagementText.FontSize = 22;
            this.m_engagementText.Text = LocaleBuilder.getString("LOC_ID_MENU_START_GAME_XBOX", this.m_engagementText);
            // 960 / 2 = 480 is the horizontal centre of the 960x540 frame that Draw clears.
            this.m_engagementText.Position = new Vector2(960 / 2, 138);
            m_engagementText.TextureColor = new Color(248, 233, 216);
            m_engagementText.dropShadowOffset = new Vector2(1, 2);

            this.m_engagementBG = new BrawlerSpriteObj("EngagementBG_Sprite");
            this.m_engagementBG.forceDraw = true;
            this.m_engagementBG.Scale = new Vector2(2);
            this.m_engagementBG.Position = new Vector2(960 / 2, 270);

            this.m_logo = new BrawlerSpriteObj("EngagementLogo_Sprite");
            this.m_logo.forceDraw = true;
            this.m_logo.Position = new Vector2(960 / 2, 290);
            this.m_logo.forceWholeMovements = true;

            //Add embers to all over the screen
            m_fgEmbersList = new List<BrawlerSpriteObj>();
            m_bgEmbersList = new List<BrawlerSpriteObj>();

            // 15 background embers start anywhere from 100 px left of the frame to 100 px right of
            // it, at half opacity and slower than the foreground ones.
            for (int i = 0; i < 15; i++)
            {
                  BrawlerSpriteObj ember = new BrawlerSpriteObj("BlurEmber_0" + RNG.get(1000).RandomInt(1, 7));
                  ember.forceDraw = true;
                  ember.Position = new Vector2(RNG.get(1001).RandomFloat(-100, 960 + 100), RNG.get(1002).RandomFloat(200, 440));
                  // AccelerationX is used as a constant horizontal speed in pixels per second;
                  // Update adds it scaled by elapsed time and never changes it except on wrap.
                  ember.AccelerationX = RNG.get(1003).RandomFloat(10, 20);
                  ember.Rotation = RNG.get(1004).RandomFloat(0, 340);
                  ember.rotationSpeed = RNG.get(1005).RandomFloat(0, 20);
                  ember.Opacity = 0.5f;

                  m_bgEmbersList.Add(ember);
            }

            // 30 foreground embers use a lower band (250 to 500) and roughly triple the speed
            // range of the background ones.
            for (int i = 0; i < 30; i++)
            {
                BrawlerSpriteObj ember = new BrawlerSpriteObj("Ember_0" + RNG.get(1006).RandomInt(1, 7));
                ember.forceDraw = true;
                ember.Position = new Vector2(RNG.get(1007).RandomFloat(-100, 960 + 100), RNG.get(1008).RandomFloat(250, 500));
                ember.AccelerationX = RNG.get(1009).RandomFloat(30, 60);
                ember.Rotation = RNG.get(1010).RandomFloat(0, 340);
                ember.rotationSpeed = RNG.get(1011).RandomFloat(0, 40);

                m_fgEmbersList.Add(ember);
            }

            // The base content is loaded last, after this screen's own objects exist.
            foreach (object o in base.LoadContent())
                yield return null;
        }

        public override void OnEnter()
        {
            BlitNet.enabled = false;
            this.m_blinkCounter = 1f;
            this.Camera.Zoom = 1f;
            this.Camera.Position = Vector2.Zero;
            // Starts the screen's fade as soon as it is entered.
            this.FadeScreen(0.5f, 1f, 0f);

            saveInitializing = false;
            saveInitialized = false;

            base.OnEnter();
        }

        public override void Update(float elapsedSeconds)
        {
            GamePadState currState = GamePad.GetState(PlayerIndex.One);

            // Either input loads the Title screen immediately.
            if (currState.Buttons.A == ButtonState.Pressed || Game.InputManager.KeyJustPressed(Keys.Enter))
            {
                this.Game.ScreenManager.LoadScreen(ScreenType.Title, "", 0);
            }

            //Update the embers
            for (int i = 0; i < m_bgEmbersList.Count; i++)
            {
                BrawlerSpriteObj ember = m_bgEmbersList[i];
                ember.X += ember.AccelerationX * elapsedSeconds;
                ember.Rotation += ember.rotationSpeed * elapsedSeconds;

                // Wrap once past 100 px beyond the right edge, e.g. X 1055 at speed 15 with 0.5 s
                // elapsed becomes 1062.5 > 1060, so it jumps to -100 with a new random Y, speed
                // and rotation.
                if (ember.X > 960 + 100)
                {
                    ember.X = -100;
                    ember.Y = RNG.get(1012).RandomFloat(200, 440);
                    ember.AccelerationX = RNG.get(1013).RandomFloat(10, 20);
                    ember.Rotation = RNG.get(1014).RandomFloat(0, 360);
                }
            }

            for (int i = 0; i < m_fgEmbersList.Count; i++)
            {
                BrawlerSpriteObj ember = m_fgEmbersList[i];
                ember.X += ember.AccelerationX * elapsedSeconds;
                ember.Rotation += ember.rotationSpeed * elapsedSeconds;

                if (ember.X > 960 + 100)
                {
                    ember.X = -100;
                    ember.Y = RNG.get(1015).RandomFloat(250, 500);
                    ember.AccelerationX = RNG.get(1016).RandomFloat(30, 60);
                    ember.Rotation = RNG.get(1017).RandomFloat(0, 360);
                }
            }

            m_blinkCounter -= elapsedSeconds;

            // Visible phases last 1 s and hidden phases 0.5 s: the counter is reloaded with 1,
            // then cut to 0.5 only when the toggle has just hidden the text.
            if (m_blinkCounter <= 0)
            {
                m_engagementText.Visible = !m_engagementText.Visible;

                m_blinkCounter = 1f;

                if (!m_engagementText.Visible)
                {
                    m_blinkCounter = 0.5f;
                }
            }

            base.Update(elapsedSeconds);
        }

        public override void Draw(float elapsedSeconds)
        {
            RenderTarget2D mainScreen = this.Camera.GraphicsDevice.GetRenderTargets()[0].RenderTarget as RenderTarget2D;
            // Deferred sorting draws in call order, so the order of the calls below is the
            // layering: black fill, background, back embers, front embers, logo, dark band, text.
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);

            // Clears the whole 960x540 frame to black before anything else is drawn.
            this.Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black);

            this.m_engagementBG.Draw(Camera, elapsedSeconds);

            foreach (BrawlerSpriteObj m_ember in this.m_bgEmbersList)
            {
                m_ember.Draw(Camera, elapsedSeconds);
            }

            foreach (BrawlerSpriteObj m_ember in this.m_fgEmbersList)
            {
                m_ember.Draw(Camera, elapsedSeconds);
            }

            this.m_logo.Draw(Camera, elapsedSeconds);

            // The 75 px band spans y 100 to 175, which covers the prompt text centred at y 138.
            this.Camera.Draw(GameController.GenericTexture, new Rectangle(0,  100, 960, 75), Color.Black * 0.75f); //Just to make the text easier to see

            this.m_engagementText.Draw(Camera, elapsedSeconds);

            Camera.End();
            base.Draw(elapsedSeconds);
        }

        public override void Dispose()
        {
            // The IsDisposed guard makes repeated Dispose calls do nothing.
            if (!IsDisposed)
            {
                this.m_engagementText.Dispose();
                this.m_engagementText = null;
                this.m_logo.Dispose();
                this.m_logo = null;

                // Each ember is disposed and its slot nulled before the list itself is cleared and
                // dropped.
                for (int i = 0; i < this.m_bgEmbersList.Count; i++)
                {
                    this.m_bgEmbersList[i].Dispose();
                    this.m_bgEmbersList[i] = null;
                }
                this.m_bgEmbersList.Clear();
                this.m_bgEmbersList = null;

                for (int i = 0; i < this.m_fgEmbersList.Count; i++)
                {
                    this.m_fgEmbersList[i].Dispose();
                    this.m_fgEmbersList[i] = null;
                }
                this.m_fgEmbersList.Clear();
                this.m_fgEmbersList = null;

                base.Dispose();
            }
        }
    }
}
