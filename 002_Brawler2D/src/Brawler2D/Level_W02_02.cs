/*
 * Rainy night arena that draws some parallax layers through a heat-wave shader. Each affected
 * layer is rendered alone into an offscreen 960x540 target, then composited back onto the camera's
 * current target through the global shader, with a wave offset derived from camera travel and the
 * layer's parallax. Initialize records where the distorting layer sits in the main layer array;
 * DrawStaticObjs uses that index for the main array, or scans explicitly passed arrays for marker
 * layers on each call. A rain sound starts on entry and is stopped on exit and again on disposal.
 */
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using cs.Blit;

namespace Brawler2D
{
    class Level_W02_02 : ArenaScreen
    {
        /// <summary>
        /// Offscreen target each distorted layer is drawn into; it is cleared to transparent before
        /// every layer, and PreserveContents keeps it intact across target switches.
        /// </summary>
        RenderTarget2D m_heatWaveRT;
        /// <summary>
        /// Index in m_layerArray of the last layer with ID 2 below gameLayerIndex; stays 0 when
        /// there is none.
        /// </summary>
        int m_lastLayerIndex;
        /// <summary>
        /// One-slot wrapper for handing a single layer to the base drawer; only index 0 is ever
        /// written, and the count records how many slots hold a reference so stale ones can be
        /// cleared.
        /// </summary>
        private LayerList[] m_singleLayerArray;
        private int m_singleLayerArray_count = 0;

        /// <summary>
        /// Handle for the rain event, kept so OnExit and Dispose can stop it.
        /// </summary>
        FMOD.Studio.EventInstance m_rainSFX;

        public Level_W02_02(GameController game)
            : base(game)
        {
            m_singleLayerArray = new LayerList[256];
            m_singleLayerArray_count = 0;

            timeOfDay = TimeOfDay.Night;
            m_defaultSongType = SongType.Night_A;

            disableForceDrawLayerObjs = true;
        }

        public override IEnumerable<object> LoadContent()
        {
            GraphicsDevice device = Camera.GraphicsDevice;
            m_heatWaveRT = new RenderTarget2D(device, 960, 540, false, device.PresentationParameters.BackBufferFormat, device.PresentationParameters.DepthStencilFormat, device.PresentationParameters.MultiSampleCount, RenderTargetUsage.PreserveContents);

            foreach (var item in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            // The loop overwrites on every match, so the highest matching index wins; ID 2 at
            // indices 1 and 4 gives 4.
            for (int i = 0; i < gameLayerIndex; i++)
            {
                LayerList layer = m_layerArray[i];
                if (layer.layerID == 2)
                {
                    m_lastLayerIndex = i;
                }
            }
        }

        public override void OnEnter()
        {
            m_rainSFX = GameController.soundManager.PlayEvent("event:/SFX/Environments/Rain/sfx_env_rain", null, false, false);
            base.OnEnter();
        }

        public override void OnExit()
        {
            // Fades the rain out here; Dispose stops the same handle immediately.
            GameController.soundManager.StopEvent(m_rainSFX, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            base.OnExit();
        }

        protected override void DrawStaticObjs(int startLayerIndex, int endLayerIndex, float elapsedSeconds, LayerList[] layers = null)
        {
            // Remembers how many slots the previous call filled so the loop at the end can null
            // any this call left unused.
            int lastArrayCount = m_singleLayerArray_count;
            m_singleLayerArray_count = 0;

            Camera2D camera = this.Camera;
            float x = camera.RelTopLeftCorner.X - m_cameraStartingPos.X;
            float y = camera.RelTopLeftCorner.Y - m_cameraStartingPos.Y;
            Vector3 waveValues = new Vector3(0, 0, camera.Zoom);
            // Captured so it can be restored after each offscreen pass.
            RenderTarget2D currentRT = camera.currentRenderTarget;
            // Reflections are only drawn when the background array is the one being drawn.
            bool isBGFlag = layers == m_bgLayerArray;

            if (layers != null)
            {
                int heatWaveLayerIndex = 0; int boundaryLayerIndex = 0;

                // Finds the last layer with ID 2 and the last with ID 37 in the requested range; 0
                // means not found, so a match at index 0 counts as absent.
                for (int index = startLayerIndex; index <= endLayerIndex; index++)
                {
                    LayerList listLayer = layers[index];
                    if (listLayer.layerID == 2)
                    {
                        heatWaveLayerIndex = index;
                    }
                    if (listLayer.layerID == 37)
                    {
                        boundaryLayerIndex = index;
                    }
                }

                Game.shaderManager.SetHeatWaveProperties(200f, 10f, 0.001f, false);

                // If the heat wave layer is drawn this frame.
                if (heatWaveLayerIndex > 0)
                {
                    // Layers before the boundary are drawn normally, starting from 0 rather than
                    // startLayerIndex.
                    if (boundaryLayerIndex > 0)
                    {
                        camera.GraphicsDevice.SetRenderTarget(currentRT);

                        base.DrawStaticObjs(0, boundaryLayerIndex - 1, elapsedSeconds, layers);
                    }

                    // Every layer from the boundary up to, but not including, the ID 2 layer goes
                    // through the shader; with no boundary found this starts at 0.
                    for (int index = boundaryLayerIndex; index <= heatWaveLayerIndex - 1; index++)
                    {
                        LayerList listLayer = layers[index];
                        m_singleLayerArray[0] = listLayer;
                        m_singleLayerArray_count = 1;
                        // Offset is camera travel since the start, scaled by how much the layer
                        // moves with the camera and normalized to the target size; x = 480 with
                        // parallaxX = 0.5 gives 480 * 0.5 / 960 = 0.25. Z carries the zoom.
                        waveValues.X = x * (1 - listLayer.parallaxX) / 960f;
                        waveValues.Y = y * (1 - listLayer.parallaxY) / 540f;
                        Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(waveValues);
                        camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                        camera.GraphicsDevice.Clear(Color.Transparent);
                        base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);
                        // Draw reflections.
                        if (isBGFlag == true && index == boundaryLayerIndex)
                        {
                            DrawReflections(elapsedSeconds);
                        }
                        // Switches back before compositing, since the offscreen target cannot be
                        // drawn while it is still the bound target.
                        camera.GraphicsDevice.SetRenderTarget(currentRT);
                        // The shader is enabled only around this one draw and turned off again, so
                        // later drawing is unaffected.
                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);
                        camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader);
                        camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);
                        camera.End();
                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, false);
                    }

