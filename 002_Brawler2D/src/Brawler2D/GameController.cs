/*
 * Runs the game host. The constructor fixes the culture and the window and back-buffer settings
 * from the saved config. Initialize builds input, the console, the command and variable systems,
 * physics and the screen manager, and the framework's base Initialize then drives LoadContent,
 * which loads debug assets, input maps and audio and picks the first screen. LoadGame is a
 * coroutine that loads banks, fonts, spritesheets and the remaining managers in small steps and
 * sets gameLoaded at its end. Update and Draw check that flag before touching those managers, and
 * Draw records or replays its own delta beside the one Update handles.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Threading;
using System.Globalization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO;
using System.Resources;
using Tweener;
using InputSystem2;
using SpriteSystem2;
using Steamworks;
using JalmeVik;
using CDGCore;
using static BlitNet;
using Brawler2D.Resources;
#endregion

namespace Brawler2D
{
    public partial class GameController : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Set to the instance in the constructor so other code can reach the running game without
        /// holding a reference.
        /// </summary>
        public static GameController g_game = null;

        /// <summary>
        /// Launch arguments. StartOnlineRequest appends a room id here, and QueuedOnlineRequest and
        /// CheckAndStartOnline treat a non-empty array as a pending online request.
        /// </summary>
        internal string[] m_gameArgs;

        private GraphicsDeviceManager m_graphics;
        private Camera2D m_camera;

        private BrawlerScreenManager m_screenManager;
        private InputManager m_inputManager;
        private PhysicsManager m_physicsManager;

        private static string m_editorLevelName { get { return  null; } }

        //Managers
        private TextObjManager m_textManager;
        private SpriteObjManager m_spriteManager;
        private ProjectileManager m_projectileManager;
        private PlayerManager m_playerManager;
        private EnemyManager m_enemyManager;
        private ItemDropManager m_itemDropManager;
        private BrawlerDebugManager m_debugManager;
        private ShaderManager m_shaderManager;
        private CultureInfo m_ci;

        private CDConsole m_console;

        /// <summary>
        /// Multiplier applied to every frame's delta in CalculateElapsedSeconds; for example 0.5
        /// turns a 1/60 s frame into about 0.0083 s, running the simulation at half speed.
        /// </summary>
        private static float m_timeScaleMod = 1.0f;

        private static FMODManager m_soundManager;

        private List<string> m_gamepadIconNameList;

        public List<string> gamepadIconNameList { get { return m_gamepadIconNameList; } }

        public BrawlerMap m_inputMap;

        private CVar sv_maxfps;
        private CVar sv_maxplayers;

        public static Texture2D GenericTexture;
        public static SpriteFont GenericFont;
        public static Texture2D GenericCircle;
        public static Texture2D GenericCircleSmall;

        /// <summary>
        /// Update negates this value every frame, so CalculateElapsedSeconds adds +0.000001 on one
        /// frame and -0.000001 on the next; Draw in the same frame reads the same sign as Update
        /// did.
        /// </summary>
        public float m_epsilon = 0.000001f; //used to fix delta precision, because sometimes deltas can vary between unequal during the same frame

        private bool m_isArcadeMode;

        /// <summary>
        /// Set by Draw and cleared at the end of Update; if Draw did not run since the previous
        /// Update, Update calls it itself so every update is followed by a drawn frame.
        /// </summary>
        private bool m_drawCalled;

        /// <summary>
        /// Two content managers over the same root. Content loaded into disposableContent can be
        /// unloaded on its own, while the fonts, spritesheets and textures loaded by LoadContent
        /// and LoadGame stay in nonDisposableContent.
        /// </summary>
        private ContentManager m_disposableContent;
        public ContentManager nonDisposableContent;

        /// <summary>
        /// Set only at the end of LoadGame; Update uses it to skip the player manager, global input
        /// map and shader manager until those exist.
        /// </summary>
        private bool m_gameLoaded;
        public bool gameLoaded
        {
            get { return m_gameLoaded; }
        }

        /// <summary>
        /// Cleared in each Update before UpdateGlobalInputState runs; that method sets it after
        /// feeding the map, so the map receives at most one input mask per frame.
        /// </summary>
        private bool m_globalInputMapUpdated;

        public ContentManager disposableContent
        {
            get { return m_disposableContent; }
            set { m_disposableContent = value; }
        }

        public static float timeScaleMod
        {
            get { return m_timeScaleMod; }
            set { m_timeScaleMod = value; }
        }

        public CDConsole console
        {
            get { return m_console; }
        }

        public static bool runningFromEditor
        {
            get { return m_editorLevelName != null;  }
        }

        public GraphicsDeviceManager graphics
        {
            get { return m_graphics; }
        }

        public CultureInfo cultureInfo
        {
            get { return m_ci; }
        }

        public Camera2D Camera
        {
            get { return m_camera; }
        }

        public static FMODManager soundManager
        {
            get { return m_soundManager; }
        }

        public ShaderManager shaderManager
        {
            get { return m_shaderManager; }
        }

        public ItemDropManager ItemDropManager
        {
            get { return m_itemDropManager; }
        }

        public InputManager InputManager
        {
            get { return m_inputManager; }
        }

        public PhysicsManager PhysicsManager
        {
            get { return m_physicsManager; }
        }

        public BrawlerScreenManager ScreenManager
        {
            get { return m_screenManager; }
        }

        public SpriteObjManager SpriteManager
        {
            get { return m_spriteManager; }
        }

        public TextObjManager TextManager
        {
            get { return m_textManager; }
        }

        public ProjectileManager ProjectileManager
        {
            get { return m_projectileManager; }
        }

        public PlayerManager PlayerManager
        {
            get { return m_playerManager; }
            set { m_playerManager = value; }
        }

        public EnemyManager EnemyManager
        {
            get { return m_enemyManager; }
            set { m_enemyManager = value; }
        }

        public BrawlerDebugManager DebugManager
        {
            get { return m_debugManager; }
        }

        public BrawlerMap InputMap
        {
            get { return m_inputMap; }
        }

        public bool IsArcadeMode
        {
            get { return m_isArcadeMode; }
            set { m_isArcadeMode = value; }
        }

        /// <summary>
        /// Runs before Initialize: g_game is set first, the config is loaded with the en-US
        /// culture, and the back buffer is then sized from that config.
        /// </summary>
        public GameController(string[] args = null)
        {
            // Create an "en-US" culture for use by the game.
            g_game = this;

            // This culture is handed to SaveManager.LoadConfig, SpriteLibrary and
            // SaveManager.LoadControls, so number parsing and formatting use '.' whatever the
            // machine's locale.
            m_ci = new CultureInfo("en-US", false);
            m_ci.NumberFormat.CurrencyDecimalSeparator = ".";

            // tell the thread to use our created culture as the application's
            // default culture.
            if (System.Threading.Thread.CurrentThread.CurrentCulture.Name != "en-US")
            {
                // The thread cultures are replaced only when they differ, so default string
                // conversions on this thread also follow en-US.
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US", false);
            }

            // Must run before the back-buffer sizes below and the settings read in Initialize and
            // LoadContent, which all come from SaveManager.configFile.
            SaveManager.LoadConfig(m_ci);
            m_gameArgs = args;   

            m_graphics = new GraphicsDeviceManager(this);
            this.Content.RootDirectory = "Content";

            this.Window.Title = "Full Metal Furies";

            if (GlobalEV.USE_FIXED_TIMESTEP)
            {
                IsFixedTimeStep = true;
            }
            else
            {
                IsFixedTimeStep = false;
            }
            this.Window.AllowUserResizing = false;
            JalmeVik.JalmeVikEV.MinimumFPS = 1f / 30f;

            // Internal resolution used by the camera and by the physics collision bounds set in
            // LoadGame, independent of the window's back-buffer size taken from the config.
            JalmeVikEV.ScreenWidth = 960;
            JalmeVikEV.ScreenHeight = 540;

            m_graphics.PreferredBackBufferWidth = SaveManager.configFile.screenWidth;
            m_graphics.PreferredBackBufferHeight = SaveManager.configFile.screenHeight;

            m_graphics.SynchronizeWithVerticalRetrace = !GlobalEV.DISABLE_VSYNC;
            // A zero sleep time keeps the game loop running at full rate while the window is
            // inactive instead of pausing between frames.
            this.InactiveSleepTime = new TimeSpan(0);

            m_disposableContent = new ContentManager(Services, Content.RootDirectory);
            nonDisposableContent = new ContentManager(Services, Content.RootDirectory);

            SleepUtil.DisableScreensaver();
        }

        /// <summary>
        /// The order matters. CmdSystem and CVarSystem are initialized before InitSystemCVars and
        /// InitServer register variables and commands. InitServer creates the PhysicsManager that
        /// InitClient passes to the debug manager, and InitClient creates the screen manager that
        /// ChangeResolutionTest then uses.
        /// </summary>
        protected override void Initialize()
        {
            GlobalEV.SOUNDBANK_TEST_DIRECTORY = SaveManager.configFile.debugSoundDirectory;

            // Four gamepads numbered 1 to 4; controller index 0 is used for the keyboard, as in
            // DebugActivatePlayer and UpdateGlobalInputState.
            m_inputManager = new InputManager((byte)4, this.Services, this.Window);

            // Applies the same stick dead zone (0.20) and angle hysteresis (30) to each gamepad;
            // the loop variable is offset by one so index 0 is left out.
            for (sbyte i = 0; i < 4; ++i)
            {
                m_inputManager.SetDeadzone((sbyte)(i + 1), 0.20f);
                m_inputManager.SetAngleHysteresis((sbyte)(i + 1), 30f);
            }

            m_console = new CDConsole(m_inputManager, this.GraphicsDevice, "DebugFont");

            CmdSystem.Initialize();
            CVarSystem.Initialize();
            CDGDebug.Initialize();

            InitSystemCVars();

            InitServer();
            InitClient();

            ScreenManager.ChangeResolutionTest((DisplayType)SaveManager.configFile.screenMode);
            LocaleBuilder.languageType = SaveManager.configFile.languageType;
            
            // The framework's base Initialize calls LoadContent, so the debug font, sound manager
            // and first screen are ready before NetInitialize hooks the lobby callbacks.
            base.Initialize();

            NetInitialize();
        }

        public void DeviceResetHandler(object sender, EventArgs e)
        {
            Console.WriteLine("Graphics device resetting");
        }

        public void DeviceDisposingHandler(object sender, EventArgs e)
        {
            Console.WriteLine("Graphics device disposed.");
        }

        /// <summary>
        /// Registers read-only system variables; sv_maxfps defaults to "60" and is kept in a field
        /// for later reads.
        /// </summary>
        public void InitSystemCVars()
        {
            // update common engine variables
            CVar sys_guid = CVarSystem.GetCVar("sys_guid", "1", (cvar_flags.CVAR_SYSTEM | cvar_flags.CVAR_READONLY), "GUID of the next GameObj that will be created.", ""); ;

            sv_maxfps = CVarSystem.GetCVar("sv_maxfps", "60", (cvar_flags.CVAR_SYSTEM | cvar_flags.CVAR_READONLY), "Maximum simulation frames per second.");

        }

        /// <summary>
        /// Creates the physics manager, registers sv_maxplayers with a default of "4", initializes
        /// the tween system and the EV tables, sets up the save files, and binds console commands.
        /// </summary>
        private void InitServer()
        {
            m_physicsManager = new PhysicsManager();

            sv_maxplayers = CVarSystem.GetCVar("sv_maxplayers", "4", (cvar_flags.CVAR_SYSTEM | cvar_flags.CVAR_READONLY), "Max # players in a server.", "");

            Tweener.Tween.Initialize(200);
            AttackEV.Initialize();
            PlayerEV.Initialize();
            EnemyEV.Initialize();
            SkillEV.Initialize();
            SongEV.Initialize();
            EquipmentEV.Initialize();
            SaveManager.InitializeGameFiles(this);

            // Both "exit" and "quit" route to ExitGame, which ignores its argument, so any text
            // typed after the command is dropped.
            CmdSystem.RegisterCmd("exit", ExitGame);
            CmdSystem.RegisterCmd("quit", ExitGame);

            CmdSystem.RegisterCmd("ach", AchievementHelper.QueryAchievementStatus);
            CmdSystem.RegisterCmd("unlock_ach", AchievementHelper.UnlockAchievement);
        }

        /// <summary>
        /// Needs the GraphicsDevice, which exists by the time Initialize runs, and the
        /// PhysicsManager created by InitServer for the debug manager.
        /// </summary>
        private void InitClient()
        {

            m_camera = new Camera2D(this.GraphicsDevice, JalmeVikEV.ScreenWidth, JalmeVikEV.ScreenHeight);
            m_debugManager = new BrawlerDebugManager(this, m_inputManager, PhysicsManager, this.GraphicsDevice, "DebugFont");

            SpriteLibrary.Initialize(m_ci);

            m_screenManager = new BrawlerScreenManager(this, m_camera);

            
        }

        private void ExitGame(string args)
        {
            this.Exit();
        }

        protected override void LoadContent()
        {
          
            graphics.PreferMultiSampling = true;

            // LoadSpriteFont is a step-wise enumerator; draining it with an empty loop loads the
            // debug font completely before the console and debug manager below use it.
            foreach (var itr in SpriteLibrary.LoadSpriteFont(nonDisposableContent, "Fonts//DebugFont"))
            {
            }

            m_console.OnLoadContent();

            m_debugManager.LoadContent();
            m_debugManager.Initialize();

            // The input map starts with keyboard input enabled and the default gamepad buttons and
            // keys; UpdateGlobalInputState later converts device states through this map.
            m_inputMap = new BrawlerMap();
            m_inputMap.useKeyboard = true;
            PlayerObj.InitializeDefaultButtons(m_inputMap);
            PlayerObj.InitializeDefaultKeys(m_inputMap);

            m_gamepadIconNameList = new List<string>();

            InitializeGamepadIcons();

            m_soundManager = new FMODManager(64);
            m_soundManager.LoadEngine(Camera, GlobalEV.ENABLE_FMOD_PROFILING);
            // The audio listener follows the screen manager's camera at a fixed z distance of 2,
            // with listener distances scaled by 1/75.
            m_soundManager.positionListener = m_screenManager.Camera;
            m_soundManager.listenerZDistance = 2f;
            m_soundManager.listenerDistanceMultiplierMod = 1f / 75f;

            // When PRELOAD_ALL_DATA is set, the whole LoadGame coroutine runs here in one go and
            // each yielded step is discarded.
            if (GlobalEV.PRELOAD_ALL_DATA)
            {
                foreach (var itr in LoadGame())
                {

                }
            }

            Camera.Position = new Vector2(660, 360); // individual screens will override this position

            // Startup screen priority: an editor level name, then a non-empty debugLevelName from
            // the config, then the splash screen for retail, demo or QA builds, otherwise the
            // Engagement screen.
            if (m_editorLevelName != null)
            {
                m_screenManager.LoadScreen(m_editorLevelName);
            }
            else if (SaveManager.configFile.debugLevelName != "" && SaveManager.configFile.debugLevelName != null)
            {
                m_screenManager.LoadScreen(SaveManager.configFile.debugLevelName);
            }
            else if (GlobalEV.CREATE_RETAIL_VERSION || GlobalEV.CREATE_DEMO_VERSION || GlobalEV.CREATE_CONSOLE_QA_VERSION)
            {
                m_screenManager.LoadScreen(ScreenType.CDGSplash);
            }
            else
            {
                m_screenManager.LoadScreen(ScreenType.Engagement);
            }
        }

        /// <summary>
        /// Builds the list of gamepad icon set names from the XML files in Content/Art/Input.
        /// "_Spritesheet" is removed and everything up to and including the first underscore is
        /// dropped, so InputIcons_PadA_Spritesheet.xml gives "PadA". A name without an underscore
        /// is kept whole, because IndexOf returns -1 and Substring(0) returns the full string.
        /// </summary>
        public void InitializeGamepadIcons()
        {
            m_gamepadIconNameList = new List<string>();

            DirectoryInfo dirInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "/" + Content.RootDirectory + "/Art/Input");
            FileInfo[] fileNames = dirInfo.GetFiles("*.xml");

            foreach (FileInfo itr in fileNames)
            {
                string name = Path.GetFileNameWithoutExtension(itr.Name);
                name = name.Replace("_Spritesheet", "");

                int offsetPos = name.IndexOf('_');


                name = name.Substring(offsetPos + 1);
                // The keyboard set is kept out of the gamepad list; LoadAllIconSpritesheets and
                // UnloadAllIconSpritesheets handle it separately, after the gamepads.
                if (name != "Keyboard")
                {
                    m_gamepadIconNameList.Add(name);
                }
            }

            // More than ten gamepad sets stops startup with an exception.
            if (m_gamepadIconNameList.Count > 10)
            {
                throw new Exception("Too many gamepad spritesheets loaded from input folder");
            }
        }

        
        /// <summary>
        /// Loads every gamepad icon sheet and then the keyboard sheet, rebuilding each path from
        /// the stored name.
        /// </summary>
        public void LoadAllIconSpritesheets()
        {
            foreach (var itr in m_gamepadIconNameList)
            {
                LoadInputIconSpritesheet(itr);
            }
            LoadInputIconSpritesheet("Keyboard");
        }

        public void UnloadAllIconSpritesheets()
        {
            foreach (var itr in m_gamepadIconNameList)
            {
                UnloadInputIconSpritesheet(itr);
            }
            UnloadInputIconSpritesheet("Keyboard");
        }

        /// <summary>
        /// Reverses the name extraction in InitializeGamepadIcons by putting back the "InputIcons_"
        /// prefix and the "_Spritesheet" suffix, so "PadA" loads
        /// .../Art/Input/InputIcons_PadA_Spritesheet. The round trip only matches files that follow
        /// that pattern.
        /// </summary>
        public void LoadInputIconSpritesheet(string inputIconName)
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + "/" + Content.RootDirectory + "/Art/Input";

            path += "/InputIcons_" + inputIconName + "_Spritesheet";
            SpriteLibrary.LoadSpritesheet(GraphicsDevice, path, true);
        }

        /// <summary>
        /// Builds the same path as LoadInputIconSpritesheet, so each sheet is released under the
        /// key it was loaded with.
        /// </summary>
        public void UnloadInputIconSpritesheet(string iconSpritesheetName)
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + "/" + Content.RootDirectory + "/Art/Input";

            path += "/InputIcons_" + iconSpritesheetName + "_Spritesheet";
            SpriteLibrary.UnloadSpritesheet(path);
        }

        /// <summary>
        /// Loads everything else the game needs as a coroutine: each yield return null marks a
        /// point where the caller can stop for a frame and show progress. The body runs only while
        /// m_gameLoaded is false, and the flag is set only after the enumerator reaches its end, so
        /// a caller must drain it fully. Enumerating it again after that loads nothing.
        /// </summary>
        public IEnumerable<object> LoadGame()
        {
            if (!m_gameLoaded)
            {
                #region Load Sounds

                string[] soundbankPaths =
                {
                    "Content/Audio/SFX/Master Bank",
                    "Content/Audio/SFX/Master Bank.strings",
                    "Content/Audio/Music/Stingers",
                    "Content/Audio/SFX/sfx_master",
                    "Content/Audio/SFX/interactive_instruments"
                };

                // A configured test directory replaces the five default bank paths with the same
                // bank names under that directory.
                if (GlobalEV.SOUNDBANK_TEST_DIRECTORY != "" && GlobalEV.SOUNDBANK_TEST_DIRECTORY != null)
                {
                    // A trailing '/' is added unless the path already ends in '/' or '\', so
                    // "banks" becomes "banks/" before the bank names are appended. The global
                    // value itself is changed, so a later pass adds nothing.
                    char final_char = GlobalEV.SOUNDBANK_TEST_DIRECTORY[GlobalEV.SOUNDBANK_TEST_DIRECTORY.Length - 1];
                    switch (final_char)
                    {
                        case '/': break;
                        case '\\': break;
                        default: GlobalEV.SOUNDBANK_TEST_DIRECTORY += '/'; break;
                    }

                    soundbankPaths = new string[]
                    {
                        GlobalEV.SOUNDBANK_TEST_DIRECTORY + "Master Bank",
                        GlobalEV.SOUNDBANK_TEST_DIRECTORY + "Master Bank.strings",
                        GlobalEV.SOUNDBANK_TEST_DIRECTORY + "Stingers",
                        GlobalEV.SOUNDBANK_TEST_DIRECTORY + "sfx_master",
                        GlobalEV.SOUNDBANK_TEST_DIRECTORY + "interactive_instruments"
                    };
                }

                // Banks load in array order with one yield per bank; the music and sound groups
                // are loaded only after all banks.
                foreach (string itr in soundbankPaths)
                {
                    m_soundManager.LoadBank(itr, true);
                    yield return null;
                }
                
                m_soundManager.LoadMusicGroup();
                yield return null;

                m_soundManager.LoadSoundGroup();
                yield return null;

                // Volumes from the config are applied only once the banks and groups exist.
                m_soundManager.musicVolume = SaveManager.configFile.musicVolume;
                m_soundManager.sfxVolume = SaveManager.configFile.sfxVolume;

                #endregion

                #region Load Basic Fonts

                string[] basicFontList =
                {

                    "Fonts//RobotoBold20Squeezed",
                    "Fonts//RobotoSlab15",
                    "Fonts//RobotoSlab35",
                    "Fonts//Banger10",
                    "Fonts//Banger35",
                    "Fonts//LoveYa35",
                    "Fonts//LoveYa15",
                    "Fonts//Allerta15",
                    "Fonts//AllertaStencil35",
                    "Fonts//NotoSans35",
                    "Fonts//NotoSans35CJK"
                };

                // Each font loader is itself a coroutine; its steps are passed up, so the caller
                // sees one yield per font step.
                foreach (string itr in basicFontList)
                {
                    foreach (var itr2 in SpriteLibrary.LoadSpriteFont(nonDisposableContent, itr))
                    {
                        yield return null;
                    }
                }

                // NotoSans35 must already be loaded by the loop above; its LineSpacing is then
                // overridden to 50.
                SpriteFont temp;
                temp = SpriteLibrary.GetSpriteFont("NotoSans35");
                temp.LineSpacing = 50;
                yield return null;

                #endregion

                yield return null;

                // The window title is replaced with the localized game title, which uses the
                // language set in Initialize.
                Window.Title = LocaleBuilder.getString("LOC_ID_GENERAL_GAME_TITLE");
                yield return null;

                // gamepadIconNameList must already be filled by InitializeGamepadIcons in
                // LoadContent, or only the keyboard sheet loads.
                LoadAllIconSpritesheets();

                #region Load Common Spritesheets

                string[] initSpritesheetList = 
                {

                    "Art//Enemies//EnemyCatSpriteSheet",
                    "Art//Enemies//EnemyDogSpriteSheet",
                    "Art//Enemies//EnemyHazardSpritesheet",
                        
                    "Art//Enemies//EnemyKeySmallSpritesheet",

                    "Art//Players//playerEngineerSpritesheet",
                    "Art//Players//playerHammerSpritesheet",
                    "Art//Players//playerSniperSpritesheet",
                    "Art//Players//playerTankSpritesheet",
                    "Art//Players//PlayerSmallHUDSpritesheet",

                    "Art//Misc//effectsSpritesheet",
                    "Art//Misc//LoadoutUISpritesheet",
                    "Art//Misc//ProjectilesSpritesheet",
                    "Art//Misc//propsSpritesheet",
                    "Art//Misc//WrapUpUISpritesheet",
                    "Art//Misc//DialogueSpritesheet",

                    "Art//Misc//PortraitsSpritesheet",
                    "Art//Misc//Portraits3Spritesheet",
                    "Art//Misc//Portraits4Spritesheet",
                    "Art//Misc//Portraits5Spritesheet",
                    "Art//Misc//Portraits5MinibossSpritesheet",

                    "Art//Misc//SkillTreeSpritesheet",
                    "Art//Misc//LoadingScreenSpritesheet",
                    "Art//Misc//PromComputer_Spritesheet"
                };

                // Spritesheets load through nonDisposableContent, so they stay loaded when
                // disposable content is unloaded.
                foreach (string itr in initSpritesheetList)
                {
                    foreach (var itr2 in SpriteLibrary.LoadSpritesheetCoro(nonDisposableContent, itr))
                    {
                        yield return null;
                    }
                }
                #endregion

                #region Load Non-Spritesheet Art

                // A 1x1 white texture that callers can stretch and tint to draw solid rectangles.
                GenericTexture = new Texture2D(this.GraphicsDevice, 1, 1);
                GenericTexture.SetData<Color>(new Color[] { Color.White });
                GenericFont = nonDisposableContent.Load<SpriteFont>("Fonts//font");
                yield return null;

                GenericCircle = nonDisposableContent.Load<Texture2D>("Art//Misc//Radius");
                yield return null;

                GenericCircleSmall = nonDisposableContent.Load<Texture2D>("Art//Misc//RadiusSmall");
                yield return null;
                #endregion

                #region Set Up Managers
                // Positive Y gravity pulls downward in screen space, and the collision bounds
                // match the 960 x 540 internal resolution set in the constructor.
                m_physicsManager.Gravity = new Vector2(0f, 1050f);
                m_physicsManager.CollisionIDsCollide = false; //custom collision resolution code, for damage system stuff
                m_physicsManager.CollisionBounds = new JalmeVik.CDGRect(0, 0, 960, 540);

                //this is necessary to get a list of level filenames from our current level folder
                DirectoryInfo levelNameList = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "/" + Content.RootDirectory + "/Levels/Compiled");
                // A missing compiled-levels folder stops loading with DirectoryNotFoundException
                // rather than continuing with no levels.
                if (!levelNameList.Exists) { throw new DirectoryNotFoundException(); }

                List<string> fileNameList = new List<string>();
                FileInfo[] fileNames = levelNameList.GetFiles("*.*");

                foreach (FileInfo fileName in fileNames)
                {
                    string name = Path.GetFileNameWithoutExtension(fileName.Name);

                    // Only files whose name without extension contains "Map_" are passed to the
                    // screen manager; the match is case-sensitive and can sit anywhere in the
                    // name.
                    if (name.Contains("Map_"))
                    {
                        fileNameList.Add(name);
                    }
                }
                yield return null;

                m_screenManager.LoadLevelNameList(fileNameList);
                yield return null;

                #endregion

                // These managers are created only here, so the player, enemy and shader managers
                // are null until LoadGame has run past this point; Update checks gameLoaded before
                // using them.
                m_textManager = new TextObjManager(100);
                m_spriteManager = new SpriteObjManager(100);
                m_projectileManager = new ProjectileManager(this, 100);
                m_itemDropManager = new ItemDropManager(this, 50);
                m_shaderManager = new ShaderManager(this);

                foreach (var itr in m_shaderManager.LoadContent())
                {
                    yield return null;
                }

                // The player manager's content is loaded before its Initialize, and players and
                // enemies are set up before the screen manager loads its own content and
                // initializes.
                m_playerManager = new PlayerManager(this);
                foreach (var itr in m_playerManager.LoadContent())
                {
                    yield return null;
                }

                m_playerManager.Initialize();
                yield return null;

                m_enemyManager = new EnemyManager(this);
                m_enemyManager.Initialize();
                yield return null;

                foreach (var itr in m_screenManager.LoadContent())
                {
                    yield return null;
                }

                m_screenManager.Initialize();
            }

            // Set outside the guard, so it is also set when an already-loaded game is enumerated
            // again.
            m_gameLoaded = true;
        }
        
        protected override void UnloadContent()
        {
          
        }

        /// <summary>
        /// Shutdown order: recording and uP2P cleanup come first, then each active player's rumble
        /// is stopped and their save written by profile index. After that all pads are silenced,
        /// the current screen gets OnExit, session stats are saved when RECORD_SESSION is set, and
        /// Steam is shut down before the framework finishes exiting.
        /// </summary>
        protected override void OnExiting(object sender, ExitingEventArgs args)
        {
            Recording.CleanUp();
            uP2P.libuP2P_liaison_exit();

            // PlayerManager is null if LoadGame never ran, and saving is then skipped.
            if (PlayerManager != null && PlayerManager.activePlayerArray != null)
            {
                for (int itr = 0; itr < PlayerManager.activePlayerArray_count; itr++)
                {
                    PlayerObj player = PlayerManager.activePlayerArray[itr];
                    player.StopRumble();
                    SaveManager.SaveGame(player.profileIndex);
                }
            }

            StopAllRumble();

            if (m_screenManager.CurrentScreen != null)
            {
                m_screenManager.CurrentScreen.OnExit();
            }

            if (GlobalEV.RECORD_SESSION)
            {
                SaveManager.SaveSessionStats();
            }

            Console.WriteLine("SteamAPI Shutdown");
            SteamAPI.Shutdown();

            base.OnExiting(sender, args);
        }

        /// <summary>
        /// Zeroes both motors on all four gamepads, including pads that have no active player.
        /// </summary>
        public static void StopAllRumble()
        {
            for (PlayerIndex itr = PlayerIndex.One; itr <= PlayerIndex.Four; itr++)
            {
                GamePad.SetVibration(itr, 0, 0);
            }
        }

        protected override void Update(GameTime gameTime)
        {
            //fixes games that smash deltaTime in the same frame
            m_epsilon *= -1;

            // Alt+Enter switches to windowed mode from fullscreen, and to fullscreen from any
            // other display type.
            if (InputManager.KeyPressed(Keys.LeftAlt) || InputManager.KeyPressed(Keys.RightAlt))
            {
                if (InputManager.KeyJustPressed(Microsoft.Xna.Framework.Input.Keys.Enter))
                {
                    if (m_screenManager.currentDisplayType != DisplayType.Fullscreen)
                    {
                        m_screenManager.ChangeResolutionTest(DisplayType.Fullscreen);
                    }
                    else
                    {
                        if (m_screenManager.currentDisplayType != DisplayType.Windowed)
                        {
                            m_screenManager.ChangeResolutionTest(DisplayType.Windowed);
                        }
                    }
                }
            }

            float deltaTime = CalculateElapsedSeconds(gameTime);

            // Input is polled only while the window has focus; the console and the simulation
            // still run on the previous input state.
            if (this.IsActive)
            {
                InputManager.Update(deltaTime);
            }

            // The global input map is reset and refreshed once per frame, and only after LoadGame
            // has created the player manager.
            if (gameLoaded)
            {
                PlayerManager.UpdateInputState();

                m_globalInputMapUpdated = false;
                this.UpdateGlobalInputState();
            }

            m_console.Update(deltaTime);
            // The loop body is one simulation frame. It repeats only while a replay is skipping
            // ahead, drawing each skipped frame with SkipDraw set, and breaks to the normal path
            // otherwise.
            while (true)//let the loop only recompute when skipping simulation time
            {
                // Recording and Playback
                if (Recording.replay)
                {
                    // Marks the global map as updated, so any call to UpdateGlobalInputState later
                    // this frame does not feed live input into it during replay.
                    m_globalInputMapUpdated = true;

                    // Replays the recorded frames before frame 0 in one go. Each pass reads the
                    // Update delta, replays queued network messages, updates tweens and screens,
                    // then reads the Draw delta and draws with SkipDraw set. The two ReplayFrame
                    // calls per pass mirror the two deltas recorded per frame, one in Update and
                    // one in Draw.
                    while (Recording.@global.frame < 0)
                    {
                        LoadingScreen.LoadProgress();

                        deltaTime = Recording.@global.ReplayFrame();
                        // Empty-bodied loop: MessageReplay is called until it returns false or
                        // replay ends.
                        do { } while (Recording.replay && Recording.@global.MessageReplay());

                        // allow other systems to operate in parallel
                        Tween.Update(deltaTime);
                        m_screenManager.Update(deltaTime);

                        // draw without animation
                        Camera2D.SkipDraw = true;
                        deltaTime = Recording.@global.ReplayFrame();
                        m_screenManager.Draw(deltaTime);
                        Camera2D.SkipDraw = false;
                    }
                }

                LoadingScreen.LoadProgress();

                // Network Simulation Frame
                if (Recording.@record)
                {
                    Recording.@global.Record(deltaTime); // record time
                    Net.Update(deltaTime); // record network
                    Recording.@global.Bool(Net.HasScreen<NetPauseScreen>()); // record pause state
                }
                else if (Recording.replay)
                {
                    deltaTime = Recording.@global.ReplayFrame(); // replay time
                    
                    // operate through all network frames from last to current
                    do { } while (Recording.replay && Recording.@global.MessageReplay()); 

                    // handle network until the next frame
                    if (Recording.@global != null && Recording.@global.Bool()) // replay invokes pause
                    {
                        // The pause screen is opened on the host's controller index when the
                        // recorded flag is true and it is not already open, and closed when the
                        // flag is false, so the replayed pause state follows the recording frame
                        // by frame.
                        if (!Net.HasScreen<NetPauseScreen>())
                            Net.sm.DisplayScreen(ScreenType.NetPause, Net.pm.hostPlayer.controllerIndex);
                    }
                    else if(Net.HasScreen<NetPauseScreen>()) // recording does not invoke pause
                    {
                        Net.GetScreen<NetPauseScreen>().Close(false);
                    }
                }
                else // online playback
                    Net.Update(deltaTime); // handle network

                // visual Simulation Frame
                Tween.Update(deltaTime);
                // Tweens advance before screens in every path, the same order used in the catch-up
                // replay loop.
                m_screenManager.Update(deltaTime);

                if (Recording.replay || Recording.record) // shadow toggling
                {
                    // F11 toggles shadow drawing only in recording or replay sessions.
                    if (Net.im.KeyJustPressed(Keys.F11))
                        SpriteObj.drawShadow = !SpriteObj.drawShadow;
                }

                // Inputs Outside Simulation Frame
                if (Recording.replay && uP2P.GetAsyncKeyState((int)Keys.Down) != 0)
                {
                    // Holding Down stops skipping.
                    Recording.@global.skipping = false;
                }

                if (Recording.replay && uP2P.GetAsyncKeyState((int)Keys.Right) != 0)
                {
                    // While Right is held, skipping is set to true except on frames that are a
                    // multiple of 120. For example, on frame 240 it becomes false, the loop breaks
                    // and that frame is drawn normally.
                    Recording.@global.skipping = 0 != Recording.@global.frame % 120;
                }

                // While skipping, this frame's Draw delta is read and drawn with SkipDraw set, and
                // then the loop runs the next frame inside the same Update call.
                if (Recording.replay && Recording.@global.skipping)
                {
                    Camera2D.SkipDraw = true;
                    deltaTime = Recording.@global.ReplayFrame();
                    m_screenManager.Draw(deltaTime);
                    Camera2D.SkipDraw = false;
                }
                else // we can draw normally
                {
                    break;
                }
            }

            if (GlobalEV.DEBUG_MODE || GlobalEV.CREATE_CONSOLE_QA_VERSION)
            {
                m_debugManager.Update(deltaTime, gameTime);
            }

            // Sound, shader, Steam and stats updates run once per Update, after the simulation
            // loop, however many replay frames were skipped.
            m_soundManager.Update(deltaTime);

            if (gameLoaded)
            {
                m_shaderManager.Update(deltaTime);
            }

            SteamManager.Update(deltaTime);
            StatsHelper.Update(deltaTime);

            base.Update(gameTime);

            // If the framework did not call Draw since the last Update, it is called here. Each
            // Update then has a matching Draw, which also keeps one Draw delta recorded per
            // Update.
            if (!m_drawCalled)
            {
                Draw(gameTime);
            }
            m_drawCalled = false;
        }

        /// <summary>
        /// Quote steps the language forward and semicolon steps it backward through the seven
        /// values 0 to 6, wrapping: forward from 6 gives 0, and backward from 0 gives 6. All text
        /// is refreshed after each change.
        /// </summary>
        private void ToggleLanguage()
        {
            int languageType = (int)LocaleBuilder.languageType;
            if (InputManager.KeyJustPressed(Keys.OemQuotes))
            {
                languageType++;
                if (languageType >= 7) { languageType = 0; }

                LocaleBuilder.languageType = (LanguageType)languageType;
                LocaleBuilder.RefreshAllText(this);
                Console.WriteLine("Changing to language type: " + (LanguageType)languageType);
            }
            else if (InputManager.KeyJustPressed(Keys.OemSemicolon))
            {
                languageType--;
                if (languageType < 0) { languageType = 6; }

                LocaleBuilder.languageType = (LanguageType)languageType;
                LocaleBuilder.RefreshAllText(this);
                Console.WriteLine("Changing to language type: " + (LanguageType)languageType);
            }
        }

        private int m_millisToSleep = 0;
        /// <summary>
        /// X adds 5 ms and C removes 5 ms of sleep per call while positive; for example, three X
        /// presses make each call sleep 15 ms, lengthening the frame.
        /// </summary>
        private void ImitateSlowdown()
        {
            //imitating slowdown
            if (InputManager.KeyJustPressed(Keys.X))
            {
                m_millisToSleep += 5;
            }
            else if (InputManager.KeyJustPressed(Keys.C))
            {
                m_millisToSleep -= 5;
            }

            if (m_millisToSleep > 0)
            {
                Thread.Sleep(m_millisToSleep);
            }
        }

        /// <summary>
        /// Converts frame time to seconds. A zero or negative elapsed time becomes float.Epsilon,
        /// the value is scaled by timeScaleMod, and then the alternating m_epsilon is added. At 60
        /// fps with a scale of 1, 0.0166667 s becomes 0.0166677 or 0.0166657 depending on the
        /// frame's sign; with a scale of 0 the result is ±0.000001 rather than zero.
        /// </summary>
        private float CalculateElapsedSeconds(GameTime gameTime)
        {
            float deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (deltaTime <= 0)
            {
                deltaTime = float.Epsilon;
            }

            deltaTime = deltaTime * 1 * timeScaleMod;
            deltaTime += m_epsilon;

            return deltaTime;
        }

        /// <summary>
        /// Lets players join on Arena or Map screens, or on a loadout screen that is not
        /// single-player. Enter without Alt, which is kept for the fullscreen toggle, activates the
        /// keyboard player at controller index 0, and Start on gamepad 1–4 activates that gamepad's
        /// player. The first player activated becomes host, and its controller index is stored on
        /// the current screen.
        /// </summary>
        public void DebugActivatePlayer()
        {

            LoadoutScreen loadout = ScreenManager.CurrentScreen as LoadoutScreen;
            if (ScreenManager.CurrentScreenType == ScreenType.Arena || ScreenManager.CurrentScreenType == ScreenType.Map || (loadout != null && !loadout.singlePlayerGame))
            {
                if (InputManager.KeyJustPressed(Keys.Enter))
                {
                    if (!InputManager.KeyPressed(Keys.LeftAlt) && !InputManager.KeyPressed(Keys.RightAlt))
                    {
                        if ((m_playerManager.GetPlayerAtControllerIndex(0) == null))
                        {
                            PlayerObj player = PlayerManager.ActivatePlayer(0);
                            if (player != null)
                            {
                                // numActivePlayers is 1 right after activation only for the first
                                // player, who becomes host.
                                if (PlayerManager.numActivePlayers == 1)
                                {
                                    player.isHost = true;
                                    (ScreenManager.CurrentScreen as BrawlerScreen).hostControllerIndex = player.controllerIndex;
                                }

                                // In an arena the new player is positioned and its text objects
                                // are registered. On a map only the host sets the start position,
                                // zone states and objective, while every joining player refreshes
                                // the map icons.
                                if (ScreenManager.CurrentScreen is ArenaScreen)
                                {
                                    (ScreenManager.CurrentScreen as ArenaScreen).PositionPlayer(player);
                                    player.AddTextObjsToTextManager();
                                }
                                else if (ScreenManager.CurrentScreen is MapScreen)
                                {
                                    MapScreen currentMapScreen = ScreenManager.CurrentScreen as MapScreen;
                                    if (player.isHost)
                                    {
                                        currentMapScreen.PositionPlayerAtStart(player);
                                        currentMapScreen.InitializeZoneStates(player);
                                        currentMapScreen.UpdateObjective(false);
                                        if (GlobalEV.UNLOCK_ALL_LEVELS)
                                        {
                                            currentMapScreen.AutoBeatAllLevels(player);
                                        }
                                    }
                                    currentMapScreen.SetStartingPlayerMapIcons();
                                    
                                }

                                // Only the host's stage and map are set from the screen's current
                                // level name.
                                if (player.isHost)
                                {
                                    SetStartingMapAndLevel(ScreenManager.currentLevelName, player);
                                }

                                // Each joining player's control bindings are loaded with the en-US
                                // culture.
                                SaveManager.LoadControls(player, cultureInfo);
                            }
                        }
                    }
                }
                for (sbyte itr = 1; itr <= 4; itr++)
                {
                    // With ENABLE_ONE_GAMEPAD_MULTIPLAYER set, no Start press is needed: each pass
                    // tries to activate controller itr whenever player slot itr-1 is inactive.
                    if ((InputManager.ButtonJustPressed(Buttons.Start, itr) || GlobalEV.ENABLE_ONE_GAMEPAD_MULTIPLAYER))
                    {
                        if ((m_playerManager.GetPlayerAtControllerIndex(itr) == null && !GlobalEV.ENABLE_ONE_GAMEPAD_MULTIPLAYER) ||
                            (GlobalEV.ENABLE_ONE_GAMEPAD_MULTIPLAYER && !m_playerManager.GetPlayerAtPlayerIndex(itr-1).active))
                        {
                            PlayerObj player = PlayerManager.ActivatePlayer(itr);
                            if (player != null)
                            {
                                if (PlayerManager.numActivePlayers == 1)
                                {
                                    player.isHost = true;

                                    (ScreenManager.CurrentScreen as BrawlerScreen).hostControllerIndex = player.controllerIndex;
                                }

                                if (ScreenManager.CurrentScreen is ArenaScreen)
                                {
                                    (ScreenManager.CurrentScreen as ArenaScreen).PositionPlayer(player);
                                    player.AddTextObjsToTextManager();
                                }
                                else if (ScreenManager.CurrentScreen is MapScreen)
                                {
                                    MapScreen currentMapScreen = ScreenManager.CurrentScreen as MapScreen;

                                    if (player.isHost)
                                    {
                                        currentMapScreen.PositionPlayerAtStart(player);
                                        currentMapScreen.InitializeZoneStates(player);
                                        currentMapScreen.UpdateObjective(false);
                                        if (GlobalEV.UNLOCK_ALL_LEVELS)
                                        {
                                            currentMapScreen.AutoBeatAllLevels(player);
                                        }
                                    }
                                    currentMapScreen.SetStartingPlayerMapIcons();
                                }

                                if (player.isHost)
                                {
                                    SetStartingMapAndLevel(ScreenManager.currentLevelName, player);
                                }

                                SaveManager.LoadControls(player, cultureInfo);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the player's stage to the level name and derives the map from it. A name containing
        /// "Map" is its own map, and a world tag picks that world's map: "Level_W03_02" gives
        /// "Map_World_03", and "_W99" gives "Map_Nexus_01". A name matching none leaves currentMap
        /// unchanged, and a null name changes nothing. The "Map" test runs first, so it wins over
        /// any world tag.
        /// </summary>
        private void SetStartingMapAndLevel(string levelName, PlayerObj player)
        {
            if (levelName == null) { return; }
            player.currentStage = levelName;

            if (levelName.Contains("Map"))
            {
                player.currentMap = levelName;
            }
            else if (levelName.Contains("_W01"))
            {
                player.currentMap = "Map_World_01";
            }
            else if (levelName.Contains("_W02"))
            {
                player.currentMap = "Map_World_02";
            }
            else if (levelName.Contains("_W03"))
            {
                player.currentMap = "Map_World_03";
            }
            else if (levelName.Contains("_W04"))
            {
                player.currentMap = "Map_World_04";
            }
            else if (levelName.Contains("_W05"))
            {
                player.currentMap = "Map_World_05";
            }
            else if (levelName.Contains("_W99"))
            {
                player.currentMap = "Map_Nexus_01";
            }
        }
        

        private void WriteConfigFile()
        {
        }


        protected override void Draw(GameTime gameTime)
        {
            m_drawCalled = true;
            GraphicsDevice.Clear(Color.CornflowerBlue);

            float deltaTime = CalculateElapsedSeconds(gameTime);

            // Records this Draw's delta or, in replay, reads it back. Update handles its own
            // delta, so each frame holds two deltas in a fixed order.
            if (Recording.record)
                Recording.@global.Record(deltaTime);
            else if (Recording.replay)
                deltaTime = Recording.@global.ReplayFrame();

            m_screenManager.Draw(deltaTime);
            base.Draw(gameTime);
        }

        /// <summary>
        /// WordWrap release build length tester
        /// </summary>
        public void RunDialogueStringLengthTest()
        {

            // A centered text object with a wrap width of 750 stands in for a dialogue line, so
            // each string's line count and height can be measured.
            PlayerActionTextObj test = new PlayerActionTextObj("LoveYa35");
            test.TextAlign = TextAlign.Center;
            test.HeightAnchorAlign = HeightAlign.Center;
            test.Position = (new Vector2(100f, 368f));


            test.forceDraw = true;
            test.TextureColor = Color.Black;

            test.WordWrap = 750;

            // The resource culture is set before resource sets are read, but only if none is set
            // yet.
            if (LocStrings.Culture == null)
            {
                LocStrings.Culture = new CultureInfo("en-US", false)
                {
                    NumberFormat =
                    {
                        CurrencyDecimalSeparator = "."
                    }
                };
            }

            // For each of the seven languages, the font is switched and sized for dialogue, then
            // every resource key is rendered. Text that wraps to more than 5 lines switches to the
            // small dialogue size, and a height above 130 is logged as an overrun; for example, a
            // 6-line string still 140 high after the switch is reported.
            for (int itr = 0; itr < 7; itr++)
            {
                LocaleBuilder.languageType = (LanguageType)itr;

                Console.WriteLine("--- BEGINNING DIALOGUE TEXT OVERRUN TEST FOR LANGUAGE: " + LocaleBuilder.languageType + " ---");

                test.ChangeFont(LocaleBuilder.GetLanguageFont(test.FontName));
                test.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_DIALOGUE_SCREEN_DIALOGUE_FONT_SIZE");

                ResourceSet set = LocStrings.ResourceManager.GetResourceSet(LocStrings.Culture, true, true);
                foreach (DictionaryEntry var in set)
                {
                    string locID = var.Key.ToString();

                    test.Text = LocaleBuilder.getString(locID);
                    if (test.NumLines > 5)
                    {
                        test.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_DIALOGUE_SCREEN_DIALOGUE_FONT_SIZE_SMALL");
                    }

                    if (test.AbsHeight > 130)
                    {
                        Console.WriteLine("WARNING: Overrun detected in locID: " + locID + " Height: " + test.AbsHeight);
                    }
                    
                }

                Console.WriteLine("--- DIALOGUE TEXT OVERRUN TEST COMPLETE FOR LANGUAGE: " + LocaleBuilder.languageType + " ---");
            }
        }

        private int SumArray(int[] array)
        {
            int returner = 0;
            for (int itr = 0; itr < array.Length; ++itr)
            {
                returner += array[itr];
            }

            return returner;
        }

        /// <summary>
        /// ORs the input masks converted from gamepads 1–4, the keyboard and the mouse into one
        /// value for the global map, and returns the device that acted. That is the lowest gamepad
        /// with any input, 0 if the keyboard has input, or -1 if neither. Mouse input is merged but
        /// never picks the device; for example, pads 2 and 3 pressing gives 2, and adding a
        /// keyboard key gives 0.
        /// </summary>
        public int UpdateGlobalInputState()
        {
            uint input = 0;
            int device = -1;

            GamePadState tempGPState;
            uint gamepadComponent;

            for (int i = 0; i < 4; ++i)
            {
                tempGPState = InputManager.GetGamepadState((sbyte)(i + 1));
                gamepadComponent = m_inputMap.ConvertInput(ref tempGPState);

                if (device < 0 && gamepadComponent != 0)
                {
                    device = (i + 1);// Find the next controller after the lowest controller that presses a button to act globally
                }

                input |= gamepadComponent;
            }

            KeyboardState tempKBState = InputManager.GetKeyboardState();
            uint keyboardComponent = m_inputMap.ConvertInput(ref tempKBState);

            if (keyboardComponent != 0)
            {
                device = 0;  // Priority when keyboard is pressed
            }

            input |= keyboardComponent;

            MouseState tempMState = InputManager.GetMouseState();
            input |= m_inputMap.ConvertInput(ref tempMState);

            // The returned device is computed on every call, but the map is updated only by the
            // first call after Update clears the flag.
            if (!m_globalInputMapUpdated)
            {
                m_globalInputMapUpdated = true;
                m_inputMap.Update(input);
            }

            return device;
        }

        #region Net Methods
        /// <summary>
        /// Registers the game's handlers with the lobby: online start requests, network message
        /// processing, gamepad take and drop, and incoming voice.
        /// </summary>
        public void NetInitialize()
        {
            Lobby.Hook(StartOnlineRequest, Net.TryProcessMessage, Net.GamepadTake, Net.GamepadDrop, PlayVoice);
        }

        public static void PlayVoice(ulong author, System.IO.BinaryReader voice)
        {
            // Reads up to 262144 bytes from the reader and plays them as 11025 Hz mono sound.
            var SoundEffect = new SoundEffect(voice.ReadBytes(262144), 11025, AudioChannels.Mono);
            SoundEffect.Play();
        }

        /// <summary>
        /// Appends the room id to the launch arguments, which makes QueuedOnlineRequest true. If no
        /// check is pending and the current screen is none of the listed splash, trailer, attract
        /// or credits screens, network state is reset and CheckAndStartOnline is scheduled by name
        /// half a second later through the tween system. On a listed screen the room id stays
        /// queued for a later CheckAndStartOnline.
        /// </summary>
        public void StartOnlineRequest(ulong room)
        {
            // Fake the args
            m_gameArgs = m_gameArgs.Concat(new string[] { room.ToString() }).ToArray();

            // Start the new screen
            if (!multiSpendOnlineRequest &&
                m_screenManager.CurrentScreenType != ScreenType.Trailer && // Whitelist
                m_screenManager.CurrentScreenType != ScreenType.AttractMode &&
                m_screenManager.CurrentScreenType != ScreenType.CDGSplash &&
                m_screenManager.CurrentScreenType != ScreenType.GalvoBexSplash &&
                m_screenManager.CurrentScreenType != ScreenType.WarningSplash &&
                m_screenManager.CurrentScreenType != ScreenType.Credits && // Blacklist
                m_screenManager.CurrentScreenType != ScreenType.SpecialCredits)
            {
                BlitNet.Reset(); // amnesia for when we fail
                Tween.RunFunction(0.5f, this, "CheckAndStartOnline");
                multiSpendOnlineRequest = true;
            }
        }

        public bool QueuedOnlineRequest() { return m_gameArgs.Length > 0; }
        /// <summary>
        /// True between scheduling CheckAndStartOnline and its run, so repeated requests in that
        /// window do not schedule it twice.
        /// </summary>
        private bool multiSpendOnlineRequest = false; 
        /// <summary>
        /// Clears the pending flag first, then returns false if an online init screen is already
        /// awaiting or no arguments are queued. Otherwise it marks the init screen as awaiting with
        /// create false and shows it with controller index -1. While the screen manager is loading,
        /// that display is deferred to FinishedLoadingAllCallback.
        /// </summary>
        public bool CheckAndStartOnline()
        {
            multiSpendOnlineRequest = false;
            if (XBOOnlineInitScreen.awaiting_instance || m_gameArgs.Length == 0) return false;
            XBOOnlineInitScreen.awaiting_instance = true;
            XBOOnlineInitScreen.create = false;

            // Display the SM
            if (Net.sm.IsLoading())
                BrawlerScreenManager.FinishedLoadingAllCallback = new System.Action(() => Tween.RunFunction(0, ScreenManager, "DisplayScreen", ScreenType.XBOOnlineInit, -1));
            else
                Tween.RunFunction(0
                    , ScreenManager
                    , "DisplayScreen"
                    , ScreenType.XBOOnlineInit
                    , -1
                );

            return true;
        }
        #endregion

    }
}
