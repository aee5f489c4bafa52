/*
 * Owns the game's effects and switches them on and off around sprite drawing. The effects fall
 * into two groups. Standalone effects (HSV, darkness, mask, invert mask, occlusion) are enabled
 * through Begin and disabled through End, which tracks the latest one in m_currentShaderType.
 * Features of one shared global effect (colour swap, fill, overlay, blend overlay, heat wave) are
 * switched independently through ToggleGlobalShader and recorded in m_shaderList. Setters write a
 * parameter only when its value changes, and re-apply a pass only if the matching effect or
 * feature is live. LoadContent must be fully enumerated before any setter, Update or Begin call,
 * since those dereference the effects it loads, and Gaussian blur has its own Begin/End pair that
 * saves and restores the camera's batch settings.
 */
using JalmeVik;
using CDGCore;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class ShaderManager
    {
        #region Private Fields
        /// <summary>
        /// Single effect behind every global feature; the setters write its colour and wave
        /// parameters, ToggleGlobalShader writes its enable_* flags, and Update writes elapsedTime
        /// into it each unpaused frame.
        /// </summary>
        private Effect m_globalShader;

        //HSV Shader
        private bool m_hsvShaderEnabled;
        /// <summary>
        /// Last hue, saturation, contrast and brightness sent, in X, Y, Z, W order, compared by
        /// SetHSVProperties to skip unchanged writes.
        /// </summary>
        Vector4 m_hsvShaderProperties;
        /// <summary>
        /// Starts at 0, so a first SetHSVShaderOpacity(0) writes nothing to the effect.
        /// </summary>
        float m_hsvShaderOpacity;
        private Effect m_hsvShader;

        //Darkness Shader
        private bool m_darknessShaderEnabled;
        public Effect m_darknessShader;
        float m_darknessOpacity;
       
        //Gaussian Blur Shader
        public GaussianBlur m_gaussianBlur;
        /// <summary>
        /// Guards BeginGaussianBlur and EndGaussianBlur so each runs its work only once per
        /// pairing.
        /// </summary>
        private bool m_gaussianBlurEnabled;

        //Mask Shader
        private bool m_maskShaderEnabled;
        private Effect m_maskShader;

        //Invert Mask Shader
        private bool m_invertMaskShaderEnabled;
        private Effect m_invertMaskShader;

        //Occlusion Shader
        private bool m_occlusionEnabled;
        private Effect m_occlusionShader;

        /// <summary>
        /// Created in LoadContent with PreserveContents, so whatever CloneScreen copies into it
        /// keeps its pixels after another target is set.
        /// </summary>
        private RenderTarget2D m_spareRT;
        private GameController m_game;

        //Stored variables:
        private ShaderType m_currentShaderType;
        /// <summary>
        /// Captured by Begin and BeginGaussianBlur; only EndGaussianBlur reads them back, while End
        /// rebuilds the batch from the camera's current values instead.
        /// </summary>
        private Nullable<Matrix> m_storedMatrix;
        private Nullable<SpriteSortMode> m_storedSortMode;
        private SamplerState m_storedSampler;
        private Effect m_storedEffect;
        #endregion
        #region Public Fields
        /// <summary>
        /// Stops all shaders from updating their values (freezes screen)
        /// </summary>
        public bool pauseShader { get; set; }
        /// <summary>
        /// True only for types added through ToggleGlobalShader; effects started with Begin never
        /// enter m_shaderList, so this returns false for them.
        /// </summary>
        public bool IsShaderActive(ShaderType shaderType)
        {
            return m_shaderList.Contains(shaderType);
        }
        /// <summary>
        /// The type last passed to Begin, reset to None by End; toggling global features does not
        /// change it.
        /// </summary>
        public ShaderType currentShaderType
        {
            get { return m_currentShaderType; }
        }
        public RenderTarget2D spareRT
        {
            get { return m_spareRT; }
        }
        #endregion

        #region SetShaders

        /// <summary>
        /// Packs the four values into a Vector4 so one comparison with the cache decides whether
        /// any parameter is written; for example, repeating (0, 1, 0, 0) right after LoadContent
        /// writes nothing.
        /// </summary>
        public void SetHSVProperties(float hue, float saturation, float contrast, float brightness)
        {
            Vector4 values = new Vector4(hue, saturation, contrast, brightness);
            if (values != m_hsvShaderProperties)
            {
                m_hsvShaderProperties = values;
                m_hsvShader.Parameters["hue"].SetValue(hue);
                m_hsvShader.Parameters["saturation"].SetValue(saturation);
                m_hsvShader.Parameters["contrast"].SetValue(contrast);
                m_hsvShader.Parameters["brightness"].SetValue(brightness);
                // Applying while HSV is running makes the new values reach the draws that follow;
                // when it is off, the values wait in the effect until Begin applies the pass.
                if (m_hsvShaderEnabled) m_hsvShader.CurrentTechnique.Passes[0].Apply();
            }
        }

        public Vector4 GetHSVProperties()
        {
            return m_hsvShaderProperties;
        }

        public float GetHSVOpacity()
        {
            return m_hsvShaderOpacity;
        }

        /// <summary>
        /// Same cache-then-apply rule as SetHSVProperties, keyed on the opacity alone.
        /// </summary>
        public void SetHSVShaderOpacity(float opacity)
        {
            if (m_hsvShaderOpacity != opacity)
            {
                m_hsvShaderOpacity = opacity;
                m_hsvShader.Parameters["opacity"].SetValue(opacity);
                if (m_hsvShaderEnabled) m_hsvShader.CurrentTechnique.Passes[0].Apply();
            }
        }

        #endregion
        #region Colour Manipulation Effects

        private Color m_colourFillShaderColor;
        private Color m_colourOverlayColor;
        private Color m_blendOverlayColor;
        private Color m_colourSwapIn;
        private Color m_colourSwapOut;

        /// <summary>
        /// Compares each colour separately and writes only the one that changed, while changed
        /// makes sure the pass is re-applied at most once. Example: same swap-in, new swap-out
        /// writes only colour_swap_out and applies once if ColourSwap is in m_shaderList.
        /// </summary>
        public void SetColourSwapShader(Color swapInColour, Color swapOutColour)
        {
            bool changed = false;
            if (m_colourSwapIn != swapInColour)
            {
                changed = true;
                m_colourSwapIn = swapInColour;
                m_globalShader.Parameters["colour_swap_in"].SetValue(m_colourSwapIn.ToVector4());
            }
            if (m_colourSwapOut != swapOutColour)
            {
                changed = true;
                m_colourSwapOut = swapOutColour;
                m_globalShader.Parameters["colour_swap_out"].SetValue(m_colourSwapOut.ToVector4());
            }

            // When ColourSwap is off the new colours only sit in the effect; they are used once
            // the feature is toggled on and the pass is applied.
            if (changed && IsShaderActive(ShaderType.ColourSwap))
            {
                UpdateGlobalShader();
            }
        }

        /// <summary>
        /// Follows the same rule as the other colour setters: write on change, apply only if
        /// ColourFill is in m_shaderList.
        /// </summary>
        public void SetColourFillShaderColour(Color color)
        {
            if (m_colourFillShaderColor != color)
            {
                m_colourFillShaderColor = color;
                m_globalShader.Parameters["colourFill"].SetValue(color.ToVector4());
                if (IsShaderActive(ShaderType.ColourFill)) UpdateGlobalShader();
            }
        }
        /// <summary>
        /// Darkness is a standalone effect, so whether to apply is decided by its own enabled flag
        /// rather than by m_shaderList.
        /// </summary>
        public void SetDarknessOpacity(float opacity)
        {
            if (m_darknessOpacity != opacity)
            {
                m_darknessOpacity = opacity;
                m_darknessShader.Parameters["opacity"].SetValue(opacity);
                if (m_darknessShaderEnabled) m_darknessShader.CurrentTechnique.Passes[0].Apply();
            }
        }

        public void SetColourOverlayColour(Color color)
        {
            if (m_colourOverlayColor != color)
            {
                m_colourOverlayColor = color;
                m_globalShader.Parameters["colourOverlay"].SetValue(color.ToVector4());
                if(IsShaderActive(ShaderType.ColourOverlay)) UpdateGlobalShader();
            }
        }

        public void SetBlendOverlayColour(Color color)
        {
            if (m_blendOverlayColor != color)
            {
                m_blendOverlayColor = color;
                m_globalShader.Parameters["blendOverlay"].SetValue(color.ToVector4());
                if (IsShaderActive(ShaderType.BlendOverlay)) UpdateGlobalShader();
            }
        }

        #endregion

        #region Post-Processing Effects

        /// <summary>
        /// Width, speed and height factors in X, Y, Z; the vertical flag is not part of this cache.
        /// </summary>
        private Vector3 m_heatWaveProperties;
        /// <summary>
        /// Seconds accumulated by Update while pauseShader is false; never reset here.
        /// </summary>
        private float m_heatWaveElapsedSeconds;

        public void SetHeatWaveProperties(float widthFactor, float speedFactor, float heightFactor, bool verticalWave)
        {
            Vector3 values = new Vector3(widthFactor, speedFactor, heightFactor);
            // Because verticalWave is outside the comparison, a call that changes only the
            // direction with the same three factors writes nothing, including vert_heat_wave.
            if (m_heatWaveProperties != values)
            {
                m_heatWaveProperties = values;
                m_globalShader.Parameters["widthFactor"].SetValue(widthFactor);
                m_globalShader.Parameters["speedFactor"].SetValue(speedFactor);
                m_globalShader.Parameters["heightFactor"].SetValue(heightFactor);
                m_globalShader.Parameters["vert_heat_wave"].SetValue(verticalWave);
                if (IsShaderActive(ShaderType.HeatWave)) UpdateGlobalShader();
            }
        }

        #endregion

        /// <summary>
        /// Global features currently on; ToggleGlobalShader keeps at most one entry per type.
        /// </summary>
        private List<ShaderType> m_shaderList;
        #region Get Shaders
        /// <summary>
        /// Maps a type to the effect instance that implements it; all five global features share
        /// m_globalShader. Gaussian, None and any type without a case give null.
        /// </summary>
        public Effect GetShader(ShaderType shaderType)
        {
            switch(shaderType)
            {
                case ShaderType.ColourSwap: return m_globalShader;
                case ShaderType.ColourFill: return m_globalShader;
                case ShaderType.ColourOverlay: return m_globalShader;
                case ShaderType.Darkness: return m_darknessShader;
                case ShaderType.HSV: return m_hsvShader;
                case ShaderType.MagentaMask: return m_maskShader;
                case ShaderType.Occlusion: return m_occlusionShader;
                case ShaderType.BlendOverlay: return m_globalShader;
                case ShaderType.HeatWave: return m_globalShader;
                case ShaderType.InvertMask: return m_invertMaskShader;
            }

            return null;
        }

        /// <summary>
        /// After End the current type is None, so this returns null until the next Begin.
        /// </summary>
        public Effect GetCurrentShader()
        {
            return GetShader(m_currentShaderType);
        }

        public Effect globalShader
        {
            get
            {
                return m_globalShader;
            }
        }
        #endregion

        #region Initialization

        /// <summary>
        /// Only stores the game and creates the list; every effect stays null until LoadContent has
        /// been enumerated.
        /// </summary>
        public ShaderManager(GameController game)
        {
            m_game = game;
            m_shaderList = new List<ShaderType>();
        }

        /// <summary>
        /// Iterator that yields null between load steps so the caller can spread loading over
        /// several frames. Nothing runs until it is enumerated, and the final HSV cache assignment
        /// runs only if enumeration reaches the end.
        /// </summary>
        public IEnumerable<object> LoadContent()
        {
            // The spare target is 960 by 540 and copies the back buffer's surface format, depth
            // format and multisample count from the device.
            m_spareRT = new RenderTarget2D(m_game.GraphicsDevice, 960, 540, false, m_game.GraphicsDevice.PresentationParameters.BackBufferFormat, m_game.GraphicsDevice.PresentationParameters.DepthStencilFormat, m_game.GraphicsDevice.PresentationParameters.MultiSampleCount, RenderTargetUsage.PreserveContents);
            yield return null;
            m_hsvShader = m_game.nonDisposableContent.Load<Effect>(@"Shaders//HSVShader");
            yield return null;
            m_darknessShader = m_game.nonDisposableContent.Load<Effect>(@"Shaders//DarknessShader");
            yield return null;
            m_maskShader = m_game.nonDisposableContent.Load<Effect>(@"Shaders//MagentaMaskShader");
            yield return null;
            m_invertMaskShader = m_game.nonDisposableContent.Load<Effect>(@"Shaders//InvertMaskShader");
            yield return null;
            m_occlusionShader = m_game.nonDisposableContent.Load<Effect>(@"Shaders//OcclusionShader");
            yield return null;
            m_globalShader = m_game.nonDisposableContent.Load<Effect>(@"Shaders//GlobalShader");
            yield return null;
            // The blur helper is built at the same 960 by 540 size as the spare target.
            m_gaussianBlur = new GaussianBlur(m_game, 960, 540, @"Shaders//GaussianBlur");
            yield return null;
            // Amount and Radius are assigned first; ComputeKernel and then ComputeOffsets are
            // called afterwards, each in its own loading step.
            m_gaussianBlur.Amount = 2f;
            m_gaussianBlur.Radius = 7;
            m_gaussianBlur.ComputeKernel();
            yield return null;
            m_gaussianBlur.ComputeOffsets();
            yield return null;
            // Saturation 1 with the rest 0 is written only to the cache, not to the effect, so
            // SetHSVProperties(0, 1, 0, 0) afterwards sends nothing.
            m_hsvShaderProperties = new Vector4(0, 1, 0, 0);
        }

        /// <summary>
        /// Copies the camera's current render target into m_spareRT by drawing it at the origin
        /// with a White tint, which leaves the colours unchanged. This works only through the
        /// camera's own Begin/Draw/End calls.
        /// </summary>
        public void CloneScreen(Camera2D camera)
        {
            RenderTarget2D source = camera.currentRenderTarget;
            camera.GraphicsDevice.SetRenderTarget(m_spareRT);
            camera.Begin();
            camera.Draw(source, Vector2.Zero, Color.White);
            camera.End();
            // Puts the camera's own target back so later draws land there instead of in the spare
            // target.
            camera.GraphicsDevice.SetRenderTarget(source);
        }
        #endregion
        #region Update

        /// <summary>
        /// Advances the heat-wave clock and writes it into elapsedTime; for example, three frames
        /// of 0.016 give 0.048. The value reaches the GPU at the next Apply of the global pass.
        /// While pauseShader is true the clock and parameter stay frozen.
        /// </summary>
        public void Update(float elapsedSeconds)
        {
            if (!pauseShader)
            {
                m_heatWaveElapsedSeconds += elapsedSeconds;
                m_globalShader.Parameters["elapsedTime"].SetValue(m_heatWaveElapsedSeconds);
            }
        }

        #endregion

        #region Base Shaders (Begin/End)

        /// <summary>
        /// Records the camera's matrix, sampler and sort mode and the requested type, then enables
        /// the standalone effect by setting its enable flag and applying its pass. Global feature
        /// types throw because they must go through ToggleGlobalShader. Types without a case, such
        /// as HeatWave or None, only change m_currentShaderType. A second Begin overwrites the
        /// type, so End disables only the latest.
        /// </summary>
        public void Begin(ShaderType shaderType)
        {
            m_storedMatrix = m_game.Camera.currentMatrix;
            m_storedSampler = m_game.Camera.currentSamplerState;
            m_storedSortMode = m_game.Camera.currentSortMode;
            m_currentShaderType = shaderType;

            switch (shaderType)
            {
                // Mask and invert mask ignore a repeated Begin silently, whereas HSV, darkness and
                // occlusion log it.
                case(ShaderType.MagentaMask):
                    if (!m_maskShaderEnabled)
                    {
                        m_maskShaderEnabled = true;
                        m_maskShader.Parameters["enable"].SetValue(true);
                        m_maskShader.CurrentTechnique.Passes[0].Apply();
                    }
                    break;

                case (ShaderType.InvertMask):
                    if (!m_invertMaskShaderEnabled)
                    {
                        m_invertMaskShaderEnabled = true;
                        m_invertMaskShader.Parameters["enable"].SetValue(true);
                        m_invertMaskShader.CurrentTechnique.Passes[0].Apply();
                    }
                    break;

                case(ShaderType.ColourFill):
                case (ShaderType.ColourOverlay):
                case (ShaderType.BlendOverlay):
                case (ShaderType.ColourSwap):
                    // Fill, overlay, blend overlay and swap live inside m_globalShader and are
                    // switched by ToggleGlobalShader, never by Begin.
                    throw new Exception("use global shader");
                case (ShaderType.HSV):
                    if (!m_hsvShaderEnabled)
                    {
                        m_hsvShaderEnabled = true;
                        m_hsvShader.Parameters["enable"].SetValue(true);
                        m_hsvShader.CurrentTechnique.Passes[0].Apply();
                    }
                    else Console.WriteLine("Cannot enable HSVShader as it is already running.");
                    break;
                case(ShaderType.Darkness):
                    if (!m_darknessShaderEnabled)
                    {
                        m_darknessShaderEnabled = true;
                        m_darknessShader.Parameters["enable"].SetValue(true);
                        m_darknessShader.CurrentTechnique.Passes[0].Apply();
                    }
                    else Console.WriteLine("Cannot enable WhiteMask shader as it is already running.");
                    break;
                case (ShaderType.Gaussian):
                    Console.WriteLine("Cannot enable Gaussian Blur using Begin(). Call BeginGaussianBlur() instead.");
                    break;
                case (ShaderType.Occlusion):
                    if (!m_occlusionEnabled)
                    {
                        m_occlusionEnabled = true;
                        m_occlusionShader.Parameters["enable"].SetValue(true);
                        m_occlusionShader.CurrentTechnique.Passes[0].Apply();
                    }
                    else Console.WriteLine("Cannot enable Occlusion shader as it is already running.");
                    break;
                
            }
        }

        /// <summary>
        /// Restarts a running Deferred batch so sprites queued while the effect was on are drawn
        /// before the effect is switched off. It then disables the effect named by
        /// m_currentShaderType and clears the type. The restarted batch uses AlphaBlend and no
        /// effect, with the camera's sort mode, sampler and matrix.
        /// </summary>
        public void End()
        {
            Camera2D camera = m_game.Camera;
            Nullable<SpriteSortMode> sortMode = camera.currentSortMode;
            // Only a begun Deferred batch is restarted; a null sort mode or any other mode leaves
            // the batch untouched.
            if (sortMode != null && sortMode.Value == SpriteSortMode.Deferred && camera.beginCalled)
            {
                camera.End();
                // Picks the Begin overload by whether the camera has a matrix, so an unset matrix
                // is not passed on.
                Nullable<Matrix> currentMatrix = m_game.Camera.currentMatrix;
                if (currentMatrix != null)
                    m_game.Camera.Begin(m_game.Camera.currentSortMode.Value, BlendState.AlphaBlend, m_game.Camera.currentSamplerState, null, null, null, m_game.Camera.currentMatrix.Value);
                else
                    m_game.Camera.Begin(m_game.Camera.currentSortMode.Value, BlendState.AlphaBlend, m_game.Camera.currentSamplerState, null, null, null);
            }

            switch(m_currentShaderType)
            {
                case (ShaderType.InvertMask):
                    if (m_invertMaskShaderEnabled)
                    {
                        m_invertMaskShaderEnabled = false;
                        m_invertMaskShader.Parameters["enable"].SetValue(false);
                        m_invertMaskShader.CurrentTechnique.Passes[0].Apply();
                    }
                    else Console.WriteLine("Cannot disable Invert Mask shader as it is not running.");
                    break;

                case (ShaderType.MagentaMask):
                    if (m_maskShaderEnabled)
                    {
                        m_maskShaderEnabled = false;
                        m_maskShader.Parameters["enable"].SetValue(false);
                        m_maskShader.CurrentTechnique.Passes[0].Apply();
                    }
                    else Console.WriteLine("Cannot disable Mask shader as it is not running.");
                    break;

                case (ShaderType.ColourFill):
                case (ShaderType.ColourOverlay):
                case (ShaderType.BlendOverlay):
                case (ShaderType.ColourSwap):
                    // Same rule as in Begin: global feature types are turned off through
                    // ToggleGlobalShader.
                    throw new Exception("use global shader");
                case (ShaderType.HSV):
                    if (m_hsvShaderEnabled)
                    {
                        m_hsvShaderEnabled = false;
                        m_hsvShader.Parameters["enable"].SetValue(false);
                        m_hsvShader.CurrentTechnique.Passes[0].Apply();
                    }
                    else Console.WriteLine("Cannot disable HSVShader as it is not running.");
                    break;
                case (ShaderType.Darkness):
                    if (m_darknessShaderEnabled)
                    {
                        m_darknessShaderEnabled = false;
                        m_darknessShader.Parameters["enable"].SetValue(false);
                        m_darknessShader.CurrentTechnique.Passes[0].Apply();
                    }
                    else Console.WriteLine("Cannot disable WhiteMask Shader as it is not running.");
                    break;
                case(ShaderType.Gaussian):
                    Console.WriteLine("Cannot disable Gaussian Blur using End(). Call EndGaussianBlur() instead.");
                    break;
                case (ShaderType.Occlusion):
                    if (m_occlusionEnabled)
                    {
                        m_occlusionEnabled = false;
                        m_occlusionShader.Parameters["enable"].SetValue(false);
                        m_occlusionShader.CurrentTechnique.Passes[0].Apply();
                    }
                    else Console.WriteLine("Cannot disable Occlusion Shader as it is not running.");
                    break;
            }

            // Cleared even when a case only logged, so a mismatched End still leaves no current
            // type.
            m_currentShaderType = ShaderType.None;
        }

        #endregion
        #region Gaussian Blur

        /// <summary>
        /// Saves the camera's matrix, sampler, sort mode and effect for EndGaussianBlur, then lets
        /// GaussianBlur.Begin take over the camera with the saved effect. A repeated call still
        /// overwrites the saved values but does not start the blur again.
        /// </summary>
        public void BeginGaussianBlur()
        {
            m_storedMatrix = m_game.Camera.currentMatrix;
            m_storedSampler = m_game.Camera.currentSamplerState;
            m_storedSortMode = m_game.Camera.currentSortMode;
            m_storedEffect = m_game.Camera.currentEffect;
            if (!m_gaussianBlurEnabled)
            {
                m_gaussianBlurEnabled = true;
                m_gaussianBlur.Begin(m_game.Camera, m_storedEffect);
            }                
            else Console.WriteLine("Cannot enable Gaussian Blur shader as it is already running.");
        }

        /// <summary>
        /// Lets GaussianBlur finish, ends the camera batch and restarts it with the saved sort
        /// mode, sampler, effect and matrix under AlphaBlend. BeginGaussianBlur must have stored a
        /// non-null sort mode, since its Value is read here.
        /// </summary>
        public void EndGaussianBlur()
        {
            if(m_gaussianBlurEnabled)
            {
                m_gaussianBlurEnabled = false;
                m_gaussianBlur.End(m_game.Camera);
                m_game.Camera.End();
                if (m_storedMatrix != null)
                    m_game.Camera.Begin(m_storedSortMode.Value, BlendState.AlphaBlend, m_storedSampler, null, null, m_storedEffect, m_storedMatrix.Value);
                else
                    m_game.Camera.Begin(m_storedSortMode.Value, BlendState.AlphaBlend, m_storedSampler, null, null, m_storedEffect);
            }
            else Console.WriteLine("Cannot disable Gaussian Blur shader as it is not running.");
        }

        #endregion

        #region Global Shader

        /// <summary>
        /// Adds or removes the type in m_shaderList and returns after logging when it is already in
        /// the requested state, for example a second ToggleGlobalShader(HeatWave, true). Otherwise
        /// it sets the matching enable_* flag. Types without a case, such as HSV, are still added
        /// to the list but set no parameter. The pass is applied at once only when the camera batch
        /// is Immediate.
        /// </summary>
        public void ToggleGlobalShader(ShaderType shaderType, bool value)
        {
            if (value && !m_shaderList.Contains(shaderType)) m_shaderList.Add(shaderType);
            else if (!value && m_shaderList.Contains(shaderType)) m_shaderList.Remove(shaderType);
            else
            {
                Console.WriteLine("Cannot toggle shader: " + shaderType + " to value: " + value + ". Shader already set to that value."); //DEBUG
                return;
            }

            switch (shaderType)
            {
                case ShaderType.BlendOverlay:
                    globalShader.Parameters["enable_blend_overlay"].SetValue(value);
                    break;
                case ShaderType.ColourOverlay:
                    globalShader.Parameters["enable_colour_overlay"].SetValue(value);
                    break;
                case ShaderType.ColourFill:
                    globalShader.Parameters["enable_colour_fill"].SetValue(value);
                    break;
                case ShaderType.HeatWave:
                    globalShader.Parameters["enable_heat_wave"].SetValue(value);
                    break;
                case ShaderType.ColourSwap:
                    globalShader.Parameters["enable_colour_swap"].SetValue(value);
                    break;
            }


            // A null sort mode counts as Deferred, so with no batch information the flag waits in
            // the effect until its pass is next applied.
            SpriteSortMode currentSortMode = SpriteSortMode.Deferred;
            if (m_game.Camera.currentSortMode != null)
                currentSortMode = m_game.Camera.currentSortMode.Value;

            if (currentSortMode == SpriteSortMode.Immediate)
                UpdateGlobalShader();
        }

        /// <summary>
        /// Applies the first pass of the global effect's current technique, sending every parameter
        /// set so far to the device; the setters call it only when their feature is in
        /// m_shaderList.
        /// </summary>
        public void UpdateGlobalShader()
        {
            m_globalShader.CurrentTechnique.Passes[0].Apply();
        }
        #endregion
    }
}
