/*
 * Runs a boss arena with a tunnel background and a scripted intro for the boss. The tunnel uses a
 * fixed pool of 100 objects. Update moves one object from the free stack to the front of the
 * active list every m_bgRate seconds, and returns objects to the free stack once they grow past
 * scale 5000. Draw clears to black and renders the active list through a mask shader. The intro
 * chains methods by name through Tween.RunFunction, from RunSpawnAnimation to
 * SpawnAnimationComplete. These methods share m_boss, m_startingCamPos and m_introPlaying, and
 * players stay locked until the chain ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using static BlitNet;

namespace Brawler2D
{
    class Level_W99_TitanBoss_01 : BossArenaScreen
    {
        /// <summary>
        /// Pops a free object. When the stack is empty, it returns the last entry of the active
        /// list instead, without removing it. Because new objects go to the front, that entry is
        /// the oldest one.
        /// </summary>
        private BGObj GetFreeBGObj()
        {
            if (m_freeBGObjPool.Count > 0)
                return m_freeBGObjPool.Pop();
            else
                return m_activeBGObjPool.Last();
        }

        /// <summary>
        /// Filled with all 100 objects by LoadContent.
        /// </summary>
        Stack<BGObj> m_freeBGObjPool;
        /// <summary>
        /// Ordered newest first, because CreateNewBGEffect adds at the front.
        /// </summary>
        LinkedList<BGObj> m_activeBGObjPool;

        /// <summary>
        /// Counts down to the next spawn. It starts at 0, so the first Update spawns at once.
        /// </summary>
        float m_bgRateCounter;
        /// <summary>
        /// Set to 0.15 seconds in Initialize, which gives about 6.7 spawns per second.
        /// </summary>
        float m_bgRate;
        float m_bgScaleSpeed;
        float m_bgScaleAcceleration;
        float m_bgRotationSpeed;
        float m_bgLineWidth;
        /// <summary>
        /// Rotation given to the next spawned object. It advances 10 degrees per second, so objects
        /// spawned 0.15 seconds apart differ by 1.5 degrees.
        /// </summary>
        float m_bgStartingRotation;
        float m_bgStartingRotationSpeed;
        /// <summary>
        /// World units per second at which m_bgPosition moves toward the camera.
        /// </summary>
        float m_tunnelFollowSpeed;
        Vector2 m_bgPosition;

        Effect m_maskEffect;

        /// <summary>
        /// Colour given to new objects and the target of ChangeBGColour's blend.
        /// </summary>
        Color m_currentColour = Color.Black;

        /// <summary>
        /// Camera position saved before the pan to the boss; RunSpawnAnimation6 pans back to it.
        /// </summary>
        Vector2 m_startingCamPos;

        Dialogue_Prometheus_BeforeFight_01 m_dialogue1;
        /// <summary>
        /// While true, Update re-locks every active player each frame.
        /// </summary>
        bool m_introPlaying;

        public Level_W99_TitanBoss_01(GameController game)
            : base(game)
        {
            // No song at entry; SpawnAnimationComplete starts the boss music.
            m_defaultSongType = SongType.None;
            m_ambienceEventName = "event:/SFX/Environments/Space/sfx_env_space";

            m_freeBGObjPool = new Stack<BGObj>();
            m_activeBGObjPool = new LinkedList<BGObj>();
        }

        /// <summary>
        /// Its own setup runs before the first yield. After that, each step of base loading is
        /// forwarded as one null yield.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            //Create BGObjs
            for (int i = 0; i < 100; i++)
            {
                BGObj bgObj = new BGObj();
                // Scale zero keeps pooled objects invisible. CreateNewBGEffect overwrites the
                // position.
                bgObj.position = new Vector2(480, 270);
                bgObj.textureColor = Color.White;
                bgObj.scale = Vector2.Zero;
                m_freeBGObjPool.Push(bgObj);
            }

            m_maskEffect = Game.nonDisposableContent.Load<Effect>("Shaders//BGObjShader");

            //Create dialogue
            m_dialogue1 = new Dialogue_Prometheus_BeforeFight_01();

            foreach (var item in base.LoadContent())
                yield return null;
        }

        /// <summary>
        /// Reads m_maskEffect, so LoadContent must have run first.
        /// </summary>
        public override void Initialize()
        {
            m_bgRate = 0.15f;
            m_bgScaleSpeed = 0;
            m_bgScaleAcceleration = 80;
            m_bgRotationSpeed = 30;
            m_bgStartingRotationSpeed = 10;
            m_bgLineWidth = 100;
            m_tunnelFollowSpeed = 100;

            m_maskEffect.Parameters["percentWidth"].SetValue(0.2f);

            base.Initialize();
        }

        public override void OnEnter()
        {
            m_introPlaying = true;

            base.OnEnter();

            // Uses currentZone, so it must come after base.OnEnter.
            m_bgPosition = currentZone.zoneRect.Center;

            PlayerManager pm = Game.PlayerManager;
            int pmCount = pm.activePlayerArray_count;
            // Every active player gets speed zero and locked input. Players who are still alive
            // also stop their actions, reset cooldowns, lock facing and play the stand animation.
            for (int i = 0; i < pmCount; i++)
            {
                PlayerObj player = pm.activePlayerArray[i];
                if (player.currentPlayerClass.IsKilled == false)
                {
                    player.currentPlayerClass.StopAllActions();
                    player.currentPlayerClass.ResetCooldowns();
                    player.currentPlayerClass.LockFlip = true;
                    player.currentPlayerClass.PlayAnimation("StandStart", "StandEnd", true);
                }
                player.currentPlayerClass.CurrentSpeed = 0;
                player.inputMap.SetAllLocks(true);
            }
        }

        public void ChangeBGColour(Color color)
        {
            this.ChangeBGColour(color.R, color.G, color.B);
        }

        /// <summary>
        /// New objects take the colour directly. Each active object waits scaleX / 5000 seconds
        /// before blending, so one at scale 2500 waits 0.5 seconds while one at scale 10 starts
        /// almost at once. The colour change therefore moves from the newest objects to the oldest.
        /// </summary>
        public void ChangeBGColour(byte r, byte g, byte b)
        {
            m_currentColour = new Color((int)r, (int)g, (int)b);
            foreach (var bgObj in m_activeBGObjPool)
            {
                bgObj.lerpDelay = bgObj.scaleX / 5000;
                bgObj.lerpAmount = 0;
                bgObj.lerpColour = true;
            }
        }

        /// <summary>
        /// Resets every per-object field, because pooled objects keep values from their last use.
        /// </summary>
        private void CreateNewBGEffect()
        {
            BGObj bgObj = this.GetFreeBGObj();
            bgObj.scale = new Vector2(10, 1);
            bgObj.position = m_bgPosition;
            bgObj.scaleSpeed = m_bgScaleSpeed;
            bgObj.scaleAcceleration = m_bgScaleAcceleration;
            bgObj.rotation = m_bgStartingRotation;
            bgObj.rotationSpeed = m_bgRotationSpeed;
            bgObj.lineWidth = m_bgLineWidth;
            // Tint 0 makes the object start black; BGObj.Update raises it over time.
            bgObj.colorTint = 0;
            bgObj.textureColor = m_currentColour;
            bgObj.lerpDelay = 0;
            bgObj.lerpAmount = 0;
            bgObj.lerpColour = false;
            m_activeBGObjPool.AddFirst(bgObj);
        }

        /// <summary>
        /// Spawns at most one object per frame. With scale speed 0, acceleration 80 and start scale
        /// 10, scaleX is 10 + 40t², which passes 5000 after about 11.2 seconds. At 0.15 seconds per
        /// spawn, that is about 75 active objects, under the pool of 100.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            m_bgRateCounter -= elapsedSeconds;
            m_bgStartingRotation += m_bgStartingRotationSpeed * elapsedSeconds;
            if (m_bgRateCounter <= 0.0f)
            {
                this.CreateNewBGEffect();
                // The remaining count is negative here. For example, an overshoot to -0.02 makes
                // the next wait 0.15 + 0.02 = 0.17 seconds.
                m_bgRateCounter = m_bgRate - m_bgRateCounter;
            }

            LinkedListNode<BGObj> objNode = m_activeBGObjPool.First;
            while (objNode != null)
            {
                var bgObj = objNode.Value;
                bgObj.Update(elapsedSeconds);

                // The blend starts from the object's current colour each frame, so it covers
                // lerpAmount of the remaining gap per frame and speeds up as lerpAmount nears 1.
                if (bgObj.lerpColour == true)
                    bgObj.textureColor = Color.Lerp(bgObj.textureColor, m_currentColour, bgObj.lerpAmount);

                // Scale is zeroed before the object goes back to the free stack, so a reused
                // object is invisible until it is set up again.
                if (bgObj.scaleX > 5000)
                {
                    m_activeBGObjPool.Remove(objNode);
                    bgObj.scale = Vector2.Zero;
                    m_freeBGObjPool.Push(bgObj);
                }
                objNode = objNode.Next;
            }

            //Make tunnel follow camera
            Vector2 vectorToArena = CDGMath.VectorBetweenPts(m_bgPosition, this.Camera.Position);
            // Normalizing a zero vector would divide by zero, so the spawn point only moves when
            // it differs from the camera position.
            if(vectorToArena != Vector2.Zero)
                vectorToArena.Normalize();
            m_bgPosition = m_bgPosition + vectorToArena * m_tunnelFollowSpeed * elapsedSeconds;

            // Re-applies the freeze every frame until SpawnAnimationComplete clears
            // m_introPlaying.
            if (m_introPlaying == true)
            {
                PlayerManager pm = Game.PlayerManager;
                int pmCount = pm.activePlayerArray_count;
                for (int i = 0; i < pmCount; i++)
                {
                    PlayerObj player = pm.activePlayerArray[i];
                    player.currentPlayerClass.CurrentSpeed = 0;
                    player.currentPlayerClass.LockFlip = true;
                    player.inputMap.SetAllLocks(true);
                }
            }

            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// The first pass fills the 960x540 target with black in screen space. The second draws the
        /// tunnel with the camera transform, so tunnel objects sit in world space. All of this runs
        /// before DrawReflections and base.Draw.
        /// </summary>
        public override void Draw(float elapsedSeconds)
        {
            this.Camera.GraphicsDevice.SetRenderTarget(m_displayRT);
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black);
            Camera.End();

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, m_maskEffect, Camera.TransformMatrix);

            foreach (var bgObj in m_activeBGObjPool)
                bgObj.Draw(Camera, elapsedSeconds);

            Camera.End();

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);
            // Black times 0 gives a fully transparent colour.
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black * 0);
            Camera.End();

            DrawReflections(elapsedSeconds);
            base.Draw(elapsedSeconds);
        }

        /// <summary>
        /// Starts the intro chain. Its steps are scheduled at 0.25, 2.0, 3.0, 2.0 and 2.7 seconds,
        /// followed by a 0.5 second pan, about 10.45 seconds in total. It repeats the OnEnter
        /// freeze and stores the first Boss_Prometheus enemy in m_boss. Later steps read m_boss
        /// directly, so that enemy must be present.
        /// </summary>
        public void RunSpawnAnimation()
        {
            m_introPlaying = true;
            PlayerManager pm = Game.PlayerManager;
            int pmCount = pm.activePlayerArray_count;
            for (int i = 0; i < pmCount; i++)
            {
                PlayerObj player = pm.activePlayerArray[i];
                if (player.currentPlayerClass.IsKilled == false)
                {
                    player.currentPlayerClass.StopAllActions();
                    player.currentPlayerClass.ResetCooldowns();
                    player.currentPlayerClass.LockFlip = true;
                    player.currentPlayerClass.PlayAnimation("StandStart", "StandEnd", true);
                }
                player.currentPlayerClass.CurrentSpeed = 0;
                player.inputMap.SetAllLocks(true);
            }

            //Get boss
            for (int i = 0; i < currentAndGlobalEnemyArray_count; i++)
            {
                EnemyObj enemy = currentAndGlobalEnemyArray[i];
                if (enemy.objType == (int)EnemyType.Boss_Prometheus)
                {
                    m_boss = enemy;
                    break;
                }
            }

            // Steps are called by method name, so the strings must change whenever a method is
            // renamed.
            Tween.RunFunction(0.25f, this, "RunSpawnAnimation2");
        }

        /// <summary>
        /// Camera logic is disabled so only the tween moves the camera. The 1.5 second pan is
        /// followed by a 0.5 second hold before the next step.
        /// </summary>
        public void RunSpawnAnimation2()
        {
            disableAllCameraLogic = true;
            disableCharacterCameraBounds = true;
            m_startingCamPos = this.Camera.Position;
            Tween.To(this.Camera, 1.5f, Ease.Quad.EaseInOut, "X", m_boss.X, "Y", m_boss.Y);

            Tween.RunFunction(2.0f, this, "RunSpawnAnimation3");
        }

        /// <summary>
        /// Builds a portal 115 units above the boss and a mirrored copy 285 units below it. The
        /// copy is rotated 180 degrees, flipped, tinted light blue at 15% opacity, and shares the
        /// portal's layer. It then brings in a shadow and display copies of the boss sprite and its
        /// reflection.
        /// </summary>
        public void RunSpawnAnimation3()
        {
            disableAllCameraLogic = true;
            disableCharacterCameraBounds = true;
            //Portal in
            BrawlerSpriteObj portal = Game.SpriteManager.GetLayeredSprite("Projectile_Portal_Sprite");
            portal.Scale = new Vector2(5);
            portal.isPixelSprite = true;
            portal.Tag = "PrometheusPortal";
            portal.Position = m_boss.Position + new Vector2(0, -115);
            portal.lockLayer = true;

            //Portal in
            BrawlerSpriteObj portalReflection = Game.SpriteManager.GetLayeredSprite("Projectile_Portal_Sprite");
            portalReflection.Scale = new Vector2(5);
            portalReflection.isPixelSprite = true;
            portalReflection.Tag = "PrometheusPortal";
            portalReflection.Position = m_boss.Position + new Vector2(0, 285);
            portalReflection.lockLayer = true;
            portalReflection.TextureColor = Color.LightBlue;
            portalReflection.Opacity = 0.15f;
            portalReflection.Rotation = 180;
            portalReflection.Flip = SpriteEffects.FlipHorizontally;

            ArenaScreen cs = Game.ScreenManager.arenaScreen as ArenaScreen;
            // The portal layer is 0.001 below the layer value for the boss's shadow Y. That value
            // comes from the screen manager's arena screen, while prom further down uses this
            // screen's getLayerValue.
            portal.Layer = cs.getLayerValue(m_boss.shadowPosition.Y) - 0.001f;
            portalReflection.Layer = portal.Layer;

            portal.AnimationSpeed = 1.0f / 24;
            portal.disableAutoKill = true;
            // After the open animation, PlayAnimation is called by name to loop the portal.
            // disableAutoKill stays true until CloseTeleporter clears it.
            portal.PlayAnimationThenFunction("PortalOpenStart", "PortalOpenEnd", portal, "PlayAnimation", 
                new object[] {"PortalLoopStart", "PortalLoopEnd", true, false});
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_portal_in", portal);

            portalReflection.AnimationSpeed = 1.0f / 24;
            portalReflection.disableAutoKill = true;
            portalReflection.PlayAnimationThenFunction("PortalOpenStart", "PortalOpenEnd", portalReflection, "PlayAnimation",
                new object[] { "PortalLoopStart", "PortalLoopEnd", true, false });

            // The portal and its copy close 2 seconds after opening.
            Tween.RunFunction(2.0f, this, "CloseTeleporter", portal, portalReflection);

            //Boss
            BrawlerSpriteObj shadow = Game.SpriteManager.GetLayeredSprite(m_boss.shadowSprite.spriteName);
            shadow.Scale = m_boss.shadowSprite.Scale;
            shadow.Opacity = 0;
            shadow.TextureColor = Color.Black;
            // The shadow starts invisible at half the boss shadow's scale. RunSpawnAnimation4
            // divides by 0.5 to restore full size.
            shadow.Scale *= 0.5f;
            shadow.Position = m_boss.shadowPosition;
            shadow.PlayAnimation(true);

            BrawlerContainerObj prom = Game.SpriteManager.GetLayeredContainer(m_boss.spriteName);
            // A Y scale of 0 makes the copy flat at first. After 1 second it tweens to 2 by 2 over
            // 0.1 seconds, matching the teleport sound at 1 second.
            prom.Scale = new Vector2(5, 0);
            prom.isPixelSprite = true;
            prom.Position = m_boss.Position;
            // Raised 100 units here; RunSpawnAnimation4 drops it back by 100 onto the boss
            // position.
            prom.Y -= 100;
            prom.lockLayer = true;
            prom.Layer = this.getLayerValue(m_boss.shadowPosition.Y) + 0.0001f;
            prom.AnimationSpeed = m_boss.AnimationSpeed;
            prom.disableAutoKill = true;
            prom.PlayAnimation("FloatingStart", "FloatingEnd", true);


            BrawlerContainerObj reflection = Game.SpriteManager.GetLayeredContainer(m_boss.spriteName);
            reflection.Scale = new Vector2(5, 0);
            reflection.isPixelSprite = true;
            reflection.Position = m_boss.Position;
            // 260 units below the boss. RunSpawnAnimation4 raises it 100, leaving it 160 below.
            reflection.Y += 260;
            reflection.lockLayer = true;
            reflection.Layer = prom.Layer;
            reflection.AnimationSpeed = m_boss.AnimationSpeed;
            reflection.disableAutoKill = true;
            reflection.TextureColor = Color.LightBlue;
            reflection.Opacity = 0.15f;
            reflection.Flip = SpriteEffects.FlipHorizontally;
            reflection.Rotation = 180;
            reflection.PlayAnimation("FloatingStart", "FloatingEnd", true);

            Tween.To(prom, 0.1f, Tween.EaseNone, "delay", 1f, "ScaleX", 2, "ScaleY", 2);
            Tween.To(reflection, 0.1f, Tween.EaseNone, "delay", 1f, "ScaleX", 2, "ScaleY", 2);
            // A zero-length tween after 1.1 seconds snaps the shadow to the boss shadow's opacity.
            Tween.To(shadow, 0.0f, Tween.EaseNone, "delay", 1.1f, "Opacity", m_boss.shadowSprite.Opacity);

            Tween.RunFunction(1.0f, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_teleport_in", prom, false, false);
            // Passes the three display objects on so later steps can animate them and
            // SpawnAnimationComplete can destroy them.
            Tween.RunFunction(3.0f, this, "RunSpawnAnimation4", prom, shadow, reflection);
        }

        /// <summary>
        /// Re-enables auto kill before the one-shot close animation. Only the main portal plays the
        /// closing sound.
        /// </summary>
        public void CloseTeleporter(BrawlerSpriteObj teleporter, BrawlerSpriteObj reflection)
        {
            teleporter.disableAutoKill = false;
            teleporter.PlayAnimation("PortalCloseStart", "PortalCloseEnd", false);
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_portal_out", teleporter);

            reflection.disableAutoKill = false;
            reflection.PlayAnimation("PortalCloseStart", "PortalCloseEnd", false);
        }

        public void RunSpawnAnimation4(BrawlerContainerObj prom, BrawlerSpriteObj shadow, BrawlerContainerObj reflection)
        {
            // After a 0.25 second delay, both copies scale to the boss's own scale over 0.75
            // seconds.
            Tween.To(prom, 0.75f, Ease.Quad.EaseInOut, "delay", 0.25f, "ScaleX", m_boss.ScaleX, "ScaleY", m_boss.ScaleY);
            Tween.To(reflection, 0.75f, Ease.Quad.EaseInOut, "delay", 0.25f, "ScaleX", m_boss.ScaleX, "ScaleY", m_boss.ScaleY);
            Tween.To(shadow, 0.75f, Tween.EaseNone, "delay", 0.25f, "ScaleX", shadow.ScaleX / 0.5f, "ScaleY", shadow.ScaleY / 0.5f);

            Tween.RunFunction(0.25f, GameController.soundManager, "PlayEvent", "event:/SFX/Front End/Character Select/Equiptment/sfx_fe_equip_xp_gain_level_up", prom, false, false);
            Tween.By(prom, 1.0f, Ease.Quad.EaseInOut, "delay", 0.25f, "Y", 100);
            Tween.AddEndHandlerToLastTween(prom, "PlayAnimation", "StandStart", "StandEnd", true, false);

            // At 1.25 seconds, matching the end of the 0.25 second delay plus the 1 second drop.
            Tween.RunFunction(1.25f, GameController.soundManager, "PlayEvent", "event:/SFX/Characters/Generic/Movement/sfx_char_gen_land", prom, false, false);
            Tween.By(reflection, 1.0f, Ease.Quad.EaseInOut, "delay", 0.25f, "Y", -100);
            Tween.AddEndHandlerToLastTween(reflection, "PlayAnimation", "StandStart", "StandEnd", true, false);


            Tween.RunFunction(2.0f, this, "RunSpawnAnimation5", prom, shadow, reflection);

            //Run dialogue
            PlayerObj player = Game.PlayerManager.hostPlayer;
            // The ID is the dialogue's type name without the namespace prefix. It is recorded
            // before the dialogue runs, so each host player sees it only once, and it is skipped
            // when there is no host player.
            string dialogueID = m_dialogue1.ToString().Replace("Brawler2D.", "");
            if(player != null && player.HasSeenDialogue(dialogueID) == false)
            {
                player.AddDialogueSeen(dialogueID);
                m_dialogue1.RunDialogue(Game, player.controllerIndex, "");
            }
        }

        /// <summary>
        /// Loads the boss's angry portrait and localized name into the versus screen's right side,
        /// then displays that screen for 2.7 seconds before the next step.
        /// </summary>
        public void RunSpawnAnimation5(BrawlerContainerObj prom, BrawlerSpriteObj shadow, BrawlerContainerObj reflection)
        {
            VersusScreen vs = Game.ScreenManager.GetScreenFromType(ScreenType.Versus, false) as VersusScreen;
            SpriteObj cpuSprite = vs.rightPortrait;
            cpuSprite.ChangeSprite("Portrait_PrometheusAngry_Sprite");
            cpuSprite.Flip = SpriteEffects.FlipHorizontally;
            cpuSprite.Scale = new Vector2(1.5f);
            vs.rightPortraitPosMod = new Vector2(20, 0);

            BrawlerTextObj nameText = vs.rightNameText;
            nameText.Text = LocaleBuilder.getString("LOC_ID_BOSS_FIGHTS_PROMETHEUS_NAME", nameText);

            Game.ScreenManager.DisplayScreen(ScreenType.Versus, 0);
            Tween.RunFunction(2.7f, this, "RunSpawnAnimation6", prom, shadow, reflection);
        }

        public void RunSpawnAnimation6(BrawlerContainerObj prom, BrawlerSpriteObj shadow, BrawlerContainerObj reflection)
        {
            // Pans back to the saved camera position over 0.5 seconds, then runs
            // SpawnAnimationComplete.
            Tween.To(this.Camera, 0.5f, Ease.Quad.EaseInOut, "X", m_startingCamPos.X, "Y", m_startingCamPos.Y);
            Tween.AddEndHandlerToLastTween(this, "SpawnAnimationComplete", prom, shadow, reflection);
        }

        /// <summary>
        /// Unlike the intro loops, this walks playerArray rather than activePlayerArray. Living
        /// players get input and facing back; killed players only get movement unlocked. It then
        /// starts the boss music unless it is already playing, sets bosshealth to 100, resumes the
        /// zone, and destroys the three display objects.
        /// </summary>
        public void SpawnAnimationComplete(BrawlerContainerObj prom, BrawlerSpriteObj shadow, BrawlerContainerObj reflection)
        {
            m_introPlaying = false;
            disableAllCameraLogic = false;
            disableCharacterCameraBounds = false;
            for (int i = 0; i < Game.PlayerManager.playerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.playerArray[i];
                if (player.currentPlayerClass.IsKilled == false)
                {
                    player.currentPlayerClass.LockFlip = false;
                    player.inputMap.SetAllLocks(false);
                }
                else
                    player.inputMap.SetMovementLocks(false);
            }

            if (currentSongType != SongType.World6_Boss)
                this.PlayMusic(SongType.World6_Boss);

            BrawlerScreen.musicEvent.setParameterValue("bosshealth", 100);
            currentZone.ExecuteExternalResumeCall();

            Game.SpriteManager.DestroyObj(SpriteEnum.ContainerLayered, prom);
            Game.SpriteManager.DestroyObj(SpriteEnum.SpriteLayered, shadow);
            Game.SpriteManager.DestroyObj(SpriteEnum.ContainerLayered, reflection);
        }
        public override void Dispose()
        {
            // The body runs only while IsDisposed is false.
            if (IsDisposed == false)
            {
                m_freeBGObjPool.Clear();
                m_freeBGObjPool = null;
                m_activeBGObjPool.Clear();
                m_activeBGObjPool = null;
                m_dialogue1 = null;
                base.Dispose();
            }
        }

        /// <summary>
        /// A single tunnel element. Update grows, rotates and brightens it, and Draw renders the
        /// generic texture scaled by its tint.
        /// </summary>
        private class BGObj
        {
            Vector2 m_position;
            /// <summary>
            /// Passed to Draw as the origin.
            /// </summary>
            Vector2 m_anchor = new Vector2(0.5f);
            Vector2 m_scale = Vector2.One;


            public float rotationSpeed = 0;
            /// <summary>
            /// Multiplier on the colour channels. It rises 0.15 per second, so an object spawned at
            /// 0 reaches full colour after about 6.7 seconds, and Draw clamps channels above that.
            /// </summary>
            public float colorTint = 0;
            public bool active = false;
            public float scaleSpeed = 20;
            public float scaleAcceleration;
            public float lineWidth = 10;

            public float lerpDelay = 0;
            public float lerpAmount = 0;
            public bool lerpColour = false;
            
            public float x
            {
                get { return m_position.X; }
                set { m_position.X = value; }
            }

            public float y
            {
                get { return m_position.Y; }
                set { m_position.Y = value; }
            }

            public Vector2 position
            {
                get { return m_position; }
                set { m_position = value; }
            }

            public Vector2 anchor
            {
                get { return m_anchor; }
            }

            public Vector2 scale
            {
                get { return m_scale; }
                set { m_scale = value; }
            }

            public float scaleX
            {
                get { return m_scale.X; }
                set { m_scale.X = value; }
            }

            public float scaleY
            {
                get { return m_scale.Y; }
                set { m_scale.Y = value; }
            }

            public Color textureColor { get; set; }
            public float rotation { get; set; }

            public BGObj() { }

            /// <summary>
            /// The blend waits until lerpDelay runs out, then lerpAmount rises one unit per second
            /// and the blend stops once it reaches 1.
            /// </summary>
            public void Update(float elapsedSeconds)
            {
                this.colorTint += 0.15f * elapsedSeconds;

                if (lerpColour == true)
                {
                    lerpDelay -= elapsedSeconds;
                    if (lerpDelay <= 0.0f)
                        lerpAmount += elapsedSeconds;
                    if (lerpAmount >= 1.0f)
                        lerpColour = false;
                }

                rotation += rotationSpeed * elapsedSeconds;

                // Speed is updated before scale, and both axes grow by the same amount, so the 10
                // to 1 spawn ratio shrinks as the object grows.
                scaleSpeed += scaleAcceleration * elapsedSeconds;
                float changeScale = scaleSpeed * elapsedSeconds;
                m_scale = new Vector2(m_scale.X + changeScale, m_scale.Y + changeScale);
            }

            /// <summary>
            /// Each channel is multiplied by colorTint and clamped to 0 to 255, so red 200 at tint
            /// 0.5 becomes 100. Rotation is stored in degrees and converted to radians for drawing.
            /// </summary>
            public void Draw(Camera2D camera, float elapsedSeconds)
            {
                Color bgObjColor;
                Color baseColor = textureColor;
                bgObjColor = new Color(
                (byte)MathHelper.Clamp(baseColor.R * this.colorTint, 0, 255),
                (byte)MathHelper.Clamp(textureColor.G * this.colorTint, 0, 255),
                (byte)MathHelper.Clamp(textureColor.B * this.colorTint, 0, 255));

                camera.Draw(GameController.GenericTexture, this.position, null, bgObjColor, MathHelper.ToRadians(rotation), anchor, this.scale, SpriteEffects.None, 1);
            }
        }
    }
}
