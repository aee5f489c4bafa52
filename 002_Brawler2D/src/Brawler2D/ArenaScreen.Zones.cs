/*
 * Moves players and the camera from one zone to the next, assigns draw depth to static level
 * objects, and files level objects into the zones they overlap. A zone change runs in three calls:
 * TransitionPlayersIn places each active player at m_zoneToTransitionTo and tweens them into
 * place, with each tween's end handler calling PlayerTransitionComplete; TransitionCamera swaps
 * zones and moves the camera; TransitionComplete unlocks input and clears the transition flags.
 * Zones are registered with AddGlobalZone and AddArenaZone and objects are queued with
 * AddObjToArenaZone, and then SortZoneObjects files the queued objects into those zones.
 * SortStaticObjs computes the level's extents, registers physics, and turns each object's Y into a
 * Layer value between 0 and 1.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JalmeVik;

using cs.Blit;

namespace Brawler2D
{
    public partial class ArenaScreen : BrawlerGameScreen
    {
        #region SORTING AND LAYERING
        /// <summary>
        /// Reads m_zoneToTransitionTo, so that field must point at the target zone before this
        /// runs. Each non-null player class gets its own tween, and the end handler for that tween
        /// is what later restores the player to a normal state.
        /// </summary>
        public void TransitionPlayersIn()
        {
            CDGRect transitionBounds = m_zoneToTransitionTo.Bounds;
            // Every player starts at the center of the target bounds, and each case below then
            // overrides one axis to place the player in a lane.
            Vector2 transitionTopLeft = transitionBounds.Center;
            int numPlayers = Game.PlayerManager.numActivePlayers;
            // Splits the bounds into one lane per active player. For example, a height of 220 with
            // 2 players gives increments of 100, so player 0 is placed at Top+50 and player 1 at
            // Top+150, because each player sits in the middle of its lane.
            float heightIncrement = (transitionBounds.Height - 20) / numPlayers;
            float widthIncrement = (transitionBounds.Width / numPlayers);
            // Bounds shorter than the 20 units that are subtracted above would give a negative
            // step, so the step is clamped to 0 and every player is stacked on one line.
            if (heightIncrement < 0)
            {
                heightIncrement = 0;
            }
            if (widthIncrement < 0)
            {
                widthIncrement = 0;
            }

            // Counts lanes by array index, not by valid player. An entry whose class is null still
            // uses up a lane, because the counter is incremented outside the null check.
            int playerNumber = 0;

            //Loop through the players
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj pytP = Game.PlayerManager.activePlayerArray[i];
                PlayerClassObj player = pytP.currentPlayerClass;

                if (player != null)
                {

                    // Clears any running actions and jump state so leftover motion does not fight
                    // the entry tween. jumpAnchorOffset is zeroed here because the jump branch
                    // sets it again.
                    player.StopAllActions();
                    player.jumpAnchorOffset = Vector2.Zero;

                    player.Visible = true;
                    player.jumpDistance = 0;


                    player.Position = transitionTopLeft;

                    PlayerClassObj_Fighter fghtr = player as PlayerClassObj_Fighter;
                    if (fghtr != null)
                    {
                        fghtr.isJumpAttacking = false;
                    }

                    //Reset animation
                    if (!m_zoneToTransitionTo.isJumpTransition) //Slide version
                    {
                        // In the slide entry the player runs in from off-screen along a single
                        // axis.
                        player.PlayAnimation("RunStart", "RunEnd", true, false);

                        switch (m_zoneToTransitionTo.transitionType)
                        {
                            case TransitionType.ArrivesLeft:

                                player.Flip = SpriteEffects.None;
                                // Starts the player 250 to 300 units left of the center, and the
                                // tween below then moves them 300 units right. With an offset of
                                // -280, for example, the player ends 20 units right of the center.
                                player.X += cs.Blit.RNG.@get(586).RandomInt(-300, -250);


                                // Places the player in its own lane on Y while X slides in from
                                // the left.
                                player.Y = transitionBounds.Top + (playerNumber * heightIncrement + heightIncrement / 2);

                                Tweener.Tween.By(player, 1, Tweener.Tween.EaseNone, "X", 300f);
                                break;
                            case TransitionType.ArrivesRight:

                                player.Flip = SpriteEffects.FlipHorizontally;
                                // This is the mirror of ArrivesLeft: the player starts 250 to 300
                                // units to the right, faces left, and slides 300 units back toward
                                // the center.
                                player.X += cs.Blit.RNG.@get(587).RandomInt(250, 300);


                                player.Y = transitionBounds.Top + (playerNumber * heightIncrement + heightIncrement / 2);

                                Tweener.Tween.By(player, 1, Tweener.Tween.EaseNone, "X", -300f);
                                break;
                            case TransitionType.ArrivesTop:

                                // The vertical cases move the player on Y and use widthIncrement
                                // to give each player its own column on X.
                                player.Y += cs.Blit.RNG.@get(588).RandomInt(-300, -250);
                                player.X = transitionBounds.Left + (playerNumber * widthIncrement + widthIncrement / 2);

                                Tweener.Tween.By(player, 1, Tweener.Tween.EaseNone, "Y", 300f);
                                break;
                            case TransitionType.ArrivesBottom:

                                // Starts the player below the center, and the tween then moves
                                // them 300 units up.
                                player.Y += cs.Blit.RNG.@get(589).RandomInt(250, 300);
                                player.X = transitionBounds.Left + (playerNumber * widthIncrement + widthIncrement / 2);

                                Tweener.Tween.By(player, 1, Tweener.Tween.EaseNone, "Y", -300f);
                                break;
                        }
                    }
                    else
                    {
                        Vector2 offset = Vector2.Zero;


                        // startPos is the landing spot for the jump, and player.Position is set to
                        // the launch point that lies away from it.
                        Vector2 startPos = Vector2.Zero;

                        switch (m_zoneToTransitionTo.transitionType)
                        {
                            //ArrivesLeft   -> jump from left to right
                            //ArrivesRight  -> jump from right to left
                            //ArrivesTop    -> jump from top to bottom
                            //ArrivesBottom -> jump from bottom to top


                            case TransitionType.ArrivesLeft:
                                player.Flip = SpriteEffects.None;

                                // For horizontal jumps the player lands at the center X, in its
                                // own lane on Y.
                                startPos = new Vector2(transitionBounds.Center.X, transitionBounds.Top + (playerNumber * heightIncrement + heightIncrement / 2));

                                Vector2 shadowPos = new Vector2(transitionBounds.Center.X - 300f, transitionBounds.Center.Y - 300f);

                                // Launches the player 600 units to the left at the lane height, so
                                // the tween below carries them horizontally onto startPos.
                                player.Position = new Vector2(startPos.X - 600, startPos.Y);
                                break;

                            case TransitionType.ArrivesRight:
                                player.Flip = SpriteEffects.FlipHorizontally;

                                startPos = new Vector2(transitionBounds.Center.X, transitionBounds.Top + (playerNumber * heightIncrement + heightIncrement / 2));

                                shadowPos = new Vector2(transitionBounds.Center.X + 300f, transitionBounds.Center.Y - 300f);

                                player.Position = new Vector2(startPos.X + 600, startPos.Y);
                                break;


                            case TransitionType.ArrivesTop:
                                player.Flip = SpriteEffects.None;

                                startPos = new Vector2(transitionBounds.Left + (playerNumber * widthIncrement + widthIncrement / 2), transitionBounds.Center.Y);

                                shadowPos = new Vector2(transitionBounds.Center.X - 300f, transitionBounds.Center.Y - 300f);

                                // Launches the player 300 units left of the landing spot and 600
                                // units above it, so the jump travels on both axes.
                                player.Position = new Vector2(startPos.X + -300, startPos.Y - 600);
                                break;
                            case TransitionType.ArrivesBottom:
                                player.Flip = SpriteEffects.None;
                                startPos = new Vector2(transitionBounds.Left + (playerNumber * widthIncrement + widthIncrement / 2), transitionBounds.Center.Y);


                                shadowPos = new Vector2(transitionBounds.Center.X - 300f, transitionBounds.Center.Y + 300f);

                                // Same as ArrivesTop, but the player is launched 600 units below
                                // the landing spot.
                                player.Position = new Vector2(startPos.X + -300, startPos.Y + 600);
                                break;
                        }

                        // Facing and draw layer stay fixed during the jump.
                        // PlayerTransitionComplete clears both locks again.
                        player.LockFlip = true;


                        player.PlayAnimation("JumpFallingStart", "JumpFallingEnd", true, false);

                        // The layer comes from the target bounds' center Y plus the player's
                        // shadowYOffset, not from the player's current Y, which changes along the
                        // jump.
                        player.Layer = getLayerValue(transitionBounds.Center.Y + player.shadowYOffset);
                        player.lockLayer = true;


                        // The anchor offset starts at 200 on Y and is tweened to 0 over 0.5 while
                        // the position moves to startPos, so the lift fades out as the player
                        // reaches the landing spot.
                        player.jumpAnchorOffset = new Vector2(0, 200);
                        Tweener.Tween.To(player, .5f, Tweener.Tween.EaseNone, "jumpAnchorOffsetY", 0, "X", startPos.X, "Y", startPos.Y);


                    }
                    // The switch-in sound plays only for jump entries. Slide entries play no sound
                    // here.
                    if (m_zoneToTransitionTo.isJumpTransition)
                    {
                        GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Movement/sfx_char_gen_switch_in", player, false, false);
                    }

                    // Attaches the completion callback to the tween made most recently, which is
                    // the tween created for this player just above, and passes pytP to it. The
                    // handler is looked up by its name string, so renaming
                    // PlayerTransitionComplete means this string must change too.
                    Tweener.Tween.AddEndHandlerToLastTween(this, "PlayerTransitionComplete", pytP);
                }

                //increment the player number
                playerNumber++;
            }
        }




        /// <summary>
        /// Called once per player when that player's entry tween ends. It releases the locks set
        /// during the jump, resets the animation and state, and plays a landing sound.
        /// </summary>
        public void PlayerTransitionComplete(PlayerObj player)
        {
            PlayerClassObj playerRef = player.currentPlayerClass;


            if (playerRef != null)
            {
                //chuck this in here to clean up things from the jump in tween
                playerRef.LockFlip = false;
                playerRef.lockLayer = false;

                // Sets the state to Idle before the animation check so the player can act normally
                // again once input is unlocked.
                playerRef.State = CharacterState.Idle;
                playerRef.ResetPreviousAnimationState();

                // A player still in the air keeps their current animation. Only grounded players
                // switch to the stand loop.
                if (!playerRef.inAir)
                {
                    playerRef.PlayAnimation("StandStart", "StandEnd", true, false);
                }
                PlayerClassObj_Engineer e = playerRef as PlayerClassObj_Engineer;
                if (e != null)
                {
                    // Clears the Engineer's dodging flag so a dodge that was running before the
                    // transition does not carry over.
                    e.dodging = false;
                }

                ArenaScreen screen = player.game.ScreenManager.arenaScreen;

                // m_zoneToTransitionTo is read when the tween ends, not when it starts, so it must
                // still point at the same zone until every player has landed.
                if (m_zoneToTransitionTo.isJumpTransition)
                {
                    // Chooses the wet landing sound only when the arena screen and its current
                    // global zone both exist and that zone's ground is water. Otherwise the normal
                    // landing sound plays.
                    if (screen != null && screen.currentGlobalZone != null && screen.currentGlobalZone.groundIsWater)
                    {
                        GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Movement/sfx_char_gen_land_wet", playerRef, false, false);
                    }
                    else
                    {
                        GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Movement/sfx_char_gen_land", playerRef, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the active zones and moves the camera to the target transition zone. When
        /// Net.SYNCRNG_EVERY_TRANSITION is set, the RNG is synced through Net.Master first.
        /// </summary>
        public void TransitionCamera()
        {
            if (Net.SYNCRNG_EVERY_TRANSITION)
            {
                Net.Master.SyncRNG();
            }

            // Hides and resets the go-cat indicator so it does not carry over into the new zone.
            m_previousCatMovementDirection = TriggerType.None;
            m_displayGoCat = false;
            m_goCat.Visible = false;
            m_goCat.RemoveAllStatusEffects(false);

            //Change the current zone list to the new one and set the layerArray to that one also
            SwapArenaZones(m_zoneToTransitionTo.linkedArenaZone);

            // The camera is centered on the transition bounds and zoomed to m_minArenaWidth before
            // ConstrainCamera runs on that position.
            Camera.Position = m_zoneToTransitionTo.Bounds.Center;
            Camera.setZoomByWidth(m_minArenaWidth);

            ConstrainCamera();
            // The starting X lies half a camera width inside the current zone's left edge, and Y
            // is the zone's vertical center. For example, a zone with left edge 1000 and a camera
            // width of 800 gives X = 1400. m_currentZone is read as it stands after
            // SwapArenaZones.
            m_cameraStartingPos = new Vector2(m_currentZone.zoneRect.Left + Camera.Width / 2f, m_currentZone.zoneRect.Center.Y);

            //for checkpoints
            PlayerObj host = Game.PlayerManager.hostPlayer;
            // The checkpoint is saved only when a host player exists, and the tag of the
            // transition zone used is stored on the host.
            if (host != null)
            {
                Game.ScreenManager.SaveCheckpointState();
                host.checkpointTransitionZoneTag = m_zoneToTransitionTo.Tag;
            }
        }//end TRANSITION CAMERA    

        /// <summary>
        /// Finishes a zone change: unlocks every player's input, removes mines and effects, hides
        /// signposts, and clears the transitioning flags.
        /// </summary>
        public void TransitionComplete()
        {            
            for (int p = 0; p < Game.PlayerManager.activePlayerArray_count; p++)
            {
                PlayerObj pytP = Game.PlayerManager.activePlayerArray[p];
                PlayerClassObj player = pytP.currentPlayerClass;                
                if (player != null)
                {
                    player.player.inputMap.SetAllLocks(false);
                }
                // Runs for every active player, even those whose current class is null.
                pytP.DestroyPlayerMinesAndSFX();

                // When player is null, the cast also gives null, so the aiming cone is shown only
                // for a live Engineer.
                PlayerClassObj_Engineer engineer = player as PlayerClassObj_Engineer;
                if (engineer != null)
                {
                    engineer.DisplayEngineerAimingCone(true);
                }
            }
            
            // Walks both the current and the global enemies, and hides any that are signposts.
            for (int i = 0; i < currentAndGlobalEnemyArray_count; i++)
            {
                EnemyObj enemy = currentAndGlobalEnemyArray[i];

                //hide any signs that need to be hidden
                Enemy_Signpost_Basic sign = enemy as Enemy_Signpost_Basic;
                if (sign != null)
                {
                    sign.HideSign();
                }
            }

            // Clears the invincibility and both transitioning flags, and then resets the zone the
            // players came from so it can be used again.
            makePlayersInvincible = false;
            m_zoneTransitioning = false;
            n_transitioning = false;
            m_zoneToTransitionFrom.ResetTransition();
        }
        
        /// <summary>
        /// Deactivates every non-scripted enemy in the current and global enemy arrays. Scripted
        /// enemies keep their Active state.
        /// </summary>
        public void ResetAllActiveNonScriptedEnemies()
        {
            for (int i = 0; i < currentAndGlobalEnemyArray_count; i++)
            {
                EnemyObj enemy = currentAndGlobalEnemyArray[i];
                if (!enemy.isScripted)
                {
                    enemy.Active = false;
                }
            }
        }


        /// <summary>
        /// Works out the level's extents from all zones and layer objects, registers physics, and
        /// assigns every object in a sorted layer a Layer between 0 and 1 based on its Y. The
        /// extents are only widened here, so their starting values must be set before this runs.
        /// </summary>
        public override void SortStaticObjs()
        {
            //Get the boundaries of the level
            foreach (ArenaZone zone in m_arenaZones)
            {
                float botMost = zone.zoneRect.Bottom;
                float topMost = zone.zoneRect.Top;
                float leftMost = zone.zoneRect.Left;
                float rightMost = zone.zoneRect.Right;

                //Loop through
                if (botMost > m_bottomMostYPt)
                {
                    m_bottomMostYPt = botMost;
                }
                if (topMost < m_topMostYPt)
                {
                    m_topMostYPt = topMost;
                }
                if (leftMost < m_leftMostXPt)
                {
                    m_leftMostXPt = leftMost;
                }
                if (rightMost > m_rightMostXPt)
                {
                    m_rightMostXPt = rightMost;
                }
            }

            // GLOBAL ZONES !
            foreach (ArenaZone g_zone in m_globalZones)
            {
                float botMost = g_zone.zoneRect.Bottom;
                float topMost = g_zone.zoneRect.Top;
                float leftMost = g_zone.zoneRect.Left;
                float rightMost = g_zone.zoneRect.Right;

                //Loop through
                if (botMost > m_bottomMostYPt)
                {
                    m_bottomMostYPt = botMost;
                }
                if (topMost < m_topMostYPt)
                {
                    m_topMostYPt = topMost;
                }
                if (leftMost < m_leftMostXPt)
                {
                    m_leftMostXPt = leftMost;
                }
                if (rightMost > m_rightMostXPt)
                {
                    m_rightMostXPt = rightMost;
                }
            }


            // Objects in every layer also widen the extents, using their absolute bounds. Unless
            // disableForceDrawLayerObjs is set, each object is also marked forceDraw.
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layerList = m_layerArray[i];
                for (int o = 0; o < layerList.count; o++)
                {
                    GameObj obj = layerList.values[o];
                    if (!disableForceDrawLayerObjs)
                    {
                        obj.forceDraw = true;
                    }

                    CDGRect objBounds = obj.AbsBounds;

                    float botMost = objBounds.Bottom;  
                    float topMost = objBounds.Top;
                    float leftMost = objBounds.Left;
                    float rightMost = objBounds.Right;

                        //Loop through
                        if (botMost > m_bottomMostYPt)
                        {
                            m_bottomMostYPt = botMost;
                        }
                        if (topMost < m_topMostYPt)
                        {
                            m_topMostYPt = topMost;
                        }
                        if (leftMost < m_leftMostXPt)
                        {
                            m_leftMostXPt = leftMost;
                        }
                        if (rightMost > m_rightMostXPt)
                        {
                            m_rightMostXPt = rightMost;
                        }
                }
            }

            //Give room to move
            m_topMostYPt -= 100;
            // Pads the extents by 100 on every side, so objects on the edge do not end up at
            // exactly 0 or 1 in the layer formula below.
            m_bottomMostYPt += 100;
            m_leftMostXPt -= 100;
            m_rightMostXPt += 100;

            //Determine Height
            float brawlerHeight = m_bottomMostYPt - m_topMostYPt;

            // On the game layer, physics is added only for objects that ask for it and that have
            // at least one hitbox after UpdateHitboxes refreshes them. Only those objects become
            // collidable.
            LayerList gameLayerList = m_layerArray[gameLayerIndex];
            for (int i = 0; i < gameLayerList.count; i++)
            {
                GameObj obj = gameLayerList.values[i];

                bool bAddPhysics = false;
                IBrawlerGameObj brawlerObj = obj as IBrawlerGameObj;
                if (brawlerObj != null)
                {
                    bAddPhysics = brawlerObj.addPhysics;
                }

                if (bAddPhysics)
                {                    
                    obj.UpdateHitboxes();
                    SpriteSystem2.Hitbox[] hulls = obj.HitboxesArray;
                    if (obj.HitboxesCount > 0)
                    {
                        Game.PhysicsManager.AddObj(obj);
                        obj.Collidable = true;
                    }
                }              
            }


            //loop through each LayerList
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layerList = m_layerArray[i];
                // White counts as no overlay, so it is never written onto objects.
                bool hasOverlay = layerList.layerOverlay != Color.White;
                Color overlay = layerList.layerOverlay;
                // In lists merged into the game layer, every object becomes collidable. Physics is
                // added whenever addPhysics is set, with no hitbox check, unlike the game layer
                // pass above.
                if (layerList.addToGameLayer)
                {
                    for (int o = 0; o < layerList.count; o++)
                    {
                        GameObj obj = layerList.values[o];
                        obj.Collidable = true;
                        IBrawlerGameObj brawlerObj = obj as IBrawlerGameObj;
                        if (brawlerObj != null)
                        {
                            if (hasOverlay)
                            {
                                brawlerObj.colourOverlay = overlay;
                            }
                            if (brawlerObj.addPhysics)
                            {
                                Game.PhysicsManager.AddObj(obj);
                            }
                        }
                    }
                }               
            }



            // This is the step used to push apart objects with equal Layer values, so that two
            // objects never share the same depth.
            float allBackLayersEpsilon = .000001f;

            for (int l = 0; l < m_layerArray_count; l++)
            {
                LayerList layerList = m_layerArray[l];
                // Only lists marked sortLayer, plus the game layer itself, get sorted and layered.
                // Other lists keep their order and their Layer values.
                if (layerList.sortLayer || layerList == gameLayerList)
                {
                    if(layerList.count > 0)
                    {
                        // Runs an in-place quicksort by X without recursion. Pairs of left and
                        // right indices are pushed onto layerStack, so layerStack must hold two
                        // entries for every range waiting to be sorted.
                        int stackPointer = -1;
                        layerStack[++stackPointer] = 0;
                        layerStack[++stackPointer] = layerList.count - 1;
                        while (stackPointer >= 0)
                        {
                            int right = layerStack[stackPointer--];
                            int left = layerStack[stackPointer--];

                            int x = left - 1;

                            // Uses the last element as the pivot. For example, X values [5,1,3]
                            // have pivot 3; the 1 is swapped to the front, giving [1,5,3], and
                            // then the pivot is swapped into slot 1, giving [1,3,5].
                            float pivot = layerList.values[right].X;
                            for (int j = left; j <= right - 1; j++)
                            {
                                if (layerList.values[j].X < pivot)
                                {
                                    x++;
                                    GameObj tmp1 = layerList.values[j];
                                    layerList.values[j] = layerList.values[x];
                                    layerList.values[x] = tmp1;
                                }
                            }

                            x++;
                            GameObj tmp2 = layerList.values[right];
                            layerList.values[right] = layerList.values[x];
                            layerList.values[x] = tmp2;

                            // Only sub-ranges with at least two elements are pushed, so the loop
                            // ends when the stack is empty.
                            if (x - 1 > left)
                            {
                                layerStack[++stackPointer] = left;
                                layerStack[++stackPointer] = x - 1;
                            }

                            if (x + 1 < right)
                            {
                                layerStack[++stackPointer] = x + 1;
                                layerStack[++stackPointer] = right;
                            }
                        }
                    }
                    
                    //loop through the layer
                    for(int i = 0; i < layerList.count; i++)
                    {
                        GameObj gameObj = layerList.values[i];

                        //Get the depth scale -- Brawler specific
                        float depthScale = m_bottomMostYPt - gameObj.Y;
                        // Maps Y onto a value from 0 to 1, where a larger Y gives a larger Layer.
                        // For example, with extents 0 to 1000, an object at Y 750 gets a
                        // depthScale of 250 and a Layer of 0.75.
                        gameObj.Layer = (1 - (depthScale / brawlerHeight));
                        
                        IBrawlerGameObj asBrawler = gameObj as IBrawlerGameObj;
                        if(asBrawler != null)
                        {
                            // Marks the computed Layer as locked on any object that supports it.
                            asBrawler.lockLayer = true;
                        }

                        //If the gameLayer is being accessed then make sure we have no equal z-values
                        if (layerList.addToGameLayer || layerList == gameLayerList)
                        {
                            // For each other object with exactly the same Layer, this object is
                            // nudged up by 0.000001. This is a single pass, so a nudge can still
                            // land on another object's value.
                            for (int j = 0; j < layerList.count; j++)
                            {
                                GameObj gameObj2 = layerList.values[j];
                                if (gameObj2 != gameObj)
                                {
                                    if (gameObj2.Layer == gameObj.Layer)
                                    {
                                        gameObj.Layer += allBackLayersEpsilon;
                                    }
                                }
                            }
                        }
                    }
                    // Sorts the list again, this time by the final Layer values, so the list order
                    // matches the draw depth after the nudges.
                    if (layerList.count > 0)
                    {
                        int stackPointer2 = -1;
                        layerStack[++stackPointer2] = 0;
                        layerStack[++stackPointer2] = layerList.count - 1;
                        while (stackPointer2 >= 0)
                        {
                            int right = layerStack[stackPointer2--];
                            int left = layerStack[stackPointer2--];

                            int x = left - 1;

                            float pivot = layerList.values[right].Layer;
                            for (int j = left; j <= right - 1; j++)
                            {
                                if (layerList.values[j].Layer < pivot)
                                {
                                    x++;
                                    GameObj tmp1 = layerList.values[j];
                                    layerList.values[j] = layerList.values[x];
                                    layerList.values[x] = tmp1;
                                }
                            }

                            x++;
                            GameObj tmp2 = layerList.values[right];
                            layerList.values[right] = layerList.values[x];
                            layerList.values[x] = tmp2;

                            if (x - 1 > left)
                            {
                                layerStack[++stackPointer2] = left;
                                layerStack[++stackPointer2] = x - 1;
                            }

                            if (x + 1 < right)
                            {
                                layerStack[++stackPointer2] = x + 1;
                                layerStack[++stackPointer2] = right;
                            }
                        }
                    }
                }               
            }       

            // Ground enemies get a much smaller scale, 0.0001, so their layers are packed into a
            // narrow band.
            allBackLayersEpsilon = .0001f;
            List<EnemyObj> enemyOnGround = new List<EnemyObj>();
            for(int i = 0; i < globalEnemyArray_count; i++)
            {                
                EnemyObj o = globalEnemyArray[i];
                // An enemy counts as on the ground if it is a rigid body, or if its layer is
                // locked at exactly 0.
                if ((o.lockLayer && o.Layer == 0) || o.rigidBody)
                {
                    enemyOnGround.Add(o);                    
                }
            }

            foreach (EnemyObj o in enemyOnGround)
            {
                // Multiplies the layer from the shadow's Y by 0.0001. For positive values this
                // keeps the enemies ordered by shadow Y while shrinking the values toward zero.
                o.Layer = (allBackLayersEpsilon) * getLayerValue(o.shadowPosition.Y);
            }

            // Pushes apart ground enemies with equal values, in the same way as the layer pass
            // above, with a nudge of 0.000001 per match.
            foreach (EnemyObj o in enemyOnGround)
            {
                foreach (EnemyObj o1 in enemyOnGround)
                {
                    if (o != o1)
                    {
                        if (o.Layer == o1.Layer)
                        {
                            o.Layer += .000001f;
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// Appends count objects to m_drawArrayAdds. There is no capacity check, so the array must
        /// have room for them all.
        /// </summary>
        public void AddToDrawList(GameObj[] objs, int count)
        {
            for (int i = 0; i < count; i++)
            {
                m_drawArrayAdds[m_drawArrayAdds_count++] = objs[i];
            }
        }

        /// <summary>
        /// Appends one object to m_drawArrayAdds under the same rule: the caller must make sure
        /// there is room.
        /// </summary>
        public void AddToDrawList(GameObj obj)
        {
            m_drawArrayAdds[m_drawArrayAdds_count++] = obj;
        }

        /// <summary>
        /// Runs as a coroutine: each yield of null is a pause point, and the caller must run it to
        /// the end for every queued object to be filed. It empties globalEnemyArray and puts
        /// m_goCat back in slot 0 before anything else is added.
        /// </summary>
        public IEnumerable<object> SortZoneObjects()
        {
            for (int i = 0; i < globalEnemyArray_count; i++)
            {
                globalEnemyArray[i] = null;
            }
            globalEnemyArray[0] = m_goCat;
            globalEnemyArray_count = 1;
            Game.PhysicsManager.AddObj(m_goCat);
            yield return null;


            //Loop through m_objectsToSort
            foreach (GameObj obj in m_objectsToSort)
            {
                // The enemy's content is loaded at most once, the first time it misses a zone. An
                // enemy that overlaps every zone in both lists never has LoadContent run here.
                EnemyObj enemy = obj as EnemyObj;
                bool enemyContentLoaded = false;

                //First check against global zones
                foreach (ArenaZone zone in m_globalZones)
                {
                    //Loop Through each globalZone
                    if (CDGMath.Intersects(zone.zoneRect.ToCDGRect(), obj.AbsBounds))
                    {
                        // An object that overlaps several zones is filed into each of them.
                        SortGlobalZoneObject(obj, zone);
                    }
                    else if (enemy != null && !enemyContentLoaded)
                    {
                        //enemy is not in global zone rect; we need to load its content here
                        foreach (object o in enemy.LoadContent())
                        {
                            // Passes LoadContent's own steps through, so loading an enemy is
                            // spread over several pauses.
                            yield return null;
                        }
                        enemyContentLoaded = true;
                    }
                    yield return null;
                }

                //Next check against Arena Zones
                foreach (ArenaZone zone in m_arenaZones)
                {
                    //Loop Through each arenaZone
                    if (CDGMath.Intersects(zone.zoneRect.ToCDGRect(), obj.AbsBounds))
                    {
                        SortArenaZoneObject(obj, zone);
                    }
                    else if (enemy != null && !enemyContentLoaded)
                    {
                        //enemy is not in arena zone rect; we need to load its content here
                        foreach (object o in enemy.LoadContent())
                        {
                            yield return null;
                        }
                        enemyContentLoaded = true;
                    }
                    yield return null;
                }
                yield return null;
            }
        }
        
        /// <summary>
        /// Searches globalZoneList for transition zones with this tag and returns the first one
        /// whose type has an even underlying value other than None. It returns null if none match.
        /// </summary>
        public TransitionZone getTransitionStartZone(string Tag)
        {
            foreach (ArenaZone zone in globalZoneList)
            {
                foreach (TransitionZone zo in zone.transitionZoneList)
                {
                    if (zo.Tag == Tag)
                    {
                        //hack: return the start zone for this
                        if (((int)zo.transitionType % 2) == 0 && zo.transitionType != TransitionType.None)
                        {
                            return zo;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Files a single object at once, with no content loading, no pauses and no reset of
        /// globalEnemyArray. Global zones are checked first, then arena zones.
        /// </summary>
        public void SortZoneObject(GameObj obj)
        {
            //First check against global zones
            foreach (ArenaZone zone in m_globalZones)
            {
                //Loop Through each globalZone
                if (CDGMath.Intersects(zone.zoneRect.ToCDGRect(), obj.AbsBounds))
                {
                    SortGlobalZoneObject(obj, zone);
                }
            }

            //Next check against Arena Zones
            foreach (ArenaZone zone in m_arenaZones)
            {
                //Loop Through each arenaZone
                if (CDGMath.Intersects(zone.zoneRect.ToCDGRect(), obj.AbsBounds))
                {
                    SortArenaZoneObject(obj, zone);
                }
            }
        }

        /// <summary>
        /// The type checks run in order and stop at the first match. Arena triggers fall through to
        /// the hull and marker checks, and objects that match no type are ignored.
        /// </summary>
        private void SortGlobalZoneObject(GameObj obj, ArenaZone globalZone)
        {
            //Check to see what type the object is
            EnemyObj gAsEnemy = obj as EnemyObj;
            if (gAsEnemy != null)
            {
                globalZone.AddEnemy(gAsEnemy);
                // Global enemies are also appended to globalEnemyArray with no capacity check, and
                // SortZoneObjects reads that array's count.
                globalEnemyArray[globalEnemyArray_count++] = gAsEnemy;                
                return;
            }

            TransitionZone gAsTransition = obj as TransitionZone;
            if (gAsTransition != null)
            {
                globalZone.AddTransitionZone(gAsTransition);
                return;
            }

            ICloudObj gAsCloud = obj as ICloudObj;
            if (gAsCloud != null)
            {
                // Clouds are not added to the zone; they only take the zone's rectangle.
                gAsCloud.zoneRect = globalZone.zoneRect;
                return;
            }

            TriggerObj gAsTrigger = obj as TriggerObj;
            if (gAsTrigger != null && !gAsTrigger.isArenaTrigger)
            {
                globalZone.AddTrigger(gAsTrigger);
                return;
            }

            CollHullObj gAsHull = obj as CollHullObj;
            if (gAsHull != null)
            {
                // A collision hull adds its position and bounds size to the zone's nav mesh as a
                // rectangle. The hull object itself is not stored.
                globalZone.navMesh.AddRect(gAsHull.X, gAsHull.Y, gAsHull.Bounds.Width, gAsHull.Bounds.Height);
                return;
            }

            MarkerObj gAsMarker = obj as MarkerObj;
            if (gAsMarker != null)
            {                
                globalZone.AddMarkerObj(gAsMarker);
                return;
            }
        }

        /// <summary>
        /// Unlike the global version, enemies are not added to globalEnemyArray, non-arena triggers
        /// fall through to the hull check, and transitions and clouds are ignored.
        /// </summary>
        private void SortArenaZoneObject(GameObj obj, ArenaZone arenaZone)
        {
            //Check to see what type the object is
            EnemyObj gAsEnemy = obj as EnemyObj;
            if (gAsEnemy != null)
            {
                arenaZone.AddEnemy(gAsEnemy);
                return;
            }

            MarkerObj gAsMarker = obj as MarkerObj;
            if (gAsMarker != null)
            {                   
                arenaZone.AddMarkerObj(gAsMarker);
                return;
            }


            TriggerObj gAsTrigger = obj as TriggerObj;
            if (gAsTrigger != null)
            {
                if (gAsTrigger.isArenaTrigger)
                {
                    arenaZone.AddTrigger(gAsTrigger);
                    return;
                }
            }

            CollHullObj gAsHull = obj as CollHullObj;
            if (gAsHull != null)
            {
                arenaZone.navMesh.AddRect(gAsHull.X, gAsHull.Y, gAsHull.Bounds.Width, gAsHull.Bounds.Height);
            }
        }

        /// <summary>
        /// Builds a non-arena zone and registers it in m_globalZones. globalZoneEpsilon is 0, so
        /// the rectangle matches the arguments exactly. Zones must be added before SortZoneObjects
        /// or SortStaticObjs runs.
        /// </summary>
        public ArenaZone AddGlobalZone(float x, float y, float width, float height, float innerZonePercent, AxisLock axisLock, bool hookToNavMesh, float maxCameraZoomOut, string tag)
        {
            int globalZoneEpsilon = 0;
            ArenaZone globalZone = new ArenaZone(this);
            ArenaZoneRect gzr = new ArenaZoneRect(x - globalZoneEpsilon, y - globalZoneEpsilon, width + globalZoneEpsilon, height + globalZoneEpsilon, innerZonePercent, axisLock);
            globalZone.zoneRect = gzr;
            globalZone.isArena = false;

            //chuck this in for checkpointing          
            globalZone.tag = tag;           
            globalZone.hookProjectilesToNavMesh = hookToNavMesh;
            globalZone.maxCameraZoomOut = maxCameraZoomOut;

            m_globalZones.Add(globalZone);
            return globalZone;
        }

        /// <summary>
        /// Builds an arena zone from the arguments and registers it in m_arenaZones, where both
        /// sorting passes will find it.
        /// </summary>
        public ArenaZone AddArenaZone(float x, float y, float width, float height, float innerZonePercent, AxisLock axisLock, string name, bool hookToNavMesh, float maxCameraZoomOut, string tag)
        {
            ArenaZone zone = new ArenaZone(this);
            zone.name = name;
            zone.tag = tag;
            zone.isArena = true;
            zone.maxCameraZoomOut = maxCameraZoomOut;
            zone.hookProjectilesToNavMesh = hookToNavMesh;
            ArenaZoneRect zr = new ArenaZoneRect(x, y, width, height, innerZonePercent, axisLock);
            zone.zoneRect = zr;

            m_arenaZones.Add(zone);
            return zone;
        }

        /// <summary>
        /// Only queues the object. It is filed into zones later, when SortZoneObjects runs.
        /// </summary>
        public void AddObjToArenaZone(GameObj obj)
        {
            m_objectsToSort.Add(obj);
        }

        /// <summary>
        /// Stores the flag in m_disableTransitions.
        /// </summary>
        public void SetDisableTransition(bool value)
        {
            m_disableTransitions = value;
        }
        #endregion
    }
}
