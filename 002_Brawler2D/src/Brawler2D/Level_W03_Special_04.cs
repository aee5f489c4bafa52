/*
 * Arena stage that adds a full-screen heat-wave distortion while the current zone is tagged Heat1,
 * Heat2 or Heat3, and provides its own slow-motion camera zoom start. Draw lets the base render
 * the frame, copies the frame target into a 960×540 target, and draws that back through the global
 * heat-wave shader with settings chosen by zone tag. StartCameraZoomEffect stops any time-slow
 * tweens, resets time scale and pitch, and stops sniper slow-time sounds. It then applies its own
 * time scale and counter.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    internal class Level_W03_Special_04 : ArenaScreen
    {
        private RenderTarget2D m_heatWaveRT;

        public Level_W03_Special_04(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.World3_Map;
            this.disableForceDrawLayerObjs = true;
        }

        public override IEnumerable<object> LoadContent()
        {
            GraphicsDevice device = this.Camera.GraphicsDevice;
            m_heatWaveRT = new RenderTarget2D(device, 960, 540, false,
                device.PresentationParameters.BackBufferFormat, device.PresentationParameters.DepthStencilFormat,
                device.PresentationParameters.MultiSampleCount, RenderTargetUsage.PreserveContents);

            foreach (object obj in base.LoadContent())
            {
                yield return null;
            }
        }

        public void StartCameraZoomEffect(float timeScale, float duration, CameraTargetType targetType)
        {
            // Running slow-down tweens are stopped first so they cannot overwrite the values set
            // at the end.
            Tweener.Tween.StopAllContaining_Type(typeof(GameController), "TimeSlowDownScale", false);
            Tweener.Tween.StopAllContaining(GameController.soundManager, "TimeSlowDownPitch", false);
            GameController.timeScaleMod = 1f;
            GameController.soundManager.globalPitch = 1f;

            this.hsvOpacity = 1f;

            var pm = this.Game.PlayerManager;
            for (int i = 0, count = pm.activePlayerArray_count; i < count; i++)
            {
                PlayerObj p = pm.activePlayerArray[i];
                PlayerClassObj_Sniper sniper = p.currentPlayerClass as PlayerClassObj_Sniper;
                // Players using the sniper class stop their slow-time snapshot with a fade-out.
                if (sniper != null)
                    sniper.StopSlowTimeSnapshot(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            }

            if (targetType == CameraTargetType.LastKilledEnemy)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_last_death_enemy", null, false, false);
            }
            else
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Gameplay/sfx_fe_gameplay_last_death", null, false, false);
            }

            GameController.timeScaleMod = timeScale;
            // The counter is scaled by the time scale; for example, a 2 s duration at scale 0.25
            // gives 0.5.
            m_cameraZoomCounter = duration * timeScale;
        }

        public override void Draw(float elapsedSeconds)
        {
            RenderTarget2D finalRT = this.Camera.currentRenderTarget;

            // Handle rest of drawing to screen.
            float oldHsvOpacity = this.Game.ScreenManager.arenaScreen.hsvOpacity;
            // Any hsvOpacity other than 1 is drawn at 0.8 by the base and then restored, so the
            // stored value is unchanged.
            if (oldHsvOpacity != 1f)
            {
                this.Game.ScreenManager.arenaScreen.hsvOpacity = .8f;
            }

            base.Draw(elapsedSeconds);
            this.Game.ScreenManager.arenaScreen.hsvOpacity = oldHsvOpacity;

            if (currentZone != null)
            {
                bool isHeatWave = true;
                // Unknown tags leave the frame untouched.
                switch (currentZone.tag)
                {
                    case "Heat1":
                        Game.shaderManager.SetHeatWaveProperties(20f, 2, .05f, false); // 2 speed, .05f strength
                        break;
                    case "Heat2":
                        Game.shaderManager.SetHeatWaveProperties(30f, 5, .06f, false);
                        break;
                    case "Heat3":
                        Game.shaderManager.SetHeatWaveProperties(50f, 2, .2f, false); // 2 speed, .2
                        break;
                    default:
                        isHeatWave = false;
                        break;
                }

                if (isHeatWave)
                {
                    // Unlike Level_W03_03, there is no parallax scaling: the offset is the
                    // camera's full movement since start, as a fraction of 960×540.
                    float offsetX = this.Camera.RelTopLeftCorner.X - m_cameraStartingPos.X;
                    float offsetY = this.Camera.RelTopLeftCorner.Y - m_cameraStartingPos.Y;
                    Vector3 waveOffset = new Vector3(offsetX / 960, offsetY / 540, this.Camera.Zoom);
                    Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(waveOffset);

                    // Draw to pass 1 target (to make sure no glitchy graphics).
                    this.Camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                    this.Camera.GraphicsDevice.Clear(Color.Transparent);
                    this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);
                    this.Camera.Draw(finalRT, Vector2.Zero, Color.White);
                    this.Camera.End();

                    // Switch up final target.
                    this.Camera.GraphicsDevice.SetRenderTarget(finalRT);
                    Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);
                    this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader);
                    this.Camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);
                    this.Camera.End();
                    Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, false);
                }
            }
        }

        public override void Dispose()
        {
            if (!base.IsDisposed)
            {
                // Releases the render target created in LoadContent.
                m_heatWaveRT.Dispose();
                m_heatWaveRT = null;
                base.Dispose();
            }
        }
    }
}
