using System.Collections.Generic;
using System.IO.Compression;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

using Tweener;
using Tweener.Ease;

using JalmeVik;
using cs.Blit;
using InputSystem2;

using SpriteSystem2;
using Microsoft.Xna.Framework.Graphics;

#if PC_VERSION
using Steamworks;
using GenericPlatform.PC;
#endif

#if PSN_VERSION
using GenericPlatform.PS4;
#endif

namespace Brawler2D
{
    // This object exists to allow a Boss_EnemyObj the ability to affect other objects
    // using the occlusion shader.
    public class Occlusion_EnemyObj : EnemyObj
    {
        private static RenderTarget2D m_occlusionLightSourceRT;
        private static RenderTarget2D m_occlusionRT;

        protected List<GameObj> m_occlusionObjList;
        private BrawlerSpriteObj m_occlusionSprite;

        private bool m_runDeathExplosions = false;
        private float m_deathExplosionCounter = 0;

        public bool runDeathExplosions
        {
            get { return m_runDeathExplosions; }
            set { m_runDeathExplosions = value; }
        }

        public Occlusion_EnemyObj(GameController game, string spriteName) : base(game, spriteName) { }

        public override IEnumerable<object> LoadContent()
        {
            m_occlusionObjList = new List<GameObj>();

            if (m_occlusionLightSourceRT == null || m_occlusionLightSourceRT.IsDisposed)
                m_occlusionLightSourceRT = new RenderTarget2D(Game.GraphicsDevice, 960, 540);
            if (m_occlusionRT == null || m_occlusionRT.IsDisposed)
                m_occlusionRT = new RenderTarget2D(Game.GraphicsDevice, 960, 540);
            m_occlusionSprite = new BrawlerSpriteObj("LightSource_Sprite");
            m_occlusionSprite.forceDraw = true;

            foreach (object LoadStep in base.LoadContent())
                yield return null;
        }

        public void ScreamShake(float duration, float intensity)
        {
            (Game.ScreenManager.CurrentScreen as BrawlerScreen).ShakeScreen(duration, new Vector2(intensity, intensity));
        }

        public void FadeToWhite()
        {
            ArenaScreen screen = Game.ScreenManager.arenaScreen;

            screen.globalFadeColour = Color.White;
            screen.FadeScreen(1, 0, 1);
        }

        public void FadeFromWhite()
        {
            ArenaScreen screen = Game.ScreenManager.arenaScreen;

            screen.FadeScreen(1, 1, 0);
        }

