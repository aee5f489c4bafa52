/*
 * Builds and draws the arena's layered scene each frame, and handles pausing, the checkpoint
 * banner, text refresh, disposal and network state sync for the arena screen. DrawLayeredObjs
 * gathers players, enemies, projectiles, item drops, layered sprites, game layers and extra adds
 * into the reused m_drawArray. It sorts them by Layer, then draws shadows, engineer aiming cones
 * and finally the objects in a second batch. PauseScreen and UnpauseScreen mirror each other
 * across players, enemies, managers, zones and the checkpoint text. The static Apply methods read
 * remote player and enemy state from a BinaryReader in a fixed field order and turn position
 * differences into per-step interpolation deltas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Tweener;
using Tweener.Ease;
using Microsoft.Xna.Framework.Audio;
using System.IO;

using Steamworks;
using Brawler2D;

namespace Brawler2D
{
    public partial class ArenaScreen : BrawlerGameScreen
    {
        /// <summary>
        /// Rebuilds m_drawArray from scratch every call and sorts it by Layer, so lower layers are
        /// drawn first and end up underneath. m_drawArray must have room for every entry added
        /// below; no capacity check is made while filling it.
        /// </summary>
        public void DrawLayeredObjs(Camera2D camera, float elapsedSeconds)
        {
            // Only the slots used last frame are cleared, which drops references to objects that
            // may have left the scene since.
            for (int i = 0; i < m_drawArray_count; i++)
            {
                m_drawArray[i] = null;
            }
            m_drawArray_count = 0;

            // Each active player adds its class object, arrow indicator and arrow sprite, then
            // every front and back sprite of the arrow.
            if (!TrailerEV.hidePlayers)
            {
                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                {
                    PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                    m_drawArray[m_drawArray_count++] = player.currentPlayerClass;
                    m_drawArray[m_drawArray_count++] = player.currentPlayerClass.arrowIndicator;
                    m_drawArray[m_drawArray_count++] = player.currentPlayerClass.arrowSprite;
                    int count = player.currentPlayerClass.m_arrowSprite.m_frontSprites_count;
                    for (int j = 0; j < count; j++)
                    {
                        m_drawArray[m_drawArray_count++] = player.currentPlayerClass.m_arrowSprite.m_frontSprites[j];
                    }
                    count = player.currentPlayerClass.m_arrowSprite.m_backSprites_count;
                    for (int j = 0; j < count; j++)
                    {
                        m_drawArray[m_drawArray_count++] = player.currentPlayerClass.m_arrowSprite.m_backSprites[j];
                    }
                }
            }
            if (!TrailerEV.hideEnemies)
            {
                // i holds the enemy count as the loop bound and j walks the array.
                for (int i = currentAndGlobalEnemyArray_count, j = 0; j < i; j++)
                {
                    m_drawArray[m_drawArray_count++] = currentAndGlobalEnemyArray[j];
                }
                // Projectiles are appended in the manager's linked-list order; their final order
                // comes from the sort below.
                var projectileLinkedListNode = Game.ProjectileManager.activeObjList.First;
                while (projectileLinkedListNode != null)
                {
                    m_drawArray[m_drawArray_count++] = projectileLinkedListNode.Value;
                    projectileLinkedListNode = projectileLinkedListNode.Next;
                }
                // The cat sprite is added only while visible, so it is neither sorted nor drawn
                // when hidden.
                if (m_goCat.Visible) m_drawArray[m_drawArray_count++] = m_goCat;
            }
            // Item Drop Lists.
            LinkedListNode<GameObj> objNode = Game.ItemDropManager.GetActiveObjList(ItemDropEnum.Item).First;
            while (objNode != null)
            {
                m_drawArray[m_drawArray_count++] = objNode.Value;

                objNode = objNode.Next;
            }
            objNode = Game.ItemDropManager.GetActiveObjList(ItemDropEnum.Blueprint).First;
            while (objNode != null)
            {
                m_drawArray[m_drawArray_count++] = objNode.Value;

                objNode = objNode.Next;
            }

            // Sprite Lists.
            objNode = Game.SpriteManager.GetActiveObjList(SpriteEnum.SpriteLayered).First;
            while (objNode != null)
            {
                m_drawArray[m_drawArray_count++] = objNode.Value;

                objNode = objNode.Next;
            }
            objNode = Game.SpriteManager.GetActiveObjList(SpriteEnum.ContainerLayered).First;
            while (objNode != null)
            {
                m_drawArray[m_drawArray_count++] = objNode.Value;

                objNode = objNode.Next;
            }

            // Game layers are left out while the magenta background is shown.
            if (!TrailerEV.displayMagentaBG)
            {
                for (int i = m_gameLayerList.count, j = 0; j < i; j++)
                {
                    m_drawArray[m_drawArray_count++] = m_gameLayerList.values[j];
                }
            }

            // Extra objects in m_drawArrayAdds are appended last and take part in the same Layer
            // sort as everything else.
            for (int i = m_drawArrayAdds_count, j = 0; j < i; j++)
            {
                m_drawArray[m_drawArray_count++] = m_drawArrayAdds[j];
            }


            // Iterative quicksort over Layer using Lomuto partitioning with the last element as
            // pivot and m_drawStack as an explicit stack of (low, high) pairs. It is not stable,
            // so objects with equal Layer can swap order between frames. Example with layers
            // [3,1,2]: pivot 2; 3 stays, 1 swaps to index 0 giving [1,3,2]; the pivot swaps into
            // index 1 giving [1,2,3]; both side ranges hold one element and are not pushed, so the
            // sort ends.
            if (m_drawArray_count > 0)
            {
                int top_of_stack = -1;

                // Pairs are pushed low then high, so they are popped high first and then low.
                m_drawStack[++top_of_stack] = 0;
                m_drawStack[++top_of_stack] = m_drawArray_count - 1;

                while (top_of_stack >= 0)
                {
                    int high = m_drawStack[top_of_stack--];
                    int low = m_drawStack[top_of_stack--];

                    // split marks the last index holding a Layer strictly below the pivot; it
                    // starts just before the range.
                    int split = low - 1;
                    float pivot = m_drawArray[high].Layer;
                    for (int j = low; j <= high - 1; j++)
                    {
                        if (m_drawArray[j].Layer < pivot)
                        {
                            split++;

                            GameObj gobjj = m_drawArray[j];
                            m_drawArray[j] = m_drawArray[split];
                            m_drawArray[split] = gobjj;
                        }
                    }
                    // The pivot moves to split+1, leaving smaller layers to its left and equal or
                    // greater ones to its right.
                    split++;

                    GameObj gobj = m_drawArray[high];
                    m_drawArray[high] = m_drawArray[split];
                    m_drawArray[split] = gobj;

                    // Pushes to stack to left of pivot
                    if (split - 1 > low)
                    {
                        // Only ranges with at least two elements are pushed, which is what lets
                        // the loop end.
                        m_drawStack[++top_of_stack] = low;
                        m_drawStack[++top_of_stack] = split - 1;
                    }

                    // Pushes to stack to right of pivot
                    if (split + 1 < high)
                    {
                        m_drawStack[++top_of_stack] = split + 1;
                        m_drawStack[++top_of_stack] = high;
                    }
                }
            }

            // Shadows go in their own batch ahead of the object batch, so every shadow is drawn
            // beneath every object.
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend,
                SamplerState.LinearClamp, null, null, null, Camera.TransformMatrix);

            for (int i = 0; i < m_drawArray_count; i++)
            {
                var obj = m_drawArray[i];
                // Every entry must implement IBrawlerGameObj or this cast throws.
                var b = (IBrawlerGameObj)obj;
                if (b.hasShadow)
                {
                    b.DrawShadow(camera, elapsedSeconds);
                }
            }
            // The shadow batch is ended before the engineer cones are drawn, so that drawing runs
            // outside any batch begun in this method.
            Camera.End();
            // Aiming cones are skipped during interludes and while players are hidden.
            if (!isInterlude && !TrailerEV.hidePlayers)
            {
                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                {
                    var player = Game.PlayerManager.activePlayerArray[i];
                    PlayerClassObj_Engineer engClass = player.currentPlayerClass as PlayerClassObj_Engineer;
                    if (engClass != null)
                    {
                        // The attack ellipse is refreshed first so the cone is drawn from this
                        // frame's values.
                        engClass.UpdateAttackEllipse();
                        engClass.DrawEngineerAimingCone(Camera, elapsedSeconds);
                    }
                }
            }
            // Immediate mode submits each draw as it is issued, keeping the sorted array order as
            // the draw order.
            Camera.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend,
                SamplerState.LinearClamp, null, null, null, Camera.TransformMatrix);


            DrawLayerObjArray(m_drawArray, m_drawArray_count, camera, elapsedSeconds);

            Camera.End();
        }

        /// <summary>
        /// Resets the elapsed time to zero and turns counting on.
        /// </summary>
        public void StartLevelTimer()
        {
            m_levelTimer = 0;
            m_countLevelTime = true;
        }
        /// <summary>
        /// Only stops counting, so m_levelTimer keeps its value and can still be read.
        /// </summary>
        public void StopLevelTimer()
        {
            m_countLevelTime = false;
        }

        /// <summary>
        /// Freezes animations, rumble, managers, text timers and zone effects before the base
        /// pause. The doppelganger is paused only in single player, matching UnpauseScreen.
        /// </summary>
        public override void PauseScreen()
        {
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                player.currentPlayerClass.PauseAnimation();
                player.PauseRumble();
                if (Game.PlayerManager.isSinglePlayer)
                {
                    player.doppleGanger.PauseAnimation();
                }
            }
            for (int i = 0; i < currentAndGlobalEnemyArray_count; i++)
            {
                currentAndGlobalEnemyArray[i].PauseAnimation();
            }
            Game.ItemDropManager.PauseAll();
            Game.ProjectileManager.PauseAll();
            Game.SpriteManager.PauseAll();
            Game.TextManager.PauseAllTimers();
            if (currentZone != null)
            {
                currentZone.PauseZoneEffects();
            }
            foreach (ArenaZone zone in m_globalZones)
            {
                zone.PauseZoneEffects();
            }
            m_checkpointText.PauseTypewriting();
            base.PauseScreen();
        }

        /// <summary>
        /// Mirrors PauseScreen step for step so that everything frozen there is resumed here.
        /// </summary>
        public override void UnpauseScreen()
        {
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                player.currentPlayerClass.ResumeAnimation();
                player.ResumeRumble();
                if (Game.PlayerManager.isSinglePlayer)
                {
                    player.doppleGanger.ResumeAnimation();
                }
            }
            for (int i = 0; i < currentAndGlobalEnemyArray_count; i++)
            {
                currentAndGlobalEnemyArray[i].ResumeAnimation();
            }
            Game.ItemDropManager.ResumeAll();
            Game.ProjectileManager.ResumeAll();
            Game.SpriteManager.ResumeAll();
            Game.TextManager.ResumeAllTimers();
            if (currentZone != null)
            {
                currentZone.ResumeZoneEffects();
            }
            foreach (ArenaZone zone in m_globalZones)
            {
                zone.ResumeZoneEffects();
            }
            m_checkpointText.ResumeTypewriting();
            base.UnpauseScreen();
        }

        /// <summary>
        /// The m_checkpointAnimating flag ignores calls while the banner is already running, so the
        /// typewriter is not restarted midway.
        /// </summary>
        public void StartCheckpointAnimation()
        {
            if (!m_checkpointAnimating)
            {
                m_checkpointText.Opacity = 1;
                m_checkpointAnimating = true;
                m_checkpointText.StartTypewriting(40);
                // After 1.5 seconds the tween calls CheckpointAnimationComplete, which is given by
                // name as a string, so renaming that method means changing this string too.
                Tween.RunFunction(1.5f, this, "CheckpointAnimationComplete");
            }
        }

        /// <summary>
        /// Fades the banner to zero opacity over 0.25 seconds and clears the flag at once, so a new
        /// checkpoint can start the banner again during the fade.
        /// </summary>
        public void CheckpointAnimationComplete()
        {
            Tween.To(m_checkpointText, 0.25f, Tween.EaseNone, "Opacity", 0);
            m_checkpointAnimating = false;
        }

        /// <summary>
        /// Reapplies localized text after a language change: the warning font size, then every
        /// player in playerArray (not only active ones) and every enemy in the manager.
        /// </summary>
        public override void RefreshTextObjs()
        {
            m_warningText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_GAME_WARNING_FONT_SIZE");
            for (int i = 0; i < Game.PlayerManager.playerArray_count; i++)
            {
                Game.PlayerManager.playerArray[i].RefreshTextObjs();
            }
            EnemyManager enemyManager = Game.EnemyManager;
            for (int count = enemyManager.enemyArray_count, i = 0; i < count; i++)
            {
                enemyManager.enemyArray[i].RefreshTextObjs();
            }
            m_bossHPBar.X = m_bossHPBar.X;
            base.RefreshTextObjs();
        }

        /// <summary>
        /// The IsDisposed check makes a second call do nothing. Array slots are nulled before the
        /// arrays themselves so the objects they held are released.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                for (int i = 0; i < m_drawArray_count; i++)
                {
                    m_drawArray[i] = null;
                }
                m_drawArray = null;
                m_drawArray_count = 0;
                for (int i = 0; i < m_drawArrayAdds_count; i++)
                {
                    m_drawArrayAdds[i] = null;
                }
                m_drawArrayAdds = null;
                m_drawArrayAdds_count = 0;

                // Zones are disposed one by one before the lists are cleared and dropped.
                for (int i = 0; i < m_globalZones.Count; i++)
                {
                    m_globalZones[i].Dispose();
                    m_globalZones[i] = null;
                }
                m_globalZones.Clear();
                m_globalZones = null;
                for (int i = 0; i < m_arenaZones.Count; i++)
                {
                    m_arenaZones[i].Dispose();
                    m_arenaZones[i] = null;
                }
                m_arenaZones.Clear();
                m_arenaZones = null;
                m_currentZone = null;
                m_currentGlobalZone = null;

                // Entries in m_objectsToSort may be null, so each is checked before Dispose.
                for (int i = 0; i < m_objectsToSort.Count; i++)
                {
                    if (m_objectsToSort[i] != null)
                    {
                        m_objectsToSort[i].Dispose();
                    }
                    m_objectsToSort[i] = null;
                }
                m_objectsToSort.Clear();
                m_objectsToSort = null;

                // Looping sounds are stopped before they are disposed.
                m_zoneTransitionLS.Stop();
                m_zoneTransitionLS.Dispose();
                m_zoneTransitionLS = null;
                m_zoneToTransitionTo = null;
                m_zoneToTransitionFrom = null;

                m_displayRT.Dispose();
                m_displayRT = null;

                m_missionStartPaperBG.Dispose();
                m_missionStartPaperBG = null;
                m_missionStartGradientBG.Dispose();
                m_missionStartGradientBG = null;
                m_missionStartStamp.Dispose();
                m_missionStartStamp = null;
                m_missionLevelTitleText.Dispose();
                m_missionLevelTitleText = null;
                m_missionCoordinatesText.Dispose();
                m_missionCoordinatesText = null;
                m_missionFailedLS.Stop();
                m_missionFailedLS.Dispose();
                m_missionFailedLS = null;
                m_missionCompleteLS.Stop();
                m_missionCompleteLS.Dispose();
                m_missionCompleteLS = null;

                m_warningSign.Dispose();
                m_warningSign = null;
                m_warningBG.Dispose();
                m_warningBG = null;
                m_warningBGGlow.Dispose();
                m_warningBGGlow = null;
                m_warningStamp.Dispose();
                m_warningStamp = null;
                m_warningText.Dispose();
                m_warningText = null;

                m_messageText.Dispose();
                m_messageText = null;
                m_messageBG.Dispose();
                m_messageBG = null;

                m_bossHPBar.Dispose();
                m_bossHPBar = null;
                m_bossHPBarEnemyList.Clear();
                m_bossHPBarEnemyList = null;

                for (int i = 0; i < globalEnemyArray_count; i++)
                {
                    globalEnemyArray[i] = null;
                }
                globalEnemyArray = null;
                for (int i = 0; i < currentAndGlobalEnemyArray_count; i++)
                {
                    currentAndGlobalEnemyArray[i] = null;
                }
                currentAndGlobalEnemyArray = null;

                m_cameraTarget = null;

                m_goCat.Dispose();
                m_goCat = null;

                for (int i = 0; i < m_bgLayerArray_count; i++)
                {
                    for (int j = 0; j < m_bgLayerArray[i].count; j++)
                    {
                        m_bgLayerArray[i].values[j] = null;
                    }
                    m_bgLayerArray[i].count = 0;
                    m_bgLayerArray[i] = null;
                }
                m_bgLayerArray_count = 0;
                m_bgLayerArray = null;

                for (int i = 0; i < m_fgLayerArray_count; i++)
                {
                    for (int j = 0; j < m_fgLayerArray[i].count; j++)
                    {
                        m_fgLayerArray[i].values[j] = null;
                    }
                    m_fgLayerArray[i].count = 0;
                    m_fgLayerArray[i] = null;
                }
                m_fgLayerArray_count = 0;
                m_fgLayerArray = null;

                for (int i = 0; i < m_gameLayerList.count; i++)
                {
                    m_gameLayerList.values[i] = null;
                }
                m_gameLayerList.count = 0;
                m_gameLayerList = null;

                // The global reference is cleared only if it still points at this screen, so a
                // newer arena screen stays registered.
                if (Game.ScreenManager.arenaScreen == this)
                {
                    Game.ScreenManager.arenaScreen = null;
                }

                m_transparencyRT.Dispose();
                m_transparencyRT = null;

                // The revive videos are disposed only when DirectShow video is in use, and each is
                // checked for null first.
                if (GlobalEV.USE_DIRECTSHOW_VIDEO)
                {
                    if (m_revive1Video != null)
                    {
                        m_revive1Video.Dispose();
                    }
                    if (m_revive2Video != null)
                    {
                        m_revive2Video.Dispose();
                    }
                }

                m_checkpointText.Dispose();
                m_checkpointText = null;

                // base.Dispose runs last, after this screen's own resources are released.
                base.Dispose();
            }
        }

        /// <summary>
        /// Builds the replicable confirm dialog shown when no local player remains in the session.
        /// </summary>
        private void LastClientLeaveAsk()
        {
            m_lastClientLeave = new OptionsDialogObj(Game);
            m_lastClientLeave.n_replicable = true;
            // The empty loop enumerates LoadContent to its end, which runs every loading step it
            // yields.
            foreach (var item in m_lastClientLeave.LoadContent())
            {

            }

            m_lastClientLeave.SetDialogText("LOC_ID_NETWORK_LEAVE_GAME_CONFIRM");
            // Yes quits the game; No clears m_lastClientLeave, so CheckLastLocalClientLeaveAsk
            // stops sending input to the dialog and waits for a new request.
            m_lastClientLeave.SetConfirm("LOC_ID_GENERAL_YES", new OptionsDialogObj.ResponseHandler(QuitGameOptionsObj.QuitGame));
            m_lastClientLeave.SetCancel("LOC_ID_GENERAL_NO", () =>
            {
                m_lastClientLeave = null;
            });

            m_lastClientLeave.Position = new Vector2(480, 270 - 30);
            m_lastClientLeave.forceDraw = true;
        }

        /// <summary>
        /// Returns false when any active player is local, which tells the caller to carry on as
        /// usual. Otherwise it returns true and either drives the open dialog or opens it on Escape
        /// or the B button.
        /// </summary>
        protected bool CheckLastLocalClientLeaveAsk()
        {
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                if (Game.PlayerManager.activePlayerArray[i].IsLocal())
                    return false;
            }

            if (m_lastClientLeave != null)
            {
                // handling input, if exit, we release values and such
                m_lastClientLeave.HandleInput(null, false);
                return true;
            }


            // Checks controller indices 0 through 4; the keyboard check is repeated on each pass.
            for (int i = 0; i <= 4; i++)
            {
                if (Game.InputManager.KeyJustPressed(Keys.Escape) ||
                    Game.InputManager.ButtonJustPressed(Buttons.B, (sbyte)i))
                {
                    LastClientLeaveAsk();
                }
            }

            return true;
        }

        /// <summary>
        /// Reads one player's remote state. Fields are read in a fixed order: player with a flag
        /// bit, class byte, state byte and position, then health, flip, reviving index, revive
        /// amount, aim angle, joystick direction, and finally an int for Engineers or a float for
        /// Tanks. This order must match the sender's.
        /// </summary>
        public static void ApplyPlayerState(ulong author, BinaryReader message)
        {
            var player = CustomTypes.ReadPlayerClassObjWithBit(message, out byte bits).player;
            var pl = player.currentPlayerClass;
            // A non-zero bit means the remote player is in the pause menu.
            pl.n_isInPauseMenu = bits != 0;

            var @class = (ClassType)message.ReadByte();
            if (player.currentClassType != @class)
            {
                // A remote class change swaps the local class, so currentPlayerClass is read again
                // below to get the new object.
                player.SwapClass(PlayerSpawnAnimType.JumpInJumpOut, @class);
            }

            var pl_player = player.currentPlayerClass;
            CharacterState state = (CharacterState)message.ReadByte();
            var position = CustomTypes.ReadVector2(message);

            // NetPos is stored before the jump check, so it is updated even when the rest of the
            // state is skipped.
            pl_player.NetPos = position;

            // While jumping, state and interpolation are left alone, except for a Fighter doing a
            // jump attack.
            if (pl_player.jumpDistance > 0)
            {
                if (!(pl_player is PlayerClassObj_Fighter) ||
                        (pl_player is PlayerClassObj_Fighter f && !f.isJumpAttacking))
                {
                    // dont do state stuff if we jumping.
                    return;
                }
            }

            // No state is applied while n_transitioning is set.
            if (!n_transitioning)
            {
                if (state == CharacterState.Dying || state == CharacterState.Idle)
                {
                    if (pl_player.State != state)
                    {
                        // Dying and Idle are applied only when no interpolation is pending or the
                        // position differs by more than 1 unit, so the player does not snap into
                        // idle while still catching up.
                        if (pl_player.n_deltaRemoteMixSteps == 0 || (position - pl_player.Position).LengthSquared() > 1)
                        {
                            //we wont do this shit if we going through a lot of movement at once. it looks trash when u move and u jump from one state too another.
                            pl_player.State = state;
                        }
                    }
                }
                else
                {
                    pl_player.State = state;
                }
            }

            if (state == pl_player.State || state == CharacterState.Idle)
            {
                // Each message adds 3 steps up to 6 (0, 3, 6, 6...); a transition resets it to 0,
                // which skips interpolation.
                pl_player.n_deltaRemoteMixSteps = n_transitioning ? 0 : Math.Min(pl_player.n_deltaRemoteMixSteps + 3, 6);

                // dont interpolate if we dont need to
                if (pl_player.n_deltaRemoteMixSteps != 0)
                {
                    Vector2 d = position - pl_player.Position;
                    float dlSqr = d.LengthSquared();

                    // Walking players are snapped to the position when they are beyond the maximum
                    // distance or within the minimum one, instead of interpolated.
                    if (state == CharacterState.Walking && (dlSqr > maxDistanceToInterpolateSqr || dlSqr < minDistanceToInterpolateSqr))
                    {
                        // teleport him if he too far away or barely moved
                        pl_player.n_deltaRemoteMixSteps = 0;
                        pl_player.Position = position;
                    }
                    else
                    {
                        // Spreads the gap over the pending steps; for example a gap of (30,0) over
                        // 6 steps moves 5 units per step.
                        pl_player.n_deltaRemotePosition = d / pl_player.n_deltaRemoteMixSteps;
                    }
                }
            }

            // health update
            float health = message.ReadSingle();
            pl_player.Flip = (SpriteEffects)message.ReadByte();

            // if we is alive. update from remote
            if (health > 0 && pl_player.CurrentHealth > 0)
                pl_player.CurrentHealth = health;


            pl_player.n_revivingPlayer = message.ReadSByte();
            pl_player.currentRevive = message.ReadSingle();

            pl_player.n_forcedMousePosition = CustomTypes.ReadAngle(message);

            pl_player.n_leftJoystickDirection = CustomTypes.ReadVector2(message);

            // A dying player still moving (squared step above 0.1) gets a heading from the
            // joystick scaled by 0.1.
            if (state == CharacterState.Dying)
            {
                if (pl_player.n_deltaRemotePosition.LengthSquared() > 0.1f)
                {
                    pl_player.Heading = pl_player.n_leftJoystickDirection * 0.1f;
                }
            }


            // The trailing class-specific field is read only for Engineer and Tank.
            if (@class == ClassType.Engineer)
            {
                var eng = (PlayerClassObj_Engineer)player.currentPlayerClass;
                eng.currentAmmo = message.ReadInt32();
            }
            else if (@class == ClassType.Tank)
            {
                var tank = (PlayerClassObj_Tank)player.currentPlayerClass;
                tank.shieldCurrentHealth = message.ReadSingle();
            }
        }

        /// <summary>
        /// A null enemy is ignored. Each update adds 6 steps up to 9 (0, 6, 9); for example 60
        /// units away with 0 pending steps gives 6 steps of 10 units each.
        /// </summary>
        public static void ApplyEnemyState(EnemyObj e, Vector2 position, PlayerClassObj target, SpriteEffects flip)
        {
            if (e != null)
            {
                e.n_deltaRemoteMixSteps = Math.Min(e.n_deltaRemoteMixSteps + 6, 9);
                e.n_deltaRemotePosition = (position - e.Position) / e.n_deltaRemoteMixSteps;
                e.currentTarget = target;
                e.Flip = flip;
                // networkPosition keeps the received target position apart from the interpolated
                // Position.
                e.networkPosition = position;
            }
        }

        /// <summary>
        /// Reads a position and a target; the flag bit read with the target is used as the sprite
        /// flip.
        /// </summary>
        public static void ApplyEnemyState(EnemyObj e, ulong author, BinaryReader message)
        {
            Vector2 position = CustomTypes.ReadVector2(message);
            var target = CustomTypes.ReadPlayerClassObjWithBit(message, out byte bits);
            ApplyEnemyState(e, position, target, (SpriteEffects)bits);
        }

        /// <summary>
        /// Reads a batch that shares one home point and size, followed by entries whose byte id is
        /// an offset from base_id.
        /// </summary>
        public static void ApplyEnemyBatch(ushort base_id, ulong author, BinaryReader message)
        {
            Vector2 home = CustomTypes.ReadVector2(message);
            // The sizes are read as unsigned 16-bit values and passed to ReadQuarter, which places
            // each entry's coordinates relative to the home point.
            float sizeX = message.ReadUInt16();
            float sizeY = message.ReadUInt16();

            byte id;

            do
            {
                id = message.ReadByte();
                EnemyObj enemy = Net.GuardNull(EnemyObj.GetEnemy((ushort)(base_id + id)));
                // If Net.exception is set after the lookup, the rest of the batch is left unread.
                if (Net.exception) return;

                float x = CustomTypes.ReadQuarter(message, home.X, sizeX);
                float y = CustomTypes.ReadQuarter(message, home.Y, sizeY);

                var position = new Vector2(x, y);

                var target = CustomTypes.ReadPlayerClassObjWithBit(message, out byte bits);

                // An entry with id 0 is still applied; the loop then stops, so the sender must put
                // id 0 last.
                ApplyEnemyState(enemy, position, target, (SpriteEffects)bits);
            } while (id != 0); // loop while enemy entries are sent. end when the last one was received
        }
    }
}
