/*
 * Holds a stage as up to 256 ordered layers of game objects plus a list of global collision hulls,
 * and keeps its top and bottom Y bounds for depth maths. Subclasses fill the layers through
 * AddLayer, AddGameObj and InsertGameObj, and must implement SortStaticObjs, which Initialize runs
 * before base initialization. Each Update adds elapsed time to every active player's play time,
 * then UpdateLayers turns each tracked object's foot Y into a Layer depth, then stores the camera
 * position. DrawStaticObjs then uses that stored position to scroll parallax layers, while
 * DrawLayerObj and DrawLayerObjArray draw game-layer objects with per-object sampler and shader
 * switching. Enter, exit, pause and dispose start and stop the ambience event, layer animations
 * and the shader pause flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JalmeVik;
using CDGCore;

namespace Brawler2D
{
    public abstract class BrawlerGameScreen : BrawlerScreen
    {
        /// <summary>
        /// Index of the layer whose objects get their Layer depth recomputed every UpdateLayers; it
        /// must point at an existing layer (below m_layerArray_count) or the lookup reads a null
        /// slot.
        /// </summary>
        private int m_gameLayerIndex;
        /// <summary>
        /// Fixed capacity of 256 slots, of which only the first m_layerArray_count are live;
        /// AddLayer does no capacity check, so adding a 257th layer throws
        /// IndexOutOfRangeException.
        /// </summary>
        protected LayerList[] m_layerArray;
        protected int m_layerArray_count;
        /// <summary>
        /// Collision hulls that belong to the stage rather than to any layer; every hull added
        /// through AddCollHull is marked collidable, and Dispose disposes each one.
        /// </summary>
        protected List<BrawlerCollHullObj> m_globalHullList;

        /// <summary>
        /// Vertical stage bounds used as the 0..1 range for depth values; while both stay 0 the
        /// stage height is 0 and the float divisions in getLayerValue and UpdateLayers give
        /// infinity or NaN instead of throwing.
        /// </summary>
        protected float m_bottomMostYPt = 0;
        protected float m_topMostYPt = 0;
        /// <summary>
        /// Horizontal bounds are only exposed through the read-only properties below; nothing in
        /// this class uses them.
        /// </summary>
        protected float m_leftMostXPt = 0;
        protected float m_rightMostXPt = 0;
        protected string m_name;

        /// <summary>
        /// Camera position treated as "no parallax offset"; DrawStaticObjs shifts each parallax
        /// layer by the camera's total distance from here.
        /// </summary>
        protected Vector2 m_cameraStartingPos = Vector2.Zero;

        /// <summary>
        /// Written at the end of every Update, so during drawing the difference to the current
        /// camera position is how far the camera moved since the last Update.
        /// </summary>
        protected Vector2 m_previousCameraPos = Vector2.Zero;

        /// <summary>
        /// Chooses the tint DrawStaticObjs applies through the BlendOverlay shader, and adds the
        /// "_night" suffix when PlayAmbience derives an ambience name.
        /// </summary>
        private TimeOfDay m_timeOfDay = TimeOfDay.Day;

        // The ambience sound event
        protected FMOD.Studio.EventInstance m_ambienceEvent = null;
        /// <summary>
        /// When null or empty, PlayAmbience derives a name from stageName and stores it here, so
        /// the name is derived once and then reused on later calls.
        /// </summary>
        protected string m_ambienceEventName;

        //DEBUG!
        private int m_debugEnableLayerIndex = -1;
        /// <summary>
        /// Last values read from the enable_layer and disable_layer cvars; UpdateLayerDebugToggle
        /// acts only when a cvar differs from these, and -1 means nothing has been applied yet.
        /// </summary>
        private int m_debugDisableLayerIndex = -1;

        // Which xml to use to instantiate the layers/game objects for this stage
        private string m_levelXMLOverride = "";

        /// <summary>
        /// Called by Initialize before the base screen initializes.
        /// </summary>
        public abstract void SortStaticObjs();

        // Accessors
        public TimeOfDay timeOfDay
        {
            get { return m_timeOfDay; }
            set { m_timeOfDay = value; }
        }

        /// <summary>
        /// Use this to override the xml file used to instantiates the layers/game objects for this stage
        /// </summary>
        public string levelXMLOverride
        {
            get { return m_levelXMLOverride; }
            set { m_levelXMLOverride = value; }
        }

        public string stageName
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Linear scan in layer order and then object order; returns the first object whose Tag
        /// matches with ordinal, case-sensitive string equality, or null when no object matches.
        /// </summary>
        public GameObj GetObjByTag(string tag)
        {
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];

                for (int j = 0; j < layer.count; j++)
                {
                    GameObj obj = layer.values[j];
                    if (obj.Tag == tag)
                    {
                        return obj;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same scan as GetObjByTag, but matches Name instead; with duplicate names the object in
        /// the lowest layer, then the lowest slot, wins.
        /// </summary>
        public GameObj GetObjByName(string name)
        {
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];

                for (int j = 0; j < layer.count; j++)
                {
                    GameObj obj = layer.values[j];
                    if (obj.Name == name)
                    {
                        return obj;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Maps a Y value to depth: 0 at m_topMostYPt and 1 at m_bottomMostYPt. Example: top 100,
        /// bottom 500, y 400 gives stageHeight 400, companyValue 100, result 1 - 0.25 = 0.75. Y
        /// values outside the bounds give results outside 0..1. UpdateLayers repeats the same
        /// formula inline.
        /// </summary>
        public float getLayerValue(float yValue)
        {
            float stageHeight = m_bottomMostYPt - m_topMostYPt;
            float companyValue = m_bottomMostYPt - yValue;

            return 1 - (companyValue / stageHeight);
        }

        public int gameLayerIndex
        {
            get { return m_gameLayerIndex; }
            set { m_gameLayerIndex = value; }
        }

        public int layerCount
        {
            get { return m_layerArray_count; }
        }

        /// <summary>
        /// Out-of-range indices at or above the layer count return 0, but a negative index is not
        /// guarded and throws.
        /// </summary>
        public int getLayerListCount(int layerIndex)
        {
            if (layerIndex < m_layerArray_count)
            {
                return m_layerArray[layerIndex].count;
            }

            return 0;
        }

        public float bottomMostYPt
        {
            get {return m_bottomMostYPt;}
        }

        public float topMostYPt
        {
            get {return m_topMostYPt;}
        }

        public float leftMostXPt
        {
            get { return m_leftMostXPt; }
        }

        public float rightMostXPt
        {
            get { return m_rightMostXPt; }
        }

        public List<BrawlerCollHullObj> globalHullList
        {
            get { return m_globalHullList;}
        }

        /// <summary>
        /// Allocates all 256 layer slots up front, leaving them empty; layers only exist once
        /// AddLayer fills a slot.
        /// </summary>
        public BrawlerGameScreen(GameController game)
            : base(game)
        {
            m_layerArray = new LayerList[256];
            m_layerArray_count = 0;
            m_globalHullList = new List<BrawlerCollHullObj>();

            pauseType = PauseType.Anyone;
        }

        /// <summary>
        /// Builds a LayerList from the given settings and either appends it or inserts it at
        /// insertAtLayer. When duplicates are not allowed, a name already in use is logged and the
        /// call returns without adding anything. Inserting moves every later layer up one index,
        /// and stored indices such as gameLayerIndex are not updated here.
        /// </summary>
        public void AddLayer(string layerName, float parallaxX, float parallaxY, float scrollSpeedX, float scrollSpeedY, bool sortLayer, Color layerOverlay, bool applyGaussian, bool addToGameLayer, bool allowDuplicateLayerNames, int insertAtLayer = -1)
        {
            if (!allowDuplicateLayerNames)
            {
                // Check if a layer by this name already exists
                for (int i = 0; i < m_layerArray_count; i++)
                {
                    LayerList layer = m_layerArray[i];

                    if (layer.layerName == layerName)
                    {
                        Console.WriteLine("Cannot add layer: " + layerName + " as there already exists a layer in the level by the same name.");
                        return;
                    }
                }
            }

            // -1 is the default and means append after the last live layer.
            if (insertAtLayer == -1)
            {
                m_layerArray[m_layerArray_count++] = new LayerList() { layerName = layerName, layerID = LayerList.getLayerID(layerName), parallaxX = parallaxX, parallaxY = parallaxY, scrollSpeedX = scrollSpeedX, scrollSpeedY = scrollSpeedY, sortLayer = sortLayer, layerOverlay = layerOverlay, applyGaussianBlur = applyGaussian, addToGameLayer = addToGameLayer};
                return;
            }

            // Shifts from the end downward so that no entry is overwritten before it is copied.
            // Example: with count 3 and insertAtLayer 1, slot 2 moves to 3, slot 1 moves to 2, the
            // new layer goes in slot 1, and count becomes 4.
            for(int i = m_layerArray_count; i > insertAtLayer; i--)
            {
                m_layerArray[i] = m_layerArray[i - 1];
            }

            m_layerArray[insertAtLayer] = new LayerList() { layerName = layerName, layerID = LayerList.getLayerID(layerName), parallaxX = parallaxX, parallaxY = parallaxY, scrollSpeedX = scrollSpeedX, scrollSpeedY = scrollSpeedY, sortLayer = sortLayer, layerOverlay = layerOverlay, applyGaussianBlur = applyGaussian, addToGameLayer = addToGameLayer };
            m_layerArray_count++;
        }

        /// <summary>
        /// Appends the object to the end of the layer with no bounds check, so the layer's values
        /// array must have room for it.
        /// </summary>
        public void AddGameObj(GameObj obj, int layerIndex)
        {
            LayerList layer = m_layerArray[layerIndex];
            layer.values[layer.count++] = obj;
        }

        public void AddCollHull(BrawlerCollHullObj collHull)
        {
            collHull.Collidable = true;
            m_globalHullList.Add(collHull);
        }

        /// <summary>
        /// Creates a hull of the given size at (x, y) and registers it as collidable, the same as
        /// the other overload does.
        /// </summary>
        public void AddCollHull(float x, float y, int width, int height)
        {
            BrawlerCollHullObj hull = new BrawlerCollHullObj(width, height);
            hull.X = x;
            hull.Y = y;
            hull.Collidable = true;

            m_globalHullList.Add(hull);
        }

        /// <summary>
        /// Inserts the object at insertionIndex, moving later objects up one slot. Example: count 4
        /// and insertionIndex 1 moves slots 3, 2 and 1 up to 4, 3 and 2, then writes slot 1. Any
        /// index at or beyond the count simply appends.
        /// </summary>
        public void InsertGameObj(GameObj obj, int layerIndex, int insertionIndex)
        {
            LayerList layer = m_layerArray[layerIndex];

            int insertionIndex_max = layer.count;
            if (insertionIndex < insertionIndex_max)
            {
                for (int i = insertionIndex_max; i > insertionIndex; i--)
                {
                    layer.values[i] = layer.values[i - 1];
                }

                layer.values[insertionIndex] = obj;
                layer.count++;
                return;
            }

            layer.values[layer.count++] = obj;
        }

        /// <summary>
        /// The sort has to run before base initialization so that the layers are in their final
        /// order first.
        /// </summary>
        public override void Initialize()
        {
            SortStaticObjs();

            base.Initialize();
        }

        /// <summary>
        /// Stops any current ambience instance immediately before starting a new one, so that
        /// repeated calls do not leave overlapping ambience events playing.
        /// </summary>
        public void PlayAmbience()
        {
            StopAmbience(FMOD.Studio.STOP_MODE.IMMEDIATE);

            // The name is derived only when none has been set, and it is then cached in
            // m_ambienceEventName.
            if ((m_ambienceEventName == "" || m_ambienceEventName == null))
            {
                // Default used when the stage name matches none of the world checks below.
                string ambientSoundString = "event:/SFX/Environments/City/sfx_env_coldcity";
                if (stageName.Contains("PrometheusGate"))
                {
                    ambientSoundString = "event:/SFX/Environments/Clouds/sfx_env_clouds";
                }
                else if (stageName.Contains("W01") || stageName.Contains("World_01"))
                {
                    ambientSoundString = "event:/SFX/Environments/City/sfx_env_coldcity";
                }
                else if (stageName.Contains("W02") || stageName.Contains("World_02"))
                {
                    ambientSoundString = "event:/SFX/Environments/Forest/sfx_env_forest";
                }
                else if (stageName.Contains("W03") || stageName.Contains("World_03"))
                {
                    ambientSoundString = "event:/SFX/Environments/Desert/sfx_env_desert";
                }

                // The night suffix is added to the world-based name before the W04/W05 checks run,
                // so those two replace the whole string and never carry the suffix. Example:
                // "World_02" at night gives the forest event plus "_night", while "W05" at night
                // gives the plain space event.
                if (timeOfDay == TimeOfDay.Night)
                {
                    ambientSoundString += "_night";
                }

                if (stageName.Contains("W05") || stageName.Contains("World_05"))
                {
                    ambientSoundString = "event:/SFX/Environments/Space/sfx_env_space";
                }
                else if (stageName.Contains("W04") || stageName.Contains("World_04"))
                {
                    ambientSoundString = "event:/SFX/Environments/StygianGate/sfx_env_stygate";
                }

                m_ambienceEventName = ambientSoundString;
            }
            // Keeps the returned instance so that StopAmbience and Dispose can stop this exact
            // event later.
            m_ambienceEvent = GameController.soundManager.PlayEvent(m_ambienceEventName);
        }

        /// <summary>
        /// Defaults to a fade-out stop; PlayAmbience and Dispose pass IMMEDIATE instead.
        /// </summary>
        public void StopAmbience(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_ambienceEvent, stopMode);
        }

        /// <summary>
        /// Starts ambience, then starts animation on every layer object that is drawable and not
        /// already animating, before the base screen handles entering.
        /// </summary>
        public override void OnEnter()
        {
            // Play the ambient sound effect
            PlayAmbience();

            // Play all static animations
            for(int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];
                
                for(int j = 0; j < layer.count; j++)
                {
                    GameObj obj = layer.values[j];
                    IDrawableObj drawableObj = obj as IDrawableObj;

                    if (drawableObj != null)
                    {
                        if (!drawableObj.IsAnimating)
                        {
                            drawableObj.PlayAnimation(true, false);
                        }
                    }
                }
            }

            base.OnEnter();
        }

        /// <summary>
        /// On leaving, ambience fades out and music stops. Then every active player's profile is
        /// saved, and a Sniper's time slowdown is quick-reset. After that the physics manager is
        /// cleared and the shader pause flag is set back to false, all before the base exit runs.
        /// </summary>
        public override void OnExit()
        {
            StopAmbience();
            StopMusic();

            for (int i = 0; i < Net.pm.activePlayerArray_count; i++)
            {
                PlayerObj player = Net.pm.activePlayerArray[i];
                SaveManager.SaveGame(player.profileIndex);

                if (player.currentClassType == ClassType.Sniper)
                {
                    (player.currentPlayerClass as PlayerClassObj_Sniper).QuickResetTimeSlowdown();
                }
            }

            // Clear out any objects marked for deletion
            Net.g.PhysicsManager.Clear();

            // Stop all fx shader if they are on
            Net.g.shaderManager.pauseShader = false;
            
            base.OnExit();
        }

        /// <summary>
        /// Debug camera control is only possible in debug mode when no players are active; normal
        /// input handling in the base screen still runs afterwards.
        /// </summary>
        public override void HandleInput()
        {
            // In case players are seemingly absent, and yet some game objects (arena) think there exist some; allow camera control
            if (Game.PlayerManager.numActivePlayers == 0 && GlobalEV.DEBUG_MODE)
            {
                HandleDebugInput();
            }

            base.HandleInput();
        }

        // Handle the zooming and panning of the camera
        protected void HandleDebugInput()
        {
            float speed = 10;

            if (Game.InputManager.KeyPressed(Keys.Left))
            {
                Camera.X -= speed / Camera.Zoom;
            }
            else if (Game.InputManager.KeyPressed(Keys.Right))
            {
                Camera.X += speed / Camera.Zoom;
            }
            if (Game.InputManager.KeyPressed(Keys.Up))
            {
                Camera.Y -= speed / Camera.Zoom;
            }
            else if (Game.InputManager.KeyPressed(Keys.Down))
            {
                Camera.Y += speed / Camera.Zoom;
            }

            if (Game.InputManager.KeyPressed(Keys.A))
            {
                Camera.Zoom = Camera.Zoom * 0.99f;
            }
            else if (Game.InputManager.KeyPressed(Keys.Z))
            {
                Camera.Zoom = Camera.Zoom * 1.01f;
            }
        }

        /// <summary>
        /// Recomputes Layer depth from foot position for game-layer objects, for each active
        /// player's class object, and for enemies when this screen is an ArenaScreen. Objects with
        /// lockLayer set keep their depth.
        /// </summary>
        public virtual void UpdateLayers(float elapsedSeconds)
        {
            // Shared denominator for all three passes below; it is computed once per call from the
            // current stage bounds.
            float stageHeight = m_bottomMostYPt - m_topMostYPt;

            // Update player layer values (they're on the game layer and will change by ypos)
            LayerList gameLayer = m_layerArray[gameLayerIndex];
            for (int i = 0; i < gameLayer.count; i++)
            {
                // Hard cast: every object on the game layer must implement IBrawlerGameObj, or an
                // InvalidCastException is thrown here.
                IBrawlerGameObj brawlerObj = (IBrawlerGameObj)gameLayer.values[i];

                if (brawlerObj.Visible && !brawlerObj.lockLayer)
                {
                    float yValue = float.MinValue;

                    // Depth comes from the shadow (foot) line rather than the sprite origin, so
                    // tall and short objects standing on the same spot sort together.
                    yValue = brawlerObj.Y + brawlerObj.shadowYOffset;

                    float companyValue = m_bottomMostYPt - yValue;
                    brawlerObj.Layer = 1 - (companyValue / stageHeight);
                }
            }

            // Update player layer values (arm + body are on the player class and will change by ypos)
            PlayerManager pm = Game.PlayerManager;
            for (int i = 0; i < pm.activePlayerArray_count; i++)
            {
                PlayerObj player = pm.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;

                if (playerClass != null && !playerClass.lockLayer)
                {
                    float yValue = float.MinValue;

                    // Player class objects use shadowPosition.Y directly instead of Y plus an
                    // offset.
                    yValue = playerClass.shadowPosition.Y;

                    float companyValue = m_bottomMostYPt - yValue;
                    playerClass.Layer = 1 - (companyValue / stageHeight);
                }
            }

            // Update enemy layer values (they're on the game layer and will change by ypos)
            ArenaScreen as_ = this as ArenaScreen;
            if (as_ != null)
            {
                int arrayLimit = as_.currentAndGlobalEnemyArray_count;
                for (int i = 0; i < arrayLimit; i++)
                {
                    EnemyObj enemy = as_.currentAndGlobalEnemyArray[i];

                    // Only enemies that are inactive, scripted and not spawning are skipped; all
                    // others are considered, subject to the visibility and lock checks.
                    if (enemy.Active || !enemy.isScripted || enemy.isSpawning)
                    {
                        if (enemy.Visible && !enemy.lockLayer)
                        {
                            float yValue = float.MinValue;

                            yValue = enemy.Y + enemy.shadowYOffset;

                            float companyValue = m_bottomMostYPt - yValue;
                            enemy.Layer = 1 - (companyValue / stageHeight);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The order matters: depth update, then base update, then recording the camera, so the
        /// stored camera position reflects this frame's final camera movement.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            PlayerManager pm = Game.PlayerManager;
            int arrayLimit = pm.activePlayerArray_count;
            for(int i = 0; i < arrayLimit; i++)
            {
                pm.activePlayerArray[i].totalTimePlayed += elapsedSeconds;
            }

            UpdateLayers(elapsedSeconds);

            base.Update(elapsedSeconds);

            // This must run after base.Update; DrawStaticObjs measures per-frame scroll against
            // this value.
            m_previousCameraPos = Camera.Position;
        }

        /// <summary>
        /// Applies the enable_layer and disable_layer cvars by setting layer visibility. The new
        /// value is cached before the range check, so an out-of-range value is logged once and not
        /// again until the cvar changes.
        /// </summary>
        private void UpdateLayerDebugToggle()
        {
            // Handle toggling on/off a layer of your choice
            int enableLayerIndex = CVarSystem.GetCVarInteger("enable_layer");
            int disableLayerIndex = CVarSystem.GetCVarInteger("disable_layer");

            if (m_debugDisableLayerIndex != disableLayerIndex)
            {
                m_debugDisableLayerIndex = disableLayerIndex;

                if (m_debugDisableLayerIndex > -1 && m_debugDisableLayerIndex < m_layerArray_count)
                {
                    CDConsole.Log("Disabling layer: " + m_debugDisableLayerIndex);
                    m_layerArray[m_debugDisableLayerIndex].visible = false;
                }
                else
                {
                    CDConsole.Log("Cannot disable layer at index: " + disableLayerIndex + ".  Index is out of bounds");
                }
            }

            if (m_debugEnableLayerIndex != enableLayerIndex)
            {
                m_debugEnableLayerIndex = enableLayerIndex;

                if (m_debugEnableLayerIndex > -1 && m_debugEnableLayerIndex < m_layerArray_count)
                {
                    CDConsole.Log("Enabling layer: " + m_debugEnableLayerIndex);
                    m_layerArray[m_debugEnableLayerIndex].visible = true;
                }
                else
                {
                    CDConsole.Log("Cannot enable layer at index: " + enableLayerIndex + ".  Index is out of bounds");
                }
            }
        }

        #region comparison methods
        /// <summary>
        /// Ascending comparison by Layer, for use as a sort comparison. Equal depths return 0, so
        /// their relative order depends on the sort that uses it.
        /// </summary>
        protected int SortByLayer(GameObj obj1, GameObj obj2)
        {
            if(obj1.Layer > obj2.Layer)
            {
                return 1;
            }
            if(obj1.Layer < obj2.Layer)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Ascending comparison by shadow Y, so objects nearer the top of the stage come first.
        /// </summary>
        protected int SortByShadowPosition(CharacterObj obj1, CharacterObj obj2)
        {
            if (obj1.shadowPosition.Y > obj2.shadowPosition.Y)
            {
                return 1;
            }
            if (obj1.shadowPosition.Y < obj2.shadowPosition.Y)
            {
                return -1;
            }

            return 0;
        }
        #endregion

        /// <summary>
        /// Draws layers startLayerIndex through endLayerIndex inclusive from the given array, which
        /// defaults to this screen's layers. Layers marked addToGameLayer or not visible are
        /// skipped. Objects are offset for parallax while drawing, and a layer can be drawn with a
        /// colour overlay or a two-pass Gaussian blur.
        /// </summary>
        protected virtual void DrawStaticObjs(int startLayerIndex, int endLayerIndex, float elapsedSeconds, LayerList[] layers = null)
        {
            // With the magenta-background trailer flag set, nothing is drawn, including the
            // time-of-day tint.
            if (TrailerEV.displayMagentaBG)
            {
                return;
            }

            if (layers == null)
            {
                layers = m_layerArray;
            }

            // Night, Sunrise and Dusk switch on the global blend overlay with their own colour;
            // Day leaves it as it is. The matching switch at the end turns it off for the same
            // three cases.
            switch (timeOfDay)
            {
                case TimeOfDay.Night:
                    {
                        Game.shaderManager.SetBlendOverlayColour(new Color(50, 50, 50));
                        Game.shaderManager.ToggleGlobalShader(ShaderType.BlendOverlay, true);
                    }
                    break;
                case TimeOfDay.Sunrise:
                    {
                        Game.shaderManager.SetBlendOverlayColour(new Color(255, 200, 125));
                        Game.shaderManager.ToggleGlobalShader(ShaderType.BlendOverlay, true);
                    }
                    break;
                case TimeOfDay.Dusk:
                    {
                        Game.shaderManager.SetBlendOverlayColour(new Color(210, 255, 255));
                        Game.shaderManager.ToggleGlobalShader(ShaderType.BlendOverlay, true);
                    }
                    break;
            }

            Camera2D camera = Camera;

            RenderTarget2D currentRT = camera.currentRenderTarget;
            // Opens the main batch with the global shader and camera transform. Every branch
            // inside the loop ends and re-opens a batch, so the single End after the loop stays
            // balanced.
            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader, camera.TransformMatrix);

            Vector2 pos = base.Camera.Position;
            // Total camera displacement from the starting position, which is scaled per layer into
            // a temporary draw offset.
            float xDistance = pos.X - m_cameraStartingPos.X;
            float yDistance = pos.Y - m_cameraStartingPos.Y;

            // Camera movement since the last Update, used only for objects that keep their
            // parallax offset instead of resetting it.
            float cameraScrollX = pos.X - m_previousCameraPos.X;
            float cameraScrollY = pos.Y - m_previousCameraPos.Y;

            // Skip the player layer, as we draw this ourselves
            for (int i = startLayerIndex; i <= endLayerIndex; i++)
            {
                LayerList layerList = layers[i];
                if (!layerList.visible || layerList.addToGameLayer) { continue; }

                // Example: parallaxX 0.5 with the camera 200 units right of its start gives modX
                // 100. The object is drawn 100 units right of its stored position, so on screen it
                // scrolls at half the camera's speed.
                float modX = xDistance * layerList.parallaxX;
                float modY = yDistance * layerList.parallaxY;
                bool moved = modX != 0 || modY != 0;

                float cameraRelModX = cameraScrollX * layerList.parallaxX;
                float cameraRelModY = cameraScrollY * layerList.parallaxY;
                bool cameraMoved = cameraRelModX != 0 || cameraRelModY != 0;

                Color colourOverlay = layerList.layerOverlay;

                // Shader and render-target changes only take effect when a batch begins, so the
                // batch is closed here and re-opened after they are set.
                if (layerList.applyColourOverlay || layerList.applyGaussianBlur)
                {
                    camera.End();

                    if (layerList.applyColourOverlay)
                    {
                        Game.shaderManager.SetColourOverlayColour(colourOverlay);
                        Game.shaderManager.ToggleGlobalShader(ShaderType.ColourOverlay, true);
                    }
                    if (layerList.applyGaussianBlur)
                    {
                        // A blurred layer is first drawn alone into the spare render target,
                        // cleared to transparent, so it can be blurred before being composited.
                        camera.GraphicsDevice.SetRenderTarget(Game.shaderManager.spareRT);
                        camera.GraphicsDevice.Clear(Color.Transparent);
                    }

                    camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader, camera.TransformMatrix);
                }

                if (!layerList.addToGameLayer)
                {
                    for (int j = 0; j < layerList.count; j++)
                    {
                        GameObj obj = layerList.values[j];

                        if (obj.m_visible)
                        {
                            // Default path: the object is shifted by the parallax offset only for
                            // its Draw and then restored, so its stored position never changes.
                            if (!obj.m_disableParallaxReset)
                            {
                                if (moved)
                                {
                                    float previousObjXPos = obj.m_position.X;
                                    float previousObjYPos = obj.m_position.Y;

                                    obj.m_position.X += modX;
                                    obj.m_position.Y += modY;

                                    obj.Draw(camera, elapsedSeconds);

                                    obj.m_position.X = previousObjXPos;
                                    obj.m_position.Y = previousObjYPos;

                                    // Need to update this again as we depended on the y position!
                                    obj.m_useCachedAbsPosition = false;
                                    obj.m_useCachedAbsBounds = false;
                                    obj.m_useCachedAbsSpriteBounds = false;
                                }
                                else
                                {
                                    obj.Draw(camera, elapsedSeconds);
                                }
                            }
                            else if (cameraMoved)
                            {
                                obj.m_position.X += cameraRelModX;
                                obj.m_position.Y += cameraRelModY;

                                obj.Draw(camera, elapsedSeconds);

                                // Need to update this again as we depended on the y position!
                                obj.m_useCachedAbsPosition = false;
                                obj.m_useCachedAbsBounds = false;
                                obj.m_useCachedAbsSpriteBounds = false;
                            }
                            else
                            {
                                obj.Draw(camera, elapsedSeconds);
                            }
                        }
                    }
                }

                // Closes the special batch for this layer, and then either turns the colour
                // overlay off or blurs and composites the layer.
                if (layerList.applyColourOverlay || layerList.applyGaussianBlur)
                {
                    camera.End();

                    if (layerList.applyColourOverlay)
                    {
                        Game.shaderManager.ToggleGlobalShader(ShaderType.ColourOverlay, false);
                    }

                    // Apply gaussian blur!
                    if (layerList.applyGaussianBlur)
                    {
                        // The blur runs in stages: spareRT is copied into m_renderHolder, blurred
                        // horizontally into m_renderHolder2, then blurred vertically back into
                        // m_renderHolder, and finally drawn onto the render target that was active
                        // before the loop.
                        GaussianBlur gb = Game.shaderManager.m_gaussianBlur;

                        SpriteSortMode ssm = SpriteSortMode.Deferred;
                        SamplerState ss = SamplerState.LinearClamp;

                        camera.GraphicsDevice.SetRenderTarget(gb.m_renderHolder);
                        camera.GraphicsDevice.Clear(Color.Transparent);

                        camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null);
                        camera.Draw(Game.shaderManager.spareRT, Vector2.Zero, Color.White);

                        // When Camera2D.SkipDraw is set, the blur passes are skipped and the End
                        // below closes the copy batch instead.
                        if (!Camera2D.SkipDraw)
                        {
                            camera.End();

                            gb.m_offsetParameters.SetValue(gb.offsetsHoriz);
                            camera.GraphicsDevice.SetRenderTarget(gb.m_renderHolder2);
                            camera.GraphicsDevice.Clear(Color.Transparent);

                            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, gb.effect);
                            camera.Draw(gb.m_renderHolder, Vector2.Zero, Color.White);

                            camera.End();

                            camera.GraphicsDevice.SetRenderTarget(gb.m_renderHolder);
                            camera.GraphicsDevice.Clear(Color.Transparent);

                            gb.m_offsetParameters.SetValue(gb.offsetsVert);
                            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, gb.effect);
                            camera.Draw(gb.m_renderHolder2, Vector2.Zero, Color.White);

                            camera.End();

                            camera.GraphicsDevice.SetRenderTarget(currentRT);

                            // No camera transform here, because the blurred texture is already in
                            // screen space.
                            camera.Begin(ssm, BlendState.AlphaBlend, ss, null, null, null);
                            camera.Draw(gb.m_renderHolder, Vector2.Zero, Color.White);
                        }

                        camera.End();

                        {
                            // Restore render target properly
                            camera.Begin(ssm, BlendState.AlphaBlend, ss, null, null);
                            camera.End();

                            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader, camera.TransformMatrix);
                        }
                    }
                    else
                    {
                        camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader, camera.TransformMatrix);
                    }
                }
            }

            camera.End();

            switch (timeOfDay)
            {
                case TimeOfDay.Night:
                case TimeOfDay.Sunrise:
                case TimeOfDay.Dusk:
                    {
                        Game.shaderManager.ToggleGlobalShader(ShaderType.BlendOverlay, false);
                    }
                    break;
            }
        }

        // Ensures spritefonts are always appropriately drawn, even when drawn on a rendertarget
        public void DrawLayerObj(GameObj obj, Camera2D camera, float elapsedSeconds)
        {
            IBrawlerGameObj brawlerObj = obj as IBrawlerGameObj;
            if (brawlerObj != null && brawlerObj.isPixelSprite)
            {
                camera.GraphicsDevice.SamplerStates[0] = SamplerState.PointClamp;
                camera.currentSamplerState = SamplerState.PointClamp;
            }
            else
            {
                camera.GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;
                camera.currentSamplerState = SamplerState.LinearClamp;
            }

            // Draw transparency sprites seperately (can't disable depth checks normally XNA has no API to modify render states between spritebatch calls!)
            if (brawlerObj.applyTransparency)
            {
                RenderTarget2D prevRT = camera.currentRenderTarget;
                camera.GraphicsDevice.SetRenderTarget(Game.shaderManager.spareRT);

                camera.GraphicsDevice.Clear(Color.Transparent);
                obj.Draw(camera, elapsedSeconds);

                camera.GraphicsDevice.SetRenderTarget(prevRT);

                Texture normalTexture = camera.GraphicsDevice.Textures[1];

                Game.shaderManager.Begin(ShaderType.InvertMask);
                camera.GraphicsDevice.Textures[1] = Game.ScreenManager.arenaScreen.transparencyRT;
                camera.GraphicsDevice.SamplerStates[1] = SamplerState.PointClamp;
                // Drawn at the view's top-left and scaled by 1 / zoom, so a screen-sized target
                // lines up with the transformed world view.
                camera.Draw(Game.shaderManager.spareRT, camera.RelTopLeftCorner, null, Color.White, 0.0f, Vector2.Zero, 1 / Camera.Zoom, SpriteEffects.None, 1.0f);

                camera.GraphicsDevice.Textures[1] = normalTexture;
                Game.shaderManager.End();
                return;
            }

            // Game-layer objects are drawn without the time-of-day tint, so the blend overlay is
            // switched off before drawing.
            switch (timeOfDay)
            {
                case TimeOfDay.Night:
                case TimeOfDay.Sunrise:
                case TimeOfDay.Dusk:
                    {
                        if (Game.shaderManager.IsShaderActive(ShaderType.BlendOverlay))
                        {
                            Game.shaderManager.ToggleGlobalShader(ShaderType.BlendOverlay, false);
                        }
                    }
                    break;
            }

            // The colour overlay is set for this object only and is switched off again after its
            // Draw.
            if (brawlerObj.applyColourOverlay)
            {
                Game.shaderManager.SetColourOverlayColour(brawlerObj.colourOverlay);
                Game.shaderManager.ToggleGlobalShader(ShaderType.ColourOverlay, true);
            }

            obj.Draw(camera, elapsedSeconds);

            if(Game.shaderManager.IsShaderActive(ShaderType.BlendOverlay))
            {
                Game.shaderManager.ToggleGlobalShader(ShaderType.BlendOverlay, false);
            }
            if (brawlerObj.applyColourOverlay)
            {
                Game.shaderManager.ToggleGlobalShader(ShaderType.ColourOverlay, false);
            }
        }

        /// <summary>
        /// Batched form of DrawLayerObj for the first nobjs entries; invisible objects are skipped.
        /// Local flags record which sampler and shaders are currently on, so state changes happen
        /// only when neighbouring objects need something different.
        /// </summary>
        public void DrawLayerObjArray(GameObj[] objs, int nobjs, Camera2D camera, float elapsedSeconds)
        {
            bool dayNightShader = timeOfDay == TimeOfDay.Sunrise || timeOfDay == TimeOfDay.Dusk || timeOfDay == TimeOfDay.Night;
            bool pointClampToggled = false, linearClampToggled = false;
            bool toggledDayNightShader = false;
            bool toggledColourOverlay = false;

            float zoomVal = 1 / Camera.Zoom;

            for (int i = 0; i < nobjs; i++)
            {
                GameObj gameObj = objs[i];

                if (!gameObj.m_visible)
                {
                    continue;
                }

                IBrawlerGameObj brawlerObj = gameObj as IBrawlerGameObj;
                if (brawlerObj != null && brawlerObj.isPixelSprite)
                {
                    // Switching to one sampler clears the other's flag, so the next object that
                    // needs the other sampler sets it again.
                    if (!pointClampToggled)
                    {
                        camera.GraphicsDevice.SamplerStates[0] = SamplerState.PointClamp;
                        camera.currentSamplerState = SamplerState.PointClamp;
                        pointClampToggled = true;
                        linearClampToggled = false;
                    }
                }
                else if (!linearClampToggled)
                {
                    camera.GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;
                    camera.currentSamplerState = SamplerState.LinearClamp;
                    linearClampToggled = true;
                    pointClampToggled = false;
                }

                // Draw transparency sprites seperately (can't disable depth checks normally XNA has no API to modify render states between spritebatch calls!)
                if (brawlerObj.applyTransparency)
                {
                    // The colour overlay is turned off first, so the transparency composite is not
                    // tinted by an earlier object's overlay.
                    if (toggledColourOverlay)
                    {
                        Game.shaderManager.ToggleGlobalShader(ShaderType.ColourOverlay, false);
                        toggledColourOverlay = false;
                    }

                    RenderTarget2D prevRT = camera.currentRenderTarget;
                    camera.GraphicsDevice.SetRenderTarget(Game.shaderManager.spareRT);

                    camera.GraphicsDevice.Clear(Color.Transparent);
                    gameObj.Draw(camera, elapsedSeconds);

                    camera.GraphicsDevice.SetRenderTarget(prevRT);

                    Texture normalTexture = camera.GraphicsDevice.Textures[1];

                    Game.shaderManager.Begin(ShaderType.InvertMask);
                    camera.GraphicsDevice.Textures[1] = Game.ScreenManager.arenaScreen.transparencyRT;
                    camera.GraphicsDevice.SamplerStates[1] = SamplerState.PointClamp;
                    camera.Draw(Game.shaderManager.spareRT, camera.RelTopLeftCorner, null, Color.White, 0.0f, Vector2.Zero, zoomVal, SpriteEffects.None, 1.0f);

                    camera.GraphicsDevice.Textures[1] = normalTexture;
                    Game.shaderManager.End();

                    // Cleared so the next opaque object checks again whether BlendOverlay is
                    // active and turns it off.
                    toggledDayNightShader = false;
                    continue;
                }
                else
                {
                    // The blend overlay is turned off at most once per run of opaque objects; the
                    // flag stops repeated IsShaderActive checks and toggles.
                    if (dayNightShader && !toggledDayNightShader && Game.shaderManager.IsShaderActive(ShaderType.BlendOverlay))
                    {
                        Game.shaderManager.ToggleGlobalShader(ShaderType.BlendOverlay, false);
                        toggledDayNightShader = true;
                    }

                    // The colour is set for every overlay object, but the shader is only switched
                    // on at the start of a run. Example: red overlay, blue overlay, no overlay
                    // sets red and enables it, then sets blue, then disables it.
                    if (brawlerObj.applyColourOverlay)
                    {
                        Game.shaderManager.SetColourOverlayColour(brawlerObj.colourOverlay);

                        if (!toggledColourOverlay)
                        {
                            Game.shaderManager.ToggleGlobalShader(ShaderType.ColourOverlay, true);
                            toggledColourOverlay = true;
                        }
                    }
                    else
                    {
                        if (toggledColourOverlay)
                        {
                            Game.shaderManager.ToggleGlobalShader(ShaderType.ColourOverlay, false);
                            toggledColourOverlay = false;
                        }
                    }
                }

                gameObj.Draw(camera, elapsedSeconds);
            }

            // Leaves the blend overlay and colour overlay off after the array is drawn, whatever
            // the last object needed.
            if (Game.shaderManager.IsShaderActive(ShaderType.BlendOverlay))
            {
                Game.shaderManager.ToggleGlobalShader(ShaderType.BlendOverlay, false);
            }
            if (toggledColourOverlay)
            {
                Game.shaderManager.ToggleGlobalShader(ShaderType.ColourOverlay, false);
            }
        }

        /// <summary>
        /// Pauses animation on every layer object and sets the shader pause flag. The hard cast
        /// requires every layer object to be a DisplayObj, or an InvalidCastException is thrown.
        /// </summary>
        public override void PauseScreen()
        {
            // Pause all layer sprite objects (they don't stop animating after the game hasn't been rendered)
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];

                for (int j = 0; j < layer.count; j++)
                {
                    DisplayObj obj = (DisplayObj)layer.values[j];
                    obj.PauseAnimation();
                }
            }

            Game.shaderManager.pauseShader = true;

            base.PauseScreen();
        }

        /// <summary>
        /// Mirrors PauseScreen: it resumes every layer object's animation and clears the shader
        /// pause flag before the base unpause runs.
        /// </summary>
        public override void UnpauseScreen()
        {
            // Resume all layer sprite objects (they don't stop animating after the game hasn't been rendered)
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];

                for (int j = 0; j < layer.count; j++)
                {
                    DisplayObj obj = (DisplayObj)layer.values[j];
                    obj.ResumeAnimation();
                }
            }

            Game.shaderManager.pauseShader = false;

            base.UnpauseScreen();
        }

        #region IDisposable Members
        /// <summary>
        /// Runs only once, guarded by IsDisposed. It disposes and nulls every layer object and
        /// every hull, stops ambience immediately, then calls the base Dispose. Afterwards
        /// m_layerArray and m_globalHullList are null, so any method that reads them would throw
        /// NullReferenceException.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                // Dispose layer arrays
                for (int i = 0; i < m_layerArray_count; i++)
                {
                    LayerList layer = m_layerArray[i];

                    for (int j = 0; j < layer.count; j++)
                    {
                        // Empty entries are skipped, so a slot that is already null does not stop
                        // the rest of the layer from being disposed.
                        if (layer.values[j] != null)
                        {
                            layer.values[j].Dispose();
                            layer.values[j] = null;
                        }
                    }

                    layer.count = 0;
                    m_layerArray[i] = null;
                    layer = null;
                }

                m_layerArray_count = 0;
                m_layerArray = null;

                // Dispose global hulls
                for (int i = 0; i < m_globalHullList.Count; i++)
                {
                    m_globalHullList[i].Dispose();
                    m_globalHullList[i] = null;
                }
                m_globalHullList.Clear();
                m_globalHullList = null;

                // Stop the ambience
                GameController.soundManager.StopEvent(m_ambienceEvent, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_ambienceEvent = null;

                base.Dispose();
            }
        }
        #endregion
    }
}
