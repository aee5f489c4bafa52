/*
 * Runs the arena screen's per-frame game logic, moves players between zones, and plays the
 * screen's timed overlays. Update is the driver: it returns early for dialogue, offline options or
 * pause, then ticks the managers, picks the current zone from player positions and adjusts the
 * camera bounds. It also runs the guide-cat arrow, the mission end sequences and network position
 * sends. UpdateCurrentZone calls SwapArenaZones, which replaces m_currentZone, the physics
 * collision bounds, the draw lists, the combined enemy array and the camera limits in a fixed
 * order. The message banner and the warning overlay are tween sequences that chain through
 * callbacks named by string, so those method names must stay in step with the Tween calls.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalmeVik;
using Tweener;
using Tweener.Ease;
using SpriteSystem2;
using Blit;
using FMOD;

namespace Brawler2D
{
    public partial class ArenaScreen : BrawlerGameScreen
    {
        /// <summary>
        /// Order inside a frame matters: managers update before the zone check, so zone swaps use
        /// positions from this frame. Layer refreshes run after base.Update, and mission-end checks
        /// come last. Online sessions set UpdateIfCovered so play keeps running under overlay
        /// screens.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            UpdateIfCovered = UpdateIfCovered || BlitNet.Online;

            if (Net.HasScreen<OptionsScreen>() ||
                Net.HasScreen<OptionsXBOScreen>())
            {
                // In multiplayer we can't pause the game, so just stop walking.
                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; ++i)
                {
                    // Only local players are touched; remote players' states come over the
                    // network.
                    PlayerObj pObj = Game.PlayerManager.activePlayerArray[i];
                    if (pObj.IsLocal() && (
                        pObj.currentPlayerClass.State == CharacterState.Walking ||
                        pObj.currentPlayerClass.State == CharacterState.Idle))
                    {
                        // Zeroing speed and forcing Idle means a player who was walking when the
                        // menu opened doesn't keep sliding. Players in other states, such as
                        // attacking, are left alone.
                        pObj.currentPlayerClass.CurrentSpeed = 0;
                        pObj.currentPlayerClass.State = CharacterState.Idle;
                    }
                }
            }

            // Dialogue always halts the arena. Options halt it only offline, because online the
            // options screen is an overlay and play must continue.
            if ((Game.ScreenManager.CurrentScreenType == ScreenType.Dialogue) || 
                (!BlitNet.Online && Game.ScreenManager.CurrentScreenType == ScreenType.Options))
            {
                return;
            }
            if (base.IsPaused == true)
            {
                return;
            }

            if (m_countLevelTime)
            {
                // m_levelTimer runs only while m_countLevelTime is set. timeSpentInLevel below
                // counts every frame that gets this far.
                m_levelTimer += elapsedSeconds;
            }
            if (!base.IsPaused)
            {
                timeSpentInLevel += elapsedSeconds;
            }

            if (m_messageTextDisplayCounter > 0)
            {
                // With a duration of 3, the counter reaches zero after about 3 seconds of updates,
                // and HideMessageText then starts the slide-out.
                m_messageTextDisplayCounter -= elapsedSeconds;
                if (m_messageTextDisplayCounter <= 0)
                {
                    HideMessageText();
                }
            }

            if (m_randomizeCoordinates == true)
            {
                RandomizeCoordinates(elapsedSeconds);
            }

            // Clear all objects from the draw arrays currently added.  These need to be refreshed each time
            // a new zone is swapped.
            for (int i = 0; i < m_drawArrayAdds_count; ++i)
            {
                // Entries are nulled up to the old count and the count is reset, so the fixed
                // array is reused with no allocation.
                m_drawArrayAdds[i] = null;
            }
            m_drawArrayAdds_count = 0;

            PlayerObj hp = Game.PlayerManager.hostPlayer;

            // The guide cat is only wanted when the host has a level in that skill. Otherwise any
            // arrow still showing is turned off.
            if (hp != null && hp.GetSkillLevel(SkillType.Cat_All) > 0)
            {
                if (m_currentZone.isArena == false &&
                    base.Camera.Position == m_previousGoCatCameraPos &&
                    catMovementDirection != TriggerType.None &&
                    m_displayGoCat == false)
                {
                    // Prepare the floating arrow to make an appearance in 8 seconds.
                    m_goCatDisplayTimer += elapsedSeconds;
                    // Only the lobby master places the cat, because SetGoCatPosition also forwards
                    // to the network through Net.Master. The timer grows only on frames where the
                    // camera hasn't moved since the previous frame and the cat isn't already
                    // showing.
                    if (BlitNet.Lobby.IsMaster && m_goCatDisplayTimer >= 8)
                    {
                        SetGoCatPosition();
                    }
                }
            }
            else
            {
                m_displayGoCat = false;
            }

            if (m_displayGoCat)
            {
                // Make the go cat oscillate up and down
                m_goCatTotalElapsedTime += elapsedSeconds;
                // At 150 units per second and a 1/60 s frame, the cat moves 2.5 units per frame.
                // It is hidden once it is 50 units past the camera edge it is heading toward.
                float MOVEMENT_SPEED = 150f;
                float RESET_POSITION_DIST = 50f;

                // sin(t*3)*5 swings between -5 and +5, so the float height moves between 45 and 55
                // above the jump anchor, about every 2.1 seconds.
                float oscillate = (float)System.Math.Sin(m_goCatTotalElapsedTime * 3) * 5;

                // The switch uses the direction stored at spawn time, not catMovementDirection, so
                // the cat keeps the path it started on even if the trigger direction changes.
                switch (m_previousCatMovementDirection)
                {
                    case TriggerType.GoingLeft:
                        if (m_goCat.isFloating)
                        {
                            m_goCat.X -= MOVEMENT_SPEED * elapsedSeconds;
                            m_goCat.jumpAnchorOffsetY = 50f + oscillate;
                        }

                        if (m_goCat.X < Camera.RelBounds.Left - RESET_POSITION_DIST)
                        {
                            m_displayGoCat = false;
                        }
                        break;
                    case TriggerType.GoingRight:
                    // Up and down arrows travel to the right just like GoingRight. Only the sprite
                    // differs, and SetGoCatPosition sets it.
                    case TriggerType.GoingUp:
                    case TriggerType.GoingDown:
                        if (m_goCat.isFloating)
                        {
                            m_goCat.X += MOVEMENT_SPEED * elapsedSeconds;
                            m_goCat.jumpAnchorOffsetY = 50f + oscillate;
                        }

                        if (m_goCat.X > Camera.RelBounds.Right + RESET_POSITION_DIST)
                        {
                            m_displayGoCat = false;
                        }
                        break;
                    // A None direction clears the display and both timers, so the next appearance
                    // waits the full delay again.
                    case TriggerType.None:
                        m_displayGoCat = false;
                        m_goCatDisplayTimer = 0;
                        m_goCatTotalElapsedTime = 0;
                        break;
                }
                // Once the cat stops floating, it disappears as soon as its position leaves the
                // camera.
                if (!m_goCat.isFloating)
                {
                    CDGRect rect1 = Camera.RelBounds;
                    if (!rect1.Contains(m_goCat.AbsPosition))
                    {
                        m_displayGoCat = false;
                    }
                }
                if (m_goCat.State == CharacterState.Dying)
                {
                    // A dying cat stays visible until its sprite bounds fully leave the camera, so
                    // the death animation can play on screen.
                    if (!Camera.RelBounds.Intersects(m_goCat.AbsSpriteBounds))
                    {
                        m_displayGoCat = false;
                    }
                }
                if (!m_displayGoCat)
                {
                    m_goCat.Visible = false;
                    // Status effects are cleared on hide, so effects such as the invincibility set
                    // in SetGoCatPosition don't carry over to its next appearance.
                    m_goCat.RemoveAllStatusEffects(false);
                }

                m_goCat.Update(elapsedSeconds);
            }
            // Recorded every frame, even when the cat is not shown, so the camera-still test above
            // compares against last frame.
            m_previousGoCatCameraPos = Camera.Position;

            if (m_cameraZoomCounter > 0)
            {
                m_cameraZoomCounter -= elapsedSeconds;
                if (m_cameraZoomCounter <= 0)
                {
                    // StopCameraZoomEffect runs once, on the frame the countdown crosses zero.
                    StopCameraZoomEffect();
                }
            }

            if (m_zoneTransitioning == false)
            {
                if (m_currentZone != null)
                {
                    m_currentZone.Update(elapsedSeconds);
                }

                if (m_currentZone.isArena == false)
                {
                    // Outside arenas, the soft lock follows the current zone exactly: it is on
                    // while enemies are active and off once they are gone.
                    if (m_currentZone.hasActiveEnemies && cameraSoftLocked == false)
                    {
                        cameraSoftLocked = true;
                    }
                    else if (m_currentZone.hasActiveEnemies == false && cameraSoftLocked == true)
                    {
                        cameraSoftLocked = false;
                    }
                }

                Game.ProjectileManager.Update(elapsedSeconds);
                if (m_zoneTransitioning == false)
                {
                    // Projectiles update before players, and enemies update after them, in that
                    // order each frame.
                    Game.PlayerManager.Update(elapsedSeconds);
                }
                Game.EnemyManager.Update(elapsedSeconds);

                Game.SpriteManager.Update(elapsedSeconds);
                Game.ItemDropManager.Update(elapsedSeconds);
                Game.TextManager.Update(elapsedSeconds);


                // Physics runs against the camera's current bounds before UpdateCurrentZone. A
                // swap this frame therefore changes the collision bounds only for the next physics
                // step.
                Game.PhysicsManager.Update(elapsedSeconds, Camera.RelBounds);
                UpdateCurrentZone(elapsedSeconds);
                UpdateZoneEffects(elapsedSeconds);

                if (disableAllCameraLogic == false)
                {
                    if (Game.PlayerManager.numActivePlayers > 0)
                    {
                        // Camera bounds are only recomputed while at least one player is active.
                        UpdateArenaBounds(elapsedSeconds);
                    }
                }
            }
            else
            {
                // If the zone is transitioning, we still want the players to use their update walk anim logic.
                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; ++i)
                {
                    // During a transition no game logic runs, but the walk animation keeps
                    // updating so players don't freeze in mid-stride.
                    Game.PlayerManager.activePlayerArray[i].currentPlayerClass.UpdateWalkAnimLogic(elapsedSeconds);
                }
            }

            if (m_zoneTransitionLS != null)
            {
                if (m_zoneTransitionLS.IsActive)
                {
                    m_zoneTransitionLS.Update(elapsedSeconds);
                }
            }

            base.Update(elapsedSeconds);

            Game.SpriteManager.UpdateLayers(this);
            Game.ProjectileManager.UpdateLayers(this);
            Game.ItemDropManager.UpdateLayers(this);
            Game.PlayerManager.UpdateActivePlayerArrowLayers(this, elapsedSeconds);

            // The reason we check this here is because real quick before the death animation, 
            // The player is kind of still sort of moving, so we need to set the player states back
            // to dying quickly.  After that we should be good to go.
            if (m_missionFailed == false)
            {
                // Only before failure is known. After that, only the failure sequence keeps
                // updating.
                CheckPlayersKilled();
            }
            else
            {
                if (m_missionFailedLS.IsActive == true)
                {
                    m_missionFailedLS.Update(elapsedSeconds);
                }
            }

            if (m_missionComplete == true && m_missionCompleteLS.IsActive)
            {
                m_missionCompleteLS.Update(elapsedSeconds);
            }

            if (m_displayBossHPBar)
            {
                UpdateBossHPBar();
            }
            if (Game.IsArcadeMode)
            {
                UpdateArcade();
            }

            // Positions are sent only online, only on frames that pass the tick-rate check, and
            // not while a loadout screen is open.
            if (BlitNet.Online && Net.EvaluateTickRate() && !Net.HasScreen<LoadoutScreen>()) TransmitLocalPlayerPositions();
        }

        /// <summary>
        /// Builds a box around all player positions and swaps to the first other global zone that
        /// overlaps it. Before that, once a delay has passed, it re-checks the triggers of
        /// unfinished arena zones.
        /// </summary>
        public void UpdateCurrentZone(float elapsedSeconds)
        {
            // If we are in an arena and are not complete, don't allow for zone change, because enemies haven't been defeated.
            if (m_currentZone != null && m_currentZone.isArena == true && m_currentZone.isComplete == false)
            {
                // Arena zones lock the players in until complete, so no zone check is done at all.
                return;
            }

            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;

            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj obj = Game.PlayerManager.activePlayerArray[i];
                Vector2 objPos;
                float xPos, yPos;

                if (obj.currentPlayerClass != null)
                {
                    objPos = obj.currentPlayerClass.Position;
                    xPos = objPos.X;
                    yPos = objPos.Y;

                    // For players at (100,200) and (300,250), the box spans minX 100, minY 200,
                    // maxX 300 and maxY 250.
                    if (xPos < minX) minX = xPos;
                    if (yPos < minY) minY = yPos;
                    if (xPos > maxX) maxX = xPos;
                    if (yPos > maxY) maxY = yPos;
                }

                // In single player, the dopplegänger's position also counts while the player's
                // other class is killed, so it can't be left outside the chosen zone.
                if (Game.PlayerManager.isSinglePlayer && obj.GetOtherClass().IsKilled == true)
                {
                    objPos = obj.doppleGanger.Position;
                    xPos = objPos.X;
                    yPos = objPos.Y;

                    if (xPos < minX) minX = xPos;
                    if (yPos < minY) minY = yPos;
                    if (xPos > maxX) maxX = xPos;
                    if (yPos > maxY) maxY = yPos;
                }
            }

            // If nothing updated the extremes, for example with no active players, the box falls
            // back to the whole current arena bounds.
            if (minX == float.MaxValue || minY == float.MaxValue || maxX == float.MinValue || maxY == float.MinValue)
            {
                minX = m_maxArenaBounds.X;
                minY = m_maxArenaBounds.Y;
                maxX = m_maxArenaBounds.Width + m_maxArenaBounds.X;
                maxY = m_maxArenaBounds.Height + m_maxArenaBounds.Y;
            }

            // The +1 keeps a lone player's box at least 1x1. The example above gives a rect of
            // 100,200 with size 201 by 51.
            CDGRect playerBounds = new CDGRect(minX, minY, maxX - minX + 1, maxY - minY + 1);

            ArenaZone currentZone = m_currentZone;

            // Triggers are not checked until the counter passes ARENA_TRIGGER_DELAY. After that it
            // stops growing and the check runs every frame.
            if (m_arenaTriggerUnlockCounter > ARENA_TRIGGER_DELAY)
            {
                // if the player is out of an arena zone, check the current arena to see if all triggers are complete.
                foreach (ArenaZone waveZone in m_arenaZones)
                {
                    if (waveZone.isComplete == false)
                    {
                        foreach (TriggerObj trigger in waveZone.triggerList)
                        {
                            if (trigger.forceCheckTriggerState)
                            {
                                trigger.CheckTriggerState();
                            }
                            // A trigger check can swap the zone itself. Going on would then walk
                            // zone lists that are mid-cleanup, so the method stops here.
                            if (currentZone != m_currentZone)
                            {
                                // We have moved zones for some reason, Probably because of infinitely spawning 
                                // Enemies.  Cleanup is on going.
                                return;
                            }
                        }
                    }
                    
                }
            }
            else
            {
                m_arenaTriggerUnlockCounter += elapsedSeconds;
            }

            // otherwise, check for a new zone.
            foreach (ArenaZone zone in m_globalZones)
            {
                // Global zones are tried in list order, and only the first overlapping zone that
                // is not current is entered.
                if (m_currentZone != zone)
                {
                    CDGRect zoneRect = zone.zoneRect.ToCDGRect();
                    if (CDGMath.Intersects(playerBounds, zoneRect))
                    {
                        SwapArenaZones(zone);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Makes newZone current and rebuilds everything tied to the zone. The steps run in order:
        /// stats flush, exit of the old zone, collision bounds, draw lists, enemy array, shield
        /// rotation, enter, camera limits, then Execute.
        /// </summary>
        public void SwapArenaZones(ArenaZone newZone)
        {
            // The swap runs only on the arena, loading or net-pause screens. Online, an open
            // options screen is closed first so the swap can go ahead; in any other case it is
            // skipped.
            if (Game.ScreenManager.CurrentScreenType != ScreenType.Arena &&
                Game.ScreenManager.CurrentScreenType != ScreenType.Loading &&
                Game.ScreenManager.CurrentScreenType != ScreenType.NetPause)
            {
                if (BlitNet.Online && Game.ScreenManager.CurrentScreenType == ScreenType.Options)
                {
                    ((OptionsScreen)Game.ScreenManager.CurrentScreen).CloseOptions();
                }
                else if (BlitNet.Online && Game.ScreenManager.CurrentScreenType == ScreenType.OptionsXBO)
                {
                    Game.ScreenManager.RemoveScreen(Game.ScreenManager.CurrentScreen, false);
                }
                else
                {
                    return;
                }
            }

            // Disabled zones are never entered.
            if (newZone.disabled == true)
            {
                return;
            }

            if (newZone == m_currentZone && m_currentZone.isComplete == false)
            {
                // We want the upcoming zone to be the same as the current zone, and we aren't complete yet, so 
                // we don't want to do anything.
                return;
            }

            // An unfinished arena can't be left, whichever zone asks to be entered.
            if (m_currentZone != null && m_currentZone.isArena && m_currentZone.isComplete == false)
            {
                return;
            }

            // Stats are flushed before OnExit, so they are written out before the zone changes.
            StatsHelper.Flush();

            if (m_currentZone != null)
            {
                m_currentZone.OnExit();
            }
            m_currentZone = newZone;

            if (m_currentZone.isArena == false)
            {
                // m_currentGlobalZone records the last non-arena zone, and arenas don't replace
                // it.
                m_currentGlobalZone = m_currentZone;
            }

            // Physics collisions are limited to the new zone's rectangle from the next physics
            // update on.
            Game.PhysicsManager.CollisionBounds =
                new CDGRect(m_currentZone.zoneRect.X, m_currentZone.zoneRect.Y, m_currentZone.zoneRect.Width, m_currentZone.zoneRect.Height);

            AddObjsToDrawLists(m_currentZone);
            // Must come after m_currentZone is assigned and the draw lists are filled, since it
            // reads the new zone's enemy list.
            CreateCurrentAndGlobalEnemyList(m_currentZone);

            ArenaZoneRect localRect = newZone.zoneRect;

            Game.EnemyManager.CreateShieldRotationList(true);


            m_currentZone.OnEnter();

            // Camera limits are set after OnEnter, from the zone rectangle read before it.
            m_maxArenaBounds = localRect.ToCDGRect();

            // The minimum camera width is a fraction of screen width. For example,
            // innerZonePercent 0.5 on a 1920-wide screen gives 960.
            m_minArenaWidth = localRect.innerZonePercent * JalmeVikEV.ScreenWidth;
            m_axisLock = localRect.axisLock;

            newZone.Execute();
        }

        public void UpdateCurrentAndGlobalEnemyList()
        {
            // Passes the currentZone member, so it rebuilds for whichever zone is current now.
            CreateCurrentAndGlobalEnemyList(currentZone);
        }

        /// <summary>
        /// Fills currentAndGlobalEnemyArray with this zone's enemies, plus the enemies of
        /// overlapping global zones when it is an arena, plus the guide cat. Duplicates are then
        /// removed.
        /// </summary>
        private void CreateCurrentAndGlobalEnemyList(ArenaZone currentZone)
        {
            // Old entries are nulled before the count resets, so the array holds no stale
            // references past the count.
            for (int i = 0; i < currentAndGlobalEnemyArray_count; i++)
            {
                currentAndGlobalEnemyArray[i] = null;
            }
            currentAndGlobalEnemyArray_count = 0;

            // An arena inside a global zone also picks up enemies from global zones it overlaps,
            // so those stay in play during the arena.
            if (currentZone.isArena)
            {
                // For arena zones, check for any intersecting global zones to grab enemies from.
                foreach (ArenaZone globalZone in m_globalZones)
                {
                    if (currentZone != globalZone)
                    {
                        if (currentZone.zoneRect.Intersects(globalZone.zoneRect))
                        {
                            int count = globalZone.enemyList.Count;
                            for (int i = 0; i < count; i++)
                            {
                                currentAndGlobalEnemyArray[currentAndGlobalEnemyArray_count++] = globalZone.enemyList[i];
                            }
                        }
                    }
                }
            }

            int count2 = currentZone.enemyList.Count;
            for (int i = 0; i < count2; i++)
            {
                currentAndGlobalEnemyArray[currentAndGlobalEnemyArray_count++] = currentZone.enemyList[i];
            }

            // The guide cat is always added, so it can be hit whichever zone is current.
            currentAndGlobalEnemyArray[currentAndGlobalEnemyArray_count++] = (EnemyObj)m_goCat;

            for (int i = 0; i < currentAndGlobalEnemyArray_count; i++)
            {
                EnemyObj equalObj = currentAndGlobalEnemyArray[i];
                for (int j = i + 1; j < currentAndGlobalEnemyArray_count; j++)
                {
                    // Duplicates are removed by swapping in the last element, and j-- re-checks
                    // the swapped-in entry. For [A,B,A,C], the second A is replaced by C, giving
                    // [A,B,C]. Order is not kept.
                    if (equalObj == currentAndGlobalEnemyArray[j])
                    {
                        currentAndGlobalEnemyArray_count--;
                        currentAndGlobalEnemyArray[j] = currentAndGlobalEnemyArray[currentAndGlobalEnemyArray_count];
                        currentAndGlobalEnemyArray[currentAndGlobalEnemyArray_count] = null;
                        j--;
                    }
                }
            }
        }

        /// <summary>
        /// Forces the camera back inside m_maxArenaBounds. Zoom is fixed first, then position,
        /// because changing zoom changes RelBounds.
        /// </summary>
        public void ConstrainCamera()
        {
            // If anything is completely out of bounds, we need to immediately rectify that and put the camera back in the max bounds.
            if (Camera.RelWidth > m_maxArenaBounds.Width)
            {
                Camera.setZoomByWidth(m_maxArenaBounds.Width);
            }
            else if (Camera.RelHeight > m_maxArenaBounds.Height)
            {
                Camera.setZoomByHeight(m_maxArenaBounds.Height);
            }

            Vector2 camPos = Camera.Position;
            CDGRect camBounds = Camera.RelBounds;

            if (camBounds.Left < m_maxArenaBounds.Left)
            {
                // camPos.X - camBounds.Left is the distance from the camera position to its left
                // edge. If the camera is at X 100 with left edge -60 and the bound at 0, the new X
                // is 160, which puts the left edge at 0.
                Camera.X = m_maxArenaBounds.Left + (camPos.X - camBounds.Left);
            }
            else if (camBounds.Right > m_maxArenaBounds.Right)
            {
                Camera.X = m_maxArenaBounds.Right - (camBounds.Right - camPos.X);
            }

            if (camBounds.Top < m_maxArenaBounds.Top)
            {
                Camera.Y = m_maxArenaBounds.Top + (camPos.Y - camBounds.Top);
            }
            else if (camBounds.Bottom > m_maxArenaBounds.Bottom)
            {
                Camera.Y = m_maxArenaBounds.Bottom - (camBounds.Bottom - camPos.Y);
            }
        }

        public void UpdateCameraPosition(float elapsedSeconds)
        {
            // Follows the centre of m_arenaBounds.
            Camera.UpdatePosition(elapsedSeconds, m_arenaBounds.Center);
        }

        public void UpdateCameraZoom(float elapsedSeconds)
        {
            // Zoom is fitted to m_arenaBounds.
            Camera.UpdateZoom(elapsedSeconds, m_arenaBounds);
        }

        public void CheckPlayersKilled()
        {
            // Only the master decides failure, and the flag stops a second delayed call from being
            // queued while one is pending.
            if (awaitingRunMissionFailed || !BlitNet.Lobby.IsMaster) { return; }

            if (Game.PlayerManager.allPlayersDown && Game.PlayerManager.numActivePlayers > 0)
            {
                // The 0.75 s delay lets players be revived before failure is final.
                // RunMissionFailed checks the condition again.
                Tween.RunFunction(0.75f, this, "RunMissionFailed");
                awaitingRunMissionFailed = true;
            }
        }

        public void RunMissionFailed()
        {
            awaitingRunMissionFailed = false;
            // If someone got back up during the delay, WAIT is sent instead of FAIL.
            if (Game.PlayerManager.allPlayersDown && Game.PlayerManager.numActivePlayers > 0)
            {
                RunMissionEnd(MissionEndState.FAIL);
            }
            else
            {
                RunMissionEnd(MissionEndState.WAIT);
            }
        }

        public void RunMissionComplete()
        {
            if (!BlitNet.Lobby.IsMaster)
            {
                return;
            }
            RunMissionEnd(MissionEndState.PASS);
        }

        public void RunMissionEnd(MissionEndState state)
        {
            // The end state goes to the network before local handling, so remote clients receive
            // every state, including WAIT.
            Net.Master.RunMissionEnd(state);

            m_missionFailed = state == MissionEndState.FAIL;
            if (m_missionFailed)
            {
                LogLevelFailed();
                Game.PlayerManager.playersDied = true;
                // The sequences run inside a forced network scope. Update then advances them each
                // frame while they are active.
                using (new NetScope<Forced>()) m_missionFailedLS.Execute();
            }
            else if (state == MissionEndState.PASS)
            {
                using (new NetScope<Forced>()) m_missionCompleteLS.Execute();
            }
            else // MissionEndState.WAIT
            {
                // WAIT cancels the game-over animation after a short delay.
                Tween.RunFunction(0.05f, Game.ScreenManager.arenaScreen, "CancelGameOverAnimation");
            }
        }

        public void DisplayMessageText(string locID, float duration)
        {
            // Banner and text start at -520 and slide +1000 to 480 over 0.5 s. HideMessageText
            // starts from that 480.
            m_messageBG.X = -520f;
            m_messageText.X = m_messageBG.X;

            Tween.By(m_messageBG, 0.5f, Cubic.EaseOut, "X", 1000);
            Tween.By(m_messageText, 0.5f, Cubic.EaseOut, "X", 1000);
            m_displayMessageText = true;
            m_messageText.player = Game.PlayerManager.hostPlayer;
            // The player is set before the text so LocaleBuilder can resolve the string for the
            // host player.
            m_messageText.Text = LocaleBuilder.getString(locID, m_messageText);
            // Update counts this down and hides the banner when it reaches zero.
            m_messageTextDisplayCounter = duration;
        }

        public void HideMessageText()
        {
            m_messageBG.X = 480f;
            m_messageText.X = m_messageBG.X;

            // Slides on from 480 to 1480, off the other side, easing in.
            Tween.By(m_messageBG, 0.5f, Cubic.EaseIn, "X", 1000);
            Tween.By(m_messageText, 0.5f, Cubic.EaseIn, "X", 1000);
            // Attached to the text tween, the last one created. m_displayMessageText stays true
            // until the slide-out finishes.
            Tween.AddEndHandlerToLastTween(this, "HideMessageText2");
            // Zeroing the counter keeps Update from calling HideMessageText again.
            m_messageTextDisplayCounter = 0;
        }

        public void HideMessageText2()
        {
            m_displayMessageText = false;
        }

        #region Arena Screen Helper Object Methods
        /// <summary>
        /// Recomputes the camera limits from the current zone the same way SwapArenaZones does,
        /// without touching the axis lock.
        /// </summary>
        protected void RefreshMinMaxArenaBounds()
        {
            m_maxArenaBounds = m_currentZone.zoneRect.ToCDGRect();

            m_minArenaWidth = m_currentZone.zoneRect.innerZonePercent * JalmeVikEV.ScreenWidth;
        }

        public void SetGoCatPosition()
        {
            // The call goes through Net.Master before any local change, so other clients can place
            // the cat too.
            Net.Master.SetGoCatPosition();

            m_goCatDisplayTimer = 0;
            m_goCatTotalElapsedTime = 0;
            m_displayGoCat = true;
            m_goCat.Flip = SpriteEffects.None;

            Vector2 canvas = this.Camera.Position;

            // Up, down and right spawn 500 left of the camera and travel right. Left spawns 500
            // right, mirrored, and travels left. All spawn 100 below the camera position.
            switch (catMovementDirection)
            {
                case TriggerType.GoingDown:
                    (m_goCat.GetChildAt(1) as SpriteObj).ChangeSprite("Enemy_Cat_Arrow_Down");
                    m_goCat.Position = new Vector2(canvas.X - 500, canvas.Y + 100);
                    break;
                case TriggerType.GoingUp:
                    (m_goCat.GetChildAt(1) as SpriteObj).ChangeSprite("Enemy_Cat_Arrow_Up");
                    m_goCat.Position = new Vector2(canvas.X - 500, canvas.Y + 100);
                    break;
                case TriggerType.GoingLeft:
                    m_goCat.Flip = SpriteEffects.FlipHorizontally;
                    (m_goCat.GetChildAt(1) as SpriteObj).ChangeSprite("Enemy_Cat_Arrow");
                    m_goCat.Position = new Vector2(canvas.X + 500, canvas.Y + 100);
                    break;
                case TriggerType.GoingRight:
                    (m_goCat.GetChildAt(1) as SpriteObj).ChangeSprite("Enemy_Cat_Arrow");
                    m_goCat.Position = new Vector2(canvas.X - 500, canvas.Y + 100);
                    break;
                default:
                    // With no direction the cat is parked far off-screen. Update then hides it
                    // through its None case.
                    m_goCat.Position = new Vector2(-1000, -1000);
                    break;
            }
            
            
            // Reset runs after positioning and before the flags, health and effects below are set,
            // so none of those are cleared by it.
            m_goCat.Reset(true, true);

            m_goCat.forceDraw = true;
            m_goCat.Active = true;
            m_goCat.GetChildAt(1).Visible = true;
            m_goCat.Visible = true;
            // One health point means a single hit takes it down.
            m_goCat.CurrentHealth = 1;

            // Draw layer comes from the shadow's Y, so the cat sorts by depth like other objects.
            m_goCat.Layer = this.getLayerValue(m_goCat.shadowPosition.Y);
            m_goCat.ExecuteFloat();
            // After three or more shots, it becomes invincible for 9999 seconds, which in practice
            // lasts the whole appearance.
            if (m_goCat.timesShot >= 3)
            {
                m_goCat.ApplyStatusEffect(null, StatusEffect.Invincible, 9999f, false);
            }

            // Saved for Update, which moves the cat by this direction rather than the live one.
            m_previousCatMovementDirection = catMovementDirection;
        }

        /// <summary>
        /// Updates effects of global zones overlapping the camera. The current zone is updated on
        /// its own only when it is not in m_globalZones. If it is listed, it updates only while it
        /// overlaps the camera.
        /// </summary>
        public void UpdateZoneEffects(float elapsedSeconds)
        {
            CDGRect cameraRect = this.Camera.RelBounds;

            bool hasUpdatedCurrentZone = false;

            foreach (ArenaZone zone in m_globalZones)
            {
                if (zone.zoneRect.Intersects(cameraRect))
                {
                    zone.UpdateZoneEffects(elapsedSeconds);
                }

                if (zone == this.currentZone)
                {
                    hasUpdatedCurrentZone = true;
                }
            }

            if (!hasUpdatedCurrentZone)
            {
                this.currentZone.UpdateZoneEffects(elapsedSeconds);
            }
        }
        #endregion

        #region Arena Warning Methods

        /// <summary>
        /// Warning sequence: the glow fades in over 0.1 s. Then the stamp and the sign and text
        /// start together, and the stamp tween's end handler marks the transition done.
        /// </summary>
        public void StartWarningAnimation()
        {
            ResetWarningAnimation();

            m_displayWarning = true;
            m_warningBGGlow.Visible = true;
            m_warningBGGlow.Opacity = 0;
            Tween.To(m_warningBGGlow, 0.10f, Tween.EaseNone, "Opacity", 1);
            Tween.RunFunction(0.10f, this, "RunStampWarningAnimation");
            Tween.RunFunction(0.10f, this, "RunWarningSignAnimation");
        }

        public void RunWarningSignAnimation()
        {
            // The previous loop is stopped immediately before a new one starts, so repeated
            // warnings don't stack loops.
            GameController.soundManager.StopEvent(m_warningLoop, FMOD.Studio.STOP_MODE.IMMEDIATE);
            m_warningLoop = GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_warning_on", null, false, false);

            m_warningBG.Visible = true;
            m_warningBG.Opacity = 0;

            m_warningSign.Visible = true;
            m_warningSign.Scale = new Vector2(0, 0);
            // Sign and text scale from 0 to full size over 0.2 s.
            Tween.To(m_warningSign, 0.2f, Cubic.EaseInOut, "ScaleX", 1, "ScaleY", 1);

            m_warningText.Visible = true;
            m_warningText.Scale = new Vector2(0, 0);
            Tween.To(m_warningText, 0.2f, Cubic.EaseInOut, "ScaleX", 1, "ScaleY", 1);
        }

        public void RunStampWarningAnimation()
        {
            m_warningStamp.Scale = new Vector2(5, 5);
            m_warningStamp.Visible = true;

            // The stamp shrinks from 5x to 1x over 0.3 s. Its end handler clears
            // m_warningTransitioning.
            Tween.To(m_warningStamp, 0.3f, Back.EaseOutSmall, "ScaleX", 1, "ScaleY", 1);
            Tween.AddEndHandlerToLastTween(this, "WarningTransitionComplete");
        }

        public void WarningTransitionComplete()
        {
            m_warningTransitioning = false;
        }

        public void FinishWarningAnimation()
        {
            // Set true again while fading out. The stamp callback from StartWarningAnimation is
            // the only place here that clears it.
            m_warningTransitioning = true;

            Tween.To(m_warningBG, 0.15f, Tween.EaseNone, "Opacity", 0);
            Tween.To(m_warningBGGlow, 0.15f, Tween.EaseNone, "Opacity", 0);
            Tween.To(m_warningStamp, 0.15f, Tween.EaseNone, "Opacity", 0);
            // Sign and text grow to 5x while fading out over 0.15 s.
            Tween.To(m_warningSign, 0.15f, Cubic.EaseIn, "ScaleX", 5, "ScaleY", 5, "Opacity", 0);
            Tween.To(m_warningText, 0.15f, Cubic.EaseIn, "ScaleX", 5, "ScaleY", 5, "Opacity", 0);

            // The loop is allowed to fade out while the off sound plays.
            GameController.soundManager.StopEvent(m_warningLoop, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_warning_off", null, false, false);
        }

        /// <summary>
        /// Puts every warning sprite back to hidden, fully opaque and unit scale, so a new sequence
        /// always starts from the same state.
        /// </summary>
        public void ResetWarningAnimation()
        {
            m_warningSign.Visible = false;
            m_warningBG.Visible = false;
            m_warningText.Visible = false;
            m_warningBGGlow.Visible = false;
            m_warningStamp.Visible = false;

            m_warningBGGlow.Opacity = 1;
            m_warningBG.Opacity = 1;
            m_warningStamp.Opacity = 1;
            m_warningSign.Opacity = 1;
            m_warningText.Opacity = 1;

            m_warningStamp.Scale = new Vector2(1, 1);
            m_warningSign.Scale = new Vector2(1, 1);
            m_warningText.Scale = new Vector2(1, 1);

            m_warningElapsedTime = 0;
            // Left true so the sequence counts as transitioning until the stamp animation
            // finishes.
            m_warningTransitioning = true;

            m_displayWarning = false;
        }
        #endregion
    }
}
