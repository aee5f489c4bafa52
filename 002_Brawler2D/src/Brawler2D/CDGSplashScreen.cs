using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Tweener;

namespace Brawler2D
{
    /// <summary>
    /// The first screen of the retail start: the Cellar Door Games logo fades in on black, stays and fades out, then
    /// (once the game has loaded) the GalvoBex splash follows. Unless all data was preloaded, the game loads behind the
    /// logo, a step at a time (LoadingScreen.LoadProgress); with all data preloaded, Start or Enter skips it.
    /// </summary>
    class CDGSplashScreen : BrawlerScreen
    {
        private const float FADE_DURATION = 0.5f;
        private const float DISPLAY_DURATION = 2.5f;

        private float m_totalElapsedTime;
        private bool m_loadingNextScreen;
        private Texture2D m_logoTexture;
        private Vector2 m_logoAnchor;

        public float logoOpacity { get; set; }

        public CDGSplashScreen(GameController game)
            : base(game)
        {
            m_screenType = ScreenType.CDGSplash;
            m_displayControllingPlayer = false;
        }

        public override IEnumerable<object> LoadContent()
        {
            m_logoTexture = Game.disposableContent.Load<Texture2D>("Art//Misc//cdg_logo");
            m_logoAnchor = new Vector2(m_logoTexture.Width / 2f, m_logoTexture.Height / 2f);
            yield return null;
            foreach (var a in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void OnEnter()
        {
            m_loadingNextScreen = false;
            m_totalElapsedTime = 0;
            if (!GlobalEV.PRELOAD_ALL_DATA)
            {
                LoadingScreen.LoadProgress(Game.LoadGame().GetEnumerator());
            }

            logoOpacity = 0;
            Tween.To(this, FADE_DURATION, Tween.EaseNone, "logoOpacity", 1);
            Tween.To(this, FADE_DURATION, Tween.EaseNone, "delay", DISPLAY_DURATION - FADE_DURATION, "logoOpacity", 0);

            base.OnEnter();
        }

        public void LoadNextScreen()
        {
            m_loadingNextScreen = true;
            Tween.StopAllContaining(this, false);
            Game.ScreenManager.LoadScreen(ScreenType.GalvoBexSplash, string.Empty, 0);
        }

        public override void HandleInput()
        {
            if (GlobalEV.PRELOAD_ALL_DATA && !m_loadingNextScreen)
            {
                if (Game.InputManager.ButtonJustPressed(Buttons.Start) > 0 || Game.InputManager.KeyJustPressed(Keys.Enter))
                {
                    LoadNextScreen();
                }
            }

            base.HandleInput();
        }

        public override void Update(float elapsedSeconds)
        {
            m_totalElapsedTime += elapsedSeconds;
            if (!m_loadingNextScreen && m_totalElapsedTime >= DISPLAY_DURATION && (GlobalEV.PRELOAD_ALL_DATA || Game.gameLoaded))
            {
                LoadNextScreen();
            }
            base.Update(elapsedSeconds);
        }

        public override void Draw(float elapsedSeconds)
        {
            Camera.GraphicsDevice.Clear(Color.Black);
            Camera.Begin();
            Camera.Draw(m_logoTexture, new Vector2(480, 270), null, Color.White * logoOpacity, 0, m_logoAnchor, 1f, SpriteEffects.None, 1f);
            Camera.End();

            base.Draw(elapsedSeconds);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_logoTexture = null;
                base.Dispose();
            }
        }
    }
}
