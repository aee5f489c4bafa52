/*
 * Sets up and drives an arena stage screen. It holds the zone lists, camera bounds, draw buffers,
 * mission flags and HUD objects, and its properties expose that state to other game systems. The
 * constructor preallocates fixed-size draw, enemy and layer arrays and registers the screen with
 * the screen manager. Initialize then runs once per screen: it initializes every arena and global
 * zone, builds the zone-transition and mission-end logic sets, raises enemy levels, clones the
 * layers on either side of the game layer and assigns clouds to zones. A zone change runs as one
 * serial logic set that calls the Transition* methods by name in a fixed order: players walk out,
 * the camera nudges and fades, enemies and projectiles reset, the camera moves, then players walk
 * back in.
 */
namespace Brawler2D
{
    using Blit;
    using JalmeVik;
    using FMOD;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Security;
    using Tweener;
    using Tweener.Ease;
    using Ease = Tweener.Ease;

    public partial class ArenaScreen : BrawlerGameScreen
    {
        /// <summary>
        /// Fixed-size int buffers created in the constructor with 4096 and 65536 entries. Nothing
        /// here resizes them, so any index used on them must stay below those sizes.
        /// </summary>
        private int[] layerStack;
        private int[] m_drawStack;
        /// <summary>
        /// The draw object buffers hold 65536 and 16384 entries. The paired counts below, not the
        /// array lengths, mark how many entries are live, and the constructor starts both counts at
        /// 0.
        /// </summary>
        private GameObj[] m_drawArray;
        private GameObj[] m_drawArrayAdds;
        private int m_drawArray_count;
        private int m_drawArrayAdds_count;
        /// <summary>
        /// Seconds the zone-transition logic set waits after players walk back in and before
        /// TransitionComplete runs.
        /// </summary>
        private const float ARENA_TRIGGER_DELAY = 1.25f;
        private CDGRect m_calculatedBounds;
        private CDGRect m_arenaBounds;
        private CDGRect m_maxArenaBounds;
        private float m_minArenaWidth;
        private float m_cameraPanOutThreshold = 0.8f;
        private float m_cameraPanInThreshold = 0.6f;
        private float m_boundsRatio = 1f;
        private const float m_cameraPosInterpSpeed = 60f;
        private const float m_cameraZoomInterpSpeed = 60f;
        protected bool DISPLAY_CAMERA_BOUNDS;
        private AxisLock m_axisLock;
        /// <summary>
        /// Both zone lists are initialized in Initialize. Clouds are matched only against global
        /// zones, and GetArenaZone searches only the arena zones.
        /// </summary>
        protected List<ArenaZone> m_globalZones;
        protected List<ArenaZone> m_arenaZones;
        private ArenaZone m_currentZone;
        private ArenaZone m_currentGlobalZone;
        private Vector2 m_playerStartPos;
        private List<GameObj> m_objectsToSort;
        private bool m_cameraSoftLocked;
        private Vector2 m_cameraSoftLockPos;
        private bool m_playIntroAnimation = true;
        private float m_screenFadeAmount;
        private LogicSet m_zoneTransitionLS;
        private TransitionZone m_zoneToTransitionTo;
        private TransitionZone m_zoneToTransitionFrom;
        private bool m_disableAllCameraLogic;
        private bool m_zoneTransitioning;
        protected RenderTarget2D m_displayRT;
        private BrawlerSpriteObj m_missionStartPaperBG;
        private BrawlerSpriteObj m_missionStartGradientBG;
        private BrawlerSpriteObj m_missionStartStamp;
        private BrawlerTextObj m_missionLevelTitleText;
        private BrawlerTextObj m_missionCoordinatesText;
        private float m_coordinatesDelayCounter;
        private bool m_randomizeCoordinates;
        private int m_coordinatesCounter;
        protected float m_gameStatsDisplayDelay = 1.5f;
        private bool m_displayMissionStart;
        private bool m_missionFailed;
        private LogicSet m_missionFailedLS;
        private bool m_missionComplete;
        private LogicSet m_missionCompleteLS;
        private bool m_displayWarning;
        private BrawlerSpriteObj m_warningSign;
        private BrawlerSpriteObj m_warningBG;
        private BrawlerSpriteObj m_warningBGGlow;
        private BrawlerSpriteObj m_warningStamp;
        private BrawlerTextObj m_warningText;
        private bool m_warningTransitioning;
        private float m_warningElapsedTime;
        private bool m_displayMessageText;
        private PlayerActionTextObj m_messageText;
        private BrawlerSpriteObj m_messageBG;
        private float m_messageTextDisplayCounter;
        protected BossHPBarObj m_bossHPBar;
        private bool m_displayBossHPBar;
        protected List<EnemyObj> m_bossHPBarEnemyList;
        /// <summary>
        /// The constructor assigns plain 65536-entry EnemyObj arrays to these, and the paired
        /// counts below start at 0 to track how many entries are live.
        /// </summary>
        public LazyArray<EnemyObj> globalEnemyArray;
        public LazyArray<EnemyObj> currentAndGlobalEnemyArray;
        public int globalEnemyArray_count;
        public int currentAndGlobalEnemyArray_count;
        private bool m_lockCameraToTarget;
        private bool m_disableCharacterCameraBounds;
        private GameObj m_cameraTarget;
        protected float m_cameraZoomCounter;
        private TriggerType m_catMovementDirection;
        private TriggerType m_previousCatMovementDirection;
        private float m_goCatDisplayTimer;
        private bool m_displayGoCat;
        private float m_goCatTotalElapsedTime;
        private Enemy_Cat_Flying m_goCat;
        private Vector2 m_previousGoCatCameraPos;
        private TransitionType m_screenTransitionType;
        private string m_stageToLoad;
        private float m_levelTimer;
        private bool m_countLevelTime;
        private bool m_playersInvincible;
        /// <summary>
        /// Background and foreground layer clones, 256 slots each. Initialize fills them from the
        /// layers below and above gameLayerIndex, and the counts mark how many slots are used.
        /// </summary>
        protected LayerList[] m_bgLayerArray;
        protected int m_bgLayerArray_count;
        protected LayerList[] m_fgLayerArray;
        protected int m_fgLayerArray_count;
        protected LayerList m_gameLayerList;
        private RenderTarget2D m_transparencyRT;
        private bool m_disableTransitions;
        private float m_hsvOpacity = 1f;
        private float m_saturation = 1f;
        private VideoPlayer m_revive1Video;
        private VideoPlayer m_revive2Video;
        private bool m_checkpointAnimating;
        private BrawlerTextObj m_checkpointText;
        private SongType? m_beforeDeathSongType;
        private float m_arenaTriggerUnlockCounter;
        private bool awaitingRunMissionFailed;
        private FMOD.Studio.EventInstance m_warningLoop;
        private OptionsDialogObj m_lastClientLeave;
        private PlayerArcadeHUDObj[] m_playerArcadeHUD;

