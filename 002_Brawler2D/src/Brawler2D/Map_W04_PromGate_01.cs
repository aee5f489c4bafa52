/*
 * Draws a map whose static layers behind the ground layer (layer ID 31) each get a heat-wave
 * distortion, while the ground and the layers above it draw normally. LoadContent creates the
 * 960x540 offscreen target the distortion needs, and Initialize finds the ground layer's index
 * after the base setup; until that runs the index stays 0. For each layer below the ground,
 * DrawStaticObjs puts that layer alone in a reused one-entry array and renders it into the
 * offscreen target. It then redraws that target onto the caller's target through the heat-wave
 * shader, offset by camera movement and the layer's parallax. Dispose releases the target and the
 * reused array.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;



namespace Brawler2D
{
    class Map_W04_PromGate_01 : MapScreen
    {
        //--------------------------------------------------------------
        #region Private Variables
        //--------------------------------------------------------------
        private int m_groundLayerIndex = 0;

        /// <summary>
        /// Offscreen target whose 960x540 size matches the divisors of the wave offset. Each pass
        /// clears it before drawing into it.
        /// </summary>
        private RenderTarget2D m_heatWaveRT;

        /// <summary>
        /// Reused layer list handed to the base draw, so each heat-wave pass draws one layer
        /// without allocating. Only slot 0 is ever written here.
        /// </summary>
        private LayerList[] m_singleLayerArray;
        /// <summary>
        /// Slots in use; the clean-up at the end of DrawStaticObjs and in Dispose both work from
        /// this count.
        /// </summary>
        private int m_singleLayerArray_count;
        #endregion

        //--------------------------------------------------------------
        #region Public Constructors and Finalizers
        //--------------------------------------------------------------

        public Map_W04_PromGate_01(GameController game)
            : base(game)
        {
            m_enemySpawnLimit = new float[] { 4, 5, 6, 7 };

            m_defaultSongType = SongType.CharSelect;

            // -- assign various arrays to save on garbage collection/runtime allocation
            m_singleLayerArray = new LayerList[256];
            m_singleLayerArray_count = 0;
        }

        public override IEnumerable<object> LoadContent()
        {
            GraphicsDevice graphicsDevice = Camera.GraphicsDevice;

            // The target copies the back buffer's surface format, depth format and multisample
            // count. It is created before the base content loads.
            m_heatWaveRT = new RenderTarget2D(graphicsDevice, 960, 540, false, graphicsDevice.PresentationParameters.BackBufferFormat, graphicsDevice.PresentationParameters.DepthStencilFormat, graphicsDevice.PresentationParameters.MultiSampleCount, RenderTargetUsage.PreserveContents);

            
            // Each step of the base loader is passed on as a null yield, so loading still advances
            // one base step per iteration.
            foreach (object o in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            // Stops at the first layer with ID 31, and searches only indices below gameLayerIndex.
            for (int i = 0; i < gameLayerIndex; ++i)
            {
                LayerList layer = m_layerArray[i];

                if(layer.layerID == 31)
                {
                    m_groundLayerIndex = i;
                    return;
                }
            }
        }
        #endregion

        //--------------------------------------------------------------
        #region Draw Methods
        //--------------------------------------------------------------

        protected override void DrawStaticObjs(int startLayerIndex, int endLayerIndex, float elapsedSeconds, LayerList[] layers = null)
        {
            // Kept so the trailing loop can clear any slots past the count this call ends with.
            int startingSingleLayerArrayCount = m_singleLayerArray_count;

            RenderTarget2D currentRenderTarget = Camera.currentRenderTarget;

            if(layers != null)
            {
                // -- Local layers are for previewing/editing a specific layers
                int groundIndex = 0;

                // Searches from start to end minus one. If ID 31 is absent or sits at index 0,
                // groundIndex stays 0 and the whole range is drawn without distortion.
                for(int i = startLayerIndex; i < endLayerIndex; ++i)
                {
                    LayerList layer = layers[i];

                    if(layer.layerID == 31)
                    {
                        groundIndex = i;
                        break;
                    }
                }

                // The heat-wave properties are set on this preview path only; the non-preview path
                // does not call this.
                Game.shaderManager.SetHeatWaveProperties(70.0f, 3.0f, 0.005f, false);

                if(groundIndex > 0)
                {
                    for(int i = 0; i <= groundIndex - 1; ++i)
                    {
                        LayerList layer = layers[i];

                        m_singleLayerArray[0] = layer;
                        m_singleLayerArray_count = 1;

                        float layerParallaxX = layer.parallaxX;
                        float layerParallaxY = layer.parallaxY;

                        // Camera travel since the map's start, scaled by one minus parallax. For
                        // example, travel of 200 with parallaxX 0.5 gives 100, while a parallax of
                        // 1 gives 0 and no offset.
                        float cameraOffsetX = Camera.RelTopLeftCorner.X - m_cameraStartingPos.X;
                        float cameraOffsetY = Camera.RelTopLeftCorner.Y - m_cameraStartingPos.Y;

                        cameraOffsetX *= 1.0f - layerParallaxX;
                        cameraOffsetY *= 1.0f - layerParallaxY;

                        // Dividing by the target size gives a texture-space fraction, for example
                        // 100 / 960 ≈ 0.104. The zoom is carried in Z.
                        Vector3 waveOffset = new Vector3(cameraOffsetX / 960, cameraOffsetY / 540, Camera.Zoom);

                        Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(waveOffset);

                        Camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                        Camera.GraphicsDevice.Clear(Color.Transparent);

                        // Start and end of 0 select the single entry of m_singleLayerArray, so
                        // only this layer lands in the cleared target.
                        base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);

                        // The caller's target must be restored first, or the composite would be
                        // drawn into the offscreen target itself.
                        Camera.GraphicsDevice.SetRenderTarget(currentRenderTarget);

                        // The shader is switched on only around this one draw, so later batches
                        // are not distorted.
                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);

                        Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader);

                        Camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);

                        Camera.End();

                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, false);
                    }

                    // The ground layer and everything after it, up to endLayerIndex, draw normally
                    // from the caller's list.
                    if(groundIndex <= endLayerIndex)
                    {
                        base.DrawStaticObjs(groundIndex, endLayerIndex, elapsedSeconds, layers);
                    }
                }
                else
                {
                    base.DrawStaticObjs(startLayerIndex, endLayerIndex, elapsedSeconds, layers);
                }
            }
            else
            {
                // Heat-wave passes apply only when the requested range begins at or below the
                // ground layer.
                if(startLayerIndex <= m_groundLayerIndex)
                {
                    int endOfGroundIndex = 0;

                    // With the ground at 5: an end of 3 gives passes for layers 0-3 and nothing
                    // more, while an end of 8 gives passes for 0-4 and then the base draws 5-8.
                    if(endLayerIndex < m_groundLayerIndex)
                    {
                        endOfGroundIndex = endLayerIndex + 1;
                    }
                    else
                    {
                        endOfGroundIndex = m_groundLayerIndex;
                    }

                    for(int i = 0; i < endOfGroundIndex; ++i)
                    {
                        LayerList layer = m_layerArray[i];

                        m_singleLayerArray[0] = layer;
                        m_singleLayerArray_count = 1;

                        float layerParallaxX = layer.parallaxX;
                        float layerParallaxY = layer.parallaxY;

                        float cameraOffsetX = Camera.RelTopLeftCorner.X - m_cameraStartingPos.X;
                        float cameraOffsetY = Camera.RelTopLeftCorner.Y - m_cameraStartingPos.Y;

                        cameraOffsetX *= 1.0f - layerParallaxX;
                        cameraOffsetY *= 1.0f - layerParallaxY;

                        Vector3 waveOffset = new Vector3(cameraOffsetX / 960, cameraOffsetY / 540, Camera.Zoom);

                        Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(waveOffset);

                        Camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                        Camera.GraphicsDevice.Clear(Color.Transparent);

                        base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);

                        Camera.GraphicsDevice.SetRenderTarget(currentRenderTarget);

                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);

                        Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader);

                        Camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);

                        Camera.End();

                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, false);
                    }

                    if(endLayerIndex >= m_groundLayerIndex)
                    {
                        // This passes on the same null layers argument the caller gave.
                        base.DrawStaticObjs(m_groundLayerIndex, endLayerIndex, elapsedSeconds, layers);
                    }
                }
                else
                {
                    // The range lies wholly above the ground, so it is drawn without distortion.
                    base.DrawStaticObjs(startLayerIndex, endLayerIndex, elapsedSeconds, layers);
                }
            }

            // Nulls the slots from the current count up to the count on entry, so no stale layer
            // references stay in them.
            for(int i = m_singleLayerArray_count; i < startingSingleLayerArrayCount; ++i)
            {
                m_singleLayerArray[i] = null;
            }
        }
        #endregion

        //--------------------------------------------------------------
        #region Disposing/Garbage Collection
        //--------------------------------------------------------------

        public override void Dispose()
        {
            // The guard keeps a second call from touching the already-nulled target and array.
            if(IsDisposed == false)
            {
                m_heatWaveRT.Dispose();
                m_heatWaveRT = null;

                for(int i = 0; i < m_singleLayerArray_count; ++i)
                {
                    m_singleLayerArray[i] = null;
                }
                m_singleLayerArray_count = 0;
                m_singleLayerArray = null;

                base.Dispose();
            }
        }
        #endregion
    }
}
