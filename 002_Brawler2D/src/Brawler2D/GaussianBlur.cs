using System;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    /// <summary>
    /// A two pass gaussian blur: the scene is drawn into m_renderHolder, blurred across into m_renderHolder2 and down
    /// into the render target it was meant for, by the blur effect with the sample offsets (offsetsHoriz, then
    /// offsetsVert, through m_offsetParameters) and the kernel weights of Radius and Amount (the spread).
    /// The effect takes the parameters "offsets" and "weights", 2 * Radius + 1 each.
    /// </summary>
    public class GaussianBlur
    {
        private int m_width;
        private int m_height;
        private float[] m_kernel;
        private RenderTarget2D m_storedRenderTarget;

        public Effect effect;
        public RenderTarget2D m_renderHolder;
        public RenderTarget2D m_renderHolder2;
        public EffectParameter m_offsetParameters;
        public Vector2[] offsetsHoriz;
        public Vector2[] offsetsVert;

        public float Amount { get; set; }
        public int Radius { get; set; }

        public GaussianBlur(GameController game, int width, int height, string effectName)
        {
            m_width = width;
            m_height = height;
            effect = game.nonDisposableContent.Load<Effect>(effectName);
            m_offsetParameters = effect.Parameters["offsets"];

            GraphicsDevice graphicsDevice = game.GraphicsDevice;
            PresentationParameters pp = graphicsDevice.PresentationParameters;
            m_renderHolder = new RenderTarget2D(graphicsDevice, width, height, false, pp.BackBufferFormat, pp.DepthStencilFormat, pp.MultiSampleCount, RenderTargetUsage.PreserveContents);
            m_renderHolder2 = new RenderTarget2D(graphicsDevice, width, height, false, pp.BackBufferFormat, pp.DepthStencilFormat, pp.MultiSampleCount, RenderTargetUsage.PreserveContents);
        }

        /// <summary>The normalised weights of the 2 * Radius + 1 samples, on a gaussian curve of deviation Amount.</summary>
        public void ComputeKernel()
        {
            m_kernel = new float[Radius * 2 + 1];
            float total = 0;
            for (int i = -Radius; i <= Radius; i++)
            {
                float weight = (float)Math.Exp(-(i * i) / (2 * Amount * Amount));
                m_kernel[i + Radius] = weight;
                total += weight;
            }
            for (int i = 0; i < m_kernel.Length; i++)
            {
                m_kernel[i] /= total;
            }
            effect.Parameters["weights"].SetValue(m_kernel);
        }

        /// <summary>The texture coordinate offsets of the samples, a texel apart, across and down.</summary>
        public void ComputeOffsets()
        {
            offsetsHoriz = new Vector2[Radius * 2 + 1];
            offsetsVert = new Vector2[Radius * 2 + 1];
            for (int i = -Radius; i <= Radius; i++)
            {
                offsetsHoriz[i + Radius] = new Vector2(i / (float)m_width, 0);
                offsetsVert[i + Radius] = new Vector2(0, i / (float)m_height);
            }
        }

        /// <summary>Ends the camera's batch and has what is drawn next go to m_renderHolder, drawn with sceneEffect.</summary>
        public void Begin(Camera2D camera, Effect sceneEffect)
        {
            camera.End();
            m_storedRenderTarget = camera.currentRenderTarget;
            camera.GraphicsDevice.SetRenderTarget(m_renderHolder);
            camera.GraphicsDevice.Clear(Color.Transparent);
            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, sceneEffect);
        }

        /// <summary>
        /// Blurs what was drawn since Begin across, then down into the render target of before Begin, leaving the
        /// camera's batch of that last pass begun for the caller to end.
        /// </summary>
        public void End(Camera2D camera)
        {
            camera.End();

            camera.GraphicsDevice.SetRenderTarget(m_renderHolder2);
            camera.GraphicsDevice.Clear(Color.Transparent);
            m_offsetParameters.SetValue(offsetsHoriz);
            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, effect);
            camera.Draw(m_renderHolder, Vector2.Zero, Color.White);
            camera.End();

            camera.GraphicsDevice.SetRenderTarget(m_storedRenderTarget);
            m_offsetParameters.SetValue(offsetsVert);
            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, effect);
            camera.Draw(m_renderHolder2, Vector2.Zero, Color.White);
            m_storedRenderTarget = null;
        }
    }
}