                    // The ID 2 layer itself and everything after it are drawn without distortion.
                    if (heatWaveLayerIndex <= endLayerIndex)
                    {
                        base.DrawStaticObjs(heatWaveLayerIndex, endLayerIndex, elapsedSeconds, layers);
                    }
                }
                else
                {
                    base.DrawStaticObjs(startLayerIndex, endLayerIndex, elapsedSeconds, layers);
                }
            }
            else if (startLayerIndex <= m_lastLayerIndex && SaveManager.configFile.disableEffects == false)
            {
                int heatWaveLayerIndex = 0;

                // Picks the last layer to distort: the range end if it stops before the recorded
                // layer, else the layer just before it. With m_lastLayerIndex = 5 and
                // endLayerIndex 8, layers 0..4 are distorted and 5..8 drawn plainly; with
                // endLayerIndex 3, layers 0..3 are distorted. If m_lastLayerIndex is 0 this
                // becomes -1 and nothing is distorted.
                if (endLayerIndex < m_lastLayerIndex)
                {
                    heatWaveLayerIndex = endLayerIndex;
                }
                else
                {
                    heatWaveLayerIndex = m_lastLayerIndex - 1;
                }

                // Starts at 0 regardless of startLayerIndex.
                for (int index = 0; index <= heatWaveLayerIndex; index++)
                {
                    LayerList listLayer = m_layerArray[index];
                    m_singleLayerArray[0] = listLayer;
                    m_singleLayerArray_count = 1;
                    waveValues.X = x * (1 - listLayer.parallaxX) / 960f;
                    waveValues.Y = y * (1 - listLayer.parallaxY) / 540f;
                    Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(waveValues);
                    camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                    camera.GraphicsDevice.Clear(Color.Transparent);
                    base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);
                    camera.GraphicsDevice.SetRenderTarget(currentRT);
                    Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);
                    camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader);
                    camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);
                    camera.End();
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

            for (int i = m_singleLayerArray_count; i < lastArrayCount; i++)
            {
                m_singleLayerArray[i] = null;
            }
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                // Slots are nulled before the array reference is dropped, and the rain is stopped
                // immediately rather than faded.
                m_heatWaveRT.Dispose();
                m_heatWaveRT = null;

                for (int i = 0; i < m_singleLayerArray_count; i++)
                {
                    m_singleLayerArray[i] = null;
                }
                m_singleLayerArray_count = 0;
                m_singleLayerArray = null;

                GameController.soundManager.StopEvent(m_rainSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_rainSFX = null;

                base.Dispose();
            }
        }
    }
}
