/*
 * Draws a desert arena where every static layer in front of the ground layer gets a heat-haze
 * distortion. Initialize finds where the ground layer sits in the main layer list. DrawStaticObjs
 * splits each requested range at that ground layer. Each layer before it is drawn alone into an
 * offscreen texture, and that texture is then drawn back through the heat-wave shader. The layers
 * from the ground layer on go to the base drawing unchanged. LoadContent must run before drawing,
 * because it creates the offscreen texture.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Brawler2D
{
    class DesertArenaScreen : ArenaScreen
    {
        /// <summary>
        /// Position of the first Ground layer in m_layerArray, set by Initialize; stays 0 if there
        /// is none, so nothing is distorted on the default path.
        /// </summary>
        private int m_groundLayerIndex;
        /// <summary>
        /// Offscreen 960x540 texture that receives one layer at a time before the heat-wave pass.
        /// </summary>
        private RenderTarget2D m_heatWaveRT;
        /// <summary>
        /// One-element layer list passed to the base draw so that it renders a single layer; only
        /// slot 0 is ever filled.
        /// </summary>
        private LayerList[] m_singleLayerArray;
        private int m_singleLayerArray_count;

        public DesertArenaScreen(GameController game)
            : base(game)
        {
            // The array holds 0x100 slots, but the count only ever reaches 1.
            m_singleLayerArray = new LayerList[0x100];
            m_singleLayerArray_count = 0;
        }

        public override IEnumerable<object> LoadContent()
        {
            GraphicsDevice device = Camera.GraphicsDevice;
            // PreserveContents keeps the texture's pixels across render-target switches; each
            // layer clears it explicitly before drawing.
            m_heatWaveRT = new RenderTarget2D(device, 960, 540, false, device.PresentationParameters.BackBufferFormat, device.PresentationParameters.DepthStencilFormat, device.PresentationParameters.MultiSampleCount, RenderTargetUsage.PreserveContents); 

            // Creates the texture first, then yields once per step of the base loader so loading
            // can still be spread over frames.
            foreach (var item in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            // Only layers below gameLayerIndex are searched, and the loop stops at the first
            // match.
            for (int i = 0; i < gameLayerIndex; i++)
            {
                LayerList groundLayer = m_layerArray[i];
                if (groundLayer.layerID == (int)WorldLayer.Ground)
                {
                    m_groundLayerIndex = i;
                    break;
                }
            }
        }

        protected override void DrawStaticObjs(int startLayerIndex, int endLayerIndex, float elapsedSeconds, LayerList[] layers = null)
        {
            // Keeps the previous call's count so the tail loop can null the slots this call did
            // not refill.
            int singleLayerArray_count = m_singleLayerArray_count;
            m_singleLayerArray_count = 0;
            // The target to return to after each offscreen pass, whether it is the back buffer or
            // another target.
            RenderTarget2D backupRT = Camera.currentRenderTarget;

            if (layers != null)
            {
                // 0 means no Ground layer in the range, or Ground is at position 0; either way the
                // whole range is drawn without distortion.
                int index = 0;
                for (int i = startLayerIndex; i < endLayerIndex; i++)
                {
                    LayerList curLayer = layers[i];
                    if (curLayer.layerID == (int)WorldLayer.Ground)
                    {
                        index = i;
                        break;
                    }
                }
                // Set once per call, so every distorted layer in this call shares the same wave
                // settings.
                Game.shaderManager.SetHeatWaveProperties(200f, 10f, 0.001f, false);
                if (index > 0)
                {
                    for (int i = startLayerIndex; i <= (index - 1); i++)
                    {
                        LayerList curLayer = layers[i];
                        m_singleLayerArray[0] = curLayer;
                        m_singleLayerArray_count = 1;

                        float parallaxX = curLayer.parallaxX;
                        float parallaxY = curLayer.parallaxY;
                        float xPos = Camera.RelTopLeftCorner.X - m_cameraStartingPos.X;
                        float yPos = Camera.RelTopLeftCorner.Y - m_cameraStartingPos.Y;
                        // The offset shrinks as parallax nears 1. For example, if the camera has
                        // moved 400 px right and parallax is 0.25, then 400 × 0.75 = 300, and 300
                        // / 960 = 0.3125 of the texture width.
                        xPos *= (1 - parallaxX);
                        yPos *= (1 - parallaxY);

                        Vector3 waveOffset = new Vector3(xPos / 960f, yPos / 540f, Camera.Zoom);
                        Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(waveOffset);
                        Camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                        Camera.GraphicsDevice.Clear(Color.Transparent);

                        // With the one-element array, 0..0 means that layer alone is drawn into
                        // the offscreen texture.
                        base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);

                        Camera.GraphicsDevice.SetRenderTarget(backupRT);
                        // The shader is turned on only for this single sprite batch and off right
                        // after, so later draws are not distorted.
                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);
                        Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader);
                        Camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);
                        Camera.End();
                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, false);
                    }
                    if (index <= endLayerIndex) //draw the rest of the layers (this is only done on the last index in base.DrawStaticObjs
                    {
                        base.DrawStaticObjs(index, endLayerIndex, elapsedSeconds, layers);
                    }
                }
                else
                {
                    // No layer here is distorted.
                    base.DrawStaticObjs(startLayerIndex, endLayerIndex, elapsedSeconds, layers);
                }
            }
            else if (startLayerIndex <= m_groundLayerIndex)
            {
                // Default path over m_layerArray. lastIndex stops one before the ground layer, or
                // at endLayerIndex if the range ends earlier. For example, with ground at 3 and a
                // range of 1..5, layers 1–2 are distorted and 3–5 are drawn normally.
                int lastIndex = 0;
                if (endLayerIndex < m_groundLayerIndex)
                {
                    lastIndex = endLayerIndex;
                }
                else
                {
                    lastIndex = (m_groundLayerIndex - 1);
                }
                for (int i = startLayerIndex; i <= lastIndex; i++)
                {
                    LayerList curLayer = m_layerArray[i];
                    m_singleLayerArray[0] = curLayer;
                    m_singleLayerArray_count = 1;

                    float parallaxX = curLayer.parallaxX;
                    float parallaxY = curLayer.parallaxY;
                    float xPos = Camera.RelTopLeftCorner.X - m_cameraStartingPos.X;
                    float yPos = Camera.RelTopLeftCorner.Y - m_cameraStartingPos.Y;
                    xPos *= (1 - parallaxX);
                    yPos *= (1 - parallaxY);

                    Vector3 waveOffset = new Vector3(xPos / 960f, yPos / 540f, Camera.Zoom);
                    Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(waveOffset);
                    Camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                    Camera.GraphicsDevice.Clear(Color.Transparent);

                    base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);

                    Camera.GraphicsDevice.SetRenderTarget(backupRT);
                    Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);
                    Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader);
                    Camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);
                    Camera.End();
                    Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, false);
                }

                // The part of the range from the ground layer on is drawn in one base call with no
                // distortion.
                if (endLayerIndex >= m_groundLayerIndex)
                {
                    base.DrawStaticObjs(m_groundLayerIndex, endLayerIndex, elapsedSeconds, layers);
                }
            }
            else
            {
                base.DrawStaticObjs(startLayerIndex, endLayerIndex, elapsedSeconds, layers);
            }

            // Drops references left in slots the previous call used and this call did not reuse.
            for (int i = m_singleLayerArray_count; i < singleLayerArray_count; i++)
            {
                m_singleLayerArray[i] = null;
            }
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                // The texture is released once; the IsDisposed check keeps a second Dispose from
                // touching the nulled field.
                m_heatWaveRT.Dispose();
                m_heatWaveRT = null;
                for (int i = 0; i < m_singleLayerArray_count; i++)
                {
                    m_singleLayerArray[i] = null;
                }
                m_singleLayerArray = null;
                base.Dispose();
            }
        }
    }
}
