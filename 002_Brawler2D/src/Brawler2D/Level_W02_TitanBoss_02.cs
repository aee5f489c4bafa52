#region Using Statements

using JalmeVik;
using Tweener;
using Ease = Tweener.Ease;
using InputSystem2;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using SpriteSystem2;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
#endregion

namespace Brawler2D
{
    class Level_W02_TitanBoss_02 : BossArenaScreen
    {
        /// <summary>
        /// Gates both the countdown in Update and the beam drawing in Draw; FireLaser clears it.
        /// </summary>
        private bool m_enableLaser;
        /// <summary>
        /// Seconds left before FireLaser runs; Draw also uses it to thin the beam as it falls.
        /// </summary>
        private float m_laserShotCounter;
        /// <summary>
        /// Beam height captured when armed, so the drawn beam stays put even if the boss moves;
        /// FireLaser's effects use the boss's current Y instead.
        /// </summary>
        private float m_laserShotYPos;
        /// <summary>
        /// Full countdown length, used as the divisor that turns the counter into a 0 to 1
        /// fraction.
        /// </summary>
        private float m_laserShotDelay;
        private Dialogue_Turtle_Fight2_01 m_dialogue;

        // Constructor
        public Level_W02_TitanBoss_02(GameController game)
            : base(game)
        {
            // Starts with no music; SpawnAnimationComplete starts the boss song once the intro
            // ends.
            m_defaultSongType = SongType.None;
        }

        public override IEnumerable<object> LoadContent()
        {
            m_dialogue = new Dialogue_Turtle_Fight2_01();
            // Each base loading step is passed through as a null yield; as an iterator, the
            // dialogue above is only created once the caller starts enumerating.
            foreach (object obj in base.LoadContent())
                yield return null;
        }

        public void RunSpawnAnimation()
        {
            PlayerManager playerManager = Game.PlayerManager;
            // Killed players skip the animation reset, but every active player still gets speed
            // zeroed and all input locked.
            for (int index = playerManager.activePlayerArray_count, i = 0; i < index; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];
                if (!player.currentPlayerClass.IsKilled)
                {
                    player.currentPlayerClass.StopAllActions();
                    player.currentPlayerClass.ResetCooldowns();
                    player.currentPlayerClass.LockFlip = true;
                    player.currentPlayerClass.PlayAnimation("StandStart", "StandEnd");
                }
                player.currentPlayerClass.CurrentSpeed = 0;
                player.inputMap.SetAllLocks(true);
            }

            // Takes the first Boss_Turtle in the enemy array; if none is found, m_boss is left as
            // it was.
            for (int enemyCount = 0; enemyCount < this.currentAndGlobalEnemyArray_count; enemyCount++)
            {
                EnemyObj enemyObj = currentAndGlobalEnemyArray[enemyCount];
                if (enemyObj is Boss_Turtle)
                {
                    m_boss = enemyObj;
                    break;
                }
            }

            // A separate layered container plays the intro for the boss by copying its look and
            // position. It is shifted 1000 left below and tweened back by 1000, so it ends exactly
            // on the boss.
            BrawlerContainerObj newBoss = Game.SpriteManager.GetLayeredContainer(m_boss.spriteName);
            newBoss.Scale = m_boss.Scale;
            newBoss.hasShadow = true;
            newBoss.shadowWidth = m_boss.shadowWidth;
            newBoss.shadowOffset = m_boss.shadowOffset;
            newBoss.Position = m_boss.Position;
            newBoss.lockLayer = true;
            newBoss.PlayAnimation("SpinLoopStart", "SpinLLoopEnd");
            newBoss.AnimationSpeed = m_boss.AnimationSpeed;
            newBoss.disableAutoKill = true;
            newBoss.Flip = SpriteEffects.None;
            Tween.RunFunction(0.4f, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Bosses/Turtle/Intro2/sfx_boss_turtle_intro_2_spin", newBoss, true, false);
            // The boss's own speed was copied first only so it can be handed to StopSpin later to
            // restore normal playback.
            newBoss.AnimationSpeed = 0.033333335f;
            ArenaScreen arenaScreen = Game.ScreenManager.arenaScreen;
            // Layer comes from the ground point (Y plus shadow offset), so depth sorting matches
            // other arena objects.
            newBoss.Layer = arenaScreen.getLayerValue(newBoss.Y + newBoss.shadowYOffset);
            newBoss.X -= 1000;
            // Camera logic is switched off so the zoom and pan tweens are not overridden;
            // SpawnAnimationComplete turns it back on.
            disableAllCameraLogic = true;
            Tween.By(Camera, 1f, Tweener.Ease.Quad.EaseInOut, "Zoom", -0.25f);
            Tween.To(Camera, 1f, Tweener.Ease.Quad.EaseInOut, "X", m_boss.X, "Y", m_boss.Y);
            // Timeline from here: shake at 0.75s, slide runs 0.5s to 3.0s, spin stops at 2.4s, and
            // the next stage starts at 4.0s.
            Tween.RunFunction(0.75f, this, "ShakeScreen", 2f, new Vector2(2f));
            Tween.By(newBoss, 2.5f, Tweener.Ease.Quad.EaseOut, "delay", 0.5f, "X", 1000);
            Tween.RunFunction(2.4f, this, "StopSpin", newBoss, m_boss.AnimationSpeed);
            Tween.RunFunction(4f, this, "RunSpawnAnimation2", newBoss);
        }