        public bool overrideCheckpointName { get; set; }

        public bool displayingMessageText
        {
            get { return this.m_displayMessageText; }
        }

        public VideoPlayer revive1Video
        {
            get { return this.m_revive1Video; }
        }

        public VideoPlayer revive2Video
        {
            get { return this.m_revive2Video; }
        }

        public bool disableCheckpoints { get; set; }

        protected bool disableForceDrawLayerObjs { get; set; }

        public bool disableEndZoom { get; set; }

        public bool disableTransitions
        {
            get { return this.m_disableTransitions; }
        }

        public RenderTarget2D transparencyRT
        {
            get { return this.m_transparencyRT; }
        }

        public float MaxCameraZoomOut { get; set; }

        /// <summary>
        /// True once the mission has ended either way, completed or failed.
        /// </summary>
        public bool stageOver
        {
            get { return this.m_missionComplete || this.m_missionFailed; }
        }

        public bool givesMasteryPoints { get; set; }

        public float timeSpentInLevel { get; set; }

        public int goldGainedInLevel { get; set; }

        public int goldGainedFromLastChest { get; set; }

        public bool makePlayersInvincible
        {
            get { return this.m_playersInvincible; }
            set { this.m_playersInvincible = value; }
        }

        public bool disableAllCameraLogic
        {
            get { return this.m_disableAllCameraLogic; }
            set { this.m_disableAllCameraLogic = value; }
        }