        public void StopMusic()
        {
            (Game.ScreenManager.CurrentScreen as BrawlerScreen).StopMusic(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        }

        public virtual void RunExplosion()
        {
            CDGRect bounds = this.AbsBounds;

            BrawlerSpriteObj explosion = Game.SpriteManager.GetLayeredSprite("Projectile_SniperShot_Explosion");

            explosion.Layer = this.Layer + 0.0001f;
            explosion.Scale = new Vector2(3);
            explosion.lockLayer = true;

            explosion.AnimationSpeed = 0.1f;
            explosion.PlayAnimation(false, false);
            explosion.Position = new Vector2(RNG.get(1117).RandomFloat(bounds.Left, bounds.Right), RNG.get(1118).RandomFloat(bounds.Top, bounds.Bottom));
        }

        public void ExecuteExternalResumeCall()
        {
            Game.ScreenManager.arenaScreen.currentZone.ExecuteExternalResumeCall();
        }
        public void PauseScreen()
        {
            Game.ScreenManager.CurrentScreen.PauseScreen();
        }
        public void UnpauseScreen()
        {
            Game.ScreenManager.CurrentScreen.UnpauseScreen();
        }

        public override void Update(float elapsedSeconds)
        {
            if (m_runDeathExplosions)
            {
                m_deathExplosionCounter -= elapsedSeconds;

                if (m_deathExplosionCounter <= 0)
                {
                    m_deathExplosionCounter = 0.1f;
                    RunExplosion();
                }
            }

            if (!inAir)
                UpdateEnemyCollisions();

            base.Update(elapsedSeconds);
        }

        protected void UpdateEnemyCollisions()
        {
            ArenaScreen screen = Game.ScreenManager.arenaScreen;

            for (int i = 0, count = screen.currentAndGlobalEnemyArray_count; i < count; i++)
            {
                EnemyObj enemy = screen.currentAndGlobalEnemyArray[i];

                if (enemy == this || !enemy.Active || enemy.isNotEnemy)
                    continue;

                enemy.Position += enemy.collisionEllipse.MTD(collisionEllipse);
            }

            PlayerManager playerManager = Game.PlayerManager;

            for (int i = 0, playerCount = playerManager.activePlayerArray_count; i < playerCount; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;

                if (playerClass.IsKilled == true)
                    playerClass.Position += playerClass.collisionEllipse.MTD(collisionEllipse);

                if (Game.PlayerManager.isSinglePlayer == true)
                {
                    DoppleGangerObj doppleGanger = player.doppleGanger;

                    if (doppleGanger.Active == true)
                        doppleGanger.Position += doppleGanger.collisionEllipse.MTD(collisionEllipse);
                }
            }
        }

        protected virtual void UpdateOcclusionList()
        {
            m_occlusionObjList.Clear();

            ArenaScreen screen = Game.ScreenManager.arenaScreen;
            if (screen == null) return;

            for (int i = 0, count = screen.currentAndGlobalEnemyArray_count; i < count; i++)
            {
                EnemyObj enemy = screen.currentAndGlobalEnemyArray[i];

                if (!enemy.Active || enemy == this || enemy.Layer >= this.Layer)
                    continue;

                m_occlusionObjList.Add(enemy);
            }

            PlayerManager playerManager = Game.PlayerManager;

            for (int i = 0, playerCount = playerManager.activePlayerArray_count; i < playerCount; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;

                if (playerClass.Layer < this.Layer)
                    m_occlusionObjList.Add(playerClass);

                if (Game.PlayerManager.isSinglePlayer == true && player.doppleGanger.Active == true)
                    m_occlusionObjList.Add(player.doppleGanger);
            }

            foreach (ProjectileObj proj in Game.ProjectileManager.activeObjList)
            {

                if (proj.Layer >= this.Layer)
                    continue;

                m_occlusionObjList.Add(proj);
            }

            foreach (ItemDropObj itemDrop in Game.ItemDropManager.GetActiveObjList(ItemDropEnum.Item))
            {

                if (itemDrop.Layer >= this.Layer)
                    continue;

                m_occlusionObjList.Add(itemDrop);
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (m_occlusionObjList == null || isSpawning == true)
            {
                base.Draw(camera, elapsedSeconds);
                return;
            }

            camera.End();

            UpdateOcclusionList();

            RenderTarget2D backBuffer = camera.currentRenderTarget;
            m_occlusionSprite.Scale = Vector2.One;
            m_occlusionSprite.Opacity = 0.35f;
            CDGRect spriteBounds = m_occlusionSprite.SpriteBounds;

            camera.GraphicsDevice.SetRenderTarget(m_occlusionLightSourceRT);
            camera.GraphicsDevice.Clear(Color.Transparent);
            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, camera.TransformMatrix);

            foreach (GameObj obj in m_occlusionObjList)
            {
                CDGRect bounds = obj.AbsBounds;

                m_occlusionSprite.Position = bounds.Center;
                m_occlusionSprite.Scale = new Vector2((bounds.Width + 100) / spriteBounds.Width, (bounds.Height + 100) / spriteBounds.Height);

                m_occlusionSprite.Draw(camera, elapsedSeconds);
            }
            camera.End();

            camera.GraphicsDevice.SetRenderTarget(m_occlusionRT);
            camera.GraphicsDevice.Clear(Color.Transparent);
            camera.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, Game.shaderManager.globalShader, camera.TransformMatrix);

            base.Draw(camera, elapsedSeconds);

            camera.End();

            Game.shaderManager.Begin(ShaderType.Occlusion);

            camera.GraphicsDevice.SetRenderTargets(backBuffer);

            camera.GraphicsDevice.Textures[1] = m_occlusionLightSourceRT;
            camera.GraphicsDevice.SamplerStates[1] = SamplerState.LinearClamp;

            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, Game.shaderManager.GetShader(ShaderType.Occlusion));
            camera.Draw(m_occlusionRT, Vector2.Zero, Color.White);
            camera.End();

            Game.shaderManager.End();

            camera.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, camera.TransformMatrix);
        }

        public override void Dispose()
        {
            if (this.IsDisposed) return;

            if (m_occlusionLightSourceRT != null && !m_occlusionLightSourceRT.IsDisposed)
                m_occlusionLightSourceRT.Dispose();
            m_occlusionLightSourceRT = null;

            if (m_occlusionRT != null && !m_occlusionRT.IsDisposed)
                m_occlusionRT.Dispose();
            m_occlusionRT = null;

            if (m_occlusionObjList != null)
                m_occlusionObjList.Clear();
            m_occlusionObjList = null;

            if (m_occlusionSprite != null)
                m_occlusionSprite.Dispose();
            m_occlusionSprite = null;

            base.Dispose();
        }
    }
}