        public void StopSpin(BrawlerContainerObj turtle, float animationSpeed)
        {
            turtle.AnimationSpeed = animationSpeed;
            turtle.PlayAnimationThenFunction("SpinTellEnd", "SpinTellStart", turtle, "PlayAnimation", "StandStart", "StandEnd", true, false);
        }

        public void RunSpawnAnimation2(BrawlerContainerObj turtle)
        {
            // Scheduled before the dialogue starts, so the versus card appears 0.25s later without
            // waiting for the dialogue.
            Tween.RunFunction(0.25f, this, "RunSpawnAnimation3", turtle);
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            // Strips the "Brawler2D." prefix from the dialogue's string form to get the seen-key,
            // so each host player sees this dialogue only once.
            string friendlyTypeName = m_dialogue.ToString().Replace("Brawler2D.", "");
            if (hostPlayer != null && !hostPlayer.HasSeenDialogue(friendlyTypeName))
            {
                hostPlayer.AddDialogueSeen(friendlyTypeName);
                m_dialogue.RunDialogue(Game, hostControllerIndex, "");
            }
        }

        public void RunSpawnAnimation3(BrawlerContainerObj turtle)
        {
            // The shared versus screen is restyled for the turtle before it is displayed.
            VersusScreen versusScreen = Game.ScreenManager.GetScreenFromType(ScreenType.Versus, false) as VersusScreen;
            SpriteObj rightPortrait = versusScreen.rightPortrait;
            rightPortrait.Scale = new Vector2(1.25f);
            rightPortrait.ChangeSprite("Portrait_TurtleTongue_Sprite");
            rightPortrait.Flip = SpriteEffects.FlipHorizontally;
            BrawlerTextObj rightNameText = versusScreen.rightNameText;
            rightNameText.Text = LocaleBuilder.getString("LOC_ID_BOSS_FIGHTS_TURTLE_A_NAME", rightNameText);
            Game.ScreenManager.DisplayScreen(ScreenType.Versus, 0);
            // Intro ends 2.7s after the versus card.
            Tween.RunFunction(2.7f, this, "SpawnAnimationComplete", turtle);
        }

        public void SpawnAnimationComplete(BrawlerContainerObj turtle)
        {
            disableAllCameraLogic = false;

            // Skips restarting the boss song if it is already playing.
            if (currentSongType != SongType.World2_Boss)
            {
                PlayMusic(SongType.World2_Boss);
            }

            // Resets the music's bosshealth parameter to full.
            musicEvent.setParameterValue("bosshealth", 100f);

            currentZone.ExecuteExternalResumeCall();

            // Removes the turtle graphic from the game
            Game.SpriteManager.DestroyObj(SpriteEnum.ContainerLayered, turtle);

            // Walks the full player array, not just active players; living players are fully
            // unlocked, killed ones only regain movement.
            for (int playerCount = 0; playerCount < Game.PlayerManager.playerArray_count; playerCount++)
            {
                PlayerObj player = Game.PlayerManager.playerArray[playerCount];
                if (!player.currentPlayerClass.IsKilled)
                {
                    player.currentPlayerClass.LockFlip = false;
                    player.inputMap.SetAllLocks(false);
                }
                else
                {
                    player.inputMap.SetMovementLocks(false);
                }
            }
        }

        /// <summary>
        /// Arms a 1.5s countdown with the beam at the boss's current height.
        /// </summary>
        public void FireLaserAnimation()
        {
            m_enableLaser = true;
            m_laserShotDelay = 1.5f;
            m_laserShotCounter = 1.5f;
            m_laserShotYPos = m_boss.Y;
        }

        #region Boss HP Bar Related Functions
        public void TransitionOutHPBar()
        {
            // Slides the HP bar up by 100 over 0.25s.
            Tween.By(m_bossHPBar, 0.25f, Ease.Back.EaseOut, "Y", -100);
        }

        public void ChangeHPLocString(string locString)
        {
            m_bossHPBar.hpBarTitleLocString = locString;
        }

        /// <summary>
        /// Sequence: slide out over 0.25s, swap the title at 1.25s, slide back down from 1.5s to
        /// 1.75s, then let the bar run StartTransitionInFromPercent.
        /// </summary>
        public void DisplayHPBar1()
        {
            TransitionOutHPBar();
            Tween.RunFunction(1.25f, this, "ChangeHPLocString", "LOC_ID_SQUAD_NAME_W02_TitanBoss_02a");
            Tween.By(m_bossHPBar, 0.25f, Ease.Back.EaseOut, "delay", 1.5f, "Y", 100);
            Tween.AddEndHandlerToLastTween(m_bossHPBar, "StartTransitionInFromPercent");
        }