        public float levelTimer
        {
            get { return this.m_levelTimer; }
        }

        /// <summary>
        /// Both boss HP values are read straight through m_bossHPBar, so the bar object must exist
        /// before either property is read.
        /// </summary>
        public float bossHPBarCurrentHealth
        {
            get { return this.m_bossHPBar.currentHP; }
        }

        public float bossHPBarMaxHealth
        {
            get { return this.m_bossHPBar.maxHP; }
        }

        public float hsvOpacity
        {
            get { return this.m_hsvOpacity; }
            set { this.m_hsvOpacity = value; }
        }

        public float saturation
        {
            get { return this.m_saturation; }
            set { this.m_saturation = value; }
        }

        public string stageToLoad
        {
            get { return this.m_stageToLoad; }
            set { this.m_stageToLoad = value; }
        }

        public TriggerType catMovementDirection
        {
            get { return this.m_catMovementDirection; }
            set { this.m_catMovementDirection = value; }
        }

        public bool playIntroAnimation
        {
            get { return this.m_playIntroAnimation; }
            set { this.m_playIntroAnimation = value; }
        }

        public bool disableCharacterCameraBounds
        {
            get { return this.m_disableCharacterCameraBounds; }
            set { this.m_disableCharacterCameraBounds = value; }
        }

        public bool cameraLockedToTarget
        {
            get { return this.m_lockCameraToTarget; }
        }

        public bool missionFailed
        {
            get { return this.m_missionFailed; }
        }

        public bool missionStartDisplayed
        {
            get { return this.m_displayMissionStart; }
        }

        public bool warningDisplayed
        {
            get { return this.m_displayWarning; }
        }

        public Vector2 playerStartingPos
        {
            get { return this.m_playerStartPos; }
            set { this.m_playerStartPos = value; }
        }

        public float screenFadeAmount
        {
            get { return this.m_screenFadeAmount; }
            set { this.m_screenFadeAmount = value; }
        }

        public List<ArenaZone> arenaZoneList
        {
            get { return this.m_arenaZones; }
        }

        public List<ArenaZone> globalZoneList
        {
            get { return this.m_globalZones; }
        }

        public ArenaZone currentZone
        {
            get { return this.m_currentZone; }
        }

        public ArenaZone currentGlobalZone
        {
            get { return this.m_currentGlobalZone; }
        }

        public bool cameraSoftLocked
        {
            get { return false; }
            // Setting true records the camera position at that moment as the soft-lock position.
            // Setting false leaves the last recorded position in place.
            set
            {
                this.m_cameraSoftLocked = value;
                if (value)
                {
                    this.m_cameraSoftLockPos = base.Camera.Position;
                }
            }
        }

        public CDGRect ActiveArenaBounds
        {
            get { return this.m_arenaBounds; }
        }

        /// <summary>
        /// Linear search of the arena zones only; global zones are not checked. With duplicate
        /// names the first match in list order wins, and an unknown name returns null.
        /// </summary>
        public ArenaZone GetArenaZone(string name)
        {
            foreach (ArenaZone zone in this.m_arenaZones)
            {
                if (name == zone.name)
                {
                    return zone;
                }
            }
            return null;
        }

        /// <summary>
        /// Tests the box against each terrain hull in list order and returns the first non-zero
        /// minimum translation vector, so overlaps with later hulls are not combined. Both
        /// rotations are 0, so the test is axis-aligned. A zero result means no hull overlaps the
        /// box.
        /// </summary>
        public Vector2 getTerrainMTD(CDGRect collBox)
        {
            foreach (BrawlerCollHullObj hull in this.m_globalHullList)
            {
                Vector2 mtd = CDGMath.RotatedRectIntersectsMTD(collBox, 0f, Vector2.Zero, hull.AbsBounds, 0f, Vector2.Zero);
                if (mtd != Vector2.Zero)
                {
                    return mtd;
                }
            }
            return Vector2.Zero;
        }

