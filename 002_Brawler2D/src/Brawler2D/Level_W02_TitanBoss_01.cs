/*
 * Boss arena that plays a scripted intro for the turtle boss as a chain of timed calls.
 * RunSpawnAnimation freezes the players, drops a sprite copy of the boss into view and zooms the
 * camera onto it; each later step schedules the next through Tween.RunFunction, passing the same
 * sprite container along. Shared state is the boss reference, the dialogue, and the camera
 * position and zoom saved in the first step and restored in the last. SpawnAnimationComplete hands
 * control back: boss music, camera logic, zone resume, removal of the intro sprite and player
 * unlocks.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Tweener.Ease;
using System.Collections.Generic;
using System;

namespace Brawler2D
{
    class Level_W02_TitanBoss_01 : BossArenaScreen
    {
        Dialogue_Turtle_Fight_01b m_dialogue;
        Vector2 m_storedCamPos;
        float m_storedZoom;

        public Level_W02_TitanBoss_01(GameController game)
            : base(game)
        {
            // No default song; SpawnAnimationComplete starts the boss music once the intro ends.
            m_defaultSongType = SongType.None;
        }

        public override IEnumerable<object> LoadContent()
        {
            m_dialogue = new Dialogue_Turtle_Fight_01b();

            foreach (var asset in base.LoadContent())
            {
                yield return null;
            }
        }

        public void RunSpawnAnimation()
        {
            PlayerManager playerManager = Game.PlayerManager;
            PlayerObj player;
            // Only active players are frozen; living ones also stop their actions, reset
            // cooldowns, lock facing and play the stand loop, while every active player gets zero
            // speed and locked input.
            for (int index = 0; index < playerManager.activePlayerArray_count; index++)
            {
                player = playerManager.activePlayerArray[index];

                if (!player.currentPlayerClass.IsKilled)
                {
                    player.currentPlayerClass.StopAllActions();
                    player.currentPlayerClass.ResetCooldowns();
                    player.currentPlayerClass.LockFlip = true;
                    player.currentPlayerClass.PlayAnimation("StandStart", "StandEnd", true, false);
                }
                player.currentPlayerClass.CurrentSpeed = 0;

                player.inputMap.SetAllLocks(true);
            }

            EnemyObj enemy;

            // The first Boss_Turtle found becomes m_boss; the intro container copies its sprite,
            // scale, shadow, position and animation speed.
            for (int index = 0; index < currentAndGlobalEnemyArray_count; index++)
            {
                enemy = currentAndGlobalEnemyArray[index];
                if (enemy is Boss_Turtle == true)
                {
                    m_boss = enemy;
                    break;
                }
            }

            BrawlerContainerObj turtleContainer = Game.SpriteManager.GetLayeredContainer(m_boss.spriteName);
            turtleContainer.Scale = m_boss.Scale;
            turtleContainer.hasShadow = true;
            turtleContainer.shadowWidth = m_boss.shadowWidth;
            turtleContainer.shadowOffset = m_boss.shadowOffset;
            turtleContainer.Position = m_boss.Position;
            turtleContainer.lockLayer = true;
            turtleContainer.PlayAnimation("SpinLLoopEnd", "SpinLoopStart", true, false);
            turtleContainer.AnimationSpeed = m_boss.AnimationSpeed;
            turtleContainer.disableAutoKill = true;
            turtleContainer.Flip = SpriteEffects.FlipHorizontally;
            ArenaScreen levelScreen = Game.ScreenManager.arenaScreen as ArenaScreen;
            // Layer is taken from the shadow's Y so the copy sorts like other objects at that
            // depth.
            turtleContainer.Layer = levelScreen.getLayerValue(turtleContainer.Y + turtleContainer.shadowYOffset);
            // Starts 1000 units up; tweening to 0 over one second drops it in, and the shake
            // scheduled at the same one-second mark lines up with the landing.
            turtleContainer.jumpAnchorOffsetY = 1000;

            Tween.RunFunction(1, this, "ShakeScreen", 1, new Vector2(2));
            Tween.To(turtleContainer, 1, Tween.EaseNone, "jumpAnchorOffsetY", 0);

            // Camera state is saved before camera logic is disabled and the zoom tween starts, so
            // RunSpawnAnimation5 can return to it.
            m_storedCamPos = Camera.Position;
            m_storedZoom = Camera.Zoom;

            disableAllCameraLogic = true;
            disableCharacterCameraBounds = true;
            Tween.To(Camera, 1f, Quad.EaseInOut, "Zoom", 0.75f);
            Tween.To(Camera, 1f, Quad.EaseInOut, "X", m_boss.X, "Y", m_boss.Y);
            // Timeline from here: step 2 at 1.5 s, step 3 at 3.5 s, step 4 at 6.5 s, step 5 at 9.2
            // s, and completion when its 0.5 s camera tweens end at about 9.7 s.
            Tween.RunFunction(1.5f, this, "RunSpawnAnimation2", turtleContainer);
            Tween.RunFunction(0.4f, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Bosses/Turtle/Intro1/sfx_boss_turtle_intro_1_flyin_land_spin", turtleContainer, true, false);
        }

        public void RunSpawnAnimation2(BrawlerContainerObj turtle)
        {
            turtle.PlayAnimationThenFunction("SpinTellEnd", "SpinTellStart", turtle, "PlayAnimation", "StandStart", "StandEnd", true, false);

            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            // The dialogue's string form without the namespace prefix is the key for the host's
            // seen-dialogue record, so it plays once per host.
            string dialogueName = m_dialogue.ToString().Replace("Brawler2D.", "");
            // Marked seen before it runs; with no host player the dialogue is skipped but the
            // intro still continues.
            if (hostPlayer != null && hostPlayer.HasSeenDialogue(dialogueName) == false)
            {
                hostPlayer.AddDialogueSeen(dialogueName);
                Tween.RunFunction(1.5f, m_dialogue, "RunDialogue", Game, Game.PlayerManager.hostPlayer.controllerIndex, "");
            }

            Tween.RunFunction(2, this, "RunSpawnAnimation3", turtle);

        }

        public void RunSpawnAnimation3(BrawlerContainerObj turtle)
        {
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Turtle/Intro1/sfx_boss_turtle_intro_1_transform", turtle, false, false);

            turtle.PlayAnimation("GunTellStart", "GunTellEnd", false, false);
            // Arguments for the PlayAnimation call made once the gun tell finishes, returning the
            // sprite to its stand loop.
            object[] args = new object[] { "StandStart", "StandEnd", true, false };

            Tween.RunFunction(1.5f, turtle, "PlayAnimationThenFunction", "GunTellEnd", "GunTellStart", turtle, "PlayAnimation", args);
            Tween.RunFunction(3, this, "RunSpawnAnimation4", turtle);
        }

        public void RunSpawnAnimation4(BrawlerContainerObj turtle)
        {
            VersusScreen screen;
            
            // Change player 2's portrait to use turtle's portrait.

            screen = Game.ScreenManager.GetScreenFromType(ScreenType.Versus, false) as VersusScreen;
            JalmeVik.SpriteObj rightPortrait = screen.rightPortrait;
            rightPortrait.ChangeSprite("Portrait_TurtleTongue_Sprite");
            rightPortrait.Flip = SpriteEffects.FlipHorizontally;
            rightPortrait.Scale = new Vector2(1.25f);

            BrawlerTextObj nameText = screen.rightNameText;
            nameText.Text = LocaleBuilder.getString("LOC_ID_BOSS_FIGHTS_TURTLE_NAME", nameText);
            // Displayed only after its right side has been set up.
            Game.ScreenManager.DisplayScreen(ScreenType.Versus, 0);
            Tween.RunFunction(2.7f, this, "RunSpawnAnimation5", turtle);
        }

        public void RunSpawnAnimation5(BrawlerContainerObj turtle)
        {
            // Both tweens last 0.5 s; the end handler attaches to the position tween, the last one
            // created.
            Tween.To(Camera, 0.5f, Quad.EaseInOut, "Zoom", m_storedZoom);
            Tween.To(Camera, 0.5f, Quad.EaseInOut, "X", m_storedCamPos.X, "Y", m_storedCamPos.Y);
            Tween.AddEndHandlerToLastTween(this, "SpawnAnimationComplete", turtle);
        }

        public void SpawnAnimationComplete(BrawlerContainerObj turtle)
        {
            if (currentSongType != SongType.World2_Boss)
            {
                PlayMusic(SongType.World2_Boss);
            }

            // The bosshealth music parameter starts at 100.
            musicEvent.setParameterValue("bosshealth", 100f);

            // Lifts the camera overrides set in RunSpawnAnimation before the zone resumes.
            disableAllCameraLogic = false;
            disableCharacterCameraBounds = false;
            currentZone.ExecuteExternalResumeCall();

            // The intro container had auto-kill disabled, so it is removed explicitly here.
            Game.SpriteManager.DestroyObj(SpriteEnum.ContainerLayered, turtle);

            // Loops over all players, not just the active ones frozen earlier; living players get
            // facing and all input back, dead ones only movement.
            for (int i = 0; i < Game.PlayerManager.playerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.playerArray[i];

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

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_dialogue = null;
                base.Dispose();
            }
        }
    }
}
