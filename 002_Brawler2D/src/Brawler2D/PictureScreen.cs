/*
 * Shows one full-screen picture, either a plain sprite or a container, while everything else
 * waits. A caller picks it with SetContainer or SetSprite before entry, because only the visible
 * object is repositioned on entry. OnEnter pauses the other screens, tweens and sound effects,
 * then slides the picture up from 700 pixels below. Input is ignored until that slide ends. A
 * confirm, a cancel or a click then starts OnExitTransition, which slides the picture down and
 * removes the screen 0.7 seconds later. OnExit undoes the pauses.
 */
using System;
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Diagnostics;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    public class PictureScreen : BrawlerScreen
    {
        private BrawlerSpriteObj m_pictureSprite;
        private BrawlerContainerObj m_pictureContainer;
        /// <summary>
        /// Handle to the cutscene snapshot started in OnEnter, kept so OnExit can stop it.
        /// </summary>
        private FMOD.Studio.EventInstance m_lowerVolSnapshot;

        /// <summary>
        /// True while a slide runs; HandleInput returns early then, so a press cannot start a
        /// second exit.
        /// </summary>
        private bool m_isTransitioning = false;

        /// <summary>
        /// Records whether sound effects were already paused on entry, so OnExit resumes only what
        /// this screen paused.
        /// </summary>
        private bool m_soundsAlreadyPaused;

        /// <summary>
        /// Global pitch saved on entry; the picture plays at pitch 1, and the exit puts the saved
        /// value back.
        /// </summary>
        private float m_storedPitch = 1f;

        /// <summary>
        /// Multiplier on the black colour of both bars drawn in Draw; 0 makes them invisible.
        /// </summary>
        public float borderOpacityTween { get; set; }
        /// <summary>
        /// How far the bars have slid into view; at 70 the top bar spans y 0 to 60 and the bottom
        /// bar starts at y 480.
        /// </summary>
        public float borderYTween { get; set; }

        // Constructor
        public PictureScreen(GameController game)
            : base(game)
        {
            m_screenType = ScreenType.Picture;
            pauseType = PauseType.HostPlayerOnly;
            hasGlobalFade = true;
            m_displayControllingPlayer = true;
        }

        #region Load Content

        public override IEnumerable<object> LoadContent()
        {
            // Create comic book image container sprite
            m_pictureContainer = new BrawlerContainerObj("");
            // Centre of the 960x540 view that Draw also uses.
            m_pictureContainer.Position = new Vector2(480, 270);
            m_pictureContainer.forceDraw = true;
            // Both objects start hidden; showing one through SetContainer or SetSprite hides the
            // other.
            m_pictureContainer.Visible = false;

            // Create comic book image sprite
            m_pictureSprite = new BrawlerSpriteObj("");
            m_pictureSprite.Position = new Vector2(480, 270);
            m_pictureSprite.forceDraw = true;
            m_pictureSprite.Visible = false;

            // Yields once for each step the base loader yields, so loading can be spread across
            // frames.
            foreach (Object obj in base.LoadContent())
                yield return null;
        }
        #endregion

        public BrawlerContainerObj SetContainer(string containerName)
        {
            m_pictureContainer.ChangeSprite(containerName);
            m_pictureContainer.Visible = true;
            m_pictureSprite.Visible = false;

            return m_pictureContainer;
        }

        public BrawlerSpriteObj SetSprite(string spriteName)
        {
            m_pictureSprite.ChangeSprite(spriteName);
            m_pictureSprite.Visible = true;
            m_pictureContainer.Visible = false;

            return m_pictureSprite;
        }



        #region Entry & Exit


        public override void OnEnter()
        {
            //Pause all other screens, tweens and logic sets
            m_storedPitch = GameController.soundManager.globalPitch;
            GameController.soundManager.globalPitch = 1f;

            m_isTransitioning = false;
            Tween.PauseAll();


            this.m_lowerVolSnapshot = GameController.soundManager.PlayEvent("snapshot:/cutscene", false);



            Screen[] screens = Game.ScreenManager.GetScreens();
            foreach (Screen screen in screens)
            {
                // Every screen except this one is paused.
                if (screen != this)
                    screen.PauseScreen();
            }


            OnEnterTransition();

            base.OnEnter();


            m_soundsAlreadyPaused = GameController.soundManager.sfxPaused;
            if (!m_soundsAlreadyPaused)
            {
                GameController.soundManager.PauseAllSFX();
            }
        }





        public override void OnExit()
        {
            //Resume screens
            GameController.soundManager.StopEvent(m_lowerVolSnapshot, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);

            if (!m_soundsAlreadyPaused)
            {
                GameController.soundManager.ResumeAllSFX();
            }

            Screen[] screens = Game.ScreenManager.GetScreens();
            foreach (Screen screen in screens)
            {
                if (screen != this)
                    screen.UnpauseScreen();
            }
            Tween.ResumeAll();

            // The map screen is refreshed only if a player sits at the host controller index.
            PlayerObj player = Game.PlayerManager.GetPlayerAtControllerIndex(hostControllerIndex);
            if (player != null)
            {
                Game.ScreenManager.RefreshMapScreen(player);
            }


            base.OnExit();
        }
        
        public void OnEnterTransition()
        {
            RunControllingPlayerAnimationIn();
            ResetSpritePositions();
            // OnExitTransition calls FadeScreen with the last two values swapped.
            FadeScreen(0.4f, 0.0f, 0.6f);
            // Set before the tweens start, so input stays blocked until TransitionComplete clears
            // the flag.
            m_isTransitioning = true;

            Easing easing = new Easing(Tweener.Ease.Quart.EaseOut);
            float startDelay = 0;
            // Tween.By moves relative to the current position, so the 700-pixel offset added in
            // ResetSpritePositions is removed, ending on the centred spot. The delay is 0 because
            // startDelay is 0.
            Tween.By(m_pictureSprite, 0.5f, easing, "delay", startDelay * 0f, "Y", -700);
            Tween.By(m_pictureContainer, 0.5f, easing, "delay", startDelay * 0f, "Y", -700);
            // The end handler attaches to the container tween because it was created last; both
            // tweens last 0.5 seconds, so it fires when the slide-in ends.
            Tween.AddEndHandlerToLastTween(this, "TransitionComplete");
        }

        public void OnExitTransition()
        {
            Net.Master.EndPictureScreen();
            
            RunControllingPlayerAnimationOut();
            // The saved pitch is restored when the exit starts, not in OnExit.
            GameController.soundManager.globalPitch = m_storedPitch;

            // Nothing clears this flag before the screen is removed, so input stays blocked for
            // the rest of the exit.
            m_isTransitioning = true;
            FadeScreen(0.4f, 0.6f, 0.0f);

            Easing easing = new Easing(Tweener.Ease.Quart.EaseIn);
            float startDelay = 0;
            Tween.By(m_pictureSprite, 0.4f, easing, "delay", startDelay * 2f, "Y", 700);
            Tween.By(m_pictureContainer, 0.4f, easing, "delay", startDelay * 2f, "Y", 700);
            // RemoveScreen is called with this screen and false after 0.7 seconds, which outlasts
            // the 0.4-second slide.
            Tween.RunFunction(0.7f, Game.ScreenManager, "RemoveScreen", this, false);
        }

        public void TransitionComplete()
        {
            m_isTransitioning = false;
        }

        public void BorderInTween()
        {
            // The bars start out of view and transparent, then ease over half a second to 70
            // pixels in.
            borderYTween = 0;
            borderOpacityTween = 0;
            Tween.To(this, 0.5f, new Easing(Tweener.Ease.Quad.EaseOut), "borderYTween", 70f);
            Tween.To(this, 0.5f, new Easing(Tweener.Ease.Quad.EaseOut), "borderOpacityTween", 1f);
        }

        public void BorderOutTween()
        {
            // The bars start from the fully shown position and ease back out after a 0.1-second
            // delay.
            borderYTween = 70;
            borderOpacityTween = 1;
            Tween.To(this, 0.5f, new Easing(Tweener.Ease.Quad.EaseIn), "delay", 0.1f, "borderYTween", 0);
            Tween.To(this, 0.5f, new Easing(Tweener.Ease.Quad.EaseIn), "delay", 0.1f, "borderOpacityTween", 9f);
        }

        // move the sprites down off the screen
        private void ResetSpritePositions()
        {
            if (m_pictureSprite.Visible == true)
            {
                CDGRect bounds = m_pictureSprite.AbsSpriteBounds;
                // Shifts the object by the gap between its Y and its bounds' centre, so the drawn
                // image, not the origin, is centred on y 270. Example: Y 270 with a bounds centre
                // of 300 gives 270 + (270 - 300) = 240.
                m_pictureSprite.Position = new Vector2(480, 270 + (m_pictureSprite.Y - bounds.Center.Y));
                // Pushed 700 pixels down so that the slide-in's -700 brings it back to the centred
                // position.
                m_pictureSprite.Y += 700;
            }
            if (m_pictureContainer.Visible == true)
            {
                CDGRect bounds = m_pictureContainer.AbsSpriteBounds;
                m_pictureContainer.Position = new Vector2(480, 270 + (m_pictureContainer.Y - bounds.Center.Y));
                m_pictureContainer.Y += 700;
            }
        }
        #endregion

        #region Input

        public override void HandleInput()
        {
            if (m_isTransitioning)
                return;

            PlayerObj player = Game.PlayerManager.GetPlayerAtControllerIndex(hostControllerIndex);
            if (player != null)
            {
                // The host player may exit with confirm or cancel; a mouse click counts only for a
                // local keyboard player.
                if (player.inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE) ||
                    player.inputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_IGNORE) ||
                    (player.useKeyboard == true && player.IsLocal() == true && Game.InputManager.MouseLeftJustPressed()))
                {
                    OnExitTransition();
                }
            }
            else
            if (BlitNet.Online == false)
            {
                if (Game.InputManager.KeyJustPressed(Keys.Enter) ||
                        Game.InputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE) ||
                        Game.InputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_IGNORE) ||
                        Game.InputManager.MouseLeftJustPressed())
                {
                    OnExitTransition();
                }
            }

            base.HandleInput();
        }

        #endregion

        #region Draw

        public override void Draw(float elapsedSeconds)
        {
            base.Draw(elapsedSeconds);

            // DRAW STUFF

            Camera.Begin();
            // Both bars sit outside the view when borderYTween is 0: the top bar at y -70 and the
            // bottom bar at y 550.
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, (int)(-70 + borderYTween), 960, 60), Color.Black * borderOpacityTween);
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, (int)(540 - borderYTween + 10), 960, 70), Color.Black * borderOpacityTween);
            m_pictureContainer.Draw(Camera, elapsedSeconds);
            m_pictureSprite.Draw(Camera, elapsedSeconds);
            DrawControllingPlayerAnimation(elapsedSeconds);
            Camera.End();

        }

        #endregion
    }
}
