/*
 * Shows an act title card: a gold title bracketed by two sliding lines, a quoted subtitle and a
 * narration paragraph. Drifting embers sit behind them on a black screen. LoadContent builds all
 * text and sprites, and subclasses fill in the three strings from their Initialize. OnEnter starts
 * a timed sequence: StartCutscene at 0s, StartCutscene2 at 1s, then CompleteCutscene 4s later.
 * Once that flag is set, HandleInput lets the lobby master skip. Update scrolls the embers, and
 * Draw layers black, the embers, a fading black overlay, the lines and the text.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using InputSystem2;
using SpriteSystem2;
using Tweener;
using Ease = Tweener.Ease;

namespace Brawler2D
{
    internal class CutsceneActScreen : CutsceneScreen
    {
        private BrawlerTextObj m_actTitleText;
        private BrawlerTextObj m_actDescriptionText;
        private BrawlerTextObj m_narrationText;

        private SpriteObj m_actLine1;
        private SpriteObj m_actLine2;

        private List<BrawlerSpriteObj> m_bgEmbersList;
        private List<BrawlerSpriteObj> m_fgEmbersList;

        /// <summary>
        /// Opacity multiplier for the black rectangle drawn over the embers: at 1 they are hidden
        /// and at 0 they are fully shown. It is a public property so Tween.To can animate it by the
        /// name "emberFade".
        /// </summary>
        public float emberFade { get; set; }

        /// <summary>
        /// False from OnEnter until CompleteCutscene runs. It decides whether HandleInput defers to
        /// the base class or only accepts skip presses.
        /// </summary>
        private bool m_cutsceneComplete;

        public CutsceneActScreen(GameController game)
            : base(game)
        {
            hasGlobalFade = true;
            levelXMLOverride = "Cutscene_Blank";
            // The screen draws no skip prompt of its own; skipping is handled in HandleInput once
            // the sequence has finished.
            this.SetDefaultSongType(SongType.Act_Cutscene);

            m_useSkipText = false;
        }

        public override IEnumerable<object> LoadContent()
        {
            // Coroutine: it yields once per step of the base load and of the spritesheet load, so
            // loading is spread over frames before any object here is built.
            foreach (object obj in base.LoadContent())
                yield return null;

            foreach (object obj in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "Art//Misc//EngagementScreenSpritesheet"))
                yield return null;

            Game.ScreenManager.AddLoadedSpritesheetPath("Art//Misc//EngagementScreenSpritesheet");

            m_actTitleText = new BrawlerTextObj("AllertaStencil35");
            m_actTitleText.forceDraw = true;
            // Placeholder text that stays until a subclass calls SetActText.
            m_actTitleText.Text = LocaleBuilder.getString("LOC_ID_CUTSCENE_GAME_INTRO_1", m_actTitleText);

            m_actTitleText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_actTitleText.FontSize = 35;
            m_actTitleText.TextureColor = new Color(255, 215, 0);
            m_actTitleText.Position = new Vector2(480, 120);
            m_actTitleText.Visible = false;

            m_actDescriptionText = new BrawlerTextObj("LoveYa35");
            m_actDescriptionText.forceDraw = true;
            m_actDescriptionText.TextureColor = new Color(242, 106, 46);
            m_actDescriptionText.Text = LocaleBuilder.getString("LOC_ID_GAME_FALLEN", m_actDescriptionText);
            m_actDescriptionText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_actDescriptionText.FontSize = 30;
            // Sits 80 pixels below the title, at (480, 200).
            m_actDescriptionText.Position = new Vector2(m_actTitleText.X, m_actTitleText.Y + 80);
            m_actDescriptionText.Visible = false;

            m_narrationText = new BrawlerTextObj("LoveYa35");
            m_narrationText.forceDraw = true;
            m_narrationText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_narrationText.TextureColor = new Color(255, 241, 203);
            m_narrationText.FontSize = 14;
            m_narrationText.Position = new Vector2(480, 375);
            // Narration wraps at 800 pixels, so it stays inside the 960-wide screen around its
            // centre x of 480.
            m_narrationText.WordWrap = 800;
            m_narrationText.dropShadowOffset = new Vector2(2, 2);
            m_narrationText.Visible = false;

            m_actLine1 = new SpriteObj("Act_Line");
            m_actLine1.forceDraw = true;
            // Both lines start at the screen centre x of 480, at title Y + 5 = 125, and are
            // invisible. StartCutscene later slides them apart to bracket the title.
            m_actLine1.Position = new Vector2(480, m_actTitleText.Y + 5);
            m_actLine1.Opacity = 0f;

            m_actLine2 = new SpriteObj("Act_Line");
            m_actLine2.forceDraw = true;
            m_actLine2.Position = m_actLine1.Position;
            // Turned 180 degrees so the second line mirrors the first as it moves right.
            m_actLine2.Rotation = 180;
            m_actLine2.Opacity = 0;

            m_fgEmbersList = new List<BrawlerSpriteObj>();
            m_bgEmbersList = new List<BrawlerSpriteObj>();

            // Ten background embers. x is picked from -100 to 1060, wider than the 960-pixel
            // screen, so some start off-screen; y is picked from 200 to 440.
            for (int i = 0; i < 10; i++)
            {
                BrawlerSpriteObj ember = new BrawlerSpriteObj("BlurEmber_0" + cs.Blit.RNG.get(604).RandomInt(1, 7));
                ember.forceDraw = true;
                ember.Position = new Vector2(cs.Blit.RNG.get(605).RandomFloat(-100, 1060), cs.Blit.RNG.get(606).RandomFloat(200, 440));
                // Update uses AccelerationX as a constant horizontal speed in pixels per second,
                // here 10 to 20.
                ember.AccelerationX = cs.Blit.RNG.get(607).RandomFloat(10, 20);
                ember.Rotation = cs.Blit.RNG.get(608).RandomFloat(0, 340);
                ember.rotationSpeed = cs.Blit.RNG.get(609).RandomFloat(0, 20);
                // Half opacity and slower speed than the foreground set.
                ember.Opacity = 0.5f;

                m_bgEmbersList.Add(ember);
            }

            // Twenty foreground embers, lower on screen (y 250 to 500) and faster (30 to 60 pixels
            // per second).
            for (int i = 0; i < 20; i++)
            {
                BrawlerSpriteObj ember = new BrawlerSpriteObj("Ember_0" + cs.Blit.RNG.get(610).RandomInt(1, 7));
                ember.forceDraw = true;
                ember.Position = new Vector2(cs.Blit.RNG.get(611).RandomFloat(-100, 1060), cs.Blit.RNG.get(612).RandomFloat(250, 500));
                ember.AccelerationX = cs.Blit.RNG.get(613).RandomFloat(30, 60);
                ember.Rotation = cs.Blit.RNG.get(614).RandomFloat(0, 340);
                ember.rotationSpeed = cs.Blit.RNG.get(615).RandomFloat(0, 40);

                m_fgEmbersList.Add(ember);
            }
        }

        /// <summary>
        /// LoadContent must already have run, because these setters write into text objects it
        /// creates.
        /// </summary>
        public void SetActText(string locString)
        {
            m_actTitleText.Text = LocaleBuilder.getString(locString, m_actTitleText);
        }
        /// <summary>
        /// The subtitle is wrapped in literal double quotes. locSize names an integer resource for
        /// the font size; null keeps the current size, which is 30 unless set earlier.
        /// </summary>
        public void SetTitleText(string locString, string locSize = null)
        {
            m_actDescriptionText.Text = "\"" + LocaleBuilder.getString(locString, m_actDescriptionText) + "\"";
            if (locSize != null)
            {
                m_actDescriptionText.FontSize = (float)LocaleBuilder.getResourceInt(locSize);
            }
        }

        public void SetSynopsisText(string locString)
        {
            m_narrationText.Text = LocaleBuilder.getString(locString, m_narrationText);
        }

        public override void OnEnter()
        {
            m_cutsceneComplete = false;
            // Scheduled by method name, so StartCutscene must stay public and keep that name.
            Tween.RunFunction(0, this, "StartCutscene");
            emberFade = 1;
            // Embers stay hidden for 2s, then the overlay fades from 1 to 0 over the next 2s, so
            // they are fully visible at 4s.
            Tween.To(this, 2.0f, Tween.EaseNone, "delay", 2, "emberFade", 0);

            base.OnEnter();

            // These run after base.OnEnter: ambience is stopped with a fade-out, and the music's
            // "leave" parameter is set to 1.
            StopAmbience(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            musicEvent.setParameterValue("leave", 1);
            borderOpacityTween = 0;
        }

        public void StartCutscene()
        {
            Tween.To(m_actLine1, 0.5f, Tween.EaseNone, "Opacity", 1);
            // The targets are read from the title's bounds now, so the title text must already be
            // set by Initialize.
            Tween.To(m_actLine1, 1, Ease.Quad.EaseInOut, "delay", 0.5f, "X", m_actTitleText.AbsBounds.Left - 20);
            Tween.To(m_actLine2, 0.5f, Tween.EaseNone, "Opacity", 1);
            Tween.To(m_actLine2, 1, Ease.Quad.EaseInOut, "delay", 0.5f, "X", m_actTitleText.AbsBounds.Right + 20);

            // Fires as the lines finish their slide (0.5s delay + 1s slide = 1.5s after this
            // call).
            Tween.RunFunction(1, this, "StartCutscene2");
        }

        /// <summary>
        /// Staggered reveal, counted from this call: the title fades in over 0-1s, the subtitle
        /// over 1-2s and the narration over 2.5-3.5s. Each is made visible at opacity 0 first so it
        /// starts from transparent.
        /// </summary>
        public void StartCutscene2()
        {
            m_actTitleText.Visible = true;
            m_actTitleText.Opacity = 0;
            Tween.To(m_actTitleText, 1f, Tween.EaseNone, "Opacity", 1);

            m_actDescriptionText.Visible = true;
            m_actDescriptionText.Opacity = 0;
            Tween.To(m_actDescriptionText, 1f, Tween.EaseNone, "delay", 1f, "Opacity", 1);

            m_narrationText.Visible = true;
            m_narrationText.Opacity = 0;
            Tween.To(m_narrationText, 1f, Tween.EaseNone, "delay", 2.5f, "Opacity", 1);

            // Input unlocks at 4s here, 5s after OnEnter, which is after all three texts have
            // finished fading in.
            Tween.RunFunction(4, this, "CompleteCutscene");
        }

        /// <summary>
        /// Before completion, input goes to the base class unchanged. After completion, only the
        /// lobby master can react; other clients return without calling the base.
        /// </summary>
        public override void HandleInput()
        {
            if (m_cutsceneComplete == false)
            {
                base.HandleInput();
            }
            else
            {
                PlayerObj player = Game.PlayerManager.hostPlayer;

                if (BlitNet.Lobby.IsMaster == false)
                    return;

                if (player != null)
                {
                    // With a host player, Confirm or Cancel skips, and so does a left click when
                    // that player is local and on keyboard. Lock state is ignored so the press is
                    // seen even while input is locked.
                    if (
                        player.inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE) ||
                        player.inputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_IGNORE) ||
                        (player.useKeyboard && player.IsLocal() && Game.InputManager.MouseLeftJustPressed()))
                    {
                        // The skip goes through Net.Interceptor rather than ending the cutscene
                        // directly.
                        Net.Interceptor.SkipCutscene();
                    }
                    // In this branch the base HandleInput still runs after the skip check.
                    base.HandleInput();
                }
                else
                {
                    // With no host player, the game-wide input map is used and any left click
                    // counts; the base HandleInput is not called here.
                    if (
                        Game.InputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE) ||
                        Game.InputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_IGNORE) ||
                        Game.InputManager.MouseLeftJustPressed())
                    {
                        Net.Interceptor.SkipCutscene();
                    }
                }
            }
        }

        public void CompleteCutscene()
        {
            m_cutsceneComplete = true;
        }

        /// <summary>
        /// Each ember moves right at its own speed and spins. When x passes 1060 it wraps to -100
        /// with a new y, speed and angle. For example, x 1055 at speed 15 with a 0.5s step reaches
        /// 1062.5 and wraps.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            for (int i = 0; i < m_bgEmbersList.Count; i++)
            {
                BrawlerSpriteObj ember = m_bgEmbersList[i];
                ember.X += (float)ember.AccelerationX * elapsedSeconds;
                ember.Rotation += ember.rotationSpeed * elapsedSeconds;
                if (ember.X > 1060)
                {
                    ember.X = -100;
                    ember.Y = cs.Blit.RNG.get(616).RandomFloat(200, 440);
                    ember.AccelerationX = cs.Blit.RNG.get(617).RandomFloat(10, 20);
                    ember.Rotation = cs.Blit.RNG.get(618).RandomFloat(0, 360);
                }
            }

            for (int i = 0; i < m_fgEmbersList.Count; i++)
            {
                BrawlerSpriteObj ember = m_fgEmbersList[i];
                ember.X += (float)ember.AccelerationX * elapsedSeconds;
                ember.Rotation += ember.rotationSpeed * elapsedSeconds;
                if (ember.X > 1060)
                {
                    ember.X = -100;
                    ember.Y = cs.Blit.RNG.get(619).RandomFloat(250, 500);
                    ember.AccelerationX = cs.Blit.RNG.get(620).RandomFloat(30, 60);
                    ember.Rotation = cs.Blit.RNG.get(621).RandomFloat(0, 360);
                }
            }

            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// Layering, from back to front: base content, full black 960x540, background then
        /// foreground embers, the black overlay scaled by emberFade, the two lines, the three
        /// texts, and the player animation.
        /// </summary>
        public override void Draw(float elapsedSeconds)
        {
            base.Draw(elapsedSeconds);

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);

            Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black);
            foreach (BrawlerSpriteObj ember in m_bgEmbersList)
            {
                ember.Draw(Camera, elapsedSeconds);
            }

            foreach (BrawlerSpriteObj ember in m_fgEmbersList)
            {
                ember.Draw(Camera, elapsedSeconds);
            }

            // Color.Black * emberFade scales the alpha, so the overlay hides the embers until the
            // fade tween runs.
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black * emberFade);

            m_actLine1.Draw(Camera, elapsedSeconds);
            m_actLine2.Draw(Camera, elapsedSeconds);

            m_actTitleText.Draw(Camera, elapsedSeconds);
            m_actDescriptionText.Draw(Camera, elapsedSeconds);
            m_narrationText.Draw(Camera, elapsedSeconds);

            DrawControllingPlayerAnimation(elapsedSeconds);

            Camera.End();
        }

        /// <summary>
        /// The IsDisposed guard makes a second call a no-op. Each owned object is disposed and its
        /// reference cleared before base.Dispose runs.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_actTitleText.Dispose();
                m_actTitleText = null;

                m_actDescriptionText.Dispose();
                m_actDescriptionText = null;

                m_narrationText.Dispose();
                m_narrationText = null;

                m_actLine1.Dispose();
                m_actLine1 = null;

                m_actLine2.Dispose();
                m_actLine2 = null;

                for (int i = 0; i < m_bgEmbersList.Count; i++)
                {
                    m_bgEmbersList[i].Dispose();
                    m_bgEmbersList[i] = null;
                }
                m_bgEmbersList.Clear();
                m_bgEmbersList = null;

                for (int i = 0; i < m_fgEmbersList.Count; i++)
                {
                    m_fgEmbersList[i].Dispose();
                    m_fgEmbersList[i] = null;
                }
                m_fgEmbersList.Clear();
                m_fgEmbersList = null;

                base.Dispose();
            }
        }
    }
}
