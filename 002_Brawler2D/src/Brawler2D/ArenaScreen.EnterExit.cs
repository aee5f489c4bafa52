/*
 * Handles an arena screen's entry, exit and zone-to-zone transitions, plus the mission-start
 * banner and camera slow-down effects around them. OnEnter finds the starting zone through
 * SwapArenaZones, sizes the camera from it, may move players to a checkpoint arrival zone, resets
 * per-player state, and schedules the intro banner and a three-second invincibility window with
 * Tween.RunFunction callbacks named by string. The banner chains StartMissionAnimation,
 * PlayStartMissionSFXEvents, MissionStartTypeWrite, MissionStartStamp2, StartMissionAnimationOut
 * and FinishMissionStartAnimation, and RandomizeCoordinates takes elapsed seconds to fill the
 * coordinate line. StartZoneTransition either runs the zone transition logic set or leaves the
 * stage, and OnExit undoes what OnEnter registered and resets networked state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalmeVik;
using InputSystem2;
using Tweener;
using Ease = Tweener.Ease;
using FMOD;
using static BlitNet;
using Steamworks;

namespace Brawler2D
{
    public partial class ArenaScreen : BrawlerGameScreen
    {
        /// <summary>
        /// Begins moving from oldZone to newZone, or ends the stage when newZone is null. oldZone
        /// is read for its transition type and tag in every case, so it must not be null. The
        /// transition flags are set and the catMovementDirection, go-cat timer and go-cat display
        /// are cleared before anything else runs.
        /// </summary>
        public void StartZoneTransition(TransitionZone oldZone, TransitionZone newZone)
        {
            n_transitioning = true;

            m_zoneTransitioning = true;
            catMovementDirection = TriggerType.None;
            m_goCatDisplayTimer = 0;
            m_displayGoCat = false;

            m_zoneToTransitionTo = newZone;
            m_zoneToTransitionFrom = oldZone;

            // The transition style comes from the zone being left, not the one being entered.
            m_screenTransitionType = oldZone.transitionType;

            GameController.soundManager.PlayEvent("event:/SFX/Environments/Transitions/sfx_env_transition_wind_gust", null);

            // Downed players are revived before the per-player reset below; the false argument
            // passes straight through to the player manager.
            Game.PlayerManager.ReviveAllDownedPlayers(false);

            // Makes sure all players are moving at the same time
            makePlayersInvincible = true;
            // Each class's own invincibility is cleared and full opacity restored, leaving the
            // screen-wide makePlayersInvincible flag as the protection during the move, and any
            // turrets the player placed are destroyed.
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                player.currentPlayerClass.SetInvincible(0, false);
                player.currentPlayerClass.Opacity = 1;
                player.DestroyPlayerTurrets(true);
            }

            if (newZone != null)
            {
                // The zone transition logic set runs inside a NetScope<Forced> block, which limits
                // that mode to this one Execute call and ends it when the block is left.
                using (new NetScope<Forced>())
                {
                    m_zoneTransitionLS.Execute();
                }
            }
            else // Reached the end of the stage
            {
                // Only these three tags do anything; a final zone with any other tag leaves the
                // transition flags set without loading or showing a screen. End_Exit and End_Stage
                // take the same path.
                switch (oldZone.Tag)
                {
                    case "End_Exit":
                        ExitStage();
                        break;

                    case "End_WrapUp":
                        DisplayWrapUpScreen();
                        break;
                    case "End_Stage":
                        ExitStage();
                        break;
                }

            }
        }

        /// <summary>
        /// Loads the next screen. A null or empty stageToLoad, which OnEnter resets to empty, sends
        /// the host back to hostPlayer.currentMap; otherwise the named stage loads, except for the
        /// first-time cutscene case below.
        /// </summary>
        protected virtual void ExitStage()
        {
            if (stageToLoad == null || stageToLoad == "")
            {
                Game.ScreenManager.LoadScreen(Game.PlayerManager.hostPlayer.currentMap, this.hostControllerIndex);

            }
            else
            {
                PlayerObj player = Game.PlayerManager.hostPlayer;

                // Hey so when a play for the first time they always load the Cutscene_Cave stage but 
                //  since the transition zone doesnn't have a tag like the other levels we can't pull where the
                //  was heading in the world ecyc soo lets expleicitly check for it here and mnake them head for the camp
                if(player != null && player.dialogueDisplayType == DialogueDisplayType.NeverPlay && 
                    this.stageToLoad.Contains("Cutscene_") && Game.ScreenManager.ignoreDialogueType(this.stageToLoad) == false)
                {
                    // The cutscene stage is recorded as beaten for all players before Camp loads,
                    // so it counts as done even though it is never loaded; the three flags pass
                    // through unchanged.
                    Game.PlayerManager.SetAllPlayerStageState(this.stageToLoad, StageState.Beaten, false, true, true);
                    Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);
                }
                else
                {
                    Game.ScreenManager.LoadScreen(stageToLoad, this.hostControllerIndex);
                }
            }
        }

        /// <summary>
        /// Appends enemy to currentAndGlobalEnemyArray unless the same reference is already there,
        /// found by a linear scan, so adding twice is harmless but each call costs O(n). The count
        /// is bumped in the same statement as the store, which keeps the array packed from index
        /// zero.
        /// </summary>
        public void AddToCurrentEnemyList(EnemyObj enemy)
        {
            bool enemyAlreadyAdded = false;
            for (int i = 0; i < currentAndGlobalEnemyArray_count; i++)
            {
                if (currentAndGlobalEnemyArray[i] == enemy)
                {
                    enemyAlreadyAdded = true;
                    break;
                }
            }

            if (enemyAlreadyAdded == false)
            {
                currentAndGlobalEnemyArray[currentAndGlobalEnemyArray_count++] = enemy;
            }

        }

        /// <summary>
        /// Tells every ITriggerAnimObj on any layer that touches the current zone that the arena
        /// was entered. An object counts if its absolute bounds intersect the zone's rectangle or
        /// the zone reports containing them. m_currentZone must already be set, since its zoneRect
        /// is read first.
        /// </summary>
        public void RunAllTriggerAnims()
        {
            ArenaZoneRect zoneRect = m_currentZone.zoneRect;
            CDGRect zoneRectAABB = zoneRect.ToCDGRect();

            {  // Do trigger animations for all triggers in current and global zone list.
                for (int i = 0; i < m_layerArray_count; ++i)
                {
                    LayerList layerList = m_layerArray[i];
                    
                    for (int j = 0; j < layerList.count; ++j)
                    {
                        GameObj gameObj = layerList.values[j];

                        if (gameObj is ITriggerAnimObj)
                        {
                            ITriggerAnimObj trigger = (ITriggerAnimObj)gameObj;

                            CDGRect triggerAABB = gameObj.AbsBounds;
                            if (triggerAABB.Intersects(zoneRectAABB) ||
                                zoneRect.Contains(triggerAABB))
                            {
                                trigger.EnteredArena();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prepares the screen each time it becomes active. Order matters: the starting zone must
        /// be found before bounds and camera are taken from m_currentZone, the camera is placed
        /// before checkpoint positioning may move it again, and loadFromCheckpoint is read by the
        /// intro check before it is cleared near the end.
        /// </summary>
        public override void OnEnter()
        {
            m_arenaTriggerUnlockCounter = 0;
            m_lastClientLeave = null;

            // Rich presence is reported only for real stages; Camp_Base screens skip it and also
            // skip recording lastStagePlayed below.
            if (!(this is Camp_Base))
                uP2P.rich("RichPresenceLevel", LocaleBuilder.getResourceString("LOC_ID_RICH_PRESENCE_LEVEL_DESCRIPTION"));

            // Per-run counters start at zero, and stageToLoad is cleared so ExitStage falls back
            // to the host's map unless a destination is set during play.
            goldGainedInLevel = 0;
            timeSpentInLevel = 0;
            goldGainedFromLastChest = 0;
            stageToLoad = "";

            if (!(this is Camp_Base))
            {
                Game.ScreenManager.lastStagePlayed = this.stageName;
            }

            PlayMusic(m_defaultSongType);

            PlayAmbience();

            StartLevelTimer();

            m_missionFailed = false;

            FadeScreen(0.5f, 1, 0); // Forcing a fade out

            // With no active players hostControllerIndex keeps whatever value it already had.
            if (Game.PlayerManager.numActivePlayers > 0)
                hostControllerIndex = Game.PlayerManager.activePlayerArray[0].controllerIndex;

            // Physics bounds span the level's extreme points: left 0, right 4000, top -500 and
            // bottom 1000 give a rectangle at (0, -500) with width 4000 and height 1500.
            Game.PhysicsManager.CollisionBounds = new CDGRect(leftMostXPt, topMostYPt, rightMostXPt - leftMostXPt, bottomMostYPt - topMostYPt);

            Camera.PositionInterpSpeed = 60f;
            Camera.ZoomInterpSpeed = 60f;

            // The starting zone is the first global zone whose rectangle intersects a 1x1
            // rectangle at playerStartingPos; the loop stops at the first hit, so overlapping
            // zones resolve by list order.
            foreach (ArenaZone zone in m_globalZones)
            {
                ArenaZoneRect zoneRect = zone.zoneRect;
                if (CDGMath.Intersects(zoneRect.ToCDGRect(), new CDGRect(playerStartingPos.X, playerStartingPos.Y, 1, 1)))
                {
                    SwapArenaZones(zone);
                    break;
                }
            }

            if (m_currentZone == null) //Arena Zone wasn't found. Unavoidable crash.  
                throw new Exception("Cannot find starting zone. Please add a player start position");

            m_maxArenaBounds = m_currentZone.zoneRect.ToCDGRect();
            // The narrowest view is a fraction of screen width: innerZonePercent 0.8 on a
            // 1920-pixel screen gives 1536, which setZoomByWidth uses below.
            m_minArenaWidth = m_currentZone.zoneRect.innerZonePercent * JalmeVikEV.ScreenWidth;
            m_axisLock = m_currentZone.zoneRect.axisLock;
            m_calculatedBounds = m_maxArenaBounds;

            PositionPlayers();

            Camera.Position = playerStartingPos;
            Camera.setZoomByWidth(m_minArenaWidth);
            ConstrainCamera();

            m_previousCameraPos = Camera.Position;

            // X puts the camera's left edge on the zone's left edge (Left plus half the camera
            // width); Y is the zone's vertical centre.
            m_cameraStartingPos = new Vector2(m_currentZone.zoneRect.Left + Camera.Width / 2, m_currentZone.zoneRect.Center.Y);

            {
                // Set players to checkpoints if coming from checkpoint.
                PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
                // Checkpoint state is restored only when a tag was recorded, while
                // PositionPlayersAtCheckpoint runs either way and does nothing unless the stored
                // stage name matches this stage. Without a checkpoint load the host's checkpoint
                // fields are cleared, so an old checkpoint cannot apply on a later entry.
                if (Game.ScreenManager.loadFromCheckpoint && disableCheckpoints == false)
                {
                    if(hostPlayer != null && hostPlayer.checkpointTransitionZoneTag != ""){
                        Game.ScreenManager.LoadCheckpointState();
                    }
                    PositionPlayersAtCheckpoint();
                }
                else if (hostPlayer != null)
                {
                    hostPlayer.checkpointTransitionZoneTag = "";
                    hostPlayer.checkpointStageName = "";
                }
            }

            {
                int activeCount = 0;
                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; ++i)
                {
                    PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                    // Class state, stats and starting mastery are reset for every active player,
                    // and startingGold records goldCollected at entry.
                    player.ResetAllClassStates(true);

                    player.ResetGameStats();
                    player.AddTextObjsToTextManager();

                    player.currentPlayerClass.PlayAnimation("StandStart", "StandEnd", true, false);

                    player.UpdateStartingMastery();
                    player.startingGold = player.goldCollected;

                    if (playIntroAnimation)
                    {
                        // Single player passes false to StartPlayerIntroAnim and multiplayer
                        // passes true; what the flag changes is decided inside that method.
                        if(Game.PlayerManager.isSinglePlayer)
                        {
                            this.StartPlayerIntroAnim(player, false);
                        }
                        else
                        { 
                            this.StartPlayerIntroAnim(player, true);
                        }
                    }
                    if (!this.isInterlude)
                    {
                        // Outside interludes the stats panel is reset, shifted 200 left and
                        // tweened back by 200 with a Back ease, each panel starting 0.05 s after
                        // the previous one: the third waits m_gameStatsDisplayDelay + 0.1 s.
                        // activeCount advances only here, so the stagger follows only panels that
                        // animate.
                        player.gameStatObj.Reset();
                        player.gameStatObj.Update(0);
                        player.gameStatObj.X -= 200;
                        Tween.By(player.gameStatObj, 0.25f, Ease.Back.EaseOutSmall, "delay", m_gameStatsDisplayDelay + activeCount * 0.05f, "X", 200);
                        activeCount++;
                    }
                    // Each player class is registered with physics here and removed again in
                    // OnExit.
                    Game.PhysicsManager.AddObj(player.currentPlayerClass); // GC
                }

                // The mission banner starts 0.5 s later only on real stages with the intro
                // animation on, and not when resuming from a checkpoint.
                if (playIntroAnimation && !(this is Camp_Base) && !Game.ScreenManager.loadFromCheckpoint)
                {
                    Tweener.Tween.RunFunction(0.5f, this, "StartMissionAnimation");
                }

                // Cleared after its last read so the next entry is not treated as a checkpoint
                // load unless it is set again.
                Game.ScreenManager.loadFromCheckpoint = false;

                // Players stay invincible for 3 s, until the tween calls
                // OnEnterInvincibleComplete.
                makePlayersInvincible = true;
                Tween.RunFunction(3, this, "OnEnterInvincibleComplete");
                LogLevelStarted();
                // base.OnEnter runs last, after all arena state is in place.
                base.OnEnter();
            }
        }

        /// <summary>
        /// Reports the stage start to StatsHelper only on the lobby master. The first matching
        /// world prefix in the stage name wins, and a name containing none of them reports nothing.
        /// </summary>
        private void LogLevelStarted()
        {            
            if (!Lobby.IsMaster)
                return;

            if (stageName.Contains("Level_W01"))
                StatsHelper.LevelStarted("W01");
            else if (stageName.Contains("Level_W02"))
                StatsHelper.LevelStarted("W02");
            else if (stageName.Contains("Level_W03"))
                StatsHelper.LevelStarted("W03");
            else if (stageName.Contains("Level_W04"))
                StatsHelper.LevelStarted("W04");
            else if (stageName.Contains("Level_W05"))
                StatsHelper.LevelStarted("W05");
            else if (stageName.Contains("Level_W99"))
                StatsHelper.LevelStarted("W99");
        }

        /// <summary>
        /// Mirrors LogLevelStarted for failures, with the same master check and the same
        /// first-match world lookup.
        /// </summary>
        private void LogLevelFailed()
        {
            if (!Lobby.IsMaster)
                return;

            if (stageName.Contains("Level_W01"))
                StatsHelper.LevelFailed("W01");
            else if (stageName.Contains("Level_W02"))
                StatsHelper.LevelFailed("W02");
            else if (stageName.Contains("Level_W03"))
                StatsHelper.LevelFailed("W03");
            else if (stageName.Contains("Level_W04"))
                StatsHelper.LevelFailed("W04");
            else if (stageName.Contains("Level_W05"))
                StatsHelper.LevelFailed("W05");
            else if (stageName.Contains("Level_W99"))
                StatsHelper.LevelFailed("W99");
        }


        /// <summary>
        /// Called by name from the three-second tween set in OnEnter; ends the entry invincibility
        /// window.
        /// </summary>
        public void OnEnterInvincibleComplete()
        {
            makePlayersInvincible = false;
            
        }

        /// <summary>
        /// Moves the camera and players into the arrival zone saved in the host's checkpoint. It
        /// acts only when checkpointStageName equals this stage and a global zone holds a
        /// transition zone with the saved tag whose type is one of the four Arrives values; zones
        /// with the same tag but another type are passed over.
        /// </summary>
        private void PositionPlayersAtCheckpoint()
        {                        
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            ArenaZone zoneToLoadIn = null;
            TransitionZone specificTransitionZone = null;
            if (hostPlayer != null && hostPlayer.checkpointStageName == this.stageName)
            {
                string zoneTagToGoTo = hostPlayer.checkpointTransitionZoneTag;

                // Find Arena Zone we need to position players in.
                // Append Transition Effect to given transition effect.
                if (hostPlayer.checkpointTransitionZoneTag != "")
                {
                    foreach (ArenaZone zone in globalZoneList)
                    {
                        foreach (TransitionZone item in zone.transitionZoneList)
                        {
                            if (zoneTagToGoTo == item.Tag)
                            {
                                if (item.transitionType == TransitionType.ArrivesBottom ||
                                    item.transitionType == TransitionType.ArrivesLeft ||
                                    item.transitionType == TransitionType.ArrivesRight ||
                                    item.transitionType == TransitionType.ArrivesTop)
                                {
                                    zoneToLoadIn = zone;
                                    specificTransitionZone = item;

                                    // The break leaves only the inner loop, so the outer loop
                                    // keeps scanning and a later zone with a matching arrival zone
                                    // replaces an earlier one.
                                    break;
                                }
                            }
                        }
                    }

                }
            }

            // Position 
            if (zoneToLoadIn != null && specificTransitionZone != null)
            {
                // Repeats the camera setup OnEnter did for the start zone, now centred on the
                // arrival zone, so the view and m_cameraStartingPos match the new current zone.
                SwapArenaZones(zoneToLoadIn);
                Camera.Position = specificTransitionZone.Bounds.Center;
                Camera.setZoomByWidth(m_minArenaWidth);
                ConstrainCamera();
                m_previousCameraPos = Camera.Position;

                m_cameraStartingPos = new Vector2(m_currentZone.zoneRect.Left + Camera.Width / 2, m_currentZone.zoneRect.Center.Y);


                CDGRect newZoneRect = specificTransitionZone.Bounds;
                {

                    Vector2 newZoneCenter = new Vector2();
                    newZoneCenter = newZoneRect.Center;

                    int numPlayers = Game.PlayerManager.numActivePlayers;

                    // The arrival rectangle is split into equal slots, one per active player:
                    // height 300 with 3 players gives 100, so ArrivesLeft and ArrivesRight place
                    // them at Top+50, Top+150 and Top+250 on the centre X. ArrivesTop and
                    // ArrivesBottom split the width the same way along the centre Y.
                    float posHeight = newZoneRect.Height / (float)numPlayers;
                    float posWidth = newZoneRect.Width / (float)numPlayers;
                    // Clamping keeps slot sizes from going negative if the rectangle has a
                    // negative size.
                    if (posHeight < 0)
                        posHeight = 0;
                    if (posWidth < 0)
                        posWidth = 0;

                    int count = 0;
                    for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                    {
                        PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                        PlayerClassObj playerClass = player.currentPlayerClass;

                        {
                            // Only ArrivesRight sets FlipHorizontally; the other arrival types
                            // reset the sprite to no flip.
                            switch (specificTransitionZone.transitionType)
                            {
                                case TransitionType.ArrivesLeft:
                                    playerClass.Flip = SpriteEffects.None;
                                    playerClass.Position = new Vector2(newZoneCenter.X, (newZoneRect.Top + (count * posHeight) + posHeight / 2));
                                    break;
                                case TransitionType.ArrivesRight:
                                    playerClass.Flip = SpriteEffects.FlipHorizontally;
                                    playerClass.Position = new Vector2(newZoneCenter.X, (newZoneRect.Top + (count * posHeight) + posHeight / 2));

                                    break;
                                case TransitionType.ArrivesTop:
                                    playerClass.Flip = SpriteEffects.None;
                                    playerClass.Position = new Vector2((newZoneRect.Left + (count * posWidth) + posWidth / 2), newZoneCenter.Y);
                                    break;
                                case TransitionType.ArrivesBottom:

                                    playerClass.Flip = SpriteEffects.None;
                                    playerClass.Position = new Vector2((newZoneRect.Left + (count * posWidth) + posWidth / 2), newZoneCenter.Y);
                                    break;
                            }

                            // Records the placed position as the previous position as well, so the
                            // two agree after the move; count then advances to the next slot.
                            playerClass.UpdatePreviousPosition();
                            count++;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Rebuilds the background, foreground and game draw lists for zone, skipping any object
        /// whose absolute bounds miss the zone rectangle unless its forceAddToStage flag is set.
        /// Arena zones (isArena true) leave the lists untouched. Every object on these layers must
        /// implement IBrawlerGameObj, because each is cast to it directly.
        /// </summary>
        protected virtual void AddObjsToDrawLists(ArenaZone zone)
        {

            if (zone.isArena == false)
            {

                // Add global objects to the draw list
                for (int i = 0; i < m_bgLayerArray_count; i++)
                {
                    // Each used slot is set to null before the count is reset, dropping references
                    // to the previous zone's objects instead of leaving them in the backing
                    // arrays.
                    LayerList layerList = m_bgLayerArray[i];

                    for (int j = 0; j < layerList.count; j++) // GC
                    {
                        layerList.values[j] = null;  // GC
                    }
                    layerList.count = 0; // GC
                }

                for (int i = 0; i < m_fgLayerArray_count; i++)
                {
                    LayerList layerList = m_fgLayerArray[i];

                    for (int j = 0; j < layerList.count; j++) // GC
                    {
                        layerList.values[j] = null; // GC
                    }
                    layerList.count = 0; // GC
                }

                for (int j = 0; j < m_gameLayerList.count; j++)  // GC
                {
                    m_gameLayerList.values[j] = null; // GC
                }
                m_gameLayerList.count = 0; // GC

                // Draw global objects and global game objects that aren't in the current zone.
                for (int layers = 0; layers < gameLayerIndex; layers++)
                {
                    // Layers below gameLayerIndex map one-to-one onto m_bgLayerArray at the same
                    // index, unless a layer is flagged addToGameLayer, in which case its objects
                    // join the shared game list instead.
                    LayerList layerList = m_layerArray[layers];

                    for (int j = 0; j < layerList.count; j++)
                    {
                        IBrawlerGameObj obj = (IBrawlerGameObj)layerList.values[j];

                        if (obj.forceAddToStage == false)
                        {
                            CDGRect objBounds = obj.AbsBounds;
                            if (objBounds.Intersects(zone.zoneRect.ToCDGRect()) == false) // Don't draw it, too far away from the zone to see it.
                            {
                                continue;
                            }
                        }
                        if (layerList.addToGameLayer)
                        {
                            m_gameLayerList.values[m_gameLayerList.count++] = obj as GameObj;
                        }
                        else
                            m_bgLayerArray[layers].values[m_bgLayerArray[layers].count++] = obj as GameObj;

                    }
                }

                // Layers above gameLayerIndex fill m_fgLayerArray shifted down by gameLayerIndex +
                // 1: with gameLayerIndex 3 and layerCount 6, layers 4 and 5 fill foreground lists
                // 0 and 1.
                for (int layers = (gameLayerIndex + 1); layers <= (layerCount - 1); layers++)
                {
                    LayerList layerList = m_layerArray[layers];


                    for (int j = 0; j < layerList.count; j++)
                    {
                        IBrawlerGameObj obj = (IBrawlerGameObj)layerList.values[j];
                        if (obj.forceAddToStage == false)
                        {
                            CDGRect objBounds = obj.AbsBounds;
                            if (objBounds.Intersects(zone.zoneRect.ToCDGRect()) == false) // Don't draw it, too far away from the zone to see it.
                            {
                                continue;
                            }
                        }
                        if (layerList.addToGameLayer)
                        {
                            m_gameLayerList.values[m_gameLayerList.count++] = obj as GameObj;
                        }
                        else
                            m_fgLayerArray[layers - (gameLayerIndex + 1)].values[m_fgLayerArray[layers - (gameLayerIndex + 1)].count++] = obj as GameObj;

                    }
                }

                { // Draw terrain
                    // The game layer is handled last, so m_gameLayerList holds moved-in background
                    // objects, then moved-in foreground objects, then this layer's own objects, in
                    // that insertion order.
                    LayerList layerList = m_layerArray[gameLayerIndex];
                    for (int j = 0; j < layerList.count; j++)
                    {
                        IBrawlerGameObj obj = (IBrawlerGameObj)layerList.values[j];

                        if (obj.forceAddToStage == false)
                        {
                            CDGRect objBounds = obj.AbsBounds;
                            if (objBounds.Intersects(zone.zoneRect.ToCDGRect()) == false) // Don't draw it, too far away from the zone to see it.
                            {
                                continue;
                            }
                        }
                        m_gameLayerList.values[m_gameLayerList.count++] = obj as GameObj;

                    }
                }
            }

        }


        /// <summary>
        /// Tears down what entry and play set up: stops screen shake, lets the music event fade
        /// out, destroys each active player's turrets, mines and their sounds, and removes the
        /// player class from physics. The NetReset calls clear the network state of these types
        /// before base.OnExit runs.
        /// </summary>
        public override void OnExit()
        {
            System.Console.WriteLine("ArenaScreen OnExit()");
            // Need to destroy player x things that persists
            ForceStopScreenShake();

            GameController.soundManager.StopEvent(BrawlerScreen.musicEvent, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);

            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                player.DestroyPlayerTurrets(true);
                player.DestroyPlayerMinesAndSFX();
                Game.PhysicsManager.RemoveObj(player.currentPlayerClass);
            }

            ArenaZone.NetReset();
            EnemyObj.NetReset();
            LogicSet.NetReset();
            TriggerObj.NetReset();
            TransitionZone.NetReset();
            base.OnExit();
        }

        /// <summary>
        /// Starts the mission banner. The tweens and delayed calls here name their target methods
        /// by string, so those methods must keep their names for the chain to run.
        /// </summary>
        public void StartMissionAnimation()
        {
            m_displayMissionStart = true;
            Tween.RunFunction(0.25f, this, "PlayStartMissionSFXEvents");

            m_missionStartGradientBG.Opacity = 0;
            Tween.To(m_missionStartGradientBG, 0.5f, Ease.Quad.EaseOut, "delay", 0.25f, "Opacity", 1);

            // The stamp shrinks from 10x to 0.9x in 0.2 s; MissionStartStamp2 then snaps it to
            // 1.2x and settles it at 1x.
            m_missionStartStamp.Scale = new Vector2(10f, 10f);
            Tween.To(m_missionStartStamp, 0.2f, Tween.EaseNone, "ScaleX", 0.9f, "ScaleY", 0.9f);
            Tween.AddEndHandlerToLastTween(this, "MissionStartStamp2"); // creates a bounce effect

            if (this is Camp_Base)
            {
                PlayerObj player = Game.PlayerManager.hostPlayer;
                if (player != null)
                {
                    m_missionLevelTitleText.Text = player.playerName + "'s " + LocaleBuilder.getString("LOC_ID_LEVEL_NAME_BASE_CAMP");
                }
                else
                {
                    m_missionLevelTitleText.Text = LocaleBuilder.getString("LOC_ID_LEVEL_NAME_BASE_CAMP");
                }

            }

            else // It's a level
            {
                m_missionLevelTitleText.Text = LocaleBuilder.getString(Game.ScreenManager.stageFakeName);
            }

            // The paper is measured at unit scale with the full title in place, so scaleNeeded is
            // a ratio of natural widths: a 400-wide title on a 300-wide paper gives (400 + 50) /
            // 300 = 1.5. The paper then collapses to zero and grows to that X scale after 0.3 s.
            m_missionStartPaperBG.Scale = Vector2.One;
            float scaleNeeded = (m_missionLevelTitleText.Bounds.Width + 50) / m_missionStartPaperBG.Bounds.Width; // extend by 25 px each side
            m_missionStartPaperBG.Scale = Vector2.Zero;


            Tween.To(m_missionStartPaperBG, 0.2f, Ease.Back.EaseOut, "delay", 0.3f, "ScaleX", scaleNeeded, "ScaleY", 1);


            // The title is emptied after measuring so MissionStartTypeWrite can fill it in 0.5 s
            // later.
            m_missionLevelTitleText.Text = "";

            if (this is Camp_Base)
            {
                Tween.RunFunction(0.5f, this, "MissionStartTypeWrite", "LOC_ID_LEVEL_NAME_BASE_CAMP");
            }
            else
                Tween.RunFunction(0.5f, this, "MissionStartTypeWrite", Game.ScreenManager.stageFakeName);

            // Turns on the coordinate line with its character count back at zero; the banner
            // slides out 3 s after this call.
            m_randomizeCoordinates = true;
            m_coordinatesCounter = 0;
            Tween.RunFunction(3, this, "StartMissionAnimationOut");


        }

        /// <summary>
        /// Called 0.25 s into the banner; plays the mission-start and mission-name cues together.
        /// </summary>
        public void PlayStartMissionSFXEvents()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_popup_mission_start_on", null);
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_popup_mission_name", null);
        }

        /// <summary>
        /// Slides the banner parts 300 down with staggered delays of 0, 0.04 and 0.08 s. The end
        /// handler attaches to the stamp's tween, which has the longest delay, so
        /// FinishMissionStartAnimation fires once the last part has moved.
        /// </summary>
        public void StartMissionAnimationOut()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_popup_mission_start_off", null);
            Tween.To(m_missionStartGradientBG, 0.2f, Tween.EaseNone, "Opacity", 0);
            Tween.By(m_missionCoordinatesText, 0.2f, Ease.Back.EaseInSmall, "Y", 300);
            Tween.By(m_missionStartPaperBG, 0.2f, Ease.Back.EaseInSmall, "delay", 0.04f, "Y", 300);
            Tween.By(m_missionLevelTitleText, 0.2f, Ease.Back.EaseInSmall, "delay", 0.04f, "Y", 300);
            Tween.By(m_missionStartStamp, 0.2f, Ease.Back.EaseInSmall, "delay", 0.08f, "Y", 300);

            Tween.AddEndHandlerToLastTween(this, "FinishMissionStartAnimation");
        }


        /// <summary>
        /// Sets the title from locString and starts typewriting it. On Camp_Base with a host it
        /// prefixes the host's name and also stores locString as the text's locStringID; otherwise
        /// only the localized text is set.
        /// </summary>
        public void MissionStartTypeWrite(string locString)
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            if (this is Camp_Base && player != null)
            {
                m_missionLevelTitleText.Text = player.playerName + "'s " + LocaleBuilder.getString(locString, this.m_missionLevelTitleText);
                m_missionLevelTitleText.locStringID = locString;
            }
            else
            {
                m_missionLevelTitleText.Text = LocaleBuilder.getString(locString, m_missionLevelTitleText);

            }

            m_missionLevelTitleText.StartTypewriting(60f);
        }


        /// <summary>
        /// Second half of the stamp bounce: jumps to 1.2x and returns to 1x over 0.01 s.
        /// </summary>
        public void MissionStartStamp2()
        {
            m_missionStartStamp.Scale = new Vector2(1.2f, 1.2f);
            Tween.To(m_missionStartStamp, 0.01f, Tween.EaseNone, "ScaleX", 1, "ScaleY", 1);
        }

        /// <summary>
        /// Advances the coordinate line once per 0.05 s of elapsed time. While m_coordinatesCounter
        /// is shorter than a freshly randomized coordinate string, the line shows that many leading
        /// characters, so it types out while its digits keep changing; once the count reaches the
        /// string length, it switches to a fixed string built from the localized stage name and
        /// turns m_randomizeCoordinates off.
        /// </summary>
        private void RandomizeCoordinates(float elapsedSeconds)
        {
            m_coordinatesDelayCounter -= elapsedSeconds;

            if (m_coordinatesDelayCounter <= 0)
            {
                m_coordinatesCounter++;
                m_coordinatesDelayCounter = 0.05f;

                // Each tick draws two new values between 0 and 99 from two separate RNG streams,
                // so the visible digits change every tick.
                float lat = cs.Blit.RNG.get(590).RandomFloat(0f, 99f);
                float longd = cs.Blit.RNG.get(591).RandomFloat(0f, 99f);
                string str = BrawlerHelper.BlitSingleFormatHelper(lat, "0.####") + "' N, " + BrawlerHelper.BlitSingleFormatHelper(longd, "0.####") + "' W";
                if (m_coordinatesCounter < str.Length)
                {
                    m_missionCoordinatesText.Text = str.Substring(0, m_coordinatesCounter);
                }
                else
                {
                    string levelName = LocaleBuilder.getString(Game.ScreenManager.stageFakeName);
                    // An empty localized name returns early with m_randomizeCoordinates still on,
                    // so the last partial text stays and later ticks retry.
                    if (levelName == "")
                        return;

                    string fixedString = "";


                    #region lat
                    // Latitude digits come from the first three letters: each uppercased character
                    // minus 65, the code of 'A', with 48 used past the end of the name. Negative
                    // results are made positive except at the first position, which keeps its
                    // sign. A name 'Cave' yields 2, 0 and 21, giving '2.021'.
                    for (int i = 0; i < 3; i++)
                    {
                        int value = 0;
                        if (i >= levelName.Length)
                            value = 48;
                        else
                            value = Char.ToUpper(levelName[i]) - 65;

                        if (value < 0 && i != 0)
                            value *= -1;
                        fixedString += value.ToString();
                        if (i == 0)
                            fixedString += ".";
                    }
                    #endregion


                    // The first letter's offset picks N when odd and S when even; 'C' gives 2, so
                    // S.
                    fixedString += "' ";
                    int num2 = Char.ToUpper(levelName[0]) - 65;
                    if (num2 % 2 != 0)
                        fixedString += "N";
                    else
                        fixedString += "S";

                    fixedString += ", ";

                    #region long
                    // Longitude repeats this for positions 3 to 5, with the decimal point after
                    // position 3. 'Cave' has only 'E' there, giving 4, then 48 and 48, so
                    // '4.4848'.
                    for (int i = 3; i < 6; i++)
                    {
                        int value = 0;
                        if (i >= levelName.Length)
                            value = 48;
                        else
                            value = Char.ToUpper(levelName[i]) - 65;


                        if (value < 0 && i != 3)
                            value *= -1;
                        fixedString += value.ToString();
                        if (i == 3)
                            fixedString += ".";
                    }
                    #endregion

                    fixedString += "' ";
                    // The second letter's offset picks E when odd and W when even; 'A' gives 0, so
                    // the whole line reads "2.021' S, 4.4848' W".
                    num2 = Char.ToUpper(levelName[1]) - 65;
                    if (num2 % 2 != 0)
                        fixedString += "E";
                    else
                        fixedString += "W";


                    m_randomizeCoordinates = false;
                    m_missionCoordinatesText.Text = fixedString;
                }

            }
        }

        public void FinishMissionStartAnimation()
        {
            m_displayMissionStart = false;
        }

        /// <summary>
        /// Resolves a target category to the last killed or hit player class or enemy held by the
        /// managers and locks onto it; any other value changes nothing.
        /// </summary>
        public void LockCameraToTarget(CameraTargetType targetType)
        {
            switch (targetType)
            {
                case CameraTargetType.LastKilledPlayer:
                    LockCameraToTarget(Game.PlayerManager.lastKilledClass);
                    break;
                case CameraTargetType.LastHitPlayer:
                    LockCameraToTarget(Game.PlayerManager.lastHitClass);
                    break;
                case CameraTargetType.LastKilledEnemy:
                    LockCameraToTarget(Game.EnemyManager.lastKilledEnemy);
                    break;
                case CameraTargetType.LastHitEnemy:
                    LockCameraToTarget(Game.EnemyManager.lastHitEnemy);
                    break;
            }
        }

        /// <summary>
        /// Locking also turns off character camera bounds. DisableCameraTargetLock releases the
        /// target but leaves those bounds off, so EnableCharacterCameraBounds must be called
        /// separately to restore them.
        /// </summary>
        public void LockCameraToTarget(GameObj target)
        {
            m_disableCharacterCameraBounds = true;
            m_lockCameraToTarget = true;
            m_cameraTarget = target;
        }

        public void DisableCameraTargetLock()
        {
            m_lockCameraToTarget = false;
            m_cameraTarget = null;
        }

        public void EnableCharacterCameraBounds()
        {
            m_disableCharacterCameraBounds = false;
        }

        /// <summary>
        /// Starts a slow-motion moment on a death. Running slowdown tweens on GameController and
        /// the sound manager are stopped, and time scale, pitch and hsvOpacity are reset to 1
        /// first, so the new effect starts from normal speed; sniper slow-time snapshots are faded
        /// out too. m_cameraZoomCounter stores duration times timeScale: 2 s at 0.25 gives 0.5.
        /// </summary>
        public void StartCameraSlowEffect(float timeScale, float duration)
        {
            // Only this variant clears m_beforeDeathSongType; StartCameraZoomEffectByTarget leaves
            // it as it is.
            m_beforeDeathSongType = null;

            Tweener.Tween.StopAllContaining_Type(typeof(GameController), "TimeSlowDownScale", false);
            Tweener.Tween.StopAllContaining(GameController.soundManager, "TimeSlowDownPitch", false);
            GameController.timeScaleMod = 1f;
            GameController.soundManager.globalPitch = 1;
            hsvOpacity = 1f;
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                PlayerClassObj_Sniper sniperClass = player.currentPlayerClass as PlayerClassObj_Sniper;
                if (sniperClass != null) // Stop SlowTime Snapshot if sniper
                    sniperClass.StopSlowTimeSnapshot(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            }
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_last_death", null);
            GameController.timeScaleMod = timeScale;
            m_cameraZoomCounter = duration * timeScale;
        }

        /// <summary>
        /// Same reset and slow-down as StartCameraSlowEffect, but it picks the enemy death sound
        /// when target is an EnemyObj and ends by locking the camera onto target, which also
        /// disables character camera bounds.
        /// </summary>
        public void StartCameraZoomEffectByTarget(float timeScale, float duration, GameObj target)
        {
            Tweener.Tween.StopAllContaining_Type(typeof(GameController), "TimeSlowDownScale", false);
            Tweener.Tween.StopAllContaining(GameController.soundManager, "TimeSlowDownPitch", false);
            GameController.timeScaleMod = 1f;
            GameController.soundManager.globalPitch = 1;
            hsvOpacity = 1f;
            // Stop all SlowedTime Player Sfx
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                PlayerClassObj_Sniper sniperClass = player.currentPlayerClass as PlayerClassObj_Sniper; 
                if(sniperClass != null)
                    sniperClass.StopSlowTimeSnapshot(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            }
            if (target is EnemyObj)
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_last_death_enemy", null);
            else
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_last_death", null);
            GameController.timeScaleMod = timeScale;
            m_cameraZoomCounter = duration * timeScale;
            LockCameraToTarget(target);
        }
    }
}
