/*
 * Startup screen that shows a centered localized notice with a controller icon above it on black,
 * then loads the Title screen after eight seconds or on any button, key or left click. OnEnter
 * starts the timer and the shake cycle, Update shakes the icon for the last half second of each
 * two-second cycle, and LoadNextScreen cancels pending tweens on the screen before loading, so
 * input arriving first also cancels the timer.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using Tweener;

namespace Brawler2D
{
    class WarningSplashScreen : BrawlerScreen
    {
        float m_shakeCounter;
        float m_totalElapsedTime;

        BrawlerTextObj m_warningText;
        SpriteObj m_warningSymbol;

        public WarningSplashScreen(GameController game) : base (game)
        {
            m_screenType = ScreenType.WarningSplash;
        }

        public override IEnumerable<object> LoadContent()
        {
            m_warningText = new BrawlerTextObj("LoveYa35");
            m_warningText.forceDraw = true;
            m_warningText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_warningText.Text = LocaleBuilder.getString("LOC_ID_EXTRA_GAMEPAD_RECOMMENDED", m_warningText);
            m_warningText.WordWrap = 800;
            m_warningText.FontSize = 17;
            m_warningText.Position = new Vector2(480, 320);

            m_warningSymbol = new SpriteObj("GameController_Icon");
            m_warningSymbol.forceDraw = true;
            m_warningSymbol.Scale = new Vector2(1.5f);
            // Icon sits 75 units above the top of the text's bounds, centered on it; this needs
            // the text's position, wrap and size set first.
            m_warningSymbol.Position = new Vector2(m_warningText.X, m_warningText.AbsBounds.Top - 75);



            foreach (var item in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void OnEnter()
        {
            m_shakeCounter = 2;
            Tween.RunFunction(8, this, "LoadNextScreen");

            base.OnEnter();
        }

        public void LoadNextScreen()
        {
            Tween.StopAllContaining(this, false);

            Game.ScreenManager.LoadScreen(ScreenType.Title, "", 0);
        }

        public override void HandleInput()
        {
            int controllerType = Game.UpdateGlobalInputState();

            // A negative result is treated as 0; the index is the result minus one clamped to
            // 0..3, so 0 or 1 gives PlayerIndex.One, 3 gives Three and 6 gives Four.
            if (controllerType < 0)
            {
                controllerType = 0;
            }
            PlayerIndex playerIndex = (PlayerIndex)MathHelper.Clamp(controllerType - 1, 0, 3);
            if (Game.InputManager.AnyButtonJustPressed(playerIndex) || Game.InputManager.AnyKeyJustPressed() || Game.InputManager.MouseLeftJustPressed())
            {
                Tween.RunFunction(0, this, "LoadNextScreen");
            }


            base.HandleInput();
        }

        public override void Update(float elapsedSeconds)
        {
            m_totalElapsedTime += elapsedSeconds;
            m_shakeCounter -= elapsedSeconds;

            // Counter wraps back to 2 every two seconds; the wrap happens before the shake test,
            // so the frame that crosses zero does not shake.
            if (m_shakeCounter <= 0)
            {
                m_shakeCounter = 2;
            }

            // Shakes during the last half second of each cycle, with rotation 5 * sin(50 * total
            // time), so between -5 and 5.
            if (m_shakeCounter <= 0.5f)
            {
                m_warningSymbol.Rotation = 5 * (float)Math.Sin((double)(m_totalElapsedTime * 50));
            }
            else
            {
                m_warningSymbol.Rotation = 0;
            }


            base.Update(elapsedSeconds);
        }

        public override void Draw(float elapsedSeconds)
        {
            Camera.GraphicsDevice.Clear(Color.Black);
            Camera.Begin();

            m_warningText.Draw(Camera, elapsedSeconds);
            m_warningSymbol.Draw(Camera, elapsedSeconds);

            Camera.End();

            base.Draw(elapsedSeconds);
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_warningSymbol.Dispose();
                m_warningSymbol = null;
                m_warningText.Dispose();
                m_warningText = null;
                base.Dispose();
            }
        }
    }
}
