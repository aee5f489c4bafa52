using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using InputSystem2;
using JalmeVik;
using Tweener;
using Tweener.Ease;
using static BlitNet;
using SpriteSystem2;
using cs.Blit;
using System.Runtime.CompilerServices;
using FMOD.Studio;

namespace Brawler2D
{
    /// <summary>
    /// Cutscene screen for the parade. Most public methods here are called by name through strings
    /// passed to LogicSet.Add(new RunFunctionAction(...)), Tweener.Tween.RunFunction,
    /// AddEndHandlerToLastTween and PlayAnimationThenFunction, so renaming a method or changing its
    /// parameter list means changing the matching strings too.
    /// </summary>
    class Cutscene_W01_Parade: CutsceneScreen
    {
        /// <summary>
        /// Standard march length in X for one walker. Half-length moves use the literal 750, which
        /// is WALK_DISTANCE / 2, so changing this constant does not change them.
        /// </summary>
        private const float WALK_DISTANCE = 1500;
        /// <summary>
        /// Seconds a standard march takes. With WALK_DISTANCE that is 1500 / 10 = 150 units per
        /// second; the 750-unit moves over WALK_DURATION / 2 keep the same speed.
        /// </summary>
        private const float WALK_DURATION = 10;

        /// <summary>
        /// Used both as the players' march time and as the base of every DelayAction in the
        /// sequence built in Initialize, so changing it stretches every gap between enemy groups,
        /// not just the players' walk.
        /// </summary>
        private const float PLAYER_WALK_DURATION = 10;

        /// <summary>
        /// Filled from layer ID 28 in Initialize. The four named player fields below point into
        /// this list.
        /// </summary>
        private List<BrawlerContainerObj> m_playerList;
        /// <summary>
        /// Each enemy list is filled from one layer ID in Initialize, in the order the objects
        /// appear in that layer. The Move* methods and Update read several of these lists by fixed
        /// index, so that order is part of the staging.
        /// </summary>
        private List<EnemyObj> m_hopliteList;
        private List<EnemyObj> m_sparkerList;
        private List<EnemyObj> m_minitaursList;
        private List<EnemyObj> m_artilleristsList;
        private List<EnemyObj> m_grenadiersList;
        private List<EnemyObj> m_spinnersList;
        private List<EnemyObj> m_buffersList;
        private List<EnemyObj> m_snipersList;
        private List<EnemyObj> m_bruteList;
        private List<EnemyObj> m_shieldKnightList;
        private List<EnemyObj> m_lycaonList;
        private List<EnemyObj> m_timeBombList;
        private List<EnemyObj> m_leechList;
        private List<EnemyObj> m_blackMaskList;
        private List<EnemyObj> m_hexxerList;
        private List<EnemyObj> m_keyList;
        private List<EnemyObj> m_mgTurretList;
        private List<EnemyObj> m_bossList;

        /// <summary>
        /// Set by exact Name match in Initialize. The cameo methods (RunEngineerRoll,
        /// RunTankBufferChase, RunSpinnerFighterSpin, RunSniperCrawl) stop these characters' tweens
        /// and move them into the enemy groups, so the layer must contain a player object with each
        /// of the four names.
        /// </summary>
        private BrawlerContainerObj m_fighter;
        private BrawlerContainerObj m_tank;
        private BrawlerContainerObj m_engineer;
        private BrawlerContainerObj m_sniper;

        /// <summary>
        /// Balloons come from layer 29. That layer is also the split point where DrawStaticObjs
        /// draws its objects in a batch of their own.
        /// </summary>
        private List<BrawlerContainerObj> m_balloonList;
        /// <summary>
        /// Confetti comes from layer 30. Update wraps each piece back above the camera once it
        /// falls out of view.
        /// </summary>
        private List<SpriteObj> m_confettiList;

        /// <summary>
        /// Pool of ten stat cards made in LoadContent. PrepareStatObj takes the first inactive
        /// card, and Update puts a card back once it has passed the right of the camera, so no more
        /// than ten cards can be active at once.
        /// </summary>
        private List<ParadeStatObj> m_paradeStatsList;

        /// <summary>
        /// These flags switch on the per-frame motion in Update for sparkers, black masks and time
        /// bombs. The matching Move* method sets each one to true, and the LogicSet clears it
        /// through Set*Displayed once that group has had time to walk off.
        /// </summary>
        private bool m_sparkersDisplayed;
        private bool m_blackMasksDisplayed;
        private bool m_timeBombsDisplayed;

        /// <summary>
        /// Running total of elapsed time. It feeds the sine that makes the sparkers, black masks
        /// and time bombs bob, giving one full cycle about every 6.28 seconds.
        /// </summary>
        private float m_totalElapsedSeconds;

        /// <summary>
        /// m_bgObjsList holds the scenery from layers behind the players and scrolls it with
        /// parallax. m_addedBGObjsList holds actors that join for a while at the full scroll rate,
        /// so a character standing still drifts left with the floor instead of sliding over it.
        /// </summary>
        private List<GameObj> m_bgObjsList;
        private List<GameObj> m_addedBGObjsList;
        /// <summary>
        /// Set once by RunPromEnd. After that Update no longer moves either background list, so the
        /// stage stops under the final boss.
        /// </summary>
        private bool m_stopFloorMovement;

        /// <summary>
        /// Handles to looping sound events. Each Play* method stops the handle it already holds
        /// before it stores a new one, so there is at most one live instance per field, and Dispose
        /// stops all seven immediately.
        /// </summary>
        private EventInstance m_bruteSFX;
        private EventInstance m_sparkerSFX;
        private EventInstance m_spinSFX;
        private EventInstance m_timeBombSFX;
        private EventInstance m_fighterSpinSFX;
        private EventInstance m_tankDashSFX;
        private EventInstance m_cronusSFX;

        /// <summary>
        /// Step-sound helpers, each built from a sprite, frame numbers and a sound event. The four
        /// boss helpers are set only in InitializeEnemyList, when a boss of the matching type is in
        /// layer 27, while Update calls all nine every frame.
        /// </summary>
        private FrameSound m_menoetiusWalkFrameSound;
        private FrameSound m_coeusWalkFrameSound;
        private FrameSound m_lelantosWalkFrameSound;
        private FrameSound m_prometheusWalkSound;
        private FrameSound m_fighterWalkFrameSound;
        private FrameSound m_tankWalkFrameSound;
        private FrameSound m_sniperWalkFrameSound;
        private FrameSound m_engineerWalkFrameSound;
        private FrameSound m_sniperCrawlFrameSound;

        /// <summary>
        /// Countdown to the next firework tick. OnEnter starts it and Update restarts it at a
        /// random 0.5 to 5 seconds each time it reaches zero.
        /// </summary>
        private float m_randFireworkCounter;

        /// <summary>
        /// Readiness gate. The first action of the LogicSet waits for this property, OnEnter sets
        /// it false, and Update sets it true once enough player stat updates have been counted.
        /// Until then the sequence does not start and the floor does not scroll.
        /// </summary>
        public bool n_DataReady { get; set; }

        /// <summary>
        /// Opacity of the full-screen black quad drawn last in Draw: 0 hides it and 1 covers the
        /// screen. RunPromEnd3 sets it to 1 in a single step just before the screen ends.
        /// </summary>
        public float paradeBlackOverlay { get; set; }
        private float time = 0;

        /// <summary>
        /// Linear scan that returns the first card whose Active flag is false, or null when all ten
        /// are in use. PrepareStatObj uses the result without a null check.
        /// </summary>
        private ParadeStatObj GetFreeParadeStatObj()
        {
            foreach (ParadeStatObj stat in m_paradeStatsList)
            {
                if (!stat.Active)
                    return stat;
            }

            return null;
        }

        /// <summary>
        /// Public setter so the LogicSet can clear the flag by name with an argument, as in
        /// RunFunctionAction(this, "SetTimeBombsDisplayed", false).
        /// </summary>
        public void SetTimeBombsDisplayed(bool value)
        {
            m_timeBombsDisplayed = value;
        }

        /// <summary>
        /// Same role as SetTimeBombsDisplayed. The sequence calls it with false after the
        /// minitaurs' delay, which stops Update from moving the sparkers.
        /// </summary>
        public void SetSparkersDisplayed(bool value)
        {
            m_sparkersDisplayed = value;
        }

        /// <summary>
        /// Same role as the other setters. The sequence calls it just before MoveBosses.
        /// </summary>
        public void SetBlackMasksDisplayed(bool value)
        {
            m_blackMasksDisplayed = value;
        }

        /// <summary>
        /// Only sets the default song and allocates empty lists. The lists are filled in Initialize
        /// and the stat cards are created in LoadContent.
        /// </summary>
        public Cutscene_W01_Parade(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.Parade;
            m_playerList = new List<BrawlerContainerObj>();
            m_hopliteList = new List<EnemyObj>();
            m_sparkerList = new List<EnemyObj>();
            m_minitaursList = new List<EnemyObj>();
            m_artilleristsList = new List<EnemyObj>();
            m_grenadiersList = new List<EnemyObj>();
            m_spinnersList = new List<EnemyObj>();
            m_buffersList = new List<EnemyObj>();
            m_snipersList = new List<EnemyObj>();
            m_bruteList = new List<EnemyObj>();
            m_shieldKnightList = new List<EnemyObj>();
            m_lycaonList = new List<EnemyObj>();
            m_timeBombList = new List<EnemyObj>();
            m_leechList = new List<EnemyObj>();
            m_blackMaskList = new List<EnemyObj>();
            m_hexxerList = new List<EnemyObj>();
            m_keyList = new List<EnemyObj>();
            m_mgTurretList = new List<EnemyObj>();
            m_bossList = new List<EnemyObj>();

            m_paradeStatsList = new List<ParadeStatObj>();

            m_balloonList = new List<BrawlerContainerObj>();
            m_confettiList = new List<SpriteObj>();

            m_bgObjsList = new List<GameObj>();
            m_addedBGObjsList = new List<GameObj>();
        }

        /// <summary>
        /// Coroutine loader that yields after each unit of work so the loader can spread it over
        /// frames. It loads the credits spritesheet, records its path with the screen manager,
        /// builds ten inactive stat cards, then runs the base loader.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            foreach (object obj in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, "art//misc//creditsspritesheet"))
            {
                yield return null;
            }

            Game.ScreenManager.AddLoadedSpritesheetPath("art//misc//creditsspritesheet");

            // Ten cards is the pool's upper bound. MoveBosses asks for six at once, and cards from
            // earlier groups only come back after they pass the right of the camera.
            for (int i = 0; i < 10; i++)
            {
                ParadeStatObj statObj = new ParadeStatObj();
                statObj.Active = false;
                statObj.LoadContent();
                // New cards start inactive and parked above the view. PrepareStatObj activates
                // them later and the caller assigns a target.
                statObj.Y = -100;
                statObj.forceWholeMovements = true;
                statObj.forceDraw = true;
                m_paradeStatsList.Add(statObj);
                yield return null;
            }

            // The base loader runs last and is also enumerated with a yield at each step, so the
            // whole load stays spread across frames.
            foreach (object obj in base.LoadContent())
            {
                yield return null;
            }
            yield break;
        }