        public ArenaScreen(GameController game) : base(game)
        {
            this.layerStack = new int[0x1000];
            this.m_drawStack = new int[0x10000];
            this.m_drawArray = new GameObj[0x10000];
            this.m_drawArrayAdds = new GameObj[0x4000];
            this.m_drawArray_count = 0;
            this.m_drawArrayAdds_count = 0;
            // The maximum arena bounds start as one full screen rectangle anchored at the origin.
            this.m_maxArenaBounds = new CDGRect(0f, 0f, (float) JalmeVikEV.ScreenWidth, (float) JalmeVikEV.ScreenHeight);
            this.m_arenaBounds = new CDGRect();
            this.m_globalZones = new List<ArenaZone>();
            this.m_arenaZones = new List<ArenaZone>();
            this.m_playerStartPos = Vector2.Zero;
            this.m_objectsToSort = new List<GameObj>();
            // Each extreme starts at its opposite limit, for example leftmost X at float.MaxValue
            // and rightmost X at float.MinValue, so any real coordinate put through a min/max
            // comparison replaces it.
            this.m_bottomMostYPt = float.MinValue;
            this.m_topMostYPt = float.MaxValue;
            this.m_leftMostXPt = float.MaxValue;
            this.m_rightMostXPt = float.MinValue;
            this.m_screenType = ScreenType.Arena;
            this.globalEnemyArray = new EnemyObj[0x10000];
            this.globalEnemyArray_count = 0;
            this.currentAndGlobalEnemyArray = new EnemyObj[0x10000];
            this.currentAndGlobalEnemyArray_count = 0;
            this.m_bossHPBarEnemyList = new List<EnemyObj>();
            base.hasGlobalFade = true;
            this.saturation = 1f;
            // Registers this instance as the screen manager's arena screen, so constructing a
            // later arena screen replaces this reference.
            this.Game.ScreenManager.arenaScreen = this;
            this.m_bgLayerArray = new LayerList[0x100];
            this.m_bgLayerArray_count = 0;
            this.m_fgLayerArray = new LayerList[0x100];
            this.m_fgLayerArray_count = 0;
            this.givesMasteryPoints = true;
        }

        /// <summary>
        /// Uses DirectShow when the global flag is set, building the path from the content root,
        /// the name and ".wmv"; for "X" that is RootDirectory\X.wmv. Otherwise it loads through the
        /// XNA player from disposable content. Any exception is swallowed and logged, and the
        /// method then returns null, so callers must check the result.
        /// </summary>
        public VideoPlayer LoadVideo(string videoName)
        {
            VideoPlayer player = null;
            try
            {
                if (GlobalEV.USE_DIRECTSHOW_VIDEO)
                {
                    player = new DSVideoPlayer(this.Game.Content.RootDirectory + @"\" + videoName + ".wmv", this.Game.GraphicsDevice);
                }
                else
                {
                    player = new XNAVideoPlayer(videoName, this.Game.disposableContent);
                }
            }
            catch
            {
                Console.WriteLine("Could not load revive video tutorials");
            }
            return player;
        }

        public override void Initialize()
        {
            // The whole body runs only while the screen is not yet initialized. base.Initialize is
            // called near the end, after the zones, logic sets and layer clones already exist.
            if (!base.IsInitialized)
            {
                foreach (ArenaZone zone in this.m_arenaZones)
                {
                    zone.Initialize();
                }
                foreach (ArenaZone globalZone in this.m_globalZones)
                {
                    globalZone.Initialize();
                }
                this.InitializeZoneTransitionsLS();
                this.InitializeNonScriptedEnemies();
                // On failure the logic set collects all item drops, waits 2 seconds, then shows
                // the wrap-up screen; on completion it shows the wrap-up at once. Each set is
                // named after the runtime type, so subclasses get distinct names.
                this.m_missionFailedLS = new LogicSet(base.GetType().ToString() + ":m_missionFailedLS");
                LogicSet.Begin(this.m_missionFailedLS);
                LogicSet.Add(new RunFunctionAction(this.Game.ItemDropManager, "PickUpAllItemDrops", new object[] { true }), SequenceType.Serial);
                LogicSet.Add(new DelayAction(2f), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "DisplayWrapUpScreen", new object[0]), SequenceType.Serial);
                LogicSet.End();
                this.m_missionCompleteLS = new LogicSet(base.GetType().ToString() + ":m_missionCompleteLS");
                LogicSet.Begin(this.m_missionCompleteLS);
                LogicSet.Add(new RunFunctionAction(this, "DisplayWrapUpScreen", new object[0]), SequenceType.Serial);
                LogicSet.End();
                // The layer array is split around gameLayerIndex. For example, with index 2 and 5
                // layers, clones of layers 0 and 1 go to the background array, layers 3 and 4 go
                // to the foreground array, and layer 2 is cloned into m_gameLayerList.
                for (int i = 0; i < this.gameLayerIndex; i++)
                {
                    LayerList bgLayer = this.m_layerArray[i].Clone(true);
                    this.m_bgLayerArray[this.m_bgLayerArray_count++] = bgLayer;
                }
                for (int j = this.gameLayerIndex + 1; j < this.m_layerArray_count; j++)
                {
                    LayerList fgLayer = this.m_layerArray[j].Clone(true);
                    this.m_fgLayerArray[this.m_fgLayerArray_count++] = fgLayer;
                }
                this.m_gameLayerList = this.m_layerArray[this.gameLayerIndex].Clone(true);
                this.InitializeClouds();
                base.Initialize();
                if (this.Game.IsArcadeMode)
                {
                    this.InitializeArcade();
                }
                // Runs after InitializeNonScriptedEnemies, so non-scripted enemies first gain the
                // start level and then every enemy gains the New Game Plus bonus.
                this.AddNGPlusEnemyLevels();
            }
        }

