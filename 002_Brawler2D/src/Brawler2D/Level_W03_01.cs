/*
 * Runs a desert arena stage that, on a first visit without a checkpoint load, plays a scripted
 * intro. Players start their intro animations, input is limited to pause controls and dialogue 1
 * plays. The camera then zooms and pans away, a charging laser beam is drawn and fired with smoke
 * and screen shake, the camera returns, and dialogues 2 and 3 play. Each step schedules the next
 * through Tweener delays or tween end handlers that call methods by name, so renaming any of these
 * public methods breaks the chain. CutsceneComplete ends both the cutscene path and the skip path:
 * it restores camera logic and starts the mission animation unless the stage was loaded from a
 * checkpoint.
 */
using System.Collections.Generic;
using JalmeVik;
using cs.Blit;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    internal class Level_W03_01 : DesertArenaScreen
    {
        /// <summary>
        /// True from Cutscene1 until CutsceneComplete; while it is set, HandleInput only processes
        /// pause controls.
        /// </summary>
        private bool m_runningCutscene;

        /// <summary>
        /// Camera position and zoom are saved by Cutscene2 before it zooms and pans away, and
        /// Cutscene3 tweens the camera back to them.
        /// </summary>
        private Vector2 m_storedCameraPos;
        private float m_storedCameraZoom;

        /// <summary>
        /// One instance per dialogue step, created in LoadContent; each also supplies its
        /// seen-dialogue key through its ToString with the namespace prefix removed.
        /// </summary>
        private Dialogue_DesertFirstTime_01 m_dialogue1;
        private Dialogue_DesertFirstTime_02 m_dialogue2;
        private Dialogue_DesertFirstTime_03 m_dialogue3;

        /// <summary>
        /// Set by DrawLaser and cleared by DrawLaserComplete; Draw renders the beam only while it
        /// is true.
        /// </summary>
        private bool m_drawLaser;
        /// <summary>
        /// Beam width factor that DrawLaser tweens from 1 to 0 over one second; it is public so the
        /// tweener can set it by name.
        /// </summary>
        public float globalLaserPercent { get; set; }

        /// <summary>
        /// Copied from the screen manager on entry; when set it skips the first-time cutscene and,
        /// in CutsceneComplete, the mission animation.
        /// </summary>
        private bool m_loadFromCheckpoint;

        public Level_W03_01(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.World3_Main;
            // The base intro animation is turned off; OnEnter starts the player intro animations
            // itself on both of its paths.
            this.playIntroAnimation = false;
        }

        public override IEnumerable<object> LoadContent()
        {
            // Dialogues are created before the base content loads; each base loading step is
            // passed on as null.
            m_dialogue1 = new Dialogue_DesertFirstTime_01();
            m_dialogue2 = new Dialogue_DesertFirstTime_02();
            m_dialogue3 = new Dialogue_DesertFirstTime_03();
            foreach (object obj in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void OnEnter()
        {
            // Read before base.OnEnter and kept for CutsceneComplete, which runs later, at the end
            // of the tween chain.
            m_loadFromCheckpoint = this.Game.ScreenManager.loadFromCheckpoint;
            base.OnEnter();

            // Play First time dialogue.
            PlayerObj player = this.Game.PlayerManager.hostPlayer;
            // The seen-dialogue key is the dialogue's ToString with the namespace prefix stripped;
            // PlayDialogue1 marks the same key as seen.
            string dialogueType = m_dialogue1.ToString().Replace("Brawler2D.", "");
            // The cutscene runs only when a host player exists, has not set dialogue to never
            // play, has not seen the first dialogue, and the stage was not loaded from a
            // checkpoint.
            if (player != null && player.dialogueDisplayType != DialogueDisplayType.NeverPlay && player.HasSeenDialogue(dialogueType) == false && m_loadFromCheckpoint == false)
            {
                this.Cutscene1();
            }
            else
            {
                // Skip path: start the intro animations the same way Cutscene1 does, then finish
                // at once without unlocking, since no players were locked.
                var pm = this.Game.PlayerManager;
                for (int i = 0, count = pm.activePlayerArray_count; i < count; i++)
                {
                    PlayerObj p = pm.activePlayerArray[i];
                    // The flag passed to StartPlayerIntroAnim is false in single player and true
                    // otherwise.
                    if (this.Game.PlayerManager.isSinglePlayer)
                    {
                        this.StartPlayerIntroAnim(p, false);
                    }
                    else
                    {
                        this.StartPlayerIntroAnim(p, true);
                    }
                }

                this.CutsceneComplete(false);
            }
        }

        public void Cutscene1()
        {
            var pm = this.Game.PlayerManager;
            for (int i = 0, count = pm.activePlayerArray_count; i < count; i++)
            {
                PlayerObj p = pm.activePlayerArray[i];
                if (this.Game.PlayerManager.isSinglePlayer)
                {
                    this.StartPlayerIntroAnim(p, false);
                }
                else
                {
                    this.StartPlayerIntroAnim(p, true);
                }
            }

            m_runningCutscene = true;
            // Reference point for the laser beam and smoke drawn later; Cutscene2 moves the
            // camera, so this keeps both placed relative to the starting view.
            m_previousCameraPos = this.Camera.Position;

            // Dialogue 1 starts 2.5 s after this call and Cutscene2 starts at 2.75 s; both are
            // called by method name.
            Tweener.Tween.RunFunction(2.5f, this, "PlayDialogue1");
            Tweener.Tween.RunFunction(2.75f, this, "Cutscene2");
        }

        public void PlayDialogue1()
        {
            // Players are locked idle here and unlocked only by CutsceneComplete(true) at the end
            // of the chain.
            this.Game.PlayerManager.LockAllPlayersIdle();

            PlayerObj player = this.Game.PlayerManager.hostPlayer;
            string dialogueType = m_dialogue1.ToString().Replace("Brawler2D.", "");
            // The dialogue runs only if it is still unseen, and it is marked seen first, so a
            // later visit does not replay it.
            if (player != null && player.HasSeenDialogue(dialogueType) == false)
            {
                player.AddDialogueSeen(dialogueType);
                m_dialogue1.RunDialogue(this.Game, player.controllerIndex, "");
            }
        }

        public void PlayDialogue2()
        {
            // Same pattern as PlayDialogue1 for the second dialogue, which Cutscene3 calls
            // directly.
            PlayerObj player = this.Game.PlayerManager.hostPlayer;
            string dialogueType = m_dialogue2.ToString().Replace("Brawler2D.", "");
            if (player != null && player.HasSeenDialogue(dialogueType) == false)
            {
                player.AddDialogueSeen(dialogueType);
                m_dialogue2.RunDialogue(this.Game, player.controllerIndex, "");
            }
        }

        public void PlayDialogue3()
        {
            // Third dialogue, scheduled 0.5 s into Cutscene4.
            PlayerObj player = this.Game.PlayerManager.hostPlayer;
            string dialogueType = m_dialogue3.ToString().Replace("Brawler2D.", "");
            if (player != null && player.HasSeenDialogue(dialogueType) == false)
            {
                player.AddDialogueSeen(dialogueType);
                m_dialogue3.RunDialogue(this.Game, player.controllerIndex, "");
            }
        }

        public void Cutscene2()
        {
            m_storedCameraPos = this.Camera.Position;
            m_storedCameraZoom = this.Camera.Zoom;

            // Both camera systems are switched off so they do not fight the tweens below;
            // CutsceneComplete switches them back on.
            this.disableCharacterCameraBounds = true;
            this.disableAllCameraLogic = true;

            // Over one second the zoom moves to 0.65 while the camera shifts by +200 on X and −200
            // on Y; the laser starts 2 s after this call.
            Tweener.Tween.To(this.Camera, 1f, Tweener.Ease.Quad.EaseInOut, "Zoom", .65f);
            Tweener.Tween.By(this.Camera, 1f, Tweener.Ease.Quad.EaseInOut, "X", 200, "Y", -200);

            Tweener.Tween.RunFunction(2, this, "DrawLaser");
        }

        public void DrawLaser()
        {
            m_drawLaser = true;
            // The beam starts at full width; Draw subtracts 0.05 and clamps, so the white center
            // stays visible until the percent drops to 0.05.
            globalLaserPercent = 1f;

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_shot_prep", this.Game.PlayerManager.hostPlayer.currentPlayerClass, false, false);

            // When the percent tween reaches 0, its end handler fires the shot.
            Tweener.Tween.To(this, 1f, Tweener.Tween.EaseNone, "globalLaserPercent", 0);
            Tweener.Tween.AddEndHandlerToLastTween(this, "DrawLaserComplete");
        }

        public void DrawLaserComplete()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Scorpion/sfx_boss_scorpion_shot", this.Game.PlayerManager.hostPlayer.currentPlayerClass, false, false);

            m_drawLaser = false;
            // The beam stops drawing as the shot sound plays, and the smoke sprite takes its
            // place.
            ShakeScreen(.1f, new Vector2(1, 1));

            BrawlerSpriteObj sniperSmoke = this.Game.SpriteManager.GetFGSprite("Sniper_Smoke_Effect_01");
            // Scales the smoke sprite to 2000 units wide whatever its texture width; for example,
            // a sprite 500 wide gets ScaleX 4.
            sniperSmoke.ScaleX = 2000f / sniperSmoke.SpriteBounds.Width;
            sniperSmoke.ScaleY = 4f;
            // Placed at the same Y as the top of the laser beam (starting camera Y minus 150) and
            // 1000 units right of the starting camera X.
            sniperSmoke.Position = new Vector2(m_previousCameraPos.X + 1000f, m_previousCameraPos.Y - 150);
            sniperSmoke.Rotation = 180f;
            // Kept alive and drawn on a fixed layer until the opacity tween ends, when DestroyObj
            // removes it through the sprite manager.
            sniperSmoke.disableAutoKill = true;
            sniperSmoke.lockLayer = true;
            sniperSmoke.forceDraw = true;
            sniperSmoke.Layer = 1f;
            sniperSmoke.Opacity = .7f;
            // Over one second the smoke moves up or down by up to 10 units, gains 10 to 15 in
            // ScaleY and gains 0.1 to 0.3 in ScaleX.
            Tweener.Tween.By(sniperSmoke, 1f, Tweener.Ease.Quad.EaseOut, "Y", RNG.get(800).RandomFloat(-10, 10));
            Tweener.Tween.By(sniperSmoke, 1f, Tweener.Ease.Quad.EaseOut, "ScaleY", RNG.get(801).RandomFloat(10, 15), "ScaleX", RNG.get(802).RandomFloat(.1f, .3f));
            // The fade starts after a 0.25 s delay, and its end handler destroys the sprite.
            Tweener.Tween.To(sniperSmoke, 1f, Tweener.Ease.Quad.EaseOut, "delay", .25f, "Opacity", 0);
            Tweener.Tween.AddEndHandlerToLastTween(this.Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, sniperSmoke);

            Tweener.Tween.RunFunction(2f, this, "Cutscene3");
        }

        public void Cutscene3()
        {
            // Quarter-second tween back to the view saved in Cutscene2; Cutscene4 runs when it
            // ends, while dialogue 2 starts at once.
            Tweener.Tween.To(this.Camera, .25f, Tweener.Ease.Quad.EaseInOut, "X", m_storedCameraPos.X, "Y", m_storedCameraPos.Y, "Zoom", m_storedCameraZoom);
            Tweener.Tween.AddEndHandlerToLastTween(this, "Cutscene4");

            this.PlayDialogue2();
        }

        public void Cutscene4()
        {
            // Players are unlocked 1 s in, after dialogue 3 has started at 0.5 s.
            Tweener.Tween.RunFunction(1f, this, "CutsceneComplete", true);
            Tweener.Tween.RunFunction(.5f, this, "PlayDialogue3");
        }

        /// <summary>
        /// Shared end point for both paths; the skip path passes false because it never locked
        /// players.
        /// </summary>
        public void CutsceneComplete(bool unlockPlayers)
        {
            m_runningCutscene = false;
            this.disableAllCameraLogic = false;
            this.disableCharacterCameraBounds = false;
            
            if (unlockPlayers)
            {
                this.Game.PlayerManager.UnlockAllPlayersIdle();
            }

            // Checkpoint loads skip the mission animation.
            if (m_loadFromCheckpoint == false)
            {
                this.StartMissionAnimation();
            }
        }

        public override void HandleInput()
        {
            if (m_runningCutscene)
            {
                // During the cutscene only pause input is handled, so the gameplay input in
                // base.HandleInput is not processed.
                this.HandlePauseControls();
            }
            else
            {
                base.HandleInput();
            }
        }

        public override void Draw(float elapsedSeconds)
        {
            // The laser is drawn over the finished base frame in its own camera batch.
            base.Draw(elapsedSeconds);

            if (m_drawLaser)
            {
                float opacity = 1f;

                float height = 35;
                // The beam spans 10000 units starting 1000 left of the starting camera X, with its
                // top 150 above the starting camera Y, and is 35 units tall.
                CDGRect fullBounds = new CDGRect(m_previousCameraPos.X - 1000f, m_previousCameraPos.Y - 150f, 10000f, height);
                CDGRect firstRing = new CDGRect(fullBounds.X, fullBounds.Y, fullBounds.Width, height);
                Color firstRingColor = new Color(98, 17, 10);

                // The outer rings share the top edge and shrink, at 35, 31 and 23 units tall, from
                // darker to brighter red.
                CDGRect secondRing = new CDGRect(firstRing.X, firstRing.Y, firstRing.Width, firstRing.Height - 4);
                Color secondRingColor = new Color(120, 20, 10);

                CDGRect thirdRing = new CDGRect(firstRing.X, firstRing.Y, firstRing.Width, firstRing.Height - 12);
                Color thirdRingColor = new Color(151, 29, 17);

                float percent = globalLaserPercent;
                // Example at globalLaserPercent 0.5: percent is 0.45, so the white center is 15.75
                // tall, the core 21.15 and the outlines 24.75 and 26.55, each capped at 35.
                percent = MathHelper.Clamp(percent - .05f, 0, 1);

                CDGRect fourthRing = firstRing;
                fourthRing.Height *= percent;
                CDGRect innerOutline = fourthRing;
                // The glow layers add a margin that shrinks with percent and are capped at the
                // full 35; at percent 0.95 the margins give 56.05, 52.25 and 44.65, so all three
                // hit that cap.
                innerOutline.Height = MathHelper.Clamp(fourthRing.Height + (24f * percent), 0, firstRing.Height);
                Color outlineColor = new Color(150, 50, 40);

                CDGRect innerOutline2 = fourthRing;
                innerOutline2.Height = MathHelper.Clamp(fourthRing.Height + (20f * percent), 0, firstRing.Height);
                Color outlineColor2 = new Color(150, 71, 63);

                CDGRect laserChargeCore = fourthRing;
                laserChargeCore.Height = MathHelper.Clamp(fourthRing.Height + (12 * percent), 0, firstRing.Height);
                Color laserChargeCoreColor = new Color(200, 139, 133);

                // Deferred sorting keeps submission order, so the white center, drawn last, ends
                // up on top.
                this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearWrap, null, null, null, this.Camera.TransformMatrix);

                this.Camera.Draw(GameController.GenericTexture, firstRing.ToRectangle(), null, firstRingColor * opacity, 0, new Vector2(0, .5f), SpriteEffects.None, 1);
                this.Camera.Draw(GameController.GenericTexture, secondRing.ToRectangle(), null, secondRingColor * opacity, 0, new Vector2(0, .5f), SpriteEffects.None, 1);
                this.Camera.Draw(GameController.GenericTexture, thirdRing.ToRectangle(), null, thirdRingColor * opacity, 0, new Vector2(0, .5f), SpriteEffects.None, 1);
                this.Camera.Draw(GameController.GenericTexture, innerOutline.ToRectangle(), null, outlineColor * 1, 0, new Vector2(0, .5f), SpriteEffects.None, 1);
                this.Camera.Draw(GameController.GenericTexture, innerOutline2.ToRectangle(), null, outlineColor2 * 1, 0, new Vector2(0, .5f), SpriteEffects.None, 1);
                this.Camera.Draw(GameController.GenericTexture, laserChargeCore.ToRectangle(), null, laserChargeCoreColor * 1, 0, new Vector2(0, .5f), SpriteEffects.None, 1);
                this.Camera.Draw(GameController.GenericTexture, fourthRing.ToRectangle(), null, Color.White * 1, 0, new Vector2(0, .5f), SpriteEffects.None, 1);

                this.Camera.End();
            }
        }

        public override void Dispose()
        {
            // Guards against repeated disposal; the dialogue references are dropped before the
            // base cleans up.
            if (!base.IsDisposed)
            {
                m_dialogue1 = null;
                m_dialogue2 = null;
                m_dialogue3 = null;
                base.Dispose();
            }
        }
    }
}
