/*
 * Draws a stage whose background layers shimmer with a heat-wave shader, and records on exit
 * whether the stage's monolith boss was beaten. Initialize finds the ground layer (layer ID 34)
 * and the first monolith enemy. DrawStaticObjs draws each layer below the ground, one at a time,
 * into an off-screen 960x540 target and composites it back through the heat-wave shader; the base
 * class draws the ground and later layers normally. LoadContent must run before any drawing so the
 * render target exists, and Dispose releases it. OnExit reads the host's skill level for the
 * monolith's skill type to mark the stage Beaten or Unlocked.
 */
#region Using Statements

using System;
using System.Collections;
using System.Collections.Generic;

using JalmeVik;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion // Using Statements

namespace Brawler2D
{
    class Level_W01_Special_02 : ArenaScreen
    {
        /// <summary>
        /// Off-screen target that each background layer is drawn into before it is composited
        /// through the heat-wave shader. It is created in LoadContent and disposed in Dispose.
        /// </summary>
        private RenderTarget2D m_heatWaveRT;
        /// <summary>
        /// Index into m_layerArray of the layer with ID 34, found in Initialize; layers before it
        /// get the heat-wave pass. It stays 0 when no such layer exists, which turns the pass off
        /// in the null-layers path of DrawStaticObjs.
        /// </summary>
        private int m_groundLayerIndex = 0;
        /// <summary>
        /// One-slot buffer so the base DrawStaticObjs can be asked to draw a single layer as range
        /// 0..0 without allocating each frame. This class writes only slot 0.
        /// </summary>
        private LayerList[] m_singleLayerArray;
        private int m_singleLayerArray_count = 0;

        /// <summary>
        /// Skill type granted by this stage's monolith. OnExit treats a host skill level above -1
        /// for it as the boss being beaten.
        /// </summary>
        private SkillType m_monolithType;

        public Level_W01_Special_02(GameController game)
            : base(game)
        {
            m_singleLayerArray = new LayerList[16 * 16];
            m_singleLayerArray_count = 0;

            m_defaultSongType = SongType.Flex_Weirdstrings;
        }

        public override IEnumerable<object> LoadContent()
        {
            GraphicsDevice graphicsDevice = m_camera.GraphicsDevice;
            // Matches the back buffer's color, depth and multisample settings so the composited
            // layer blends like a direct draw. PreserveContents keeps the contents when the device
            // switches targets mid-frame. Because this method is an iterator, the target is
            // created only once the caller starts enumerating it.
            m_heatWaveRT = new RenderTarget2D(graphicsDevice, 960, 540,
                false, graphicsDevice.PresentationParameters.BackBufferFormat,
                graphicsDevice.PresentationParameters.DepthStencilFormat,
                graphicsDevice.PresentationParameters.MultiSampleCount, RenderTargetUsage.PreserveContents);

            // Yields once per base loading step so loading can spread over frames; the base items
            // themselves are discarded.
            foreach (var item in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            // Scans only the layers before gameLayerIndex; the first one with ID 34 becomes the
            // ground layer.
            for (int i = 0; i < gameLayerIndex; i++)
            {
                LayerList layer = m_layerArray[i];

                if (layer.layerID == 34)
                {
                    m_groundLayerIndex = i;
                    break;
                }
            }

            // Takes the first Monolith_1 among the enemies and returns at once. If there is none,
            // m_monolithType keeps its default value.
            for (int i = 0; i < Game.EnemyManager.enemyArray_count; i++)
            {
                EnemyObj enemy = Game.EnemyManager.enemyArray[i];

                Monolith_1 monolith = enemy as Monolith_1;

                if (monolith != null)
                {
                    m_monolithType = monolith.monolithSkillType;
                    return;
                }
            }
        }

        public override void OnExit()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            // With the default ToString this is the type's full name minus the namespace, e.g.
            // "Brawler2D.Level_W01_Special_02" becomes "Level_W01_Special_02".
            string stageName = this.ToString().Replace("Brawler2D.", "");
            // With no host player nothing is recorded, but base.OnExit still runs.
            if (player != null)
            {
                if (player.GetSkillLevel(m_monolithType) > -1) // Boss has been defeated.
                {
                    // Regardless of whether the host beat the monolith or host skipped the monolith, but the guest beat
                    // it, the host gets credit for the win.
                    Game.PlayerManager.SetAllPlayerStageState(stageName, StageState.Beaten,
                        false, true, true);
                }
                else
                {
                    // Not beaten: the stage is set to Unlocked with different flags than the
                    // Beaten case, and its stage animation state is removed.
                    Game.PlayerManager.SetAllPlayerStageState(stageName, StageState.Unlocked,
                        true, true, false);
                    Game.ScreenManager.RemoveStageAnimationState(stageName);
                }
            }

            base.OnExit();
        }

