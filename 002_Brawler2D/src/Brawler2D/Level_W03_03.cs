/*
 * Draws a desert stage's static layers one at a time through a heat-wave shader, so the distortion
 * applies to each layer before the layers are combined. Each chosen layer is placed alone in a
 * one-slot array and drawn by the base into a 960×540 render target. That target is then drawn
 * onto the frame target through the global heat-wave shader, with an offset that follows the
 * layer's parallax. In the background array, layers from the ID 41 layer up to just before the ID
 * 40 layer get this treatment; among gameplay layers, those before the ID 40 index found in
 * Initialize do. Other layers, and all layers when effects are disabled, use the base drawing.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    internal class Level_W03_03 : DesertArenaScreen
    {
        /// <summary>
        /// Intermediate target for one layer; PreserveContents keeps its pixels across target
        /// switches, so it is cleared before every use.
        /// </summary>
        private RenderTarget2D m_heatWaveRT;

        /// <summary>
        /// Index of the last layer with ID 40 below gameLayerIndex, set in Initialize; gameplay
        /// layers before it get the heat wave. It stays 0 if no such layer exists.
        /// </summary>
        private int m_lastLayerIndex;

        /// <summary>
        /// Reusable one-slot array passed to the base draw so it renders a single layer; the count
        /// tracks how many slots hold references.
        /// </summary>
        private LayerList[] m_singleLayerArray = new LayerList[256];
        private int m_singleLayerArray_count = 0;

        public Level_W03_03(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.World3_Main;
        }

        public override IEnumerable<object> LoadContent()
        {
            GraphicsDevice device = this.Camera.GraphicsDevice;
            // The target is 960×540, the same size used as the divisor for waveOffset, and its
            // formats follow the back buffer.
            m_heatWaveRT = new RenderTarget2D(device, 960, 540, false,
                device.PresentationParameters.BackBufferFormat, device.PresentationParameters.DepthStencilFormat,
                device.PresentationParameters.MultiSampleCount, RenderTargetUsage.PreserveContents);

            foreach (object obj in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            // Set start of half-pipe.
            for (int i = 0; i < gameLayerIndex; i++)
            {
                LayerList layer = m_layerArray[i];
                if (layer.layerID == 40)
                {
                    m_lastLayerIndex = i;
                }
            }
        }

        protected override void DrawStaticObjs(int startLayerIndex, int endLayerIndex, float elapsedSeconds, LayerList[] layers = null)
        {
            // Storing this in case another screen overrode this and used it after this point.
            int temp_singleLayerArray_count = m_singleLayerArray_count;
            // The count is reset here; the loop at the end nulls any slots that an earlier call
            // filled beyond this call's count.
            m_singleLayerArray_count = 0;

            RenderTarget2D finalRT = this.Camera.currentRenderTarget;
            // Reflections are drawn only for the background array, into the heat target, so they
            // are distorted together with their layer.
            bool runReflections = layers == m_bgLayerArray;

            if (layers != null) // This is when BG layers are being drawn.
            {
                int rightBorderIndex = 0; // If this index mismatches the intended layer, the level layout has changed. Game does not support this.
                int leftBorderIndex = 0; // If this index mismatches the intended layer, the level layout has changed. Game does not support this.
                // Finds the border layers in the requested range; if an ID repeats, the last index
                // wins, and a missing border leaves 0.
                for (int i = startLayerIndex; i <= endLayerIndex; i++)
                {
                    LayerList layer = layers[i];

                    if (layer.layerID == 40)
                        rightBorderIndex = i;

                    if (layer.layerID == 41)
                        leftBorderIndex = i;
                }

                Game.shaderManager.SetHeatWaveProperties(200f, 10, 1.5f/1000, false);

                // With no ID 40 in range, rightBorderIndex stays 0 and the whole range is drawn by
                // the base in the else branch.
                if (rightBorderIndex > 0)
                {
                    // Starts at 0 rather than startLayerIndex and stops just before the right
                    // border.
                    for (int i = 0; i <= rightBorderIndex-1; i++)
                    {
                        LayerList layer = layers[i];
                        m_singleLayerArray[0] = layer;
                        m_singleLayerArray_count = 1;

                        // Layers before the left border are drawn straight to the frame target.
                        if (i < leftBorderIndex || SaveManager.configFile.disableEffects) // Skip the background so we don't draw paralax it.
                        {
                            this.Camera.GraphicsDevice.SetRenderTarget(finalRT);
                            base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);
                        }
                        else if (this.Camera.X > -13140f) // The end of the half-pipe. This and the camera zoom is to prevent sand particles from displaying.
                        {
                            // Applies only while camera X is above −13140. The offset is the
                            // camera's movement since start, scaled by 1 − parallax and turned
                            // into a fraction of 960×540; for example, 480 units right with
                            // parallaxX 0.5 gives 240 and X 0.25, while parallaxX 1 gives 0. Z
                            // carries the zoom.
                            float parallaxX = layer.parallaxX;
                            float parallaxY = layer.parallaxY;
                            float offsetX = this.Camera.RelTopLeftCorner.X - m_cameraStartingPos.X;
                            float offsetY = this.Camera.RelTopLeftCorner.Y - m_cameraStartingPos.Y;
                            offsetX *= 1 - parallaxX;
                            offsetY *= 1 - parallaxY;
                            Vector3 waveOffset = new Vector3(offsetX / 960, offsetY / 540, this.Camera.Zoom);

                            Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(waveOffset);

                            // Draw to pass 1 target (to make sure no glitchy graphics).
                            this.Camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                            // Cleared to transparent so the previous layer does not show through
                            // in this composite.
                            this.Camera.GraphicsDevice.Clear(Color.Transparent);
                            base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);

                            if (runReflections)
                                DrawReflections(elapsedSeconds);

                            // Switch up final target.
                            this.Camera.GraphicsDevice.SetRenderTarget(finalRT);
                            // The shader is enabled only for this one draw of the heat target back
                            // onto the frame and disabled right after.
                            Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);
                            this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader);
                            this.Camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);
                            this.Camera.End();
                            Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, false);
                        }
                        else
                        {
                            base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);
                        }
                    }

                    // The right border and every layer after it are drawn normally in one call.
                    if (rightBorderIndex <= endLayerIndex)
                    {
                        base.DrawStaticObjs(rightBorderIndex, endLayerIndex, elapsedSeconds, layers);
                    }
                }
                else
                {
                    // Run it as normal so we don't forget to draw screen layers.
                    base.DrawStaticObjs(startLayerIndex, endLayerIndex, elapsedSeconds, layers);
                }
            }
            else if (startLayerIndex <= m_lastLayerIndex && SaveManager.configFile.disableEffects == false) // static gameplay layers
            {
                int iterations = 0;

                // Heat layers run from index 0 up to endLayerIndex or up to m_lastLayerIndex − 1,
                // whichever comes first; with m_lastLayerIndex 5, an end of 3 draws 0–3 with the
                // shader, and an end of 8 draws 0–4 with it and 5–8 normally.
                if (endLayerIndex < m_lastLayerIndex)
                {
                    iterations = endLayerIndex + 1;
                }
                else
                {
                    iterations = m_lastLayerIndex;
                }

                for (int i = 0; i < iterations; i++)
                {
                    // Reads m_layerArray directly, since layers is null in this branch.
                    LayerList layer = m_layerArray[i];
                    m_singleLayerArray[0] = layer;
                    m_singleLayerArray_count = 1;

                    float parallaxX = layer.parallaxX;
                    float parallaxY = layer.parallaxY;
                    float offsetX = this.Camera.RelTopLeftCorner.X - m_cameraStartingPos.X;
                    float offsetY = this.Camera.RelTopLeftCorner.Y - m_cameraStartingPos.Y;
                    offsetX *= 1 - parallaxX;
                    offsetY *= 1 - parallaxY;
                    Vector3 waveOffset = new Vector3(offsetX / 960, offsetY / 540, this.Camera.Zoom);

                    Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(waveOffset);

                    // Draw to pass 1 target (to make sure no glitchy graphics).
                    this.Camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                    this.Camera.GraphicsDevice.Clear(Color.Transparent);
                    base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);

                    // Switch up final target.
                    this.Camera.GraphicsDevice.SetRenderTarget(finalRT);
                    Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);
                    this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader);
                    this.Camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);
                    this.Camera.End();
                    Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, false);
                }

                if (endLayerIndex >= m_lastLayerIndex)
                {
                    base.DrawStaticObjs(m_lastLayerIndex, endLayerIndex, elapsedSeconds, layers);
                }
            }
            else
            {
                base.DrawStaticObjs(startLayerIndex, endLayerIndex, elapsedSeconds, layers);
            }

            // Clears leftover references above this call's count.
            for (int i = m_singleLayerArray_count; i < temp_singleLayerArray_count; i++)
                m_singleLayerArray[i] = null;
        }

        public override void Dispose()
        {
            if (!base.IsDisposed)
            {
                // Releases the GPU target, then clears the slot references before base disposal.
                m_heatWaveRT.Dispose();
                m_heatWaveRT = null;

                for (int i = 0; i < m_singleLayerArray_count; i++)
                    m_singleLayerArray[i] = null;
                m_singleLayerArray_count = 0;
                m_singleLayerArray = null;

                base.Dispose();
            }
        }
    }
}
