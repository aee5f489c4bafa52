/*
 * Keeps the game's stack of screens, whose last entry is the active one, and drives every change
 * between them. Twelve long-lived screens are built once by the LoadContent coroutine and kept
 * from disposal. Arena, map, title, cutscene and similar screens are found on the stack or built
 * on demand by GetScreenFromType. Once the game is loaded, LoadScreen only records a request:
 * Update then calls BeginLoading, which clears the runtime managers and hands the request to the
 * loading screen, and FinishLoading ends the load and runs any title or engagement load asked for
 * meanwhile. Draw renders the visible screens into a virtual screen, blurring what lies behind
 * dialogue, wrap-up and versus screens, adds overlays and scales the result to the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tweener.Ease;
using JalmeVik;
using CDGCore;
using SpriteSystem2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Tweener;

namespace Brawler2D
{
	/// <summary>
	/// Besides the screen stack inherited from ScreenManager, this manager also holds per-stage
	/// animation states, checkpoint progress, the list of loaded spritesheets and the window
	/// display mode.
	/// </summary>
	public class BrawlerScreenManager : ScreenManager
	{
		/// <summary>
		/// Title or Engagement load that was asked for while another load was running; None means
		/// nothing is waiting. FinishLoading issues it once the current load completes.
		/// </summary>
		public ScreenType n_loadTitleScreen;

		public bool disableControllerCheck = true;
		public bool disableSignedInCheck = true;

		public bool displayXBOControllerDialog;

		private OptionsXBOScreen m_optionsXBOScreen;

		private GameController m_game;
		public LoadingScreen m_loadingScreen;

		/// <summary>
		/// The pending request (type, level name and host controller) is written by LoadScreen and
		/// read by BeginLoading on a later Update.
		/// </summary>
		private ScreenType m_screenTypeToLoad;
		
		private VirtualScreen m_virtualScreen;

		private LoadoutScreen m_loadoutScreen;
		private DialogueScreen m_dialogueScreen;
		private WrapUpScreen m_wrapUpScreen;
		private PictureScreen m_pictureScreen;
		private OptionsScreen m_optionsScreen;
		private VersusScreen m_versusScreen;
		private GetItemScreen m_getItemScreen;
		private XBOOnlineInitScreen m_XBOOnlineInitScreen;
		private BootstrapLoadoutScreen m_bootstrapLoadout;
		private NetPauseScreen m_NetPauseScreen;

		/// <summary>
		/// Set by LoadScreen once the game is loaded and cleared by BeginLoading, so a queued load
		/// starts on the next Update.
		/// </summary>
		private bool m_startScreenLoad;
		private int m_hostControllerIndex;
		private string m_levelName;

		private string m_lastStagePlayed;

		private List<string> m_stageNameList;

		/// <summary>
		/// Holds a blurred copy of everything drawn under a dialogue, wrap-up or versus screen; it
		/// is the same size as the virtual screen.
		/// </summary>
		private RenderTarget2D m_dialogueGaussianRT;

		private DisplayType m_currentDisplayType;

		/// <summary>
		/// Types listed here are the persistent screens built in LoadContent; RemoveAllScreens
		/// takes them off the stack without disposing them.
		/// </summary>
		private List<ScreenType> m_screenTypesNotToDispose;

		/// <summary>
		/// True from BeginLoading until FinishLoading; while set, LoadScreen refuses new requests.
		/// </summary>
		private bool m_screenIsLoading;

		/// <summary>
		/// Per-stage animation state keyed by stage name; a stage missing from it reads as Locked.
		/// </summary>
		private Dictionary<string, StageState> m_stageAnimationStateDict;

		private ArenaScreen m_arenaScreen;

		/// <summary>
		/// Full paths of spritesheets loaded into the disposable content manager, so
		/// DisposeContentManager can unload each one.
		/// </summary>
		private List<string> m_loadedSpritesheets;

		//autosave icon
		private BrawlerSpriteObj m_autosaveIcon;
		/// <summary>
		/// The autosave icon runs in two phases: m_playAutosave grows it in and holds it, then
		/// m_playAutosaveOut shrinks it away. m_autosaveAnimCounter times whichever phase is
		/// running.
		/// </summary>
		private bool m_playAutosave;
		private bool m_playAutosaveOut;
		private float m_autosaveAnimCounter;


		/// <summary>
		/// Top-left corners of arena zones completed at the last checkpoint; LoadCheckpointState
		/// matches zones by these exact coordinates.
		/// </summary>
		private List<Vector2> m_checkpointArenaList = new List<Vector2>();

		/// <summary>
		/// checkpointID values of enemies that were already killed when the checkpoint was saved.
		/// </summary>
		private List<uint> m_checkpointEnemyList = new List<uint>();
        public bool playCreditsDialogue;
		public bool loadFromCheckpoint;

		/// <summary>
		/// Returns true for any name containing "Cutscene_Act" and for the named cutscenes below,
		/// false for everything else.
		/// </summary>
		public bool ignoreDialogueType(string stageName)
        {
            if (stageName.Contains("Cutscene_Act"))
            {
                return true;
            }
            switch (stageName)
            {
                case "Cutscene_W01_Parade":
                case "Cutscene_W99_End_01":
                case "Cutscene_Act10_Prometheus":
                    return true;
            }
            return false;
        }


		/// <summary>
		/// Returns false for the listed early stages and interludes and true for all other names. A
		/// null name also reaches the default branch, because a C# switch on a null string takes
		/// the default case.
		/// </summary>
		public bool CheckOnlineState(string stageName)
        {
            switch (stageName)
            {
                case "Cutscene_W01_GameIntro_01":
                case "Level_W01_01":
                case "PrometheusGate_W01_Interlude_01":
                case "Cutscene_W02_LocationIntel_01":
                case "Level_W02_01":
                case "PrometheusGate_W02_01":
                case "Level_W03_01":
                case "PrometheusGate_W03_01":
                case "Dialogue_W04_IntroStyx_01":
                case "PrometheusGate_W04_01":
                case "Cutscene_W05_EnterTartarus_01":
                case "Level_W05_02":
                case "Level_W05_03":
                case "Level_W05_04":
                case "Level_W05_01":
                case "PrometheusGate_W05_Interlude_01":
                case "Level_W99_Interlude_01":
                case "Level_W99_Interlude_03":
                    return false;
                default:
                    return true;
            }
        }

		public string currentLevelName { get { return m_levelName; } }
		public ArenaScreen arenaScreen { get { return m_arenaScreen; } set { m_arenaScreen = value; } }

		/// <summary>
		/// Chooses the transition from where the game is now to the target screen. Map to Arena
		/// into a camp or "Level_W02_Special_06" zooms the clouds out. Leaving such a stage for the
		/// Map zooms them in, judged by the current arena's stage name rather than levelName. Other
		/// arena and map moves use the long plate slide.
		/// </summary>
		public LoadingTransitionType GetLoadingTransitionType(string levelName, ScreenType screenType)
		{
			switch (screenType)
			{
				case ScreenType.Arena:
					// CurrentScreenType is read before the new screen is pushed, so it still names
					// the screen being left.
					if (CurrentScreenType == ScreenType.Map && levelName.Contains("Camp"))
					{
						return LoadingTransitionType.CloudZoomOut;
					}
					else if (CurrentScreenType == ScreenType.Map && levelName == "Level_W02_Special_06")
					{
						return LoadingTransitionType.CloudZoomOut;
					}
					else
					{
						return LoadingTransitionType.PlateSlideRandomLong;
					}

				case ScreenType.Map:
					// Both checks need m_arenaScreen set; when it is null the map transition falls
					// back to the plate slide.
					if (m_arenaScreen != null && m_arenaScreen.stageName.Contains("Camp"))
					{
						return LoadingTransitionType.CloudZoomIn;
					}
					else if (m_arenaScreen != null && m_arenaScreen.stageName == "Level_W02_Special_06")
					{
						return LoadingTransitionType.CloudZoomIn;
					}
					else
					{
						return LoadingTransitionType.PlateSlideRandomLong;
					}

				// Front-end, credits, cutscene, splash and online-init screens fade in, while
				// attract mode, trailer and any type not listed get no transition.
				case ScreenType.Title:
				case ScreenType.Credits:
				case ScreenType.SpecialCredits:
				case ScreenType.Cutscene:
				case ScreenType.CDGSplash:
				case ScreenType.WarningSplash:
				case ScreenType.XBOOnlineInit:
					return LoadingTransitionType.Fade;

				case ScreenType.AttractMode:
				case ScreenType.Trailer:
				default:
					return LoadingTransitionType.None;
			}
		}

		public string lastStagePlayed { get { return m_lastStagePlayed; } set { m_lastStagePlayed = value; } }

		public string lastStageDiedIn { get; set; }

		/// <summary>
		/// Maps the player's current world map, gate map or nexus map to that world's camp stage. A
		/// null player, a null map or an unknown map name all give "Camp_W01".
		/// </summary>
		public string GetBaseCampName(PlayerObj player)
		{
			if (player != null && player.currentMap != null)
			{
				switch (player.currentMap)
				{
					case "Map_W01_PromGate_01":
					case "Map_World_Demo_01":
					case "Map_World_01":
						return "Camp_W01";

					case "Map_W02_PromGate_01":
					case "Map_World_02":
						return "Camp_W02";

					case "Map_W03_PromGate_01":
					case "Map_World_03":
						return "Camp_W03";

					case "Map_W04_PromGate_01":
					case "Map_World_04":
						return "Camp_W04";

					case "Map_W05_PromGate_01":
					case "Map_World_05":
						return "Camp_W05";

					case "Map_Nexus_01":
					case "Map_Nexus_02":
					case "Map_Nexus_03":
						return "Camp_W99";
				}
			}

			return "Camp_W01";
		}

		public Dictionary<string, StageState> stageAnimationStateDict { get { return m_stageAnimationStateDict; } }

		/// <summary>
		/// Looks up a stage's animation state, answering Locked for stages never added.
		/// </summary>
		public StageState GetStageAnimationState(string stageName)
		{
			if (m_stageAnimationStateDict.ContainsKey(stageName) == true)
			{ return m_stageAnimationStateDict[stageName]; }

			return StageState.Locked;
		}

		/// <summary>
		/// Inserts or overwrites, so calling it twice for one stage keeps only the last state.
		/// </summary>
		public void AddStageAnimationState(string stageName, StageState state)
		{
			if (m_stageAnimationStateDict.ContainsKey(stageName) == true)
			{ m_stageAnimationStateDict[stageName] = state; }
			else
			{ m_stageAnimationStateDict.Add(stageName, state); }
		}

		/// <summary>
		/// Does nothing for a stage that is not present.
		/// </summary>
		public void RemoveStageAnimationState(string stageName)
		{
			if (m_stageAnimationStateDict.ContainsKey(stageName) == true)
			{ m_stageAnimationStateDict.Remove(stageName); }
		}

		public void ClearStageAnimationStates()
		{
			m_stageAnimationStateDict.Clear();
		}

		/// <summary>
		/// Passes straight through to the loadout screen, so it can only be used after LoadContent
		/// has created that screen.
		/// </summary>
		public bool loadoutScreenCharSelectOnly
		{
			get { return m_loadoutScreen.characterSelectOnly; }
			set { m_loadoutScreen.characterSelectOnly = value; }
		}

		public DisplayType currentDisplayType { get { return m_currentDisplayType; } }

		public string stageFakeName { get; set; }

		public GameController Game
		{
			get
			{
				return m_game;
			}
		}

		/// <summary>
		/// Returns the stack position of the first screen of this type, counting from the bottom
		/// (0) up; -1 when none is present. The foreach casts each entry to BrawlerScreen, so the
		/// stack is expected to hold only those.
		/// </summary>
		public int IndexOf(ScreenType screenType)
		{
			int index = 0;

			foreach (BrawlerScreen screen in m_screenArray)
			{
				if (screen.screenType == screenType)
				{ return index; }

				index++;
			}

			return -1;
		}

		/// <summary>
		/// Same search as above but matches by reference, so it finds only this exact instance.
		/// </summary>
		public int IndexOf(Screen screen)
		{
			int index = 0;

			foreach (BrawlerScreen scr in m_screenArray)
			{
				if (scr == screen)
				{ return index; }

				index++;
			}

			return -1;
		}

		/// <summary>
		/// Two kinds of screens are handled here. Persistent screens (loadout, dialogue, options
		/// and others) come straight from their fields whatever createNewIfNull says, and are null
		/// before LoadContent. Per-level screens are searched on the stack and, if absent and
		/// createNewIfNull is true, newly constructed. A new instance is not added to the stack;
		/// callers must push it. Types without a case, or with createNewIfNull false and no match,
		/// give null.
		/// </summary>
		public BrawlerScreen GetScreenFromType(ScreenType screenType, bool createNewIfNull)
		{
			switch (screenType)
			{
				case ScreenType.Arena:
					foreach (BrawlerScreen screen in m_screenArray)
					{
						if (screen.screenType == ScreenType.Arena)
						{ return screen; }
					}

					if (createNewIfNull == true)
					{ return new ArenaScreen(Game); }
					break;

				case ScreenType.Map:
					foreach (BrawlerScreen screen in m_screenArray)
					{
						if (screen.screenType == ScreenType.Map)
						{ return screen; }
					}

					if (createNewIfNull == true)
					{ return new MapScreen(Game); }
					break;

				case ScreenType.Title:
					foreach (BrawlerScreen screen in m_screenArray)
					{
						if (screen.screenType == ScreenType.Title)
						{ return screen; }
					}

					if (createNewIfNull == true)
					{ return new TitleScreen(Game); }
					break;

				case ScreenType.Engagement:
					foreach (BrawlerScreen screen in m_screenArray)
					{
						if (screen.screenType == ScreenType.Engagement)
						{ return screen; }
					}

					if (createNewIfNull == true)
					{ return new EngagementScreen(Game); }
					break;

				case ScreenType.Loadout:
					// Returned from the field even if a loadout screen is not on the stack.
					return m_loadoutScreen;

				case ScreenType.Cutscene:
					foreach (BrawlerScreen screen in m_screenArray)
					{
						if (screen.screenType == ScreenType.Cutscene)
						{ return screen; }
					}

					if (createNewIfNull == true)
					{
						return new CutsceneScreen(Game);
					}
					break;

				case ScreenType.WrapUp:
					return m_wrapUpScreen;

				case ScreenType.Dialogue:
					return m_dialogueScreen;

				case ScreenType.Picture:
					return m_pictureScreen;

				case ScreenType.Options:
					return m_optionsScreen;
				case ScreenType.OptionsXBO:
					return m_optionsXBOScreen;

				case ScreenType.CDGSplash:
					foreach (BrawlerScreen screen in m_screenArray)
					{
						if (screen.screenType == ScreenType.CDGSplash)
						{ return screen; }
					}

					if (createNewIfNull == true)
					{ return new CDGSplashScreen(Game); }
					break;

				case ScreenType.WarningSplash:
					foreach (BrawlerScreen screen in m_screenArray)
					{
						if (screen.screenType == ScreenType.WarningSplash)
						{ return screen; }
					}

					if (createNewIfNull == true)
					{ return new WarningSplashScreen(Game); }
					break;

				case ScreenType.Versus:
					return m_versusScreen;

				case ScreenType.Loading:
					return m_loadingScreen;

				case ScreenType.GetItem:

					return m_getItemScreen;

				case ScreenType.Credits:
					foreach (BrawlerScreen screen in m_screenArray)
					{
						if (screen.screenType == ScreenType.Credits)
						{ return screen; }
					}

					if (createNewIfNull == true)
					{ return new CreditsScreen(Game); }
					break;

				case ScreenType.SpecialCredits:
					foreach (BrawlerScreen screen in m_screenArray)
					{
						if (screen.screenType == ScreenType.SpecialCredits)
						{ return screen; }
					}

					if (createNewIfNull == true)
					{ return new SpecialCreditsScreen(Game); }
					break;

				case ScreenType.AttractMode:
					foreach (BrawlerScreen screen in m_screenArray)
					{
						if (screen.screenType == ScreenType.AttractMode)
						{ return screen; }
					}

					if (createNewIfNull == true)
					{ return new AttractModeScreen(Game); }
					break;

				case ScreenType.Trailer:
					foreach (BrawlerScreen screen in m_screenArray)
					{
						if (screen.screenType == ScreenType.Trailer)
						{ return screen; }
					}

					if (createNewIfNull == true)
					{ return new TrailerScreen(Game); }
					break;

				case ScreenType.GalvoBexSplash:
					foreach (BrawlerScreen screen in m_screenArray)
					{
						if (screen.screenType == ScreenType.GalvoBexSplash)
						{ return screen; }
					}

					if (createNewIfNull == true)
					{ return new GalvoBexSplashScreen(Game); }
					break;
				case ScreenType.NetPause:
					return m_NetPauseScreen;
				case ScreenType.XBOOnlineInit:
					return m_XBOOnlineInitScreen;
				case ScreenType.BootstrapLoadoutScreen:
					return m_bootstrapLoadout;
			}

			// Reached by the per-level types when no screen was found and none was to be created,
			// and by any type with no case above.
			return null;
		}

		public DialogueScreen getDialogueScreen()
		{
			return m_dialogueScreen;
		}

		/// <summary>
		/// Gives a readable name for a screen type; types not listed, such as Loading or NetPause,
		/// read as "Null Screen".
		/// </summary>
		public string GetScreenNameFromType(ScreenType screenType)
		{
			switch (screenType)
			{
				case ScreenType.Arena:
					return "Arena";
				
				case ScreenType.Map:
					return "Map";
				
				case ScreenType.Title:
					return "Title";
				
				case ScreenType.Engagement:
					return "Engagement";
				
				case ScreenType.Credits:
					return "Credits";
				
				case ScreenType.SpecialCredits:
					return "Special Credits";
				
				case ScreenType.Options:
					return "Options";
				
				case ScreenType.WrapUp:
					return "Level End";
				
				case ScreenType.Loadout:
					return "Character Select";
				
				case ScreenType.Dialogue:
					return "Dialogue";
				
				case ScreenType.Cutscene:
					return "Cutscene";
				
				case ScreenType.Picture:
					return "Picture";
				
				case ScreenType.CDGSplash:
					return "Splash";
				
				case ScreenType.Versus:
					return "Versus";
				
				case ScreenType.GetItem:
					return "Get Item";
				
				case ScreenType.WarningSplash:
					return "Warning";
				
				case ScreenType.AttractMode:
					return "Attract Mode";
				
				case ScreenType.Trailer:
					return "Trailer";
				
				default:
					return "Null Screen";
			}
		}

		/// <summary>
		/// The active screen is the last stack entry; an empty stack reports None.
		/// </summary>
		public ScreenType CurrentScreenType
		{
			get
			{
				int count = m_screenArray.Count;
				if (count <= 0)
				{ return ScreenType.None; }

				return (m_screenArray[count - 1] as BrawlerScreen).screenType;
			}
		}

		public RenderTarget2D virtualScreenRT { get { return m_virtualScreen.RenderTarget; } }

		public List<string> stageNameList { get { return m_stageNameList; } }

		public VirtualScreen virtualScreen { get { return m_virtualScreen; } }

		/// <summary>
		/// Builds the virtual screen at the fixed game resolution from GlobalEV and prepares the
		/// empty collections. The stage name list stays null until LoadLevelNameList or
		/// LoadLevelNameListCoro fills it.
		/// </summary>
		public BrawlerScreenManager(GameController game, Camera2D camera)
			: base(game, camera)
		{
			m_game = game;
			this.console = game.console;
			m_virtualScreen = new VirtualScreen(GlobalEV.ScreenWidth, GlobalEV.ScreenHeight, Camera.GraphicsDevice);

			// Brawler 2D doesn't need to cap at the current speed
			this.Camera.capSpeedToZoom = false;

			m_screenTypesNotToDispose = new List<ScreenType>();

			m_stageAnimationStateDict = new Dictionary<string, StageState>();

			m_loadedSpritesheets = new List<string>();

			// Starts empty rather than null, so readers can concatenate or compare it safely.
			this.stageFakeName = "";
		}

		//this is called only on game startup
		public override IEnumerable<Object> LoadContent()
		{
			// Each persistent screen follows the same pattern: construct it, drain its own
			// LoadContent coroutine with one yield per step so loading spreads over frames, and
			// register its type as not to be disposed.
			m_loadingScreen = new LoadingScreen(Game);
			foreach (Object pointer in m_loadingScreen.LoadContent())
			{ yield return null; }
			m_screenTypesNotToDispose.Add(ScreenType.Loading);

			yield return null;

			m_loadoutScreen = new LoadoutScreen(Game);
			foreach (Object pointer in m_loadoutScreen.LoadContent())
			{ yield return null; }
			m_screenTypesNotToDispose.Add(ScreenType.Loadout);

			yield return null;

			m_dialogueScreen = new DialogueScreen(Game);
			foreach (Object pointer in m_dialogueScreen.LoadContent())
			{ yield return null; }
			m_screenTypesNotToDispose.Add(ScreenType.Dialogue);

			yield return null;

			m_wrapUpScreen = new WrapUpScreen(Game);
			foreach (Object pointer in m_wrapUpScreen.LoadContent())
			{ yield return null; }
			m_screenTypesNotToDispose.Add(ScreenType.WrapUp);

			yield return null;

			m_pictureScreen = new PictureScreen(Game);
			foreach (Object pointer in m_pictureScreen.LoadContent())
			{ yield return null; }
			m_screenTypesNotToDispose.Add(ScreenType.Picture);


			yield return null;

			m_optionsScreen = new OptionsScreen(Game);
			foreach (Object pointer in m_optionsScreen.LoadContent())
			{ yield return null; }
			m_screenTypesNotToDispose.Add(ScreenType.Options);

			yield return null;

			m_optionsXBOScreen = new OptionsXBOScreen(Game);
			foreach (Object pointer in m_optionsXBOScreen.LoadContent())
			{ yield return null; }
			m_screenTypesNotToDispose.Add(ScreenType.OptionsXBO);

			yield return null;
			
			m_bootstrapLoadout = new BootstrapLoadoutScreen(Game);
			foreach (Object pointer in m_bootstrapLoadout.LoadContent())
			{ yield return null; }
			m_screenTypesNotToDispose.Add(ScreenType.BootstrapLoadoutScreen);
			
			yield return null;

			m_XBOOnlineInitScreen = new XBOOnlineInitScreen(Game);
			foreach (Object pointer in m_XBOOnlineInitScreen.LoadContent())
			{ yield return null; }
			m_screenTypesNotToDispose.Add(ScreenType.XBOOnlineInit);
			yield return null;

			m_NetPauseScreen = new NetPauseScreen(Game);
			foreach (Object pointer in m_NetPauseScreen.LoadContent())
			{ yield return null; }
			m_screenTypesNotToDispose.Add(ScreenType.NetPause);
			yield return null;

			m_versusScreen = new VersusScreen(Game);
			foreach (Object pointer in m_versusScreen.LoadContent())
			{ yield return null; }
			m_screenTypesNotToDispose.Add(ScreenType.Versus);

			yield return null;

			m_getItemScreen = new GetItemScreen(Game);
			foreach (Object pointer in m_getItemScreen.LoadContent())
			{ yield return null; }
			m_screenTypesNotToDispose.Add(ScreenType.GetItem);

			yield return null;

			// Created after the screens so it matches the virtual screen size used by Draw's blur
			// pass.
			m_dialogueGaussianRT = new RenderTarget2D(this.Camera.GraphicsDevice, GlobalEV.ScreenWidth, GlobalEV.ScreenHeight);

			m_autosaveIcon = new BrawlerSpriteObj("Prop_AutoSave");
			m_autosaveIcon.forceDraw = true;
			// Places the autosave icon 70 pixels from the right edge and 40 from the bottom of the
			// virtual screen. A zero scale keeps it invisible until PlayAutoSaveAnimation runs.
			m_autosaveIcon.Position = new Vector2(GlobalEV.ScreenWidth - 70, GlobalEV.ScreenHeight - 40);
			m_autosaveIcon.Scale = Vector2.Zero;

			// The base manager's content loads last, after all persistent screens exist.
			foreach (Object pointer in base.LoadContent())
			{ yield return null; }
		}

		/// <summary>
		/// Replaces the stage name list in one synchronous call using the non-disposable content
		/// manager.
		/// </summary>
		public void LoadLevelNameList(List<string> mapNameList)
		{
			m_stageNameList = LevelParser.ParseMapLevelNames(Game.nonDisposableContent, mapNameList);
		}

		/// <summary>
		/// Coroutine version: starts a fresh list, appends each non-null name the parser yields,
		/// and yields once per parser step, null steps included, so callers can spread the parsing
		/// over frames.
		/// </summary>
		public IEnumerable<Object> LoadLevelNameListCoro(ContentManager content)
		{
			this.m_stageNameList = new List<String>();
			foreach (string ret in LevelParser.ParseMapLevelNamesCoro(content))
			{
				if (ret != null)
				{
					this.m_stageNameList.Add(ret);
				}
				yield return null;
			}
		}

		/// <summary>
		/// Must run after LoadContent, because it calls Initialize on persistent screens that
		/// LoadContent creates.
		/// </summary>
		public override void Initialize()
		{
			m_loadingScreen.Initialize();
			m_loadoutScreen.Initialize();
			m_dialogueScreen.Initialize();
			m_wrapUpScreen.Initialize();
			m_pictureScreen.Initialize();
			m_optionsScreen.Initialize();
			m_optionsXBOScreen.Initialize();
			m_versusScreen.Initialize();
			m_getItemScreen.Initialize();

			base.Initialize();
		}

		/// <summary>
		/// No duplicate check is made, so callers can use HasLoadedSpritesheetPath first to avoid
		/// recording a path twice.
		/// </summary>
		public void AddLoadedSpritesheetPath(string fullPath)
		{
			m_loadedSpritesheets.Add(fullPath);
		}

		public bool HasLoadedSpritesheetPath(string fullPath)
		{
			return m_loadedSpritesheets.Contains(fullPath);
		}

		/// <summary>
		/// Unloads every recorded spritesheet from the disposable content manager, forgets them,
		/// then unloads that whole manager. Content in nonDisposableContent is not touched.
		/// </summary>
		public void DisposeContentManager()
		{
			foreach (string path in m_loadedSpritesheets)
			{
				System.Console.WriteLine("Unloading: " + path);
				SpriteLibrary.UnloadSpritesheet(Game.disposableContent, path);
			}
			m_loadedSpritesheets.Clear();

			Game.disposableContent.Unload();
		}

		/// <summary>
		/// Every MapScreen on the stack rebuilds its zone states from the host player and replays
		/// its visibility animations with the arguments 0 and true.
		/// </summary>
		public void RefreshMapScreen(PlayerObj hostPlayer)
		{
			foreach (Screen screen in m_screenArray)
			{
				MapScreen mapScreen = screen as MapScreen;
				if (mapScreen != null)
				{
					mapScreen.InitializeZoneStates(hostPlayer);
					mapScreen.RunVisibilityAnimations(0, true);
				}


			}
		}

		/// <summary>
		/// After a removal the later entries shift down one place, so i is stepped back to examine
		/// the same index again. Removing every match this way works even when two screens of the
		/// type are stacked next to each other.
		/// </summary>
		public void RemoveScreenType(ScreenType screenType, bool disposeScreen = false)
		{
			for (int i = 0; i < m_screenArray.Count; i++)
			{
				BrawlerScreen screen = m_screenArray[i] as BrawlerScreen;
				if (screen != null && screen.screenType == screenType)
				{ RemoveScreen(screen, disposeScreen); i--; }
			}
		}

		/// <summary>
		/// The increment clause undoes and redoes i, so i stays 0 and each pass removes the bottom
		/// screen until the stack is empty. Persistent screen types are removed without disposal
		/// whatever disposeScreens says.
		/// </summary>
		public void RemoveAllScreens(bool disposeScreens)
		{
			for (int i = 0; i < m_screenArray.Count; i--, i++)
			{
				Screen screen = m_screenArray[i];
				BrawlerScreen bScreen = screen as BrawlerScreen;
				if (bScreen != null && m_screenTypesNotToDispose.Contains(bScreen.screenType) == true)
				{ RemoveScreen(screen, false); }
				else
				{ RemoveScreen(screen, disposeScreens); }
			}
		}

		/// <summary>
		/// Picks the screen type from the level name. Level, gate and camp names go to Arena,
		/// cutscenes to Cutscene and maps to Map, checked in that order. A name matching none of
		/// these loads nothing.
		/// </summary>
		public void LoadScreen(string levelName, int controllerIndex = 0)
		{
			if (levelName.Contains("Level_") || levelName.Contains("PrometheusGate_") || levelName == "Camp" || levelName.Contains("Camp_"))
			{ Game.ScreenManager.LoadScreen(ScreenType.Arena, levelName, controllerIndex); }
			else if (levelName.Contains("Cutscene_"))
			{ Game.ScreenManager.LoadScreen(ScreenType.Cutscene, levelName, controllerIndex); }
			else if (levelName.Contains("Map_"))
			{ Game.ScreenManager.LoadScreen(ScreenType.Map, levelName, controllerIndex); }
		}

		/// <summary>
		/// Entry point for every screen change. Before the game has loaded, the screen is built,
		/// loaded and pushed at once. Afterwards the request is only stored here and carried out by
		/// BeginLoading on the next Update. A request made while a load is running is dropped,
		/// unless it is a Title or Engagement request, which is remembered for FinishLoading.
		/// </summary>
		public void LoadScreen(ScreenType screenType, string levelName = "", int hostControllerIndex = 0)
		{
			if (GlobalEV.CREATE_DEMO_VERSION)
			{
				// In demo builds a level counts as present only if its compiled .bef file exists
				// under the content root's Levels\Compiled folder.
				string filepath = System.AppDomain.CurrentDomain.BaseDirectory + "\\" + Game.Content.RootDirectory + "\\Levels\\Compiled\\" + levelName + ".bef";

				bool levelexists = System.IO.File.Exists(filepath);

				//if the level isn't part of the demo... don't load it.
				if ((levelName != null && levelName != "" && levelName != "Camp") && levelexists == false)
				{
					// Only Arena and Map targets are stopped; they show the demo dialogue instead.
					// If that dialogue type cannot be found by name, the request falls through and
					// loads normally.
					if (screenType == ScreenType.Arena || screenType == ScreenType.Map)
					{
						IDialogueObj dialogue = null;
						Type type = Type.GetType("Brawler2D." + "Dialogue_IGFDemo_01");
						if (type != null)
						{
							dialogue = Activator.CreateInstance(type) as IDialogueObj;
							dialogue.RunDialogue(Game, hostControllerIndex, "");

							return;
						}
					}
				}


			}

			// Returning to the front end resets networking and recording state. This runs before
			// the busy check below, so it happens even when the load itself is refused.
			if(ScreenType.Title == screenType || ScreenType.Engagement == screenType)
            {
				//we might not be the host anymore, when we get back, we need to do a sync call!
				//It'll happen when someone else joins.
				Net.pm.DeactivateAllPlayers();
				BlitNet.Reset();
				if (Recording.global != null)
					Recording.CleanUp();
            }


			// A second request while loading is ignored, except as follows. Engagement is stored
			// unless it is already what is loading. Title is stored only when neither the running
			// load nor an earlier stored request is Engagement. Example: while an Arena loads,
			// Title is stored; a later Engagement overwrites it; a further Title is then ignored.
			if (m_screenIsLoading)
			{
				System.Console.WriteLine("Cannot load screen. Another screen is currently being loaded.");

				//this is used for when we want to load into the title screen or the engagement screen after all other loading has completed.
				//we don't want to load into another level, even if our arena completion says to, just load the title screen or engagement screen
				if (((ScreenType.Title == screenType && (m_screenTypeToLoad != ScreenType.Engagement && n_loadTitleScreen != ScreenType.Engagement)) || ScreenType.Engagement == screenType) && screenType != m_screenTypeToLoad)
				{ n_loadTitleScreen = screenType; }

				return;
			}

			//We need to reset our statistics tracking
			StatsHelper.Flush();
			//make sure we reset these
			ArenaScreen.n_transitioning = false;

			// Synchronous path used before the game has loaded. The screen type must be one
			// GetScreenFromType can supply, since a null result would fail on the next line.
			if (Game.gameLoaded == false)
			{
				//load the screen immediately, the game will kick in soon enough
				BrawlerScreen screen = GetScreenFromType(screenType, true);
				screen.hostControllerIndex = hostControllerIndex;
				// Draining the enumerator runs the screen's whole load coroutine in this one call.
				foreach (Object pointer in screen.LoadContent())
				{ }

				screen.Initialize();
				this.AddScreen(screen);
			}
			else
			{
				// The bare name "Camp" becomes the camp for the host player's current world, e.g.
				// "Map_World_03" gives "Camp_W03".
				if (levelName == "Camp")
				{ levelName = GetBaseCampName(Game.PlayerManager.hostPlayer); }

				m_startScreenLoad = true;
				m_screenTypeToLoad = screenType;
				m_levelName = levelName;
				m_hostControllerIndex = hostControllerIndex;
			}
		}

		/// <summary>
		/// Called from Update when a load is queued. It advances the lobby except in replays and
		/// for attract mode or title loads, then clears enemies, projectiles, drops, physics,
		/// sprites and text so nothing from the old screen survives. Finally it hands the stored
		/// request to the loading screen.
		/// </summary>
		public void BeginLoading()
		{
            if (Recording.replay == false && m_screenTypeToLoad != ScreenType.AttractMode && m_screenTypeToLoad != ScreenType.Title)
            {
				BlitNet.Lobby.AdvancePart();
            }

			m_screenIsLoading = true;
			m_startScreenLoad = false;

			Game.EnemyManager.ClearEnemyList(true);
			Game.EnemyManager.ClearRPEnemyIndexList();
			Game.EnemyManager.shieldRotationType = ShieldRotationType.None;
			Game.ProjectileManager.DestroyAllProjectiles();
			Game.ItemDropManager.DestroyAllItemDrops();
			Game.PhysicsManager.Clear();
			Game.SpriteManager.DestroyAllSprites();
			Game.TextManager.DestroyAllTextObjs();

			m_loadingScreen.hostControllerIndex = m_hostControllerIndex;
			m_loadingScreen.LoadScreenType(m_screenTypeToLoad, m_levelName);
		}

		/// <summary>
		/// Ends the loading state and forces a full collection, waiting for finalizers and
		/// collecting again so objects freed by them are reclaimed too. A deferred Title or
		/// Engagement request is then issued through the tweener with zero delay. Only if there is
		/// none does the one-shot FinishedLoadingAllCallback run and get cleared.
		/// </summary>
		public void FinishLoading()
		{
			m_screenIsLoading = false;

			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();

			// If the load that just finished was itself the title or engagement screen, a
			// remembered request for either is dropped rather than reloading it.
			if (ScreenType.Title == m_screenTypeToLoad || ScreenType.Engagement == m_screenTypeToLoad)
			{ n_loadTitleScreen = ScreenType.None; }

			if (n_loadTitleScreen != ScreenType.None)
			{
				Tweener.Tween.RunFunction(0, Game.ScreenManager, "LoadScreen", n_loadTitleScreen, "", 0);
				n_loadTitleScreen = ScreenType.None;
			}
			else if(FinishedLoadingAllCallback != null)
            {
				FinishedLoadingAllCallback();
				FinishedLoadingAllCallback = null;
            }
		}

		/// <summary>
		/// Static and one-shot: FinishLoading calls and then clears it, and skips it while a
		/// deferred title or engagement load is being issued.
		/// </summary>
		public static Action FinishedLoadingAllCallback;

		public bool IsLoading()
		{
			return m_screenIsLoading;
		}

		/// <summary>
		/// Shows a screen without creating one, so only persistent screens or screens already on
		/// the stack can be displayed this way.
		/// </summary>
		public void DisplayScreen(ScreenType screenType, int controllerIndex)
		{
			DisplayScreen(screenType, controllerIndex, false);
		}

		/// <summary>
		/// Pushes a screen over the current one. A passive OptionsXBO screen on top of at least one
		/// other screen is removed first. Opening Options or Dialogue removes any Options screen
		/// already stacked. Options is then refused during an arena transition. The type must
		/// resolve to a screen, since a null result fails on the next line.
		/// </summary>
		public void DisplayScreen(ScreenType screenType, int controllerIndex, bool createNewIfNull)
		{
			//remove the passive prompt options screen if it is there
			if (m_screenArray.Count > 1)
            {
				OptionsXBOScreen optionsXBOScreen = m_screenArray[m_screenArray.Count - 1] as OptionsXBOScreen;
				if (optionsXBOScreen != null)
					RemoveScreen(optionsXBOScreen, false);
            }

			if (screenType == ScreenType.Options || screenType == ScreenType.Dialogue)
            {
				RemoveScreenType(ScreenType.Options, false);
            }

			if (ArenaScreen.n_transitioning &&
				screenType == ScreenType.Options)
			{
				return;
			}

			BrawlerScreen screen = GetScreenFromType(screenType, createNewIfNull);
			screen.hostControllerIndex = controllerIndex;
			this.AddScreen(screen);

			
		}

		/// <summary>
		/// Ignored while either phase is already running, so repeated autosaves during the
		/// animation do not restart it.
		/// </summary>
		public void PlayAutoSaveAnimation()
		{
			if (m_playAutosave == false && m_playAutosaveOut == false)
			{
				m_playAutosave = true;
				m_playAutosaveOut = false;
				m_autosaveAnimCounter = 0;
				m_autosaveIcon.Scale = Vector2.Zero;
			}
		}

		/// <summary>
		/// Base screens update first, then a queued load begins, so a request made during this
		/// frame's screen updates starts loading before the frame ends.
		/// </summary>
		public override void Update(float elapsedSeconds)
		{
			m_virtualScreen.Update();
			base.Update(elapsedSeconds);

			if (m_startScreenLoad == true)
			{ BeginLoading(); }

			if (CurrentScreen != null)
			{ CDGDebug.Log("Current screen " + CurrentScreen.GetType().Name); }

			// Grow phase: for the first 0.25 s the scale follows Back.EaseOut from 0 to 1 and may
			// overshoot. It then holds at its last eased value until the counter reaches 1 s, when
			// the shrink phase starts from zero time.
			if (m_playAutosave == true)
			{
				//do the animation here.
				float duration = 0.25f;
				m_autosaveAnimCounter += elapsedSeconds;

				if (m_autosaveAnimCounter < duration)
				{
					float scale = Tweener.Ease.Back.EaseOut(m_autosaveAnimCounter, 0, 1, duration);
					m_autosaveIcon.Scale = new Vector2(scale);
				}

				if (m_autosaveAnimCounter >= 1)
				{ 
					m_playAutosave = false; 
					m_playAutosaveOut = true;
					m_autosaveAnimCounter = 0;
				}
			}

			// Shrink phase: Back.EaseIn from 1 with a change of -1 brings the scale to 0 over 0.25
			// s, after which both flags are clear and a new animation can start.
			if (m_playAutosaveOut == true)
			{
				//do the animation here.
				float duration = 0.25f;
				m_autosaveAnimCounter += elapsedSeconds;
				float scale = Tweener.Ease.Back.EaseIn(m_autosaveAnimCounter, 1, -1, duration);
				m_autosaveIcon.Scale = new Vector2(scale);

				if (m_autosaveAnimCounter >= duration)
				{ 
					m_playAutosaveOut = false;
					m_autosaveAnimCounter = 0;
				}
			}
		}

		/// <summary>
		/// Everything is drawn into the virtual screen first and scaled to the window at the end.
		/// Screens are visited bottom to top; a screen is drawn if it is current or has
		/// DrawIfCovered set.
		/// </summary>
		public override void Draw(float elapsedSeconds)
		{
			m_virtualScreen.BeginCapture();
			foreach (Screen screen in m_screenArray)
			{
				if (screen.DrawIfCovered == true || screen == CurrentScreen)
				{
					DialogueScreen dScreen = screen as DialogueScreen;
					// Dialogue screens without clouds, wrap-up and versus screens get a blurred
					// background. Capture stops, the frame so far is drawn through the Gaussian
					// blur into m_dialogueGaussianRT, capture restarts with that blurred image,
					// and the screen is drawn over it.
					if ((dScreen != null && dScreen.addClouds == false) ||
						(screen is WrapUpScreen) || (screen is VersusScreen))
					{
						m_virtualScreen.EndCapture();

						this.Camera.GraphicsDevice.SetRenderTarget(m_dialogueGaussianRT);
						this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
						Game.shaderManager.BeginGaussianBlur();
						this.Camera.Draw(m_virtualScreen.RenderTarget, Vector2.Zero, Color.White);
						Game.shaderManager.EndGaussianBlur();
						this.Camera.End();

						m_virtualScreen.BeginCapture();

						this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
						this.Camera.Draw(m_dialogueGaussianRT, Vector2.Zero, Color.White);
						this.Camera.End();

						screen.Draw(elapsedSeconds);
					}
					else
					{
						screen.Draw(elapsedSeconds);
					}


					// The autosave icon is drawn after each visible screen, so it stays above
					// every one of them; at zero scale it shows nothing.
					if (m_autosaveIcon != null)
					{
						this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);
						m_autosaveIcon.Draw(this.Camera, elapsedSeconds);
						this.Camera.End();
					}
				}
			}
			// The recording overlay fills a black 350 by 90 panel at the top right with six
			// 15-pixel rows.
			if (Recording.replay || Recording.record)
			{

				this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null);
				this.Camera.Draw(GameController.GenericTexture, new Rectangle(GlobalEV.ScreenWidth - 350, 0, 350, 90), Color.Black);
				m_camera.DrawString(GameController.GenericFont, "Frame: " + Recording.global.frame.ToString(), new Vector2(GlobalEV.ScreenWidth - 350, 0), Color.Purple, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);

				string myId = "";
				for (int i = 0; i < Net.pm.activePlayerArray_count; i++)
                {
					if (Net.pm.activePlayerArray[i].IsLocal())
						myId += Net.pm.activePlayerArray[i].currentClassType.ToString() + ",";
                }
				m_camera.DrawString(GameController.GenericFont, (BlitNet.Lobby.IsMaster ? "Host: " : "Client: ") + myId, new Vector2(GlobalEV.ScreenWidth - 350, 15), Color.Purple, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
				// The extra 1 in each sum keeps every denominator above zero. Example with cTxB
				// 40, rHsB 10, rTxB 149: 8*(40+10) gives 400 bps; Saved = 100 - 51*100/160 =
				// 68.13%; Header = 11*100/51 = 21.57%.
				m_camera.DrawString(GameController.GenericFont, "Tx: " + CustomTypes.ToFixed(0, (float)(8 * (uP2P.cTxB() + uP2P.rHsB()))) + "bps | Saved: " + CustomTypes.ToFixed(2, 100f - (float)( (1+uP2P.cTxB() + uP2P.rHsB())*100 ) / (float)(1 + uP2P.rTxB() + uP2P.rHsB())) + "% | Header: " + CustomTypes.ToFixed(2, (float)((1+uP2P.rHsB())*100f / (float)(1+uP2P.cTxB() + uP2P.rHsB()))) + "%", new Vector2(GlobalEV.ScreenWidth - 350, 30), Color.Purple, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
				m_camera.DrawString(GameController.GenericFont, "Rx: " + CustomTypes.ToFixed(0, (float)(8 * (uP2P.cRxB() + uP2P.rHrB()))) + "bps | Saved: " + CustomTypes.ToFixed(2, 100f - (float)((1 + uP2P.cRxB() + uP2P.rHrB()) * 100) / (float)(1 + uP2P.rRxB() + uP2P.rHrB())) + "% | Header: " + CustomTypes.ToFixed(2, (float)((1 + uP2P.rHrB()) * 100f / (float)(1 + uP2P.cRxB() + uP2P.rHrB()))) + "%", new Vector2(GlobalEV.ScreenWidth - 350, 45), Color.Purple, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
				m_camera.DrawString(GameController.GenericFont, "Dx: " + (uP2P.rDxB() * 8) + "bps", new Vector2(GlobalEV.ScreenWidth - 350, 60), Color.Purple, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
				m_camera.DrawString(GameController.GenericFont, "Delta: " + ArenaScreen.savedDELTAENC, new Vector2(GlobalEV.ScreenWidth - 350, 75), Color.Purple, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);


				// The error banner stays up while showJumpErrorCount counts down by the frame
				// time, and clears itself once the count drops below zero.
				if (Recording.showJumpError)
				{
					this.Camera.Draw(GameController.GenericTexture, new Rectangle(58, 260, 675, 40), Color.Black);
					m_camera.DrawString(GameController.GenericFont, "Jump synchronization error, please send this replay (Host + Client)", new Vector2(60, 270), Color.White, 0f, Vector2.Zero, 1.4f, SpriteEffects.None, 1);
					Recording.showJumpErrorCount -= elapsedSeconds;
					if (Recording.showJumpErrorCount < 0)
					{
						Recording.showJumpError = false;
					}
				}

				m_camera.End();
			}

			if (TrailerEV.displayDebug == true)
			{
				Game.DebugManager.Draw(this.Camera, elapsedSeconds);

				m_camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null);

				Game.console.Draw(this.Camera, elapsedSeconds);

				if (Game.gameLoaded == true)
				{
					// Every debug line is drawn twice: first in black offset by one pixel as a
					// shadow, then in white at the exact position. heightTextCalc restarts at 10
					// between the two passes, and each line moves 15 pixels down.
					int players = Game.PlayerManager.forcedNumActivePlayers;
					float enemiesalive = 0;
					if (CurrentScreenType == ScreenType.Arena)
						enemiesalive = (float)Game.EnemyManager.enemiesAliveTotalSummonValue;

					PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
					int widthTextCalc = 170;
					int heightTextCalc = 10;
					int heightIncrease = 15;

					m_camera.DrawString(GameController.GenericFont, "Active Players: " + players, new Vector2(GlobalEV.ScreenWidth - widthTextCalc + 1, heightTextCalc+1), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
					m_camera.DrawString(GameController.GenericFont, "Enemy Sum. Val.: " + enemiesalive, new Vector2(GlobalEV.ScreenWidth - widthTextCalc + 1, (heightTextCalc += heightIncrease) + 1), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
					m_camera.DrawString(GameController.GenericFont, "Enemy Spwn Lim.: " + Game.EnemyManager.enemySpawnLimit, new Vector2(GlobalEV.ScreenWidth - widthTextCalc + 1, (heightTextCalc += heightIncrease) + 1), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
					if (arenaScreen != null)
					{
						m_camera.DrawString(GameController.GenericFont, "Gold in Level: " + arenaScreen.goldGainedInLevel, new Vector2(GlobalEV.ScreenWidth - widthTextCalc + 1, (heightTextCalc += heightIncrease) + 1), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
						m_camera.DrawString(GameController.GenericFont, "Last Chest Gold: " + arenaScreen.goldGainedFromLastChest, new Vector2(GlobalEV.ScreenWidth - widthTextCalc + 1, (heightTextCalc += heightIncrease) + 1), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
						m_camera.DrawString(GameController.GenericFont, "Checkpoints Disabled: " + arenaScreen.disableCheckpoints, new Vector2(GlobalEV.ScreenWidth - widthTextCalc + 1, (heightTextCalc += heightIncrease) + 1), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
					}
					m_camera.DrawString(GameController.GenericFont, "Time Scale: " + GameController.timeScaleMod * 1f, new Vector2(GlobalEV.ScreenWidth - widthTextCalc + 1, (heightTextCalc += heightIncrease) + 1), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
					if (hostPlayer != null)
					{
						// The mastery and story lines are shifted 20 pixels left so the longer
						// text fits on screen.
						int xAbs = -20;
						m_camera.DrawString(GameController.GenericFont, "P1 Mastery X: " + hostPlayer.GetCurrentEquipSlotMasteryPoints(EquipmentSlotType.ButtonX) + "/" + hostPlayer.GetCurrentEquipSlotMaxMasteryPoints(EquipmentSlotType.ButtonX), new Vector2(GlobalEV.ScreenWidth - widthTextCalc + 1 + xAbs, (heightTextCalc += heightIncrease) + 1), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
						m_camera.DrawString(GameController.GenericFont, "P1 Mastery Y: " + hostPlayer.GetCurrentEquipSlotMasteryPoints(EquipmentSlotType.ButtonY) + "/" + hostPlayer.GetCurrentEquipSlotMaxMasteryPoints(EquipmentSlotType.ButtonY), new Vector2(GlobalEV.ScreenWidth - widthTextCalc + 1 + xAbs, (heightTextCalc += heightIncrease) + 1), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
						m_camera.DrawString(GameController.GenericFont, "P1 Mastery A: " + hostPlayer.GetCurrentEquipSlotMasteryPoints(EquipmentSlotType.ButtonA) + "/" + hostPlayer.GetCurrentEquipSlotMaxMasteryPoints(EquipmentSlotType.ButtonA), new Vector2(GlobalEV.ScreenWidth - widthTextCalc + 1 + xAbs, (heightTextCalc += heightIncrease) + 1), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
						m_camera.DrawString(GameController.GenericFont, "P1 Mastery B: " + hostPlayer.GetCurrentEquipSlotMasteryPoints(EquipmentSlotType.ButtonB) + "/" + hostPlayer.GetCurrentEquipSlotMaxMasteryPoints(EquipmentSlotType.ButtonB), new Vector2(GlobalEV.ScreenWidth - widthTextCalc + 1 + xAbs, (heightTextCalc += heightIncrease) + 1), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);

						m_camera.DrawString(GameController.GenericFont, "Story Progress: " + (int)(hostPlayer.GetStoryProgress() * 100) + "%", new Vector2(GlobalEV.ScreenWidth - widthTextCalc + 1 + xAbs, (heightTextCalc += heightIncrease) + 1), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
					}
					m_camera.DrawString(GameController.GenericFont, "FPS: " + Game.DebugManager.fps, new Vector2(GlobalEV.ScreenWidth - widthTextCalc + 1, (heightTextCalc += heightIncrease) + 1), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
					if (arenaScreen != null)
					{
						m_camera.DrawString(GameController.GenericFont, "Time in Level: " + BrawlerHelper.BlitSingleFormatHelper(arenaScreen.timeSpentInLevel, "#.##"), new Vector2(GlobalEV.ScreenWidth - widthTextCalc + 1, (heightTextCalc += heightIncrease) + 1), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
					}
					heightTextCalc = 10;
					m_camera.DrawString(GameController.GenericFont, "Active Players: " + players, new Vector2(GlobalEV.ScreenWidth - widthTextCalc, heightTextCalc), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
					m_camera.DrawString(GameController.GenericFont, "Enemy Sum. Val.: " + enemiesalive, new Vector2(GlobalEV.ScreenWidth - widthTextCalc, heightTextCalc += heightIncrease), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
					m_camera.DrawString(GameController.GenericFont, "Enemy Spwn Lim.: " + Game.EnemyManager.enemySpawnLimit, new Vector2(GlobalEV.ScreenWidth - widthTextCalc, heightTextCalc += heightIncrease), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
					if (arenaScreen != null)
					{
						m_camera.DrawString(GameController.GenericFont, "Gold in Level: " + arenaScreen.goldGainedInLevel, new Vector2(GlobalEV.ScreenWidth - widthTextCalc, heightTextCalc += heightIncrease), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
						m_camera.DrawString(GameController.GenericFont, "Last Chest Gold: " + arenaScreen.goldGainedFromLastChest, new Vector2(GlobalEV.ScreenWidth - widthTextCalc, heightTextCalc += heightIncrease), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
						m_camera.DrawString(GameController.GenericFont, "Checkpoints Disabled: " + arenaScreen.disableCheckpoints, new Vector2(GlobalEV.ScreenWidth - widthTextCalc, heightTextCalc += heightIncrease), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
					}
					m_camera.DrawString(GameController.GenericFont, "Time Scale: " + GameController.timeScaleMod * 1f, new Vector2(GlobalEV.ScreenWidth - widthTextCalc, heightTextCalc += heightIncrease), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
					if (hostPlayer != null)
					{
						int xAbs = -20;
						m_camera.DrawString(GameController.GenericFont, "P1 Mastery X: " + hostPlayer.GetCurrentEquipSlotMasteryPoints(EquipmentSlotType.ButtonX) + "/" + hostPlayer.GetCurrentEquipSlotMaxMasteryPoints(EquipmentSlotType.ButtonX), new Vector2(GlobalEV.ScreenWidth - widthTextCalc + xAbs, heightTextCalc += heightIncrease), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
						m_camera.DrawString(GameController.GenericFont, "P1 Mastery Y: " + hostPlayer.GetCurrentEquipSlotMasteryPoints(EquipmentSlotType.ButtonY) + "/" + hostPlayer.GetCurrentEquipSlotMaxMasteryPoints(EquipmentSlotType.ButtonY), new Vector2(GlobalEV.ScreenWidth - widthTextCalc + xAbs, heightTextCalc += heightIncrease), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
						m_camera.DrawString(GameController.GenericFont, "P1 Mastery A: " + hostPlayer.GetCurrentEquipSlotMasteryPoints(EquipmentSlotType.ButtonA) + "/" + hostPlayer.GetCurrentEquipSlotMaxMasteryPoints(EquipmentSlotType.ButtonA), new Vector2(GlobalEV.ScreenWidth - widthTextCalc + xAbs, heightTextCalc += heightIncrease), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
						m_camera.DrawString(GameController.GenericFont, "P1 Mastery B: " + hostPlayer.GetCurrentEquipSlotMasteryPoints(EquipmentSlotType.ButtonB) + "/" + hostPlayer.GetCurrentEquipSlotMaxMasteryPoints(EquipmentSlotType.ButtonB), new Vector2(GlobalEV.ScreenWidth - widthTextCalc + xAbs, heightTextCalc += heightIncrease), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
						m_camera.DrawString(GameController.GenericFont, "Story Progress: " + (int)(hostPlayer.GetStoryProgress() * 100) + "%", new Vector2(GlobalEV.ScreenWidth - widthTextCalc + xAbs, heightTextCalc += heightIncrease), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
					}
					m_camera.DrawString(GameController.GenericFont, "FPS: " + Game.DebugManager.fps, new Vector2(GlobalEV.ScreenWidth - widthTextCalc, heightTextCalc += heightIncrease), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
					if (arenaScreen != null)
					{
						m_camera.DrawString(GameController.GenericFont, "Time in Level: " + BrawlerHelper.BlitSingleFormatHelper(arenaScreen.timeSpentInLevel, "#.##"), new Vector2(GlobalEV.ScreenWidth - widthTextCalc, heightTextCalc += heightIncrease), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
					}
				}

				m_camera.End();
			}
            else if (GlobalEV.CREATE_CONSOLE_QA_VERSION)
			{
				Game.DebugManager.Draw(this.Camera, elapsedSeconds);
			}

			// Capture ends here, after all overlays, so they are scaled along with the game
			// picture.
			m_virtualScreen.EndCapture();

			this.Camera.GraphicsDevice.Clear(Color.Black);

			// Point sampling keeps pixels sharp when the window width is a whole multiple of the
			// virtual width; a width three times the virtual width uses point, any fractional
			// ratio uses linear smoothing.
			if (m_virtualScreen.physicalWidth % GlobalEV.ScreenWidth != 0)
			{ m_camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null) ; }
			else
			{ m_camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null); }

			m_virtualScreen.Draw(this.Camera, SpriteEffects.None);

			m_camera.End();
		}

		/// <summary>
		/// Replaces any earlier checkpoint with the current arena's completed arena zones, stored
		/// by rectangle corner, and the checkpoint IDs of enemies already killed. Without an arena
		/// screen the checkpoint is simply left empty.
		/// </summary>
		public void SaveCheckpointState()
		{
			ClearCheckpointState();

			if (arenaScreen != null)
			{
				foreach (ArenaZone zone in arenaScreen.arenaZoneList)
				{
					if (zone.isArena && zone.isComplete == true)
					{ m_checkpointArenaList.Add(new Vector2(zone.zoneRect.X, zone.zoneRect.Y)); }
				}

				int arrayCount = arenaScreen.globalEnemyArray_count;
				for (int i = 0; i < arrayCount; i++)
				{
					EnemyObj enemy = arenaScreen.globalEnemyArray[i];
					if (enemy.IsKilled == true)
					{ m_checkpointEnemyList.Add(enemy.checkpointID); }
				}
			}
		}

		public void ClearCheckpointState()
		{
			m_checkpointArenaList.Clear();
			m_checkpointEnemyList.Clear();
		}

		/// <summary>
		/// Disables each arena zone whose corner exactly matches a saved one and silently kills
		/// enemies whose checkpointID was saved, searching the EnemyManager's array. Saved zones
		/// require arenaScreen to be set, since it is not checked here.
		/// </summary>
		public void LoadCheckpointState()
		{

			foreach (Vector2 zone in m_checkpointArenaList)
			{
				foreach (ArenaZone zone2 in arenaScreen.arenaZoneList)
				{
					if (zone2.zoneRect.X == zone.X && zone2.zoneRect.Y == zone.Y)
					{ zone2.disabled = true; }
				}

			}

			foreach (uint id in m_checkpointEnemyList)
			{
				EnemyManager em = Game.EnemyManager;
				int arrayCount = em.enemyArray_count;
				for (int i = 0; i < arrayCount; i++)
				{
					EnemyObj enemy = em.enemyArray[i];
					if (id == enemy.checkpointID)
					{
						Game.EnemyManager.KillEnemyDontCount(enemy);
					}
				}
			}
		}

		/// <summary>
		/// Does nothing if the mode is already current. Borderless and fullscreen modes drop the
		/// window border, and only exclusive Fullscreen confines the cursor. Fullscreen modes take
		/// the desktop resolution while windowed modes take the size saved in the config file.
		/// ToggleFullScreen runs when entering or leaving exclusive Fullscreen; other changes use
		/// ApplyChanges.
		/// </summary>
		public void ChangeResolutionTest(DisplayType displayType)
		{
			if (currentDisplayType != displayType)
			{
				IntPtr hWnd = this.Game.Window.Handle;
				System.Windows.Forms.Control control = System.Windows.Forms.Control.FromHandle(hWnd);
				System.Windows.Forms.Form form = control.FindForm();
				System.Windows.Forms.FormBorderStyle border = System.Windows.Forms.FormBorderStyle.FixedSingle;

				switch (displayType)
				{
					case DisplayType.Windowed:
						border = System.Windows.Forms.FormBorderStyle.FixedSingle;
						Game.InputManager.clipCursor = false;
						break;

					case DisplayType.WindowedBorderless:
						border = System.Windows.Forms.FormBorderStyle.None;
						Game.InputManager.clipCursor = false;
						break;

					case DisplayType.Fullscreen:
						border = System.Windows.Forms.FormBorderStyle.None;
						Game.InputManager.clipCursor = true;
						break;

					case DisplayType.FullscreenBorderless:
						border = System.Windows.Forms.FormBorderStyle.None;
						Game.InputManager.clipCursor = false;
						break;
				}

				if (displayType == DisplayType.FullscreenBorderless || displayType == DisplayType.Fullscreen)
				{
					Game.graphics.PreferredBackBufferWidth = Game.GraphicsDevice.Adapter.CurrentDisplayMode.Width;
					Game.graphics.PreferredBackBufferHeight = Game.GraphicsDevice.Adapter.CurrentDisplayMode.Height;
				}
				else
				{
					Game.graphics.PreferredBackBufferWidth = SaveManager.configFile.screenWidth;
					Game.graphics.PreferredBackBufferHeight = SaveManager.configFile.screenHeight;
				}

				// The virtual screen is told the physical size changed before the new back buffer
				// is applied.
				m_virtualScreen.PhysicalResolutionChanged();

				if (displayType == DisplayType.Fullscreen || currentDisplayType == DisplayType.Fullscreen)
				{ Game.graphics.ToggleFullScreen(); }
				else
				{ Game.graphics.ApplyChanges(); }

				// The border is set after the graphics change, and borderless fullscreen is then
				// moved to the desktop's top-left corner.
				form.FormBorderStyle = border;

				if (displayType == DisplayType.FullscreenBorderless)
				{ MoveScreenToTopLeftCorner(); }

				m_currentDisplayType = displayType;
			}
		}

		/// <summary>
		/// Finds the WinForms form that hosts the game window and moves it to the screen origin.
		/// </summary>
		public void MoveScreenToTopLeftCorner()
		{
			IntPtr hWnd = Game.Window.Handle;
			System.Windows.Forms.Control control = System.Windows.Forms.Control.FromHandle(hWnd);
			System.Windows.Forms.Form form = control.FindForm();

			form.Location = new System.Drawing.Point(0, 0);
		}
	}
}