        protected override void DrawStaticObjs(int startLayerIndex, int endLayerIndex, float elapsedSeconds, LayerList[] layers = null)
        {
            int prevArrayEndCount = m_singleLayerArray_count;
            // Reflections are added into the heat-wave target only while the background layer
            // array is being drawn.
            bool isDrawingBG = layers == m_bgLayerArray;
            // Saved so each composite switches back to whatever target the camera was drawing to,
            // not to the back buffer.
            RenderTarget2D currentRenderTarget = m_camera.currentRenderTarget;

            if (layers != null)
            {
                // Searches the requested range for the ID 34 layer. If the value stays 0, either
                // no ground was found or it sits at index 0, and the whole range is drawn
                // normally.
                int groundLayerIndex = 0;
                for (int i = startLayerIndex; i <= endLayerIndex; i++)
                {
                    LayerList layer = layers[i];
                    if (layer.layerID == 34)
                    {
                        groundLayerIndex = i;
                        break;
                    }
                }

                Game.shaderManager.SetHeatWaveProperties(200, 10, 0.0025f, false);
                if (groundLayerIndex > 0 && !SaveManager.configFile.disableEffects)
                {
                    // Layers from index 0 up to the one before the ground each get their own
                    // render-target pass. The loop starts at 0 whatever startLayerIndex is.
                    for (int i = 0; i <= groundLayerIndex - 1; i++)
                    {
                        LayerList layer = layers[i];
                        m_singleLayerArray[0] = layer;
                        m_singleLayerArray_count = 1;

                        float parallaxX = layer.parallaxX;
                        float parallaxY = layer.parallaxY;
                        // Camera travel since the stage start, scaled by (1 - parallax) and then
                        // normalised to the 960x540 target. E.g. a camera 300 px right of its
                        // start with parallaxX 0.25 gives 300 * 0.75 = 225, and 225 / 960 =
                        // 0.234375 for X; the zoom goes in Z.
                        float parallaxOffsetX = m_camera.RelTopLeftCorner.X - m_cameraStartingPos.X;
                        float parallaxOffsetY = m_camera.RelTopLeftCorner.Y - m_cameraStartingPos.Y;
                        parallaxOffsetX *= 1 - parallaxX;
                        parallaxOffsetY *= 1 - parallaxY;
                        Vector3 waveOffset = new Vector3((parallaxOffsetX) / 960f,
                            (parallaxOffsetY) / 540f, m_camera.Zoom);
                        Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(waveOffset);

                        m_camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                        // Clearing to transparent keeps the previous layer's pixels out of this
                        // pass, since the target preserves its contents.
                        m_camera.GraphicsDevice.Clear(Color.Transparent);
                        base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);
                        if (isDrawingBG)
                        {
                            DrawReflections(elapsedSeconds);
                        }

                        // Restores the caller's target before compositing. The shader is on only
                        // around this one draw, so later drawing is unaffected.
                        m_camera.GraphicsDevice.SetRenderTarget(currentRenderTarget);
                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);
                        m_camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp,
                            null, null, Game.shaderManager.globalShader);
                        m_camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);
                        m_camera.End();
                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, false);
                    }
                    // The ground and every layer after it, up to endLayerIndex, are drawn without
                    // the effect.
                    if (groundLayerIndex <= endLayerIndex)
                    {
                        base.DrawStaticObjs(groundLayerIndex, endLayerIndex, elapsedSeconds, layers);
                    }
                }
                else
                {
                    base.DrawStaticObjs(startLayerIndex, endLayerIndex, elapsedSeconds, layers);
                }
            }
            else
            {
                // Null layers means the main layer array, so the ground index from Initialize is
                // used. E.g. ground 5, start 0, end 8 gives passes for layers 0..4 and a normal
                // draw of 5..8; end 3 gives passes 0..3 and no normal draw. With ground 0,
                // endLoopIndex is -1, so no pass runs.
                if (startLayerIndex <= m_groundLayerIndex && !SaveManager.configFile.disableEffects)
                {
                    int endLoopIndex = 0;
                    if (endLayerIndex < m_groundLayerIndex)
                    {
                        endLoopIndex = endLayerIndex;
                    }
                    else
                    {
                        endLoopIndex = m_groundLayerIndex - 1;
                    }

                    for (int i = 0; i <= endLoopIndex; i++)
                    {
                        LayerList layer = m_layerArray[i];
                        m_singleLayerArray[0] = layer;
                        m_singleLayerArray_count = 1;

                        float parallaxX = layer.parallaxX;
                        float parallaxY = layer.parallaxY;
                        float parallaxOffsetX = m_camera.RelTopLeftCorner.X - m_cameraStartingPos.X;
                        float parallaxOffsetY = m_camera.RelTopLeftCorner.Y - m_cameraStartingPos.Y;
                        parallaxOffsetX *= 1 - parallaxX;
                        parallaxOffsetY *= 1 - parallaxY;
                        Vector3 waveOffset = new Vector3((parallaxOffsetX) / 960f,
                            (parallaxOffsetY) / 540f, m_camera.Zoom);
                        Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(waveOffset);

                        m_camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                        m_camera.GraphicsDevice.Clear(Color.Transparent);
                        base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);
                        if (isDrawingBG)
                        {
                            DrawReflections(elapsedSeconds);
                        }

                        m_camera.GraphicsDevice.SetRenderTarget(currentRenderTarget);
                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);
                        m_camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp,
                            null, null, Game.shaderManager.globalShader);
                        m_camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);
                        m_camera.End();
                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, false);
                    }

                    if (endLayerIndex >= m_groundLayerIndex)
                    {
                        base.DrawStaticObjs(m_groundLayerIndex, endLayerIndex, elapsedSeconds, layers);
                    }
                }
                else
                {
                    base.DrawStaticObjs(startLayerIndex, endLayerIndex, elapsedSeconds, layers);
                }
            }

            // Nulls any slots an earlier call filled beyond the current count, so the buffer keeps
            // no stale layer references.
            for (int i = m_singleLayerArray_count; i < prevArrayEndCount; i++)
            {
                m_singleLayerArray[i] = null;
            }
        }

        public override void Dispose()
        {
            // Guarded so a second Dispose does not dispose the render target again.
            if (!IsDisposed)
            {
                m_heatWaveRT.Dispose();
                m_heatWaveRT = null;

                for (int i = 0; i < m_singleLayerArray_count; i++)
                {
                    m_singleLayerArray[i] = null;
                }
                m_singleLayerArray_count = 0;
                m_singleLayerArray = null;

                base.Dispose();
            }
        }
    }
}