        /// <summary>
        /// Adds 45 levels per New Game Plus count of the host player to every enemy in the enemy
        /// manager's array, scripted and pooled enemies included. For example, a count of 2 adds
        /// 90, so a level-10 enemy becomes level 100. With no host player the amount is 0 and
        /// levels stay unchanged.
        /// </summary>
        private void AddNGPlusEnemyLevels()
        {
            int amount = 0;
            PlayerObj hostPlayer = this.Game.PlayerManager.hostPlayer;
            if (hostPlayer != null)
            {
                amount = 45 * hostPlayer.newGamePlusCount;
            }
            EnemyManager enemyManager = this.Game.EnemyManager;
            int enemyArray_count = enemyManager.enemyArray_count;

            for (int i = 0; i < enemyArray_count; i++)
            {
                EnemyObj enemy = enemyManager.enemyArray[i];
                enemy.level += amount;
            }
        }

        /// <summary>
        /// Only clouds whose zoneRect width is 0 are changed. Each such cloud gets the zoneRect of
        /// the global zone whose center is nearest its own bounds center. Because the comparison is
        /// strict, a tie keeps the earlier zone. For example, with a cloud centered at (100,0) and
        /// zones centered at (0,0) and (300,0), the distances are 100 and 200, so the first zone is
        /// chosen.
        /// </summary>
        private void InitializeClouds()
        {
            for (int i = 0; i < this.m_layerArray_count; i++)
            {
                LayerList layer = this.m_layerArray[i];
                for (int j = 0; j < layer.count; j++)
                {
                    GameObj layerObj = layer.values[j];
                    Cloud_SpriteObj cloud = layerObj as Cloud_SpriteObj;
                    if ((cloud != null) && (cloud.zoneRect.Width == 0f))
                    {
                        float closestDistance = float.MaxValue;
                        CDGRect absBounds = cloud.AbsBounds;
                        ArenaZone closestZone = null;
                        foreach (ArenaZone globalZone in this.m_globalZones)
                        {
                            float distance = CDGMath.DistanceBetweenPts(globalZone.zoneRect.Center, absBounds.Center);
                            if (distance < closestDistance)
                            {
                                closestDistance = distance;
                                closestZone = globalZone;
                            }
                        }
                        cloud.zoneRect = closestZone.zoneRect;
                    }
                }
            }
        }

