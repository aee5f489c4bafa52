/*
 * Renders the arena screen each frame and manages the boss health bar. Draw paints into
 * m_displayRT in this order: background layers and the transparency mask target, world-space
 * sprites, foreground layers, colour-blind guide lines and zone effects, then screen-space tints,
 * HUDs and banners. It then copies m_displayRT to the virtual screen, passing it through the HSV
 * shader when opacity or saturation differ from 1. DrawReflections draws faded, flipped copies of
 * enemies, items, projectiles and player classes by changing each object's fields, drawing it, and
 * restoring the fields. DisplayBossHPBar sets up the bar, UpdateBossHPBar refreshes it from the
 * tracked enemies, and the bar hides once their summed health reaches zero or below.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using JalmeVik;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using static BlitNet;
using System.Linq;
using Microsoft.Xna.Framework.Media;

namespace Brawler2D
{
    public partial class ArenaScreen : BrawlerGameScreen
    {
        /// <summary>
        /// Every draw call here lands in m_displayRT, whether directly or through the mask target,
        /// until the final transfer, so the order of the blocks below is their stacking order on
        /// screen.
        /// </summary>
        public override void Draw(float elapsedSeconds)
        {
            // Draws background stuff.
            this.Camera.GraphicsDevice.SetRenderTarget(m_displayRT);

            // The display target is cleared only when this trailer flag is set.
            if (TrailerEV.displayMagentaBG == true)
            {
                this.Camera.GraphicsDevice.Clear(Color.Magenta);
            }

            // Draw Layer 1 Object Group - background stuff.
            if (GlobalEV.FAST_DRAW == false)
            {
                // Skipped with the rest of the layer and mask work when FAST_DRAW is set, which
                // leaves the mask target untouched that frame.
                DrawStaticObjs(0, m_bgLayerArray_count - 1, elapsedSeconds, m_bgLayerArray);

                // Draw Layer Transparency Mask 
                // What this does:
                // Because the normal light source is where the player is, and there can only be one of those at a time, this allows 
                // certain layers to have light sources behind objects in them to create an effect when the light and object overlap.
                //
                // How this works
                // Anything in layer ID 1 is considered to have other lights sources drawn behind it.
                // Because we can't have a "transparency" mask and a "light" mask at the same time, we need to first put all light
                // mask objects into a Render Target (RT) so that we can stop them from drawing.
                //
                // After that, draw any objects in layer ID 1 into their own RT, and then switch back to the main background RT.
                int transparencyLayerIndex = -1;
                // Only the first layer whose layerID is 1 is used. For example, with layer IDs {0,
                // 2, 1, 1}, index 2 is picked and the layer at index 3 never goes to the mask.
                for (int i = 0; i < m_bgLayerArray_count; i++)
                {
                    if (m_bgLayerArray[i].layerID == 1)
                    {
                        transparencyLayerIndex = i;
                        break;
                    }
                }

                if (transparencyLayerIndex > -1)
                {
                    // The mask target is cleared to transparent so only the chosen layer's pixels
                    // remain in it.
                    Camera.GraphicsDevice.SetRenderTarget(m_transparencyRT);
                    Camera.GraphicsDevice.Clear(Color.Transparent);
                    // Passing the index and index + 1 makes DrawStaticObjs draw just the one
                    // matching layer.
                    DrawStaticObjs(transparencyLayerIndex, transparencyLayerIndex + 1, elapsedSeconds, m_bgLayerArray);

                    // Switching back is required, because every later draw in this method expects
                    // m_displayRT to be the active target.
                    Camera.GraphicsDevice.SetRenderTarget(m_displayRT);
                }
                else
                {
                    // Reset transparency effect since no levels have transparency stuff here.
                    Camera.GraphicsDevice.SetRenderTarget(m_transparencyRT);
                    // When no layer has ID 1, the mask target is filled with white, not
                    // transparent, so it holds no leftover shapes from an earlier frame or level.
                    Camera.GraphicsDevice.Clear(Color.White);

                    Camera.GraphicsDevice.SetRenderTarget(m_displayRT);
                }
            }

            // Called between batches, outside any Begin/End pair opened by this method.
            DrawLayeredObjs(this.Camera, elapsedSeconds);

            // BackToFront sorting makes the sprites' layer depths, not call order, decide overlap,
            // and the camera transform puts this batch in world coordinates.
            this.Camera.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, this.Camera.TransformMatrix);

            // Computed once and reused by the zone-effects loop in the second world batch.
            CDGRect camRect = this.Camera.RelBounds;

            // bgDrawn records whether currentZone is in m_globalZones. Zones in the list get rain
            // only when their rectangle meets the camera. A currentZone missing from the list gets
            // its rain unconditionally, without the intersect test.
            bool bgDrawn = false;
            foreach (ArenaZone zone in this.m_globalZones)
            {
                var pos = zone.zoneRect;
                if (pos.Intersects(camRect))
                {
                    zone.DrawRainEffect(this.Camera, elapsedSeconds);
                }

                if (zone == currentZone)
                {
                    bgDrawn = true;
                }
            }

            if (!bgDrawn)
            {
                currentZone.DrawRainEffect(this.Camera, elapsedSeconds);
            }


            // Aiming cones for every active player share the sorted world batch, so their depth
            // values place them among the other sprites.
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];

                player.currentPlayerClass.DrawAimingCone(this.Camera, elapsedSeconds);
            }


            Game.SpriteManager.DrawFGObjects(this.Camera, elapsedSeconds);
            Game.TextManager.Draw(this.Camera, elapsedSeconds);

            // Ending here makes the foreground layers below draw on top of all sprites in this
            // batch.
            this.Camera.End();

            // Draw foreground layers
            if (GlobalEV.FAST_DRAW == false)
            {
                DrawStaticObjs(0, m_fgLayerArray_count - 1, elapsedSeconds, m_fgLayerArray);
            }

            // A Deferred batch draws in call order, so the colour-blind lines sit under the zone
            // effects drawn after them.
            this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, this.Camera.TransformMatrix);

            // Only draws if there is at least one local colorblind player.
            bool enableLines = false;
            // Offline, only the host's setting counts. Online, any local active player with the
            // mode on enables the lines. For example, online with one local player who has it on
            // and three remote players who don't, the lines are drawn.
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            if (!BlitNet.Online && hostPlayer != null && hostPlayer.enableColorBlindMode == true)
            {
                enableLines = true;
            }
            else if (BlitNet.Online == true)
            {
                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                {
                    PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                    if (player.IsLocal() && player.enableColorBlindMode == true)
                    {
                        enableLines = true;
                        break;
                    }
                }
            }

            if (enableLines == true)
            {
                DrawColorBlindLines(this.Camera, elapsedSeconds);
            }

            // Same inclusion rule as the rain loop, now for zone effects, with bgDrawn reset so
            // the fallback check starts fresh.
            bgDrawn = false;
            foreach (ArenaZone zone in this.m_globalZones)
            {
                if (zone.zoneRect.Intersects(camRect))
                {
                    zone.DrawZoneEffects(this.Camera, elapsedSeconds);
                }

                if (zone == currentZone)
                {
                    bgDrawn = true;
                }
            }

            if (!bgDrawn)
            {
                currentZone.DrawZoneEffects(this.Camera, elapsedSeconds);
            }

            this.Camera.End();

            // No transform matrix is passed, so everything in this batch uses screen coordinates.
            // The full-screen rectangles span 0 to ScreenWidth by 0 to ScreenHeight.
            this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);

            // This is the black fade over the screen that occurs when the level transitions to another zone.
            this.Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, GlobalEV.ScreenWidth, GlobalEV.ScreenHeight), Color.Black * screenFadeAmount);

            // This gives a darker nighttime hue to nighttime levels.
            // TimeOfDay.SemiOpacityHack level is the child of the night level that renders outside the playing field (when the camera goes out of bounds).
            if (timeOfDay == TimeOfDay.Night || timeOfDay == TimeOfDay.SemiOpacityHack)
            {
                // The time-of-day tints use fixed strengths: 10% black at night, 30% light
                // goldenrod at sunrise, 10% light sky blue at dusk. Other values of timeOfDay get
                // no tint.
                this.Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, GlobalEV.ScreenWidth, GlobalEV.ScreenHeight), Color.Black * 0.1f);
            }
            else if (timeOfDay == TimeOfDay.Sunrise)
            {
                this.Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, GlobalEV.ScreenWidth, GlobalEV.ScreenHeight), Color.LightGoldenrodYellow * 0.3f);
            }
            else if (timeOfDay == TimeOfDay.Dusk)
            {
                this.Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, GlobalEV.ScreenWidth, GlobalEV.ScreenHeight), Color.LightSkyBlue * 0.1f);
            }

            if (TrailerEV.hideGameUI == false)
            {
                // The boss bar is drawn only while m_displayBossHPBar is set, and it is also
                // suppressed by the trailer UI flag.
                if (m_displayBossHPBar == true)
                {
                    m_bossHPBar.Draw(this.Camera, elapsedSeconds);
                }
            }

            // Both UI lists are sorted every frame before drawing. The sorts run even during
            // interludes, when the HUDs themselves are skipped.
            Game.PlayerManager.SortPlayerUIs();
            Game.EnemyManager.SortEnemyUIs(currentAndGlobalEnemyArray, currentAndGlobalEnemyArray_count);

            if (isInterlude == false)
            {
                // Player and enemy HUDs are hidden during interludes. Input icons and cooldowns
                // below depend only on the trailer flag.
                Game.PlayerManager.DrawUIs(this.Camera, elapsedSeconds);
                Game.EnemyManager.DrawEnemyHUDs(this.Camera, elapsedSeconds);
               
            }

            if (TrailerEV.hideInputIcons == false)
            {
                Game.PlayerManager.DrawInputIcons(this.Camera, elapsedSeconds);
                Game.PlayerManager.DrawCoolDowns(this.Camera, elapsedSeconds);
            }


            // Mission Start Text
            if (m_displayMissionStart == true)
            {
                // In a Deferred batch call order is stacking order, so the gradient is at the back
                // and the coordinates text is at the front.
                m_missionStartGradientBG.Draw(this.Camera, elapsedSeconds);
                m_missionStartStamp.Draw(this.Camera, elapsedSeconds);
                m_missionStartPaperBG.Draw(this.Camera, elapsedSeconds);

                m_missionLevelTitleText.Draw(this.Camera, elapsedSeconds);
                m_missionCoordinatesText.Draw(this.Camera, elapsedSeconds);
            }

            // Warning Text
            if (m_displayWarning == true)
            {
                // Time accumulates only when the warning is not transitioning and the game is not
                // paused, so the pulse freezes in those states. Scale is 1 - sin(4t)·0.05, ranging
                // from 0.95 to 1.05. At t ≈ 0.39 s, sin(π/2) = 1 gives 0.95. The background
                // opacity |sin(3t)|·0.5 stays between 0 and 0.5.
                if (m_warningTransitioning == false && !IsPaused)
                {
                    m_warningElapsedTime += elapsedSeconds;
                    m_warningSign.Scale = new Vector2(1f - (float)Math.Sin(m_warningElapsedTime * 4f) * 0.05f);
                    // The text copies the sign's scale so the two pulse together.
                    m_warningText.Scale = m_warningSign.Scale;
                    m_warningBG.Opacity = Math.Abs((float)Math.Sin(m_warningElapsedTime * 3f)) * 0.5f;
                }


                // Drawn back to front: background, glow, stamp, sign, then text.
                m_warningBG.Draw(this.Camera, elapsedSeconds);
                m_warningBGGlow.Draw(this.Camera, elapsedSeconds);
                m_warningStamp.Draw(this.Camera, elapsedSeconds);
                m_warningSign.Draw(this.Camera, elapsedSeconds);
                m_warningText.Draw(this.Camera, elapsedSeconds);
            }

            // Message Text
            if (m_displayMessageText == true)
            {
                m_messageBG.Draw(this.Camera, elapsedSeconds);
                m_messageText.Draw(this.Camera, elapsedSeconds);
            }

            // The per-player game-stat panels appear only on the camp base screen.
            if (this is Camp_Base)
            {
                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                {
                    Game.PlayerManager.activePlayerArray[i].gameStatObj.Draw(this.Camera, elapsedSeconds);
                }
            }

            // Unlike the other overlays, this one may be null and is drawn only when set.
            if (m_lastClientLeave != null)
            {
                m_lastClientLeave.Draw(this.Camera, elapsedSeconds);
            }

            m_checkpointText.Draw(this.Camera, elapsedSeconds);

            this.Camera.End();

            // The base class draws after this screen's overlays and before m_displayRT is copied
            // to the virtual screen.
            base.Draw(elapsedSeconds);

            // Transferring RT target.
            if (hsvOpacity != 1f || saturation != 1f)
            {
                if (Game.shaderManager.GetHSVOpacity() != hsvOpacity || Game.shaderManager.GetHSVProperties().Y != saturation)
                {
                    Game.shaderManager.SetHSVProperties(0, saturation, 0, 0);
                    Game.shaderManager.SetHSVShaderOpacity(hsvOpacity);
                }
                Game.shaderManager.Begin(ShaderType.HSV);
                // The render target is switched after shaderManager.Begin, and the batch takes the
                // current shader, so the copy of m_displayRT is filtered by HSV.
                this.Camera.GraphicsDevice.SetRenderTarget(Game.ScreenManager.virtualScreenRT);

                this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, Game.shaderManager.GetCurrentShader());
                // Drawn at the origin with a white tint and no camera transform, so the display
                // target is copied pixel for pixel with PointClamp sampling.
                this.Camera.Draw(m_displayRT, Vector2.Zero, Color.White);
                this.Camera.End();
                Game.shaderManager.End();
            }
            else
            {
                // Plain copy when no HSV adjustment is active.
                this.Camera.GraphicsDevice.SetRenderTarget(Game.ScreenManager.virtualScreenRT);

                this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);
                this.Camera.Draw(m_displayRT, Vector2.Zero, Color.White);
                this.Camera.End();
            }

            if (Game.IsArcadeMode == true)
            {
                // Arcade drawing runs after the transfer, so it goes to whatever target is active
                // at that point, not to m_displayRT.
                DrawArcade(elapsedSeconds);
            }


            // Drawing End
        }

        /// <summary>
        /// Uses one batch with the global shader, the camera transform and PointClamp. Each object
        /// is changed temporarily: light blue tint, flip swapped (a non-flipped object gets
        /// FlipVertically, any other flip becomes None), rotation 180, shifted down, faded. It is
        /// drawn, then its saved values are put back.
        /// </summary>
        protected virtual void DrawReflections(float elapsedSeconds)
        {
            this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, Game.shaderManager.globalShader, this.Camera.TransformMatrix);

            int endIndex = currentAndGlobalEnemyArray_count;
            for (int i = 0; i < endIndex; i++)
            {
                EnemyObj enemy = currentAndGlobalEnemyArray[i];

                // Active enemies are reflected, and so are objects marked isNotEnemy that are
                // still alive even if inactive.
                if (enemy.Active == true || (enemy.IsKilled == false && enemy.isNotEnemy == true))
                {
                    SpriteEffects tempFlip = enemy.Flip;
                    float tempY = enemy.Y;
                    Color tempColor = enemy.TextureColor;
                    float tempOpacity = enemy.Opacity;

                    enemy.TextureColor = Color.LightBlue;
                    enemy.Flip = SpriteEffects.None;
                    if (tempFlip == SpriteEffects.None)
                    {
                        enemy.Flip = SpriteEffects.FlipVertically;
                    }

                    // Rotation is set outright and put back to 0 afterwards, unlike projectiles,
                    // which add 180 and restore their own saved angle.
                    enemy.Rotation = 180;
                    // Shifting by twice the shadow offset places the copy below the object. A
                    // shadowYOffset of 20 moves it 40 pixels down. Projectiles and player classes
                    // add 10 more.
                    enemy.Y += enemy.shadowYOffset * 2;
                    enemy.Opacity = 0.15f;

                    // Shader effects are turned off only for this draw and set back to false
                    // afterwards, whatever value they had before.
                    enemy.disableShaderEffects = true; // In case this is a legacy enemy.
                    enemy.Draw(this.Camera, elapsedSeconds);
                    enemy.disableShaderEffects = false;

                    enemy.Opacity = tempOpacity;
                    enemy.Rotation = 0;
                    enemy.Flip = tempFlip;
                    enemy.Y = tempY;
                    enemy.TextureColor = tempColor;
                }
            }

            // Items are drawn with no activity check, because the list comes from the item drop
            // manager's active items.
            foreach (ItemDropObj item in Game.ItemDropManager.GetActiveObjList(ItemDropEnum.Item))
            {
                SpriteEffects tempFlip = item.Flip;
                float tempOpacity = item.Opacity;
                float tempY = item.Y;
                Color tempColor = item.TextureColor;

                item.TextureColor = Color.LightBlue;
                item.Flip = SpriteEffects.None;
                if (tempFlip == SpriteEffects.None)
                {
                    item.Flip = SpriteEffects.FlipVertically;
                }
                item.Rotation = 180;
                item.Y += item.shadowYOffset * 2;
                item.Opacity = 0.15f;
                item.Draw(this.Camera, elapsedSeconds);

                item.Opacity = tempOpacity;
                item.Rotation = 0;
                item.Flip = tempFlip;
                item.Y = tempY;
                item.TextureColor = tempColor;
            }

            foreach (ProjectileObj projectile in Game.ProjectileManager.activeObjList)
            {
                SpriteEffects tempFlip = projectile.Flip;
                float tempY = projectile.Y;
                float tempRot = projectile.Rotation;
                Color tempColor = projectile.TextureColor;
                float tempOpacity = projectile.Opacity;

                projectile.TextureColor = Color.LightBlue;
                projectile.Flip = SpriteEffects.None;
                if (tempFlip == SpriteEffects.None)
                {
                    projectile.Flip = SpriteEffects.FlipVertically;
                }
                // Adding 180 keeps the projectile's travel angle in the reflection.
                projectile.Rotation += 180;
                projectile.Y += projectile.shadowYOffset * 2 + 10;
                projectile.Opacity = 0.15f;
                projectile.Draw(this.Camera, elapsedSeconds);

                projectile.Rotation = tempRot;
                projectile.Flip = tempFlip;
                projectile.Y = tempY;
                projectile.TextureColor = tempColor;
                projectile.Opacity = tempOpacity;
            }


            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                PlayerClassObj aClass = player.currentPlayerClass;

                SpriteEffects tempFlip = aClass.Flip;
                float tempOpacity = aClass.Opacity;
                float tempY = aClass.Y;
                Color tempColor = aClass.TextureColor;

                aClass.TextureColor = Color.LightBlue;
                aClass.Flip = SpriteEffects.None;
                if (tempFlip == SpriteEffects.None)
                {
                    aClass.Flip = SpriteEffects.FlipVertically;
                }
                aClass.Rotation = 180;
                aClass.Y += aClass.shadowYOffset * 2 + 10;
                // Player classes multiply their opacity rather than replacing it, so a class
                // already at 0.5 draws its reflection at 0.075. The other objects are set to a
                // fixed 0.15.
                aClass.Opacity *= 0.15f;

                aClass.disableShaderEffects = true;
                aClass.Draw(this.Camera, elapsedSeconds);
                aClass.disableShaderEffects = false;

                aClass.Opacity = tempOpacity;
                aClass.Rotation = 0;
                aClass.Flip = tempFlip;
                aClass.Y = tempY;
                aClass.TextureColor = tempColor;
            }

            this.Camera.End();
        }

        /// <summary>
        /// Draws into the Deferred world batch opened in Draw. Lines link each live, non-spawning,
        /// non-dying real enemy to each living, visible player class whose class type maps, through
        /// EnemyManager.GetShieldType, to a status effect that enemy has.
        /// </summary>
        public void DrawColorBlindLines(Camera2D camera, float elapsedSeconds)
        {
            int endIndex = currentAndGlobalEnemyArray_count;
            for (int i = 0; i < endIndex; i++)
            {
                EnemyObj enemy = currentAndGlobalEnemyArray[i];

                if (enemy.Active == true && enemy.isNotEnemy == false
                    && enemy.IsKilled == false && enemy.isSpawning == false &&
                    enemy.State != CharacterState.Dying)
                {
                    for (int j = 0; j < Game.PlayerManager.activePlayerArray_count; j++)
                    {
                        PlayerObj player = Game.PlayerManager.activePlayerArray[j];

                        PlayerClassObj playerClass = player.currentPlayerClass;
                        if (playerClass.IsKilled == false && playerClass.Visible == true)
                        {
                            StatusEffect effectAgainstThisPlayer = Game.EnemyManager.GetShieldType(playerClass.classType);

                            if (enemy.hasStatusEffect(effectAgainstThisPlayer))
                            {
                                // Draw a line from the enemy to the player to illustrate things.
                                Vector2 enemyPos = enemy.Position - (enemy.Anchor * enemy.Scale);
                                // Both end points subtract the scaled anchor from the position, so
                                // each line starts and ends at the same reference point on both
                                // sprites.
                                Vector2 playerPos = playerClass.Position - (playerClass.Anchor * playerClass.Scale);
                                // Compute the distance between the two points.
                                float dist = CDGMath.DistanceBetweenPts(enemyPos, playerPos);
                                // The angle is converted with ToRadians before being passed to the
                                // draw call, which takes radians.
                                float angleBetween = CDGMath.AngleBetweenPts(enemyPos, playerPos);

                                // Drawn twice along the same rotated rectangle: white 6 pixels
                                // thick, then black 3 pixels on top, giving a black line with a
                                // white edge. The width is dist truncated to int, so 49.8 becomes
                                // 49. The depth of 1 has no effect in a Deferred batch.
                                camera.Draw(GameController.GenericTexture, new Rectangle((int)enemyPos.X, (int)enemyPos.Y, (int)dist, 6), null, Color.White, MathHelper.ToRadians(angleBetween), new Vector2(0, 0.5f), SpriteEffects.None, 1);
                                camera.Draw(GameController.GenericTexture, new Rectangle((int)enemyPos.X, (int)enemyPos.Y, (int)dist, 3), null, Color.Black, MathHelper.ToRadians(angleBetween), new Vector2(0, 0.5f), SpriteEffects.None, 1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the tracked enemy list and shows the bar. It sets 1000/1000 as the starting
        /// values until UpdateBossHPBar computes real totals. It clears the old line markers and
        /// re-adds them from each enemy's gold-drop health values.
        /// </summary>
        public void DisplayBossHPBar(string hpBarTitle, bool animate, params EnemyObj[] enemyList)
        {
            m_displayBossHPBar = true;

            m_bossHPBarEnemyList.Clear();
            m_bossHPBarEnemyList.AddRange(enemyList);

            m_bossHPBar.maxHP = 1000;
            m_bossHPBar.currentHP = 1000;
            m_bossHPBar.hpBarTitleLocString = hpBarTitle;

            m_bossHPBar.ClearHPLineAmounts();

            // Cycle through all passed in enemies and look for ones that have a special ending HP move (Gold Enemies)
            for (int i = 0; i < enemyList.Length; i++)
            {
                // Enemies that don't implement IGoldDropEnemyObj add no markers. Each value is
                // cast to float and passed to AddHPLineAmount, the same call AddHPBarLine makes
                // with a percent.
                var asict = enemyList[i] as IGoldDropEnemyObj;
                if (asict != null)
                {
                    foreach (var hpval in asict.goldDropHealthValues)
                    {
                        var val = (float)hpval;
                        m_bossHPBar.AddHPLineAmount(val);
                    }
                }
            }

            // The bar is centred horizontally at y = 30. With animate, it starts at y = 130, and
            // StartTransitionIn runs before a 0.25-second back ease-out tween moves it by -100,
            // ending at 30 after a small overshoot.
            m_bossHPBar.Position = new Vector2(GlobalEV.ScreenWidth / 2f, 30);
            if (animate == true)
            {
                m_bossHPBar.Y += 100;
                m_bossHPBar.StartTransitionIn();
                Tween.By(m_bossHPBar, 0.25f, Ease.Back.EaseOut, "Y", -100);
            }
        }

        public void AddHPBarLine(float percent)
        {
            m_bossHPBar.AddHPLineAmount(percent);
        }

        /// <summary>
        /// Health is summed only over enemies whose requiredNumPlayers is at most the number of
        /// players the current zone detects. For example, boss A (requires 1, 800/1000) and boss B
        /// (requires 4, 1000/1000) with 2 players detected give 800/1000. If no enemy qualifies, or
        /// the list is empty, both totals are 0 and the bar hides.
        /// </summary>
        private void UpdateBossHPBar()
        {
            int totalDetectedPlayers = currentZone.numPlayersDetected;

            float totalHP = 0;
            float totalMaxHP = 0;
            foreach (var enemy in m_bossHPBarEnemyList)
            {
                if (enemy.requiredNumPlayers <= totalDetectedPlayers) // For some bosses, only drawing if 4 players are detected.
                {
                    totalMaxHP += enemy.MaxHealth;
                    totalHP += enemy.CurrentHealth;
                }
            }

            m_bossHPBar.currentHP = totalHP;
            m_bossHPBar.maxHP = totalMaxHP;

            // UpdateBar is called after both totals are assigned, so the bar recalculates from the
            // new current and max values together.
            m_bossHPBar.UpdateBar();

            if (m_bossHPBar.currentHP <= 0)
            {
                HideBossHPBar();
            }
        }

        /// <summary>
        /// Only clears the display flag. The tracked enemies and line markers stay until the next
        /// DisplayBossHPBar call replaces them.
        /// </summary>
        public void HideBossHPBar()
        {
            m_displayBossHPBar = false;
        }
    }
}
