/*
 * Renders a base camp in which every layer in front of the ground layer is drawn through a
 * heat-wave shader, one layer at a time. Each of those layers is put alone into a one-slot list
 * and drawn into an off-screen 960x540 target. That target is then composited back onto the
 * original render target with the heat-wave shader switched on. Initialize must run before
 * drawing, because it finds the ground layer index that the draw path uses when no explicit layer
 * list is passed. The camp fire's sound is replaced by a fan event attached to the camp fire
 * object.
 */
using System.Collections.Generic;
using JalmeVik;
using cs.Blit;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    class Camp_W03 : Camp_Base
    {
        /// <summary>
        /// Index of the first layer with layerID 2, found in Initialize. It stays 0 when no such
        /// layer exists below gameLayerIndex, in which case no layer gets the heat-wave pass.
        /// </summary>
        private int m_groundLayerIndex = 0;
        /// <summary>
        /// Off-screen target that each heat-wave layer is drawn into before it is composited. It
        /// uses the back buffer's format, depth and multisample settings so the copy matches the
        /// screen.
        /// </summary>
        private RenderTarget2D m_heatWaveRT;

        /// <summary>
        /// Scratch list handed to the base drawer so that it sees exactly one layer. The draw path
        /// shown only ever fills slot 0.
        /// </summary>
        private LayerList[] m_singleLayerArray;
        private int m_singleLayerArray_count = 0;

        public Camp_W03(GameController game) : base(game)
        {
            m_singleLayerArray = new LayerList[256];
            m_singleLayerArray_count = 0;

            m_defaultSongType = SongType.World3_BaseCamp;

            // Tint used by the base class for screen fades in this camp.
            globalFadeColour = new Color(190, 110, 0);
        }

        public override IEnumerable<object> LoadContent()
        {
            GraphicsDevice graphicsDevice = Camera.GraphicsDevice;
            // PreserveContents keeps the target's pixels when other targets are bound; it is
            // cleared explicitly before each layer anyway.
            m_heatWaveRT = new RenderTarget2D(graphicsDevice, 960, 540, false, 
                graphicsDevice.PresentationParameters.BackBufferFormat, graphicsDevice.PresentationParameters.DepthStencilFormat, 
                graphicsDevice.PresentationParameters.MultiSampleCount, RenderTargetUsage.PreserveContents);

            // Loading is driven as a coroutine: one null is yielded per base step so the caller
            // can spread loading across frames.
            foreach (var item in base.LoadContent())
            {
                yield return null;
            }

            m_warmongerGenericDialogue = new Dialogue_HintAllCampsNoClue_01();
        }

        public override void Initialize()
        {
            base.Initialize();

            // NOTE: Manually loop through instead of using cached var to get in the earliest layer index.
            for (int i = 0; i < gameLayerIndex; i++)
            {
                LayerList layerList = m_layerArray[i];
                if (layerList.layerID == 2)
                {
                    m_groundLayerIndex = i;
                    break;
                }
            }

            // Camp fire animation and shadow tuning for this camp; set after base.Initialize so
            // these values are the ones left in place.
            m_campFire.AnimationSpeed = 0.033333335f;
            m_campFire.hasShadow = true;
            m_campFire.shadowWidth = 60f;
            m_campFire.shadowYOffset = 8f;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            m_spriteList[3].PlayAnimation("OffStart", "OffEnd", true, false);
        }

        public override void PlayCampfire()
        {
            // The previous camp fire event is stopped immediately before the new fan event is
            // stored in m_campfireEvent.
            StopCampfire(FMOD.Studio.STOP_MODE.IMMEDIATE);
            m_campfireEvent = GameController.soundManager.PlayEvent("event:/SFX/Props/Fan/sfx_prop_fan", m_campFire, false, false);
        }

        /// <summary>
        /// With an explicit layers array, the ground layer is searched within [startLayerIndex,
        /// endLayerIndex). Without one, the cached m_groundLayerIndex is used. Layers before the
        /// ground index get the per-layer heat-wave pass, and the rest go straight to the base
        /// drawer.
        /// </summary>
        protected override void DrawStaticObjs(int startLayerIndex, int endLayerIndex, float elapsedSeconds, LayerList[] layers = null)
        {
            // Remembered so the tail loop can null any scratch slots past the count left at the
            // end of this call.
            int prevLayerArray_count = m_singleLayerArray_count;
            // The caller's target, restored after each off-screen pass so later drawing lands
            // where it expects.
            RenderTarget2D orig = Camera.currentRenderTarget;

            if (layers != null)
            {
                int groundLayerIndex = 0;
                for (int i = startLayerIndex; i < endLayerIndex; i++)
                {
                    LayerList layerList = layers[i];
                    if (layerList.layerID == 2)
                    {
                        groundLayerIndex = i;
                        break;
                    }
                }
                
                // Heat-wave settings are applied once per call, before any layer pass uses the
                // shader.
                Game.shaderManager.SetHeatWaveProperties(200, 10, 0.001f, false);
                
                // A ground index of 0 means either no ground layer was found or it is the first
                // layer; both fall through to a plain base draw.
                if (groundLayerIndex > 0)
                {
                    for (int i = 0; i <= groundLayerIndex - 1; i++)
                    {
                        LayerList layerList = layers[i];
                        m_singleLayerArray[0] = layerList;
                        m_singleLayerArray_count = 1;

                        float parallaxX = layerList.parallaxX;
                        float parallaxY = layerList.parallaxY;
                        // Camera travel since the scene start, reduced by (1 - parallax) so the
                        // distortion moves with the layer. For example, travel of 480 px with
                        // parallax 0.5 gives 240, and 240 / 960 = 0.25 of the target width.
                        float cameraDisplacementX = Camera.RelTopLeftCorner.X - m_cameraStartingPos.X;
                        float cameraDisplacementY = Camera.RelTopLeftCorner.Y - m_cameraStartingPos.Y;
                        cameraDisplacementX *= (1 - parallaxX);
                        cameraDisplacementY *= (1 - parallaxY);

                        Vector3 waveOffset = new Vector3((cameraDisplacementX / 960f),
                            (cameraDisplacementY / 540f), Camera.Zoom);
                        Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(waveOffset);

                        Camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                        Camera.GraphicsDevice.Clear(Color.Transparent);
                        // The range 0,0 addresses slot 0 of the one-entry scratch array, which
                        // holds the current layer.
                        base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);
                        Camera.GraphicsDevice.SetRenderTarget(orig);

                        // The shader is enabled only around this single composite draw, so other
                        // drawing is not distorted.
                        Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);
                        Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader);
                        Camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);
                        Camera.End();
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
            else if (startLayerIndex <= m_groundLayerIndex)
            {
                // The number of leading layers that get the heat-wave pass. With ground at 4 and
                // endLayerIndex 2 it is 3 (layers 0 to 2), and the later base call is skipped.
                // With endLayerIndex 6 it is 4 (layers 0 to 3), and base then draws 4 to 6.
                int objBeforeGroundLayer = 0;
                if (endLayerIndex < m_groundLayerIndex)
                {
                    objBeforeGroundLayer = endLayerIndex + 1;
                }
                else
                {
                    objBeforeGroundLayer = m_groundLayerIndex;
                }

                for (int i = 0; i < objBeforeGroundLayer; i++)
                {
                    LayerList layerList = m_layerArray[i];
                    m_singleLayerArray[0] = layerList;
                    m_singleLayerArray_count = 1;

                    float parallaxX = layerList.parallaxX;
                    float parallaxY = layerList.parallaxY;
                    float cameraDisplacementX = Camera.RelTopLeftCorner.X - m_cameraStartingPos.X;
                    float cameraDisplacementY = Camera.RelTopLeftCorner.Y - m_cameraStartingPos.Y;
                    cameraDisplacementX *= (1 - parallaxX);
                    cameraDisplacementY *= (1 - parallaxY);

                    Vector3 waveOffset = new Vector3((cameraDisplacementX / 960f),
                        (cameraDisplacementY / 540f), Camera.Zoom);
                    Game.shaderManager.globalShader.Parameters["waveOffset"].SetValue(waveOffset);

                    Camera.GraphicsDevice.SetRenderTarget(m_heatWaveRT);
                    Camera.GraphicsDevice.Clear(Color.Transparent);
                    base.DrawStaticObjs(0, 0, elapsedSeconds, m_singleLayerArray);
                    Camera.GraphicsDevice.SetRenderTarget(orig);

                    Game.shaderManager.ToggleGlobalShader(ShaderType.HeatWave, true);
                    Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, Game.shaderManager.globalShader);
                    Camera.Draw(m_heatWaveRT, Vector2.Zero, Color.White);
                    Camera.End();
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

            // Nulls the slots from the current count up to the count recorded on entry.
            for (int i = m_singleLayerArray_count; i < prevLayerArray_count; i++)
            {
                m_singleLayerArray[i] = null;
            }
        }

        public override void Dispose()
        {
            // The IsDisposed guard makes repeated Dispose calls do nothing.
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
