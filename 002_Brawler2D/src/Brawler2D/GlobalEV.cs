using System;


using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public class GlobalEV
    {
        //Config Director Name
        public const string CONFIG_DIRECTORY_NAME = @"BraroFen\Full Metal Furies";
        
        //Input
        public const float       DEFAULT_GAMEPAD_DEADZONE               = 0.2f;  //Default value for gamepad dead zones
        public const float       DEFAULT_GAMEPAD_THUMBSTICK_ANGLE       = 30.0f;
        
        //Gold
        public static readonly Single[] GOLD_DROP_MINMAX = { 2.5f, 3.0f };
        
        //Item Drops
        public static Vector2 ITEM_DROP_SPEED_MOD  = new Vector2(10, 50);
        public static Vector2 ITEM_DROP_DISTANCE   = new Vector2(50, 100);
        public const int ITEM_DROP_SPEED                                = 115;  //Decides how fast the item will fly up to the given target
        public const float ITEM_DROP_MAGNET_DELAY                       = 1.0f; //Decides how long the item will fly up in seconds to the target
        public const float HEALTHDROP_HEAL_AMT                          = 0.25f;//Decides how much the health drop will heal its target in percentages
        public const float CHANCE_TO_DROP_CHEST                         = 0.0f; //Decides the probability of a drop occuring
        public const float MEDPACK_DROP_PERCENT_CHANCE                  = 0.055f;   //Decides the probability of medpack drops per every kill
        public const float POTION_DROP_PERCENT_CHANCE                   = 0.03f;    //Decides the probability of potion drops per every kill
        
        //Multiplayer adjustment values
        public static readonly Single[] MULTIPLAYER_GOLD_REDUC_MOD        = { 1.0f, 1.0f, 1.0f, 1.0f }; //1=1 player, 2=2 players, etc
        public static readonly Single[] MULTIPLAYER_GOLD_DROP_CHANCE_MOD  = { 1.0f, 0.1f, 0.1f, 0.1f }; 
        //Gold Drops
        public const float CHANCE_TO_DROP_GOLD = 0.8f;          //Decides the probability of a gold drop occuring
        public const float ENEMY_LEVELGOLD_MOD = 0.095f;        //Decides how much an Enemies Level will affect gold drop
        public const float CHEST_CHESTGOLD_MOD = 1.0f;          //Decides how much gold drops from a chest.  Since chests don't drop XP, it bears more gold
        public const float FIRST_TIME_BEATEN_CHEST_GOLD_MOD = 1.75f; //Decides the modifier for the 1st time beating a chest

        //GoCats
        public const float GOCAT_DELAY_TIMER = 8.0f;           //Amount of time before the console appears and the goCat moves
        public const int GOCAT_SPEED = 150;                     //How fast the goCat moves

        //Player Status Effects
        public const float HIT_COOLDOWN = 0.25f;                //delay in seconds before consecutive hits will reset the Status effects
        public const float STATUS_EFFECT_DURATION = 20f;        //Status Effect duration
        public const float WALL_BOUNCE_SPEED_REDUC = 0.35f;     //Wall bounce speed reduction

        //clouds
        public const int CLOUD_SPEED = 20;                      //Decides the scrolling speed of the clouds for the backgrounds in the cloud sequence
        public const int CLOUDBK_SPEED = 10;                    //Decides the scrolling speed of the clouds for the backgrounds in the cloud sequence
        public const float WIND_MOD = 1.0f;
        public static readonly Single[] CHEST_SUMMONVALUE   = { 5.0f, 18.0f, 32.0f, 0.25f, 0.1f };
        public static readonly Single[] CHEST_RARITYLVL_MOD = { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f };          //rarity modifier value for given rarity levels
        public static readonly Single[] CHEST_TYPE_RARITY   = { 1.0f, 0.0f};                              //chest type rarity
        public static readonly Single[] CHEST_BLUEPRINT_DROP_CHANCE = { 1.0f, 1.0f, 1.0f, 1.0f};
        
        //Gravity
        public const float Gravity = 1050f;
        
        // Screen Dimensions
        public const int ScreenWidth = 960;
	    public const int ScreenHeight = 540;
        
        //WorldMap
        public const string STARTING_MAP_NAME = "Map_World_01";

        //Level Name
        public const string STARTING_W01_LEVEL_NAME = "Cutscene_W01_GameIntro_01";
        public const string STARTING_W01_LEVEL_NAME_LOCID = "LOC_ID_LEVEL_NAME_W01_01";
        public const string STARTING_W01_LEVEL_NAME_02 = "Level_W01_01";
        public const string STARTING_PGATE01_LEVEL_NAME = "PrometheusGate_W01_Interlude_01";
        public const string STARTING_PGATE01_LEVEL_NAME_02 = "";
        public const string STARTING_PGATE01_LEVEL_NAME_03 = "";
        public const string STARTING_PGATE01_LEVEL_NAME_04 = "";
        public const string STARTING_PGATE01_LEVEL_NAME_05 = "";
        public const string STARTING_PGATE01_MAP_NAME = "Map_World_01";
        
        //World 1a
        public const string STARTING_W01a_LEVEL_NAME_01 = "Level_W01a_KeyGate_01";
        
        //One Shot Level
        public const int STARTING_ENEMY_LEVEL = 0;

        //W02 WorldMap
        public const string STARTING_W02_LEVEL_NAME = "Cutscene_W02_LocationIntel_01";
        public const string STARTING_W02_LEVEL02_NAME = "Level_W02_01";
        public const string STARTING_PGATE02_LEVEL_NAME = "PrometheusGate_W02_01";        
        public const string STARTING_PGATE02_LEVEL_NAME_02 = "";
        public const string STARTING_NEXUS02_LEVEL_NAME_01 = "";
        
        //W03 
        public const string STARTING_W03_LEVEL_NAME = "Level_W03_01";
        public const string STARTING_PGATE03_LEVEL_NAME = "PrometheusGate_W03_01";

        //W04 
        public const string STARTING_W04_LEVEL_NAME = "Dialogue_W04_IntroStyx_01";
        public const string STARTING_PGATE04_LEVEL_NAME = "PrometheusGate_W04_01";

        //W05 
        public const string STARTING_W05_LEVEL_NAME = "Cutscene_W05_EnterTartarus_01";
        public const string STARTING_W05_LEVEL02_NAME = "Level_W05_02";
        public const string STARTING_W05_LEVEL03_NAME = "Level_W05_03";
        public const string STARTING_W05_LEVEL04_NAME = "Level_W05_04";
        public const string STARTING_W05_LEVEL05_NAME = "Level_W05_01";
        public const string STARTING_PGATE05_LEVEL_NAME = "PrometheusGate_W05_Interlude_01";

        //W99
        public const string STARTING_W99_LEVEL_NAME = "Level_W99_Interlude_01";
        public const string STARTING_W99_LEVEL02_NAME = "";
        public const string STARTING_W99_LEVEL03_NAME = "";
        public const string STARTING_W99_LEVEL04_NAME = "";
        public const string STARTING_W99_LEVEL05_NAME = "";
        public const string STARTING_W99_LEVEL06_NAME = "Level_W99_Interlude_03";

        //Artillery
        public const float  ARTILLERY_DMG                                   = 32.0f;
        public const int    ARTILLERY_RAND_POSITION_X                        = 200;  //Where will the strikes take place in the space randomly
        public const int    ARTILLERY_RAND_POSITION_Y                        = 150;  //Where will the strikes take place in the space randomly
        public static Vector2   ARTILLERY_RAND_DELAY = new Vector2(0.025f, 0.1f);   //How long will there be delays between each strike
        public const int    ARTILLERY_TOTAL_STRIKES_PER_LOOP                = 15;   //How many strikes will take place in one artillery strike
        public const float  ARTILLERY_DELAYS_PER_STRIKES                    = 0.05f;
        public const float  ARTILLERY_DMG_INCREASE_PER_ENEMY_LEVEL          = 0.0825f; //How much will ARTILLERY_DMG increase per lvl of enemy
        
        //Enemy behavior
        public static readonly Single[] ENEMY_SPAWN_LIMIT_TEST              = { 3.5f, 3.75f, 4.0f, 4.25f };
        
        //Borders
        public const int    CUTSCENE_BLACK_BORDER_HEIGHT = 70;

        //Snowflakes
        public static Vector2   SNOWFLAKES_SCALE = new Vector2(0.1f, 0.5f);
        public static Vector2   SNOWFLAKES_WIND_MOD = new Vector2(0.3f, 0.7f);
        public static Vector2   SNOWFLAKES_HEAVY_SCALE = new Vector2(0.4f, 0.7f);
        public static Vector2   SNOWFLAKES_HEAVY_WIND_MOD = new Vector2(1.5f, 2.25f);
        
        //Smoke
        public static Color           SMOKE_COLOUR     = Color.White;
        public const  float           SMOKE_SCALE      = 5.0f;
        public const  float           SMOKE_OPACITY     = 0.4f;
        public const  float           SMOKE_HORIZSCROLLSPEED     = 1.5f;
        
        //Desert Smoke
        public static Color           DESERTSMOKE_COLOUR     = Color.RosyBrown;
        public const  float           DESERTSMOKE_SCALE      = 4.0f;
        public const  float           DESERTSMOKE_OPACITY     = 0.75f;
        public const  float           DESERTSMOKE_HORIZSCROLLSPEED     = -700f;

        //Others       
        public const int    NUM_ROLLING_LEAVES              = 25;   //Number rolling Leaves Appearing in one level
        public const int    NUM_SNOWFLAKES                  = 250;
        public const int    NUM_SNOWFLAKES_HEAVY            = 750;
        public const float  RAIN_DENSITY                    = 10f;    //Controls the amount of lines in the Rain Spritelist
        public const float  RAIN_DENSITY2                   = 2f;    //Controls the amount of lines in the Rain Spritelist

        public const float  DARKNESS_OPACITY                = 0.5f;
        public const float  PITCHDARK_OPACITY                = 0.8f;
        public const float  PITCHDARK2_OPACITY                = 0.8f;
        public const float  GLAUCOMA_OPACITY                = 0.85f;

        public static Vector2   DARKNESS_LIGHTSCALE             = new Vector2(4.25f, 4.25f);
        public static Vector2   PITCHDARK_LIGHTSCALE             = new Vector2(3.75f, 3.75f);
        public static Vector2   PITCHDARK2_LIGHTSCALE             = new Vector2(1.6f, 1.6f);
        public static Vector2   GLAUCOMA_LIGHTSCALE             = new Vector2(2.25f, 2.25f);

        public const float      ELLIPSE_RATIO = 2.65f;

        //World 05 Boss 04 laser
        public const float LASER_DMG                        = 25f;   //Amount of damage laser will do
        public const float LASER_WIDTH                      = 50f;   //Width of laser
        public const float LASER_SHOT_DELAY                 = 1.5f;  //How long laser will remain on the screen
        public const float LASER_MIN_DISPLAY_DELAY          = 2.25f; //How long laser will remain on the screen
        public const float LASER_MAX_DISPLAY_DELAY          = 4.75f; //How long laser will remain on the screen

        //World 05 Boss 04 laser Spam
        public const float LASERSPAM_SHOT_DELAY             = 1.5f;   //How long laser will remain on the screen
        public const float LASERSPAM_MIN_DISPLAY_DELAY      = 0.1f;  //How long laser will remain on the screen
        public const float LASERSPAM_MAX_DISPLAY_DELAY      = 0.4f;  //How long laser will remain on the screen

        //Camera stuff
        public const int    CAMERA_CONSTRAINT_BOUNDSX               = 25;
        public const int    CAMERA_CONSTRAINT_BOUNDSY               = 25;
        public const int    CAMERA_ARENA_BOUNDS_BUFFERX             = 250;
        public const int    CAMERA_ARENA_BOUNDS_BUFFERY             = 230;
        public const int    CAMERA_SOFTLOCK_THRESHOLD               = 100;
        public const float  CAMERA_MAX_ZOOM_OUT                     = 10f;

        #region DEBUG - Edit these to change what happens in-game
        public static Boolean PRELOAD_ALL_DATA              = true;         //Preloads all Data maps, forcing loading levels when starting a session
        public static Boolean DISABLE_VSYNC                 = false;          //Disables VSync
        public static Boolean DEBUG_MODE                    = true;
        public static Boolean DISABLE_CRASH_LOGS            = true;         //Disables logs.
        public static Boolean GENERATE_CRASH_DUMPS          = false;        //Generates .dmp logs.
        public static Boolean DISABLE_GALVOBEX_SPLASH      = false;        //Splash Screen Debugging
        public static Boolean UNLOCK_ALL_LEVELS             = true;
        public static Boolean INFINITE_PURCHASE_POWER       = false;        //Determines if player has infinite purchases power
        
        public static Boolean UNLOCK_ALL_CAMP_STUFF         = true;
        public static Boolean UNLOCK_ALL_SKILLS             = UNLOCK_ALL_CAMP_STUFF;
        public static Boolean UNLOCK_MASTERIES              = UNLOCK_ALL_CAMP_STUFF;
        public static Boolean UNLOCK_ALL_ITEMS              = UNLOCK_ALL_CAMP_STUFF;
        public static Boolean UNLOCK_ALL_EQUIPMENT          = UNLOCK_ALL_CAMP_STUFF;
        public static Boolean UNLOCK_ALL_MONOLITHS          = UNLOCK_ALL_CAMP_STUFF;   //Sets monoliths as all unlocked at start of new project.
        public static Boolean RANDOMIZE_ONEPLAYER_SWAPPING  = true;         //Determines if you are allowed to force load characters
        public static Boolean DISABLE_ONEPLAYER_SWAPPING    = false;
        
        public const  ClassType  DEBUG_STARTING_CLASSTYPE = ClassType.Engineer;
        public static int   SET_PREBUILD_PLAYER_LEVEL           = 0;        //Sets the player level prebuild if any number set greater than 1 (ie two )
        public const string    DIALOGUE_TEST_NAME             = "Dialogue_IGFDemo_01";
        public static Boolean ENABLE_DROP_IN                    = true;        //Determines if player is allowed to drop in.
        public static Boolean ENABLE_ONE_GAMEPAD_MULTIPLAYER    = false;        //Determines if local multiplayer can be done with one gamepad        
        public static Boolean ENABLE_FMOD_PROFILING             = true;
        public static Boolean DISABLE_WARMONGER_DIALOGUE_TEST = true;
        
        public static sbyte  PLAYER_SAVEFILE_CREATOR_PROFILE_INDEX = -1;   //used to force the player profile index for dev puposes   
        
        public static float[] STARTING_ENEMY_SPAWN_LIMIT = { 3.5f, 3.75f, 4.0f, 4.25f };

        #endregion
        
        #region PUBLIC RELEASE - Edit these to change what happens in-game
        
        public static Boolean TRACE_SAVES                   = false;
        public static Boolean CREATE_CONSOLE_QA_VERSION     = false;        //LQA build
        public static Boolean CREATE_RETAIL_VERSION         = true;         //FULL GAME BUILD
        public static Boolean CREATE_DEMO_VERSION           = false;         //DEMO BUILD
        public static Boolean ENABLE_ONLINE_CHEAT           = false;
        public static Boolean ENABLE_REPLAY                 = false;
        
        public static Boolean ONLINE_ARCADE_MODE                  = false;   //use this line to deliver builds for DEV (false by default)
        public static Boolean SKIP_TO_ONLINE_SCREEN               = false;  //use this line to rebuild the most recent online build  
        public static Boolean FAST_DRAW                           = false;              //FASTDRAW DEFAULTS TO FALSE - uses static vars and other effeciences    
        public static Boolean RECORD_SESSION                      = false;         //puts ON and OFF the record session an gameRecorder class
        public static Boolean USE_FIXED_TIMESTEP                  = false;         //chages the clock to fixtimestep so we can output videos in okish speeds
        public static Boolean IS_LQA                              = false;           //Used for overiding behaviors used in LQA testing only

        #endregion
        
        public static Boolean ENABLE_ONLINE                 = true;
        
        //Player Versioning
        public const byte MAJOR_VERSION_NUMBER = 1;
        public const byte MINOR_VERSION_NUMBER = 0;
        public const byte PATCH_VERSION_NUMBER = 3;
        public const UInt32 REVISION_NUMBER = 14;

        //audio
        public static string    SOUNDBANK_TEST_DIRECTORY = "";
        public static bool USE_DIRECTSHOW_VIDEO = false;
        
        //online multiversioning 
        public const Byte ONLINE_REVISION_NUMBER = 22;     //to force each build to end up in different game pools in XBOXLive
        
        
        public const float timeScale = 1.0f;
    }
}
