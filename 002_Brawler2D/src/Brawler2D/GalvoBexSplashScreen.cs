/*
 * Opening splash screen that loads two logo textures and the audio banks, plays a timed logo
 * animation with a sound cue, then moves on to the WarningSplash screen. OnEnter resets its state
 * and schedules everything through the tweener: the sound right away, the logo fade-in, the symbol
 * fading out as it grows, and AnimationComplete after two seconds. Update moves on once that flag
 * is cleared and two seconds have passed. Unless all data is preloaded, it also waits for
 * Game.gameLoaded. When all data is preloaded, Start or Enter can skip ahead.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JalmeVik;
using static BlitNet;
using InputSystem2;
using Tweener;

namespace Brawler2D
{
    class GalvoBexSplashScreen : BrawlerScreen
    {
        /// <summary>
        /// Counts time from OnEnter and is compared with the two-second threshold in Update.
        /// </summary>
        private float m_totalElapsedTime;
        /// <summary>
        /// Set by LoadNextScreen so Update does not request the next screen again on later frames.
        /// </summary>
        private bool m_loadingNextScreen;
        private bool m_isAnimating;
        private Texture2D m_logoTexture;
        private Texture2D m_logoTexture2;
        private Vector2 m_logoAnchor;
        private Vector2 m_logo2Anchor;

        /// <summary>
        /// These properties are changed by the tweener through their string names, so the names
        /// used in OnEnter must match them.
        /// </summary>
        public float logoOpacity { get; set; }
        public float logo2Opacity { get; set; }
        public float logo2Scale { get; set; }


        public GalvoBexSplashScreen(GameController game)
            : base(game)
        {
            m_screenType = ScreenType.GalvoBexSplash;
            m_displayControllingPlayer = false;
        }

        public override IEnumerable<object> LoadContent()
        {
            m_logoTexture = Game.disposableContent.Load<Texture2D>("Art//Misc//galvobex_logo");
            m_logoTexture2 = Game.disposableContent.Load<Texture2D>("Art//Misc//galvobex_logo_symbol");
            // The anchors are the texture centres, so each logo is drawn centred on its position
            // and grows around its middle.
            m_logoAnchor = new Vector2(m_logoTexture.Width / 2f, m_logoTexture.Height / 2f);
            m_logo2Anchor = new Vector2(m_logoTexture2.Width / 2f, m_logoTexture2.Height / 2f);

            // Yields between bank loads split the loading into steps for whatever drives
            // LoadContent, and the base class's steps run last.
            GameController.soundManager.LoadBank("Content/Audio/SFX/Master Bank", true);
            yield return null;
            GameController.soundManager.LoadBank("Content/Audio/SFX/Master Bank.strings", true);
            yield return null;
            GameController.soundManager.LoadBank("Content/Audio/SFX/splash", true);
            yield return null;
            foreach (var a in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void OnEnter()
        {
            m_isAnimating = true;
            m_loadingNextScreen = false;
            m_totalElapsedTime = 0;

            logoOpacity = 0;
            logo2Opacity = 1f;
            logo2Scale = 1f;

            // The sound plays at time 0. The logo fades from 0 to 1 in 0.25 s, while the symbol
            // fades from 1 to 0 and doubles in scale over 0.5 s. The animating flag is cleared at
            // 2 s.
            Tweener.Tween.RunFunction(0, this, "PlayGalvoBexSplash");
            Tweener.Tween.To(this, 0.25f, Tweener.Tween.EaseNone, "logoOpacity", 1);
            Tweener.Tween.To(this, 0.5f, Tweener.Tween.EaseNone, "logo2Opacity", 0, "logo2Scale", 2);
            Tweener.Tween.RunFunction(2, this, "AnimationComplete");

            base.OnEnter();
        }

        public void AnimationComplete()
        {
            m_isAnimating = false;
        }

        public void PlayGalvoBexSplash()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_galvobex_splash", null, false, false);
        }

        public void LoadNextScreen()
        {
            m_loadingNextScreen = true;
            if (GlobalEV.CREATE_DEMO_VERSION)
            {
                Game.ScreenManager.LoadScreen(ScreenType.WarningSplash, string.Empty, 0);
                return;
            }

            Game.ScreenManager.LoadScreen(ScreenType.WarningSplash, string.Empty, 0);
        }

        public override void HandleInput()
        {
            if (GlobalEV.PRELOAD_ALL_DATA)
            {
                // Skipping is only offered when all data is preloaded; the load is scheduled
                // through the tweener with no delay.
                if (Game.InputManager.ButtonJustPressed(Buttons.Start) > 0 || Game.InputManager.KeyJustPressed(Keys.Enter))
                {
                    Tweener.Tween.RunFunction(0, this, "LoadNextScreen");
                }
            }

            base.HandleInput();
        }

        public override void Update(float elapsedSeconds)
        {
            m_totalElapsedTime += elapsedSeconds;
            //start the timer once all the animations have finished

            if (!m_isAnimating && !m_loadingNextScreen)
            {//make sure we don't hit this branch when we've already started loading another screen.
                // AnimationComplete runs at 2 s, so this threshold is usually already met when the
                // flag clears. Without preloading, the splash stays up until the game reports it
                // has loaded.
                if (m_totalElapsedTime >= 2f)
                {
                    if (GlobalEV.PRELOAD_ALL_DATA)
                    {
                        LoadNextScreen();
                    }
                    else if (!GlobalEV.PRELOAD_ALL_DATA && Game.gameLoaded)
                    {
                        LoadNextScreen();
                    }
                }
            }
            base.Update(elapsedSeconds);
        }

        public override void Draw(float elapsedSeconds)
        {
            Camera.GraphicsDevice.Clear(Microsoft.Xna.Framework.Color.Black);
            Camera.Begin();

            // (480, 270) is the centre of a 960x540 view; the symbol is drawn 40 units higher, and
            // its scale comes from the tween.
            Camera.Draw(m_logoTexture, new Vector2(480, 270), null, Microsoft.Xna.Framework.Color.White * logoOpacity,
                                 0, m_logoAnchor, 1f, SpriteEffects.None, 1f);

            Camera.Draw(m_logoTexture2, new Vector2(480, 230), null, Microsoft.Xna.Framework.Color.White * logo2Opacity,
                                 0, m_logo2Anchor, logo2Scale, SpriteEffects.None, 1f);

            Camera.End();

            base.Draw(elapsedSeconds);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                // The textures are only dereferenced here before the base dispose runs.
                m_logoTexture = null;
                m_logoTexture2 = null;

                base.Dispose();
            }
        }
    }
}
