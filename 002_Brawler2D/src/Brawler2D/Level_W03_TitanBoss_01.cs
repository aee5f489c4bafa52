/*
 * Runs a two-scorpion boss arena: a scripted intro freezes the players, rings each with spikes,
 * pans the camera to the first boss, plays a dig-out on a temporary copy of its sprite, shows a
 * versus screen and then gives control back. A second dig-out brings in the advanced boss, and a
 * second HP bar is handled here. The intro steps call each other by method-name strings through
 * Tween.RunFunction after fixed delays, so renaming a step breaks the chain silently.
 * RunSpawnAnimation must run first because it fills m_boss, m_boss2 and m_chest, which later steps
 * read. m_introPlaying links the chain to Update, which keeps players locked while it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using Microsoft.Xna.Framework;
using Tweener;
using Tweener.Ease;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    class Level_W03_TitanBoss_01 : BossArenaScreen
    {
        /// <summary>
        /// Advanced scorpion, found by the enemy scan in RunSpawnAnimation; it stays null if that
        /// scan finds none.
        /// </summary>
        private EnemyObj m_boss2 = null;
        private Chest_Basic m_chest;

        /// <summary>
        /// Spikes that passed the overlap test in SpawnSpike; they are kept alive until
        /// SpawnAnimationComplete releases them.
        /// </summary>
        private List<BrawlerSpriteObj> m_spikeList;

        private Dialogue_LelantosFightStart_01 m_dialogue1 = null;
        private Dialogue_LelantosFightStart_02 m_dialogue2 = null;
        /// <summary>
        /// Landing point for the second boss, set by RunSecondSpawnAnimation and written back to
        /// m_boss2 when its dig-out ends.
        /// </summary>
        private Vector2 m_storedSecondBossSpawn = new Vector2();
        /// <summary>
        /// Camera position from before the intro pan; RunSpawnAnimation8 tweens back to it.
        /// </summary>
        private Vector2 m_storedCamPos = new Vector2();
        /// <summary>
        /// True from RunSpawnAnimation until SpawnAnimationComplete; while set, Update re-locks
        /// players every frame.
        /// </summary>
        private bool m_introPlaying = false;

        private BossHPBarObj m_bossHPBar2 = null;
        /// <summary>
        /// Gates both UpdateBossHPBar2 and drawing the second bar.
        /// </summary>
        private bool m_displayBossHPBar2 = false;
        /// <summary>
        /// While true, Draw leaves the bar's Y alone so the slide-in tween can move it.
        /// </summary>
        private bool m_bossBar2Tweening = false;

        /// <summary>
        /// Counts the Dying state as dead, so this reads true as soon as the death starts, not only
        /// once IsKilled is set.
        /// </summary>
        public bool scorpionDead { get { return m_boss.IsKilled || m_boss.State == CharacterState.Dying; } }
        public bool scorpionAdvancedDead { get { return m_boss2.IsKilled || m_boss2.State == CharacterState.Dying; } }

        public Level_W03_TitanBoss_01(GameController game): base(game)
        {
            m_ambienceEventName = "event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_sandstorm";
            m_spikeList = new List<BrawlerSpriteObj>();
        }

        public override IEnumerable<object> LoadContent()
        {
            m_dialogue1 = new Dialogue_LelantosFightStart_01();
            m_dialogue2 = new Dialogue_LelantosFightStart_02();
            // The bar is made here, but DisplayBossHPBar2 overwrites this position before it is
            // shown.
            m_bossHPBar2 = new BossHPBarObj(this.Game);
            m_bossHPBar2.forceDraw = true;
            m_bossHPBar2.Position = new Vector2(480f, 510f);
            // Walks the base loader so its steps run, yielding once per step.
            foreach (object obj in base.LoadContent())
            {
                yield return null;
            }
        }

        public void RunSpawnAnimation()
        {
            // Set first so Update holds the locks for the whole chain, including its delays.
            m_introPlaying = true;
            PlayerManager playerManager = this.Game.PlayerManager;
            int num = playerManager.activePlayerArray_count;
            for (int i = 0; i < num; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];

                // Only living players are stopped, cooldown-reset and posed; killed players still
                // get zero speed and locked input.
                if (!player.currentPlayerClass.IsKilled)
                {
                    player.currentPlayerClass.StopAllActions();
                    player.currentPlayerClass.ResetCooldowns();
                    player.currentPlayerClass.LockFlip = true;
                    player.currentPlayerClass.PlayAnimation("StandStart", "StandEnd", true, false);
                }

                player.currentPlayerClass.CurrentSpeed = 0f;
                player.inputMap.SetAllLocks(true);
            }

            // Scans every current and global enemy; if a type appears more than once, the last
            // match is the one kept.
            for (int i = 0; i < currentAndGlobalEnemyArray_count; i++ )
            {
                EnemyObj enemy = currentAndGlobalEnemyArray[i];

                if (enemy.objType == (int)EnemyType.Boss_Scorpion)
                    m_boss = enemy;

                if (enemy.objType == (int)EnemyType.Boss_Scorpion_Advanced)
                    m_boss2 = enemy;

                if (enemy is Chest_Basic)
                    m_chest = enemy as Chest_Basic;
            }

            if (m_boss != null)
                m_boss.Flip = SpriteEffects.FlipHorizontally;

            // The chain goes on to step 2 after 0.25 s, while the opening dialogue below starts at
            // once.
            Tween.RunFunction(0.25f, this, "RunSpawnAnimation2");

            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            // Strips the namespace prefix from the dialogue's string form to get the id under
            // which the host records it as seen, so it plays only once per host.
            string id = m_dialogue1.ToString().Replace("Brawler2D.", "");
            if (hostPlayer != null && hostPlayer.HasSeenDialogue(id) == false)
            {
                hostPlayer.AddDialogueSeen(id);
                m_dialogue1.RunDialogue(Game, hostPlayer.controllerIndex, "");
            }
        }

        public void RunSpawnAnimation2()
        {
            PlayerManager playerManager = this.Game.PlayerManager;
            int num = playerManager.activePlayerArray_count;
            for (int i = 0; i < num; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;
                // Places 18 spikes per player at angles 0, 20, … 340 around the shadow position;
                // the unrotated point (j = 0) is 150 below the shadow.
                for (int j = 0; j < 18; j++)
                {
                    float angle = (j * 20);
                    Vector2 rotatedVector = CDGMath.RotatedPoint(new Vector2(playerClass.shadowPosition.X, playerClass.shadowPosition.Y + 150), playerClass.shadowPosition, angle);
                    SpawnSpike(rotatedVector);
                }
            }

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_spike_prep_finish", this.Camera, false);
            Tween.RunFunction(0.5f, this, "RunSpawnAnimation3");
        }

        public void RunSpawnAnimation3()
        {
            // Turns off camera logic and character bounds so only the tween moves the camera;
            // SpawnAnimationComplete turns them back on.
            disableAllCameraLogic = true;
            disableCharacterCameraBounds = true;
            m_storedCamPos = this.Camera.Position;
            // The 1 s pan matches the 1 s delay before step 4, so the dig-out starts as the camera
            // arrives.
            Tween.To(this.Camera, 1f, Tweener.Ease.Quad.EaseInOut, "X", m_boss.X, "Y", m_boss.Y);

            Tween.RunFunction(1f, this, "RunSpawnAnimation4");
        }

        public void RunSpawnAnimation4()
        {
            // The boss itself is not animated here; a pooled layered container copies its sprite,
            // scale, shadow and position, plays the dig-out, and is destroyed in
            // SpawnAnimationComplete.
            BrawlerContainerObj scorpion = this.Game.SpriteManager.GetLayeredContainer(m_boss.spriteName);
            scorpion.Scale = m_boss.Scale;
            scorpion.hasShadow = true;
            scorpion.shadowWidth = m_boss.shadowWidth;
            scorpion.shadowOffset = m_boss.shadowOffset;
            scorpion.Position = m_boss.Position;
            scorpion.lockLayer = true;
            scorpion.AnimationSpeed = m_boss.AnimationSpeed;

            // Keeps the container alive through the rest of the chain until DestroyObj releases
            // it.
            scorpion.disableAutoKill = true;

            scorpion.Flip = SpriteEffects.FlipHorizontally;

            ArenaScreen ars = Game.ScreenManager.arenaScreen;
            // Depth comes from the foot line (Y plus shadowYOffset), so the container sorts
            // against other objects by where it stands.
            scorpion.Layer = ars.getLayerValue(scorpion.Y + scorpion.shadowYOffset);

            Tween.RunFunction(0.2f, this, "ShakeScreen", 0.5f, new Vector2(2f));

            // RunDialogue2 runs only when the dig-out finishes and gets the same container, which
            // is passed along to every later step.
            scorpion.PlayAnimationThenFunction("DigOutStart", "DigOutEnd", this, "RunDialogue2", new object[] { scorpion });

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_appear", scorpion, false);
        }

        public void RunDialogue2(BrawlerContainerObj scorpion)
        {
            scorpion.PlayAnimation("StandStart", "StandEnd", true, false);


            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            string id = m_dialogue2.ToString().Replace("Brawler2D.", "");
            if (hostPlayer != null && hostPlayer.HasSeenDialogue(id) == false)
            {
                hostPlayer.AddDialogueSeen(id);
                // The second dialogue starts 0.5 s later; the chain below goes on after 1 s
                // whether or not the dialogue was shown.
                Tween.RunFunction(0.5f, m_dialogue2, "RunDialogue", Game, hostPlayer.controllerIndex, "");
            }


            Tween.RunFunction(1f, this, "RunSpawnAnimation5", scorpion);
        }

        public void RunSpawnAnimation5(BrawlerContainerObj scorpion)
        {
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_laugh", scorpion, false);
            scorpion.PlayAnimation("LaughLoopStart", "LaughLoopEnd", true, false);
            Tween.RunFunction(1.5f, this, "RunSpawnAnimation6", scorpion);
        }

        public void RunSpawnAnimation6(BrawlerContainerObj scorpion)
        {
            scorpion.PlayAnimation("StandStart", "StandEnd", true, false);
            Tween.RunFunction(0.25f, this, "RunSpawnAnimation7", scorpion);
        }

        public void RunSpawnAnimation7(BrawlerContainerObj scorpion)
        {
            // Sets the versus screen's right portrait and name before showing it; step 8 follows
            // 2.7 s later.
            VersusScreen vs = Game.ScreenManager.GetScreenFromType(ScreenType.Versus, false) as VersusScreen;
            SpriteObj portrait = vs.rightPortrait;
            portrait.ChangeSprite("Portrait_ScorpionSad_Sprite");
            portrait.Scale = new Vector2(1.3f);
            portrait.Flip = SpriteEffects.FlipHorizontally;

            BrawlerTextObj BTO = vs.rightNameText;
            BTO.Text = LocaleBuilder.getString("LOC_ID_BOSS_FIGHTS_SCORPION_NAME", BTO);
            Game.ScreenManager.DisplayScreen(ScreenType.Versus, 0);

            Tween.RunFunction(2.7f, this, "RunSpawnAnimation8", scorpion);
        }

        public void RunSpawnAnimation8(BrawlerContainerObj scorpion)
        {
            // The camera returns in 0.25 s, and the intro only ends when that tween does, so
            // camera logic comes back after the camera is home.
            Tween.To(Camera, 0.25f, Tweener.Ease.Quad.EaseInOut, "X", m_storedCamPos.X, "Y", m_storedCamPos.Y);
            Tween.AddEndHandlerToLastTween(this, "SpawnAnimationComplete", scorpion);
        }

        public void SpawnAnimationComplete(BrawlerContainerObj scorpion)
        {
            m_introPlaying = false;
            disableAllCameraLogic = false;
            disableCharacterCameraBounds = false;

            // Lets the spikes be auto-killed again and plays their grow animation in reverse.
            foreach (BrawlerSpriteObj spike in m_spikeList)
            {
                spike.disableAutoKill = false;
                spike.PlayAnimation("GrowEnd", "GrowStart", false, false);
            }

            if (currentSongType != SongType.World3_Boss)
                PlayMusic(SongType.World3_Boss);

            // Setting the health parameter to full.
            BrawlerScreen.musicEvent.setParameterValue("bosshealth", 100);

            // The zone is resumed only after the intro and music are set up.
            currentZone.ExecuteExternalResumeCall();
            Game.SpriteManager.DestroyObj(SpriteEnum.ContainerLayered, scorpion);

            for (int i = 0; i < Game.PlayerManager.playerArray_count; i++) // Unlock all dead players, too
            {
                // Living players get flip and all input locks cleared; killed ones get only
                // movement locks cleared, so their other locks stay on.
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

        public void RunSecondSpawnAnimation()
        {
            // Centers the advanced boss on the players, then lifts it by shadowYOffset. The
            // container's layer below is taken at Y + shadowYOffset, so it sorts at the
            // repositioned foot line; e.g. repositioned Y 600 with offset 40 gives Y 560 and a
            // layer from 600.
            RepositionObject(m_boss2);
            m_boss2.Y -= m_boss2.shadowYOffset;
            // Saved because the boss is set back to this point when the dig-out ends.
            m_storedSecondBossSpawn = new Vector2(m_boss2.X, m_boss2.Y);

            BrawlerContainerObj scorpion = this.Game.SpriteManager.GetLayeredContainer(m_boss2.spriteName);
            scorpion.Scale = m_boss2.Scale;
            scorpion.hasShadow = true;
            scorpion.shadowWidth = m_boss2.shadowWidth;
            scorpion.shadowOffset = m_boss2.shadowOffset;
            scorpion.Position = m_boss2.Position;
            scorpion.lockLayer = true;
            scorpion.AnimationSpeed = m_boss2.AnimationSpeed;

            scorpion.disableAutoKill = true;
            // Unlike the first boss's container, this one is not mirrored.
            scorpion.Flip = SpriteEffects.None;
            ArenaScreen ars = (ArenaScreen)Game.ScreenManager.arenaScreen;
            scorpion.Layer = ars.getLayerValue(scorpion.Y + scorpion.shadowYOffset);

            Tween.RunFunction(0.2f, this, "ShakeScreen", 0.5f, new Vector2(2f));

            // SecondSpawnAnimationComplete runs when the dig-out ends and removes the container.
            scorpion.PlayAnimationThenFunction("DigOutStart", "DigOutEnd", this, "SecondSpawnAnimationComplete", new object[] { scorpion });
        }

        public void SecondSpawnAnimationComplete(BrawlerContainerObj scorpion)
        {
            currentZone.ExecuteExternalResumeCall();
            // Puts the real boss back on the saved spawn point in case it moved during the
            // dig-out.
            m_boss2.X = m_storedSecondBossSpawn.X;
            m_boss2.Y = m_storedSecondBossSpawn.Y;
            Game.SpriteManager.DestroyObj(SpriteEnum.ContainerLayered, scorpion);
        }

        // Takes in a position and spawns a scorpion spike (layered sprite) at that position.
        public void SpawnSpike(Vector2 position)
        {
            BrawlerSpriteObj spike = this.Game.SpriteManager.GetLayeredSprite("Projectile_ScorpionSpike_Sprite");

            ArenaScreen ars = (ArenaScreen)Game.ScreenManager.arenaScreen;
            spike.Layer = ars.getLayerValue(spike.Y);

            spike.Position = position;
            spike.lockLayer = true;
            spike.Scale = new Vector2(4, 4);
            spike.disableAutoKill = true;

            // A 40×40 box around the spike is tested against a 40×40 box around each active
            // player's shadow. Boxes overlap only when the centers are within 40 on both axes, so
            // a spike 150 from its own player never hits that player but can hit another player
            // standing there.
            CDGRect spikeHitBox = new CDGRect(spike.X - 20, spike.Y - 20, 40, 40);
            bool validPos = true;
            PlayerManager playerManager = Game.PlayerManager;
            int num = playerManager.activePlayerArray_count;
            for (int i = 0; i < num; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;
                CDGRect shadowPosition = new CDGRect(playerClass.shadowPosition.X - 20, playerClass.shadowPosition.Y - 20, 40, 40);
                if (shadowPosition.Intersects(spikeHitBox))
                {
                    validPos = false;
                    break;
                }
            }



            if (validPos == true)
            {
                m_spikeList.Add(spike);
                // After growing, the spike calls its own PlayAnimation to loop the charge
                // animation.
                spike.PlayAnimationThenFunction("GrowStart", "GrowEnd", spike, "PlayAnimation", "ChargeStart", "ChargeEnd", true, false);
                RunDustAnimation(spike.Position, spike.Layer);
            }
            else
            {
                // A rejected spike is deactivated and left out of m_spikeList, so it is never
                // released or reversed later.
                spike.Active = false;
            }
        }

        public void RunDustAnimation(Vector2 pos, float layer)
        {
            // Ten dust pieces, each kicked upward with acceleration -350 to -300 and sideways -70
            // to 70; each random draw uses its own RNG.get stream.
            for (int i = 1; i <= 10; i++)
            {
                BrawlerSpriteObj polygon = Game.SpriteManager.GetLayeredSprite("Effect_Snowflake02");
                polygon.TextureColor = new Microsoft.Xna.Framework.Color(192, 125, 75);
                polygon.Scale = new Vector2(1, 1);
                polygon.applyBounce = true;
                // Placed just above the given layer, so the dust draws on the spike's depth and
                // not behind it.
                polygon.Layer = layer + (0.0001f);
                polygon.disableAutoKill = true;
                polygon.lockLayer = true;

                polygon.AccelerationY = cs.Blit.RNG.get(803).RandomInt(-350, -300);
                polygon.AccelerationX = cs.Blit.RNG.get(804).RandomInt(-70, 70);
                polygon.bounciness = 0.2f;

                polygon.Position = pos + new Vector2(cs.Blit.RNG.get(805).RandomFloat(-40, 40), cs.Blit.RNG.get(806).RandomFloat(0, 10));

                polygon.rotationSpeed = cs.Blit.RNG.get(807).RandomInt(100, 200);

                // Reverses both spin and drift for sprites that are not flipped, so drift and spin
                // keep to a matched pair.
                if (polygon.Flip == SpriteEffects.None)
                {
                    polygon.rotationSpeed = -polygon.rotationSpeed;
                    polygon.AccelerationX = -polygon.AccelerationX;
                }

                // The ground sits 5 below the start, so with bounciness 0.2 the dust lands almost
                // at once.
                polygon.groundLevel = polygon.Y + 5;

                // After a 0.1 s delay, fades to 0 over 0.25 s and is then handed back to the
                // sprite manager.
                Tween.To(polygon, 0.25f, Tween.EaseNone, "delay", 0.1f, "Opacity", 0);
                Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, polygon);
            }
        }

        public void RepositionChest()
        {
            RepositionObject(m_chest);
        }

        public void RepositionObject(GameObj obj)
        {
            // Puts the object at the center of the box around all active players; e.g. players at
            // (100,200) and (300,400) give a box at (100,200), 200×200, with center (200,300).
            float leftmostPlayerX = float.MaxValue;
            float topmostPlayerY = float.MaxValue;
            float rightmostPlayerX = float.MinValue;
            float bottommostPlayerY = float.MinValue;

            PlayerManager playerManager = this.Game.PlayerManager;
            int num = playerManager.activePlayerArray_count;
            for (int i = 0; i < num; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;
                if (playerClass != null)
                {
                    float playerX = playerClass.X;
                    float playerY = playerClass.Y;

                    if (playerX < leftmostPlayerX)
                        leftmostPlayerX = playerX;

                    if (playerY < topmostPlayerY)
                        topmostPlayerY = playerY;

                    if (playerX > rightmostPlayerX)
                        rightmostPlayerX = playerX;

                    if (playerY > bottommostPlayerY)
                        bottommostPlayerY = playerY;
                }
            }

            CDGRect playerBoundsRect = new CDGRect();
            playerBoundsRect.X = leftmostPlayerX;
            playerBoundsRect.Y = topmostPlayerY;
            playerBoundsRect.Width = rightmostPlayerX - leftmostPlayerX;
            playerBoundsRect.Height = bottommostPlayerY - topmostPlayerY;

            obj.Position = playerBoundsRect.Center;

            // With one player the center is that player, so it is pushed 100–200 away on each
            // axis. The sign is chosen against m_chest's position, not obj's: if the host's X is
            // at or past the chest's X, the X offset becomes -200 to -100.
            if (Game.PlayerManager.numActivePlayers == 1)
            {
                PlayerClassObj playerClass = Game.PlayerManager.hostPlayer.currentPlayerClass;
                float randomX = cs.Blit.RNG.get(808).RandomFloat(100, 200);
                float randomY = cs.Blit.RNG.get(809).RandomFloat(100, 200);
                if (playerClass.X >= m_chest.X)
                    randomX = cs.Blit.RNG.get(810).RandomFloat(-200, -100);

                if (playerClass.Y >= m_chest.Y)
                    randomY = cs.Blit.RNG.get(811).RandomFloat(-200, -100);

                obj.Position += new Vector2(randomX, randomY);
            }

            // While the point is off the nav mesh, it is moved to a point 100 to the right rotated
            // by attempts×10 about the current spot, so each try starts where the last ended. On
            // the 37th move it gives up and uses the zone center.
            int attempts = 0;
            while (!this.currentZone.navMesh.Contains(obj.Position))
            {
                obj.Position = CDGMath.RotatedPoint(new Vector2(obj.X + 100, obj.Y), obj.Position, attempts * 10);
                attempts++;
                if (attempts > 36)
                {
                    System.Console.WriteLine("Could not find valid spawn point for object: " + obj + ".  Placing in middle of map");
                    obj.Position = this.currentZone.zoneRect.Center;
                    return;
                }
            }
        }

        public override void Update(float elapsedSeconds)
        {
            // Applied every frame, before the base update, so zero speed and the locks hold for
            // the whole intro.
            if (m_introPlaying == true)
            {
                PlayerManager playerManager = this.Game.PlayerManager;
                int num = playerManager.activePlayerArray_count;
                for (int i = 0; i < num; i++)
                {
                    PlayerObj player = playerManager.activePlayerArray[i];

                    player.currentPlayerClass.CurrentSpeed = 0f;
                    player.currentPlayerClass.LockFlip = true;
                    player.inputMap.SetAllLocks(true);
                }
            }

            base.Update(elapsedSeconds);

            // Runs after the base update so the bar reads this frame's health.
            if (m_displayBossHPBar2 == true)
                UpdateBossHPBar2();
        }

        private void UpdateBossHPBar2()
        {
            int numPlayers = this.currentZone.numPlayersDetected;
            float finalMaxHealth = 0;
            float finalCurrentHealth = 0;

            // The bar's max is half of m_boss's MaxHealth and its value is m_boss's current
            // health; e.g. MaxHealth 2000 and CurrentHealth 800 give 800/1000. The bar is hidden
            // once this reaches 0.
            finalMaxHealth += m_boss.MaxHealth / 2f;
            finalCurrentHealth += m_boss.CurrentHealth;
            m_bossHPBar2.currentHP = finalCurrentHealth;
            m_bossHPBar2.maxHP = finalMaxHealth;
            m_bossHPBar2.UpdateBar();

            if (m_bossHPBar2.currentHP <= 0)
                HideBossHPBar2();

        }

        public void DisplayBossHPBar2()
        {
            m_displayBossHPBar2 = true;
            // Starts full at 1000/1000 with a marker line at half until UpdateBossHPBar2 supplies
            // real values.
            m_bossHPBar2.maxHP = 1000f;
            m_bossHPBar2.currentHP = 1000f;
            m_bossHPBar2.hpBarTitleLocString = "LOC_ID_SQUAD_NAME_W03_TitanBoss_01b";
            m_bossHPBar2.ClearHPLineAmounts();
            m_bossHPBar2.AddHPLineAmount(0.5f);

            // Starts 100 below its rest Y of 75 (at 175) and slides up 100 in 0.25 s; the tweening
            // flag keeps Draw from pinning it meanwhile.
            m_bossHPBar2.Position = new Vector2(480f, 75f);
            m_bossHPBar2.Y += 100;

            m_bossHPBar2.StartTransitionIn();
            Tween.By(m_bossHPBar2, 0.25f, Back.EaseOut, "Y", -100);
            Tween.AddEndHandlerToLastTween(this, "BossBarTweenComplete");
            m_bossBar2Tweening = true;
        }

        private void HideBossHPBar2()
        {
            m_displayBossHPBar2 = false;
        }

        public void BossBarTweenComplete()
        {
            m_bossBar2Tweening = false;
        }

        public void CheckForAct()
        {
            PlayerObj hostPlayer = this.Game.PlayerManager.hostPlayer;
            // A host who has not seen act 6 loads that cutscene next; with no host, or once it has
            // been seen, the next stage is Camp.
            if (hostPlayer != null && hostPlayer.act6Seen == false)
            {
                hostPlayer.loadLevelFromAct = true;
                this.stageToLoad = "Cutscene_Act6";
            }
            else
                this.stageToLoad = "Camp";
        }

        public override void Draw(float elapsedSeconds)
        {
            base.Draw(elapsedSeconds);

            // A separate batch after the base draw puts the bar over everything the base drew.
            this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null,null);

            //Start drawing custom stuff here.
            if (TrailerEV.hideGameUI == false && m_displayBossHPBar2 == true)
            {
                if (m_bossBar2Tweening == false)
                {
                    // Once the slide-in ends, the bar is pinned at 75, or at 30 after m_boss2 is
                    // killed.
                    m_bossHPBar2.Y = 75f;
                    if (m_boss2 != null && m_boss2.IsKilled)
                        m_bossHPBar2.Y = 30f;
                }
                m_bossHPBar2.Draw(this.Camera, elapsedSeconds);
            }

            this.Camera.End();
        }

        public void UnlockScorpionAchievement()
        {
            AchievementHelper.TriggerAchievement(AchievementType.BOSS_SCORPION);
        }

        public override void Dispose()
        {
            // Guarded so a second Dispose does nothing; the base is disposed last, after this
            // screen's own objects.
            if (IsDisposed == false)
            {
                m_boss2 = null;
                m_chest = null;

                m_spikeList.Clear();
                m_spikeList = null;

                m_dialogue1 = null;
                m_dialogue2 = null;

                m_bossHPBar2.Dispose();
                m_bossHPBar2 = null;


                base.Dispose();
            }
        }
    }
}
