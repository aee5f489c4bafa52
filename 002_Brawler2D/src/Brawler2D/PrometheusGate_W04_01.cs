/*
 * Runs a gate stage built on PromGateScreen, with a heat-wave effect on the layers behind the
 * ground and a second monolith kept hidden and non-collidable. The constructor supplies the symbol
 * answer and crystal shard skill type the base uses. Initialize finds the monolith whose skill
 * type is W04_PromClue_02, makes it fully transparent, and locates the ground layer (ID 44).
 * DrawStaticObjs draws each layer before the ground into an off-screen 960x540 target and
 * composites it back through the heat-wave shader, then lets the base draw the rest. LoadContent
 * must run before drawing so the target exists, and Dispose releases it.
 */
#region Using Statements

using System.Collections;
using System.Collections.Generic;

using JalmeVik;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using InputSystem2;

#endregion // Using Statements

namespace Brawler2D
{
    class PrometheusGate_W04_01 : PromGateScreen
    {
        /// <summary>
        /// Index in m_layerArray of the layer with ID 44; layers before it get the heat-wave pass.
        /// It stays 0 when no such layer exists, which turns the pass off in the null-layers path.
        /// </summary>
        private int m_groundLayerIndex = 0;
        private RenderTarget2D m_heatWaveRT;
        /// <summary>
        /// One-slot buffer for asking the base to draw a single layer as range 0..0 without
        /// allocating each frame.
        /// </summary>
        private LayerList[] m_singleLayerArray;
        private int m_singleLayerArray_count = 0;

        /// <summary>
        /// The W04_PromClue_02 monolith. Initialize and Update use it without a null check, so it
        /// must exist in the level.
        /// </summary>
        private Monolith_1 m_monolith2;

        public PrometheusGate_W04_01(GameController game)
            : base(game)
        {
            m_singleLayerArray = new LayerList[16 * 16];
            m_singleLayerArray_count = 0;

            m_symbolAnswer = "GTACCATG";
            m_defaultSongType = SongType.None;
            m_shardSkillType = SkillType.CrystalShard_W04_01;

            disableCheckpoints = true;
        }

