/*
 * Frames the arena camera and runs the screen's timed presentation: the slow-motion zoom on a
 * final kill, the game-over sting, the wrap-up handoff, and player intro names and mastery bonus
 * pop-ups. Each frame, UpdateArenaBounds builds a padded box around the players, an active
 * single-player doppelganger and qualifying enemies, or around a locked camera target. It widens
 * that box to the screen's aspect ratio and clamps it with ConstrainArenaBounds or
 * CameraLockConstrainBounds before UpdateCameraZoom and UpdateCameraPosition run. Delayed steps
 * are scheduled through Tween calls that name their target methods and properties as strings, so
 * renaming those members means changing the strings too. GameController.timeScaleMod and the
 * global sound pitch are shared with other slow-down effects and are reset here before a zoom
 * takes over.
 */
using JalmeVik;
using static BlitNet;
using cs.Blit;
using Microsoft.Xna.Framework;
using InputSystem2;
using Tweener;
using Tweener.Ease;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public partial class ArenaScreen : BrawlerGameScreen
    {
        public void StartCameraZoomEffect(float timeScale, float duration, CameraTargetType targetType)
        {
            // Any time slow-down still tweening the global time scale or sound pitch is stopped
            // first, so it cannot overwrite the values set below partway through the zoom.
            Tween.StopAllContaining_Type(typeof(GameController), "TimeSlowDownScale", false);
            Tween.StopAllContaining(GameController.soundManager, "TimeSlowDownPitch", false);

            // Time scale, pitch and the HSV overlay opacity go back to neutral so the zoom always
            // starts from the same state, whatever effect was running before.
            GameController.timeScaleMod = 1;
            GameController.soundManager.globalPitch = 1;
            hsvOpacity = 1;

            // A Sniper's slow-time snapshot would otherwise keep its own slow-down layered on top
            // of the zoom, so it is stopped on every active player that has that class.
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                PlayerClassObj_Sniper classObj = player.currentPlayerClass as PlayerClassObj_Sniper;
                if (classObj != null)
                {
                    classObj.StopSlowTimeSnapshot();
                }
            }

            // The enemy-kill sting plays only for LastKilledEnemy; every other target type gets
            // the generic last-death sting.
            if (targetType == CameraTargetType.LastKilledEnemy)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_last_death_enemy");
            }
            else
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_last_death");
            }

            // The counter is the duration multiplied by the time scale; the game-over call passes
            // 1.5 seconds at scale 0.15, which gives 0.225.
            GameController.timeScaleMod = timeScale;
            m_cameraZoomCounter = duration * timeScale;

            LockCameraToTarget(targetType);
        }

        public void StopCameraZoomEffect()
        {
            m_cameraZoomCounter = 0;
            GameController.timeScaleMod = 1;
            DisableCameraTargetLock();

            // Character camera bounds come back one second later instead of right away, which
            // gives the camera that long before the characters drive framing again.
            Tween.RunFunction(1, this, "EnableCharacterCameraBounds");
        }

        public void StartGameOverAnimation()
        {
            // The song playing now is saved so CancelGameOverAnimation can bring it back if the
            // game over is undone.
            m_beforeDeathSongType = currentSongType;
            PlayMusic("event:/Music/sting_failure_slomo");
            // Saturation fades to 0 over 0.1 seconds to drain the colour; CancelGameOverAnimation
            // tweens it back to 1.
            Tween.To(this, 0.1f, Tween.EaseNone, "saturation", 0);

            StartCameraZoomEffect(0.15f, 1.5f, CameraTargetType.LastKilledPlayer);
        }

        public void CancelGameOverAnimation()
        {
            // The saved song type is nullable, and the music is restored only when a song was
            // recorded; the saturation is restored either way.
            if (m_beforeDeathSongType != null)
            {
                PlayMusic(m_beforeDeathSongType.Value);
            }
            Tween.To(this, 0.1f, Tween.EaseNone, new object[] { "saturation", 1 });
        }

        public void DisplayWrapUpScreen()
        {
            StopMusic();

            // Each active player's class has its actions stopped and its speed zeroed, so nobody
            // keeps moving behind the wrap-up screen; players with no class are skipped.
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;
                if (playerClass != null)
                {
                    playerClass.StopAllActions();
                    playerClass.CurrentSpeed = 0;
                }
            }
            Game.ScreenManager.DisplayScreen(ScreenType.WrapUp, hostControllerIndex);
        }

        #region Camera Zoom and Position Methods
        /// <summary>
        /// Hides the player, locks its input and facing, then spawns it with an intro animation.
        /// The name tag appears two seconds later and the mastery bonus panel five seconds later,
        /// except in interludes and camp screens.
        /// </summary>
        public void StartPlayerIntroAnim(PlayerObj player, bool randomizeTiming)
        {
            PlayerClassObj playerClass = player.currentPlayerClass;

            // Locks player input while aninmating
            player.inputMap.SetAllLocks(true);

            playerClass.LockFlip = true; // locks the player's horizontal orientation during the animation.
            playerClass.Visible = false; // We animate the player being visible, don't want to hard set this to true.

            PlayerSpawnAnimType animType = PlayerSpawnAnimType.JumpInPose;
            // A player who just died gets the downed spawn unless the screen is loading from a
            // checkpoint. In that case the timing is never randomised, so the slide starts on the
            // first frame.
            if (player.justDied == true && Game.ScreenManager.loadFromCheckpoint == false)
            {
                randomizeTiming = false; // Don't want to randomize the timing of a downed player. Want them to start sliding on the first frame.
                animType = PlayerSpawnAnimType.Downed_RandomDuration;
            }

            if (randomizeTiming == true)
            {
                // The random delay of 0 to 0.25 seconds staggers players who spawn together; the
                // spawn call is scheduled by name on the PlayerSpawnAnimator type.
                float randomTiming = RNG.get(592).RandomFloat(0, 0.25f);
                Tweener.Tween.RunFunction_Type(randomTiming, typeof(PlayerSpawnAnimator), "SpawnPlayer", animType, player, ClassType.None);
            }
            else
            {
                PlayerSpawnAnimator.SpawnPlayer(animType, player, ClassType.None);
            }
            Tween.RunFunction(2f, this, "DisplayPlayerName", player);

            if (isInterlude == false && !(this is Camp_Base))
            {
                // Players with index 0 or 1 get their bonus panel to the right of the character,
                // and higher indices get it mirrored to the left, which keeps side-by-side panels
                // apart.
                if (player.playerIndex <= 1)
                {
                    Tween.RunFunction(5f, this, "DisplayStartingBonusStats", player, false);
                }
                else
                {
                    Tween.RunFunction(5f, this, "DisplayStartingBonusStats", player, true);
                }
            }
        }

        /// <summary>
        /// Shows the player's name above the character for four seconds with two arrowheads under
        /// it, and makes all three blink together.
        /// </summary>
        public void DisplayPlayerName(PlayerObj player)
        {
            PlayerClassObj playerClass = player.currentPlayerClass;
            float playerNameDisplayDuration = 4;
            // The text follows the character through target and targetOffset, sitting 65 units
            // above the top of the shadow offset, so it moves with the player after spawning.
            BrawlerTextObj playerNameText = Game.TextManager.DrawNonLocText(playerClass.Position - playerClass.shadowOffset, player.playerName, playerNameDisplayDuration, 1);
            playerNameText.ChangeFont("LoveYa15");
            playerNameText.target = playerClass;
            playerNameText.dropShadowOffset = new Vector2(1, 2);
            playerNameText.targetOffset = new Vector2(0, -playerClass.shadowOffset.Y - 65);
            playerNameText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Bottom);

            // Show an arrow pointing to the player so we know which one they are.
            BrawlerSpriteObj sprite_arrow = Game.SpriteManager.GetFGSprite("Arrowhead_Sprite");
            sprite_arrow.Scale = new Vector2(0.2f);
            // This black copy is drawn one unit right and two down from the second arrow, matching
            // the name text's drop shadow offset, so it acts as the arrow's shadow.
            sprite_arrow.TextureColor = Color.Black;
            sprite_arrow.target = playerClass;
            sprite_arrow.targetOffset = playerNameText.targetOffset + new Vector2(0, 12) + new Vector2(1, 2);
            sprite_arrow.lockLayer = true;
            // With auto-kill turned off, the arrows live until the DestroyObj calls scheduled at
            // the end of this method; the text gets its lifetime from the duration passed to
            // DrawNonLocText.
            sprite_arrow.disableAutoKill = true;

            BrawlerSpriteObj sprite_arrow2 = Game.SpriteManager.GetFGSprite("Arrowhead_Sprite");
            sprite_arrow2.Scale = new Vector2(0.2f);
            sprite_arrow2.target = playerClass;
            sprite_arrow2.targetOffset = playerNameText.targetOffset + new Vector2(0, 12);
            sprite_arrow2.lockLayer = true;
            sprite_arrow2.disableAutoKill = true;

            bool color = true;
            float interval = 0.25f;
            // Four seconds at 0.25-second steps gives 16 steps; each schedules an instant opacity
            // change at 0, 0.25, 0.5 seconds and so on, alternating 1, 0, 1, so the tag starts
            // visible and blinks.
            int numIntervals = (int)(playerNameDisplayDuration/interval);
            for (int i = 0; i < numIntervals; i++)
            {
                if (!color)
                {
                    Tween.To(sprite_arrow2, 0, Tween.EaseNone, "delay", interval * i, "Opacity", 0);
                    Tween.To(sprite_arrow, 0, Tween.EaseNone, "delay", interval * i, "Opacity", 0);
                    Tween.To(playerNameText, 0, Tween.EaseNone, "delay", interval * i, "Opacity", 0);
                }
                else
                {
                    Tween.To(sprite_arrow2, 0, Tween.EaseNone, "delay", interval * i, "Opacity", 1);
                    Tween.To(sprite_arrow, 0, Tween.EaseNone, "delay", interval * i, "Opacity", 1);
                    Tween.To(playerNameText, 0, Tween.EaseNone, "delay", interval * i, "Opacity", 1);
                }
                color = !color;
            }

            // Both arrows are destroyed when the four-second display ends, which pairs with
            // disableAutoKill above.
            Tween.RunFunction(playerNameDisplayDuration, Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, sprite_arrow2);
            Tween.RunFunction(playerNameDisplayDuration, Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, sprite_arrow);
        }

        /// <summary>
        /// Shows a title and up to four stat rows with the percentage bonus each mastery track
        /// gives. Each row slides in with a stagger and slides out one second before the
        /// three-second lifetime ends.
        /// </summary>
        public void DisplayStartingBonusStats(PlayerObj player, bool swapLeft)
        {
            PlayerClassObj playerClass = player.currentPlayerClass;
            float duration = 3;

            float totalMasteryHP = 0;
            float totalMasteryStr = 0;
            float totalMasteryTec = 0;
            float totalMasteryGold = 0;

            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            float newGamePlusBonus = 0;
            // When the host has a New Game Plus count above zero, every track's rate rises from
            // 0.0175 to 0.025 per mastery level, for all players.
            if (hostPlayer != null && hostPlayer.newGamePlusCount > 0)
            {
                newGamePlusBonus = 0.0075f;
            }

            // Each equipment slot's total mastery level times the rate gives the bonus; level 4
            // gives 4 × 0.0175 = 0.07, shown as 7%, or 10% with the New Game Plus bonus.
            totalMasteryHP += player.GetTotalMasteryLevel(EquipmentSlotType.ButtonA) * (0.0175f + newGamePlusBonus);
            totalMasteryStr += player.GetTotalMasteryLevel(EquipmentSlotType.ButtonX) * (0.0175f + newGamePlusBonus);
            totalMasteryTec += player.GetTotalMasteryLevel(EquipmentSlotType.ButtonY) * (0.0175f + newGamePlusBonus);
            totalMasteryGold += player.GetTotalMasteryLevel(EquipmentSlotType.ButtonB) * (0.0175f + newGamePlusBonus);

            float percentHP = totalMasteryHP * 100;
            float percentStr = totalMasteryStr * 100;
            float percentTec = totalMasteryTec * 100;
            float percentGold = totalMasteryGold * 100;

            // With no bonus on any track, nothing is drawn at all, not even the title.
            if (percentHP == 0 && percentStr == 0 && percentTec == 0 && percentGold == 0)
            {
                return;
            }

            float offsetX = 40;
            float textOffsetX = 20;
            TextAlign textAlign = TextAlign.Left;
            WidthAlign widthAlign = WidthAlign.Left;
            // In the mirrored layout the panel sits 40 units to the left and is right-aligned. The
            // slide distance turns negative, so the text moves left as it enters and leaves.
            if (swapLeft == true)
            {
                offsetX = -40;
                textAlign = TextAlign.Right; // textOffset works opposite, a negative offset decreases the width, so to match the other 3 text obj, we need to go right.
                widthAlign = WidthAlign.Right;
                textOffsetX = -20;
            }

            // Bonus stats are active. Display Title.
            BrawlerTextObj titleText = Game.TextManager.DrawText(playerClass.Position - playerClass.shadowOffset, "LOC_ID_GAME_MASTERY_BONUS", duration, 1);
            titleText.ChangeFont("LoveYa15");
            titleText.target = playerClass;
            titleText.targetOffset = new Vector2(offsetX, -playerClass.shadowOffset.Y - 10);
            titleText.AlignText(textAlign, widthAlign, HeightAlign.Bottom);
            titleText.FontSize = 9;
            titleText.dropShadowOffset = new Vector2(1, 2);

            // The title starts one slide distance back from its resting offset and eases forward
            // by that distance. At duration − 1, two seconds in, it fades and eases on by the same
            // distance, so it leaves on the far side.
            titleText.targetOffsetX -= textOffsetX;
            Tween.To(titleText, 0.25f, Tween.EaseNone, "Opacity", 1);
            Tween.By(titleText, 0.25f, Quad.EaseOut, "targetOffsetX", textOffsetX);

            Tween.To(titleText, 0.25f, Tween.EaseNone, "delay", duration - 1, "Opacity", 0);
            Tween.By(titleText, 0.25f, Quad.EaseIn, "delay", duration - 1, "targetOffsetX", textOffsetX);

            // Each row shown pushes the next row's delay up by 0.15 seconds and its vertical step
            // up by 20 units. The first row sits 23 below the title, so the rows that remain stack
            // without gaps whichever tracks are zero.
            float delayIncrement = 0.15f;
            float verticalPosIncrement = 23;
            float verticalPosChange = 20;
            if (percentHP > 0)
            {
                // Display Percentage hp increase.
                BrawlerTextObj bonusHP = Game.TextManager.DrawText(playerClass.Position - playerClass.shadowOffset, "", duration, 1); //"+30% HP"
                bonusHP.ChangeFont("Banger35");
                bonusHP.target = playerClass;
                // The row offset adds the slide distance back onto the title's offset and then
                // steps down by the current vertical increment; the row is then pulled back one
                // slide distance so it can ease into place.
                bonusHP.targetOffset = titleText.targetOffset + new Vector2(textOffsetX, verticalPosIncrement);
                bonusHP.AlignText(textAlign, widthAlign, HeightAlign.Bottom);
                bonusHP.Text = "+" + BrawlerHelper.BlitSingleFormatHelper(percentHP, "#.##") + "% HP";
                bonusHP.FontSize = 7;
                bonusHP.dropShadowOffset = new Vector2(1, 2);

                // Rows start fully transparent and fade in after their staggered delay; a
                // zero-percent row is never created.
                bonusHP.Opacity = 0;
                bonusHP.targetOffsetX -= textOffsetX;

                Tween.To(bonusHP, 0.25f, Tween.EaseNone, "delay", delayIncrement, "Opacity", 1);
                Tween.By(bonusHP, 0.25f, Quad.EaseOut, "delay", delayIncrement, "targetOffsetX", textOffsetX);

                // The exit starts at the row's own stagger plus two seconds, so rows leave in the
                // same order they arrived.
                Tween.To(bonusHP, 0.25f, Tween.EaseNone, "delay", delayIncrement + (duration - 1), "Opacity", 0);
                Tween.By(bonusHP, 0.25f, Quad.EaseIn, "delay", delayIncrement + (duration - 1), "targetOffsetX", textOffsetX);

                delayIncrement += 0.15f;
                verticalPosIncrement += verticalPosChange;
            }

            #region Percent Damage
            // The damage row has the same layout and timing as the HP row but shows the ButtonX
            // track as STR.
            if (percentStr > 0)
            {
                // Display Percentage str increase.
                BrawlerTextObj bonusDmg = Game.TextManager.DrawText(playerClass.Position - playerClass.shadowOffset, "", duration, 1); //"+30% Damage"
                bonusDmg.ChangeFont("Banger35");
                bonusDmg.target = playerClass;
                bonusDmg.targetOffset = titleText.targetOffset + new Vector2(textOffsetX, verticalPosIncrement);
                bonusDmg.AlignText(textAlign, widthAlign, HeightAlign.Bottom);
                bonusDmg.Text = "+" + BrawlerHelper.BlitSingleFormatHelper(percentStr, "#.##") + "% STR";
                bonusDmg.FontSize = 7;
                bonusDmg.dropShadowOffset = new Vector2(1, 2);

                bonusDmg.Opacity = 0;
                bonusDmg.targetOffsetX -= textOffsetX;

                Tween.To(bonusDmg, 0.25f, Tween.EaseNone, "delay", delayIncrement, "Opacity", 1);
                Tween.By(bonusDmg, 0.25f, Quad.EaseOut, "delay", delayIncrement, "targetOffsetX", textOffsetX);

                Tween.To(bonusDmg, 0.25f, Tween.EaseNone, "delay", delayIncrement + (duration - 1), "Opacity", 0);
                Tween.By(bonusDmg, 0.25f, Quad.EaseIn, "delay", delayIncrement + (duration - 1), "targetOffsetX", textOffsetX);

                delayIncrement += 0.15f;
                verticalPosIncrement += verticalPosChange;
            }
            #endregion

            // The TEC row uses the ButtonY track, with the same stagger and vertical step as the
            // rows above it.
            if (percentTec > 0)
            {
                // Display Percentage tec increase.
                BrawlerTextObj bonusMagic = Game.TextManager.DrawText(playerClass.Position - playerClass.shadowOffset, "", duration, 1); //"+30% Magic"
                bonusMagic.ChangeFont("Banger35");
                bonusMagic.target = playerClass;
                bonusMagic.targetOffset = titleText.targetOffset + new Vector2(textOffsetX, verticalPosIncrement);
                bonusMagic.AlignText(textAlign, widthAlign, HeightAlign.Bottom);
                bonusMagic.Text = "+" + BrawlerHelper.BlitSingleFormatHelper(percentTec, "#.##") + "% TEC";
                bonusMagic.FontSize = 7;
                bonusMagic.dropShadowOffset = new Vector2(1, 2);

                bonusMagic.Opacity = 0;
                bonusMagic.targetOffsetX -= textOffsetX;

                Tween.To(bonusMagic, 0.25f, Tween.EaseNone, "delay", delayIncrement, "Opacity", 1);
                Tween.By(bonusMagic, 0.25f, Quad.EaseOut, "delay", delayIncrement, "targetOffsetX", textOffsetX);

                Tween.To(bonusMagic, 0.25f, Tween.EaseNone, "delay", delayIncrement + (duration - 1), "Opacity", 0);
                Tween.By(bonusMagic, 0.25f, Quad.EaseIn, "delay", delayIncrement + (duration - 1), "targetOffsetX", textOffsetX);

                delayIncrement += 0.15f;
                verticalPosIncrement += verticalPosChange;
            }

            // The gold row is the last possible row, so the delay and vertical increments are not
            // advanced after it.
            if (percentGold > 0)
            {
                // Display Percentage gold increase.
                BrawlerTextObj bonusMagic = Game.TextManager.DrawText(playerClass.Position - playerClass.shadowOffset, "", duration, 1); //"+30% Gold"
                bonusMagic.ChangeFont("Banger35");
                bonusMagic.target = playerClass;
                bonusMagic.targetOffset = titleText.targetOffset + new Vector2(textOffsetX, verticalPosIncrement);
                bonusMagic.AlignText(textAlign, widthAlign, HeightAlign.Bottom);
                bonusMagic.Text = "+" + BrawlerHelper.BlitSingleFormatHelper(percentGold, "#.##") + "% Gold";
                bonusMagic.FontSize = 7;
                bonusMagic.dropShadowOffset = new Vector2(1, 2);

                bonusMagic.Opacity = 0;
                bonusMagic.targetOffsetX -= textOffsetX;

                Tween.To(bonusMagic, 0.25f, Tween.EaseNone, "delay", delayIncrement, "Opacity", 1);
                Tween.By(bonusMagic, 0.25f, Quad.EaseOut, "delay", delayIncrement, "targetOffsetX", textOffsetX);

                Tween.To(bonusMagic, 0.25f, Tween.EaseNone, "delay", delayIncrement + (duration - 1), "Opacity", 0);
                Tween.By(bonusMagic, 0.25f, Quad.EaseIn, "delay", delayIncrement + (duration - 1), "targetOffsetX", textOffsetX);
            }
        }

        /// <summary>
        /// Moves the camera straight to the centre of a box around every active player that has a
        /// class; nothing happens when there are no active players.
        /// </summary>
        private void CentreCamera()
        {
            int camBoundsXPadding = 250;
            int camBoundsYPadding = 230;
            if (Game.PlayerManager.numActivePlayers > 0)
            {
                CDGRect rect;
                rect = new CDGRect();
                float left = float.MaxValue;
                float top = float.MaxValue;
                float right = float.MinValue;
                float bottom = float.MinValue;
                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                {
                    PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                    PlayerClassObj playerClass = player.currentPlayerClass;
                    if (playerClass != null)
                    {
                        Vector2 playerPosition = playerClass.Position;
                        // Each player adds a box padded 250 to each side and 230 above and below;
                        // currentRight holds the padded Y, which is the top edge, until twice the
                        // padding is added to make it the bottom edge.
                        float currentleft = playerPosition.X - camBoundsXPadding;
                        float currentRight = playerPosition.Y - camBoundsYPadding;
                        if (currentleft < left)
                        {
                            left = currentleft;
                        }
                        if (currentRight < top)
                        {
                            top = currentRight;
                        }
                        currentleft += camBoundsXPadding * 2;
                        currentRight += camBoundsYPadding * 2;
                        if (currentleft > right)
                        {
                            right = currentleft;
                        }
                        if (currentRight > bottom)
                        {
                            bottom = currentRight;
                        }
                    }
                }
                // The padding is the same on both sides, so the centre is the midpoint of the
                // players' extreme positions; with players at X 100 and 500, the box runs from
                // −150 to 750 and centres on 300.
                rect.X = left;
                rect.Y = top;
                rect.Width = right - left;
                rect.Height = bottom - top;

                Camera.Position = rect.Center;
            }
        }

        /// <summary>
        /// Places up to four active players in a fixed formation around playerStartingPos and snaps
        /// the camera there; a player with an index above 3 keeps its current position.
        /// </summary>
        public void PositionPlayers()
        {
            for (int i = 0; i < Game.PlayerManager.numActivePlayers; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;
                if (playerClass != null)
                {
                    switch (i)
                    {
                        case 0:
                            playerClass.Position = playerStartingPos;
                            break;

                        case 1:
                            playerClass.Position = playerStartingPos + new Vector2(-50, 40);
                            break;

                        case 2:
                            playerClass.Position = playerStartingPos + new Vector2(-50, -50);
                            break;

                        case 3:
                            playerClass.Position = playerStartingPos + new Vector2(-100, 0);
                            break;
                    }

                    // The new position is also stored as the previous position, so the jump is not
                    // carried over as movement from the old spot.
                    playerClass.UpdatePreviousPosition();
                }
            }
            base.Camera.Position = playerStartingPos; // desired starting position for first character, arena screens should be built with this in mind.
        }

        /// <summary>
        /// Places one player: index 0 at the start position and any other index 50 units right of
        /// player 0. Player 0 must already have a class, because its position is read here. Each
        /// placement subtracts the player's own shadow offset.
        /// </summary>
        public virtual void PositionPlayer(PlayerObj player)
        {
            PlayerClassObj playerClass = player.currentPlayerClass;
            if (playerClass != null)
            {
                if (player.playerIndex != 0)
                {
                    playerClass.Position = Game.PlayerManager.GetPlayerAtPlayerIndex(0).currentPlayerClass.Position + new Vector2(50, 0) - playerClass.shadowOffset;
                }
                else
                {
                    playerClass.Position = playerStartingPos - playerClass.shadowOffset;
                }
            }
        }
        #endregion

        #region Input and Update Handling
        public override void HandleInput()
        {
            // Note. Used for soft lockouts. Here to make sure HOST is always able to pause / unpause or exit the game.
            if (CheckLastLocalClientLeaveAsk() == true) { return; }

            // Player input goes first, then the base screen's input, then arcade-only input;
            // player input is skipped entirely when no players are active.
            if (Game.PlayerManager.numActivePlayers > 0)
            {
                Game.PlayerManager.HandleInput();
            }
            base.HandleInput();

            if (Game.IsArcadeMode == true)
            {
                HandleInputArcade();
            }
        }

        /// <summary>
        /// Rebuilds the camera box for this frame from whatever the camera must show, widens it to
        /// the screen's aspect ratio, clamps it, and only then updates zoom and position so they
        /// read the final box.
        /// </summary>
        private void UpdateArenaBounds(float elapsedSeconds)
        {
            float left = float.MaxValue;
            float top = float.MaxValue;
            float right = float.MinValue;
            float bottom = float.MinValue;
            int camBoundsXPadding = 250;
            int camBoundsYPadding = 230;

            float xPaddingMod = 1;

            // A locked target uses a tighter 100-unit padding on every side in place of 250 by
            // 230; xPaddingMod is 1 here, so the value stays at 100.
            if (cameraLockedToTarget == true)
            {
                camBoundsXPadding = (int)(100 * xPaddingMod);
                camBoundsYPadding = (int)(100 * xPaddingMod);
            }

            if (cameraLockedToTarget == false)
            {
                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                {
                    PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                    PlayerClassObj playerClass = player.currentPlayerClass;
                    if (playerClass != null)
                    {
                        float currentleft = playerClass.X - camBoundsXPadding;
                        float currentTop = playerClass.Y - camBoundsYPadding;

                        if (currentleft < left)
                        {
                            left = currentleft;
                        }
                        if (currentTop < top)
                        {
                            top = currentTop;
                        }
                        currentleft += camBoundsXPadding * 2;
                        currentTop += camBoundsYPadding * 2;
                        if (currentleft > right)
                        {
                            right = currentleft;
                        }
                        if (currentTop > bottom)
                        {
                            bottom = currentTop;
                        }
                    }

                    // In single player an active doppelganger is framed as well, with the same
                    // padding as a player.
                    if (Game.PlayerManager.isSinglePlayer == true && player.doppleGanger.Active == true)
                    {
                        Vector2 dopplePosition = player.doppleGanger.Position;
                        float currentleft = dopplePosition.X - camBoundsXPadding;
                        float currentTop = dopplePosition.Y - camBoundsYPadding;

                        if (currentleft < left)
                        {
                            left = currentleft;
                        }
                        if (currentTop < top)
                        {
                            top = currentTop;
                        }
                        currentleft += camBoundsXPadding * 2;
                        currentTop += camBoundsYPadding * 2;
                        if (currentleft > right)
                        {
                            right = currentleft;
                        }
                        if (currentTop > bottom)
                        {
                            bottom = currentTop;
                        }
                    }
                }

                foreach (EnemyObj enemy in currentZone.enemyList)
                {
                    if (enemy.Active == true && enemy.isSpawning == false && enemy.State != CharacterState.Dying)
                    {
                        // Because && binds tighter than ||, an enemy counts when it is not
                        // camera-shy, is scripted and has entered the arena, or whenever
                        // forceCameraBounds is set. In both cases it must also be active, not
                        // spawning and not dying.
                        if (enemy.isCameraShy == false && enemy.isScripted == true && enemy.enteredArena == true || enemy.forceCameraBounds == true)
                        {
                            Vector2 enemyPosition = enemy.Position;
                            float currentleft = enemyPosition.X - camBoundsXPadding;
                            float currentTop = enemyPosition.Y - camBoundsYPadding;

                            if (currentleft < left)
                            {
                                left = currentleft;
                            }
                            if (currentTop < top)
                            {
                                top = currentTop;
                            }
                            currentleft += camBoundsXPadding * 2;
                            currentTop += camBoundsYPadding * 2;
                            if (currentleft > right)
                            {
                                right = currentleft;
                            }
                            if (currentTop > bottom)
                            {
                                bottom = currentTop;
                            }
                        }
                    }
                }
            }
            else if (m_cameraTarget != null)
            {
                // For a locked target, the anchor is scaled and subtracted from its position to
                // approximate its top-left corner before the padding goes on.
                float currentleft = m_cameraTarget.X - m_cameraTarget.AnchorX * m_cameraTarget.ScaleX - camBoundsXPadding;
                float currentTop = m_cameraTarget.Y - m_cameraTarget.AnchorY * m_cameraTarget.ScaleY - camBoundsYPadding;

                if (currentleft < left)
                {
                    left = currentleft;
                }
                if (currentTop < top)
                {
                    top = currentTop;
                }
                currentleft += camBoundsXPadding * 2;
                currentTop += camBoundsYPadding * 2;
                if (currentleft > right)
                {
                    right = currentleft;
                }
                if (currentTop > bottom)
                {
                    bottom = currentTop;
                }
            }

            // If nothing added an edge, because no one qualified or the lock has no target, the
            // box falls back to the full maximum arena bounds.
            if (left == float.MaxValue || top == float.MaxValue || right == float.MinValue || bottom == float.MinValue)
            {
                left = m_maxArenaBounds.X;
                top = m_maxArenaBounds.Y;
                right = m_maxArenaBounds.Width + m_maxArenaBounds.X;
                bottom = m_maxArenaBounds.Height + m_maxArenaBounds.Y;
            }

            // An axis lock pins one edge of the box to the same edge of the maximum arena, so the
            // view keeps that side in frame however the players move.
            switch (m_axisLock)
            {
                case AxisLock.Left:
                    left = m_maxArenaBounds.Left;
                    break;
                case AxisLock.Right:
                    right = m_maxArenaBounds.Right;
                    break;
                case AxisLock.Top:
                    top = m_maxArenaBounds.Top;
                    break;
                case AxisLock.Bottom:
                    bottom = m_maxArenaBounds.Bottom;
                    break;
            }

            m_calculatedBounds.X = left;
            m_calculatedBounds.Y = top;
            m_calculatedBounds.Width = right - left;
            m_calculatedBounds.Height = bottom - top;
            // The larger of the width and height ratios scales a screen-shaped box that contains
            // the calculated box. With a 1920 by 1080 screen and a 2400 by 900 box, the ratios are
            // 1.25 and 0.83, giving a 2400 by 1350 box on the same centre.
            float widthRatio = (float)(m_calculatedBounds.Width/JalmeVikEV.ScreenWidth);
            float heightRatio = (float)(m_calculatedBounds.Height / JalmeVikEV.ScreenHeight);
            m_boundsRatio = heightRatio;

            if (widthRatio > heightRatio)
            {
                m_boundsRatio = widthRatio;
            }

            m_arenaBounds = new CDGRect(m_calculatedBounds.Center.X - (JalmeVikEV.ScreenWidth * m_boundsRatio) / 2, m_calculatedBounds.Center.Y - (JalmeVikEV.ScreenHeight * m_boundsRatio) / 2, JalmeVikEV.ScreenWidth * m_boundsRatio, JalmeVikEV.ScreenHeight * m_boundsRatio);

            if (!cameraLockedToTarget)
            {
                ConstrainArenaBounds();
            }
            else
            {
                CameraLockConstrainBounds();
            }
            UpdateCameraZoom(elapsedSeconds);
            UpdateCameraPosition(elapsedSeconds);
        }

        /// <summary>
        /// Clamps the free-camera box in this order: an absolute size cap, the zoom-out limit, the
        /// minimum width, a fit inside the maximum arena, a position inside the arena, and finally
        /// the soft-lock window.
        /// </summary>
        public void ConstrainArenaBounds()
        {
            // A box larger than ten screens in either direction is capped to exactly ten screens
            // both ways, which also restores the screen aspect ratio.
            if (m_arenaBounds.Width > JalmeVikEV.ScreenWidth * 10 || m_arenaBounds.Height > JalmeVikEV.ScreenHeight * 10)
            {
                m_arenaBounds.Width = JalmeVikEV.ScreenWidth * 10;
                m_arenaBounds.Height = JalmeVikEV.ScreenHeight * 10;
            }

            // The zoom-out limit applies only above 1; with MaxCameraZoomOut at 1.5 the box is
            // capped at 1440 by 810.
            if (MaxCameraZoomOut > 1f)
            {
                float maxAllowableWidth = 960 * MaxCameraZoomOut;
                float maxAllowableHeight = 540 * MaxCameraZoomOut;
                if (m_arenaBounds.Width > maxAllowableWidth || m_arenaBounds.Height > maxAllowableHeight)
                {
                    m_arenaBounds.Width = maxAllowableWidth;
                    m_arenaBounds.Height = maxAllowableHeight;
                }
            }

            // Below the minimum width, the box is grown to m_minArenaWidth, and its height is set
            // from the same ratio to keep the screen's shape.
            if (m_arenaBounds.Width < m_minArenaWidth)
            {
                float minRatio = (float)(m_minArenaWidth / JalmeVikEV.ScreenWidth);
                m_arenaBounds.Width = m_minArenaWidth;
                m_arenaBounds.Height = JalmeVikEV.ScreenHeight * minRatio;
            }

            float maxBoundsWidthRatio = (float)(m_maxArenaBounds.Width / JalmeVikEV.ScreenWidth);
            float maxBoundsHeightRatio = (float)(m_maxArenaBounds.Height / JalmeVikEV.ScreenHeight);

            // The box is fitted against whichever side of the maximum arena is tighter relative to
            // the screen; shrinking on that side keeps the box inside while keeping the screen's
            // proportions.
            if (maxBoundsWidthRatio < maxBoundsHeightRatio)
            {
                if (m_arenaBounds.Width > m_maxArenaBounds.Width)
                {
                    m_arenaBounds.Width = m_maxArenaBounds.Width;
                    m_arenaBounds.Height = JalmeVikEV.ScreenHeight * maxBoundsWidthRatio;
                }
            }
            else
            {
                if (m_arenaBounds.Height > m_maxArenaBounds.Height)
                {
                    m_arenaBounds.Height = m_maxArenaBounds.Height;
                    m_arenaBounds.Width = JalmeVikEV.ScreenWidth * maxBoundsHeightRatio;
                }
            }

            // After resizing, the box is centred again on the calculated bounds, so zoom changes
            // do not move the framing focus.
            m_arenaBounds.X = m_calculatedBounds.Center.X - (m_arenaBounds.Width / 2);
            m_arenaBounds.Y = m_calculatedBounds.Center.Y - (m_arenaBounds.Height / 2);

            // The box is pushed back inside the maximum arena; the right and bottom cases set X or
            // Y to the arena edge minus the box's size. A box wider than the arena ends up aligned
            // to the left or top.
            if (m_arenaBounds.X < m_maxArenaBounds.X)
            {
                m_arenaBounds.X = m_maxArenaBounds.X;
            }
            else if (m_arenaBounds.Right > m_maxArenaBounds.Right)
            {
                m_arenaBounds.X = m_maxArenaBounds.Right - (m_arenaBounds.Right - m_arenaBounds.X);
            }

            if (m_arenaBounds.Y < m_maxArenaBounds.Y)
            {
                m_arenaBounds.Y = m_maxArenaBounds.Y;
            }
            else if (m_arenaBounds.Bottom > m_maxArenaBounds.Bottom)
            {
                m_arenaBounds.Y = m_maxArenaBounds.Bottom - (m_arenaBounds.Bottom - m_arenaBounds.Y);
            }

            // A soft lock lets the view centre drift no more than 100 units from
            // m_cameraSoftLockPos on each axis; this step runs last, so it can move the box back
            // outside the maximum arena.
            if (cameraSoftLocked == true)
            {
                float maxSoftLockLeft = m_cameraSoftLockPos.X + 100;
                float minSoftLockLeft = m_cameraSoftLockPos.X - 100;

                float maxSoftLockTop = m_cameraSoftLockPos.Y + 100;
                float minSoftLockTop = m_cameraSoftLockPos.Y - 100;

                float halfWidth = m_arenaBounds.Width / 2;
                float halfHeight = m_arenaBounds.Height / 2;


                if (m_arenaBounds.Center.X > maxSoftLockLeft)
                {
                    m_arenaBounds.X = maxSoftLockLeft - halfWidth;
                }
                else if (m_arenaBounds.Center.X < minSoftLockLeft)
                {
                    m_arenaBounds.X = minSoftLockLeft - halfWidth;
                }

                if (m_arenaBounds.Center.Y > maxSoftLockTop)
                {
                    m_arenaBounds.Y = maxSoftLockTop - halfHeight;
                }
                else if (m_arenaBounds.Center.Y < minSoftLockTop)
                {
                    m_arenaBounds.Y = minSoftLockTop - halfHeight;
                }
            }
        }

        /// <summary>
        /// Used while the camera is locked to a target: it only moves the box back inside the
        /// maximum arena, with no size caps or soft lock, so the tighter target framing keeps its
        /// zoom.
        /// </summary>
        public void CameraLockConstrainBounds()
        {
            if (m_arenaBounds.X < m_maxArenaBounds.X)
            {
                m_arenaBounds.X = m_maxArenaBounds.X;
            }
            else if (m_arenaBounds.Right > m_maxArenaBounds.Right)
            {
                m_arenaBounds.X = m_maxArenaBounds.Right - (m_arenaBounds.Right - m_arenaBounds.X);
            }

            if (m_arenaBounds.Y < m_maxArenaBounds.Y)
            {
                m_arenaBounds.Y = m_maxArenaBounds.Y;
            }
            else if (m_arenaBounds.Bottom > m_maxArenaBounds.Bottom)
            {
                m_arenaBounds.Y = m_maxArenaBounds.Bottom - (m_arenaBounds.Bottom - m_arenaBounds.Y);
            }
        }
        #endregion
    }
}