        // Special memory management for enemies in parade
        private void InitializeEnemyList(List<EnemyObj> enemyList)
        {
            foreach (EnemyObj enemy in enemyList)
            {
                enemy.ForceInitializeData();
                enemy.AnimationSpeed = 1.0f / 15;
                enemy.Active = true;

                // Put in as-needed basis
                if (enemy is Enemy_ShieldKnight_Basic ||
                    enemy is Enemy_Sniper_Basic)
                {
                    foreach (object obj in enemy.LoadContent()) { }
                }

                enemy.Visible = true;
                enemy.hasShadow = true;
                enemy.isPixelSprite = true;

                enemy.PlayAnimation("RunStart", "RunEnd", true);

                // The draw layer is computed once from the shadow's Y and then locked. The marches
                // only change X, so the depth order decided here lasts for the whole parade.
                enemy.Layer = getLayerValue(enemy.shadowPosition.Y);
                enemy.lockLayer = true;
                enemy.forceDraw = false;

                // Custom sounds
                switch ((EnemyType)enemy.objType)
                {
                    case EnemyType.Boss_Minotaur:
                        enemy.AnimationSpeed = 0.1f;
                        m_menoetiusWalkFrameSound = new FrameSound(enemy, new int[] { 22, 27 },
                            "event:/SFX/Enemies/Bosses/Minotaur/sfx_boss_minotaur_walk");
                        break;
                    case EnemyType.Boss_Turtle:
                        m_coeusWalkFrameSound = new FrameSound(enemy, new int[] { 19, 25 },
                            "event:/SFX/Enemies/Bosses/Turtle/sfx_boss_turtle_walk");
                        break;
                    case EnemyType.Boss_Scorpion:
                        enemy.GoToFrame(16);
                        m_lelantosWalkFrameSound = new FrameSound(enemy, new int[] { 15, 18, 20 },
                            "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_step");
                        break;
                    case EnemyType.Boss_Prometheus:
                        m_prometheusWalkSound = new FrameSound(enemy, new int[] { 11, 15 },
                            "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");
                        break;
                    case EnemyType.Boss_Minotaur_Advanced:
                        break;
                    case EnemyType.Boss_Scorpion_Advanced:
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the scene in four steps: sorts layer objects into the lists, sets up players,
        /// balloons and confetti, prepares every enemy list, then records the parade timeline.
        /// After base.Initialize it collects the scrolling background objects.
        /// </summary>
        public override void Initialize()
        {
            // Add the different layers we want, depending on the entry type
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layerList = m_layerArray[i];

                switch (layerList.layerID)
                {
                    // Hoplites
                    case 10:
                        // Each cast is a direct cast, so an object of the wrong type in one of
                        // these layers throws InvalidCastException while the screen is
                        // initializing.
                        for (int j = 0; j < layerList.count; j++)
                            m_hopliteList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Sparkers
                    case 11:
                        for (int j = 0; j < layerList.count; j++)
                            m_sparkerList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Minitaurs
                    case 12:
                        for (int j = 0; j < layerList.count; j++)
                            m_minitaursList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Artillerists
                    case 13:
                        for (int j = 0; j < layerList.count; j++)
                            m_artilleristsList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Snipers
                    case 14:
                        for (int j = 0; j < layerList.count; j++)
                            m_snipersList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Brutes
                    case 15:
                        for (int j = 0; j < layerList.count; j++)
                            m_bruteList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Hexxers
                    case 16:
                        for (int j = 0; j < layerList.count; j++)
                            m_hexxerList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Spinners
                    case 17:
                        for (int j = 0; j < layerList.count; j++)
                            m_spinnersList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Shield Knights
                    case 18:
                        for (int j = 0; j < layerList.count; j++)
                            m_shieldKnightList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Time Bombs
                    case 19:
                        for (int j = 0; j < layerList.count; j++)
                            m_timeBombList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Grenadiers
                    case 20:
                        for (int j = 0; j < layerList.count; j++)
                            m_grenadiersList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Leeches
                    case 21:
                        for (int j = 0; j < layerList.count; j++)
                            m_leechList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Black Masks
                    case 22:
                        for (int j = 0; j < layerList.count; j++)
                            m_blackMaskList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Buffers
                    case 23:
                        for (int j = 0; j < layerList.count; j++)
                            m_buffersList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Lycaons
                    case 24:
                        for (int j = 0; j < layerList.count; j++)
                            m_lycaonList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Keys
                    case 25:
                        for (int j = 0; j < layerList.count; j++)
                            m_keyList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // MG Turrers
                    case 26:
                        for (int j = 0; j < layerList.count; j++)
                            m_mgTurretList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Bosses
                    case 27:
                        for (int j = 0; j < layerList.count; j++)
                            m_bossList.Add((EnemyObj)layerList.values[j]);
                        break;
                    // Players
                    case 28:
                        for (int j = 0; j < layerList.count; j++)
                        {
                            BrawlerContainerObj player = (BrawlerContainerObj)layerList.values[j];
                            // Exact, case-sensitive Name comparisons. A player whose name matches
                            // none of the four is still added to m_playerList and marches, but no
                            // cameo can use it.
                            if (player.Name == "Fighter")
                                m_fighter = player;
                            if (player.Name == "Tank")
                                m_tank = player;
                            if (player.Name == "Sniper")
                                m_sniper = player;
                            if (player.Name == "Engineer")
                                m_engineer = player;
                            m_playerList.Add(player);
                        }
                        break;
                    // Balloons
                    case 29:
                        for (int j = 0; j < layerList.count; j++)
                            m_balloonList.Add((BrawlerContainerObj)layerList.values[j]);
                        break;
                    // Confetti
                    case 30:
                        for (int j = 0; j < layerList.count; j++)
                            m_confettiList.Add((SpriteObj)layerList.values[j]);
                        break;

                }
            }

            // Initialize shadows
            foreach (BrawlerContainerObj player in m_playerList)
            {
                player.isPixelSprite = true;

                player.hasShadow = true;
                player.shadowWidth = player.SpriteBounds.Width;
                player.shadowYOffset = player.AbsBounds.Bottom - player.Y;

                // 1/14 is about 0.071, slightly faster than the 1/15 given to enemies. The looping
                // "RunMusic" range plays for the whole march.
                player.AnimationSpeed = 1.0f / 14;
                player.PlayAnimation("RunMusicStart", "RunMusicEnd", true);
            }

            // Initialize balloons
            foreach (BrawlerContainerObj balloon in m_balloonList)
            {
                balloon.isPixelSprite = true;

                balloon.AnimationSpeed = 0.1f;
                balloon.PlayAnimation(true);

                // Each balloon gets a random scale of 2 to 3. TurnSpeed is used as its speed, 40
                // to 100 units per second, and Heading has X between -0.5 and 0.5 and Y = -1, so
                // Update moves it upward. Heading is not normalized: with (0.5, -1) and speed 80
                // the balloon moves (40, -80) per second.
                balloon.Scale = new Vector2(RNG.get(712).RandomFloat(2, 3));
                balloon.TurnSpeed = RNG.get(713).RandomFloat(40, 100);
                balloon.Heading = new Vector2(RNG.get(714).RandomFloat(-0.5f, 0.5f), -1);
            }

            // Initialize confetti
            foreach (SpriteObj confetti in m_confettiList)
            {
                confetti.AnimationSpeed = 0.1f;
                confetti.PlayAnimation(true);

                // Confetti works like the balloons but with Heading.Y = +1, so it falls. Its scale
                // range is wider, 1 to 4.
                confetti.Scale = new Vector2(RNG.get(715).RandomFloat(1, 4));
                confetti.TurnSpeed = RNG.get(716).RandomFloat(40, 100);
                confetti.Heading = new Vector2(RNG.get(717).RandomFloat(-0.5f, 0.5f), 1);
            }

            // Sound stuff
            m_fighterWalkFrameSound = new FrameSound(m_fighter, new int[] { 255, 260, 265, 270 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");
            m_tankWalkFrameSound = new FrameSound(m_fighter, new int[] { 253, 258, 263, 268 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");
            m_sniperWalkFrameSound = new FrameSound(m_fighter, new int[] { 248, 253, 258, 263 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");
            m_engineerWalkFrameSound = new FrameSound(m_fighter, new int[] { 250, 255, 260, 265 }, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");

            // The crawl helper uses the player sniper and the frame found from the "CrawlStart"
            // label. That animation only plays after RunSniperCrawl starts it.
            m_sniperCrawlFrameSound = new FrameSound(m_sniper, m_sniper.GetFrameFromLabel("CrawlStart"), "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_crawl");

            // Every enemy list goes through the same setup. These calls must run before the
            // timeline starts, because the Move* methods expect enemies that are already visible,
            // running and layered, and InitializeEnemyList is also where the boss step-sound
            // fields get set.
            InitializeEnemyList(m_hopliteList);
            InitializeEnemyList(m_sparkerList);
            InitializeEnemyList(m_minitaursList);
            InitializeEnemyList(m_snipersList);
            InitializeEnemyList(m_buffersList);
            InitializeEnemyList(m_hexxerList);
            InitializeEnemyList(m_bruteList);
            InitializeEnemyList(m_leechList);
            InitializeEnemyList(m_blackMaskList);
            InitializeEnemyList(m_grenadiersList);
            InitializeEnemyList(m_lycaonList);
            InitializeEnemyList(m_shieldKnightList);
            InitializeEnemyList(m_spinnersList);
            InitializeEnemyList(m_keyList);
            InitializeEnemyList(m_mgTurretList);
            InitializeEnemyList(m_timeBombList);
            InitializeEnemyList(m_artilleristsList);
            InitializeEnemyList(m_bossList);

            // The base setup runs after the lists are filled. The background loops below read
            // gameLayerIndex, which this code never assigns, so they rely on it being set by then.
            base.Initialize();

            // Cutscene code
            LogicSet.Begin(m_cutsceneLS);

            // Enable Cutscene
            LogicSet.Add(new PropertyValueReachedAction(this, "n_DataReady", Convert.ToSingle(true)));

            // Players
            LogicSet.Add(new RunFunctionAction(this, "MovePlayers"));
            LogicSet.Add(new DelayAction(2));

            // Hoplites
            LogicSet.Add(new RunFunctionAction(this, "MoveHoplites"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 2));

            // Sparkers
            LogicSet.Add(new RunFunctionAction(this, "MoveSparkers"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 1));

            // Minitaurs
            LogicSet.Add(new RunFunctionAction(this, "MoveMinitaurs"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 4));
            // Runs as the artillerists start. From here Update stops moving the sparkers, which by
            // then have walked past.
            LogicSet.Add(new RunFunctionAction(this, "SetSparkersDisplayed", false));

            // Artillerists
            LogicSet.Add(new RunFunctionAction(this, "MoveArtillerists"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 3.5f));

            // MG Turret
            LogicSet.Add(new RunFunctionAction(this, "MoveMGTurrets"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 2.5f));

            // Brutes
            LogicSet.Add(new RunFunctionAction(this, "MoveBrutes"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 3.5f));

            // Spinners
            LogicSet.Add(new RunFunctionAction(this, "MoveSpinners"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 3f));

            // Leeches
            LogicSet.Add(new RunFunctionAction(this, "MoveLeeches"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 3));

            // Grenadiers
            LogicSet.Add(new RunFunctionAction(this, "MoveGrenadiers"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 4));

            // Buffers
            LogicSet.Add(new RunFunctionAction(this, "MoveBuffers"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 4));

            // Snipers
            LogicSet.Add(new RunFunctionAction(this, "MoveSnipers"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 4));

            // Shield Knights
            LogicSet.Add(new RunFunctionAction(this, "MoveShieldKnights"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 3.5f));

            // Time Bombs
            LogicSet.Add(new RunFunctionAction(this, "MoveTimeBombs"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 5f));
            LogicSet.Add(new RunFunctionAction(this, "MoveHexxers"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 1));
            // Time-bomb bobbing stops at the same point the lycaons start, 11 seconds after the
            // hexxers. The hexxers are queued inside the time-bomb block without a flag of their
            // own.
            LogicSet.Add(new RunFunctionAction(this, "SetTimeBombsDisplayed", false));

            // Lycaons
            LogicSet.Add(new RunFunctionAction(this, "MoveLycaons"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 10));

            // Black Masks
            LogicSet.Add(new RunFunctionAction(this, "MoveBlackMasks"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 3.5f));
            LogicSet.Add(new RunFunctionAction(this, "MoveKeys"));
            LogicSet.Add(new DelayAction(PLAYER_WALK_DURATION + 5));
            // Black-mask bobbing stops just before the bosses. The keys were queued 3.5 seconds
            // after the black masks, as part of the same block.
            LogicSet.Add(new RunFunctionAction(this, "SetBlackMasksDisplayed", false));

            // Bosses
            LogicSet.Add(new RunFunctionAction(this, "MoveBosses"));
            LogicSet.End();

            // Cache all moving BG objs
            int playerLayerIndex = 0;
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList playerList = m_layerArray[i];
                if (playerList.layerID == 28)
                {
                    playerLayerIndex = i;
                    break;
                }
            }

            // All before players in layer needs to move
            for (int i = 0; i < gameLayerIndex; i++)
            {
                LayerList list = m_layerArray[i];
                float popBackMovement = list.parallaxX;
                for (int j = 0; j < list.count; j++)
                {
                    GameObj obj = list.values[j];
                    // HeadingX is overwritten here, so scenery objects must not use it for
                    // anything else. With parallaxX = 0.5 the object drifts left at 5 units per
                    // second, and with parallaxX = 1 it stays still.
                    obj.HeadingX = popBackMovement;
                    m_bgObjsList.Add(obj);
                }
            }

            for (int i = gameLayerIndex + 1; i < playerLayerIndex; i++)
            {
                LayerList list = m_layerArray[i];
                float popBackMovement = list.parallaxX;
                for (int j = 0; j < list.count; j++)
                {
                    GameObj obj = list.values[j];
                    obj.HeadingX = popBackMovement;
                    m_bgObjsList.Add(obj);
                }
            }
        }

        /// <summary>
        /// Adds an actor to the full-rate scroll list, so it drifts left at 10 units per second
        /// while it stands still. Adding the same actor twice is ignored, so nested add and remove
        /// calls from chained Run* methods cannot double its drift.
        /// </summary>
        public void AddBGObj(GameObj obj)
        {
            if (!m_addedBGObjsList.Contains(obj))
            {
                m_addedBGObjsList.Add(obj);
            }
        }

        /// <summary>
        /// Takes an actor back out of the scroll list, usually just before it starts its own tween.
        /// Removing an actor that is not in the list does nothing, which lets RunBufferHorn and
        /// RunLycaonLeap call it before their first add.
        /// </summary>
        public void RemoveBGObj(GameObj obj)
        {
            if (m_addedBGObjsList.Contains(obj))
            {
                m_addedBGObjsList.Remove(obj);
            }
        }

        /// <summary>
        /// Entry: clears the readiness gate, lets the network set the time scale, and sends each
        /// local player's stats through Net.Master.ParadeStats, counting each one in
        /// Net.numPlayerStatsUpdatedParade. Update compares that count with the number of active
        /// players.
        /// </summary>
        public override void OnEnter()
        {
            n_DataReady = false;

            Net.AcceptTimeScale = true;

            // Send my stats
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                if (player.IsLocal())
                {
                    Net.numPlayerStatsUpdatedParade++;
                    Net.Master.ParadeStats(player);
                }
            }

            // First firework countdown, between 0.5 and 5 seconds.
            m_randFireworkCounter = RNG.get(718).RandomFloat(0.5f, 5);

            base.OnEnter();

            // Set after base.OnEnter, so whatever value the base entry gives borderOpacityTween is
            // replaced with 0.
            borderOpacityTween = 0;
        }

        /// <summary>
        /// Starts every player walking at the same time: X grows by 1500 over 10 seconds with no
        /// easing.
        /// </summary>
        public void MovePlayers()
        {
            foreach (BrawlerContainerObj player in m_playerList)
            {
                Tweener.Tween.By(player, PLAYER_WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);
            }
        }

        /// <summary>
        /// Hoplite cards. Four of them are bound by fixed list positions (0, 3, 5 and 6) instead of
        /// tags, so the hoplite layer must hold at least seven objects in that order. The Miniboss2
        /// card finds its target by the "StatsObj5" tag in the loop.
        /// </summary>
        public void MoveHoplites()
        {
            ParadeStatObj hopliteStatsB = PrepareStatObj("LOC_ID_NAME_HOPLITE_B_1", EnemyType.Enemy_Hoplite_Basic);
            hopliteStatsB.target = m_hopliteList[0];
            // Negative targetOffsetX values shift the card left of its target. Update sets the
            // offset back to 0 when the card is recycled.
            hopliteStatsB.targetOffsetX = -50;

            ParadeStatObj hopliteStatsA = PrepareStatObj("LOC_ID_NAME_HOPLITE_A_1", EnemyType.Enemy_Hoplite_Advanced);
            hopliteStatsA.target = m_hopliteList[3];

            ParadeStatObj hopliteStatsE = PrepareStatObj("LOC_ID_NAME_HOPLITE_E_1", EnemyType.Enemy_Hoplite_Expert);
            hopliteStatsE.target = m_hopliteList[5];

            ParadeStatObj hopliteStatsM = PrepareStatObj("LOC_ID_NAME_HOPLITE_MB_1", EnemyType.Enemy_Hoplite_Miniboss);
            hopliteStatsM.target = m_hopliteList[6];
            hopliteStatsM.targetOffsetX = -50;

            ParadeStatObj hopliteStatsM2 = PrepareStatObj("LOC_ID_NAME_HOPLITE_MB_1", EnemyType.Enemy_Hoplite_Miniboss2);
            for (int i = 0; i < m_hopliteList.Count; i++)
            {
                EnemyObj hoplite = m_hopliteList[i];
                switch(hoplite.Tag)
                {
                    case "StatsObj5":
                        hopliteStatsM2.target = hoplite;
                        break;
                }

                // Tiers march with start delays of 0, 3, 6 and 9 seconds, so each tier is about
                // 450 units behind the one before it at 150 units per second. The same pattern
                // runs through most of the Move* methods.
                switch ((EnemyType)hoplite.objType)
                {
                    case EnemyType.Enemy_Hoplite_Basic:
                        // Only the first basic hoplite does the trick: it dodges with a sound at 2
                        // seconds, runs again at 4, dodges at 6 and runs at 8, while its 10-second
                        // march goes on underneath.
                        if (i == 0)
                        {
                            Tweener.Tween.RunFunction(2f, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Hoplite/Roll/sfx_enemy_hoplite_dodge", hoplite, false, false);
                            Tweener.Tween.RunFunction(2f, hoplite, "PlayAnimation", "DodgeStart", "DodgeEnd", true, false);

                            Tweener.Tween.RunFunction(4f, hoplite, "PlayAnimation", "RunStart", "RunEnd", true, false);

                            Tweener.Tween.RunFunction(6f, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Hoplite/Roll/sfx_enemy_hoplite_dodge", hoplite, false, false);
                            Tweener.Tween.RunFunction(6f, hoplite, "PlayAnimation", "DodgeStart", "DodgeEnd", true, false);

                            Tweener.Tween.RunFunction(8f, hoplite, "PlayAnimation", "RunStart", "RunEnd", true, false);
                        }

                        Tweener.Tween.By(hoplite, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Hoplite_Advanced:
                        Tweener.Tween.By(hoplite, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 3, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Hoplite_Expert:
                        Tweener.Tween.By(hoplite, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 6, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Hoplite_Miniboss:
                        // Miniboss hoplites past index 6 play the run range backwards, from RunEnd
                        // to RunStart.
                        if (i > 6)
                            hoplite.PlayAnimation("RunEnd", "RunStart", true);

                        Tweener.Tween.By(hoplite, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 9, "X", WALK_DISTANCE);
                        break;
                }
            }
        }

        /// <summary>
        /// Sparker group. Only list index 0 (basic) and index 13 (miniboss) are tweened in X. The
        /// other basic and miniboss sparkers are placed around those two every frame by Update,
        /// which this method switches on by setting m_sparkersDisplayed.
        /// </summary>
        public void MoveSparkers()
        {
            m_sparkersDisplayed = true;

            ParadeStatObj sparkerStatsB = PrepareStatObj("LOC_ID_NAME_SPARKER_B_1", EnemyType.Enemy_Sparker_Basic);
            ParadeStatObj sparkerStatsA = PrepareStatObj("LOC_ID_NAME_SPARKER_A_1", EnemyType.Enemy_Sparker_Advanced);
            ParadeStatObj sparkerStatsE = PrepareStatObj("LOC_ID_NAME_SPARKER_E_1", EnemyType.Enemy_Sparker_Expert);
            ParadeStatObj sparkerStatsM = PrepareStatObj("LOC_ID_NAME_SPARKER_MB_1", EnemyType.Enemy_Sparker_Miniboss);

            for (int i = 0; i < m_sparkerList.Count; i++)
            {
                EnemyObj sparker = m_sparkerList[i];

                switch(sparker.Tag)
                {
                    case "StatsObj1":
                        sparkerStatsB.target = sparker;
                        break;
                    case "StatsObj2":
                        sparkerStatsA.target = sparker;
                        break;
                    case "StatsObj3":
                        sparkerStatsE.target = sparker;
                        break;
                    case "StatsObj4":
                        sparkerStatsM.target = sparker;
                        break;
                }

                switch ((EnemyType)sparker.objType)
                {
                    case EnemyType.Enemy_Sparker_Basic:
                        if (i == 0)
                        {
                            // Index 0 carries the looping charge sound. It is stopped with a
                            // fade-out at 10 seconds, when the march ends.
                            PlaySparkerSFX(sparker);
                            Tweener.Tween.By(sparker, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);
                            Tweener.Tween.RunFunction(WALK_DURATION, this, "StopSparkerSFX", STOP_MODE.ALLOWFADEOUT);
                        }
                        else
                        {
                            // Starting angle for the satellites at indexes 1 to 8: 45, 90, … 360,
                            // which is eight evenly spaced points, with 360 sitting where 0 would.
                            // Update then adds 30 per second.
                            sparker.Orientation = 45 * i;
                        }
                        break;
                    case EnemyType.Enemy_Sparker_Advanced:
                        Tweener.Tween.By(sparker, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 3, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Sparker_Expert:
                        Tweener.Tween.By(sparker, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 6, "X", WALK_DISTANCE);

                        // Expert sparkers bob jumpAnchorOffsetY between 50 and 0 every 2 seconds,
                        // from 6 to 18 seconds, each swing eased in and out. The 6-second delays
                        // line them up with the start of their march.
                        Tweener.Tween.To(sparker, 2, Tweener.Ease.Quad.EaseInOut, "delay", 6, "jumpAnchorOffsetY", 50);
                        Tweener.Tween.To(sparker, 2, Tweener.Ease.Quad.EaseInOut, "delay", 8, "jumpAnchorOffsetY", 0);
                        Tweener.Tween.To(sparker, 2, Tweener.Ease.Quad.EaseInOut, "delay", 10, "jumpAnchorOffsetY", 50);
                        Tweener.Tween.To(sparker, 2, Tweener.Ease.Quad.EaseInOut, "delay", 12, "jumpAnchorOffsetY", 0);
                        Tweener.Tween.To(sparker, 2, Tweener.Ease.Quad.EaseInOut, "delay", 14, "jumpAnchorOffsetY", 50);
                        Tweener.Tween.To(sparker, 2, Tweener.Ease.Quad.EaseInOut, "delay", 16, "jumpAnchorOffsetY", 0);
                        break;
                    case EnemyType.Enemy_Sparker_Miniboss:
                        // Only the miniboss at index 13 walks. The other minibosses get a starting
                        // angle of 45 * i and are placed around index 13 by Update.
                        if (i == 13)
                        {
                            Tweener.Tween.By(sparker, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 9, "X", WALK_DISTANCE);
                        }
                        else
                        {
                            sparker.Orientation = 45 * i;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Keeps one charge-sound instance: any earlier one is stopped before the new handle is
        /// stored.
        /// </summary>
        public void PlaySparkerSFX(GameObj source)
        {
            StopSparkerSFX();
            m_sparkerSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Sparker/sfx_enemy_sparker_attack_prep", source, true, false);
        }

        /// <summary>
        /// The fade-out default is repeated explicitly in the scheduled calls, because RunFunction
        /// passes its argument list as given.
        /// </summary>
        public void StopSparkerSFX(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_sparkerSFX, stopMode);
        }

        /// <summary>
        /// Minitaur group. A basic minitaur walks 750 units in 5 seconds (150 units per second),
        /// stops and stands, joins the scroll list at 5 seconds so it drifts with the floor, and
        /// starts its dash at 6 seconds through PlayMinitaurRun.
        /// </summary>
        public void MoveMinitaurs()
        {
            ParadeStatObj minitaurStatsB = PrepareStatObj("LOC_ID_NAME_MINITAUR_B_1", EnemyType.Enemy_Minitaur_Basic);
            ParadeStatObj minitaurStatsA = PrepareStatObj("LOC_ID_NAME_MINITAUR_A_1", EnemyType.Enemy_Minitaur_Advanced);
            ParadeStatObj minitaurStatsE = PrepareStatObj("LOC_ID_NAME_MINITAUR_E_1", EnemyType.Enemy_Minitaur_Expert);
            minitaurStatsE.targetOffsetX = -30;
            ParadeStatObj minitaurStatsM = PrepareStatObj("LOC_ID_NAME_MINITAUR_MB_1", EnemyType.Enemy_Minitaur_Miniboss);
            minitaurStatsM.targetOffsetX = -30;

            for (int i = 0; i < m_minitaursList.Count; i++)
            {
                EnemyObj minitaur = m_minitaursList[i];
                switch (minitaur.Tag)
                {
                    case "StatsObj1":
                        minitaurStatsB.target = minitaur;
                        break;
                    case "StatsObj2":
                        minitaurStatsA.target = minitaur;
                        break;
                    case "StatsObj3":
                        minitaurStatsE.target = minitaur;
                        break;
                    case "StatsObj4":
                        minitaurStatsM.target = minitaur;
                        break;
                }

                switch ((EnemyType)minitaur.objType)
                {
                    case EnemyType.Enemy_Minitaur_Basic:
                        Tweener.Tween.By(minitaur, 5, Tweener.Tween.EaseNone, "X", 750);
                        Tweener.Tween.RunFunction(5, minitaur, "PlayAnimation", "StandStart", "StandEnd", true, false);

                        Tweener.Tween.RunFunction(5, this, "AddBGObj", minitaur);
                        Tweener.Tween.RunFunction(6, this, "PlayMinitaurRun", minitaur);
                        break;
                    case EnemyType.Enemy_Minitaur_Advanced:
                        Tweener.Tween.By(minitaur, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 5, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Minitaur_Expert:
                        minitaur.AnimationSpeed = 0.05f;
                        if (i == 5)
                        {
                            // The expert at index 5 loops its shooting animation and gets 90 shot
                            // sounds spaced 0.1 seconds apart, from 8 seconds to 16.9 seconds,
                            // which covers most of its march that starts at 8. The expert at index
                            // 6 loops a different attack.
                            for (int j = 0; j < 90; j++)
                            {
                                Tweener.Tween.RunFunction(8 + j * 0.1f, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_shot", minitaur, false, false);
                            }

                            minitaur.PlayAnimation("Attack2LoopAStart", "Attack2LoopBEnd", true);
                        }
                        else if (i == 6)
                        {
                            minitaur.PlayAnimation("Attack1ActionStart", "Attack1ActionEnd", true);
                        }

                        Tweener.Tween.By(minitaur, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 8, "X", WALK_DISTANCE);
                        // Every expert gets a dash-prep sound at 9 seconds, one second into its
                        // march.
                        Tweener.Tween.RunFunction(9, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_dash_prep", minitaur, false, false);

                        break;
                    case EnemyType.Enemy_Minitaur_Miniboss:
                        // Only the miniboss at index 8 plays the attack loop at half speed. Every
                        // miniboss gets a dash-prep sound at 12 seconds, one second after the
                        // 11-second start of its march.
                        if (i == 8)
                        {
                            minitaur.AnimationSpeed = 0.05f;
                            minitaur.PlayAnimation("Attack1ActionStart", "Attack1ActionEnd", true);
                        }

                        Tweener.Tween.RunFunction(12, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_dash_prep", minitaur, false, false);
                        Tweener.Tween.By(minitaur, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 11, "X", WALK_DISTANCE);
                        break;
                }
            }
        }

        /// <summary>
        /// First step of the basic minitaur's dash: half speed, prep sound, then the tell animation
        /// plays once and hands over to PlayMinitaurRun2 when it ends.
        /// </summary>
        public void PlayMinitaurRun(EnemyObj minitaur)
        {
            minitaur.AnimationSpeed = 0.05f;

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_dash_prep", minitaur, false, false);

            minitaur.PlayAnimationThenFunction("Attack1TellStart", "Attack1TellEnd", this, "PlayMinitaurRun2", minitaur);
        }

        /// <summary>
        /// Second step: the minitaur leaves the scroll list so the drift stops before it moves on
        /// its own, plays the dash sound, and covers 750 units in 3 seconds (250 units per second),
        /// faster than the march.
        /// </summary>
        public void PlayMinitaurRun2(EnemyObj minitaur)
        {
            RemoveBGObj(minitaur);
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_dash", minitaur, true, false);

            minitaur.PlayAnimation("Attack1ActionStart", "Attack1ActionEnd", true);
            Tweener.Tween.By(minitaur, 3.0f, Tweener.Tween.EaseNone, "X", 750);
        }

        /// <summary>
        /// Artillerist group. The advanced tier walks 750 units over 5 seconds after a 2-second
        /// delay, so it arrives at 7 seconds. There it joins the scroll list, shows a speech bubble
        /// and loops its attack; at 9 seconds it leaves the list and runs on through
        /// PlayArtilleristRun.
        /// </summary>
        public void MoveArtillerists()
        {
            ParadeStatObj artilleristStatsB = PrepareStatObj("LOC_ID_NAME_ARTILLERIST_B_1", EnemyType.Enemy_Artillerist_Basic);
            ParadeStatObj artilleristStatsA = PrepareStatObj("LOC_ID_NAME_ARTILLERIST_A_1", EnemyType.Enemy_Artillerist_Advanced);
            ParadeStatObj artilleristStatsE = PrepareStatObj("LOC_ID_NAME_ARTILLERIST_E_1", EnemyType.Enemy_Artillerist_Expert);
            ParadeStatObj artilleristStatsM = PrepareStatObj("LOC_ID_NAME_ARTILLERIST_MB_1", EnemyType.Enemy_Artillerist_Miniboss);

            for (int i = 0; i < m_artilleristsList.Count; i++)
            {
                EnemyObj artillerist = m_artilleristsList[i];
                switch (artillerist.Tag)
                {
                    case "StatsObj1":
                        artilleristStatsB.target = artillerist;
                        break;
                    case "StatsObj2":
                        artilleristStatsA.target = artillerist;
                        break;
                    case "StatsObj3":
                        artilleristStatsE.target = artillerist;
                        break;
                    case "StatsObj4":
                        artilleristStatsM.target = artillerist;
                        break;
                }

                switch ((EnemyType)artillerist.objType)
                {
                    case EnemyType.Enemy_Artillerist_Basic:
                        Tweener.Tween.By(artillerist, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Artillerist_Advanced:
                        Tweener.Tween.By(artillerist, WALK_DURATION / 2, Tweener.Tween.EaseNone, "delay", 2, "X", 750);

                        Tweener.Tween.RunFunction(7, this, "AddBGObj", artillerist);
                        Tweener.Tween.RunFunction(7, artillerist, "SpawnSpeechBubble");
                        Tweener.Tween.RunFunction(7, artillerist, "PlayAnimation", "Attack1LoopStart", "Attack1LoopEnd", true, false);

                        Tweener.Tween.RunFunction(9, this, "PlayArtilleristRun", artillerist);
                        Tweener.Tween.RunFunction(9, this, "RemoveBGObj", artillerist);
                        break;
                    case EnemyType.Enemy_Artillerist_Expert:
                        Tweener.Tween.By(artillerist, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 7, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Artillerist_Miniboss:
                        // The second-to-last entry in the list, if it is a miniboss, dodges in a
                        // loop with 10 dodge sounds 0.75 seconds apart, from 11 to 17.75 seconds.
                        // The other minibosses lose their shadows.
                        if (i == m_artilleristsList.Count - 2)
                        {
                            for (int j = 0; j < 10; j++)
                            {
                                Tweener.Tween.RunFunction(11 + j * 0.75f, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Hoplite/Roll/sfx_enemy_hoplite_dodge", artillerist, false, false);
                            }

                            artillerist.PlayAnimation("DodgeStart", "DodgeEnd", true);
                        }
                        else
                        {
                            artillerist.hasShadow = false;
                        }

                        Tweener.Tween.By(artillerist, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 10, "X", WALK_DISTANCE);
                        break;
                }
            }
        }

        /// <summary>
        /// Restarts the run, removes the speech bubble and moves 750 units in 5 seconds. The `as`
        /// cast means the object must be an Enemy_Artillerist_Basic or derive from it.
        /// </summary>
        public void PlayArtilleristRun(EnemyObj artillerist)
        {
            artillerist.PlayAnimation("RunStart", "RunEnd", true);
            (artillerist as Enemy_Artillerist_Basic).DestroySpeechBubble();
            Tweener.Tween.By(artillerist, 5.0f, Tweener.Tween.EaseNone, "X", 750);
        }

        /// <summary>
        /// Brute group. The basic brute carries the looping move sound until 8 seconds. The
        /// advanced brute walks half a march and then jumps through RunBruteJump. The miniboss
        /// falls in from 2500 units up, over 4 seconds starting at 9, while moving 750, and lands
        /// through RunBruteLand.
        /// </summary>
        public void MoveBrutes()
        {
            ParadeStatObj stats0 = PrepareStatObj("LOC_ID_NAME_GIANTBRUTE_B_1", EnemyType.Enemy_GiantBrute_Basic);
            stats0.targetOffsetX = -100;
            ParadeStatObj stats1 = PrepareStatObj("LOC_ID_NAME_GIANTBRUTE_A_1", EnemyType.Enemy_GiantBrute_Advanced);
            ParadeStatObj stats2 = PrepareStatObj("LOC_ID_NAME_GIANTBRUTE_E_1", EnemyType.Enemy_GiantBrute_Expert);
            ParadeStatObj stats3 = PrepareStatObj("LOC_ID_NAME_GIANTBRUTE_MB_1", EnemyType.Enemy_GiantBrute_Miniboss);

            for (int i = 0; i < m_bruteList.Count; i++)
            {
                EnemyObj brute = m_bruteList[i];
                switch (brute.Tag)
                {
                    case "StatsObj1":
                        stats0.target = brute;
                        break;
                    case "StatsObj2":
                        stats1.target = brute;
                        break;
                    case "StatsObj3":
                        stats2.target = brute;
                        break;
                    case "StatsObj4":
                        stats3.target = brute;
                        break;
                }

                switch ((EnemyType)brute.objType)
                {
                    case EnemyType.Enemy_GiantBrute_Basic:
                        Tweener.Tween.By(brute, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);
                        PlayBruteSFX(brute);
                        Tweener.Tween.RunFunction(8, this, "StopBruteSFX", STOP_MODE.ALLOWFADEOUT);
                        break;
                    case EnemyType.Enemy_GiantBrute_Advanced:
                        // AddEndHandlerToLastTween attaches to the tween created just before it,
                        // so RunBruteJump fires when this half march ends, at 3 + 5 = 8 seconds.
                        Tweener.Tween.By(brute, WALK_DURATION / 2, Tweener.Tween.EaseNone, "delay", 3, "X", 750);
                        Tweener.Tween.AddEndHandlerToLastTween(this, "RunBruteJump", brute);
                        break;
                    case EnemyType.Enemy_GiantBrute_Expert:
                        Tweener.Tween.By(brute, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 6, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_GiantBrute_Miniboss:
                        brute.PlayAnimation("JumpFallStart", "JumpFallEnd", true);
                        // The miniboss starts high above the ground. Its fall ends at 9 + 4 = 13
                        // seconds, and the scheduled jump-down sound plays one second before that,
                        // at 12.
                        brute.jumpAnchorOffsetY = 2500;
                        Tweener.Tween.To(brute, 4, Tweener.Tween.EaseNone, "delay", 9, "jumpAnchorOffsetY", 0);
                        Tweener.Tween.AddEndHandlerToLastTween(this, "RunBruteLand", brute);
                        Tweener.Tween.By(brute, 4, Tweener.Tween.EaseNone, "delay", 9, "X", 750);

                        Tweener.Tween.RunFunction(12, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/GiantBrute/sfx_enemy_brute_jump_down", brute, false, false);
                        break;
                }
            }
        }

        public void PlayBruteSFX(GameObj source)
        {
            StopBruteSFX();
            m_bruteSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/GiantBrute/Movement/sfx_enemy_brute_move", source, true, false);
        }

        public void StopBruteSFX(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_bruteSFX, stopMode);
        }

        /// <summary>
        /// Start of the advanced brute's jump: prep sound, it joins the scroll list so it drifts
        /// while it winds up, and the tell animation plays once before RunBruteJump2 runs.
        /// </summary>
        public void RunBruteJump(EnemyObj brute)
        {
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/GiantBrute/sfx_enemy_brute_jump_prep", brute, false, false);
            
            AddBGObj(brute);
            brute.PlayAnimation("JumpTellStart", "JumpTellEnd", false, false);
            brute.PlayAnimationThenFunction("JumpTellStart", "JumpTellEnd", this, "RunBruteJump2", brute);
        }

        /// <summary>
        /// The jump itself: sound, the brute leaves the scroll list, and it rises 1500 units over 5
        /// seconds while moving 1000 units right over 4 seconds, so it leaves the top of the view
        /// instead of landing.
        /// </summary>
        public void RunBruteJump2(EnemyObj brute)
        {
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/GiantBrute/sfx_enemy_brute_jump_up", brute, false, false);
            RemoveBGObj(brute);
            brute.PlayAnimation("JumpUpStart", "JumpUpEnd", false, false);
            Tweener.Tween.By(brute, WALK_DURATION / 2, Tweener.Tween.EaseNone, "jumpAnchorOffsetY", 1500);
            Tweener.Tween.By(brute, 4, Tweener.Tween.EaseNone, "X", 1000);
        }

        /// <summary>
        /// Landing for the falling miniboss: it rejoins the scroll list, plays the land sound and
        /// the land animation at half speed, then stays on the StunEnd to KODownEnd range. The
        /// screen shakes for 0.5 seconds and RunBruteLand2 follows 1 second later.
        /// </summary>
        public void RunBruteLand(EnemyObj brute)
        {
            AddBGObj(brute);
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/GiantBrute/sfx_enemy_brute_land", brute, false, false);

            brute.AnimationSpeed = 0.05f;
            brute.PlayAnimationThenFunction("JumpLandStart", "JumpLandExitEnd", brute, "PlayAnimation", "StunEnd", "KODownEnd", false, false);
            ShakeScreen(0.5f, new Vector2(2));

            Tweener.Tween.RunFunction(1, this, "RunBruteLand2", brute);
        }

        /// <summary>
        /// Recovery: smash sounds, a get-up animation that falls back to standing, then at 1 second
        /// a run and a 750-unit walk over 5 seconds. It leaves the scroll list at 1 second too, so
        /// the drift ends just as the walk takes over.
        /// </summary>
        public void RunBruteLand2(EnemyObj brute)
        {
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/GiantBrute/sfx_enemy_brute_smash_prep", brute, false, false);
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/GiantBrute/sfx_enemy_brute_smash_ end", brute, false, false);

            brute.AnimationSpeed = 0.1f;
            brute.PlayAnimationThenFunction("KOGetUpStart", "KOGetUpEnd", brute, "PlayAnimation", "StandStart", "StandEnd", true, false);

            Tweener.Tween.RunFunction(1, brute, "PlayAnimation", "RunStart", "RunEnd", true, false);
            Tweener.Tween.By(brute, WALK_DURATION / 2, Tweener.Tween.EaseNone, "delay", 1, "X", 750);

            Tweener.Tween.RunFunction(1, this, "RemoveBGObj", brute);
        }

        /// <summary>
        /// Grenadier group. The advanced grenadier tagged StatsObj2 is hidden and the player
        /// engineer rolls in at its position at 3 seconds. The last miniboss in the list is hidden
        /// and is thrown by the other minibosses at 13 seconds.
        /// </summary>
        public void MoveGrenadiers()
        {
            ParadeStatObj stats0 = PrepareStatObj("LOC_ID_NAME_GRENADIER_B_1", EnemyType.Enemy_Grenadier_Basic);
            ParadeStatObj stats1 = PrepareStatObj("LOC_ID_NAME_GRENADIER_A_1", EnemyType.Enemy_Grenadier_Advanced);

            ParadeStatObj stats2 = PrepareStatObj("LOC_ID_NAME_GRENADIER_E_1", EnemyType.Enemy_Grenadier_Expert);
            stats2.targetOffsetX = -50;

            ParadeStatObj stats3 = PrepareStatObj("LOC_ID_NAME_GRENADIER_MB_1", EnemyType.Enemy_Grenadier_Miniboss);

            for (int i = 0; i < m_grenadiersList.Count; i++)
            {
                EnemyObj grenadier = m_grenadiersList[i];
                switch (grenadier.Tag)
                {
                    case "StatsObj1":
                        stats0.target = grenadier;
                        break;
                    case "StatsObj2":
                        stats1.target = grenadier;
                        break;
                    case "StatsObj3":
                        stats2.target = grenadier;
                        break;
                    case "StatsObj4":
                        stats3.target = grenadier;
                        break;
                }
            
                switch ((EnemyType)grenadier.objType)
                {
                    case EnemyType.Enemy_Grenadier_Basic:
                        Tweener.Tween.By(grenadier, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Grenadier_Advanced:
                        grenadier.PlayAnimation("DodgeStart", "DodgeEnd", true);
                        Tweener.Tween.By(grenadier, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 3, "X", WALK_DISTANCE);

                        if (grenadier.Tag == "StatsObj2")
                        {
                            grenadier.Visible = false;
                            Tweener.Tween.RunFunction(3, this, "RunEngineerRoll", grenadier);
                        }

                        break;
                    case EnemyType.Enemy_Grenadier_Expert:
                        Tweener.Tween.By(grenadier, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 6, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Grenadier_Miniboss:
                        // The last entry is the one that gets thrown. It starts hidden, with no
                        // shadow and a half-speed dodge loop, until RunGrenadierThrow2 makes it
                        // visible.
                        if (i == m_grenadiersList.Count - 1)
                        {
                            grenadier.PlayAnimation("DodgeStart", "DodgeEnd", true);
                            grenadier.hasShadow = false;
                            grenadier.Visible = false;
                            grenadier.AnimationSpeed = 0.05f;
                        }
                        else
                        {
                            // Each other miniboss schedules a throw at 13 seconds, all aimed at
                            // the same last entry. By then their 750-unit walk, which starts at 8
                            // seconds and lasts 5, has just finished.
                            Tweener.Tween.RunFunction(10 + 3, this, "RunGrenadierThrow", grenadier, m_grenadiersList[m_grenadiersList.Count - 1]);
                        }

                        Tweener.Tween.By(grenadier, WALK_DURATION / 2, Tweener.Tween.EaseNone, "delay", 8, "X", 750);
                        break;
                }
            }
        }

        /// <summary>
        /// Engineer cameo: 10 roll sounds and 10 effort sounds, one of each per second from 0 to 9
        /// seconds. The engineer's current tweens are stopped so the march from MovePlayers cannot
        /// fight the new one, then it is placed on the hidden grenadier and rolls 1500 units in 10
        /// seconds.
        /// </summary>
        public void RunEngineerRoll(EnemyObj grenadier)
        {
            for (int i = 0; i < 10; i++)
            {
                Tweener.Tween.RunFunction(i * 1, GameController.soundManager, "PlayEvent", "event:/SFX/Characters/Engineer/Roll/sfx_char_eng_a_roll_normal", m_engineer, false, false);
                Tweener.Tween.RunFunction(i * 1, GameController.soundManager, "PlayEvent", "event:/Vocalizations/Characters/Engineer/Efforts/vox_char_eng_effort", m_engineer, false, false);
            }

            Tweener.Tween.StopAllContaining(m_engineer, false);
            m_engineer.Position = new Vector2(grenadier.X, grenadier.Y);
            m_engineer.PlayAnimation("DodgeStart", "DodgeEnd", true);

            Tweener.Tween.By(m_engineer, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);
        }

        /// <summary>
        /// First part of the throw: the thrower joins the scroll list and plays from
        /// Attack1TellStart up to one frame after Attack1ActionStart, then RunGrenadierThrow2 runs.
        /// </summary>
        public void RunGrenadierThrow(EnemyObj thrower, EnemyObj thrown)
        {
            AddBGObj(thrower);
            thrower.PlayAnimationThenFunction(thrower.GetFrameFromLabel("Attack1TellStart"), thrower.GetFrameFromLabel("Attack1ActionStart") + 1, this, "RunGrenadierThrow2", thrower, thrown);
        }

        /// <summary>
        /// Release: throw sound and the rest of the attack starting two frames after
        /// Attack1ActionStart. The thrown grenadier appears and moves 750 units in 1 second. After
        /// 1 second the thrower runs again, walks 750 units over 5 seconds and leaves the scroll
        /// list.
        /// </summary>
        public void RunGrenadierThrow2(EnemyObj thrower, EnemyObj thrown)
        {
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Grenadier/sfx_enemy_gren_throw", thrower, false, false);
            thrower.PlayAnimation(thrower.GetFrameFromLabel("Attack1ActionStart") + 2, thrower.GetFrameFromLabel("Attack1ActionEnd"), false, false);
            thrown.Visible = true;
            Tweener.Tween.By(thrown, 1, Tweener.Tween.EaseNone, "X", 750);
            Tweener.Tween.RunFunction(1, thrower, "PlayAnimation", "RunStart", "RunEnd", true, false);

            Tweener.Tween.By(thrower, WALK_DURATION / 2, Tweener.Tween.EaseNone, "delay", 1, "X", 750);
            Tweener.Tween.RunFunction(1, this, "RemoveBGObj", thrower);
        }

        /// <summary>
        /// Leech group. The leech tagged StatsObj1 starts the looping attack sound. Expert leeches
        /// at even list indexes loop their attack, and miniboss leeches tagged "Eye" do the same.
        /// Tier delays are 0, 3, 6 and 9 seconds.
        /// </summary>
        public void MoveLeeches()
        {
            ParadeStatObj leachStatsB = PrepareStatObj("LOC_ID_NAME_LEECH_B_1", EnemyType.Enemy_Leech_Basic);
            ParadeStatObj leachStatsA = PrepareStatObj("LOC_ID_NAME_LEECH_A_1", EnemyType.Enemy_Leech_Advanced);
            ParadeStatObj leachStatsE = PrepareStatObj("LOC_ID_NAME_LEECH_E_1", EnemyType.Enemy_Leech_Expert);
            ParadeStatObj leachStatsM = PrepareStatObj("LOC_ID_NAME_LEECH_MB_1", EnemyType.Enemy_Leech_Miniboss);

            for (int i = 0; i < m_leechList.Count; i++)
            {
                EnemyObj leech = m_leechList[i];
                switch (leech.Tag)
                {
                    case "StatsObj1":
                        leachStatsB.target = leech;
                        break;
                    case "StatsObj2":
                        leachStatsA.target = leech;
                        break;
                    case "StatsObj3":
                        leachStatsE.target = leech;
                        break;
                    case "StatsObj4":
                        leachStatsM.target = leech;
                        break;
                }

                switch ((EnemyType)leech.objType)
                {
                    case EnemyType.Enemy_Leech_Basic:
                    // An object of type Enemy_Grenadier_Basic in the leech layer takes the same
                    // path as a basic leech.
                    case EnemyType.Enemy_Grenadier_Basic:
                        if (leech.Tag == "StatsObj1")
                        {
                            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Leeches/sfx_enemy_leech_attack", leech, true, false);
                        }

                        Tweener.Tween.By(leech, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Leech_Advanced:
                        leech.PlayAnimation("Attack1ActionStart", "Attack1ActionEnd", true, false);
                        Tweener.Tween.By(leech, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 3, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Leech_Expert:
                        if (i % 2 == 0)
                            leech.PlayAnimation("Attack1ActionStart", "Attack1ActionEnd", true, false);
                        Tweener.Tween.By(leech, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 6, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Leech_Miniboss:
                        if (leech.Tag == "Eye")
                            leech.PlayAnimation("Attack1ActionStart", "Attack1ActionEnd", true, false);
                        Tweener.Tween.By(leech, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 9, "X", WALK_DISTANCE);
                        break;

                }
            }
        }

        /// <summary>
        /// Buffer group. The player tank charges in at 5.25 seconds. The advanced tier moves 1500
        /// units over about 6.67 seconds (225 units per second) after 5 seconds. The expert tier
        /// only advances in hops of 350 units at 6, 9, 12 and 15 seconds and leaves the scroll list
        /// at 20 seconds.
        /// </summary>
        public void MoveBuffers()
        {
            ParadeStatObj buffersStatsB = PrepareStatObj("LOC_ID_NAME_BUFFER_B_1", EnemyType.Enemy_Buffer_Basic);
            ParadeStatObj buffersStatsA = PrepareStatObj("LOC_ID_NAME_BUFFER_A_1", EnemyType.Enemy_Buffer_Advanced);
            ParadeStatObj buffersStatsE = PrepareStatObj("LOC_ID_NAME_BUFFER_E_1", EnemyType.Enemy_Buffer_Expert);
            buffersStatsE.targetOffsetX = -70;
            ParadeStatObj buffersStatsM = PrepareStatObj("LOC_ID_NAME_BUFFER_MB_1", EnemyType.Enemy_Buffer_Miniboss);

            Tweener.Tween.RunFunction(5.25f, this, "RunTankBufferChase");

            for (int i = 0; i < m_buffersList.Count; i++)
            {
                EnemyObj buffer = m_buffersList[i];
                switch (buffer.Tag)
                {
                    case "StatsObj1":
                        buffersStatsB.target = buffer;
                        break;
                    case "StatsObj2":
                        buffersStatsA.target = buffer;
                        break;
                    case "StatsObj3":
                        buffersStatsE.target = buffer;
                        break;
                    case "StatsObj4":
                        buffersStatsM.target = buffer;
                        break;
                }

                switch ((EnemyType)buffer.objType)
                {
                    case EnemyType.Enemy_Buffer_Basic:
                        Tweener.Tween.By(buffer, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);

                        GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Buffer/sfx_enemy_buffer_fireworks", buffer, false, false);

                        break;
                    case EnemyType.Enemy_Buffer_Advanced:
                        buffer.AnimationSpeed = 0.05f;
                        Tweener.Tween.By(buffer, WALK_DURATION / 1.5f, Tweener.Tween.EaseNone, "delay", 5, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Buffer_Expert:
                        // WALK_DURATION - 4 is 6 seconds. The later calls add 3, 6 and 9, giving
                        // hops at 6, 9, 12 and 15 seconds, each followed by a honk from
                        // RunBufferHorn2.
                        Tweener.Tween.RunFunction(WALK_DURATION - 4, this, "RunBufferHorn", buffer);
                        Tweener.Tween.RunFunction(WALK_DURATION - 4 + 3, this, "RunBufferHorn", buffer);
                        Tweener.Tween.RunFunction(WALK_DURATION - 4 + 6, this, "RunBufferHorn", buffer);
                        Tweener.Tween.RunFunction(WALK_DURATION - 4 + 9, this, "RunBufferHorn", buffer);
                        Tweener.Tween.RunFunction(WALK_DURATION + 10, this, "RemoveBGObj", buffer);
                        break;
                    case EnemyType.Enemy_Buffer_Miniboss:
                        if (buffer.Tag == "StatsObj4")
                        {
                            Tweener.Tween.By(buffer, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 10, "X", WALK_DISTANCE);
                            break;
                        }

                        // Minibosses other than the tagged one get a random march time of 10 to 14
                        // seconds, so they spread apart while walking. The tagged one walks
                        // exactly 10 seconds so its card keeps pace.
                        Tweener.Tween.By(buffer, RNG.get(719).RandomFloat(WALK_DURATION, WALK_DURATION + 4), Tweener.Tween.EaseNone, "delay", 10, "X", WALK_DISTANCE);
                        break;
                }
            }
        }

        /// <summary>
        /// Tank cameo: its tweens are stopped, it is placed at (-250, 140) with its animation at
        /// half speed, the dash sound loops until a fade-out at 6 seconds, and it charges 1500
        /// units in about 6.67 seconds, the same speed as the advanced buffers.
        /// </summary>
        public void RunTankBufferChase()
        {
            Tweener.Tween.StopAllContaining(m_tank, false);

            m_tank.Position = new Vector2(-250, 140);
            m_tank.AnimationSpeed = 0.05f;

            PlayTankDashSFX();
            Tweener.Tween.RunFunction(6, this, "StopTankDashSFX", STOP_MODE.ALLOWFADEOUT);

            GameController.soundManager.PlayEvent("event:/Vocalizations/Characters/Tank/Efforts/vox_char_tank_effort_big", m_tank, false, false);

            m_tank.PlayAnimation("Spell2TellStart", "Spell2TellEnd", true, false);
            Tweener.Tween.By(m_tank, WALK_DURATION / 1.5f, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);
        }

        /// <summary>
        /// Keeps one dash-sound instance, attached to the tank.
        /// </summary>
        public void PlayTankDashSFX()
        {
            StopTankDashSFX();
            m_tankDashSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Tank/Shield/Dash/sfx_char_tank_a_dash", m_tank, true, false);
        }

        public void StopTankDashSFX(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_tankDashSFX, stopMode);
        }

        /// <summary>
        /// One hop: the buffer leaves the scroll list, runs 350 units in 2 seconds, and
        /// RunBufferHorn2 runs when that tween ends.
        /// </summary>
        public void RunBufferHorn(EnemyObj buffer)
        {
            RemoveBGObj(buffer);
            buffer.PlayAnimation("RunStart", "RunEnd", true, false);
            Tweener.Tween.By(buffer, 2, Tweener.Tween.EaseNone, "X", 350);
            Tweener.Tween.AddEndHandlerToLastTween(this, "RunBufferHorn2", buffer);
        }

        /// <summary>
        /// After a hop the buffer rejoins the scroll list, honks once and plays its tell before
        /// looping its attack until the next hop.
        /// </summary>
        public void RunBufferHorn2(EnemyObj buffer)
        {
            AddBGObj(buffer);
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Buffer/sfx_enemy_buffer_honk_once_long", buffer, false, false);
            buffer.PlayAnimationThenFunction("Attack1TellStart", "Attack1TellEnd", buffer, "PlayAnimation", "Attack1ActionStart", "Attack1ActionEnd", true, false);
        }

        /// <summary>
        /// Spinner group. The `once` flag lets only the first advanced spinner schedule the looping
        /// spin sound, from 3 to 11 seconds. The expert tagged StatsObj3 is not tweened here; at 6
        /// seconds RunSpinnerFighterSpin moves it together with the player fighter.
        /// </summary>
        public void MoveSpinners()
        {
            ParadeStatObj stats0 = PrepareStatObj("LOC_ID_NAME_SPINNER_B_1", EnemyType.Enemy_Spinner_Basic);
            stats0.targetOffsetX = 50;
            ParadeStatObj stats1 = PrepareStatObj("LOC_ID_NAME_SPINNER_A_1", EnemyType.Enemy_Spinner_Advanced);
            ParadeStatObj stats2 = PrepareStatObj("LOC_ID_NAME_SPINNER_E_1", EnemyType.Enemy_Spinner_Expert);
            ParadeStatObj stats3 = PrepareStatObj("LOC_ID_NAME_SPINNER_MB_1", EnemyType.Enemy_Spinner_Miniboss);

            bool once = false;
            for (int i = 0; i < m_spinnersList.Count; i++)
            {
                EnemyObj spinner = m_spinnersList[i];
                switch (spinner.Tag)
                {
                    case "StatsObj1":
                        stats0.target = spinner;
                        break;
                    case "StatsObj2":
                        stats1.target = spinner;
                        break;
                    case "StatsObj3":
                        stats2.target = spinner;
                        break;
                    case "StatsObj4":
                        stats3.target = spinner;
                        break;
                }

                switch ((EnemyType)spinner.objType)
                {
                    case EnemyType.Enemy_Spinner_Basic:
                        Tweener.Tween.By(spinner, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Spinner_Advanced:
                        if (!once)
                        {
                            once = true;
                            Tweener.Tween.RunFunction(3, this, "PlaySpinSFX", spinner);
                            Tweener.Tween.RunFunction(3 + 8, this, "StopSpinSFX", STOP_MODE.ALLOWFADEOUT);
                        }

                        spinner.AnimationSpeed = 0.05f;
                        spinner.PlayAnimation("Attack1ActionStart", "Attack1ActionEnd", true, false);

                        Tweener.Tween.By(spinner, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 3, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Spinner_Expert:
                        spinner.AnimationSpeed = 0.05f;
                        spinner.PlayAnimation("Attack1ActionStart", "Attack1ActionEnd", true, false);
                        if (spinner.Tag == "StatsObj3")
                        {
                            Tweener.Tween.RunFunction(WALK_DURATION - 4, this, "RunSpinnerFighterSpin", spinner);
                            break;
                        }

                        Tweener.Tween.By(spinner, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 6, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Spinner_Miniboss:
                        Tweener.Tween.By(spinner, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 9, "X", WALK_DISTANCE);
                        break;
                }
            }
        }

        /// <summary>
        /// Keeps one spin-sound instance.
        /// </summary>
        public void PlaySpinSFX(GameObj source)
        {
            StopSpinSFX();
            m_spinSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Spinner/sfx_enemy_spinner_spin", source, true, false);
        }

        public void StopSpinSFX(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_spinSFX, stopMode);
        }

        /// <summary>
        /// Keeps one instance of the fighter's spin sound, attached to m_fighter.
        /// </summary>
        public void PlayFighterSpinSFX()
        {
            StopFighterSpinSFX();
            m_fighterSpinSFX = GameController.soundManager.PlayEvent("event:/SFX/Characters/Fighter/Hammer/sfx_char_ftr_b_spin", m_fighter, true, false);
        }

        public void StopFighterSpinSFX(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_fighterSpinSFX, stopMode);
        }

        /// <summary>
        /// Fighter cameo: its tweens are stopped, it is placed 170 units left of the spinner at Y =
        /// 180 and spins at half speed. The fighter and the spinner both get a 1500-unit, 10-second
        /// tween, so the 170-unit gap between them stays the same. An effort voice plays at 5
        /// seconds and the spin sound fades out at 10.
        /// </summary>
        public void RunSpinnerFighterSpin(EnemyObj spinner)
        {
            PlayFighterSpinSFX();

            Tweener.Tween.StopAllContaining(m_fighter, false);

            m_fighter.Position = new Vector2(spinner.X - 170, 180);
            m_fighter.AnimationSpeed = 0.05f;

            m_fighter.PlayAnimation("Spell2AttackStart", "Spell2AttackEnd", true, false);
            Tweener.Tween.By(m_fighter, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);
            Tweener.Tween.By(spinner, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);

            Tweener.Tween.RunFunction(5, GameController.soundManager, "PlayEvent", "event:/Vocalizations/Characters/Fighter/Efforts/vox_char_ftr_effort", m_fighter, false, false);
            Tweener.Tween.RunFunction(10, this, "StopFighterSpinSFX", STOP_MODE.ALLOWFADEOUT);
        }

        /// <summary>
        /// Shield-knight group. Advanced knights loop the attack run. The miniboss tagged StatsObj4
        /// holds the single frame at Attack1ActionEnd with no shadow, and the other minibosses loop
        /// the attack run. Each miniboss schedules a shield sound at 10 seconds.
        /// </summary>
        public void MoveShieldKnights()
        {
            ParadeStatObj stats0 = PrepareStatObj("LOC_ID_NAME_SHIELDKNIGHT_B_1", EnemyType.Enemy_ShieldKnight_Basic);
            ParadeStatObj stats1 = PrepareStatObj("LOC_ID_NAME_SHIELDKNIGHT_A_1", EnemyType.Enemy_ShieldKnight_Advanced);
            ParadeStatObj stats2 = PrepareStatObj("LOC_ID_NAME_SHIELDKNIGHT_E_1", EnemyType.Enemy_ShieldKnight_Expert);
            ParadeStatObj stats3 = PrepareStatObj("LOC_ID_NAME_SHIELDKNIGHT_MB_1", EnemyType.Enemy_ShieldKnight_Miniboss);

            for (int i = 0; i < m_shieldKnightList.Count; i++)
            {
                EnemyObj shieldKnight = m_shieldKnightList[i];
                switch (shieldKnight.Tag)
                {
                    case "StatsObj1":
                        stats0.target = shieldKnight;
                        break;
                    case "StatsObj2":
                        stats1.target = shieldKnight;
                        break;
                    case "StatsObj3":
                        stats2.target = shieldKnight;
                        break;
                    case "StatsObj4":
                        stats3.target = shieldKnight;
                        break;
                }

                switch ((EnemyType)shieldKnight.objType)
                {
                    case EnemyType.Enemy_ShieldKnight_Basic:
                        Tweener.Tween.By(shieldKnight, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_ShieldKnight_Advanced:
                        shieldKnight.PlayAnimation("AttackRunStart", "AttackRunEnd", true, false);
                        Tweener.Tween.By(shieldKnight, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 3, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_ShieldKnight_Expert:
                        Tweener.Tween.By(shieldKnight, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 6, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_ShieldKnight_Miniboss:
                        if (shieldKnight.Tag == "StatsObj4")
                        {
                            shieldKnight.PlayAnimation("Attack1ActionEnd", "Attack1ActionEnd", false, false);
                            shieldKnight.hasShadow = false;
                        }
                        else 
                        {
                            shieldKnight.PlayAnimation("AttackRunStart", "AttackRunEnd", true, false);
                        }

                        Tweener.Tween.By(shieldKnight, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 9, "X", WALK_DISTANCE);

                        Tweener.Tween.RunFunction(10, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/ShieldKnight/sfx_enemy_shield_attack", false, false);
                        break;
                }
            }
        }

        /// <summary>
        /// Sniper group. Each sniper starts at its own sniperOpacity with the shadow set to match,
        /// and later fades to full opacity over 0.5 seconds, with its shadow going to 0.5,
        /// alongside a sound.
        /// </summary>
        public void MoveSnipers()
        {
            ParadeStatObj snipersStatsB = PrepareStatObj("LOC_ID_NAME_SNIPER_B_1", EnemyType.Enemy_Sniper_Basic);
            snipersStatsB.targetOffsetX = -20;
            ParadeStatObj snipersStatsA = PrepareStatObj("LOC_ID_NAME_SNIPER_A_1", EnemyType.Enemy_Sniper_Advanced);
            ParadeStatObj snipersStatsE = PrepareStatObj("LOC_ID_NAME_SNIPER_E_1", EnemyType.Enemy_Sniper_Expert);
            ParadeStatObj snipersStatsM = PrepareStatObj("LOC_ID_NAME_SNIPER_MB_1", EnemyType.Enemy_Sniper_Miniboss);

            for (int i = 0; i < m_snipersList.Count; i++)
            {
                EnemyObj sniper = m_snipersList[i];
                switch (sniper.Tag)
                {
                    case "StatsObj1":
                        snipersStatsB.target = sniper;
                        break;
                    case "StatsObj2":
                        snipersStatsA.target = sniper;
                        break;
                    case "StatsObj3":
                        snipersStatsE.target = sniper;
                        break;
                    case "StatsObj4":
                        snipersStatsM.target = sniper;
                        break;
                }

                // The `as` cast requires every object in the sniper layer to be an
                // Enemy_Sniper_Basic or derive from it.
                sniper.Opacity = (sniper as Enemy_Sniper_Basic).sniperOpacity;
                sniper.shadowSprite.Opacity = sniper.Opacity;

                // A new random value for each sniper: 5 plus a number from -2 to -1, so between 3
                // and 4 seconds. Each tier adds its start delay, so with 3.4 an advanced sniper
                // (delay 3) appears at 6.4 seconds, 3.4 seconds into its march.
                float randAppear = 5 + RNG.get(720).RandomFloat(-2, -1);

                switch ((EnemyType)sniper.objType)
                {
                    case EnemyType.Enemy_Sniper_Basic:
                        Tweener.Tween.By(sniper, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);
                        Tweener.Tween.To(sniper, 0.5f, Tweener.Tween.EaseNone, "delay", randAppear, "Opacity", 1);
                        Tweener.Tween.RunFunction(randAppear, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Sniper/sfx_enemy_snipe_invis", false, false);
                        Tweener.Tween.To(sniper.shadowSprite, 0.5f, Tweener.Tween.EaseNone, "delay", randAppear, "Opacity", 0.5f);
                        break;
                    case EnemyType.Enemy_Sniper_Advanced:
                        sniper.PlayAnimation("DodgeStart", "DodgeEnd", true, false);
                        Tweener.Tween.By(sniper, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 3, "X", WALK_DISTANCE);

                        Tweener.Tween.To(sniper, 0.5f, Tweener.Tween.EaseNone, "delay", randAppear + 3, "Opacity", 1);
                        Tweener.Tween.RunFunction(randAppear + 3, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Sniper/sfx_enemy_snipe_invis", false, false);
                        Tweener.Tween.To(sniper.shadowSprite, 0.5f, Tweener.Tween.EaseNone, "delay", randAppear + 3, "Opacity", 0.5f);
                        break;
                    case EnemyType.Enemy_Sniper_Expert:
                        sniper.PlayAnimation("DodgeStart", "DodgeEnd", true, false);
                        Tweener.Tween.By(sniper, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 6, "X", WALK_DISTANCE);

                        Tweener.Tween.To(sniper, 0.5f, Tweener.Tween.EaseNone, "delay", randAppear + 6, "Opacity", 1);
                        Tweener.Tween.RunFunction(randAppear + 6, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Sniper/sfx_enemy_snipe_invis", false, false);
                        Tweener.Tween.To(sniper.shadowSprite, 0.5f, Tweener.Tween.EaseNone, "delay", randAppear + 6, "Opacity", 0.5f);

                        // Each expert schedules the player sniper's crawl at 6 seconds with its
                        // own random value. With several experts, each later call stops the
                        // sniper's tweens and moves it again, so the player sniper ends up next to
                        // whichever expert runs last.
                        Tweener.Tween.RunFunction(6, this, "RunSniperCrawl", sniper, randAppear);

                        break;
                    case EnemyType.Enemy_Sniper_Miniboss:

                        sniper.AnimationSpeed = 1.0f / 15;

                        Tweener.Tween.By(sniper, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 9, "X", WALK_DISTANCE);

                        Tweener.Tween.To(sniper, 0.5f, Tweener.Tween.EaseNone, "delay", randAppear + 9, "Opacity", 1);
                        Tweener.Tween.RunFunction(randAppear + 9, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Sniper/sfx_enemy_snipe_invis", false, false);
                        Tweener.Tween.To(sniper.shadowSprite, 0.5f, Tweener.Tween.EaseNone, "delay", randAppear + 9, "Opacity", 0.5f);
                        break;
                }
            }
        }

        /// <summary>
        /// Sniper cameo: its tweens are stopped, it becomes almost transparent and is placed 100
        /// units below the expert, then crawls 1500 units in 10 seconds. It fades in after the same
        /// random value, so both appear at randAppear + 6 seconds after MoveSnipers.
        /// </summary>
        public void RunSniperCrawl(EnemyObj sniper, float randAppear)
        {
            Tweener.Tween.StopAllContaining(m_sniper, false);

            m_sniper.Opacity = 0.1f;
            m_sniper.shadowSprite.Opacity = 0.1f;
            m_sniper.Position = new Vector2(sniper.X, sniper.Y + 100);

            m_sniper.PlayAnimation("CrawlStart", "CrawlEnd", true, false);
            Tweener.Tween.By(m_sniper, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);

            Tweener.Tween.To(m_sniper, 0.5f, Tweener.Tween.EaseNone, "delay", randAppear, "Opacity", 1);
            Tweener.Tween.To(m_sniper.shadowSprite, 0.5f, Tweener.Tween.EaseNone, "delay", randAppear, "Opacity", 0.5f);
        }

        /// <summary>
        /// MG-turret group. Every turret first switches to its standing loop. The basic tier plays
        /// an opening sound at WALK_DURATION / 10 = 1 second, and the tiers start at 0, 3, 6 and 9
        /// seconds.
        /// </summary>
        public void MoveMGTurrets()
        {
            ParadeStatObj mgTurretStatsB = PrepareStatObj("LOC_ID_NAME_MGTURRET_B_1", EnemyType.Enemy_MGTurret_Basic);
            ParadeStatObj mgTurretStatsA = PrepareStatObj("LOC_ID_NAME_MGTURRET_A_1", EnemyType.Enemy_MGTurret_Advanced);
            ParadeStatObj mgTurretStatsE = PrepareStatObj("LOC_ID_NAME_MGTURRET_E_1", EnemyType.Enemy_MGTurret_Expert);
            ParadeStatObj mgTurretStatsM = PrepareStatObj("LOC_ID_NAME_MGTURRET_MB_1", EnemyType.Enemy_MGTurret_Miniboss);

            for (int i = 0; i < m_mgTurretList.Count; i++)
            {
                EnemyObj mgTurret = m_mgTurretList[i];

                mgTurret.PlayAnimation("StandStart", "StandEnd", true, false);

                switch (mgTurret.Tag)
                {
                    case "StatsObj1":
                        mgTurretStatsB.target = mgTurret;
                        break;
                    case "StatsObj2":
                        mgTurretStatsA.target = mgTurret;
                        break;
                    case "StatsObj3":
                        mgTurretStatsE.target = mgTurret;
                        break;
                    case "StatsObj4":
                        mgTurretStatsM.target = mgTurret;
                        break;
                }

                switch ((EnemyType)mgTurret.objType)
                {
                    case EnemyType.Enemy_MGTurret_Basic:
                        Tweener.Tween.By(mgTurret, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);

                        Tweener.Tween.RunFunction(WALK_DURATION / 10, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Turret/sfx_enemy_turret_open", mgTurret, false, false);

                        break;
                    case EnemyType.Enemy_MGTurret_Advanced:
                        Tweener.Tween.By(mgTurret, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 3, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_MGTurret_Expert:
                        Tweener.Tween.By(mgTurret, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 6, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_MGTurret_Miniboss:
                        Tweener.Tween.By(mgTurret, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 9, "X", WALK_DISTANCE);
                        break;
                }
            }
        }

        /// <summary>
        /// Black-mask group. Setting m_blackMasksDisplayed starts the bobbing in Update for list
        /// index 8 and later. The advanced mask tagged StatsObj2 loops a dizzy animation with a
        /// death sound at 6 seconds; other advanced masks are raised 10 units and loop the
        /// spell-exit animation.
        /// </summary>
        public void MoveBlackMasks() 
        {
            m_blackMasksDisplayed = true;

            ParadeStatObj blackMaskStatsB = PrepareStatObj("LOC_ID_NAME_BLACKMASK_B_1", EnemyType.Enemy_BlackMask_Basic);
            ParadeStatObj blackMaskStatsA = PrepareStatObj("LOC_ID_NAME_BLACKMASK_A_1", EnemyType.Enemy_BlackMask_Advanced);
            ParadeStatObj blackMaskStatsE = PrepareStatObj("LOC_ID_NAME_BLACKMASK_E_1", EnemyType.Enemy_BlackMask_Expert);
            ParadeStatObj blackMaskStatsM = PrepareStatObj("LOC_ID_NAME_BLACKMASK_MB_1", EnemyType.Enemy_BlackMask_Miniboss);

            for (int i = 0; i < m_blackMaskList.Count; i++)
            {
                EnemyObj blackMask = m_blackMaskList[i];
                switch (blackMask.Tag)
                {
                    case "StatsObj1":
                        blackMaskStatsB.target = blackMask;
                        break;
                    case "StatsObj2":
                        blackMaskStatsA.target = blackMask;
                        break;
                    case "StatsObj3":
                        blackMaskStatsE.target = blackMask;
                        break;
                    case "StatsObj4":
                        blackMaskStatsM.target = blackMask;
                        break;
                }

                switch ((EnemyType)blackMask.objType)
                {
                    case EnemyType.Enemy_BlackMask_Basic:
                        Tweener.Tween.By(blackMask, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);

                        Tweener.Tween.RunFunction(1.0f, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Blackmask/sfx_enemy_blackmask_cast", blackMask, false, false);
                        break;
                    case EnemyType.Enemy_BlackMask_Advanced:
                        if (blackMask.Tag == "StatsObj2")
                        {
                            blackMask.PlayAnimation("DizzyStart", "DizzyEnd", true, false);
                            Tweener.Tween.RunFunction(6.0f, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Blackmask/sfx_enemy_blackmask_death", blackMask, false, false);
                        }
                        else
                        {
                            blackMask.jumpAnchorOffsetY = 10;
                            blackMask.PlayAnimation("Spell1ExitStart", "Spell1ExitEnd", true, false);
                        }

                        Tweener.Tween.By(blackMask, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 3, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_BlackMask_Expert:
                        // The expert and miniboss tiers start half a second earlier than the usual
                        // 6 and 9 seconds.
                        Tweener.Tween.By(blackMask, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 5.5f, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_BlackMask_Miniboss:
                        Tweener.Tween.By(blackMask, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 8.5f, "X", WALK_DISTANCE);
                        break;
                }
            }
        }

        /// <summary>
        /// Lycaon group. Basic lycaons never get a march tween and move only by leaps. Other tiers
        /// start at 7, 10, 13 and 16 seconds. The miniboss tagged StatsObj4 plays its run
        /// backwards.
        /// </summary>
        public void MoveLycaons() 
        {
            ParadeStatObj lycaonsStatsB = PrepareStatObj("LOC_ID_NAME_LYCAON_B_1", EnemyType.Enemy_Lycaon_Basic);
            ParadeStatObj lycaonsStatsA = PrepareStatObj("LOC_ID_NAME_LYCAON_A_1", EnemyType.Enemy_Lycaon_Advanced);
            lycaonsStatsA.targetOffsetX = -50;
            ParadeStatObj lycaonsStatsE = PrepareStatObj("LOC_ID_NAME_LYCAON_E_1", EnemyType.Enemy_Lycaon_Expert);
            ParadeStatObj lycaonsStatsM = PrepareStatObj("LOC_ID_NAME_LYCAON_MB_1", EnemyType.Enemy_Lycaon_Miniboss);
            lycaonsStatsM.targetOffsetX = -50;
            ParadeStatObj lycaonsStatsM2 = PrepareStatObj("LOC_ID_NAME_LYCAON_MB2_1", EnemyType.Enemy_Lycaon_Miniboss2);
            lycaonsStatsM2.targetOffsetX = -50;

            for (int i = 0; i < m_lycaonList.Count; i++)
            {
                EnemyObj lycaon = m_lycaonList[i];
                switch (lycaon.Tag)
                {
                    case "StatsObj1":
                        lycaonsStatsB.target = lycaon;
                        break;
                    case "StatsObj2":
                        lycaonsStatsA.target = lycaon;
                        break;
                    case "StatsObj3":
                        lycaonsStatsE.target = lycaon;
                        break;
                    case "StatsObj4":
                        lycaonsStatsM.target = lycaon;
                        break;
                    case "StatsObj5":
                        lycaonsStatsM2.target = lycaon;
                        break;
                }

                switch ((EnemyType)lycaon.objType)
                {
                    case EnemyType.Enemy_Lycaon_Basic:
                        lycaon.PlayAnimation("LeapTellLoopStart", "LeapTellLoopEnd", false, false);

                        // Neighbouring lycaons take turns: odd indexes leap at 0, 2, … 12 seconds
                        // and even indexes at 1, 3, … 13. Each does seven 200-unit leaps, 1400
                        // units in all, and leaves the scroll list one second after its last leap.
                        if (i % 2 != 0)
                        {
                            Tweener.Tween.RunFunction(0 + 0, this, "RunLycaonLeap", lycaon);
                            Tweener.Tween.RunFunction(0 + 2, this, "RunLycaonLeap", lycaon);
                            Tweener.Tween.RunFunction(0 + 4, this, "RunLycaonLeap", lycaon);
                            Tweener.Tween.RunFunction(0 + 6, this, "RunLycaonLeap", lycaon);
                            Tweener.Tween.RunFunction(0 + 8, this, "RunLycaonLeap", lycaon);
                            Tweener.Tween.RunFunction(0 + 10, this, "RunLycaonLeap", lycaon);
                            Tweener.Tween.RunFunction(0 + 12, this, "RunLycaonLeap", lycaon);
                            Tweener.Tween.RunFunction(0 + 13, this, "RemoveBGObj", lycaon);
                        }
                        else
                        {
                            Tweener.Tween.RunFunction(0 + 1, this, "RunLycaonLeap", lycaon);
                            Tweener.Tween.RunFunction(0 + 3, this, "RunLycaonLeap", lycaon);
                            Tweener.Tween.RunFunction(0 + 5, this, "RunLycaonLeap", lycaon);
                            Tweener.Tween.RunFunction(0 + 7, this, "RunLycaonLeap", lycaon);
                            Tweener.Tween.RunFunction(0 + 9, this, "RunLycaonLeap", lycaon);
                            Tweener.Tween.RunFunction(0 + 11, this, "RunLycaonLeap", lycaon);
                            Tweener.Tween.RunFunction(0 + 13, this, "RunLycaonLeap", lycaon);
                            Tweener.Tween.RunFunction(0 + 14, this, "RemoveBGObj", lycaon);
                        }
                        break;
                    case EnemyType.Enemy_Lycaon_Advanced:
                        Tweener.Tween.By(lycaon, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 7, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Lycaon_Expert:
                        Tweener.Tween.By(lycaon, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 10, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Lycaon_Miniboss:
                        if (lycaon.Tag == "StatsObj4")
                        {
                            lycaon.PlayAnimation("RunEnd", "RunStart", true, false);
                        }

                        Tweener.Tween.By(lycaon, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 13, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Lycaon_Miniboss2:
                        Tweener.Tween.By(lycaon, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 16, "X", WALK_DISTANCE);
                        break;
                }
            }
        }

        /// <summary>
        /// One leap: the lycaon leaves the scroll list and moves 200 units in 0.5 seconds.
        /// jumpAnchorOffsetY rises to 25 over the first 0.25 seconds with ease-out and falls back
        /// to 0 over the next 0.25 with ease-in. It then returns to its tell loop, rejoins the
        /// scroll list and plays the land sound at 0.5 seconds.
        /// </summary>
        public void RunLycaonLeap(EnemyObj lycaon)
        {
            RemoveBGObj(lycaon);
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Lycaon/sfx_enemy_lyca_leap_prep", lycaon, false, false);

            lycaon.PlayAnimation("LeapRisingStart", "LeapRisingEnd", false, false);
            Tweener.Tween.By(lycaon, 0.5f, Tweener.Tween.EaseNone, "X", 200);

            Tweener.Tween.RunFunction(0.25f, lycaon, "PlayAnimation", "LeapFallingStart", "LeapFallingEnd", false, false);
            Tweener.Tween.To(lycaon, 0.25f, Tweener.Ease.Quad.EaseOut, "jumpAnchorOffsetY", 25);
            Tweener.Tween.To(lycaon, 0.25f, Tweener.Ease.Quad.EaseIn, "delay", 0.25f, "jumpAnchorOffsetY", 0);
            Tweener.Tween.AddEndHandlerToLastTween(lycaon, "PlayAnimation", "LeapTellLoopStart", "LeapTellLoopEnd", true, false);

            Tweener.Tween.RunFunction(0.5f, this, "AddBGObj", lycaon);
            Tweener.Tween.RunFunction(0.5f, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Lycaon/sfx_enemy_lyca_land", lycaon, false, false);
        }

        /// <summary>
        /// Hexxer group. Every hexxer is raised 10 units and set to CharacterState.KnockedDown
        /// before its tier starts. Advanced and expert hexxers get a sound one second after their
        /// march starts. The last entry, if it is a miniboss, channels with a lightning sound at 10
        /// seconds, and the other minibosses chuckle at 12.
        /// </summary>
        public void MoveHexxers() 
        {
            ParadeStatObj hexxersStatsB = PrepareStatObj("LOC_ID_NAME_HEXXER_B_1", EnemyType.Enemy_Hexxer_Basic);
            ParadeStatObj hexxersStatsA = PrepareStatObj("LOC_ID_NAME_HEXXER_A_1", EnemyType.Enemy_Hexxer_Advanced);
            ParadeStatObj hexxersStatsE = PrepareStatObj("LOC_ID_NAME_HEXXER_E_1", EnemyType.Enemy_Hexxer_Expert);
            ParadeStatObj hexxersStatsM = PrepareStatObj("LOC_ID_NAME_HEXXER_MB_1", EnemyType.Enemy_Hexxer_Miniboss);

            for (int i = 0; i < m_hexxerList.Count; i++)
            {
                EnemyObj hexxer = m_hexxerList[i];
                switch (hexxer.Tag)
                {
                    case "StatsObj1":
                        hexxersStatsB.target = hexxer;
                        break;
                    case "StatsObj2":
                        hexxersStatsA.target = hexxer;
                        break;
                    case "StatsObj3":
                        hexxersStatsE.target = hexxer;
                        break;
                    case "StatsObj4":
                        hexxersStatsM.target = hexxer;
                        break;
                }

                hexxer.jumpAnchorOffsetY = 10;
                hexxer.State = CharacterState.KnockedDown;

                switch ((EnemyType)hexxer.objType)
                {
                    case EnemyType.Enemy_Hexxer_Basic:
                        Tweener.Tween.By(hexxer, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Hexxer_Advanced:
                        hexxer.PlayAnimation("ChannelLoopStart", "ChannelLoopEnd", true, false);
                        Tweener.Tween.By(hexxer, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 3, "X", WALK_DISTANCE);

                        Tweener.Tween.RunFunction(3 + 1, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_curse_silence", hexxer, false, false);

                        break;
                    case EnemyType.Enemy_Hexxer_Expert:
                        hexxer.PlayAnimation("AttackLoopStart", "AttackLoopEnd", true, false);
                        Tweener.Tween.By(hexxer, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 6, "X", WALK_DISTANCE);

                        Tweener.Tween.RunFunction(6 + 1, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_chuckle", hexxer, false, false);

                        break;
                    case EnemyType.Enemy_Hexxer_Miniboss:
                        if (i == m_hexxerList.Count - 1)
                        {
                            hexxer.PlayAnimation("ChannelLoopStart", "ChannelLoopEnd", true, false);
                            Tweener.Tween.RunFunction(9 + 1, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_lightning_prep", hexxer, false, false);
                        }
                        else
                        {
                            hexxer.PlayAnimation("AttackLoopStart", "AttackLoopEnd", true, false);
                            Tweener.Tween.RunFunction(9 + 3, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_chuckle", hexxer, false, false);
                        }

                        Tweener.Tween.By(hexxer, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 9, "X", WALK_DISTANCE);

                        break;
                }
            }
        }

        /// <summary>
        /// Time-bomb group. Setting m_timeBombsDisplayed starts the wave bobbing in Update. Each
        /// bomb's shadow is moved down 80 units and the bomb is shifted 50 units left before its
        /// march tween starts.
        /// </summary>
        public void MoveTimeBombs() 
        {
            m_timeBombsDisplayed = true;

            ParadeStatObj timeBombsStatsB = PrepareStatObj("LOC_ID_NAME_TIMEBOMB_B_1", EnemyType.Enemy_TimeBomb_Basic);
            ParadeStatObj timeBombsStatsA = PrepareStatObj("LOC_ID_NAME_TIMEBOMB_A_1", EnemyType.Enemy_TimeBomb_Advanced);
            ParadeStatObj timeBombsStatsE = PrepareStatObj("LOC_ID_NAME_TIMEBOMB_E_1", EnemyType.Enemy_TimeBomb_Expert);
            ParadeStatObj timeBombsStatsM = PrepareStatObj("LOC_ID_NAME_TIMEBOMB_MB_1", EnemyType.Enemy_TimeBomb_Miniboss);
            ParadeStatObj timeBombsStatsM2 = PrepareStatObj("LOC_ID_NAME_TIMEBOMB_MB2_1", EnemyType.Enemy_TimeBomb_Miniboss2);

            for (int i = 0; i < m_timeBombList.Count; i++)
            {
                EnemyObj timeBomb = m_timeBombList[i];
                switch (timeBomb.Tag)
                {
                    case "StatsObj1":
                        timeBombsStatsB.target = timeBomb;
                        break;
                    case "StatsObj2":
                        timeBombsStatsA.target = timeBomb;
                        break;
                    case "StatsObj3":
                        timeBombsStatsE.target = timeBomb;
                        break;
                    case "StatsObj4":
                        timeBombsStatsM.target = timeBomb;
                        break;
                    case "StatsObj5":
                        timeBombsStatsM2.target = timeBomb;
                        break;
                }

                timeBomb.shadowYOffset = 80;
                timeBomb.X -= 50;

                switch ((EnemyType)timeBomb.objType)
                {
                    case EnemyType.Enemy_TimeBomb_Basic:
                        Tweener.Tween.By(timeBomb, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);

                        // The basic tier carries the looping channel sound from 1 to 9 seconds,
                        // stopped with a fade-out.
                        Tweener.Tween.RunFunction(0 + 1, this, "PlayTimeBombSFX", timeBomb);
                        Tweener.Tween.RunFunction(0 + 9, this, "StopTimeBombSFX", STOP_MODE.ALLOWFADEOUT);
                        break;
                    case EnemyType.Enemy_TimeBomb_Advanced:
                        Tweener.Tween.By(timeBomb, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 3, "X", WALK_DISTANCE);
                        
                        break;
                    case EnemyType.Enemy_TimeBomb_Miniboss:
                        Tweener.Tween.By(timeBomb, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 6, "X", WALK_DISTANCE);

                        break;
                    case EnemyType.Enemy_TimeBomb_Miniboss2:
                        Tweener.Tween.By(timeBomb, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 9, "X", WALK_DISTANCE);

                        break;
                }
            }
        }

        /// <summary>
        /// Keeps one channel-sound instance for the time bombs.
        /// </summary>
        public void PlayTimeBombSFX(EnemyObj source)
        {
            StopTimeBombSFX();
            m_timeBombSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Blackmask/sfx_enemy_blackmask_channel", source, true, false);
        }

        public void StopTimeBombSFX(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_timeBombSFX, stopMode);
        }

        /// <summary>
        /// The key layer mixes key objects with other enemy types. Each companion gets the same
        /// start delay as its key (0, 3, 6 and 9 seconds), so each key walks beside the enemy
        /// placed with it, and the companions get their own animations and sounds.
        /// </summary>
        public void MoveKeys() 
        {
            ParadeStatObj keysStats1 = PrepareStatObj("LOC_ID_NAME_KEY_1_1", EnemyType.Enemy_Key_1);
            ParadeStatObj keysStats2 = PrepareStatObj("LOC_ID_NAME_KEY_2_1", EnemyType.Enemy_Key_2);
            ParadeStatObj keysStats3 = PrepareStatObj("LOC_ID_NAME_KEY_3_1", EnemyType.Enemy_Key_3);
            ParadeStatObj keysStats4 = PrepareStatObj("LOC_ID_NAME_Key_4_1", EnemyType.Enemy_Key_4);

            for (int i = 0; i < m_keyList.Count; i++)
            {
                EnemyObj key = m_keyList[i];
                switch (key.Tag)
                {
                    case "StatsObj1":
                        keysStats1.target = key;
                        break;
                    case "StatsObj2":
                        keysStats2.target = key;
                        break;
                    case "StatsObj3":
                        keysStats3.target = key;
                        break;
                    case "StatsObj4":
                        keysStats4.target = key;
                        break;
                }

                switch ((EnemyType)key.objType)
                {
                    case EnemyType.Enemy_BlackMask_Basic:
                        Tweener.Tween.RunFunction(3, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Blackmask/sfx_enemy_blackmask_death", key, false, false);
                        key.PlayAnimation("Spell1ExitStart", "Spell1ExitEnd", true, false);
                        key.jumpAnchorOffsetY = 20;
                        Tweener.Tween.By(key, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Key_1:
                        key.AnimationSpeed = 0.1f;
                        key.PlayAnimation("StandStart", "StandEnd", true, false);
                        // Three lightning-prep sounds, at 1, 2 and 3 seconds, for the first key.
                        for (int j = 0; j < 3; j++)
                        {
                            Tweener.Tween.RunFunction(1 + j, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_lightning_prep", key, false, false);
                        }
                        Tweener.Tween.By(key, WALK_DURATION, Tweener.Tween.EaseNone, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Minitaur_Basic:
                        key.PlayAnimation("Attack1ActionStart", "Attack1ActionEnd", true, false);
                        Tweener.Tween.RunFunction(6, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Minitaur/sfx_enemy_minitaur_dash", key, false, false);
                        Tweener.Tween.By(key, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 3, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Key_2:
                        key.AnimationSpeed = 0.1f;
                        key.PlayAnimation("StandStart", "StandEnd", true, false);
                        Tweener.Tween.By(key, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 3, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Hexxer_Expert:
                        Tweener.Tween.RunFunction(9, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_curse_blind", key, false, false);
                        key.jumpAnchorOffsetY = 10;
                        key.State = CharacterState.KnockedDown;
                        key.PlayAnimation("AttackLoopStart", "AttackLoopEnd", true, false);
                        Tweener.Tween.By(key, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 6, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Key_3:
                        key.AnimationSpeed = 0.1f;
                        key.PlayAnimation("StandStart", "StandEnd", true, false);
                        Tweener.Tween.By(key, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 6, "X", WALK_DISTANCE);
                        break;
                    case EnemyType.Enemy_Artillerist_Basic:
                        Tweener.Tween.RunFunction(12, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Mobs/Artillerist/sfx_enemy_artill_call", key, false, false);
                        Tweener.Tween.By(key, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 9, "X", WALK_DISTANCE);
                        key.PlayAnimation("DodgeStart", "DodgeEnd", true, false);
                        break;
                    case EnemyType.Enemy_Key_4:
                        key.PlayAnimation("StandStart", "StandEnd", true, false);
                        key.AnimationSpeed = 0.1f;
                        key.jumpAnchorOffsetY = 10;
                        // Key 4 is forced onto layer 1 and locked there, replacing the layer that
                        // InitializeEnemyList computed from its shadow.
                        key.Layer = 1;
                        key.lockLayer = true;
                        Tweener.Tween.By(key, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 9, "X", WALK_DISTANCE);
                        break;
                }
            }
        }

        /// <summary>
        /// Boss group. Bosses travel a fixed 2000 units, and Cronus 2100, with starts at 0, 3, 7,
        /// 11 and 15 seconds. Prometheus instead moves to the camera's X as read when this method
        /// runs, over 5 seconds starting at 22, and RunPromEnd runs at 27 seconds.
        /// </summary>
        public void MoveBosses()
        {
            ParadeStatObj statsM = PrepareStatObj("LOC_ID_NAME_MINOTAUR_1", EnemyType.Boss_Minotaur);
            ParadeStatObj statsT = PrepareStatObj("LOC_ID_NAME_TURTLE_1", EnemyType.Boss_Turtle);
            ParadeStatObj statsS = PrepareStatObj("LOC_ID_NAME_SCORPION_1", EnemyType.Boss_Scorpion);
            ParadeStatObj statsCh = PrepareStatObj("LOC_ID_NAME_CHARON_1", EnemyType.Boss_Charon);
            ParadeStatObj statsCr = PrepareStatObj("LOC_ID_NAME_CRONUS_1", EnemyType.Boss_Cronus);
            ParadeStatObj statsP = PrepareStatObj("LOC_ID_NAME_PROMETHEUS_1", EnemyType.Boss_Prometheus);

            float randHDistance = 2000;

            for (int i = 0; i < m_bossList.Count; i++)
            {
                EnemyObj boss = m_bossList[i];
                switch (boss.Tag)
                {
                    case "StatsObj1":
                        statsM.target = boss;
                        break;
                    case "StatsObj2":
                        statsT.target = boss;
                        break;
                    case "StatsObj3":
                        statsS.target = boss;
                        break;
                    case "StatsObj4":
                        statsCh.target = boss;
                        break;
                    case "StatsObj5":
                        statsCr.target = boss;
                        break;
                    case "StatsObj6":
                        statsP.target = boss;
                        break;
                }

                switch ((EnemyType)boss.objType)
                {
                    case EnemyType.Boss_Minotaur:
                        Tweener.Tween.By(boss, WALK_DURATION, Tweener.Tween.EaseNone, "X", randHDistance);
                        break;
                    case EnemyType.Boss_Turtle:
                        Tweener.Tween.By(boss, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 3, "X", randHDistance);
                        break;
                    case EnemyType.Boss_Scorpion:
                        Tweener.Tween.By(boss, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 7, "X", randHDistance);
                        break;
                    case EnemyType.Boss_Charon:
                        Tweener.Tween.By(boss, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 11, "X", randHDistance);
                        Tweener.Tween.RunFunction(14, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_laugh", boss, true, false);
                        break;
                    case EnemyType.Boss_Cronus:
                        boss.PlayAnimation("StandStart", "StandEnd", true, false);
                        Tweener.Tween.By(boss, WALK_DURATION, Tweener.Tween.EaseNone, "delay", 15, "X", randHDistance + 100);
                        // The Cronus loop plays from 16 seconds, one second into its march, until
                        // a fade-out at 22 seconds.
                        Tweener.Tween.RunFunction(16, this, "PlayCronusSFX", boss);
                        Tweener.Tween.RunFunction(22, this, "StopCronusSFX", STOP_MODE.ALLOWFADEOUT);
                        break;
                    case EnemyType.Boss_Prometheus:
                        Tweener.Tween.To(boss, 5, Tweener.Tween.EaseNone, "delay", 22, "X", base.Camera.X);
                        // This end handler is the only way into the closing chain. If layer 27
                        // holds no Prometheus, RunPromEnd and EndCutscene are never reached.
                        Tweener.Tween.AddEndHandlerToLastTween(this, "RunPromEnd", boss);
                        break;
                }
            }
        }

        /// <summary>
        /// Keeps one instance of the Cronus cast sound.
        /// </summary>
        public void PlayCronusSFX(EnemyObj source)
        {
            StopCronusSFX();
            m_cronusSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_sun_cast", source, true, false);
        }

        public void StopCronusSFX(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_cronusSFX, stopMode);
        }

        /// <summary>
        /// First closing step: the floor stops scrolling and Prometheus stands. At 1 second it
        /// kneels with a sound, and at 4 seconds RunPromEnd2 runs.
        /// </summary>
        public void RunPromEnd(EnemyObj boss)
        {
            m_stopFloorMovement = true;

            boss.PlayAnimation("StandStart", "StandEnd", true, false);

            Tweener.Tween.RunFunction(1, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_injured", boss, false, false);
            Tweener.Tween.RunFunction(1, boss, "PlayAnimation", "KneelStart", "KneelEnd", false, false);

            Tweener.Tween.RunFunction(4, this, "RunPromEnd2", boss);
        }

        /// <summary>
        /// Plays only the first four frames after TapGroundStart, then hands over to RunPromEnd3.
        /// </summary>
        public void RunPromEnd2(EnemyObj boss)
        {
            boss.PlayAnimationThenFunction(boss.GetFrameFromLabel("TapGroundStart"), boss.GetFrameFromLabel("TapGroundStart") + 4, this, "RunPromEnd3", boss);
        }

        /// <summary>
        /// Impact: two slam sounds, the black overlay goes to full opacity at once and the music
        /// stops immediately. Half a second later EndCutscene loads the next screen.
        /// </summary>
        public void RunPromEnd3(EnemyObj boss)
        {
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_stick_slam", boss, false, false);
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Minotaur/sfx_boss_minotaur_land", boss, false, false);

            paradeBlackOverlay = 1;
            StopMusic(STOP_MODE.IMMEDIATE);

            Tweener.Tween.RunFunction(0.5f, this, "EndCutscene");
        }

        /// <summary>
        /// Always loads the special credits screen and passes the host's controller index.
        /// </summary>
        public override void EndCutscene()
        {
            Game.ScreenManager.LoadScreen(ScreenType.SpecialCredits, "", hostControllerIndex);
        }

        #region PARADE SPECIFIC

        /// <summary>
        /// Takes a free card, activates it and fills in the name and the player stats for the given
        /// enemy type. The caller sets the target and any offset afterwards. When all ten cards are
        /// in use, GetFreeParadeStatObj returns null and the first assignment here throws a
        /// NullReferenceException.
        /// </summary>
        private ParadeStatObj PrepareStatObj(string locString, EnemyType enemyType)
        {
            ParadeStatObj stats = GetFreeParadeStatObj();
            stats.Active = true;
            stats.SetEnemyName(locString);
            stats.SetPlayerStats(Game, enemyType);

            return stats;
        }

        #endregion

        /// <summary>
        /// Per-frame work: readiness check, timers, step sounds, background scroll, recycling of
        /// cards, balloons and confetti, and the group animations that the *Displayed flags switch
        /// on. base.Update runs last.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            time += elapsedSeconds;

            // My host is local, don't wait for stats update. Or, all player stats are received.
            // Enable it.
            int numPlayers = Game.PlayerManager.activePlayerArray_count;
            // OnEnter adds one to Net.numPlayerStatsUpdatedParade for each local player. Once the
            // count is at least the number of active players, the gate opens. With two players,
            // one of them local, OnEnter brings the count to 1 and the gate stays shut until it
            // reaches 2. Nothing here closes the gate again.
            if (Net.numPlayerStatsUpdatedParade >= numPlayers)
            {
                n_DataReady = true;
            }

            m_randFireworkCounter -= elapsedSeconds;
            // When the countdown reaches zero it restarts at a new random value between 0.5 and 5
            // seconds.
            if (m_randFireworkCounter <= 0)
            {
                m_randFireworkCounter = RNG.get(721).RandomFloat(0.5f, 5f);
            }

            m_totalElapsedSeconds += elapsedSeconds;

            // All nine helpers are updated every frame, whether or not their character is moving.
            m_sniperWalkFrameSound.Update(elapsedSeconds);
            m_fighterWalkFrameSound.Update(elapsedSeconds);
            m_tankWalkFrameSound.Update(elapsedSeconds);
            m_engineerWalkFrameSound.Update(elapsedSeconds);
            m_sniperCrawlFrameSound.Update(elapsedSeconds);
            m_menoetiusWalkFrameSound.Update(elapsedSeconds);
            m_coeusWalkFrameSound.Update(elapsedSeconds);
            m_lelantosWalkFrameSound.Update(elapsedSeconds);
            m_prometheusWalkSound.Update(elapsedSeconds);

            // Scrolling waits for the readiness gate and stops for good once RunPromEnd sets
            // m_stopFloorMovement, so the scenery stays still while stats are arriving and after
            // the final boss stops.
            if (!m_stopFloorMovement && n_DataReady)
            {
                float popBackMovement = 10;
                foreach (GameObj obj in m_bgObjsList)
                {
                    // Parallax drift: with HeadingX = 0.2 the object moves 10 * 0.8 = 8 units per
                    // second to the left. Actors in the added list always move the full 10.
                    obj.X -= popBackMovement * (1 - obj.HeadingX) * elapsedSeconds;
                }

                foreach (GameObj obj in m_addedBGObjsList)
                {
                    obj.X -= popBackMovement * elapsedSeconds;
                }
            }

            // Update the paradeStats
            foreach (ParadeStatObj paradeStat in m_paradeStatsList)
            {
                // A card is returned to the pool once it is more than 600 units right of the
                // camera. It is parked 1000 units to the left, and its offset and target are
                // cleared so the next PrepareStatObj does not inherit a leftover value such as
                // -50.
                if (paradeStat.X > base.Camera.X + 600)
                {
                    paradeStat.X = base.Camera.X - 1000;
                    paradeStat.Active = false;
                    paradeStat.targetOffsetX = 0;
                    paradeStat.target = null;
                }
            }

            foreach (BrawlerContainerObj balloon in m_balloonList)
            {
                // A balloon that rises 300 units above the camera reappears 300 to 400 units below
                // it, at a random X within 500 of the camera, and keeps its speed and heading.
                if (balloon.Y <= base.Camera.Y - 300)
                {
                    balloon.Y = base.Camera.Y + RNG.get(722).RandomFloat(300, 400);
                    balloon.X = base.Camera.X + RNG.get(723).RandomFloat(-500, 500);
                }
                
                balloon.Position += balloon.Heading * balloon.TurnSpeed * elapsedSeconds;
            }

            foreach (SpriteObj confetti in m_confettiList)
            {
                // Confetti mirrors the balloons: a piece that falls 300 units below the camera
                // reappears 300 to 400 units above it.
                if (confetti.Y > base.Camera.Y + 300)
                {
                    confetti.Y = base.Camera.Y - RNG.get(724).RandomFloat(300, 400);
                    confetti.X = base.Camera.X + RNG.get(725).RandomFloat(-500, 500);
                }

                confetti.Position += confetti.Heading * confetti.TurnSpeed * elapsedSeconds;
            }

            // Sine this - use m_sparkerList[0] offset
            float sineValue = (float)Math.Sin(m_totalElapsedSeconds);
            // Update sparkers
            if (m_sparkersDisplayed)
            {
                // Indexes 1 to 8 circle index 0: each angle grows by 30 per second, and the point
                // on a radius-150 circle around index 0 is flattened by setting Y to circleY /
                // 2.65 + 100. A circle Y of 265 gives 200. The sparker list must hold at least 12
                // entries while this flag is set.
                for (int i = 1; i < 9; i++)
                {
                    EnemyObj sparker = m_sparkerList[i];
                    sparker.Orientation += 30 * elapsedSeconds;
                    Vector2 circlePos = CDGMath.GetCirclePosition(sparker.Orientation, 150, m_sparkerList[0].Position);
                    sparker.Position = new Vector2(circlePos.X, (circlePos.Y * 1 / 2.65f) + 100);
                }

                // Indexes 9 to 11 bob against index 0's Y by up to 50 units. Index 10 moves with
                // the sine and 9 and 11 move against it.
                for (int i = 9; i < 12; i++)
                {
                    EnemyObj sparker = m_sparkerList[i];
                    if (i % 2 == 0)
                    {
                        sparker.Y = m_sparkerList[0].Y + sineValue * 50;
                    }
                    else
                    {
                        sparker.Y = m_sparkerList[0].Y - sineValue * 50;
                    }
                }

                // Indexes 14 and later circle the miniboss at index 13 in the same way. Their
                // height is index 13's jumpAnchorOffsetY + 20, plus or minus 20 * sine, with
                // neighbours in opposite phase, so they rise and fall with the expert-style bob of
                // their centre.
                for (int i = 14; i < m_sparkerList.Count; i++)
                {
                    EnemyObj sparker = m_sparkerList[i];
                    sparker.Orientation += 30 * elapsedSeconds;
                    Vector2 circlePos = CDGMath.GetCirclePosition(sparker.Orientation, 150, m_sparkerList[13].Position);
                    sparker.Position = new Vector2(circlePos.X, (circlePos.Y * 1 / 2.65f) + 100);

                    if ((i - 14) % 2 == 0)
                    {
                        sparker.jumpAnchorOffsetY = m_sparkerList[13].jumpAnchorOffsetY + 20 + sineValue * 20;
                    }
                    else
                    {
                        sparker.jumpAnchorOffsetY = m_sparkerList[13].jumpAnchorOffsetY + 20 - sineValue * 20;
                    }
                }
            }

            if (m_blackMasksDisplayed)
            {
                // Black masks from index 8 on hover at 30 ± 20 units, with neighbours in opposite
                // phase.
                for (int i = 8; i < m_blackMaskList.Count; i++)
                {
                    EnemyObj blackmask = m_blackMaskList[i];
                    if ((i - 8) % 2 == 0)
                    {
                        blackmask.jumpAnchorOffsetY = 30 + sineValue * 20;
                    }
                    else
                    {
                        blackmask.jumpAnchorOffsetY = 30 - sineValue * 20;
                    }
                }
            }

            if (m_timeBombsDisplayed)
            {
                for (int i = 0; i < m_timeBombList.Count; i++)
                {
                    // Each bomb is 0.75 radians later in phase than the one before, so a wave runs
                    // down the line: bomb 0 follows sin(t) and bomb 1 follows sin(t + 0.75).
                    float sineValue2 = (float)Math.Sin(m_totalElapsedSeconds + i * 0.75f);
                    EnemyObj timeBomb = m_timeBombList[i];
                    timeBomb.jumpAnchorOffsetY = 30 + sineValue2 * 20;
                }
            }

            base.Update(elapsedSeconds);
        }

        public override void OnExit()
        {
            // On leave, the network time scale is turned off and the speed-up is reset to 1, so
            // the fast-forward from HandleInput does not carry over to the next screen.
            Net.AcceptTimeScale = false;
            GameController.timeScaleMod = 1;
            base.OnExit();
        }

        /// <summary>
        /// Only the lobby master controls speed. The speed goes back to 1 on every call and is set
        /// to 5 when Start on the host controller or Enter registers as pressed, and the value is
        /// sent through CreditsScreen.TimeScaleSync each call.
        /// </summary>
        public override void HandleInput()
        {
            if (Lobby.IsMaster)
            {
                GameController.timeScaleMod = 1;

                if (Game.InputManager.ButtonPressed(Buttons.Start, (sbyte)hostControllerIndex) ||
                    Game.InputManager.KeyPressed(Keys.Enter))
                {
                    GameController.timeScaleMod = 5;
                }

                CreditsScreen.TimeScaleSync((byte)GameController.timeScaleMod);
            }

            base.HandleInput();
        }

        /// <summary>
        /// Draws the static layers in three parts around the balloon layer (ID 29): the base draws
        /// the layers before it, the balloon objects are drawn in their own batch with point
        /// sampling and the global shader, then the base draws the layers after it. If the range
        /// has no balloon layer, the whole range goes to the base.
        /// </summary>
        protected override void DrawStaticObjs(int startLayerIndex, int endLayerIndex, float elapsedSeconds, LayerList[] layers = null)
        {
            LayerList[] _layerArray = layers;
            if (_layerArray == null)
                _layerArray = m_layerArray;

            // Find the mid-point of StaticObjects
            int midPointArrayIndex = -1;
            for (int i = startLayerIndex; i <= endLayerIndex; i++)
            {
                LayerList layerList = _layerArray[i];
                if (layerList.layerID == 29)
                {
                    midPointArrayIndex = i;
                    break;
                }
            }

            if (midPointArrayIndex != -1)
            {
                // midPointArrayIndex - 1 can be less than startLayerIndex when the balloon layer
                // is the first one in the range, and that empty range goes to the base unchanged.
                base.DrawStaticObjs(startLayerIndex, midPointArrayIndex - 1, elapsedSeconds, _layerArray);

                Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, Game.shaderManager.globalShader, Camera.TransformMatrix);
                LayerList balloonLayerList = _layerArray[midPointArrayIndex];
                for (int i = 0; i < balloonLayerList.count; i++)
                {
                    balloonLayerList.values[i].Draw(Camera, elapsedSeconds);
                }
                Camera.End();

                base.DrawStaticObjs(midPointArrayIndex + 1, endLayerIndex, elapsedSeconds, _layerArray);
            }
            else
            {
                base.DrawStaticObjs(startLayerIndex, endLayerIndex, elapsedSeconds, layers);
            }
        }

        /// <summary>
        /// Draws the base scene, then each active stat card in camera space with linear filtering,
        /// then a 960 by 540 black quad in screen space, with no camera transform, multiplied by
        /// paradeBlackOverlay. At 0 the quad is fully transparent.
        /// </summary>
        public override void Draw(float elapsedSeconds)
        {
            base.Draw(elapsedSeconds);

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, Camera.TransformMatrix);

            foreach (ParadeStatObj paradeStat in m_paradeStatsList)
            {
                if (paradeStat.Active)
                    paradeStat.Draw(Camera, elapsedSeconds);
            }

            Camera.End();

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black * paradeBlackOverlay);
            Camera.End();
        }

        /// <summary>
        /// Cleans up once, guarded by IsDisposed: empties and nulls every list, disposes each stat
        /// card, stops all seven looping sounds immediately, disposes the nine step-sound helpers,
        /// then calls the base Dispose last.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_playerList.Clear();
                m_playerList = null;
                m_hopliteList.Clear();
                m_hopliteList = null;
                m_sparkerList.Clear();
                m_sparkerList = null;
                m_minitaursList.Clear();
                m_minitaursList = null;
                m_artilleristsList.Clear();
                m_artilleristsList = null;
                m_grenadiersList.Clear();
                m_grenadiersList = null;
                m_spinnersList.Clear();
                m_spinnersList = null;
                m_buffersList.Clear();
                m_buffersList = null;
                m_snipersList.Clear();
                m_snipersList = null;
                m_bruteList.Clear();
                m_bruteList = null;
                m_shieldKnightList.Clear();
                m_shieldKnightList = null;
                m_lycaonList.Clear();
                m_lycaonList = null;
                m_timeBombList.Clear();
                m_timeBombList = null;
                m_leechList.Clear();
                m_leechList = null;
                m_blackMaskList.Clear();
                m_blackMaskList = null;
                m_hexxerList.Clear();
                m_hexxerList = null;
                m_keyList.Clear();
                m_keyList = null;
                m_mgTurretList.Clear();
                m_mgTurretList = null;
                m_bossList.Clear();
                m_bossList = null;
                m_fighter = null;
                m_tank = null;
                m_engineer = null;
                m_sniper = null;

                m_balloonList.Clear();
                m_balloonList = null;

                m_confettiList.Clear();
                m_confettiList = null;

                for (int i = 0; i < m_paradeStatsList.Count; i++)
                {
                    m_paradeStatsList[i].Dispose();
                    m_paradeStatsList[i] = null;
                }
                m_paradeStatsList.Clear();
                m_paradeStatsList = null;

                m_bgObjsList.Clear();
                m_bgObjsList = null;
                m_addedBGObjsList.Clear();
                m_addedBGObjsList = null;

                GameController.soundManager.StopEvent(m_bruteSFX, STOP_MODE.IMMEDIATE);
                m_bruteSFX = null;
                GameController.soundManager.StopEvent(m_sparkerSFX, STOP_MODE.IMMEDIATE);
                m_sparkerSFX = null;
                GameController.soundManager.StopEvent(m_spinSFX, STOP_MODE.IMMEDIATE);
                m_spinSFX = null;
                GameController.soundManager.StopEvent(m_fighterSpinSFX, STOP_MODE.IMMEDIATE);
                m_fighterSpinSFX = null;
                GameController.soundManager.StopEvent(m_tankDashSFX, STOP_MODE.IMMEDIATE);
                m_tankDashSFX = null;
                GameController.soundManager.StopEvent(m_cronusSFX, STOP_MODE.IMMEDIATE);
                m_cronusSFX = null;
                GameController.soundManager.StopEvent(m_timeBombSFX, STOP_MODE.IMMEDIATE);
                m_timeBombSFX = null;

                DisposeHelper(m_menoetiusWalkFrameSound);
                m_menoetiusWalkFrameSound = null;
                DisposeHelper(m_coeusWalkFrameSound);
                m_coeusWalkFrameSound = null;
                DisposeHelper(m_lelantosWalkFrameSound);
                m_lelantosWalkFrameSound = null;
                DisposeHelper(m_prometheusWalkSound);
                m_prometheusWalkSound = null;
                DisposeHelper(m_fighterWalkFrameSound);
                m_fighterWalkFrameSound = null;
                DisposeHelper(m_tankWalkFrameSound);
                m_tankWalkFrameSound = null;
                DisposeHelper(m_sniperWalkFrameSound);
                m_sniperWalkFrameSound = null;
                DisposeHelper(m_engineerWalkFrameSound);
                m_engineerWalkFrameSound = null;
                DisposeHelper(m_sniperCrawlFrameSound);
                m_sniperCrawlFrameSound = null;

                base.Dispose();
            }
        }
    }
}
