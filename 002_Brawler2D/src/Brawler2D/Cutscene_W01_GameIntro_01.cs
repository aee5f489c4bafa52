/*
 * Plays the opening cutscene as a chain of timed scene methods, then loads the first level.
 * LoadContent loads three spritesheets and builds the overlay text and sprites. Initialize, which
 * relies on those objects, looks up named scene objects and layers. OnEnter then schedules
 * RunSceneOne1, and each scene method starts its tweens and sounds and uses Tween.RunFunction to
 * schedule the next, until RunSceneSix3 schedules EndCutscene. Narration runs through
 * StartNarration and HideNarration, while the typewriter handler and Update drive the typing
 * sounds. Draw and DrawStaticObjs add a fade overlay, overlay text, a pulsing glow and a heat-wave
 * pass for one layer on top of the base screen drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using Microsoft.Xna.Framework;
using cs.Blit;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Tweener;
using System.Xml.Linq;
using Tweener.Ease;
using SpriteSystem2;
using static BlitNet;
using FMOD.Studio;

namespace Brawler2D
{
    class Cutscene_W01_GameIntro_01 : CutsceneScreen
    {
        /// <summary>
        /// Large centred text at (480, 220), reused for the title, the opening lines and the two
        /// lines of scene four; each reuse resets its text, opacity and visibility.
        /// </summary>
        private BrawlerTextObj m_kingDeadText;
        /// <summary>
        /// Second line of large text, placed 70 units below m_kingDeadText and reused in the same
        /// scenes.
        /// </summary>
        private BrawlerTextObj m_prometheusFallenText;

        private SpriteObj m_leaf1;
        private SpriteObj m_leaf2;
        private SpriteObj m_leaf3;
        private SpriteObj m_leaf4;
        private SpriteObj m_leaf5;
        private SpriteObj m_crown;
        private BrawlerSpriteObj m_crownAura;
        /// <summary>
        /// Opacity multiplier for the full-screen black quad that Draw paints before anything else;
        /// OnEnter sets it to 1.
        /// </summary>
        private float m_startingFade;
        private SpriteObj m_blackBG;
        private BrawlerTextObj m_narrationText;
        /// <summary>
        /// Never drawn: it copies the narration's font size and wrap width so that
        /// CalculateTypewritingSpeed, run on it, measures the same layout the visible narration
        /// will have.
        /// </summary>
        private BrawlerTextObj m_dummyText;
        private SpriteObj m_narrationBG;

        private LayerList m_emberLayer;
        private LayerList m_darkEmberLayer;

        private SpriteObj m_minitaurShot1;
        private SpriteObj m_scorpionShot;
        private SpriteObj m_minitaurShot3;

        /// <summary>
        /// Fixed 16-slot store for the explosion sprites, filled by Initialize;
        /// m_explosionArray_count is the number of slots in use.
        /// </summary>
        private SpriteObj[] m_explosionArray;
        private int m_explosionArray_count;

        private SpriteObj m_s04Flame;

        private SpriteObj m_s05Glow;
        private SpriteObj m_s05TankGlow;
        private ContainerObj m_tankThrowContainer;

        private SpriteObj m_cat;
        private SpriteObj m_cat2;
        private SpriteObj m_tankThrowSprite;
        private SpriteObj m_tankStandSprite;
        private SpriteObj m_engineerStandSprite;
        private SpriteObj m_fighterStandSprite;
        private SpriteObj m_sniperStandSprite;

        /// <summary>
        /// Index into m_layerArray of the layer with ID 5, found in Initialize; scene three fades
        /// every layer between this index and m_scene6LayerIndex, exclusive at both ends.
        /// </summary>
        private int m_scene3LayerIndex;
        /// <summary>
        /// Index of the layer with ID 6; the layer right after it is the one faded out at the start
        /// of scene six.
        /// </summary>
        private int m_scene6LayerIndex;
        /// <summary>
        /// Index of the layer with ID 7, whose objects start transparent and fade in during scene
        /// three.
        /// </summary>
        private int m_scene3FrontLayerIndex;

        /// <summary>
        /// World-space centres of the two backdrops; the camera jumps to m_scene5Pos in
        /// RunSceneFour2.
        /// </summary>
        private Vector2 m_scene5Pos;
        private Vector2 m_scene6Pos;

        /// <summary>
        /// True from RunSceneFour2 until RunSceneSix1; while set, Draw pulses the two scene-five
        /// glow sprites.
        /// </summary>
        private bool m_runningScene5;
        /// <summary>
        /// Running total of the seconds passed to Draw, used as the time input of the glow pulse.
        /// </summary>
        private float m_totalElapsedSeconds;

        private EventInstance m_typewriterSFXEvent;
        /// <summary>
        /// Looping typing sound path, plus a one-shot path derived from it in PlayTypewriterEvent.
        /// </summary>
        private string m_typewriterSFXEventName;
        private string m_typewriterSingleSFXEventName;

        private EventInstance m_forestNightEvent;
        private EventInstance m_forestMorningEvent;
        private EventInstance m_campfireEvent;
        private EventInstance m_ruinsEvent;

        /// <summary>
        /// Tracks whether the looping typing sound should be running, so that Update and
        /// PlaySingleTypewriterSFX can start or stop it exactly once.
        /// </summary>
        private bool m_typewriterSFXPlaying;

        /// <summary>
        /// Off-screen 960x540 target that the heat-wave layer is drawn into before the distortion
        /// shader draws it to the screen.
        /// </summary>
        private RenderTarget2D m_heatWaveRT;

        /// <summary>
        /// Scratch array handed to base.DrawStaticObjs so that one layer can be drawn on its own;
        /// only slot 0 is ever filled.
        /// </summary>
        private LayerList[] m_singleLayerArray;
        private int m_singleLayerArray_count;

        public float startingFade
        {
            get { return m_startingFade; }
            set { m_startingFade = value; }
        }

        /// <summary>
        /// Both arrays have a fixed size; nothing grows them, so writers must check the counts
        /// against Length.
        /// </summary>
        public Cutscene_W01_GameIntro_01(GameController game) : base(game)
        {
            m_explosionArray = new SpriteObj[16];
            m_explosionArray_count = 0;

            m_singleLayerArray = new LayerList[256];
            m_singleLayerArray_count = 0;
        }

        /// <summary>
        /// Coroutine: it yields once per step of each spritesheet load so that the loader can
        /// spread the work over frames, then yields through the base loading.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            GraphicsDevice device = Camera.GraphicsDevice;
            // The render target copies the back buffer's surface, depth and multisample formats.
            // PreserveContents keeps its pixels when other targets are bound.
            m_heatWaveRT = new RenderTarget2D(device, 960, 540, false, device.PresentationParameters.BackBufferFormat, device.PresentationParameters.DepthStencilFormat, device.PresentationParameters.MultiSampleCount, RenderTargetUsage.PreserveContents);

            foreach (object obj in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "Art//Misc//IntroCutsceneSpritesheet"))
            {
                yield return null;
            }
            // Each sheet path is registered with the screen manager once its load has finished.
            Game.ScreenManager.AddLoadedSpritesheetPath("Art//Misc//IntroCutsceneSpritesheet");

            foreach (object obj in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "Art//Misc//IntroCutscene2Spritesheet"))
            {
                yield return null;
            }
            Game.ScreenManager.AddLoadedSpritesheetPath("Art//Misc//IntroCutscene2Spritesheet");

            foreach (object obj in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "Art//Misc//IntroCutscene3Spritesheet"))
            {
                yield return null;
            }
            Game.ScreenManager.AddLoadedSpritesheetPath("Art//Misc//IntroCutscene3Spritesheet");

            this.AddLoadedSong(SongEV.BankLoader(SongType.IntroCutscene, false));

            m_kingDeadText = new BrawlerTextObj("LoveYa35");
            m_kingDeadText.forceDraw = true;
            m_kingDeadText.Text = LocaleBuilder.getString("LOC_ID_CUTSCENE_GAME_INTRO_1", m_kingDeadText);
            m_kingDeadText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_kingDeadText.FontSize = 30f;
            m_kingDeadText.TextureColor = new Color(242, 235, 218);
            m_kingDeadText.Position = new Vector2(480, 220);
            m_kingDeadText.Visible = false;

            m_prometheusFallenText = new BrawlerTextObj("LoveYa35");
            m_prometheusFallenText.forceDraw = true;
            m_prometheusFallenText.TextureColor = m_kingDeadText.TextureColor;
            m_prometheusFallenText.Text = LocaleBuilder.getString("LOC_ID_GAME_FALLEN", m_prometheusFallenText);
            m_prometheusFallenText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_prometheusFallenText.FontSize = m_kingDeadText.FontSize;
            m_prometheusFallenText.Position = new Vector2(m_kingDeadText.X, m_kingDeadText.Y + 70);
            m_prometheusFallenText.Visible = false;

            m_narrationText = new BrawlerTextObj("LoveYa35");
            m_narrationText.forceDraw = true;
            m_narrationText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_narrationText.TextureColor = m_prometheusFallenText.TextureColor;
            m_narrationText.FontSize = 20f;
            m_narrationText.Position = new Microsoft.Xna.Framework.Vector2(480f, 470f);
            m_narrationText.WordWrap = 800;
            m_narrationText.dropShadowOffset = new Vector2(2, 2);
            // The text object calls this handler as typewriting reveals characters, and
            // PlaySingleTypewriterSFX chooses sounds from the character it receives.
            m_narrationText.typewriterEventHandler += PlaySingleTypewriterSFX;

            m_dummyText = new BrawlerTextObj("LoveYa35");
            m_dummyText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_dummyText.FontSize = 20f;
            m_dummyText.Position = new Microsoft.Xna.Framework.Vector2(480f, 470f);
            m_dummyText.WordWrap = 800;

            m_narrationBG = new SpriteObj("NarrationBG_01");
            m_narrationBG.forceDraw = true;
            // The backdrop sits 15 units below the narration text; StartNarration restores this
            // offset each time it shows the backdrop.
            m_narrationBG.Position = new Vector2(m_narrationText.X, m_narrationText.Y + 15);
            m_narrationBG.Opacity = 0;
            m_narrationBG.Scale = new Vector2(2f);

            m_s04Flame = new SpriteObj("S04_Flame_01");
            m_s04Flame.forceDraw = true;
            m_s04Flame.Scale = new Vector2(2f);

            // Base loading runs after this screen's own objects exist, so that Initialize can rely
            // on them.
            foreach (object item in base.LoadContent())
            {
                yield return null;
            }
        }

        /// <summary>
        /// Needs LoadContent to have run first, because it positions m_s04Flame. The GetObjByName
        /// lookups assume every named object exists, since the results are used without null
        /// checks.
        /// </summary>
        public override void Initialize()
        {
            //Setting up Scene 1.
            m_blackBG = GetObjByName("BlackBG") as SpriteObj;

            m_leaf1 = GetObjByName("Leaf1") as SpriteObj;
            m_leaf2 = GetObjByName("Leaf2") as SpriteObj;
            m_leaf3 = GetObjByName("Leaf3") as SpriteObj;
            m_leaf4 = GetObjByName("Leaf4") as SpriteObj;
            m_leaf5 = GetObjByName("Leaf5") as SpriteObj;

            m_crown = GetObjByName("Crown") as SpriteObj;
            m_crownAura = GetObjByName("CrownAura") as BrawlerSpriteObj;
            // The crown aura stays at 0.7 opacity for the whole cutscene; scene one only moves it.
            m_crownAura.Opacity = 0.7f;

            //Hiding the explosion images from the background.
            GetObjByName("HexxerExplosion").Scale = Vector2.Zero;

            //Setting up Scene 3
            m_minitaurShot1 = GetObjByName("Minitaur1Shot") as SpriteObj;
            m_minitaurShot3 = GetObjByName("Minitaur3Shot") as SpriteObj;
            m_scorpionShot = GetObjByName("ScorpionShot") as SpriteObj;
            // All three shot sprites play once at this speed now, and RunSceneTwo1 replays them on
            // a timed schedule.
            m_minitaurShot1.AnimationSpeed = m_minitaurShot3.AnimationSpeed = m_scorpionShot.AnimationSpeed = 0.05f;
            m_minitaurShot1.PlayAnimation(false, false);
            m_minitaurShot3.PlayAnimation(false, false);
            m_scorpionShot.PlayAnimation(false, false);

            // Guards the 16-slot array before five appends. Tracing repeated calls: the count goes
            // 0 to 5, 5 to 10, 10 to 15, and at 15 the check (15 < 11) fails, so no write runs
            // past the end.
            if (m_explosionArray_count < m_explosionArray.Length - 5)
            {
                m_explosionArray[m_explosionArray_count++] = GetObjByName("Explosion1") as SpriteObj;
                m_explosionArray[m_explosionArray_count++] = GetObjByName("Explosion2") as SpriteObj;
                m_explosionArray[m_explosionArray_count++] = GetObjByName("Explosion3") as SpriteObj;
                m_explosionArray[m_explosionArray_count++] = GetObjByName("Explosion4") as SpriteObj;
                m_explosionArray[m_explosionArray_count++] = GetObjByName("Explosion5") as SpriteObj;
            }

            for (int j = 0; j < m_explosionArray_count; j++)
            {
                SpriteObj spriteObj = this.m_explosionArray[j];
                spriteObj.AnimationSpeed = 0.05f;
                spriteObj.PlayAnimation(false, false);
            }

            //Setting up scenes 6 (and 5?)
            for (int i = 0; i < m_layerArray_count; i++)
            {
                if (m_layerArray[i].layerID == 5)
                {
                    m_scene3LayerIndex = i;
                }
                if (m_layerArray[i].layerID == 6)
                {
                    m_scene6LayerIndex = i;
                }

                if (m_layerArray[i].layerID == 7)
                {
                    m_scene3FrontLayerIndex = i;

                    LayerList layer = m_layerArray[i];

                    for (int j = 0; j < layer.count; j++)
                    {
                        // The front layer starts invisible and is faded in to 1 by RunSceneThree1.
                        layer.values[j].Opacity = 0;
                    }
                }
            }

            // The centre of each backdrop's absolute bounds gives the camera position used to
            // frame that scene.
            m_scene5Pos = GetObjByName("S05_Backdrop").AbsBounds.Center;
            m_scene6Pos = GetObjByName("S06_Backdrop").AbsBounds.Center;

            m_s05Glow = GetObjByName("S05_Glow") as SpriteObj;
            m_s05TankGlow = GetObjByName("TankGlow") as SpriteObj;

            // The flame is not a layer object; it is placed by hand here and drawn by Draw over
            // the scene.
            m_s04Flame.Position = new Vector2(490, 410);
            m_s04Flame.Opacity = 0;

            m_cat = GetObjByName("Cat") as SpriteObj;
            m_cat.Visible = false;

            m_cat2 = GetObjByName("Cat2") as SpriteObj;
            // The second cat is tinted black. RunSceneSix2 animates it along the same path as
            // m_cat.
            m_cat2.TextureColor = Color.Black;
            m_cat2.Visible = false;

            m_tankThrowContainer = GetObjByName("TankThrow1") as ContainerObj;

            m_tankThrowSprite = GetObjByName("TankThrow2") as SpriteObj;
            m_tankThrowSprite.Visible = false;

            m_tankStandSprite = GetObjByName("TankStand") as SpriteObj;
            m_tankStandSprite.Visible = false;
            // The three stand sprites stay hidden until RunSceneSix3 drops them into place.
            m_fighterStandSprite = GetObjByName("FighterStand") as SpriteObj;
            m_fighterStandSprite.Visible = false;
            m_sniperStandSprite = GetObjByName("SniperStand") as SpriteObj;
            m_sniperStandSprite.Visible = false;
            m_engineerStandSprite = GetObjByName("EngineerStand") as SpriteObj;
            m_engineerStandSprite.Visible = false;

            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];

                //Get the LayerIDs for the embers.
                if (layer.layerID == 8)
                {
                    m_emberLayer = layer;
                }

                // The layer with ID 5 is also the one recorded as m_scene3LayerIndex, so the dark
                // embers belong to scene three.
                if (layer.layerID == 5)
                {
                    m_darkEmberLayer = layer;
                }
            }

            base.Initialize();
        }

        /// <summary>
        /// Any earlier typing loop is cut off immediately first, so two loops never overlap.
        /// </summary>
        public void PlayTypewriterEvent()
        {
            //Start all this up again here:
            StopTypewriterEvent(false, STOP_MODE.IMMEDIATE);

            m_typewriterSFXEventName = "event:/SFX/Front End/Cut Scenes/CharacterTyping/Tank/sfx_fe_cs_tank_text_start";
            // The one-shot path is the start path with "_start" replaced by "_single";
            // PlaySingleTypewriterSFX plays it on punctuation.
            m_typewriterSingleSFXEventName = m_typewriterSFXEventName.Replace("_start", "_single");
            m_typewriterSFXEvent = GameController.soundManager.PlayEvent(m_typewriterSFXEventName);
            m_typewriterSFXPlaying = true;
        }

        /// <summary>
        /// With playEndSound, a completion sound plays before the loop is stopped.
        /// </summary>
        public void StopTypewriterEvent(bool playEndSound, STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            //Force stop the audio file here.
            if (playEndSound == true)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Cut Scenes/CharacterTyping/Tank/sfx_fe_cs_tank_text_complete");
            }

            GameController.soundManager.StopEvent(m_typewriterSFXEvent, stopMode);
            m_typewriterSFXPlaying = false;
        }

        /// <summary>
        /// Punctuation cuts the loop and plays a single click. Any other non-space character
        /// restarts the loop only when it is off, and a space changes nothing. Trace for "Hi, yo":
        /// 'H' starts the loop, 'i' does nothing, ',' stops it and clicks, ' ' does nothing, 'y'
        /// restarts it.
        /// </summary>
        public void PlaySingleTypewriterSFX(char lastChar)
        {
            if (lastChar == '.' || lastChar == '!' || lastChar == '?' || lastChar == ',')
            {
                //Stop typewriter sound attached if it's already there.
                if (m_typewriterSFXPlaying == true)
                {
                    m_typewriterSFXPlaying = false;
                    GameController.soundManager.StopEvent(m_typewriterSFXEvent, STOP_MODE.ALLOWFADEOUT);
                }

                GameController.soundManager.PlayEvent(m_typewriterSingleSFXEventName);
            }
            else if (lastChar != ' ' && m_typewriterSFXPlaying == false)
            {
                m_typewriterSFXPlaying = true;
                m_typewriterSFXEvent = GameController.soundManager.PlayEvent(m_typewriterSFXEventName);
            }
        }

        /// <summary>
        /// The scene chain runs on Tween.RunFunction timers, so PauseAll freezes both the
        /// animations and the pending scene steps until UnpauseScreen resumes them.
        /// </summary>
        public override void PauseScreen()
        {
            if (m_narrationText.isTypewriting == true)
            {
                m_narrationText.PauseTypewriting();
            }
            GameController.soundManager.PauseAllMusic();
            Tweener.Tween.PauseAll();
            base.PauseScreen();
        }

        public override void UnpauseScreen()
        {
            // Typewriting resumes only if PauseScreen actually paused it.
            if (m_narrationText.typewriterPaused == true)
            {
                m_narrationText.ResumeTypewriting();
            }
            GameController.soundManager.ResumeAllMusic();
            Tweener.Tween.ResumeAll();
            base.UnpauseScreen();
        }

        /// <summary>
        /// The cutscene starts directly at RunSceneOne1, one second after entering, behind a fully
        /// opaque black overlay.
        /// </summary>
        public override void OnEnter()
        {
            startingFade = 1f;
            Tweener.Tween.RunFunction(1f, this, "RunSceneOne1", new object[0]);

            base.OnEnter();
            // Set after base.OnEnter so that this value replaces whatever the base sets.
            borderOpacityTween = 0;
        }

        public override void OnExit()
        {
            // Lets every sound still playing, including ambience loops, fade out when the screen
            // is left.
            GameController.soundManager.StopAllEvents(STOP_MODE.ALLOWFADEOUT);
            base.OnExit();
        }

        /// <summary>
        /// Fades in the title over 1 second and the subtitle 1.25 seconds later, then hands over to
        /// StartCutscene2 at 3.5 seconds.
        /// </summary>
        public void StartCutscene()
        {
            //Setup main title text.
            
                m_kingDeadText.Visible = true;
                m_kingDeadText.Text = LocaleBuilder.getString("LOC_ID_ACT_ACT_01_TITLE", m_kingDeadText);

                m_kingDeadText.Opacity = 0;
                Tween.To(m_kingDeadText, 1f, Tween.EaseNone, "Opacity", 1);

            m_prometheusFallenText.Visible = true;
            m_prometheusFallenText.Text = LocaleBuilder.getString("LOC_ID_ACT_ACT_01_SUBTITLE", m_prometheusFallenText);

            m_prometheusFallenText.Opacity = 0;
            Tween.To(m_prometheusFallenText, 1f, Tween.EaseNone, "delay", 1.25f, "Opacity", 1);
            Tween.RunFunction(3.5f, this, "StartCutscene2", new object[0]);
        }

        /// <summary>
        /// Fades both title lines out over 1 second (the second 0.5 seconds later) and starts scene
        /// one at 2.5 seconds, once both fades are done.
        /// </summary>
        public void StartCutscene2()
        {
            Tween.To(m_kingDeadText, 1f, Tween.EaseNone, "Opacity", 0);
            Tween.To(m_prometheusFallenText, 1f, Tween.EaseNone, "delay", 0.5f, "Opacity", 0);

            Tween.RunFunction(2.5f, this, "RunSceneOne1", new object[0]);
        }

        /// <summary>
        /// Both texts get opacity 1 back, undoing any title fade-out. The second line stays hidden
        /// until RunSceneOne2 shows it 1.5 seconds later.
        /// </summary>
        public void RunSceneOne1()
        {
            m_defaultSongType = SongType.IntroCutscene;
            this.PlayMusic(m_defaultSongType);

            m_kingDeadText.Opacity = 1;
            m_prometheusFallenText.Opacity = 1;
            m_prometheusFallenText.Visible = false;

            //Each text object controls its own position. Need to move it up.
            m_kingDeadText.Text = LocaleBuilder.getString("LOC_ID_CUTSCENE_GAME_INTRO_1", m_kingDeadText);
            m_prometheusFallenText.Text = LocaleBuilder.getString("LOC_ID_CUTSCENE_GAME_INTRO_2", m_prometheusFallenText);
            m_kingDeadText.Visible = true;

            GameController.soundManager.PlayEvent("event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_kingfall", false, false);
            Tween.RunFunction(1.5f, this, "RunSceneOne2", new object[0]);
        }

        public void RunSceneOne2()
        {
            m_prometheusFallenText.Visible = true;
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_promdead", false, false);

            // Embers wait 5 seconds and then drift for a random 15 to 20 seconds, by a random
            // offset of -150 to 150 in X and -200 to -100 in Y.
            for (int i = 0; i < m_emberLayer.count; i++)
            {
                Tween.By(m_emberLayer.values[i], RNG.get(703).RandomFloat(15, 20), Quad.EaseInOut, "delay", 5, "X", RNG.get(704).RandomFloat(-150, 150), "Y", RNG.get(705).RandomFloat(-200, -100));
            }

            float leafSpeed = 9f;
            float leaffallSpeed = 2500f;

            Easing easeType = Quad.EaseIn;
            // Tween.By adds offsets to the current values, so every leaf and the crown fall 2500
            // units over 9 seconds with their own sideways drift and spin.
            Tween.By(m_leaf1, leafSpeed, easeType, "Y", leaffallSpeed, "Rotation", -120, "X", 10);
            Tween.By(m_leaf2, leafSpeed, easeType, "Y", leaffallSpeed, "Rotation", 80, "X", -50);
            Tween.By(m_leaf3, leafSpeed, easeType, "Y", leaffallSpeed, "X", 20);
            Tween.By(m_leaf4, leafSpeed, easeType, "Y", leaffallSpeed, "X", 30);
            Tween.By(m_leaf5, leafSpeed, easeType, "Y", leaffallSpeed, "X", 10, "Rotation", 80);

            Tween.By(m_crown, leafSpeed, easeType, "Y", leaffallSpeed, "Rotation", 30, "ScaleX", -0.5f, "ScaleY", -0.5f);
            Tween.By(m_crownAura, leafSpeed, easeType, "Y", leaffallSpeed);

            //Zoom out.
            Tween.By(Camera, 12.0f, Quad.EaseInOut, "delay", 1f, "Y", (2540 - 1340));

            // Relative opacity of -1 takes each line from 1 to 0 while it rises 10 units; the
            // second line starts 0.2 seconds later.
            Tween.By(m_kingDeadText, 1f, Quad.EaseIn, "delay", 2f, "Opacity", -1, "Y", -10);
            Tween.By(m_prometheusFallenText, 1f, Quad.EaseIn, "delay", 2.2f, "Opacity", -1, "Y", -10);
            Tween.To(m_blackBG, 3f, Quad.EaseIn, "Opacity", 0);


            //We're calculating speed here - just to make sure all the text is revealed by the end.
            m_dummyText.Text = LocaleBuilder.getString("LOC_ID_CUTSCENE_GAME_INTRO_3", m_dummyText);
            // The speed is fixed here and stored in the argument array, so the later reuse of
            // m_dummyText for other keys does not change this narration.
            float speed = m_dummyText.CalculateTypewritingSpeed(3.05f);

            Tween.RunFunction(5f, this, "StartNarration", new object[] { "LOC_ID_CUTSCENE_GAME_INTRO_3", true, speed });
            Tween.RunFunction(7, this, "RunSceneTwo1", new object[0]);

            Tween.RunFunction(2.0f, GameController.soundManager, "PlayEvent", "event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_crownfall", false, false);
            // Playing the sound through RunFunction with zero delay hands it to the tween
            // scheduler instead of playing it right away.
            Tween.RunFunction(0, GameController.soundManager, "PlayEvent", "event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_battle_amb", false, false);
        }

        /// <summary>
        /// Over 6 seconds every fighter drifts by a small relative offset. Each shot sprite gets
        /// the same offset as its owner (Scorpion and ScorpionShot, Minitaur1 and Minitaur3 and
        /// their shots, Hexxer and HexxerEffect), so they stay lined up.
        /// </summary>
        public void RunSceneTwo1()
        {
            float sceneTwoSpeed = 6f;
            Easing easeType = Quad.EaseInOut;

            //Start fighting sequence.
            Tween.By(GetObjByName("Grenade3"), sceneTwoSpeed, easeType, "X", 30,                  "Y", -50);
            Tween.By(GetObjByName("Scorpion"), sceneTwoSpeed, easeType, "X", 40,                  "Y", -50);
            Tween.By(m_scorpionShot, sceneTwoSpeed, easeType,           "X", 40,                  "Y", -50);
            Tween.By(GetObjByName("Wheel"), sceneTwoSpeed, easeType,    "X", 20,                  "Y", -50);
            Tween.By(GetObjByName("Grenade2"), sceneTwoSpeed, easeType, "X", -35,                 "Y", -20);
            Tween.By(GetObjByName("Grenade1"), sceneTwoSpeed, easeType, "X", 30,                  "Y", -25, "Rotation", 5);
            Tween.By(GetObjByName("Minotaur"), sceneTwoSpeed, easeType, "Y", -30,                 "X", -50);
            Tween.By(GetObjByName("Minitaur3"), sceneTwoSpeed, easeType,"Y", -30);
            Tween.By(m_minitaurShot3, sceneTwoSpeed, easeType,          "Y", -30);

            Tween.By(GetObjByName("Minitaur1"), sceneTwoSpeed, easeType,"Y", -40);
            Tween.By(m_minitaurShot1, sceneTwoSpeed, easeType,          "Y", -40);

            Tween.By(GetObjByName("Minitaur2"), sceneTwoSpeed, easeType,"X", 50,                  "Y", -20);

            //Scale to show up.
            Tween.To(GetObjByName("HexxerExplosion"), 2f, easeType, "delay", 2,                   "ScaleX", 1, "ScaleY", 1);

            Tween.By(GetObjByName("Leech1"), sceneTwoSpeed, easeType,   "Y", -40,                 "X", -60, "ScaleX", 0.5f, "ScaleY", 0.5f);
            Tween.By(GetObjByName("Leech2"), sceneTwoSpeed, easeType,   "Y", -40);
            Tween.By(GetObjByName("Leech3"), sceneTwoSpeed, easeType,   "Y", -40);

            Tween.By(GetObjByName("Hexxer"), sceneTwoSpeed, easeType,   "Y", -60);
            Tween.By(GetObjByName("HexxerEffect"), sceneTwoSpeed, easeType, "Y", -60);

            Tween.By(GetObjByName("Smoke1"), sceneTwoSpeed, easeType,   "Y", -20,                 "ScaleX", 0.25f, "ScaleY", 0.25f);

            //Run smoke bomb animations here.
            Tween.RunFunction(2.0f, m_scorpionShot, "PlayAnimation", new object[] { false, false });
            Tween.RunFunction(4.0f, m_scorpionShot, "PlayAnimation", new object[] { false, false });
            Tween.RunFunction(5.8f, m_scorpionShot, "PlayAnimation", new object[] { false, false });
            Tween.RunFunction(7.1f, m_scorpionShot, "PlayAnimation", new object[] { false, false });
            Tween.RunFunction(7.9f, m_scorpionShot, "PlayAnimation", new object[] { false, false });

            Tween.RunFunction(4.5f, m_minitaurShot3, "PlayAnimation", new object[] { false, false });
            Tween.RunFunction(5.0f, m_minitaurShot3, "PlayAnimation", new object[] { false, false });
            Tween.RunFunction(5.5f, m_minitaurShot3, "PlayAnimation", new object[] { false, false });
            Tween.RunFunction(6.0f, m_minitaurShot3, "PlayAnimation", new object[] { false, false });

            Tween.RunFunction(4.25f, m_minitaurShot1, "PlayAnimation", new object[] { false, false });
            Tween.RunFunction(4.75f, m_minitaurShot1, "PlayAnimation", new object[] { false, false });
            Tween.RunFunction(6.25f, m_minitaurShot1, "PlayAnimation", new object[] { false, false });
            Tween.RunFunction(6.75f, m_minitaurShot1, "PlayAnimation", new object[] { false, false });
            Tween.RunFunction(7f, m_minitaurShot1, "PlayAnimation", new object[] { false, false });

            //Set up explosion animations here.
            Tween.RunFunction(3.0f, m_explosionArray[0], "PlayAnimation", new object[] { false, false });
            Tween.RunFunction(4.0f, m_explosionArray[1], "PlayAnimation", new object[] { false, false });
            Tween.RunFunction(4.5f, m_explosionArray[2], "PlayAnimation", new object[] { false, false });
            Tween.RunFunction(5.0f, m_explosionArray[3], "PlayAnimation", new object[] { false, false });
            Tween.RunFunction(6.7f, m_explosionArray[4], "PlayAnimation", new object[] { false, false });

            Tween.RunFunction(7.2f, m_explosionArray[0], "PlayAnimation", new object[] { false, false });
            Tween.RunFunction(8.0f, m_explosionArray[1], "PlayAnimation", new object[] { false, false });

            //Pause here to explain what's happening
            m_dummyText.Text = LocaleBuilder.getString("LOC_ID_CUTSCENE_GAME_INTRO_4", m_dummyText);
            float speed = m_dummyText.CalculateTypewritingSpeed(2.6f);
            Tween.RunFunction(2.5f, this, "StartNarration", new object[] { "LOC_ID_CUTSCENE_GAME_INTRO_4", false, speed });
            // Narration is hidden at 7 seconds, one second before scene three takes over at 8.
            Tween.RunFunction(7, this, "HideNarration", new object[0]);

            Tween.RunFunction(8, this, "RunSceneThree1", new object[0]);
        }

        public void RunSceneThree1()
        {
            // Starts the battle-end sound and the looping ruins ambience, which RunSceneFour1
            // stops.
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_battle_end");

            //Burning embers scatter.
            PlayRuinsAmbience();

            float sceneThreeSpeed = 2f;
            Easing easeType = Quad.EaseInOut;

            for (int i = 0; i < m_darkEmberLayer.count; i++)
            {
                // Dark embers drift left by 200 to 300 units over a random 15 to 20 seconds, with
                // no delay.
                Tween.By(m_darkEmberLayer.values[i], RNG.get(709).RandomFloat(15, 20), Quad.EaseInOut, "delay", 0, "X", RNG.get(710).RandomFloat(-300, -200), "Y", RNG.get(711).RandomFloat(-50, 50));
            }

            //Leaves dissapear in the wind.
            for (int i = m_scene3LayerIndex + 1; i < m_scene6LayerIndex; i++)
            {
                LayerList layer = m_layerArray[i];

                for (int j = 0; j < layer.count; j++)
                {
                    Tween.To(layer.values[j], sceneThreeSpeed, easeType, "Opacity", 0);
                }
            }
            // The ID-7 layer that Initialize made transparent now fades in to full opacity.
            LayerList frontLayer = m_layerArray[m_scene3FrontLayerIndex];

            for (int i = 0; i < frontLayer.count; i++)
            {
                Tween.To(frontLayer.values[i], sceneThreeSpeed, Quad.EaseOut, "Opacity", 1);
            }

            //Narration
            m_dummyText.Text = LocaleBuilder.getString("LOC_ID_CUTSCENE_GAME_INTRO_5", m_dummyText);
            float speed = m_dummyText.CalculateTypewritingSpeed(3.35f);
            Tween.RunFunction(2.5f, this, "StartNarration", new object[] { "LOC_ID_CUTSCENE_GAME_INTRO_5", true, speed });

            m_dummyText.Text = LocaleBuilder.getString("LOC_ID_CUTSCENE_GAME_INTRO_6", m_dummyText);
            speed = m_dummyText.CalculateTypewritingSpeed(4.65f);
            Tween.RunFunction(9.5f, this, "StartNarration", new object[] { "LOC_ID_CUTSCENE_GAME_INTRO_6", false, speed });

            m_dummyText.Text = LocaleBuilder.getString("LOC_ID_CUTSCENE_GAME_INTRO_7", m_dummyText);
            speed = m_dummyText.CalculateTypewritingSpeed(5.65f);
            Tween.RunFunction(17f, this, "StartNarration", new object[] { "LOC_ID_CUTSCENE_GAME_INTRO_7", false, speed });

            //Pan Right
            Tween.By(Camera, 20f, Quad.EaseIn, "delay", 4f, "X", 1360);

            //Fade out with black.
            Tween.To(m_blackBG, 2f, Quad.EaseIn, "delay", 21f, "Opacity", 1);

            Tween.RunFunction(23.5f, this, "HideNarration", new object[0]);
            Tween.RunFunction(25.5f, this, "RunSceneFour1", new object[0]);
        }

        /// <summary>
        /// Runs while the black background is still opaque from scene three, so the text appears
        /// over black.
        /// </summary>
        public void RunSceneFour1()
        {
            StopRuinsAmbience();

            m_kingDeadText.Text = LocaleBuilder.getString("LOC_ID_CUTSCENE_GAME_INTRO_8", m_kingDeadText);
            // The earlier relative fade already moved this text up 10 units, so it goes from 220
            // to 210 and now to 200; the second line goes from 290 to 280 and then to 270 in
            // RunSceneFour2.
            m_kingDeadText.Y -= 10f;
            m_kingDeadText.Opacity = 1f;
            m_kingDeadText.Visible = true;

            GameController.soundManager.PlayEvent("event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_wemust", false, false);
            Tween.RunFunction(1f, this, "RunSceneFour2", new object[0]);
        }

        public void RunSceneFour2()
        {
            //Move camera to scene 5.
            Camera.Position = m_scene5Pos;

            //Pull up text
            m_prometheusFallenText.Text = LocaleBuilder.getString("LOC_ID_CUTSCENE_GAME_INTRO_9", m_prometheusFallenText);
            m_prometheusFallenText.Y -= 10f;
            m_prometheusFallenText.Opacity = 1f;
            m_prometheusFallenText.Visible = true;

            GameController.soundManager.PlayEvent("event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_beforethis", false, false);
            Tween.By(m_kingDeadText, 1f, Quad.EaseIn, "delay", 2f, "Opacity", -1, "Y", -10);
            Tween.By(m_prometheusFallenText, 1f, Quad.EaseIn, "delay", 2.2f, "Opacity", -1, "Y", -10);

            //Show flame
            Tween.To(m_s04Flame, 1f, Tween.EaseNone, "delay", 1f, "Opacity", 1);

            Tween.To(m_blackBG, 1f, Tween.EaseNone, "delay", 3f, "Opacity", 0);
            Tween.To(m_s04Flame, 1f, Tween.EaseNone, "delay", 3.5f, "Opacity", 0);

            Tween.RunFunction(3.5f, this, "RunSceneFive1", new object[0]);

            // This turns on the glow pulse in Draw for the campfire scene.
            m_runningScene5 = true;
        }

        public void RunSceneFive1()
        {
            PlayForestNightAmbience();
            PlayCampfireAmbience();

            //Zoom in.
            Tween.By(Camera, 10.0f, Quad.EaseInOut, "X", -100, "Zoom", 0.75f);

            //Let's give our characters quotes.
            m_dummyText.Text = LocaleBuilder.getString("LOC_ID_CUTSCENE_GAME_INTRO_10", m_dummyText);
            float speed = m_dummyText.CalculateTypewritingSpeed(3.15f);
            Tween.RunFunction(2.0f, this, "StartNarration", new object[] { "LOC_ID_CUTSCENE_GAME_INTRO_10", true, speed });

            m_dummyText.Text = LocaleBuilder.getString("LOC_ID_CUTSCENE_GAME_INTRO_11", m_dummyText);
            // This line reveals in 1.9 seconds starting at 6, and the narration hides at 9
            // seconds.
            speed = m_dummyText.CalculateTypewritingSpeed(1.9f);
            Tween.RunFunction(6.0f, this, "StartNarration", new object[] { "LOC_ID_CUTSCENE_GAME_INTRO_11", false, speed });

            Tween.RunFunction(9.0f, this, "HideNarration", new object[0]);

            Tween.RunFunction(10.5f, this, "RunSceneSix1", new object[0]);
        }

        /// <summary>
        /// Swaps the night and campfire ambience for the grasslands loop. Clearing m_runningScene5
        /// stops the glow pulse, leaving the glows at their last opacity.
        /// </summary>
        public void RunSceneSix1()
        {
            StopForestNightAmbience();
            StopCampfireAmbience();

            PlayForestAmbience();

            m_runningScene5 = false;

            // The layer right after the ID-6 layer is faded out over half a second.
            LayerList layer = m_layerArray[m_scene6LayerIndex + 1];

            //Fade out embers in scene 5
            for (int j = 0; j < layer.count; j++)
            {
                Tween.To(layer.values[j], 0.5f, Tween.EaseNone, "Opacity", 0);
            }

            //Zoom to Scene 6.
            Tween.To(Camera, 4.0f, Quad.EaseInOut, "delay", 0.5f, "Zoom", 1);
            Tween.By(Camera, 4.0f, Quad.EaseInOut, "delay", 0.5f, "X", 100);

            // After a 2.5-second delay the throw container moves up and to the left, and its
            // second child tilts by -15 degrees over the same 2 seconds.
            Tween.By(m_tankThrowContainer, 2f, Quad.EaseOut, "delay", 2.5f, "X", -138, "Y", -373);
            Tween.By(m_tankThrowContainer.GetChildAt(1), 2f, Quad.EaseInOut, "delay", 2.5f, "Rotation", -15);

            Tween.RunFunction(4.5f, this, "RunSceneSix2", new object[0]);
        }

        public void RunSceneSix2()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Cut Scenes/Intro/sfx_cutscene_intro_meow");

            // Throw and cat sprites are made visible at opacity 0 so that they can fade in instead
            // of popping.
            m_tankThrowSprite.Visible = true;
            m_tankThrowSprite.Opacity = 0;
            
            m_cat.Visible = true;
            m_cat.Opacity = 0;

            m_cat2.Visible = true;
            m_cat2.Opacity = 0;


            // Cross-fades the container out and the single throw sprite in over half a second.
            Tween.To(m_tankThrowContainer, 0.5f, Tween.EaseNone, "Opacity", 0);
            Tween.To(m_tankThrowSprite, 0.5f, Tween.EaseNone, "Opacity", 1);

            // Both cats follow a relative Bezier curve through (-150, -200) to (-300, -50) over
            // 1.5 seconds, while shrinking to zero scale and turning -130 degrees.
            Vector2 midPoint = new Vector2(-150, -200);
            Vector2 endPoint = new Vector2(-300, -50);

            Tween.To(m_cat, 0.5f, Tween.EaseNone, "Opacity", 1);
            // The first cat reaches opacity 1 at 0.5 seconds and then settles to 0.4; the second
            // cat snaps to 1 at 0.5 seconds through a zero-length tween.
            Tween.To(m_cat, 0.5f, Tween.EaseNone, "delay", 0.5f, "Opacity", 0.4f);
            Tween.To(m_cat, 1.5f, Tween.EaseNone, "ScaleX", 0, "ScaleY", 0);
            Tween.By(m_cat, 1.5f, Tween.EaseNone, "Rotation", -130);
            Tween.BezierBy(m_cat, 1.5f, false, midPoint, endPoint);

            Tween.To(m_cat2, 0.0f, Tween.EaseNone, "delay", 0.5f, "Opacity", 1);
            Tween.To(m_cat2, 1.5f, Tween.EaseNone, "ScaleX", 0, "ScaleY", 0);
            Tween.By(m_cat2, 1.5f, Tween.EaseNone, "Rotation", -130);
            Tween.BezierBy(m_cat2, 1.5f, false, midPoint, endPoint);

            //Let's give our characters quotes.
            m_dummyText.Text = LocaleBuilder.getString("LOC_ID_CUTSCENE_GAME_INTRO_12", m_dummyText);
            // A 1.05-second reveal starts at once, so it finishes before HideNarration runs at 2
            // seconds.
            float speed = m_dummyText.CalculateTypewritingSpeed(1.05f);
            Tween.RunFunction(0.0f, this, "StartNarration", new object[] { "LOC_ID_CUTSCENE_GAME_INTRO_12", true, speed });

            Tween.RunFunction(2.0f, this, "HideNarration", new object[0]);
            Tween.RunFunction(3.0f, this, "RunSceneSix3", new object[0]);
        }

        public void RunSceneSix3()
        {
            m_tankStandSprite.Visible = true;
            m_tankStandSprite.Opacity = 0;

            m_engineerStandSprite.Visible = true;
            m_fighterStandSprite.Visible = true;
            m_sniperStandSprite.Visible = true;

            // The three stand sprites start 500 units lower, then spring back by -500 with a small
            // overshoot, at delays of 0.5, 0.6 and 0.75 seconds.
            float yOffset = 500f;
            m_engineerStandSprite.Y += yOffset;
            m_fighterStandSprite.Y += yOffset;
            m_sniperStandSprite.Y += yOffset;

            Easing slamIn = Back.EaseOutSmall;
            Tween.To(m_tankThrowSprite, 0.25f, Tween.EaseNone, "Opacity", 0);
            // The tank's throw pose cross-fades to its standing pose over 0.25 seconds.
            Tween.To(m_tankStandSprite, 0.25f, Tween.EaseNone, "Opacity", 1);

            Tween.By(m_engineerStandSprite, 0.7f, slamIn, "delay", 0.5f, "Y", -yOffset);
            Tween.By(m_sniperStandSprite, 0.7f, slamIn, "delay", 0.6f, "Y", -yOffset);
            Tween.By(m_fighterStandSprite, 0.7f, slamIn, "delay", 0.75f, "Y", -yOffset);

            //Let's give our characters quotes.
            m_dummyText.Text = LocaleBuilder.getString("LOC_ID_CUTSCENE_GAME_INTRO_13", m_dummyText);
            float speed = m_dummyText.CalculateTypewritingSpeed(4.80f);
            Tween.RunFunction(1.5f, this, "StartNarration", new object[] { "LOC_ID_CUTSCENE_GAME_INTRO_13", true, speed });

            // The 4.8-second reveal starts at 1.5 seconds and ends at 6.3, leaving time before
            // EndCutscene runs at 9 seconds.
            Tween.RunFunction(9f, this, "EndCutscene", new object[0]);
        }

        /// <summary>
        /// Every active player is marked as having finished the intro. The host's stage is set only
        /// when a host exists, and then the first level is loaded for the host controller.
        /// </summary>
        public override void EndCutscene()
        {
            StopForestAmbience();
            PlayerObj host = Game.PlayerManager.hostPlayer;

            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                Game.PlayerManager.activePlayerArray[i].newGameIntroComplete = true;
            }

            Game.ScreenManager.stageFakeName = "LOC_ID_LEVEL_NAME_W01_01";

            if (host != null)
            {
                host.currentStage = "Level_W01_01";
            }

            //Load the level
            Game.ScreenManager.LoadScreen("Level_W01_01", hostControllerIndex);
        }

        public void StartNarration(string locString, bool fadeInBG, float speed)
        {
            // Stops any running tween on the text, such as a HideNarration fade. Without this,
            // that tween would fight the position and opacity reset below.
            Tween.StopAllContaining(m_narrationText, false);
            // Puts back the Y of 470 and opacity of 1 that HideNarration's relative tween changed
            // by -10 and -1.
            m_narrationText.Y = 470;
            m_narrationText.Opacity = 1;

            // Only narrations that open a new passage fade the backdrop in again; follow-up lines
            // keep the backdrop already shown.
            if (fadeInBG == true)
            {
                Tween.StopAllContaining(m_narrationBG, false);
                m_narrationBG.Y = m_narrationText.Y + 15;
                m_narrationBG.Opacity = 0;
                Tween.To(m_narrationBG, 0.5f, Tween.EaseNone, "Opacity", 1);
            }

            m_narrationText.Text = LocaleBuilder.getString(locString, m_narrationText);
            m_narrationText.StartTypewriting(speed);

            // The typing loop starts after typewriting begins; the character handler and Update
            // then manage it.
            PlayTypewriterEvent();
        }

        /// <summary>
        /// Relative tweens take the text from opacity 1 to 0 and raise it 10 units, while the
        /// backdrop fades to 0.
        /// </summary>
        public void HideNarration()
        {
            //Let's make it fade away, but with a little bit of vertical movement first.
            Tween.By(m_narrationText, .5f, Quad.EaseIn, "Opacity", -1, "Y", -10);
            Tween.To(m_narrationBG, 0.5f, Tween.EaseNone, "Opacity", 0);
        }

        public override void Update(float elapsedSeconds)
        {
            // Runs once typing has finished. The completion sound plays only while the loop is
            // flagged; if the last character handled was punctuation, the flag is already clear
            // and no completion sound plays.
            if (m_typewriterSFXPlaying == true && m_narrationText.isTypewriting == false)
            {
                StopTypewriterEvent(true);
            }
            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// Each Play method stops its previous instance immediately before starting a new one, so
        /// repeated calls never stack loops. Each Stop method clears its stored handle.
        /// </summary>
        public void PlayForestNightAmbience()
        {
            StopForestNightAmbience(STOP_MODE.IMMEDIATE);

            //Let's play the ambient "Crickets" sound effect.
            m_forestNightEvent = GameController.soundManager.PlayEvent("event:/SFX/Environments/Forest/sfx_env_forest_night");
        }

        public void StopForestNightAmbience(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            //Let's stop the ambient "Crickets" sound effect.
            GameController.soundManager.StopEvent(m_forestNightEvent, stopMode);
            m_forestNightEvent = null;
        }

        public void PlayForestAmbience()
        {
            StopForestAmbience(STOP_MODE.IMMEDIATE);

            m_forestMorningEvent = GameController.soundManager.PlayEvent("event:/SFX/Environments/Grasslands/sfx_env_grasslands");
        }

        public void StopForestAmbience(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_forestMorningEvent, stopMode);

            m_forestMorningEvent = null;
        }

        public void PlayCampfireAmbience()
        {
            StopCampfireAmbience(STOP_MODE.IMMEDIATE);

            m_campfireEvent = GameController.soundManager.PlayEvent("event:/SFX/Props/FirePit/sfx_prop_campfire", null);
        }

        public void StopCampfireAmbience(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_campfireEvent, stopMode);
            m_campfireEvent = null;
        }

        public void PlayRuinsAmbience()
        {
            StopRuinsAmbience(STOP_MODE.IMMEDIATE);

            m_ruinsEvent = GameController.soundManager.PlayEvent("event:/SFX/Environments/City/sfx_env_coldcity");
        }

        public void StopRuinsAmbience(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_ruinsEvent, stopMode);
            m_ruinsEvent = null;
        }

        /// <summary>
        /// Draws each layer in the range on its own. The layer with ID 9 goes through the heat-wave
        /// pass: it is drawn alone into m_heatWaveRT, and that texture is drawn to the screen with
        /// the global shader. The previous render target is restored afterwards.
        /// </summary>
        protected override void DrawStaticObjs(int startLayerIndex, int endLayerIndex, float elapsedSeconds, LayerList[] layers = null)
        {
            int oldcount = m_singleLayerArray_count;

            RenderTarget2D oldTarget = Camera.currentRenderTarget;

            if (layers == null)
            {
                layers = m_layerArray;
            }

            // Heat-wave settings are set on every call, before any layer is drawn.
            Game.shaderManager.SetHeatWaveProperties(10, 5, 0.005f, true);

            for (int i = startLayerIndex; i <= endLayerIndex; i++)
            {
                LayerList layer = layers[i];

                if (layer.layerID == 9)
                {
                    m_singleLayerArray[0] = layer;
                    m_singleLayerArray_count = 1;

                    float parallaxX = layer.parallaxX;
                    float parallaxY = layer.parallaxY;
                    // The wave offset follows the camera's move from its start, scaled by how much
                    // the layer does not scroll, in screen units. Example: a 480-unit move right
                    // on a layer with parallax 0.5 gives 480 * 0.5 = 240, and 240 / 960 = 0.25 in
                    // X.
                    float xSideDis = Camera.RelTopLeftCorner.X - m_cameraStartingPos.X;
                    float ySideDis = Camera.RelTopLeftCorner.Y - m_cameraStartingPos.Y;
                    xSideDis *= (1f - parallaxX);
                    ySideDis *= (1f - parallaxY);

                    Vector3 wavePosition = new Vector3(xSideDis / 960, ySideDis / 540, Camera.Zoom);

                    Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(wavePosition);

                    Camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                    // Cleared to transparent so that only this layer's pixels are distorted and
                    // blended over the layers drawn before it.
                    Camera.GraphicsDevice.Clear(Color.Transparent);
                    base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);
                    Camera.GraphicsDevice.SetRenderTarget(oldTarget);

                    // The heat-wave shader is turned on only for this one full-screen draw and
                    // turned off right after.
                    Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);

                    Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader);
                    Camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);
                    Camera.End();

                    Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, false);
                }
                else
                {
                    base.DrawStaticObjs(i, i, elapsedSeconds, layers);
                }
            }

            //Clear the array.
            for (int i = m_singleLayerArray_count; i < oldcount; i++)
            {
                m_singleLayerArray[i] = null;
            }
        }

        public override void Draw(float elapsedSeconds)
        {
            // The black quad is drawn before the scene and scaled by startingFade, so at 1 it is
            // fully opaque, and later draws then appear over it.
            m_totalElapsedSeconds += elapsedSeconds;
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black * startingFade);
            Camera.End();

            base.Draw(elapsedSeconds);

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);

            m_kingDeadText.Draw(Camera, elapsedSeconds);
            m_prometheusFallenText.Draw(Camera, elapsedSeconds);

            Camera.End();

            if (m_runningScene5 == true)
            {
                // Pulses between 0.3 and 1.0 as 0.3 + 0.7 * |sin(4t)|, repeating every pi/4 (about
                // 0.785) seconds. At t = pi/8 (about 0.39 s) it peaks at 1.0. The values are set
                // after base.Draw, so they show on the next frame.
                m_s05Glow.Opacity = 0.3f + (float)(0.7f * Math.Abs(Math.Sin(m_totalElapsedSeconds * 4f)));
                m_s05TankGlow.Opacity = m_s05Glow.Opacity;
            }

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);

            // Narration backdrop, narration text and flame are drawn last, so they appear above
            // the scene and the title text.
            m_narrationBG.Draw(Camera, elapsedSeconds);
            m_narrationText.Draw(Camera, elapsedSeconds);

            m_s04Flame.Draw(Camera, elapsedSeconds);
            Camera.End();
        }

        public override void Dispose()
        {
            // The IsDisposed check keeps a second call from disposing or stopping anything twice.
            if (!this.IsDisposed)
            {
                m_kingDeadText.Dispose();
                m_kingDeadText = null;
                m_prometheusFallenText.Dispose();
                m_prometheusFallenText = null;

                m_leaf1 = null;
                m_leaf2 = null;
                m_leaf3 = null;
                m_leaf4 = null;
                m_leaf5 = null;
                m_crown = null;
                m_crownAura = null;

                m_blackBG = null;
                m_narrationText.Dispose();
                m_narrationText = null;

                m_emberLayer = null;
                m_darkEmberLayer = null;

                m_minitaurShot1 = null;
                m_scorpionShot = null;
                m_minitaurShot3 = null;

                for (int i = 0; i < m_explosionArray_count; i++)
                {
                    m_explosionArray[i] = null;
                }
                m_explosionArray_count = 0;
                m_explosionArray = null;

                m_s04Flame = null;

                m_s05Glow = null;
                m_s05TankGlow = null;
                m_tankThrowContainer = null;

                m_cat = null;
                m_cat2 = null;
                m_tankThrowSprite = null;
                m_engineerStandSprite = null;
                m_fighterStandSprite = null;
                m_sniperStandSprite = null;

                // Sound instances are stopped immediately rather than faded, before their handles
                // are dropped.
                this.StopTypewriterEvent(false, STOP_MODE.IMMEDIATE);
                m_typewriterSFXEvent = null;

                StopCampfireAmbience(STOP_MODE.IMMEDIATE);
                m_campfireEvent = null;

                StopForestNightAmbience(STOP_MODE.IMMEDIATE);
                m_forestNightEvent = null;

                StopForestAmbience(STOP_MODE.IMMEDIATE);
                m_forestMorningEvent = null;

                StopRuinsAmbience(STOP_MODE.IMMEDIATE);
                m_ruinsEvent = null;

                // The render target holds GPU memory, so it is disposed explicitly before
                // base.Dispose runs.
                m_heatWaveRT.Dispose();
                m_heatWaveRT = null;

                for (int i = 0; i < m_singleLayerArray_count; i++)
                {
                    m_singleLayerArray[i] = null;
                }
                m_singleLayerArray_count = 0;
                m_singleLayerArray = null;

                base.Dispose();
            }
        }
    }
}