        public void DisplayHPBar2()
        {
            TransitionOutHPBar();
            Tween.RunFunction(1.25f, this, "ChangeHPLocString", "LOC_ID_SQUAD_NAME_W02_TitanBoss_02b");
            Tween.By(m_bossHPBar, 0.25f, Ease.Back.EaseOut, "delay", 1.5f, "Y", 100);
            Tween.AddEndHandlerToLastTween(m_bossHPBar, "StartTransitionInFromPercent");
        }
        #endregion

        public override void Update(float elapsedSeconds)
        {
            // Counts down only while armed and positive; once it crosses zero the counter stays at
            // or below zero, so FireLaser runs only once per arming.
            if (m_enableLaser && m_laserShotCounter > 0)
            {
                m_laserShotCounter -= elapsedSeconds;
                if (m_laserShotCounter <= 0)
                {
                    FireLaser();
                }
            }
            base.Update(elapsedSeconds);
        }

        public void FireLaser()
        {
            BrawlerSpriteObj sniperEffect = Game.SpriteManager.GetLayeredSprite("Sniper_Smoke_Effect_01");
            // Stretches the smoke across the zone width plus 500, matching the drawn beam's width.
            sniperEffect.ScaleX = (currentZone.zoneRect.Width + 500f) / sniperEffect.SpriteBounds.Width;
            sniperEffect.ScaleY = 6f;
            // Anchored at the zone's right edge and rotated 180, so it extends back across the
            // zone.
            sniperEffect.Position = new Vector2(currentZone.zoneRect.Right, m_boss.Y);
            sniperEffect.Rotation = 180f;
            sniperEffect.disableAutoKill = true;
            sniperEffect.Layer = 1f;
            sniperEffect.lockLayer = true;
            sniperEffect.forceDraw = true;
            sniperEffect.Opacity = 0.7f;
            Tween.To(sniperEffect, 1f, Ease.Quad.EaseOut, "Opacity", 0);
            Tween.By(sniperEffect, 1f, Ease.Quad.EaseOut, "X", cs.Blit.RNG.get(797).RandomFloat(-10, -5));
            Tween.By(sniperEffect, 1f, Ease.Quad.EaseOut, "ScaleY", cs.Blit.RNG.get(798).RandomFloat(0.1f, 0.3f), "ScaleX", cs.Blit.RNG.get(799).RandomFloat(0.1f, 0.3f));
            // Destroyed once its 1s fade finishes.
            Tween.RunFunction(1.0f, Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, sniperEffect);

            BrawlerSpriteObj endEffect = Game.SpriteManager.GetLayeredSprite("Effect_DeathSpark_Sprite");
            endEffect.lockLayer = true;
            endEffect.Position = m_boss.Position;
            endEffect.Layer = 1f;
            endEffect.AnimationSpeed = 0.025f;
            endEffect.Scale = new Vector2(4f);
            endEffect.PlayAnimation(false, false);
            // Clearing the flag stops the beam from being drawn until FireLaserAnimation arms it
            // again.
            m_enableLaser = false;
        }

        public override void Draw(float elapsedSeconds)
        {
            base.Draw(elapsedSeconds);
            if (m_enableLaser)
            {
                // The beam spans from 100 left of the zone to the zone width plus 500, with a
                // fixed 50 high outer band.
                Rectangle laserRect = new Rectangle((int)currentZone.zoneRect.Left - 100, (int)m_laserShotYPos, (int)currentZone.zoneRect.Width + 500, 50);
                // Example: counter 0.75 of 1.5 gives 0.5, so num is 25 and the inner bands are 31,
                // 29 and 25 high. At arming, num is 50 and every band clamps to 50.
                float normal = MathHelper.Clamp(m_laserShotCounter / m_laserShotDelay, 0f, 1f);
                float num = 50f * normal;
                Vector2 pos = new Vector2(0f, 0.5f);
                Color color = new Color(151, 29, 17);
                Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearWrap, null, null, null, Camera.TransformMatrix);
                // Bands are drawn dark red at full height, then lighter and thinner toward a white
                // core, each over the last.
                Camera.Draw(GameController.GenericTexture, laserRect, null, color, MathHelper.ToRadians(0f), pos, SpriteEffects.None, 1f);
                laserRect.Height = (int)MathHelper.Clamp(num + 6f, 0f, 50f);
                Camera.Draw(GameController.GenericTexture, laserRect, null, new Color(150, 71, 63), MathHelper.ToRadians(0f), pos, SpriteEffects.None, 0f);
                laserRect.Height = (int)MathHelper.Clamp(num + 4f, 0f, 50f);
                Camera.Draw(GameController.GenericTexture, laserRect, null, new Color(200, 139, 133), MathHelper.ToRadians(0f), pos, SpriteEffects.None, 0f);
                laserRect.Height = (int)num;
                Camera.Draw(GameController.GenericTexture, laserRect, null, Color.White, MathHelper.ToRadians(0f), pos, SpriteEffects.None, 1f);
                Camera.End();
            }
        }

        public override void Dispose()
        {
            // Guards against disposing twice.
            if (!IsDisposed)
            {
                m_dialogue = null;
                base.Dispose();
            }
        }
    }
}
