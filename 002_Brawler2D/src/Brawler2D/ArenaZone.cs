/*
 * Manages one rectangular zone of a brawler stage: its enemies, triggers, transition links,
 * markers, collision hulls and scripted objective sequence, plus timed hazards and ambient effects
 * drawn over it. A zone is built with its screen and filled through AddLogicAction, AddEnemy,
 * AddTrigger, AddTransitionZone and AddZoneEffect. It is then driven each frame by Update,
 * UpdateZoneEffects and the draw methods, while OnEnter and OnExit add and remove the hulls it
 * overlaps in the physics manager. UpdateZoneEffects starts hazards (laser, artillery, status
 * effects) only on the lobby master, and each start is reported through Net.Master with the zone's
 * n_id, which Get maps back to the zone. Several callbacks are bound by method-name strings
 * through triggers and tweens, so those method names act as part of the interface.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Linq;
using JalmeVik;
using InputSystem2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FMOD;
using Tweener;
using Ease = Tweener.Ease;
using SpriteSystem2;

namespace Brawler2D
{
    /// <summary>
    /// Shares its state with the rest of the game through public lists and properties.
    /// IDisposableObj is met by Dispose and IsDisposed, and most members expect the zone not to be
    /// disposed yet, since Dispose nulls the lists they use.
    /// </summary>
    public class ArenaZone : IDisposableObj
    {
        /// <summary>
        /// Id assigned by NetConstructor from the shared g_id counter; hazard messages carry it so
        /// Get can find this zone again.
        /// </summary>
        public ushort n_id;
        /// <summary>
        /// Maps every id handed out since the last NetReset to its zone. Entries are not removed on
        /// Dispose, so Get filters out disposed zones instead.
        /// </summary>
        static Dictionary<ushort, ArenaZone> n_dict = new Dictionary<ushort, ArenaZone>();
        /// <summary>
        /// Next id to hand out. It is a ushort, so after 65,536 constructions without NetReset it
        /// wraps to 0, and new zones replace the older entries in n_dict.
        /// </summary>
        static ushort g_id = 0;

        /// <summary>
        /// Called first in the constructor. Ids depend only on construction order since the last
        /// NetReset, so the same sequence of constructions yields the same ids.
        /// </summary>
        void NetConstructor()
        {
            n_id = g_id++;
            n_dict[n_id] = this;
        }

        /// <summary>
        /// Restarts numbering at 0 and forgets every zone; ids of zones built before the reset no
        /// longer resolve through Get.
        /// </summary>
        public static void NetReset()
        {
            g_id = 0;
            n_dict.Clear();
        }

        /// <summary>
        /// Returns the zone for an id, or null when the id is unknown or the zone has been
        /// disposed.
        /// </summary>
        public static ArenaZone Get(ushort id)
        {
            ArenaZone zone = null;
            if (n_dict.TryGetValue(id, out zone))
            {
                if (!zone.IsDisposed)
                {
                    return zone;
                }
            }

            return null;
        }

        public bool disabled { get; set; }
        public bool reset;
        /// <summary>
        /// Distance in world units within which a player, or an already active enemy, wakes an
        /// unscripted enemy in UpdateEnemyRangeActivation; the constructor sets 3000.
        /// </summary>
        public int enemyActivationRadius { get; set; }


        /// <summary>
        /// Reset to 0 by OnEnter; otherwise only read and written through arenaEnemySpawnLimit.
        /// </summary>
        private float m_arenaEnemySpawnLimit;
        private bool m_isArena;
        private ArenaZoneRect m_zoneRect;

        private LogicSet m_objectiveLS;  // when entering the ArenaZone, enemies are spawned / doors and barriers closed/opened, etc,based on the info inside this LogicSet
        private bool m_isDisposed;

        private List<EnemyObj> m_enemyList;   // Enemies explicitly referenced in LogicSet will have their isScripted bool set to true. Any enemiy not explicitly referenced will be explicitly added by calling AddEnemy.
        private List<TransitionZone> m_transitionList;
        private List<MarkerObj> m_markerObjList;
        private BrawlerGameScreen m_brawlerScreen;
        private string m_name;
        /// <summary>
        /// Player count captured by Execute from forcedNumActivePlayers, which decides which
        /// scripted enemies are kept in play.
        /// </summary>
        private int m_numPlayersDetected;
        private NavMeshObj m_navMesh;

        private bool m_enableRollingLeaves;
        private List<RollingLeaf_ParticleObj> m_rollingLeavesList;
        private bool m_enableRollingAsh;
        private List<RollingAsh_ParticleObj> m_rollingAshList;
        private bool m_enableSnow;
        private List<Snowflake_ParticleObj> m_snowList;
        private bool m_enableRain;
        private List<RainDrop_ParticleObj> m_rainList;
        private bool m_enableArtillery;
        private float m_artilleryDmg; //percentage dmg
        /// <summary>
        /// Seconds until the next artillery strike; UpdateZoneEffects counts it down, and on the
        /// master a strike starts when it reaches zero.
        /// </summary>
        private float m_artilleryCounter;
        /// <summary>
        /// Owner passed to FireProjectile for laser and explosion projectiles; the first laser or
        /// artillery effect creates it, and both share it.
        /// </summary>
        private Enemy_Hoplite_Basic m_artillerySource;
        /// <summary>
        /// Scrolling cloud texture sized to the zone; built once and reconfigured by later smoke
        /// effects.
        /// </summary>
        private WallpaperObj m_smokeEffect;
        private bool m_enableSmokeEffect;
        private bool m_enableLaser;
        /// <summary>
        /// Seconds until the next laser warning beam; while it is at or below zero, DrawZoneEffects
        /// draws the warning.
        /// </summary>
        private float m_laserDisplayCounter;
        /// <summary>
        /// Seconds left before the warning becomes a shot; zero means no shot is pending.
        /// </summary>
        private float m_laserShotCounter;
        /// <summary>
        /// World Y of the laser row, copied from a random active player when a warning starts.
        /// </summary>
        private float m_laserShotYPos;
        /// <summary>
        /// Warning length used to ease the beam's growth; both laser variants set 1.5.
        /// </summary>
        private float m_laserShotDelay;
        private bool m_enableDarknessEffect;
        /// <summary>
        /// 960×540 target that light circles are drawn into before the darkness shader combines it
        /// with the scene.
        /// </summary>
        private RenderTarget2D m_darknessRT;
        private SpriteObj m_darknessLightSource; //since each darkness can have a different light source scale, have to share this
        private float m_darknessLightSourceTimer; //dont update the scaling every frame, just every 1/10th of a second
        private float m_storedDarknessScale;  //when we start to update the scale
        /// <summary>
        /// Extra objects that cast light in the darkness effect besides players and enemies;
        /// AddLightSource keeps it free of duplicates.
        /// </summary>
        private List<GameObj> m_lightSourceList;
        /// <summary>
        /// Hulls this zone registered with the physics manager, kept so the same ones can be
        /// removed again.
        /// </summary>
        private List<BrawlerCollHullObj> m_collHullList;
        private List<TriggerObj> m_triggerList;

        private bool m_groundIsWater;
        /// <summary>
        /// Effect types that AddZoneEffect ignores. DisableZoneEffect fills it, and only Dispose
        /// empties it.
        /// </summary>
        private List<ZoneEffectType> m_disableZoneEffectList;
        /// <summary>
        /// Selects the short 0.1 to 0.4 second gap between laser warnings instead of 2.25 to 4.75
        /// seconds.
        /// </summary>
        private bool m_isLaserSpam;
        private int m_globalEnemyLevel;

        private bool m_hookProjectilesToNavMesh;//should be projectiles be capped to navMesh?
        private bool m_enableStatusEffect;
        /// <summary>
        /// Status effects reapplied to every active player and live enemy each time
        /// ApplyArenaStatusEffect runs.
        /// </summary>
        private List<StatusEffect> m_zoneStatusEffectList;
        /// <summary>
        /// Seconds until the next status reapplication; ApplyArenaStatusEffect resets it to 0.5.
        /// </summary>
        private float m_statusEffectApplyCounter;
        /// <summary>
        /// Holds only the latest explosion sound: each CreateExplosion replaces it, and Dispose
        /// stops whichever one is held.
        /// </summary>
        private FMOD.Studio.EventInstance m_artillerySFX;

        public bool rainEnabled { get { return m_enableRain; } }
        /// <summary>
        /// Copied to the ArenaScreen each time the zone is entered.
        /// </summary>
        public float maxCameraZoomOut { get; set; }

        public bool groundIsWater { get { return m_groundIsWater; } }

        public string tag { get; set; }

        public List<MarkerObj> markerList { get { return m_markerObjList; } }
        public bool hookProjectilesToNavMesh { get { return m_hookProjectilesToNavMesh; } set { m_hookProjectilesToNavMesh = value; } }
        public int globalEnemyLevel { get { return m_globalEnemyLevel; } set { m_globalEnemyLevel = value; } }
        /// <summary>
        /// True only while the objective logic set is running; after Dispose the null set makes it
        /// false.
        /// </summary>
        public bool isActive { get { return m_objectiveLS != null && m_objectiveLS.IsActive; } }
        public float arenaEnemySpawnLimit { get { return m_arenaEnemySpawnLimit; } set { m_arenaEnemySpawnLimit = value; } }
        public bool IsDisposed { get { return m_isDisposed; } }
        public NavMeshObj navMesh { get { return m_navMesh; } }

        /// <summary>
        /// Linear search that returns the first marker with exactly that name, or null.
        /// </summary>
        public MarkerObj getMarkerObj(string name)
        {
            foreach (MarkerObj marker in m_markerObjList)
            {
                if (marker.Name == name)
                {
                    return marker;
                }
            }

            return null;
        }

        public MarkerObj getRandomMarker()
        {
            if (m_markerObjList.Count > 0)
            {
                // Bounds 0 and Count - 1 are passed, so with three markers indices 0 to 2 are
                // requested; an empty list returns null instead.
                return m_markerObjList[cs.Blit.RNG.get(1).RandomInt(0, m_markerObjList.Count - 1)];
            }
            else
            {
                return null;
            }
        }

        public List<TransitionZone> transitionZoneList { get { return m_transitionList; } }

        /// <summary>
        /// Looks for a different transition zone in this zone with the same Tag as the source. The
        /// source itself is skipped, so a tag held by only one zone yields null.
        /// </summary>
        public TransitionZone getTransitionZone(TransitionZone source)
        {
            foreach (TransitionZone zone in m_transitionList)
            {
                if (zone.Tag == source.Tag && source != zone)
                {
                    return zone;
                }
            }

            return null;
        }

        public int numPlayersDetected { get { return m_numPlayersDetected; } }

        /// <summary>
        /// When set, OnEnter runs the screen's trigger animations, and AddZoneEffect logs a warning
        /// but still applies the effect.
        /// </summary>
        public bool isArena { get { return m_isArena; } set { m_isArena = value; } }
        public string name { get { return m_name; } set { m_name = value; } }
        /// <summary>
        /// True when no real enemy that is active or still spawning remains unkilled. Enemies
        /// flagged isNotEnemy are ignored, and an empty list gives true.
        /// </summary>
        public bool allActiveEnemiesKilled
        {
            get
            {
                foreach (EnemyObj enemy in m_enemyList)
                {
                    if (!enemy.isNotEnemy)
                    {
                        if (enemy.Active || enemy.isSpawning)
                        {
                            if (!enemy.IsKilled)
                            {
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Looser than allActiveEnemiesKilled: an active or spawning enemy whose health has reached
        /// zero no longer blocks the result, even if it is not yet marked killed.
        /// </summary>
        public bool allActiveEnemiesDying
        {
            get
            {
                foreach (EnemyObj enemy in m_enemyList)
                {
                    if (!enemy.isNotEnemy)
                    {
                        if (!enemy.IsKilled)
                        {
                            if (enemy.Active || enemy.isSpawning)
                            {
                                if (enemy.CurrentHealth > 0)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Checks only scripted enemies that are kill-countable or resource-pooled; any of them
        /// still spawning or not killed makes this false. Unscripted enemies added by AddEnemy
        /// never block completion.
        /// </summary>
        public bool allEnemiesKilled
        {
            get
            {
                foreach (EnemyObj enemy in m_enemyList)
                {
                    if (!enemy.isNotEnemy)
                    {
                        if ((enemy.killCountable || enemy.isResourcePooled))
                        {
                            if (enemy.isScripted)
                            {
                                if (enemy.isSpawning || !enemy.IsKilled)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Requires both: the objective set, when present, reports complete, and allEnemiesKilled
        /// holds.
        /// </summary>
        public bool isComplete
        {
            get
            {
                if (m_objectiveLS != null && !m_objectiveLS.isComplete)
                {
                    return false;
                }

                return allEnemiesKilled;
            }
        }

        /// <summary>
        /// True if any listed enemy is active, including ones flagged isNotEnemy.
        /// </summary>
        public bool hasActiveEnemies
        {
            get
            {
                foreach (EnemyObj enemy in m_enemyList)
                {
                    if (enemy.Active)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Counts scripted, kill-countable real enemies that are forced alive, still spawning, or
        /// active with health left and not killed.
        /// </summary>
        public int enemiesAlive
        {
            get
            {
                int aliveCount = 0;

                foreach (EnemyObj enemy in m_enemyList)
                {
                    if (!enemy.isNotEnemy && enemy.killCountable && enemy.isScripted)
                    {
                        if (enemy.forceCountAlive || enemy.isSpawning || (enemy.Active && !enemy.IsKilled && !enemy.isNotEnemy && enemy.CurrentHealth > 0))
                        {
                            aliveCount++;
                        }
                    }
                }
                return aliveCount;
            }
        }

        public int enemiesKilled
        {
            get
            {
                // Subtracts from the whole list, not only from the enemies enemiesAlive examines.
                // With five listed enemies, two of them unscripted and one scripted enemy alive,
                // this returns 4.
                return m_enemyList.Count - enemiesAlive;
            }
        }

        public List<TriggerObj> triggerList { get { return m_triggerList; } }
        public List<BrawlerCollHullObj> collHullList { get { return m_collHullList; } }

        public List<EnemyObj> enemyList { get { return m_enemyList; } }
        public ArenaZoneRect zoneRect { get { return m_zoneRect; } set { m_zoneRect = value; } }
        public LogicSet objectiveLS { get { return m_objectiveLS; } }
        public BrawlerScreen brawlerScreen { get { return m_brawlerScreen; } }

        /// <summary>
        /// Assigns the id first, then creates every list the zone owns so callers can add to them
        /// at once; the objective set is named after this type.
        /// </summary>
        public ArenaZone(BrawlerGameScreen brawlerScreen)
        {
            NetConstructor();
            m_brawlerScreen = brawlerScreen;
            m_objectiveLS = new LogicSet(GetType().ToString() + ":" + "m_objectiveLS");
            m_enemyList = new List<EnemyObj>();
            m_transitionList = new List<TransitionZone>();
            m_markerObjList = new List<MarkerObj>();
            m_disableZoneEffectList = new List<ZoneEffectType>();
            m_rollingLeavesList = new List<RollingLeaf_ParticleObj>();
            m_rollingAshList = new List<RollingAsh_ParticleObj>();
            m_lightSourceList = new List<GameObj>();
            m_snowList = new List<Snowflake_ParticleObj>();
            m_rainList = new List<RainDrop_ParticleObj>();
            m_zoneStatusEffectList = new List<StatusEffect>();
            m_navMesh = new NavMeshObj();
            m_collHullList = new List<BrawlerCollHullObj>();
            m_triggerList = new List<TriggerObj>();
            enemyActivationRadius = 3000;
        }

        /// <summary>
        /// Initializes only the transition zones added so far; ones added later are not initialized
        /// here.
        /// </summary>
        public void Initialize()
        {
            foreach (TransitionZone transitionZone in m_transitionList)
            {
                transitionZone.Initialize();
            }
        }

        /// <summary>
        /// Resumes the objective script only when it is running and currently waiting on a
        /// WaitForExternalResumeCallAction; otherwise the call does nothing.
        /// </summary>
        public void ExecuteExternalResumeCall()
        {
            if (m_objectiveLS != null)
            {
                WaitForExternalResumeCallAction resumeAction = m_objectiveLS.ActiveLogicAction as WaitForExternalResumeCallAction;
                if (resumeAction != null && m_objectiveLS.IsActive)
                {
                    resumeAction.ExecuteExternalCall();
                }
            }
        }

        /// <summary>
        /// Same rule for an anchor wait: the name reaches the current action only if that running
        /// action is a WaitForExternalAnchorCallAction.
        /// </summary>
        public void ExecuteExternalAnchorCall(string anchorName)
        {
            if (m_objectiveLS != null)
            {
                WaitForExternalAnchorCallAction resumeAction = m_objectiveLS.ActiveLogicAction as WaitForExternalAnchorCallAction;
                if (resumeAction != null && m_objectiveLS.IsActive)
                {
                    resumeAction.ExecuteLogicActionAtAnchor(anchorName);
                }
            }
        }

        /// <summary>
        /// Kills through EnemyManager only enemies that are resource-pooled, not yet killed and not
        /// flagged isNotEnemy, then calls ExecuteComplete on the objective set. Enemies that are
        /// not pooled are left as they are.
        /// </summary>
        public void ForceEndArena()
        {
            // kill all enemiess
            foreach (EnemyObj enemy in m_enemyList)
            {
                if (!enemy.IsKilled && enemy.isResourcePooled)
                {
                    if (!enemy.isNotEnemy)
                    {
                        m_brawlerScreen.Game.EnemyManager.KillEnemy(enemy);
                    }
                }
            }
            m_objectiveLS.ExecuteComplete();
        }

        public void OnEnter()
        {
            // Reset to 0 on every entry.
            m_arenaEnemySpawnLimit = 0;
            // Camera zoom, music and trigger animations are changed only when the screen is an
            // ArenaScreen.
            ArenaScreen arenaScreen = brawlerScreen as ArenaScreen;
            if (arenaScreen != null)
            {
                arenaScreen.MaxCameraZoomOut = maxCameraZoomOut;

                if (!arenaScreen.stageOver)
                {
                    // Starts the default song when no music plays or a different song type is
                    // current, so entering does not restart a song that is already playing.
                    if (!GameController.soundManager.isMusicPlaying || (GameController.soundManager.isMusicPlaying && brawlerScreen.currentSongType != brawlerScreen.defaultSongType))
                    {
                        brawlerScreen.PlayMusic(brawlerScreen.defaultSongType);
                    }
                }

                if (isArena)
                {
                    arenaScreen.RunAllTriggerAnims();
                }
            }

            // Removing first empties m_collHullList. AddHullsToPhysicsManager appends without a
            // duplicate check, so without this step a second entry would register the same hulls
            // twice.
            RemoveHullsFromPhysicsManager();
            AddHullsToPhysicsManager();
        }

        /// <summary>
        /// Clears shield rotation, takes this zone's hulls out of physics and restarts HP
        /// regeneration for all players.
        /// </summary>
        public void OnExit()
        {
            m_brawlerScreen.Game.EnemyManager.shieldRotationType = ShieldRotationType.None;
            RemoveHullsFromPhysicsManager();
            brawlerScreen.Game.PlayerManager.StartAllPlayerHPRegen();
        }

        /// <summary>
        /// Registers every hull from the screen's global list whose absolute bounds intersect the
        /// zone rectangle, and records it for later removal; nothing happens when the screen is
        /// null.
        /// </summary>
        public void AddHullsToPhysicsManager()
        {
            BrawlerGameScreen brawlerScreen = m_brawlerScreen;

            if (brawlerScreen != null)
            {
                CDGRect zoneAbsRect = zoneRect.ToCDGRect();
                foreach (BrawlerCollHullObj hullObj in brawlerScreen.globalHullList)
                {
                    if (hullObj.AbsBounds.Intersects(zoneAbsRect))
                    {
                        m_collHullList.Add(hullObj);
                        brawlerScreen.Game.PhysicsManager.AddObj(hullObj);
                    }
                }

            }

        }

        public void RemoveHullsFromPhysicsManager()
        {
            foreach (BrawlerCollHullObj hull in m_collHullList)
            {
                m_brawlerScreen.Game.PhysicsManager.RemoveObj(hull);
            }

            m_collHullList.Clear();
        }

        /// <summary>
        /// Ignores objects already listed, so each light circle is drawn once.
        /// </summary>
        public void AddLightSource(GameObj obj)
        {
            if (!m_lightSourceList.Contains(obj))
            {
                m_lightSourceList.Add(obj);
            }
        }

        /// <summary>
        /// Removes the object if present; an object that is not listed is ignored.
        /// </summary>
        public void RemoveLightSource(GameObj obj)
        {
            if (m_lightSourceList.Contains(obj))
            {
                m_lightSourceList.Remove(obj);
            }
        }

        public void ClearLightSourceList()
        {
            m_lightSourceList.Clear();
        }

        /// <summary>
        /// An iterator: none of this runs until the caller enumerates the result, and the effect is
        /// fully set up only once enumeration ends, because the content-loading steps of new
        /// objects are passed through as yields. A type blocked by DisableZoneEffect is ignored.
        /// Every case except GroundWater leaves an already enabled effect alone unless
        /// overrideCurrentEffect is true. Arguments are read from index 1; index 0 is never used
        /// here.
        /// </summary>
        public IEnumerable<object> AddZoneEffect(ZoneEffectType type, bool overrideCurrentEffect, List<string> arguments)
        {
            if (!m_disableZoneEffectList.Contains(type))
            {
                if (isArena)
                {
                    // Only a warning; the effect is still applied.
                    Console.WriteLine("WARNING: ZoneEffect being applied to an ArenaZone, not GlobalZone.");
                }

                // Numbers below are parsed with the game's culture and NumberStyles.Any, and a
                // string that does not parse makes float.Parse throw.
                int numArgs = arguments.Count;

                switch (type)
                {
                    case ZoneEffectType.Laser:
                    case ZoneEffectType.LaserSpam:

                        // Same rule as every case below except GroundWater: set up when overriding
                        // or when not yet enabled.
                        if (overrideCurrentEffect || (!overrideCurrentEffect && !m_enableLaser))
                        {
                            m_enableLaser = true;
                            m_isLaserSpam = false;
                            m_laserShotDelay = 1.5f;
                            // The first warning comes after a random 2.25 to 4.75 seconds;
                            // LaserSpam shortens this to 0.1 to 0.4.
                            m_laserDisplayCounter = cs.Blit.RNG.get(13).RandomFloat(2.25f, 4.75f);

                            if (type == ZoneEffectType.LaserSpam)
                            {
                                m_isLaserSpam = true;
                                m_laserDisplayCounter = cs.Blit.RNG.get(14).RandomFloat(0.1f, 0.4f);
                                m_laserShotDelay = 1.5f;
                            }

                            // No shot is pending until StartArenaLaserEffect sets one.
                            m_laserShotCounter = 0;

                            // The projectile owner is shared with artillery, so whichever effect
                            // comes first creates it and loads its content.
                            if (m_artillerySource == null)
                            {
                                m_artillerySource = new Enemy_Hoplite_Basic(m_brawlerScreen.Game);
                                foreach (object item in m_artillerySource.LoadContent())
                                {
                                    yield return item;
                                }
                            }
                        }

                        break;
                    case ZoneEffectType.Smoke:
                    case ZoneEffectType.DesertSmoke:

                        if (overrideCurrentEffect || (!overrideCurrentEffect && !m_enableSmokeEffect))
                        {
                            m_enableSmokeEffect = true;

                            float opacity = 0.4f;
                            Color colour = GlobalEV.SMOKE_COLOUR;
                            Vector2 scale = new Vector2(5);
                            float horizontalScrollSpeed = 1.5f;
                            float verticalScrollSpeed = 0;


                            // DesertSmoke keeps the vertical speed at 0 but scrolls fast the other
                            // way, at -700.
                            if (type == ZoneEffectType.DesertSmoke)
                            {
                                opacity = 0.75f;
                                colour = GlobalEV.DESERTSMOKE_COLOUR;
                                scale = new Vector2(4);
                                horizontalScrollSpeed = -700;
                            }

                            // Optional overrides, in order: opacity, uniform scale, horizontal
                            // scroll speed, then vertical scroll speed. Each one needs all the
                            // earlier ones to be present.
                            if (numArgs > 1)
                            {
                                opacity = float.Parse(arguments[1], NumberStyles.Any, m_brawlerScreen.Game.cultureInfo);
                            }

                            if (numArgs > 2)
                            {
                                float val = float.Parse(arguments[2], NumberStyles.Any, m_brawlerScreen.Game.cultureInfo);
                                scale = new Vector2(val, val);
                            }

                            if (numArgs > 3)
                            {
                                horizontalScrollSpeed = float.Parse(arguments[3], NumberStyles.Any, m_brawlerScreen.Game.cultureInfo);
                            }

                            if (numArgs > 4)
                            {
                                verticalScrollSpeed = float.Parse(arguments[4], NumberStyles.Any, m_brawlerScreen.Game.cultureInfo);
                            }

                            if (m_smokeEffect == null)
                            {
                                m_smokeEffect = new WallpaperObj(m_brawlerScreen.Game, @"Art//Misc//difference_cloud");
                                foreach(object item in m_smokeEffect.LoadContent())
                                {
                                    yield return item;
                                }
                            }

                            // The wallpaper starts 50 units left of and above the zone and is 50
                            // units larger, so a zone at X 1000 with width 2000 is covered from
                            // 950 to 3000, ending at the zone's right edge.
                            m_smokeEffect.position = new Vector2(zoneRect.X - 50, zoneRect.Y - 50);
                            m_smokeEffect.width = (int)zoneRect.Width + 50;
                            m_smokeEffect.height = (int)zoneRect.Height + 50;
                            m_smokeEffect.opacity = opacity;
                            m_smokeEffect.horizontalScrollSpeed = horizontalScrollSpeed;
                            m_smokeEffect.verticalScrollSpeed = verticalScrollSpeed;
                            m_smokeEffect.scale = scale;
                            m_smokeEffect.TextureColor = colour;
                        }

                        break;
                    case ZoneEffectType.GroundWater:
                        m_groundIsWater = true;
                        break;
                    case ZoneEffectType.Darkness:
                    case ZoneEffectType.PitchDark:
                    case ZoneEffectType.PitchDark2:

                        if (overrideCurrentEffect || (!overrideCurrentEffect && !m_enableDarknessEffect))
                        {
                            m_enableDarknessEffect = true;
                            float opacity = 0.5f;
                            Vector2 lightScale = GlobalEV.DARKNESS_LIGHTSCALE;

                            // PitchDark and PitchDark2 share opacity 0.8 but use different light
                            // scales.
                            if (type == ZoneEffectType.PitchDark)
                            {
                                opacity = 0.8f;
                                lightScale = GlobalEV.PITCHDARK_LIGHTSCALE;
                            }

                            if (type == ZoneEffectType.PitchDark2)
                            {
                                opacity = 0.8f;
                                lightScale = GlobalEV.PITCHDARK2_LIGHTSCALE;
                            }

                            if (numArgs > 1)
                            {
                                opacity = float.Parse(arguments[1], NumberStyles.Any, m_brawlerScreen.Game.cultureInfo);
                            }

                            // The light scale needs both X and Y arguments; with exactly three
                            // arguments, the one at index 2 is ignored.
                            if (numArgs > 3)
                            {
                                float scaleX = float.Parse(arguments[2], NumberStyles.Any, m_brawlerScreen.Game.cultureInfo);
                                float scaleY = float.Parse(arguments[3], NumberStyles.Any, m_brawlerScreen.Game.cultureInfo);
                                lightScale = new Vector2(scaleX, scaleY);
                            }

                            // Opacity is passed to the shader manager rather than stored in this
                            // zone.
                            m_brawlerScreen.Game.shaderManager.SetDarknessOpacity(opacity);

                            // The render target and light sprite are created once and reused when
                            // darkness is applied again.
                            if (m_darknessRT == null)
                            {
                                m_darknessRT = new RenderTarget2D(m_brawlerScreen.Game.Camera.GraphicsDevice,
                                    960,
                                    540);
                            }

                            if (m_darknessLightSource == null)
                            {
                                m_darknessLightSource = new SpriteObj("LightSource_Sprite");
                            }

                            m_darknessLightSource.Scale = lightScale;
                            // The X scale becomes the base of the flicker that DrawZoneEffects
                            // toggles every tenth of a second.
                            m_storedDarknessScale = lightScale.X;
                            m_darknessLightSource.forceDraw = true;

                            m_darknessLightSourceTimer = 0;
                        }
                        break;
                    case ZoneEffectType.StatusEffect:

                        if (overrideCurrentEffect || (!overrideCurrentEffect && !m_enableStatusEffect))
                        {
                            // Replaces the previous list. Each argument from index 1 must be an
                            // exact StatusEffect name, or Enum.Parse throws.
                            m_zoneStatusEffectList.Clear();
                            m_enableStatusEffect = true;

                            for(int i = 1; i < numArgs; i++)
                            {
                                m_zoneStatusEffectList.Add((StatusEffect)Enum.Parse(typeof(StatusEffect), arguments[i]));
                            }
                        }
                        break;
                    case ZoneEffectType.Rain:
                    case ZoneEffectType.Rain2:

                        if (overrideCurrentEffect || (!overrideCurrentEffect && !m_enableRain))
                        {
                            m_enableRain = true;
                            // Drops are rebuilt for each navigation mesh rectangle, so a mesh with
                            // no rectangles gets no rain.
                            m_rainList.Clear();

                            if (navMesh != null)
                            {
                                float numRainDropsPerRect = 0; //if = 0, then is left to rect.Width / dropsPerWidth
                                float dropsPerWidth = 10;

                                if (type == ZoneEffectType.Rain2)
                                {
                                    dropsPerWidth = 2;
                                }

                                if (numArgs > 1)
                                {
                                    numRainDropsPerRect =
                                        float.Parse(arguments[1], NumberStyles.Any, m_brawlerScreen.Game.cultureInfo);
                                }

                                foreach (CDGRect rect in navMesh.rectList)
                                {
                                    // By default the count is rectangle width over spacing. A
                                    // 505-wide rectangle gives 50.5, and the float loop bound
                                    // creates 51 drops; Rain2's spacing of 2 gives 253. A nonzero
                                    // argument replaces this with the same fixed count for every
                                    // rectangle.
                                    float numDrops = rect.Width / dropsPerWidth;

                                    if (numRainDropsPerRect != 0)
                                    {
                                        numDrops = numRainDropsPerRect;
                                    }

                                    for (int i = 0; i < numDrops; i++)
                                    {
                                        RainDrop_ParticleObj raindrop = new RainDrop_ParticleObj();
                                        raindrop.Initialize(rect, zoneRect.Height);
                                        m_rainList.Add(raindrop);
                                    }
                                }
                            }
                        }

                        break;
                    case ZoneEffectType.Snow:
                    case ZoneEffectType.SnowHeavy:

                        if (overrideCurrentEffect || (!overrideCurrentEffect && !m_enableSnow))
                        {
                            m_enableSnow = true;
                            m_snowList.Clear();
                            Vector2 scale = GlobalEV.SNOWFLAKES_SCALE;
                            // 250 flakes by default, 750 for SnowHeavy, or the argument's count. A
                            // fractional count rounds up, because the loop compares an int with a
                            // float.
                            float maxSnowFlakes = 250;
                            Vector2 windMod = GlobalEV.SNOWFLAKES_WIND_MOD;

                            if (type == ZoneEffectType.SnowHeavy)
                            {
                                maxSnowFlakes = 750.0f;
                                scale = GlobalEV.SNOWFLAKES_HEAVY_SCALE;
                                windMod = GlobalEV.SNOWFLAKES_HEAVY_WIND_MOD;
                            }

                            if (numArgs > 1)
                            {
                                maxSnowFlakes = float.Parse(arguments[1], NumberStyles.Any, m_brawlerScreen.Game.cultureInfo);
                            }

                            for (int i = 0; i < maxSnowFlakes; i++)
                            {
                                int randType = cs.Blit.RNG.get(2).RandomInt(1, 3);
                                Snowflake_ParticleObj snowFlake = new Snowflake_ParticleObj("Effect_Snowflake0" + randType, 1);
                                snowFlake.forceDraw = true;
                                snowFlake.Initialize(scale, windMod);
                                // The horizontal spread starts 100 inside the left edge and runs
                                // to 400 past the right edge.
                                snowFlake.position = new Vector2(
                                    cs.Blit.RNG.get(3).RandomFloat(zoneRect.Left + 100, zoneRect.Right + 400),
                                    cs.Blit.RNG.get(4).RandomFloat(zoneRect.Top - 200, zoneRect.Top - 50)
                                );
                                // Replaces the Y just set, so flakes start scattered from 100
                                // above the zone top down to its bottom rather than all above it.
                                snowFlake.y = cs.Blit.RNG.get(5).RandomFloat(zoneRect.Top - 100, zoneRect.Bottom);
                                // While snow is enabled, DrawZoneEffects overwrites this with the
                                // camera bounds every frame.
                                snowFlake.zoneRect = zoneRect.ToCDGRect();
                                m_snowList.Add(snowFlake);
                            }
                        }
                        break;

                    case ZoneEffectType.RollingLeaves:

                        if (overrideCurrentEffect || (!overrideCurrentEffect && !m_enableRollingLeaves))
                        {
                            m_enableRollingLeaves = true;
                            m_rollingLeavesList.Clear();
                            // 25 leaves by default, placed inside the zone; startingY keeps each
                            // leaf's spawn height.
                            float maxRollingLeaves = 25;

                            if (numArgs > 1)
                            {
                                maxRollingLeaves = float.Parse(arguments[1], NumberStyles.Any, m_brawlerScreen.Game.cultureInfo);
                            }

                            for (int i = 0; i < maxRollingLeaves; i++)
                            {
                                int randType = cs.Blit.RNG.get(6).RandomInt(1, 5);
                                RollingLeaf_ParticleObj leaf = new RollingLeaf_ParticleObj("Rolling_Leaf_0" + randType);
                                leaf.position = new Vector2(
                                    cs.Blit.RNG.get(7).RandomInt((int)zoneRect.Left, (int)zoneRect.Right),
                                    cs.Blit.RNG.get(8).RandomInt((int)zoneRect.Top, (int)zoneRect.Bottom)
                                );

                                leaf.startingY = leaf.y;
                                leaf.zoneRect = zoneRect;
                                m_rollingLeavesList.Add(leaf);
                            }
                        }
                        break;

                    case ZoneEffectType.RollingAsh:

                        if (overrideCurrentEffect || (!overrideCurrentEffect && !m_enableRollingAsh))
                        {
                            m_enableRollingAsh = true;
                            m_rollingAshList.Clear();
                            // Ash starts 10 to 200 units above the zone top rather than inside the
                            // zone.
                            float maxRollingAsh = 25;

                            if (numArgs > 1)
                            {
                                maxRollingAsh = float.Parse(arguments[1], NumberStyles.Any, m_brawlerScreen.Game.cultureInfo);
                            }

                            for (int i = 0; i < maxRollingAsh; i++)
                            {
                                int randType = cs.Blit.RNG.get(9).RandomInt(1, 5);
                                RollingAsh_ParticleObj ash = new RollingAsh_ParticleObj("AshFlake" + randType + "_Sprite");
                                ash.position = new Vector2(
                                    cs.Blit.RNG.get(10).RandomInt((int)zoneRect.Left, (int)zoneRect.Right),
                                    cs.Blit.RNG.get(11).RandomInt((int)zoneRect.Top - 200, (int)zoneRect.Top - 10)
                                );
                                ash.startingY = ash.y;
                                ash.zoneRect = zoneRect;
                                m_rollingAshList.Add(ash);
                            }
                        }
                        break;

                    case ZoneEffectType.ArtilleryStrike:

                        if (overrideCurrentEffect || (!overrideCurrentEffect && !m_enableArtillery))
                        {
                            m_enableArtillery = true;
                            // CreateExplosion later scales this damage by enemy level.
                            float artilleryDmg = 32; //percentage dmg
                            float delayMin = GlobalEV.ARTILLERY_RAND_DELAY.X;
                            float delayMax = GlobalEV.ARTILLERY_RAND_DELAY.Y;

                            if (numArgs > 1)
                            {
                                artilleryDmg = float.Parse(arguments[1], NumberStyles.Any, m_brawlerScreen.Game.cultureInfo);
                            }

                            // Both delay bounds must be given to override the random first delay.
                            if (numArgs > 3)
                            {
                                delayMin = float.Parse(arguments[2], NumberStyles.Any, m_brawlerScreen.Game.cultureInfo);
                                delayMax = float.Parse(arguments[3], NumberStyles.Any, m_brawlerScreen.Game.cultureInfo);
                            }

                            m_artilleryDmg = artilleryDmg;
                            // Only the first strike waits this random delay; every strike sets the
                            // next one 0.8 seconds away.
                            m_artilleryCounter = cs.Blit.RNG.get(12).RandomFloat(delayMin, delayMax);

                            if (m_artillerySource == null)
                            {
                                m_artillerySource = new Enemy_Hoplite_Basic(m_brawlerScreen.Game);
                                foreach (object item in m_artillerySource.LoadContent())
                                {
                                    yield return item;
                                }
                            }
                        }

                        break;

                }
            }
        }

        /// <summary>
        /// Only reverses a DisableZoneEffect: for a type never disabled it logs and returns. It
        /// sets the flag but leaves the type in the blocked list, so AddZoneEffect still ignores
        /// that type, and it reuses whatever objects an earlier AddZoneEffect built.
        /// </summary>
        public void EnableZoneEffect(ZoneEffectType zoneEffect)
        {
            if (!m_disableZoneEffectList.Contains(zoneEffect))
            {
                System.Console.WriteLine("Cannot enable Zone effect.  Effect is not disabled.");
                return;
            }
            switch (zoneEffect)
            {
                case ZoneEffectType.RollingLeaves:
                    m_enableRollingLeaves = true;
                    break;
                case ZoneEffectType.RollingAsh:
                    m_enableRollingAsh = true;
                    break;
                case ZoneEffectType.ArtilleryStrike:
                    m_enableArtillery = true;
                    break;
                case ZoneEffectType.Smoke:
                case ZoneEffectType.DesertSmoke:
                    m_enableSmokeEffect = true;
                    break;
                case ZoneEffectType.Darkness:
                case ZoneEffectType.PitchDark:
                case ZoneEffectType.PitchDark2:
                    m_enableDarknessEffect = true;
                    break;
                case ZoneEffectType.Laser:
                case ZoneEffectType.LaserSpam:
                    m_enableLaser = true;
                    break;
                case ZoneEffectType.Snow:
                case ZoneEffectType.SnowHeavy:
                    m_enableSnow = true;
                    break;
                case ZoneEffectType.GroundWater:
                    m_groundIsWater = true;
                    break;
                case ZoneEffectType.Rain:
                case ZoneEffectType.Rain2:
                    m_enableRain = true;
                    break;
                case ZoneEffectType.StatusEffect:
                    m_enableStatusEffect = true;
                    break;
            }
        }

        /// <summary>
        /// Records the exact type as blocked and clears the shared flag. Variants are blocked
        /// separately, so after disabling Smoke, AddZoneEffect with DesertSmoke still turns smoke
        /// back on.
        /// </summary>
        public void DisableZoneEffect(ZoneEffectType zoneEffect)
        {
            if (!m_disableZoneEffectList.Contains(zoneEffect))
            {
                m_disableZoneEffectList.Add(zoneEffect);
            }

            switch (zoneEffect)
            {
                case ZoneEffectType.RollingLeaves:
                    m_enableRollingLeaves = false;
                    break;
                case ZoneEffectType.RollingAsh:
                    m_enableRollingAsh = false;
                    break;
                case ZoneEffectType.ArtilleryStrike:
                    m_enableArtillery = false;
                    break;
                case ZoneEffectType.Smoke:
                case ZoneEffectType.DesertSmoke:
                    m_enableSmokeEffect = false;
                    break;
                case ZoneEffectType.Darkness:
                case ZoneEffectType.PitchDark:
                case ZoneEffectType.PitchDark2:
                    m_enableDarknessEffect = false;
                    break;
                case ZoneEffectType.Laser:
                case ZoneEffectType.LaserSpam:
                    m_enableLaser = false;
                    break;
                case ZoneEffectType.Snow:
                case ZoneEffectType.SnowHeavy:
                    m_enableSnow = false;
                    break;
                case ZoneEffectType.GroundWater:
                    m_groundIsWater = false;
                    break;
                case ZoneEffectType.Rain:
                case ZoneEffectType.Rain2:
                    m_enableRain = false;
                    break;
                case ZoneEffectType.StatusEffect:
                    m_enableStatusEffect = false;
                    break;
            }

        }

        /// <summary>
        /// Sets the back-link so the transition zone knows its owner, then stores it.
        /// </summary>
        public void AddTransitionZone(TransitionZone transitionZone)
        {
            transitionZone.linkedArenaZone = this;
            m_transitionList.Add(transitionZone);
        }

        public void AddMarkerObj(MarkerObj marker)
        {
            m_markerObjList.Add(marker);
        }

        /// <summary>
        /// Adds the action to the objective script and registers the enemies it spawns as scripted.
        /// A RunLogicSetAction is walked one level deep through the direct actions of its logic
        /// set; spawn actions inside further nested sets are not registered.
        /// </summary>
        public void AddLogicAction(LogicAction action)
        {
            m_objectiveLS.AddAction(action);

            SpawnEnemyAction spawnEnemyAction = action as SpawnEnemyAction;
            if (spawnEnemyAction != null)
            {
                // Scripted enemies are skipped by range activation, and they are the ones
                // allEnemiesKilled and enemiesAlive check.
                spawnEnemyAction.enemyCreated.isScripted = true;
                AddToEnemyList(spawnEnemyAction.enemyCreated);
            }

            RunLogicSetAction runLS = action as RunLogicSetAction;
            if (runLS != null)
            {
                for (LogicAction logicAction = runLS.logicSet.firstNode; logicAction != null; logicAction = logicAction.NextLogicAction)
                {
                    SpawnEnemyAction subSpawnAction = logicAction as SpawnEnemyAction;
                    if (subSpawnAction != null)
                    {
                        subSpawnAction.enemyCreated.isScripted = true;
                        AddToEnemyList(subSpawnAction.enemyCreated);
                    }
                }
            }
        }

        /// <summary>
        /// Adds without changing the enemy's flags or telling the enemy manager; duplicates are
        /// ignored.
        /// </summary>
        public void AddToEnemyList(EnemyObj enemy)
        {
            if (!m_enemyList.Contains(enemy))
            {
                m_enemyList.Add(enemy);

            }
        }

        /// <summary>
        /// Registers an unscripted enemy. It loads the enemy's content synchronously by draining
        /// the enumerator, initializes it, and leaves it inactive but visible until
        /// UpdateEnemyRangeActivation wakes it. It then hands the enemy to the enemy manager. An
        /// enemy already listed is skipped entirely.
        /// </summary>
        public void AddEnemy(EnemyObj enemy)
        {
            if (!m_enemyList.Contains(enemy))
            {
                foreach (object item in enemy.LoadContent())
                {

                }
                enemy.Initialize();
                enemy.isScripted = false;
                enemy.Active = false;
                enemy.Visible = true;
                enemy.isCameraShy = true;
                m_enemyList.Add(enemy);

                m_brawlerScreen.Game.EnemyManager.AddEnemy(enemy);
            }
        }

        /// <summary>
        /// Removes the enemy from both the zone list and the enemy manager; an enemy missing from
        /// the list is still passed to the manager.
        /// </summary>
        public void RemoveEnemy(EnemyObj enemy)
        {
            m_enemyList.Remove(enemy);
            m_brawlerScreen.Game.EnemyManager.RemoveEnemy(enemy);
        }

        /// <summary>
        /// A tag may carry one argument in parentheses, so "RunDialogue(Intro)" splits into the key
        /// "RunDialogue" and the argument "Intro". A tag containing "(" must also contain ")" after
        /// it, or Substring throws. Callbacks are bound by method name, so renaming a target method
        /// breaks its trigger without a compile error. Tags with no matching case are still stored
        /// and checked each frame, but they get no callback.
        /// </summary>
        public void AddTrigger(TriggerObj trigger)
        {
            string otherTag = "";
            string triggerTag = trigger.Tag;
            int indexOfOtherTag;
            int indexOfClosePar;
            if (triggerTag.Contains("("))
            {
                indexOfOtherTag = triggerTag.IndexOf("(") + 1;
                indexOfClosePar = triggerTag.IndexOf(")");
                otherTag = triggerTag.Substring(indexOfOtherTag, indexOfClosePar - indexOfOtherTag);
                triggerTag = triggerTag.Substring(0, triggerTag.IndexOf("("));
            }
            switch (triggerTag)
            {
                case "StartArena":
                    trigger.SetTriggerCallback(this, "SwapZone");
                    trigger.forceCheckTriggerState = true;
                    break;
                case "EndArena":
                    trigger.SetTriggerCallback(this, "EndZone");
                    trigger.forceCheckTriggerState = true;
                    break;
                // The cat direction triggers are repeatable, unlike EndStage, which fires once.
                case "GoCatLeft":
                    trigger.SetTriggerCallback(this, "TriggerGoCatLeft");
                    trigger.triggerOnce = false;
                    break;
                case "GoCatRight":
                    trigger.SetTriggerCallback(this, "TriggerGoCatRight");
                    trigger.triggerOnce = false;
                    break;
                case "GoCatUp":
                    trigger.SetTriggerCallback(this, "TriggerGoCatUp");
                    trigger.triggerOnce = false;
                    break;
                case "GoCatDown":
                    trigger.SetTriggerCallback(this, "TriggerGoCatDown");
                    trigger.triggerOnce = false;
                    break;
                case "GoCatNone":
                    trigger.SetTriggerCallback(this, "TriggerGoCatNone");
                    trigger.triggerOnce = false;
                    break;
                case "RunDialogue":
                    trigger.SetTriggerCallback(this, "TriggerDialogue", otherTag);
                    break;
                case "EndStage":
                    trigger.SetTriggerCallback(this, "EndStage");
                    trigger.triggerOnce = true;
                    break;
            }

            m_triggerList.Add(trigger);
        }

        /// <summary>
        /// Target of the "EndArena" trigger callback.
        /// </summary>
        public void EndZone()
        {
            ForceEndArena();
        }


        /// <summary>
        /// Target of the "StartArena" trigger callback. It needs the screen to be an ArenaScreen,
        /// since the cast yields null otherwise.
        /// </summary>
        public void SwapZone()
        {
            (m_brawlerScreen as ArenaScreen).SwapArenaZones(this);
        }

        /// <summary>
        /// Each of these needs an ArenaScreen and only sets catMovementDirection.
        /// </summary>
        public void TriggerGoCatLeft() { (m_brawlerScreen as ArenaScreen).catMovementDirection = TriggerType.GoingLeft; }
        public void TriggerGoCatRight() { (m_brawlerScreen as ArenaScreen).catMovementDirection = TriggerType.GoingRight; }
        public void TriggerGoCatUp() { (m_brawlerScreen as ArenaScreen).catMovementDirection = TriggerType.GoingUp; }
        public void TriggerGoCatDown() { (m_brawlerScreen as ArenaScreen).catMovementDirection = TriggerType.GoingDown; }
        public void TriggerGoCatNone() { (m_brawlerScreen as ArenaScreen).catMovementDirection = TriggerType.None; }
        /// <summary>
        /// Loads the host player's current map for that player's controller; does nothing when
        /// there is no host player.
        /// </summary>
        public void EndStage()
        {
            PlayerObj hostPlayer = m_brawlerScreen.Game.PlayerManager.hostPlayer;
            if (hostPlayer != null)
            {
                m_brawlerScreen.Game.ScreenManager.LoadScreen(hostPlayer.currentMap, (int)hostPlayer.controllerIndex);
            }
        }

        /// <summary>
        /// Resolves a type named "Brawler2D." plus levelName by reflection, creates it with its
        /// parameterless constructor and runs it as dialogue, once per host player. The name is
        /// marked as seen before the dialogue runs. If no such type exists, nothing is marked or
        /// run. The type must implement IDialogueObj, since the as cast leaves null otherwise.
        /// </summary>
        public void TriggerDialogue(string levelName)
        {
            PlayerObj hostPlayer = m_brawlerScreen.Game.PlayerManager.hostPlayer;
            if (hostPlayer != null)
            {
                if (!hostPlayer.HasSeenDialogue(levelName))
                {
                    Type type = Type.GetType("Brawler2D." + levelName);
                    IDialogueObj dialogueObj = null;
                    if (type != null)
                    {
                        hostPlayer.AddDialogueSeen(levelName);
                        dialogueObj = Activator.CreateInstance(type) as IDialogueObj;
                        dialogueObj.RunDialogue(m_brawlerScreen.Game, m_brawlerScreen.Game.PlayerManager.hostPlayer.controllerIndex, "");
                    }
                }
            }
        }

        /// <summary>
        /// Starts the zone's script: stores the forced player count, force-executes the objective
        /// set when it has actions, then marks as killed every scripted enemy needing more players.
        /// With 2 players, an enemy requiring 3 gets IsKilled and no longer blocks
        /// allEnemiesKilled.
        /// </summary>
        public void Execute()
        {
            int numPlayers = m_brawlerScreen.Game.PlayerManager.forcedNumActivePlayers;
            m_numPlayersDetected = numPlayers;

            if (!m_objectiveLS.isEmpty)
            {
                m_objectiveLS.ForceExecute();
            }

            foreach (EnemyObj enemy in m_enemyList)
            {
                if (enemy.isScripted && enemy.requiredNumPlayers > numPlayers)
                {
                    enemy.IsKilled = true;
                }
            }
        }

        /// <summary>
        /// Per-frame order: wake nearby enemies, advance the script, update transition zones, mark
        /// enemies that entered the camera view, then check triggers. UpdateZoneEffects advances
        /// the hazards separately.
        /// </summary>
        public virtual void Update(float elapsedSeconds)
        {
            UpdateEnemyRangeActivation();

            if (m_objectiveLS.IsActive)
            {
                m_objectiveLS.Update(elapsedSeconds);
            }

            foreach (TransitionZone transitionZone in m_transitionList)
            {
                transitionZone.Update(elapsedSeconds);
            }

            UpdateEnemyBounds();

            // Triggers are checked last, after enemies and the script have been updated this
            // frame.
            foreach (TriggerObj trigger in m_triggerList)
            {
                trigger.CheckTriggerState();
            }
        }

        /// <summary>
        /// Runs only on the lobby master. A candidate is unscripted, inactive, not killed and not
        /// dying. It activates when any player class is strictly within enemyActivationRadius, or,
        /// failing that, when any other live, active real enemy is. Activation therefore spreads:
        /// with radius 3000, an active enemy at X 0 wakes one at 2500, and on a later pass that one
        /// wakes an enemy at 5000.
        /// </summary>
        public void UpdateEnemyRangeActivation()
        {
            if (!BlitNet.Lobby.IsMaster){ return; }

            foreach (EnemyObj enemy in m_enemyList)
            {
                // Enemies flagged isPrometheusWall are never range-activated.
                if(enemy.isPrometheusWall){ continue; }

                bool canActivate = false;

                if (!enemy.IsKilled && !enemy.Active && !enemy.isScripted && enemy.State != CharacterState.Dying)
                {
                    PlayerManager playerManager = enemy.Game.PlayerManager;
                    for (int j = 0; j < playerManager.activePlayerArray_count; j++)
                    {
                        PlayerObj player = playerManager.activePlayerArray[j];
                        PlayerClassObj playerClass = player.currentPlayerClass;

                        if(playerClass != null)
                        {
                            float distance = CDGMath.DistanceBetweenPts(playerClass.AbsPosition, enemy.AbsPosition);
                            if (distance < this.enemyActivationRadius)
                            {
                                canActivate = true;
                                break;
                            }
                        }
                    }

                    if (!canActivate)
                    {
                        // Fallback used only when no player is close. Enemies that are killed,
                        // inactive, dying, flagged isNotEnemy, or the candidate itself do not
                        // count.
                        foreach (EnemyObj otherEnemy in m_enemyList)
                        {
                            if (!otherEnemy.isNotEnemy && !otherEnemy.IsKilled && otherEnemy.Active && otherEnemy.State != CharacterState.Dying && enemy != otherEnemy)
                            {
                                float distance = CDGMath.DistanceBetweenPts(otherEnemy.AbsPosition, enemy.AbsPosition);
                                if (distance < this.enemyActivationRadius)
                                {
                                    System.Console.WriteLine("enemy close to activatable enemy");
                                    canActivate = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (canActivate)
                    {
                        enemy.Game.EnemyManager.ActivateEnemy(enemy, false);
                    }
                }
            }
        }

        /// <summary>
        /// Sets enteredArena once for scripted or camera-bound enemies that are active and alive
        /// and whose position lies more than 25 units inside every camera edge. With camera left 0
        /// and right 1920, X must lie strictly between 25 and 1895. Nothing here clears the flag
        /// again.
        /// </summary>
        public void UpdateEnemyBounds()
        {
            CDGRect rectCam = m_brawlerScreen.Game.Camera.RelBounds;
            foreach (EnemyObj enemy in m_enemyList)
            {
                if (enemy.isScripted || enemy.forceCameraBounds)
                {
                    if (!enemy.dontUpdateEnteredArena && enemy.Active && !enemy.IsKilled && !enemy.enteredArena && enemy.X - 25 > rectCam.Left && enemy.X + 25 < rectCam.Right && enemy.Y - 25 > rectCam.Top && enemy.Y + 25 < rectCam.Bottom)
                    {
                        enemy.enteredArena = true;
                    }
                }
            }
        }

        /// <summary>
        /// Arms the next warning with a fresh delay and fires the pending shot; on the master the
        /// start is also announced through Net.Master with this zone's id.
        /// </summary>
        public void StartArenaFireLaser()
        {
            if (BlitNet.Lobby.IsMaster)
            {
                Net.Master.StartArenaHazard(n_id, ArenaHazard.FireLaser);
            }

            if (m_isLaserSpam)
            {
                m_laserDisplayCounter = cs.Blit.RNG.get(19).RandomFloat(0.1f, 0.4f);
            }
            else
            {
                m_laserDisplayCounter = cs.Blit.RNG.get(20).RandomFloat(2.25f, 4.75f);
            }

            FireLaser();
        }

        /// <summary>
        /// Starts a warning: the shot follows 1.5 seconds later, aimed at the Y of a random active
        /// player. With no active players, the next warning is rescheduled and the shot counter is
        /// zeroed, so no shot follows. The prep sound plays either way.
        /// </summary>
        public void StartArenaLaserEffect()
        {
            if (BlitNet.Lobby.IsMaster)
            {
                Net.Master.StartArenaHazard(n_id, ArenaHazard.LaserEffect);
            }

            if (m_isLaserSpam)
            {
                m_laserShotCounter = 1.5f;
            }
            else
            {
                m_laserShotCounter = 1.5f;
            }

            int numPlayers = m_brawlerScreen.Game.PlayerManager.numActivePlayers;
            if (numPlayers > 0)
            {
                // Index bounds are 0 and numActivePlayers - 1 into activePlayerArray.
                PlayerObj victim = m_brawlerScreen.Game.PlayerManager.activePlayerArray[cs.Blit.RNG.get(16).RandomInt(0, numPlayers - 1)];
                m_laserShotYPos = victim.currentPlayerClass.Y;
            }
            else
            {
                if (m_isLaserSpam)
                {
                    m_laserDisplayCounter = cs.Blit.RNG.get(17).RandomFloat(0.1f, 0.4f);
                }
                else
                {
                    m_laserDisplayCounter = cs.Blit.RNG.get(18).RandomFloat(2.25f, 4.75f);
                }
                m_laserShotCounter = 0;
            }

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_shot_prep", m_brawlerScreen.Camera, false, false);
        }

        /// <summary>
        /// Queues 15 DropRandomArtillery calls 0.05 seconds apart, from 0 to 0.7 seconds, then sets
        /// the next strike 0.8 seconds away. While artillery stays enabled, the master therefore
        /// repeats a volley every 0.8 seconds, and volleys do not overlap.
        /// </summary>
        public void StartArenaArtilleryStrike()
        {
            if (BlitNet.Lobby.IsMaster)
            {
                Net.Master.StartArenaHazard(n_id, ArenaHazard.ArtilleryStrike);
            }

            for (int i = 0; i < 15; i++)
            {
                Tween.RunFunction(0.05f * i, this, "DropRandomArtillery");
            }
            m_artilleryCounter = 0.8f;
        }

        /// <summary>
        /// Reapplies every zone status effect to all active players and to every live real enemy in
        /// the ArenaScreen's combined enemy array, then waits 0.5 seconds before the next pass.
        /// Needs an ArenaScreen.
        /// </summary>
        public void ApplyArenaStatusEffect()
        {
            if (BlitNet.Lobby.IsMaster)
            {
                Net.Master.StartArenaHazard(n_id, ArenaHazard.StatusEffect);
            }

            m_statusEffectApplyCounter = 0.5f;

            // Effects form the outer loop, so each player and enemy is visited once per effect.
            foreach(StatusEffect effect in m_zoneStatusEffectList)
            {
                PlayerManager playerManager = m_brawlerScreen.Game.PlayerManager;
                for (int i = 0; i < playerManager.activePlayerArray_count; i++)
                {
                    PlayerObj player = playerManager.activePlayerArray[i];
                    if (player.currentPlayerClass.hasStatusEffect(effect))
                    {
                        //reapply timer and bring to full stack
                        player.currentPlayerClass.ApplyStatusEffect(null, effect, 1, false);
                    }
                    else
                    {
                        player.currentPlayerClass.ApplyStatusEffect(null, effect, 1, true);
                    }
                }

                ArenaScreen brawlerScreen = m_brawlerScreen as ArenaScreen;
                for (int i = 0; i < brawlerScreen.currentAndGlobalEnemyArray_count; i++)
                {
                    EnemyObj enemy = brawlerScreen.currentAndGlobalEnemyArray[i];
                    if (!enemy.isNotEnemy && !enemy.IsKilled)
                    {
                        if (enemy.hasStatusEffect(effect))
                        {
                            //reapply timer and bring to full stack
                            enemy.ApplyStatusEffect(null, effect, 1, false);
                        }
                        else
                        {
                            enemy.ApplyStatusEffect(null, effect, 1, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Advances hazard timers, but nothing counts down while every player is down, so hazards
        /// pause then. Only the master turns an expired timer into a hazard start; on other
        /// instances the artillery and laser timers stop once at or below zero.
        /// </summary>
        public void UpdateZoneEffects(float elapsedSeconds)
        {
            bool allPlayersDowned = m_brawlerScreen.Game.PlayerManager.allPlayersDown;

            if (!allPlayersDowned)
            {
                if (m_enableArtillery)
                {
                    if (m_artilleryCounter > 0)
                    {
                        m_artilleryCounter -= elapsedSeconds;
                        if (BlitNet.Lobby.IsMaster)
                        {
                            if (m_artilleryCounter <= 0)
                            {
                                StartArenaArtilleryStrike();
                            }
                        }
                    }
                }

                if (m_enableLaser)
                {
                    if (m_laserDisplayCounter > 0)
                    {
                        m_laserDisplayCounter -= elapsedSeconds;
                        if (BlitNet.Lobby.IsMaster)
                        {
                            if (m_laserDisplayCounter <= 0)
                            {
                                StartArenaLaserEffect();
                            }
                        }
                    }

                    // A shot is counted down only after StartArenaLaserEffect has set it to a
                    // positive value.
                    if (m_laserShotCounter > 0)
                    {
                        m_laserShotCounter -= elapsedSeconds;
                        if (BlitNet.Lobby.IsMaster)
                        {
                            if (m_laserShotCounter <= 0)
                            {
                                StartArenaFireLaser();
                            }
                        }
                    }
                }

                // Unlike the others, this timer keeps decreasing while enabled, with no lower
                // bound.
                if (m_enableStatusEffect)
                {
                    m_statusEffectApplyCounter -= elapsedSeconds;
                    if (BlitNet.Lobby.IsMaster)
                    {
                        if (m_statusEffectApplyCounter <= 0)
                        {
                            ApplyArenaStatusEffect();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the shot: an invisible, damaging 3000 by 50 projectile that starts 100 units
        /// right of the camera at the warning's Y, plus a smoky sprite across the zone that drifts,
        /// stretches and fades before being destroyed. Does nothing while offline and paused.
        /// </summary>
        public void FireLaser()
        {
            // rng, from New(), supplies only the cosmetic tween values below.
            var rng = cs.Blit.RNG.@get(21).New();

            if (!BlitNet.Online && m_brawlerScreen.IsPaused) { return; }

            ProjectileData projectileData = new ProjectileData();
            float mod = 1;

            PlayerObj hostplayer = this.brawlerScreen.Game.PlayerManager.hostPlayer;
            if (hostplayer != null && hostplayer.newGamePlusCount > 0)
            {
                mod = 0.9f;
            }

            // Damage grows by 8.25% per combined level: at level 4, 25 × 1.33 = 33.25, or 29.925
            // after the 0.9 modifier used when the host's newGamePlusCount is above 0.
            projectileData.Damage = 25 * (1 + (m_globalEnemyLevel + brawlerScreen.Game.EnemyManager.enemyStartLevel) * 0.0825f) * mod;
            projectileData.Lifespan = 0.1f;
            projectileData.Scale = Vector2.One;
            projectileData.SpriteName = "Enemy_HomingBomb_Sprite";
            ProjectileObj projectile = m_brawlerScreen.Game.ProjectileManager.FireProjectile(projectileData, m_artillerySource);

            // Scales from the sprite's size to a fixed 3000 by 50 world units.
            projectile.ScaleX = 3000 / projectile.SpriteBounds.Width;
            projectile.ScaleY = 50f / projectile.SpriteBounds.Height;
            projectile.forceKnockdown = true;

            ProjectileObj laserProj = projectile;
            CDGRect camRelRect = m_brawlerScreen.Game.Camera.RelBounds;
            laserProj.Position = new Vector2(camRelRect.Right + 100, m_laserShotYPos);
            projectile.Rotation = 180;
            projectile.lockLayer = true;
            projectile.knockdownDistanceMod = 2.5f;
            projectile.knockdownSpeedMod = 3;
            projectile.Layer = m_brawlerScreen.Game.ScreenManager.arenaScreen.getLayerValue(projectile.Y) + 0.001f;
            // Zero opacity hides the projectile; the visible beam comes from DrawZoneEffects and
            // the smoke sprite.
            projectile.Opacity = 0;

            BrawlerSpriteObj smokeyLaser = m_brawlerScreen.Game.SpriteManager.GetLayeredSprite("Sniper_Smoke_Effect_01");
            smokeyLaser.ScaleX = zoneRect.Width / smokeyLaser.SpriteBounds.Width;
            smokeyLaser.ScaleY = 6;
            smokeyLaser.Position = new Vector2(zoneRect.Right, projectile.Y);
            smokeyLaser.Rotation = 180;
            smokeyLaser.disableAutoKill = true;
            smokeyLaser.Layer = projectile.Layer;
            smokeyLaser.lockLayer = true;
            smokeyLaser.forceDraw = true;
            smokeyLaser.Opacity = 0.7f;
            Tween.By(smokeyLaser, 1, Ease.Quad.EaseOut, "Y", rng.RandomFloat(-10,10));
            Tween.By(smokeyLaser, 1, Ease.Quad.EaseOut, "ScaleY", rng.RandomFloat(10, 15),"ScaleX",rng.RandomFloat(0.1f, 0.3f));
            // The fade starts after 0.25 seconds, and the end handler then destroys the sprite
            // through the sprite manager.
            Tween.To(smokeyLaser, 1, Ease.Quad.EaseOut, "delay", 0.25f, "Opacity", 0);
            Tween.AddEndHandlerToLastTween(m_brawlerScreen.Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered,smokeyLaser);

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_shot", m_brawlerScreen.Camera, false, false);
        }

        /// <summary>
        /// Picks a random player and tries random points within ±200 by ±150 of that player's
        /// shadow until one lies in the buffered navigation mesh. At most 20 points are tested
        /// before it logs and gives up. A valid point gets a reticle at once and the shell one
        /// second later.
        /// </summary>
        public void DropRandomArtillery()
        {
            if (!BlitNet.Online && m_brawlerScreen.IsPaused) { return; }

            // Index bounds are 0 and numActivePlayers - 1; a null player skips the drop.
            PlayerObj player = m_brawlerScreen.Game.PlayerManager.GetPlayerAtPlayerIndex(cs.Blit.RNG.get(24).RandomInt(0, this.brawlerScreen.Game.PlayerManager.numActivePlayers - 1));

            if (player != null)
            {
                Vector2 pos = player.currentPlayerClass.shadowPosition + new Vector2(
                    cs.Blit.RNG.get(25).RandomInt(-200, 200),
                    cs.Blit.RNG.get(26).RandomInt(-150, 150)
                );

                if (navMesh != null)
                {
                    int iter = 0;
                    while (!navMesh.BufferedContains(pos))
                    {
                        iter++;
                        pos = player.currentPlayerClass.shadowPosition + new Vector2(
                            cs.Blit.RNG.get(27).RandomInt(-200, 200),
                            cs.Blit.RNG.get(28).RandomInt(-150, 150)
                        );

                        if (iter >= 20)
                        {
                            Console.WriteLine("Could not find valid navmesh position for artillerys strike");
                            return;
                        }
                    }

                    SpawnArtilleryReticle(pos);
                    Tween.RunFunction(1f, this, "FireArtillery", pos);
                }
            }
        }

        /// <summary>
        /// Shows a yellow target marker 100 units wide and 100 / 2.65 ≈ 37.7 tall that fades in
        /// over 0.1 seconds and stops animating after 2 seconds.
        /// </summary>
        public void SpawnArtilleryReticle(Vector2 reticlePos)
        {
            if (!BlitNet.Online && m_brawlerScreen.IsPaused) { return; }

            BrawlerSpriteObj reticle = m_brawlerScreen.Game.SpriteManager.GetLayeredSprite("Artillery_Target2White_Sprite");
            reticle.Layer = 0;
            reticle.TextureColor = Color.Yellow;
            reticle.isPixelSprite = false;
            reticle.lockLayer = true;
            reticle.PlayAnimation(true);
            reticle.Opacity = 0;
            reticle.Position = reticlePos;
            float xval = 100;
            reticle.Scale = new Vector2(xval / reticle.SpriteBounds.Width, xval / 2.65f / reticle.SpriteBounds.Height);
            Tween.To(reticle, 0.1f, Tween.EaseNone, "Opacity", 1f);
            Tween.RunFunction(2f, reticle, "StopAnimation");
        }

        /// <summary>
        /// Sends a shell from 4000 units along angle -60 onto pos over one second, and grows a dark
        /// shadow from 10% to full scale over the same second. The explosion queued at one second
        /// therefore coincides with the shell's arrival.
        /// </summary>
        public void FireArtillery(Vector2 pos)
        {
            if (!BlitNet.Online && m_brawlerScreen.IsPaused) { return; }

            BrawlerSpriteObj artilleryBullet = m_brawlerScreen.Game.SpriteManager.GetLayeredSprite("Projectile_ArtilleristLarge_Bullet");
            artilleryBullet.PlayAnimation(true);
            artilleryBullet.Scale = new Vector2(2, 2);
            artilleryBullet.isPixelSprite = true;
            artilleryBullet.AnimationSpeed = 0.05f;
            artilleryBullet.Layer = m_brawlerScreen.getLayerValue(pos.Y);
            artilleryBullet.lockLayer = true;
            Vector2 vec2 = CDGMath.AngleToVector(-60) * 4000;
            artilleryBullet.Position = pos + vec2;
            Tween.To(artilleryBullet, 1, Tween.EaseNone, "X", pos.X, "Y", pos.Y).ID = "DoNotStop";
            Tween.AddEndHandlerToLastTween(artilleryBullet, "StopAnimation");
            Tween.RunFunction(1f, this, "CreateExplosion", pos, 2.5f).ID = "DoNotStop";

            BrawlerSpriteObj circleTarget = m_brawlerScreen.Game.SpriteManager.GetLayeredSprite("Circle_Sprite");
            circleTarget.Layer = 0.001f;
            circleTarget.lockLayer = true;
            circleTarget.TextureColor = Color.Black;
            circleTarget.Opacity = 0.4f;
            circleTarget.PlayAnimation(true);
            circleTarget.Position = pos;
            float xval = 30;
            // The full shadow is 30 × 1.75 = 52.5 units wide and 52.5 / 2.65 ≈ 19.8 tall.
            Vector2 maxScale = new Vector2(xval / circleTarget.SpriteBounds.Width, xval / 2.65f / circleTarget.SpriteBounds.Height) * 1.75f;
            circleTarget.Scale = maxScale * 0.1f;
            Tween.To(circleTarget, 1, Tween.EaseNone, "ScaleX", maxScale.X, "ScaleY", maxScale.Y).ID = "DoNotStop";
            Tween.AddEndHandlerToLastTween(circleTarget, "StopAnimation");
        }

        /// <summary>
        /// Lightning variant of FireArtillery with the same timing: the bolt starts 1000 above pos,
        /// waits 0.95 seconds, then drops 1000 in 0.05 seconds to land at 1.0, when the explosion
        /// fires. It starts on a random frame, and its fade is chained through
        /// FadeOutLightningStrike.
        /// </summary>
        public void FireLightningStrike(Vector2 pos)
        {
            if (!BlitNet.Online && m_brawlerScreen.IsPaused) { return; }

            BrawlerSpriteObj lightningStrikeObj = m_brawlerScreen.Game.SpriteManager.GetLayeredSprite("Projectile_LigtningBolt_Sprite");
            lightningStrikeObj.Scale = new Vector2(3, 3);
            lightningStrikeObj.Position = pos;
            lightningStrikeObj.Y -= 1000;
            lightningStrikeObj.isPixelSprite = true;
            lightningStrikeObj.AnimationSpeed = 0.05f;
            lightningStrikeObj.Visible = true;
            lightningStrikeObj.Layer = m_brawlerScreen.getLayerValue(pos.Y);
            lightningStrikeObj.Layer -= 0.001f;
            lightningStrikeObj.lockLayer = true;
            lightningStrikeObj.GoToFrame(cs.Blit.RNG.get(30).RandomInt(1, lightningStrikeObj.TotalFrames));
            lightningStrikeObj.disableAutoKill = true;
            Tween.By(lightningStrikeObj, 0.05f, Tween.EaseNone, "delay", 0.95f, "Y", 1000f);
            Tween.AddEndHandlerToLastTween(this, "FadeOutLightningStrike", lightningStrikeObj);

            BrawlerSpriteObj circleTarget = m_brawlerScreen.Game.SpriteManager.GetLayeredSprite("Circle_Sprite");
            circleTarget.Layer = 0.001f;
            circleTarget.lockLayer = true;
            circleTarget.TextureColor = Color.Black;
            circleTarget.Opacity = 0.4f;
            circleTarget.PlayAnimation(true);
            circleTarget.Position = pos;
            float xval = 30;
            Vector2 maxScale = new Vector2(xval / circleTarget.SpriteBounds.Width, xval / 2.65f / circleTarget.SpriteBounds.Height) * 1.75f;
            circleTarget.Scale = maxScale * 0.1f;
            Tween.To(circleTarget, 1, Tween.EaseNone, "ScaleX", maxScale.X, "ScaleY", maxScale.Y).ID = "DoNotStop";
            Tween.AddEndHandlerToLastTween(circleTarget, "StopAnimation");

            Tween.RunFunction(1f, this, "CreateExplosion", pos, 2.5f).ID = "DoNotStop";
        }

        /// <summary>
        /// Waits 0.5 seconds, fades over 0.25, then hands the sprite back to the sprite manager
        /// with DeactivateObj.
        /// </summary>
        public void FadeOutLightningStrike(BrawlerSpriteObj lightningStrike)
        {
            Tween.To(lightningStrike, 0.25f, Tween.EaseNone, "delay", 0.5f, "Opacity", 0f);
            Tween.AddEndHandlerToLastTween(brawlerScreen.Game.SpriteManager, "DeactivateObj", lightningStrike);
        }

        /// <summary>
        /// Spawns a damaging, stunning explosion at pos owned by m_artillerySource, then adds
        /// debris, screen shake and sound. Damage uses the artillery setting with FireLaser's level
        /// scaling: the default 32 stays 32 at combined level 0 and becomes 42.56 at level 4.
        /// </summary>
        public void CreateExplosion(Vector2 pos, float scale)
        {
            ProjectileData projectileData = new ProjectileData();
            projectileData.SpriteName = "PlayerSniper_MineExplosion";
            projectileData.canStun = true;
            projectileData.destroyOnAnimationEnd = true;
            projectileData.Scale = new Vector2(scale, scale);
            float mod = 1;

            PlayerObj hostplayer = this.brawlerScreen.Game.PlayerManager.hostPlayer;
            if (hostplayer != null && hostplayer.newGamePlusCount > 0)
            {
                mod = 0.9f;
            }

            projectileData.Damage = m_artilleryDmg * (1 + (m_globalEnemyLevel + brawlerScreen.Game.EnemyManager.enemyStartLevel) * 0.0825f) * mod;
            projectileData.checkForSameTypes = true;
            projectileData.collidesWithCharacterTerrainBox = true;

            ProjectileObj projectile = m_brawlerScreen.Game.ProjectileManager.FireProjectile(projectileData, m_artillerySource);
            projectile.AnimationSpeed = 2f / 44;
            projectile.Position = pos;
            projectile.PlayAnimation(false);
            projectile.forceKnockdown = true;

            RunShatterAnimation(projectile);

            brawlerScreen.ShakeScreen(0.25f, new Vector2(2, 2));

            m_artillerySFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Artillerist/sfx_enemy_artill_strike", projectile, false, false);
        }

        /// <summary>
        /// Throws three debris chunks from random points inside the explosion's sprite bounds. Each
        /// gets a random upward acceleration between -625 and -450, bounce and spin, and a ground
        /// height picked within those bounds. Each fades after one second and is then destroyed.
        /// </summary>
        public void RunShatterAnimation(ProjectileObj targetObj)
        {
            CDGRect parentRect = targetObj.AbsSpriteBounds;

            for (int i = 1; i <= 3; i++)
            {
                BrawlerSpriteObj chunk = brawlerScreen.Game.SpriteManager.GetLayeredSprite("Debris_Piece" + cs.Blit.RNG.get(31).RandomInt(1, 6));
                chunk.Scale = new Vector2(1, 1);
                chunk.applyBounce = true;
                chunk.Layer = targetObj.AbsLayer + 0.0001f;
                chunk.disableAutoKill = true;
                chunk.AccelerationY = cs.Blit.RNG.get(32).RandomInt(-625, -450);
                chunk.AccelerationX = cs.Blit.RNG.get(33).RandomInt(-115, 115);
                chunk.bounciness = 0.35f;

                chunk.Position = new Vector2(cs.Blit.RNG.get(34).RandomFloat(parentRect.Left, parentRect.Right), cs.Blit.RNG.get(35).RandomFloat(parentRect.Top, parentRect.Bottom));
                chunk.rotationSpeed = cs.Blit.RNG.get(36).RandomInt(100, 200);
                // Unflipped chunks mirror their spin and sideways motion.
                if (chunk.Flip == SpriteEffects.None)
                {
                    chunk.rotationSpeed = -chunk.rotationSpeed;
                    chunk.AccelerationX = -chunk.AccelerationX;
                }
                chunk.groundLevel = cs.Blit.RNG.get(37).RandomFloat(parentRect.Top, parentRect.Bottom);
                Tween.To(chunk, 0.25f, Tween.EaseNone, "delay", 1, "Opacity", 0);
                Tween.AddEndHandlerToLastTween(brawlerScreen.Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, chunk);
            }
        }

        /// <summary>
        /// Pauses only the particle lists whose effect is enabled; smoke instead checks IsPaused
        /// while it is drawn.
        /// </summary>
        public void PauseZoneEffects()
        {
            if (m_enableRollingLeaves)
            {
                foreach (RollingLeaf_ParticleObj leaf in m_rollingLeavesList)
                {
                    leaf.Pause();
                }
            }

            if (m_enableSnow)
            {
                foreach (Snowflake_ParticleObj snow in m_snowList)
                {
                    snow.Pause();
                }
            }

            if (m_enableRain)
            {
                foreach (RainDrop_ParticleObj rain in m_rainList)
                {
                    rain.Pause();
                }
            }

            if (m_enableRollingAsh)
            {
                foreach (RollingAsh_ParticleObj ash in m_rollingAshList)
                {
                    ash.Pause();
                }
            }
        }

        /// <summary>
        /// Mirror of PauseZoneEffects; an effect disabled while paused is not resumed here.
        /// </summary>
        public void ResumeZoneEffects()
        {
            if (m_enableRollingLeaves)
            {
                foreach (RollingLeaf_ParticleObj leaf in m_rollingLeavesList)
                {
                    leaf.Resume();
                }
            }

            if (m_enableSnow)
            {
                foreach (Snowflake_ParticleObj snow in m_snowList)
                {
                    snow.Resume();
                }
            }

            if (m_enableRain)
            {
                foreach (RainDrop_ParticleObj rain in m_rainList)
                {
                    rain.Resume();
                }
            }

            if (m_enableRollingAsh)
            {
                foreach (RollingAsh_ParticleObj ash in m_rollingAshList)
                {
                    ash.Resume();
                }
            }
        }

        /// <summary>
        /// Kept apart from DrawZoneEffects so the caller can draw rain at a different point; only
        /// rain is skipped when effects are disabled in the config file.
        /// </summary>
        public void DrawRainEffect(Camera2D camera, float elapsedSeconds)
        {

            if (SaveManager.configFile.disableEffects) { return; }

            if (m_enableRain)
            {
                foreach (RainDrop_ParticleObj raindrop in m_rainList)
                {
                    raindrop.Draw(camera, elapsedSeconds);
                }
            }
        }

        /// <summary>
        /// Draws enabled effects in order: leaves, snow, ash, smoke, the laser warning, then
        /// darkness. Smoke, the laser warning and darkness each end the camera's current sprite
        /// batch and begin batches of their own.
        /// </summary>
        public void DrawZoneEffects(Camera2D camera, float elapsedSeconds)
        {
            if (m_enableRollingLeaves)
            {
                foreach (RollingLeaf_ParticleObj leaf in m_rollingLeavesList)
                {
                    leaf.Draw(camera, elapsedSeconds);
                }
            }

            if (m_enableSnow)
            {
                CDGRect camRelRect = camera.RelBounds;

                foreach (Snowflake_ParticleObj snow in m_snowList)
                {
                    // Snowflakes are bounded by the camera view while drawn, not by the zone.
                    snow.zoneRect = camRelRect;
                    snow.Draw(camera, elapsedSeconds);
                }
            }

            if (m_enableRollingAsh)
            {
                foreach (RollingAsh_ParticleObj ash in m_rollingAshList)
                {
                    ash.Draw(camera, elapsedSeconds);
                }
            }

            if (m_enableSmokeEffect)
            {
                // Scroll speeds are zeroed while paused so the texture stops moving, then restored
                // after drawing.
                float storedX = m_smokeEffect.horizontalScrollSpeed;
                float storedY = m_smokeEffect.verticalScrollSpeed;

                if (m_brawlerScreen.IsPaused)
                {
                    m_smokeEffect.horizontalScrollSpeed = 0;
                    m_smokeEffect.verticalScrollSpeed = 0;
                }

                SamplerState state = camera.GraphicsDevice.SamplerStates[0];
                camera.End();
                // Immediate mode with LinearWrap sampling lets the texture tile as it scrolls.
                camera.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.LinearWrap, null, null, null, camera.TransformMatrix);
                Vector2 storedScale = m_smokeEffect.scale;
                Vector2 storedPos = m_smokeEffect.position;

                // Three layered passes: full scale, then half scale shifted 20 right, then
                // three-quarter scale shifted 40 right; scale and position are restored
                // afterwards.
                m_smokeEffect.Draw(camera, elapsedSeconds);

                m_smokeEffect.scale = storedScale * 0.5f;
                m_smokeEffect.x = storedPos.X + 20;
                m_smokeEffect.Draw(camera, elapsedSeconds);
                m_smokeEffect.x = storedPos.X + 40;
                m_smokeEffect.scale = storedScale * 0.75f;

                m_smokeEffect.Draw(camera, elapsedSeconds);

                m_smokeEffect.scale = storedScale;
                m_smokeEffect.position = storedPos;

                camera.End();
                // Resumes with the sampler state saved before the smoke pass.
                camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, state, null, null);
                if (m_brawlerScreen.IsPaused)
                {
                    m_smokeEffect.horizontalScrollSpeed = storedX;
                    m_smokeEffect.verticalScrollSpeed = storedY;
                }
            }

            if (m_enableLaser)
            {
                // The warning beam is drawn only between StartArenaLaserEffect and the shot, while
                // the display counter is at or below zero.
                if (m_laserDisplayCounter <= 0)
                {
                    float opac = 1;
                    // The beam spans from 100 units left of the zone to its right edge and is 50
                    // tall at the target row; the two inner fixed bands are 4 and 12 units
                    // shorter.
                    CDGRect rect = new CDGRect(zoneRect.Left - 100, m_laserShotYPos, zoneRect.Width + 100, 50);
                    Color outlineColor = new Color(98, 17, 10);

                    CDGRect innerOutlineRect = new CDGRect(rect.X, rect.Y, rect.Width, rect.Height - 4);
                    Color innerOutlineColor = new Color(120, 20, 10);

                    CDGRect deepPartOfCenter = new CDGRect(rect.X, rect.Y, rect.Width, rect.Height - 12);
                    Color deepPartOfCenterColor = new Color(151, 29, 17);

                    float laserShotModSize = MathHelper.Clamp(m_laserShotCounter / m_laserShotDelay, 0, 1);
                    // Growth follows the elapsed warning time, eased in from 0 to 1, shifted down
                    // by 0.05 and clamped to [0.05, 1]. The white core therefore starts 2.5 units
                    // tall and reaches 47.5 when the shot is due.
                    laserShotModSize = Ease.Quad.EaseIn(m_laserShotDelay - m_laserShotCounter, 0, 1, m_laserShotDelay);
                    laserShotModSize = MathHelper.Clamp(laserShotModSize - 0.05f, 0.05f, 1);

                    CDGRect centerRect = rect;
                    centerRect.Height *= laserShotModSize;

                    CDGRect smallestRect = centerRect;
                    // The glow layers add 24, 20 and 12 times the growth factor to the core
                    // height, capped at the full 50.
                    smallestRect.Height = MathHelper.Clamp(centerRect.Height + 24 * laserShotModSize, 0, rect.Height);

                    Color smallestColor = new Color(150, 50, 40);

                    CDGRect middleRect = centerRect;
                    middleRect.Height = MathHelper.Clamp(centerRect.Height + 20 * laserShotModSize, 0, rect.Height);

                    Color middleColor = new Color(150, 71, 63);

                    CDGRect coloredEdgesRect = centerRect;
                    coloredEdgesRect.Height = MathHelper.Clamp(centerRect.Height + 12 * laserShotModSize, 0, rect.Height);

                    Color coloredEdgesRectColor = new Color(200, 139, 133);

                    SamplerState state = camera.GraphicsDevice.SamplerStates[0];
                    camera.End();

                    camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearWrap, null, null, null, camera.TransformMatrix);

                    // Drawn from the darkest full-size bands to the white core, each later
                    // rectangle over the earlier ones.
                    camera.Draw(GameController.GenericTexture, rect.ToRectangle(), null, outlineColor * opac, 0, new Vector2(0, 0.5f), Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 1);
                    camera.Draw(GameController.GenericTexture, innerOutlineRect.ToRectangle(), null, innerOutlineColor * opac, 0, new Vector2(0, 0.5f), Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 1);
                    camera.Draw(GameController.GenericTexture, deepPartOfCenter.ToRectangle(), null, deepPartOfCenterColor * opac, 0, new Vector2(0, 0.5f), Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 1);

                    camera.Draw(GameController.GenericTexture, smallestRect.ToRectangle(), null, smallestColor * 1, 0, new Vector2(0, 0.5f), Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 1);
                    camera.Draw(GameController.GenericTexture, middleRect.ToRectangle(), null, middleColor * 1, 0, new Vector2(0, 0.5f), Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 1);
                    camera.Draw(GameController.GenericTexture, coloredEdgesRect.ToRectangle(), null, coloredEdgesRectColor * 1, 0, new Vector2(0, 0.5f), Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 1);
                    camera.Draw(GameController.GenericTexture, centerRect.ToRectangle(), null, Color.White * 1, 0, new Vector2(0, 0.5f), Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 1);

                    camera.End();


                    camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, state, null, null);
                }
            }

            // Builds a light mask: the darkness target is cleared to black, and a light sprite is
            // drawn at each visible player, each active real enemy except chests, and each extra
            // light source. The previous render target is then restored, the scene is copied, the
            // mask is bound as texture 1, and the copy is drawn through the darkness shader.
            if (m_enableDarknessEffect)
            {
                camera.End();
                SamplerState state = camera.GraphicsDevice.SamplerStates[0];
                // Saved so the caller's render target can be restored after the mask is drawn.
                RenderTarget2D oldRT = camera.GraphicsDevice.GetRenderTargets()[0].RenderTarget as RenderTarget2D;
                camera.GraphicsDevice.SetRenderTarget(m_darknessRT);
                camera.GraphicsDevice.Clear(Color.Black);
                camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, camera.TransformMatrix);

                PlayerManager playerManager = m_brawlerScreen.Game.PlayerManager;
                for (int i = 0; i < playerManager.activePlayerArray_count; i++)
                {
                    PlayerObj player = playerManager.activePlayerArray[i];
                    if (player.currentPlayerClass.Visible)
                    {
                        m_darknessLightSource.Position = player.currentPlayerClass.Position;
                        m_darknessLightSource.Draw(camera, elapsedSeconds);
                    }
                }

                ArenaScreen brawlerScreen = m_brawlerScreen as ArenaScreen;
                if (brawlerScreen != null)
                {
                    for (int i = 0; i < brawlerScreen.currentAndGlobalEnemyArray_count; i++)
                    {
                        EnemyObj enemy = brawlerScreen.currentAndGlobalEnemyArray[i];

                        if (enemy.Active && !enemy.isNotEnemy && !(enemy is Chest_Basic))
                        {
                            m_darknessLightSource.Position = enemy.Position;
                            m_darknessLightSource.Draw(camera, elapsedSeconds);
                        }
                    }
                }
                foreach (GameObj lightSource in m_lightSourceList)
                {
                    m_darknessLightSource.Position = lightSource.Position;
                    m_darknessLightSource.Draw(camera, elapsedSeconds);
                }

                camera.End();

                camera.GraphicsDevice.SetRenderTarget(oldRT);


                m_brawlerScreen.Game.shaderManager.CloneScreen(camera);
                camera.GraphicsDevice.Textures[1] = m_darknessRT;
                // Sampler slot 1 gets the state saved from slot 0.
                camera.GraphicsDevice.SamplerStates[1] = state;

                camera.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, state, null, null, null);
                m_brawlerScreen.Game.shaderManager.Begin(ShaderType.Darkness);

                camera.Draw(m_brawlerScreen.Game.shaderManager.spareRT, Vector2.Zero, Color.White);
                m_brawlerScreen.Game.shaderManager.End();

                // Flicker: every 0.1 seconds the light scale toggles between the stored base and
                // base + 0.05, for example 2, 2.05, 2, 2.05.
                m_darknessLightSourceTimer += elapsedSeconds;

                if (m_darknessLightSourceTimer >= 0.1f)
                {
                    m_darknessLightSourceTimer = 0;
                    if (m_darknessLightSource.ScaleX <= m_storedDarknessScale)
                    {
                        m_darknessLightSource.Scale = new Vector2(m_storedDarknessScale + 0.05f, m_storedDarknessScale + 0.05f);
                    }
                    else
                    {
                        m_darknessLightSource.Scale = new Vector2(m_storedDarknessScale, m_storedDarknessScale);
                    }
                }

            }
        }

        /// <summary>
        /// Runs once, guarded by m_isDisposed. Stops and disposes the objective script and disposes
        /// the owned particles, render target, sprites, nav mesh and artillery source; shared lists
        /// are only cleared, not disposed. Afterwards Get no longer returns the zone, and most
        /// members would meet null lists.
        /// </summary>
        public void Dispose()
        {
            if (!IsDisposed)
            {
                m_objectiveLS.Stop();
                m_objectiveLS.Dispose();
                m_objectiveLS = null;

                m_enemyList.Clear();
                m_enemyList = null;

                //TRANSITION LIST IS DISPOSED BY THE TRANSITION ZONES A PART OF GLOBAL OBJECT MANAGER
                m_transitionList.Clear();
                m_transitionList = null;

                //MARKERS ARE IN A PART OF THE GLOBAL OBJECT MANAGER
                m_markerObjList.Clear();
                m_markerObjList = null;

                m_brawlerScreen = null;

                m_navMesh.Dispose();
                m_navMesh = null;

                for (int i = 0; i < m_rollingLeavesList.Count; i++)
                {
                    RollingLeaf_ParticleObj leaf = m_rollingLeavesList[i];
                    leaf.Dispose();
                    leaf = null;
                }
                m_rollingLeavesList.Clear();
                m_rollingLeavesList = null;

                for (int i = 0; i < m_rollingAshList.Count; i++)
                {
                    RollingAsh_ParticleObj ash = m_rollingAshList[i];
                    ash.Dispose();
                    ash = null;
                }
                m_rollingAshList.Clear();
                m_rollingAshList = null;

                for (int i = 0; i < m_snowList.Count; i++)
                {
                    Snowflake_ParticleObj snow = m_snowList[i];
                    snow.Dispose();
                    snow = null;
                }
                m_snowList.Clear();
                m_snowList = null;

                for (int i = 0; i < m_rainList.Count; i++)
                {
                    RainDrop_ParticleObj rain = m_rainList[i];
                    rain.Dispose();
                    rain = null;
                }
                m_rainList.Clear();
                m_rainList = null;

                if (m_artillerySource != null)
                {
                    m_artillerySource.Initialize();
                    m_artillerySource.Dispose();
                }
                m_artillerySource = null;

                if (m_smokeEffect != null)
                {
                    m_smokeEffect.Dispose();
                }
                m_smokeEffect = null;

                if (m_darknessRT != null)
                {
                    m_darknessRT.Dispose();
                }
                m_darknessRT = null;

                if (m_darknessLightSource != null)
                {
                    m_darknessLightSource.Dispose();
                    m_darknessLightSource = null;
                }

                m_lightSourceList.Clear();
                m_lightSourceList = null;

                m_collHullList.Clear();
                m_collHullList = null;

                // do not dispose of trigger obj or the lights that are a part of the global list
                m_triggerList.Clear();
                m_triggerList = null;

                m_disableZoneEffectList.Clear();
                m_disableZoneEffectList = null;

                m_zoneStatusEffectList.Clear();
                m_zoneStatusEffectList = null;

                // Stops the last explosion sound immediately; earlier explosion sounds are not
                // tracked.
                GameController.soundManager.StopEvent(m_artillerySFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_artillerySFX = null;

                m_isDisposed = true;
            }
        }
    }

}
