/*
 * Shows a transition over a snapshot of the previous screen while the next screen's content and
 * level data load in small time-sliced steps. LoadScreenType makes this the only screen and queues
 * BeginLoading as a coroutine on a static queue, which LoadProgress advances within a per-call
 * millisecond budget. OnEnter starts the chosen transition: sliding corner plates with an optional
 * quote card, a colour fade, or a cloud zoom. Its tweens set m_transitionInComplete, and
 * BeginLoading sets m_loadingComplete once the target screen is initialized. Update waits for
 * those flags and then either calls EndLoading directly or, with networking enabled, exchanges a
 * sync value so the lobby master broadcasts when to continue. EndLoading places the loaded screen
 * at this screen's index and plays the matching transition out, which ends by removing the loading
 * screen.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Diagnostics;

using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using CDGCore;
using JalmeVik;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;

namespace Brawler2D
{
    public class LoadingScreen : BrawlerScreen
    {
        #region Constructors

        /// <summary>
        /// Shared by every LoadingScreen instance. Only the head coroutine is ever advanced, so a
        /// later entry waits until the head has finished and been dequeued.
        /// </summary>
        private static Queue<IEnumerator<object>> currentLoadingCoroutines = new Queue<IEnumerator<object>>();
        /// <summary>
        /// Counts every MoveNext across a load and is reset in LoadScreenType; its only use here is
        /// to label slow steps in the console log.
        /// </summary>
        private static int currentStep = 0;
		/// <summary>
		/// Milliseconds of overrun carried from one LoadProgress call into the next and subtracted
		/// from that call's budget. Kept between 0 and 96 ms.
		/// </summary>
		private static long loadingDebt = 0;
        
        #endregion

        #region Members
        /// <summary>
        /// Per-call loading budget in milliseconds: integer 16 / 2 = 8, about half of a 60 Hz
        /// frame.
        /// </summary>
        const int kLoadBudget = 16 / 2;

        /// <summary>
        /// Set at the end of BeginLoading. Update needs it, together with m_networkLoadingComplete
        /// and m_transitionInComplete, before it will finish the load.
        /// </summary>
        private bool m_loadingComplete;
        /// <summary>
        /// Cleared when an in-animation starts and set by TransitionInComplete from a tween end
        /// handler or timer. While false, Draw keeps showing the captured snapshot of the previous
        /// screen.
        /// </summary>
        private bool m_transitionInComplete;
        /// <summary>
        /// Set true both in OnEnter and in NetworkLoadingComplete. PerformLoadCheck shows the quote
        /// card while it is false.
        /// </summary>
        private bool m_networkLoadingComplete;
        /// <summary>
        /// True once PaperInAnimation has run. Update then also waits for
        /// m_paperInTransitionComplete, and EndLoading drops the paper before it opens the plates.
        /// </summary>
        private bool m_quoteDisplaying;
        private bool m_paperInTransitionComplete;
        /// <summary>
        /// Stops Update from calling EndLoading a second time during the same load.
        /// </summary>
        private bool m_endLoadingCalled;
        /// <summary>
        /// Set after this client has sent its ready value over the network. It blocks the local
        /// ready check and lets the master-side check in Update run.
        /// </summary>
        private bool n_finishedLoading;
        
        /// <summary>
        /// Created by BeginLoading and handed to the screen manager in EndLoading.
        /// </summary>
        private BrawlerScreen m_screenToLoad;
        private ScreenType m_screenTypeToLoad;
        /// <summary>
        /// An empty string means the screen comes from its type alone. Otherwise it is a level name
        /// that LevelParser turns into an arena, cutscene or map screen.
        /// </summary>
        private string m_screenName;

        /// <summary>
        /// One sprite is reused for all four corner plates. Flips and a 180 rotation in LoadContent
        /// mirror it into each quadrant.
        /// </summary>
        const string kLoadingHatchAsset = "Loading_Hatch_NoSpikes_Sprite";
        private SpriteObj m_topLeftPlate;
        private SpriteObj m_topRightPlate;
        private SpriteObj m_bottomLeftPlate;
        private SpriteObj m_bottomRightPlate;

        const string kLoadingPaperBGAsset = "Loading_Paper_Sprite";
        /// <summary>
        /// Two sheets that sit behind the paper. Draw renders each one twice to give it a darker,
        /// translucent look.
        /// </summary>
        private SpriteObj m_paperBG1;
        private SpriteObj m_paperBG2;
        const string kLoadingPaperContainerAsset = "Loading_Paper_Container";
        private ContainerObj m_paper;
        private SpriteObj m_paperIcon;
        const string kLoadingPaperQuoteFont = "LoveYa35";
        const string kLoadingPaperTitleFont = "AllertaStencil35";
        private BrawlerTextObj m_loadingTitleText;
        private BrawlerTextObj m_loadingQuoteText;

        /// <summary>
        /// Cleared in OnEnter so that the first Draw of each load captures the screen once into the
        /// shader manager's spare render target.
        /// </summary>
        private bool m_screenRTCopied;
        private LoadingSlideType m_loadingSlideType;
        private LoadingTransitionType m_loadingTransitionType;

        const string kLoadingRollingCloudAsset = "Loading_RollingCloud_01";
        private ParticleObj m_cloudFront;

        /// <summary>
        /// Starting cloud scale for the zoom-in transition. The zoom-out transition starts at five
        /// times this value (10).
        /// </summary>
        const float kZoomStart = 2f;
        
        /// <summary>
        /// Extra scale applied to the snapshot in the cloud Draw path as 1 + scaleMod. Tween drives
        /// it by the string name "scaleMod", so renaming the property breaks that tween.
        /// </summary>
        public float scaleMod { get; set; }
        
        private string[] m_adviceLocIDList;

        /// <summary>
        /// Checked first in every Update. If it is set, Update throws a new exception that wraps it
        /// as a level load error.
        /// </summary>
        private Exception m_loadingException;

        public ScreenType screenToLoadType { get { return m_screenTypeToLoad; } }

        #endregion

        #region Methods
        
        public LoadingScreen(GameController game) : base(game)
        {
            hasGlobalFade = true;
            m_screenType = ScreenType.Loading;
        }

        /// <summary>
        /// Creates the transition objects in stages, yielding between them so a caller that steps
        /// the enumerator spreads the work over several steps. The IsContentLoaded guard makes a
        /// repeat load reuse the existing objects.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            if (!IsContentLoaded)
            {
                float xDist = 240f;
                float yDist = 135f;
                // Plates start at the quadrant centres: x 240 or 720, y 135 or 405.
                // ResetAnimationPositions later recomputes the same points from BaseResolution.
                m_topLeftPlate = new SpriteObj(kLoadingHatchAsset);
                m_topLeftPlate.forceDraw = true;
                m_topLeftPlate.X = xDist * 1;
                m_topLeftPlate.Y = yDist * 1;
                yield return null;
                
                m_topRightPlate = new SpriteObj(kLoadingHatchAsset);
                m_topRightPlate.forceDraw = true;
                m_topRightPlate.X = xDist * 3;
                m_topRightPlate.Y = yDist * 1;
                m_topRightPlate.Flip = SpriteEffects.FlipHorizontally;

                yield return null;
                
                m_bottomLeftPlate = new SpriteObj(kLoadingHatchAsset);
                m_bottomLeftPlate.forceDraw = true;
                m_bottomLeftPlate.X = xDist * 1;
                m_bottomLeftPlate.Y = yDist * 3;
                m_bottomLeftPlate.Flip = SpriteEffects.FlipVertically;

                yield return null;
                
                m_bottomRightPlate = new SpriteObj(kLoadingHatchAsset);
                m_bottomRightPlate.forceDraw = true;
                m_bottomRightPlate.X = xDist * 3;
                m_bottomRightPlate.Y = yDist * 3;
                // Rotating by 180 mirrors the sprite on both axes, which fills the bottom-right
                // quadrant without a separate flag.
                m_bottomRightPlate.Rotation = 180;

                yield return null;
                
                m_paper = new ContainerObj(kLoadingPaperContainerAsset);
                m_paper.forceDraw = true;
                m_paper.Position = new Vector2(BaseResolution.X/2f, BaseResolution.Y/2f);

                yield return null;
                // Child index 2 of the paper container is the icon that Update spins. This relies
                // on the child order inside the container asset.
                m_paperIcon = m_paper.GetChildAt(2) as SpriteObj;

                m_paperBG1 = new BrawlerSpriteObj(kLoadingPaperBGAsset);
                m_paperBG1.forceDraw = true;
                // The two background sheets are offset by 40 and tilted by 3 and -7 so that their
                // edges show around the paper.
                m_paperBG1.Position = new Vector2(m_paper.X + 40, m_paper.Y);
                m_paperBG1.Rotation = 3;

                yield return null;
                m_paperBG2 = new BrawlerSpriteObj(kLoadingPaperBGAsset);
                m_paperBG2.forceDraw = true;
                m_paperBG2.Position = new Vector2(m_paper.X, m_paper.Y);
                m_paperBG2.Rotation = -7;

                yield return null;
                // The title is added as a child of the paper, so its position (0, -165) is
                // relative to the paper and it moves with the card's tweens.
                m_loadingTitleText = new BrawlerTextObj(kLoadingPaperTitleFont);
                m_loadingTitleText.FontSize = 16;
				m_loadingTitleText.Text = LocaleBuilder.getString("LOC_ID_GENERAL_LOADING", m_loadingTitleText);
                m_loadingTitleText.TextAlign = TextAlign.Center;
                m_loadingTitleText.WidthAnchorAlign = WidthAlign.Center;
                m_loadingTitleText.HeightAnchorAlign = HeightAlign.Center;
                m_loadingTitleText.dropShadowOffset = new Vector2(0, 2);
                m_loadingTitleText.dropShadowColour = Color.Black * 0.4f;
                m_loadingTitleText.Position = new Vector2(0, -165);
                m_loadingTitleText.TextureColor = new Color(51, 51, 51);
                m_paper.AddChild(m_loadingTitleText);

                yield return null;
                
                m_loadingQuoteText = new BrawlerTextObj(kLoadingPaperQuoteFont);
                m_loadingQuoteText.Text = LocaleBuilder.getString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_1", m_loadingQuoteText);
                m_loadingQuoteText.TextAlign = TextAlign.Center;
                m_loadingQuoteText.WidthAnchorAlign = WidthAlign.Center;
                m_loadingQuoteText.HeightAnchorAlign = HeightAlign.Center;
                m_loadingQuoteText.TextureColor = new Color(255, 105, 38);
                // Quotes wrap at a width of 550 so that long entries stay on the card.
                m_loadingQuoteText.WordWrap = 550;
                m_loadingQuoteText.FontSize = 12;
                m_paper.AddChild(m_loadingQuoteText);

                yield return null;
                
                // The pool of localization IDs that OnEnter picks one quote from on each entry.
                m_adviceLocIDList = new string[]{
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_1",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_2",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_3",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_4",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_5",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_6",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_7",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_8",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_9",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_10",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_11",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_12",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_13",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_14",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_15",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_16",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_17",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_18",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_19",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_20",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_21",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_22",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_23",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_24",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_25",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_26",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_28",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_29",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_30",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_31",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_32",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_33",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_34",
                    "LOC_ID_LOADSCREEN_FLAVOUR_TEXT_35"
                };

                // A single rolling-cloud particle centred on the screen. The cloud transitions
                // tween its opacity and scale.
                m_cloudFront = new ParticleObj(kLoadingRollingCloudAsset, 1);
                m_cloudFront.forceDraw = true;
                m_cloudFront.position = new Vector2(BaseResolution.X/2f, BaseResolution.Y/2f);

                yield return null;
                
                // Base content is loaded last, and each of its steps is passed on to the caller as
                // one more yield.
                foreach (var c in base.LoadContent())
                { yield return null; }
            }
            yield return null;
        }

        public override void OnEnter()
        {
            // Clears effects left by the previous screen (rumble, tweens, sounds, time scale)
            // before the new transition tweens are created.
            GameController.StopAllRumble();

            Tween.StopAll(false);
            
            GameController.soundManager.Reset(false);

            GameController.timeScaleMod = 1;

            fadeOpacity = 0; //needed to prevent black screen before first fade out in loading screen

            // A fresh quote is chosen on every entry from random stream 650; the slide direction
            // below uses stream 651.
            m_loadingQuoteText.Text = LocaleBuilder.getString(m_adviceLocIDList[cs.Blit.RNG.get(650).RandomInt(0, m_adviceLocIDList.Length-1)], m_loadingQuoteText);
            
            m_networkLoadingComplete = true;
            m_quoteDisplaying = false;
            m_paperInTransitionComplete = false;
            m_loadingComplete = false;
            m_screenRTCopied = false;
            m_endLoadingCalled = false;
            // Moves the plates back to the quadrant centres and places the paper and its sheets
            // 1000 below centre. PaperInAnimation's upward tweens start from there.
            ResetAnimationPositions();
            
            switch (m_loadingTransitionType)
            {
                // Any transition type without an in-animation counts as already transitioned in.
                default:                    m_transitionInComplete = true;                  break;
                case LoadingTransitionType.PlateSlideRandom:    
                case LoadingTransitionType.PlateSlideRandomShort:    
                case LoadingTransitionType.PlateSlideRandomLong:
                {
                    // The slide direction is drawn at random from the values of LoadingSlideType.
                    m_loadingSlideType = (LoadingSlideType)cs.Blit.RNG.get(651).RandomInt(0, Enum.GetNames(typeof(LoadingSlideType)).Length);
                    PlateInAnimation();
                }
                    break;
                case LoadingTransitionType.FadeWhite:       FadeInAnimationWhite();         break;
                case LoadingTransitionType.Fade:            FadeInAnimation();              break;
                case LoadingTransitionType.CloudZoomIn:     ResetCloudInProperties();   
                                                            CloudZoomInAnimationIn();       break;
                case LoadingTransitionType.CloudZoomOut:    ResetCloudOutProperties();  
                                                            CloudZoomOutAnimationIn();      break;
            }
            
            // The base OnEnter runs after all the per-load state above has been reset.
            base.OnEnter();
        }
        /// <summary>
        /// Runs the head of the static coroutine queue, enqueuing coro first if one is given. Each
        /// call steps until the head finishes or the budget is used up. Overrun goes into
        /// loadingDebt: the new debt is min(96, max(0, elapsed + debt - 16)). For example, a 30 ms
        /// call leaves 14, so the next call skips work (14 &gt;= 8) and its debt drops back to 0.
        /// </summary>
        public static void LoadProgress(IEnumerator<object> coro = null) {
			int ms = kLoadBudget;
			if (coro != null)
            {    currentLoadingCoroutines.Enqueue(coro); }

			// With nothing queued the call does nothing, so calling it with no argument is
			// harmless.
			if (currentLoadingCoroutines.Count() == 0) {
                return; 
            }

            coro = currentLoadingCoroutines.Peek();
			
			// In replay mode the head coroutine runs to completion within one call, ignoring the
			// budget and debt, and is then dequeued. Any coroutine behind it waits for a later
			// call.
			if (Recording.replay) {
				while(coro.MoveNext()) {
                    currentStep++; 
                }
				currentLoadingCoroutines.Dequeue();
				return;
			}
			
            var stopwatch = new Stopwatch();
            stopwatch.Start();
			// When the carried debt already reaches the 8 ms budget, this call performs no step at
			// all.
			bool @continue = loadingDebt + stopwatch.ElapsedMilliseconds < ms;
            while (@continue)
            {
                var substop = new Stopwatch();
                substop.Start();
                // A finished coroutine is dequeued and the loop ends. The next queued coroutine
                // starts only on a later call.
                @continue = coro.MoveNext();
                if (!@continue) {
                    currentLoadingCoroutines.Dequeue(); 
                }
                @continue = @continue && loadingDebt + stopwatch.ElapsedMilliseconds < ms;
                
                // Logs any single step longer than (1000/60)*2 = 32 ms.
                if (substop.ElapsedMilliseconds > (1000/60)*2)
                {
                    Console.WriteLine("##### Slow: " + currentStep + " took " + substop.ElapsedMilliseconds + "ms");
                }
                substop.Restart();
                currentStep++;
            }
			// Don't accumulate debt easily
			loadingDebt = Math.Min(((1000 / 60) * 6), Math.Max(0, stopwatch.ElapsedMilliseconds + loadingDebt - (1000/60)));
        }

        /// <summary>
        /// Begins a load. It records what to load, chooses the transition, clears every screen and
        /// makes this one the only screen. It then resets the step counter and queues BeginLoading,
        /// which runs for up to the budget right away.
        /// </summary>
        public void LoadScreenType(ScreenType screenType, string screenName = "")
        {
            n_finishedLoading = false;
			m_screenTypeToLoad = screenType;
			m_screenName = screenName; 

			Tween.StopAll(false);
			
            var manager = ScreenManager as BrawlerScreenManager;
            CDGDebug.Assert(manager!=null, "LoadScreenID(). Cannot load screen. ScreenManager is not recognized as type BrawlerScreenManager");
			
            // The transition type is chosen from the target name and type before any screen is
            // removed.
            m_loadingTransitionType = Game.ScreenManager.GetLoadingTransitionType(m_screenName,m_screenTypeToLoad);
			
			Game.Camera.GraphicsDevice.Textures[0] = null;
			Game.Camera.GraphicsDevice.Textures[1] = null;
			//The purpose of applying null textures to the Graphicsdevice was to ensure 
			//that these don't remain in the last texture state before the new level is loaded.
            Game.ScreenManager.RemoveAllScreens(true);
            // Added after RemoveAllScreens, so this loading screen is the only one present while
            // loading runs.
            manager.AddScreen(this);

            currentStep = 0;
            LoadProgress(BeginLoading().GetEnumerator());
        }

        /// <summary>
        /// Runs function and reports any exception it throws through e instead of letting it
        /// propagate. e is null when the function completes.
        /// </summary>
        private void ErrorTrapExecute(Action function, out Exception e)
        {
            e = null;
            try
            {
                function();
            }
            catch (Exception newE)
            {
                e = newE;
            }
        }
		/// <summary>
		/// Marks the network side as ready. Update checks this flag together with the local loading
		/// and transition flags.
		/// </summary>
		public void NetworkLoadingComplete() {
			
			m_networkLoadingComplete = true;
		}
        /// <summary>
        /// The loading coroutine. It picks or builds the target screen, loads its content, parses
        /// level data for level-based types, and then initializes the screen. Every yield hands
        /// control back to LoadProgress so that the budget can stop the work between steps.
        /// </summary>
        public IEnumerable<object> BeginLoading()
        {
            // Cleared on each load so that the master-side check in Update can fire once more for
            // this load.
            loadDone = false;

            var manager = ScreenManager as BrawlerScreenManager;
            CDGDebug.Assert(manager != null, "BeginLoading(). Cannot load screen. ScreenManager is not recognized as type BrawlerScreenManager");
            
            Net.ResetScreenSyncValues();

            // With no name the manager supplies the screen for the type. A name combined with
            // Arena, Cutscene or Map goes through the matching LevelParser builder.
            if (m_screenName == "")
            {
                m_screenToLoad = manager.GetScreenFromType(m_screenTypeToLoad, true);
            }
            else if(m_screenName!="" && m_screenTypeToLoad == ScreenType.Arena)
            {
                m_screenToLoad = LevelParser.getArena(m_screenName, Game);
            }
            else if (m_screenName != "" && m_screenTypeToLoad == ScreenType.Cutscene)
            {
                m_screenToLoad = LevelParser.getCutscene(m_screenName, Game);
            }
            else if (m_screenName != "" && m_screenTypeToLoad == ScreenType.Map)
            {
                m_screenToLoad = LevelParser.getMapScreen(m_screenName, Game);
            }

            // The shared content manager is disposed after the target screen is chosen and before
            // its LoadContent runs.
            Game.ScreenManager.DisposeContentManager();

            CDConsole.Log("Loading ScreenType: " + manager.GetScreenNameFromType(m_screenTypeToLoad));

            var gameScreen = m_screenToLoad as BrawlerGameScreen;
            if (gameScreen != null)
            {
                // A game screen without a stage name takes the requested screen name.
                if (gameScreen.stageName == "" || gameScreen.stageName == null)
                {
                    gameScreen.stageName = m_screenName;
                }
            }

            m_loadingComplete = false;
            
            #region LOADING
            foreach (var c in m_screenToLoad.LoadContent()) { 
				yield return null;
			}

            // A non-empty levelXMLOverride replaces the file that is parsed. The content-manager
            // choice below still depends on m_screenName.
            var xmlFileName = m_screenName;
            if(gameScreen!=null && gameScreen.levelXMLOverride != "")
            { xmlFileName = gameScreen.levelXMLOverride; }

            // Only Arena, Map and Cutscene parse level data. Every other type goes straight to
            // Initialize.
            switch (m_screenTypeToLoad)
            {
                case ScreenType.Arena:
                case ScreenType.Map:
                case ScreenType.Cutscene:
                    {
                        var stygianScreen = m_screenToLoad as StygianArenaScreen;
                        if (stygianScreen != null)
                        {
                            // A Stygian screen with a template level parses the template first,
                            // with the flag set to sprites and collision hulls only. It then
                            // switches the flag to everything else before parsing its own level.
                            if (stygianScreen.templateLevel != "" && stygianScreen.templateLevel != null)
                            {
                                LevelParser.parsingFlag = LevelParser.ParsingFlag.SpritesAndCollHullsOnly;
                                foreach (var c in ParseLevelDataHelper.ParseLevelData(Game, m_screenToLoad as BrawlerGameScreen, stygianScreen.templateLevel, Game.nonDisposableContent)) { 
									yield return null;
								}
                                LevelParser.parsingFlag = LevelParser.ParsingFlag.AllButSpritesAndCollHulls;
                            }

                            // Names containing .xml or .bef are parsed with a null content
                            // manager. Other names load into Game.nonDisposableContent.
                            if (m_screenName.Contains(".xml") || m_screenName.Contains(".bef"))
                            {
                                foreach (var d in ParseLevelDataHelper.ParseLevelData(Game, m_screenToLoad as BrawlerGameScreen, xmlFileName, null)) { 
									yield return null;
								}
                            }
                            else
                            {
                                foreach (var e in ParseLevelDataHelper.ParseLevelData(Game, m_screenToLoad as BrawlerGameScreen, xmlFileName, Game.nonDisposableContent)) { 
									yield return null;
								}
                            }
                            // The parsing flag is reset so that later parses are not restricted.
                            LevelParser.parsingFlag = LevelParser.ParsingFlag.None;
                        }
                        else
                        {
                            LevelParser.parsingFlag = LevelParser.ParsingFlag.None;
                            if (m_screenName.Contains(".xml") || m_screenName.Contains(".bef"))
                            {
                                foreach (var f in ParseLevelDataHelper.ParseLevelData(Game, m_screenToLoad as BrawlerGameScreen, xmlFileName, null)) { 
									yield return null;
								}
                            }
                            else
                            {
                                foreach (var g in ParseLevelDataHelper.ParseLevelData(Game, m_screenToLoad as BrawlerGameScreen, xmlFileName, Game.nonDisposableContent)) { 
									yield return null;
								}
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            #endregion
            // Initialize runs only after content and level data are in place, and
            // m_loadingComplete is set last, so Update never ends the load on a half-built screen.
            m_screenToLoad.Initialize();
            m_screenToLoad.hostControllerIndex = hostControllerIndex;
            m_loadingComplete = true;
        }

        /// <summary>
        /// Called once by Update when every condition is met. It tells the manager loading has
        /// finished, places the loaded screen at this screen's index, and starts the transition
        /// out. Each path ends by removing this screen.
        /// </summary>
        public void EndLoading()
        {
            m_endLoadingCalled = true;

            var manager = ScreenManager as BrawlerScreenManager;
            CDGDebug.Assert(manager != null, "EndLoading(). Cannot load screen. ScreenManager is not recognized as type BrawlerScreenManager");

            CDConsole.Log("Completed Loading ScreenType: " + manager.GetScreenNameFromType(m_screenTypeToLoad));

            manager.FinishLoading();

            var currentScreenIndex = manager.IndexOf(this);
            manager.AddScreenAt(m_screenToLoad, currentScreenIndex);

			switch(m_loadingTransitionType) {
				case LoadingTransitionType.PlateSlideRandom:
                    // For PlateSlideRandom, the paper only needs to drop first if PerformLoadCheck
                    // raised it, meaning loading was not finished when the plates closed.
                    if(!m_quoteDisplaying)
                    { Tween.RunFunction(0.1f, this, "PlateOutAnimation"); }
                    else
                    { PaperOutAnimation(); }
					break;
				case LoadingTransitionType.PlateSlideRandomLong:
                    // PlateSlideRandomLong always shows the paper, so it always drops the paper
                    // before the plates open.
                    PaperOutAnimation();
					break;
				case LoadingTransitionType.PlateSlideRandomShort:
                    // PlateSlideRandomShort never shows the paper, so the plates open after a 0.1
                    // s delay.
                    Tween.RunFunction(0.1f, this, "PlateOutAnimation");
					break;
				case LoadingTransitionType.CloudZoomIn:	    CloudZoomInAnimationOut();      break;
				case LoadingTransitionType.CloudZoomOut:	CloudZoomOutAnimationOut();      break;
				default:	                                manager.RemoveScreen(this);     break; //just remove there is no transition out
			}
        }
        
        /// <summary>
        /// Puts the cloud at the centre, at scale 2 and invisible, and resets scaleMod so that the
        /// snapshot starts at normal size.
        /// </summary>
        private void ResetCloudInProperties()
        {
            scaleMod = 0;
            m_cloudFront.position = new Vector2(BaseResolution.X/2f, BaseResolution.Y/2f);
            m_cloudFront.scale = new Vector2(kZoomStart);
            m_cloudFront.opacity = 0;
        }
        /// <summary>
        /// The zoom-out transition starts with the cloud already opaque and scaled to 10, covering
        /// the screen.
        /// </summary>
        private void ResetCloudOutProperties()
        {
            scaleMod = 0;
            m_cloudFront.opacity = 1;
            m_cloudFront.scale = new Vector2(kZoomStart*5f);
            m_cloudFront.position = new Vector2(BaseResolution.X/2f, BaseResolution.Y/2f);
        }

        public void CloudZoomInAnimationIn()
        {
            m_cloudFront.tint = Color.White;
            // Level names containing this text get the cloud tinted (190, 110, 0) instead of
            // white.
            if (m_screenName.Contains("Map_World_03"))
            { m_cloudFront.tint = new Color(190, 110, 0); }

            m_transitionInComplete = false;
            // Over 0.5 s the snapshot grows from scale 1 to 1.25 while the cloud fades in and
            // scales from 2 to 10. The end handler then marks the transition as complete.
            Tween.To(this, 0.5f, Ease.Quad.EaseIn, "scaleMod", 0.25f);
            Tween.To(m_cloudFront, 0.5f, Tween.EaseNone, "opacity", 1, "scaleX", 10, "scaleY", 10);
            Tween.AddEndHandlerToLastTween(this, "TransitionInComplete");
        }
        public void CloudZoomOutAnimationIn()
        {
            m_cloudFront.tint = Color.White;
            if (m_screenName.Contains("Camp_W03"))
            { m_cloudFront.tint = new Color(190, 110, 0); }

            m_transitionInComplete = false;
            m_cloudFront.opacity = 1;
            Tween.AddEndHandlerToLastTween(this, "TransitionInComplete");
        }
        public void CloudZoomInAnimationOut()
        {
            // The cloud fades out over 0.5 s, and the loading screen is then removed through the
            // screen manager.
            Tween.To(m_cloudFront, 0.5f, Ease.Quad.EaseInOut, "opacity", 0);
            Tween.AddEndHandlerToLastTween(Game.ScreenManager, "RemoveScreen", this, false);
        }
        public void CloudZoomOutAnimationOut()
        {
            // The camera jumps to zoom 1.25 and eases back to 1 over 1 s. The screen is removed
            // when the 0.5 s cloud fade ends, so the zoom continues on the loaded screen.
            Camera.Zoom = 1.25f*1;
            Tween.To(Camera, 1f, Ease.Quad.EaseOut, "Zoom", 1);
			Tween.To(m_cloudFront, 0.5f, Ease.Quad.EaseIn, "opacity", 0);
            Tween.AddEndHandlerToLastTween(Game.ScreenManager, "RemoveScreen", this, false);
        }

        public void FadeInAnimationWhite()
        {
            globalFadeColour = Color.White;
            m_transitionInComplete = false;
            FadeScreen(0.25f, 0f, 1f);
            // The transition is marked complete on a fixed 0.5 s timer, not when the fade ends.
            Tween.RunFunction(0.5f, this, "TransitionInComplete");
        }
        public void FadeInAnimation()
        {
            globalFadeColour = Color.Black;
            m_transitionInComplete = false;
            FadeScreen(0.25f, 0f, 1f);
            Tween.RunFunction(0.5f, this, "TransitionInComplete");
        }

        /// <summary>
        /// Recomputes the rest positions from BaseResolution on every entry, because the plate and
        /// paper tweens move these objects by relative amounts.
        /// </summary>
        public void ResetAnimationPositions()
        {
            float xDist = BaseResolution.X/4f;
            float yDist = BaseResolution.Y/4f;
            m_topLeftPlate.X = xDist * 1;
            m_topLeftPlate.Y = yDist * 1;

            m_topRightPlate.X = xDist * 3;
            m_topRightPlate.Y = yDist * 1;

            m_bottomLeftPlate.X = xDist * 1;
            m_bottomLeftPlate.Y = yDist * 3;

            m_bottomRightPlate.X = xDist * 3;
            m_bottomRightPlate.Y = yDist * 3;

            m_paper.Position = new Vector2(BaseResolution.X/2f, BaseResolution.Y/2f);
            m_paper.Y += 1000;

            m_paperBG1.Position = new Vector2(m_paper.X + 40, m_paper.Y);
            m_paperBG2.Position = new Vector2(m_paper.X, m_paper.Y);
        }
        /// <summary>
        /// Slides the four plates shut. Each plate is pushed outward by the offsets and then
        /// tweened back by the same amounts over 0.15 s. Two 0.05 s bounce stages follow, and the
        /// last one marks the transition as complete.
        /// </summary>
        public void PlateInAnimation()
        {
            m_transitionInComplete = false;
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Transitions/sfx_fe_transition_doors_close");

            Easing easeMethod = Tween.EaseNone;
            var tweenDuration = 0.15f;
            var xOffset = 300f;
            var yOffset = 300f;
            var xBounce = 10f;
            var yBounce = 10f;
            
            // Horizontal moves the plates only on Y and Vertical only on X. Star uses both axes,
            // and any other value keeps the 300/300 defaults with 10 bounce.
            switch(m_loadingSlideType)
            {
                case LoadingSlideType.Horizontal:
                    xOffset = 0;
                    yOffset = 300;
                    xBounce = 0;
                    yBounce = 10;
                    break;
                case LoadingSlideType.Vertical:
                    xOffset = 500;
                    yOffset = 0;
                    xBounce = 10;
                    yBounce = 0;
                    break;
                case LoadingSlideType.Star:
                    xOffset = 500;
                    yOffset = 300;
                    xBounce = 10;
                    yBounce = 10;
                    break;
            }
            
            m_topLeftPlate.Position += new Vector2(-xOffset, -yOffset);
            m_topRightPlate.Position += new Vector2(xOffset, -yOffset);
            m_bottomLeftPlate.Position += new Vector2(-xOffset, yOffset);
            m_bottomRightPlate.Position += new Vector2(xOffset, yOffset);

            Tween.By(m_topLeftPlate, 	tweenDuration, easeMethod, "X", xOffset, "Y", yOffset);
            Tween.By(m_topRightPlate, 	tweenDuration, easeMethod, "X", -xOffset, "Y", yOffset);
            Tween.By(m_bottomLeftPlate, tweenDuration, easeMethod, "X", xOffset, "Y", -yOffset);
            Tween.By(m_bottomRightPlate,tweenDuration, easeMethod, "X", -xOffset, "Y", -yOffset);
            Tween.AddEndHandlerToLastTween(this, "PlateInAnimation2", xBounce, yBounce);

            // Runs when the plates have closed, before the bounce, to decide whether the quote
            // card should appear.
            Tween.RunFunction(tweenDuration, this, "PerformLoadCheck");
        }

        /// <summary>
        /// Moves each plate back outward by the bounce amount. PlateInAnimation3 then returns it,
        /// so the plates end exactly at their rest positions.
        /// </summary>
        public void PlateInAnimation2(float xBounce, float yBounce)
        {
            var tweenDuration = 0.05f;

            Tween.By(m_topLeftPlate, 	tweenDuration, Tween.EaseNone, "X", -xBounce, "Y", -yBounce);
            Tween.By(m_topRightPlate, 	tweenDuration, Tween.EaseNone, "X", xBounce, "Y", -yBounce);
            Tween.By(m_bottomLeftPlate, tweenDuration, Tween.EaseNone, "X", -xBounce, "Y", yBounce);
            Tween.By(m_bottomRightPlate,tweenDuration, Tween.EaseNone, "X", xBounce, "Y", yBounce);
            Tween.AddEndHandlerToLastTween(this, "PlateInAnimation3", xBounce, yBounce);
        }

        public void PlateInAnimation3(float xBounce, float yBounce)
        {
            var tweenDuration = 0.05f;

            Tween.By(m_topLeftPlate, 	tweenDuration, Tween.EaseNone, "X", xBounce, "Y", yBounce);
            Tween.By(m_topRightPlate, 	tweenDuration, Tween.EaseNone, "X", -xBounce, "Y", yBounce);
            Tween.By(m_bottomLeftPlate, tweenDuration, Tween.EaseNone, "X", xBounce, "Y", -yBounce);
            Tween.By(m_bottomRightPlate,tweenDuration, Tween.EaseNone, "X", -xBounce, "Y", -yBounce);
            Tween.AddEndHandlerToLastTween(this, "TransitionInComplete");
        }

        /// <summary>
        /// PlateSlideRandomShort never shows the quote. PlateSlideRandomLong always shows it.
        /// PlateSlideRandom shows it only when loading or networking is still in progress at this
        /// moment.
        /// </summary>
        public void PerformLoadCheck()
        {
            if(m_loadingTransitionType == LoadingTransitionType.PlateSlideRandomShort)
            { return; }

            if (!m_loadingComplete || !m_networkLoadingComplete || m_loadingTransitionType == LoadingTransitionType.PlateSlideRandomLong)
            { PaperInAnimation(); }
        }
        public void TransitionInComplete()
        {
            m_transitionInComplete = true;
        }

        /// <summary>
        /// Slides the plates back outward by the same per-direction offsets as PlateInAnimation,
        /// then removes this screen 0.05 s after they finish. The method is called by name through
        /// Tween.RunFunction.
        /// </summary>
        public void PlateOutAnimation()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Transitions/sfx_fe_transition_doors_open");
            var tweenDuration = 0.15f;


            var xOffset = 300f;
            var yOffset = 300f;

            switch(m_loadingSlideType)
            {
                case LoadingSlideType.Horizontal:
                    xOffset = 0;
                    yOffset = 300;
                    break;
                case LoadingSlideType.Vertical:
                    xOffset = 500;
                    yOffset = 0;
                    break;
                case LoadingSlideType.Star:
                    xOffset = 500;
                    yOffset = 300;
                    break;
            }
            
            Tween.By	(m_topLeftPlate, 	tweenDuration, Tween.EaseNone, "X", -xOffset, "Y", -yOffset);
            Tween.By	(m_topRightPlate, 	tweenDuration, Tween.EaseNone, "X", xOffset, "Y", -yOffset);
            Tween.By	(m_bottomLeftPlate, tweenDuration, Tween.EaseNone, "X", -xOffset, "Y", yOffset);
            Tween.By	(m_bottomRightPlate,tweenDuration, Tween.EaseNone, "X", xOffset, "Y", yOffset);
            Tween.RunFunction(tweenDuration + 0.05f, ScreenManager, "RemoveScreen", this, false);
        }

        /// <summary>
        /// Raises the paper and its two sheets by 1000 with staggered durations so that they arrive
        /// one after another.
        /// </summary>
        public void PaperInAnimation()
        {
            m_quoteDisplaying = true;
            Tween.By	(m_paperBG1, 	0.4f, Ease.Expo.EaseOut, "Y", -1000);
            Tween.By	(m_paperBG2, 	0.45f, Ease.Expo.EaseOut, "Y", -1000);
            Tween.By	(m_paper, 	0.55f, Ease.Expo.EaseOut, "Y", -1000);
            // Keeps the quote up for at least 2 s: until then Update will not finish the load.
            Tween.RunFunction(2, this, "PaperInTransitionComplete");
        }

        public void PaperInTransitionComplete()
        {
            m_paperInTransitionComplete = true;
        }

        private void PaperOutAnimation()
        {
            Tween.By	(m_paper, 	0.3f, Ease.Expo.EaseIn, "Y", 1000);
            Tween.By	(m_paperBG2, 	0.35f, Ease.Expo.EaseIn, "Y", 1000);
            Tween.By	(m_paperBG1, 	0.4f, Ease.Expo.EaseIn, "Y", 1000);
            // The plates start opening at 0.2 s, while the paper and sheets are still falling for
            // 0.3 to 0.4 s.
            Tween.RunFunction(0.2f, this, "PlateOutAnimation");
        }

        /// <summary>
        /// Set once the master has seen the sync value and broadcast it, so that the broadcast
        /// happens only once per load.
        /// </summary>
        private bool loadDone;
        
        /// <summary>
        /// Finishes the load once BeginLoading, the network flag and the transition in are all
        /// done, and the quote has shown for its minimum time. Networked games hand off to a sync
        /// handshake instead of calling EndLoading directly. The branches skip replay mode.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            if (m_loadingException != null)
            {
                throw new Exception("  Level load error.\n" + m_loadingException.Message, m_loadingException);
            }

            if(!n_finishedLoading && !Recording.replay)
            {
                if(!m_endLoadingCalled && m_loadingComplete && m_networkLoadingComplete && m_transitionInComplete)
                {
                    if(!m_quoteDisplaying || (m_quoteDisplaying && m_paperInTransitionComplete))
                    {
                        // With networking enabled, this client sends its ready value and waits.
                        // Without it, the sync slot is zeroed and the load ends at once.
                        if(BlitNet.enabled)
                        {
                            uP2P.sync_send(0);
                            n_finishedLoading = true;
                        }
                        else
                        {
                            uP2P.sync_zero(0);
                            EndLoading();
                        }
                    }
                }
            }
            
            // On the lobby master, once sync slot 0 reads true, it zeroes the slot and broadcasts
            // byte 66. It also queues the same byte to run locally on the next frame.
            if(!Recording.replay && !loadDone && n_finishedLoading && BlitNet.Lobby.IsMaster && uP2P.sync_read(0)) {
                loadDone = true;
                uP2P.sync_zero(0);
                
                BlitNet.Lobby.BroadcastOrderedByte(66);
                Net.hack_do_next_frame.Enqueue(new byte[]{66});
            }

            // The card's icon turns by 100 rotation units per second.
            m_paperIcon.Rotation += (100 * elapsedSeconds);
            
            base.Update(elapsedSeconds);
        }
        


        /// <summary>
        /// On the first frame, captures the screen as it was before this one replaced it. Until the
        /// transition in completes, that snapshot is drawn under the transition's own objects.
        /// </summary>
        public override void Draw(float elapsedSeconds)
        {
            if (!m_screenRTCopied)
            {
                m_screenRTCopied = true;
                Game.shaderManager.CloneScreen(Camera);
            }
            
			switch(m_loadingTransitionType) {
				case LoadingTransitionType.PlateSlideRandom:
				case LoadingTransitionType.PlateSlideRandomShort:
				case LoadingTransitionType.PlateSlideRandomLong:
					Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);
                        if(!m_transitionInComplete)
        					Camera.Draw(Game.shaderManager.spareRT, Vector2.Zero, Color.White);
					Camera.End();
					Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
						m_topLeftPlate.Draw(Camera, elapsedSeconds);
						m_topRightPlate.Draw(Camera, elapsedSeconds);
						m_bottomLeftPlate.Draw(Camera, elapsedSeconds);
						m_bottomRightPlate.Draw(Camera, elapsedSeconds);

						// Each sheet is drawn once in opaque black and again in translucent white
						// on top, which gives it a grey shade.
						m_paperBG1.TextureColor = Color.Black;
						m_paperBG1.Opacity = 1;
						m_paperBG1.Draw(Camera, elapsedSeconds);
						m_paperBG1.TextureColor = Color.White;
						m_paperBG1.Opacity = 0.4f;
						m_paperBG1.Draw(Camera, elapsedSeconds);

						m_paperBG2.TextureColor = Color.Black;
						m_paperBG2.Opacity = 1;
						m_paperBG2.Draw(Camera, elapsedSeconds);
						m_paperBG2.TextureColor = Color.White;
						m_paperBG2.Opacity = 0.7f;
						m_paperBG2.Draw(Camera, elapsedSeconds);

						m_paper.Draw(Camera, elapsedSeconds);
					Camera.End();
					break;
				case LoadingTransitionType.CloudZoomIn:
				case LoadingTransitionType.CloudZoomOut:
					Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);
                        if(!m_transitionInComplete)
						    Camera.Draw(Game.shaderManager.spareRT, new Vector2(BaseResolution.X, BaseResolution.Y)/2f, null, Color.White, 0f, new Vector2(BaseResolution.X, BaseResolution.Y)/2f, 1+scaleMod, SpriteEffects.None, 1);
						m_cloudFront.Draw(Camera, elapsedSeconds);
					Camera.End();
					break;
                case LoadingTransitionType.Fade:		
                case LoadingTransitionType.FadeWhite:		
                    Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);
                        if(!m_transitionInComplete)
    						Camera.Draw(Game.shaderManager.spareRT, Vector2.Zero, Color.White);
						// A full-screen quad in globalFadeColour, scaled by fadeOpacity, covers
						// the snapshot during Fade and FadeWhite transitions.
						Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, (int)BaseResolution.X, (int)BaseResolution.Y), globalFadeColour * fadeOpacity);
					Camera.End();
					break;
			}
			base.Draw(elapsedSeconds);
		}
        
        #endregion
    }
}