        public override IEnumerable<object> LoadContent()
        {
            GraphicsDevice graphicsDevice = m_camera.GraphicsDevice;
            // Same color, depth and multisample settings as the back buffer; PreserveContents
            // keeps the contents when the device switches to another target. The target is created
            // only once enumeration of this iterator begins.
            m_heatWaveRT = new RenderTarget2D(graphicsDevice, 960, 540,
                false, graphicsDevice.PresentationParameters.BackBufferFormat,
                graphicsDevice.PresentationParameters.DepthStencilFormat,
                graphicsDevice.PresentationParameters.MultiSampleCount, RenderTargetUsage.PreserveContents);

            foreach (var item in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            for (int i = 0; i < Game.EnemyManager.enemyArray_count; i++)
            {
                EnemyObj enemy = Game.EnemyManager.enemyArray[i];

                Monolith_1 monolith = enemy as Monolith_1;

                // Only the monolith with this skill type is kept; any other monolith is skipped.
                if (monolith != null && monolith.monolithSkillType == SkillType.W04_PromClue_02)
                {
                    m_monolith2 = monolith;
                    break;
                }
            }

            // Throws if no such monolith was found.
            m_monolith2.Opacity = 0; // Hide the monolith at first.

            // The ground is the first layer before gameLayerIndex with ID 44.
            for (int i = 0; i < gameLayerIndex; i++)
            {
                LayerList layer = m_layerArray[i];

                if (layer.layerID == 44)
                {
                    m_groundLayerIndex = i;
                    break;
                }
            }
        }

        public override void Update(float elapsedSeconds)
        {
            // Forced off every frame before base.Update, so anything that turns collision back on
            // is undone on the next frame.
            m_monolith2.Collidable = false;

            base.Update(elapsedSeconds);
        }

        protected override void DrawStaticObjs(int startLayerIndex, int endLayerIndex, float elapsedSeconds,
            LayerList[] layers = null)
        {
            // Count before this call, used at the end to null any slots beyond the new count.
            int prevArrayEndCount = m_singleLayerArray_count;
            RenderTarget2D currentRenderTarget = m_camera.currentRenderTarget;

            if (layers != null)
            {
                int groundLayerIndex = 0;
                // Searches from startLayerIndex up to but not including endLayerIndex, so a ground
                // layer exactly at endLayerIndex is not found and the range is drawn without the
                // effect.
                for (int i = startLayerIndex; i < endLayerIndex; i++)
                {
                    LayerList layer = layers[i];
                    if (layer.layerID == 44)
                    {
                        groundLayerIndex = i;
                        break;
                    }
                }

                // There is no effects-disabled check here, so the pass runs whenever a ground
                // layer past index 0 is found.
                Game.shaderManager.SetHeatWaveProperties(50, 2, 0.005f, false);
                if (groundLayerIndex > 0)
                {
                    for (int i = 0; i <= groundLayerIndex - 1; i++)
                    {
                        LayerList layer = layers[i];
                        m_singleLayerArray[0] = layer;
                        m_singleLayerArray_count = 1;

                        float parallaxX = layer.parallaxX;
                        float parallaxY = layer.parallaxY;
                        // Camera travel since the stage start, scaled by (1 - parallax) and
                        // normalised to the target size. E.g. 540 px down with parallaxY 0.5 gives
                        // 270 / 540 = 0.5 for Y; the zoom goes in Z.
                        float parallaxOffsetX = m_camera.RelTopLeftCorner.X - m_cameraStartingPos.X;
                        float parallaxOffsetY = m_camera.RelTopLeftCorner.Y - m_cameraStartingPos.Y;
                        parallaxOffsetX *= 1 - parallaxX;
                        parallaxOffsetY *= 1 - parallaxY;
                        Vector3 waveOffset = new Vector3((parallaxOffsetX) / 960f,
                            (parallaxOffsetY) / 540f, m_camera.Zoom);
                        Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(waveOffset);

                        // Each layer gets its own clear, draw and composite pass, so the shader
                        // distorts only that layer's pixels.
                        m_camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                        m_camera.GraphicsDevice.Clear(Color.Transparent);
                        base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);

                        // Restores the caller's target first; the shader stays on only for this
                        // composite draw.
                        m_camera.GraphicsDevice.SetRenderTarget(currentRenderTarget);
                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);
                        m_camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp,
                            null, null, Game.shaderManager.globalShader);
                        m_camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);
                        m_camera.End();
                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, false);
                    }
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
                // Null layers means working on m_layerArray with the ground index from Initialize,
                // and endLoopIndex is exclusive. E.g. ground 4 and end 2 gives passes for 0..2
                // with no normal draw, while end 7 gives passes 0..3 and a normal draw of 4..7.
                // With ground 0 no pass runs, and the base draws the whole range.
                if (startLayerIndex <= m_groundLayerIndex)
                {
                    int endLoopIndex = 0;
                    if (endLayerIndex < m_groundLayerIndex)
                    {
                        endLoopIndex = endLayerIndex + 1;
                    }
                    else
                    {
                        endLoopIndex = m_groundLayerIndex;
                    }

                    for (int i = 0; i < endLoopIndex; i++)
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

            // Clears references that an earlier call left past the count.
            for (int i = m_singleLayerArray_count; i < prevArrayEndCount; i++)
            {
                m_singleLayerArray[i] = null;
            }
        }

        public override void Dispose()
        {
            // Guarded so the render target is disposed only once.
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

                // Only the reference is dropped; the monolith came from the enemy manager's array
                // and is not disposed here.
                m_monolith2 = null;

                base.Dispose();
            }
        }
    }
}