        private void InitializeZoneTransitionsLS()
        {

			// Builds the serial zone-change script. Fixed delays total 0.55 + 0.65 + 0.65 + 1.25 =
			// 3.1 seconds, on top of whatever the called functions take.
			using (LogicSet.NetworkedScope( () => true, () => false, null, null, null))
            {
                this.m_zoneTransitionLS = new LogicSet(base.GetType().ToString() + ":m_zoneTransitionLS");
                LogicSet.Begin(this.m_zoneTransitionLS);
                LogicSet.Add(new RunFunctionAction(this, "TransitionPlayersOut", new object[0]), SequenceType.Serial);
                LogicSet.Add(new DelayAction(0.55f), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "TransitionCameraIn", new object[0]), SequenceType.Serial);
                // The two FadeScreen calls mirror each other, with last arguments (0, 1) here and
                // (1, 0) after the camera move.
                LogicSet.Add(new RunFunctionAction(this, "FadeScreen", new object[] { 0.4f, 0, 1f }), SequenceType.Serial);
                LogicSet.Add(new DelayAction(0.65f), SequenceType.Serial);
                // Enemies are reset and projectiles destroyed after the first fade and before the
                // camera moves, so the new zone starts without leftovers from the old one.
                LogicSet.Add(new RunFunctionAction(this, "ResetAllActiveNonScriptedEnemies", new object[0]), SequenceType.Serial);
               
                LogicSet.Add(new RunFunctionAction(this.Game.ProjectileManager, "DestroyAllProjectiles", new object[0]), SequenceType.Serial);
             
                LogicSet.Add(new RunFunctionAction(this, "HideMessageText2", new object[0]), SequenceType.Serial);
                // TransitionCamera runs before TransitionCameraOut, because the out step offsets
                // the camera from wherever it now stands and eases it back.
                LogicSet.Add(new RunFunctionAction(this, "TransitionCamera", new object[0]), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "TransitionCameraOut", new object[0]), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "FadeScreen", new object[] { 0.4f, 1, 0f }), SequenceType.Serial);
                LogicSet.Add(new DelayAction(0.65f), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "TransitionPlayersIn", new object[0]), SequenceType.Serial);
                LogicSet.Add(new DelayAction(ARENA_TRIGGER_DELAY), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "TransitionComplete", new object[0]), SequenceType.Serial);

                // Item drops are collected only after the transition has completed.
                LogicSet.Add(new RunFunctionAction(this.Game.ItemDropManager, "PickUpAllItemDrops", new object[] { true }), SequenceType.Serial);
                LogicSet.End();
            }
        }

        /// <summary>
        /// Adds the enemy manager's start level to every enemy that is neither scripted nor
        /// resource pooled. For example, with a start level of 3, a level-5 enemy becomes level 8.
        /// </summary>
        private void InitializeNonScriptedEnemies()
        {
            int enemyStartLevel = this.Game.EnemyManager.enemyStartLevel;
            EnemyManager enemyManager = this.Game.EnemyManager;
            int enemyArray_count = enemyManager.enemyArray_count;

            for (int i = 0; i < enemyArray_count; i++)
            {
                EnemyObj enemy = enemyManager.enemyArray[i];
                if (enemy.isScripted || enemy.isResourcePooled)
                {
                    continue;
                }
                enemy.level += enemyStartLevel;
            }
        }

        /// <summary>
        /// Eases the camera 50 units toward the exit side over 0.45 seconds: left and top are
        /// negative, right and bottom are positive. Any other transition type leaves the camera
        /// alone.
        /// </summary>
        public void TransitionCameraIn()
        {

            switch (this.m_screenTransitionType)
            {
                case TransitionType.LeavesLeft:
                    {
                        Tween.By(base.Camera, 0.45f, new Easing(Ease.Quad.EaseIn), new object[] { "X", -50 });
                        return;
                    }
                case TransitionType.LeavesRight:
                    {
                        Tween.By(base.Camera, 0.45f, new Easing(Ease.Quad.EaseIn), new object[] { "X", 50 });
                        return;
                    }
                case TransitionType.LeavesTop:
                    {
                        Tween.By(base.Camera, 0.45f, new Easing(Ease.Quad.EaseIn), new object[] { "Y", -50 });
                        return;
                    }
                case TransitionType.LeavesBottom:
                    {
                        Tween.By(base.Camera, 0.45f, new Easing(Ease.Quad.EaseIn), new object[] { "Y", 50 });
                        return;
                    }
            }
        }

        /// <summary>
        /// Jumps the camera 50 units away from the exit side, then eases it 50 units back, so it
        /// ends where it stood on entry. For LeavesLeft with X at 1000, X jumps to 1050 and eases
        /// back to 1000.
        /// </summary>
        public void TransitionCameraOut()
        {

            switch (this.m_screenTransitionType)
            {
                case TransitionType.LeavesLeft:
                    {
                        this.Camera.X += 50f;
                        Tween.By(base.Camera, 0.45f, new Easing(Ease.Quad.EaseOut), new object[] { "X", -50 });
                        return;
                    }
                case TransitionType.LeavesRight:
                    {
                        this.Camera.X -= 50f;
                        Tween.By(base.Camera, 0.45f, new Easing(Ease.Quad.EaseOut), new object[] { "X", 50 });
                        return;
                    }
                case TransitionType.LeavesTop:
                    {
                        this.Camera.Y += 50f;
                        Tween.By(base.Camera, 0.45f, new Easing(Ease.Quad.EaseOut), new object[] { "Y", -50 });
                        return;
                    }
                case TransitionType.LeavesBottom:
                    {
                        this.Camera.Y -= 50f;
                        Tween.By(base.Camera, 0.45f, new Easing(Ease.Quad.EaseOut), new object[] { "Y", 50 });
                        return;
                    }
            }
        }

        /// <summary>
        /// For each active player with a current class, stops actions, locks input and walks the
        /// class 300 units toward the exit over 1 second at constant speed. TransitionHidePlayer
        /// runs on that class when the walk tween ends.
        /// </summary>
        public void TransitionPlayersOut()
        {
           
            for (int i = 0; i < this.Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = this.Game.PlayerManager.activePlayerArray[i];
                PlayerClassObj currentPlayerClass = player.currentPlayerClass;
                if (currentPlayerClass != null)
                {
                    currentPlayerClass.StopAllActions();
                    // All input locks are set so player input cannot interrupt the scripted exit
                    // walk.
                    currentPlayerClass.player.inputMap.SetAllLocks(true);
                    if (!currentPlayerClass.inAir)
                    {
                        // Only grounded classes switch to the run animation; airborne classes keep
                        // theirs.
                        currentPlayerClass.PlayAnimation("RunStart", "RunEnd", true, false);
                    }
                    if (currentPlayerClass.classType == ClassType.Engineer)
                    {
                        (currentPlayerClass as PlayerClassObj_Engineer).ResetEngineerAimingCone(true);
                    }
                    currentPlayerClass.State = CharacterState.Walking;
                    // Locks facing so the flip set in the switch below holds during the walk. Only
                    // horizontal exits set a facing.
                    currentPlayerClass.LockFlip = true;
                    currentPlayerClass.ResetCooldowns();
                    // In single player the player also has an inactive class, and its cooldowns
                    // are reset as well.
                    if (this.Game.PlayerManager.isSinglePlayer)
                    {
                        currentPlayerClass.player.GetOtherClass().ResetCooldowns();
                    }
                    switch (this.m_screenTransitionType)
                    {
                        case TransitionType.LeavesLeft:
                            {
                                currentPlayerClass.Flip = SpriteEffects.FlipHorizontally;
                                Tween.By(currentPlayerClass, 1f, Tween.EaseNone, new object[] { "X", -300 });
                                break;
                            }
                        case TransitionType.LeavesRight:
                            {
                                currentPlayerClass.Flip = SpriteEffects.None;
                                Tween.By(currentPlayerClass, 1f, Tween.EaseNone, new object[] { "X", 300 });
                                break;
                            }
                        case TransitionType.LeavesTop:
                            {
                                Tween.By(currentPlayerClass, 1f, Tween.EaseNone, new object[] { "Y", -300 });
                                break;
                            }
                        case TransitionType.LeavesBottom:
                            {
                                Tween.By(currentPlayerClass, 1f, Tween.EaseNone, new object[] { "Y", 300 });
                                break;
                            }
                    }
                
                    // Attaches the hide step to the most recently created tween, which for the
                    // four handled directions is the walk tween just above.
                    Tween.AddEndHandlerToLastTween(this, "TransitionHidePlayer", new object[] { currentPlayerClass });
                }
            }
            
        }

        /// <summary>
        /// Shifts the class 10000 units along Y. It runs as the end handler of the exit walk tween.
        /// </summary>
        public void TransitionHidePlayer(PlayerClassObj playerClass)
        {
            playerClass.Y += 10000f;
        }
    }
}
