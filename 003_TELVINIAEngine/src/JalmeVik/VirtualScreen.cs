using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JalmeVik
{
    /// <summary>
    /// The fixed-size render target that the game draws into (BeginCapture/EndCapture), drawn scaled onto the window
    /// and letterboxed to keep its aspect. Window size changes are picked up on the next Update after PhysicalResolutionChanged.
    /// </summary>
    public class VirtualScreen
    {
        GraphicsDevice m_graphicsDevice;
        RenderTarget2D m_renderTarget;
        int m_virtualWidth;
        int m_virtualHeight;
        int m_physicalWidth;
        int m_physicalHeight;
        float m_physicalScaleX;
        float m_physicalScaleY;
        Rectangle m_area;
        bool m_areaIsDirty;

        public RenderTarget2D RenderTarget { get { return m_renderTarget; } }
        public int physicalWidth { get { return m_physicalWidth; } }
        public float physicalScaleX { get { return m_physicalScaleX; } }
        public float physicalScaleY { get { return m_physicalScaleY; } }

        public VirtualScreen(int virtualWidth, int virtualHeight, GraphicsDevice graphicsDevice)
        {
            m_virtualWidth = virtualWidth;
            m_virtualHeight = virtualHeight;
            m_graphicsDevice = graphicsDevice;
            // screens switch to other targets and back while drawing, so the contents must survive the switch
            m_renderTarget = new RenderTarget2D(graphicsDevice, virtualWidth, virtualHeight, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
            CalculateArea();
        }

        public void PhysicalResolutionChanged()
        {
            m_areaIsDirty = true;
        }

        public void Update()
        {
            if (m_areaIsDirty)
            {
                m_areaIsDirty = false;
                CalculateArea();
            }
        }

        // The largest rectangle of the virtual aspect that fits the back buffer, centred.
        void CalculateArea()
        {
            PresentationParameters pp = m_graphicsDevice.PresentationParameters;
            m_physicalWidth = pp.BackBufferWidth;
            m_physicalHeight = pp.BackBufferHeight;

            float scale = MathHelper.Min((float)m_physicalWidth / m_virtualWidth, (float)m_physicalHeight / m_virtualHeight);
            int width = (int)(m_virtualWidth * scale + 0.5f);
            int height = (int)(m_virtualHeight * scale + 0.5f);
            m_area = new Rectangle((m_physicalWidth - width) / 2, (m_physicalHeight - height) / 2, width, height);
            m_physicalScaleX = (float)width / m_virtualWidth;
            m_physicalScaleY = (float)height / m_virtualHeight;
        }

        public void BeginCapture()
        {
            m_graphicsDevice.SetRenderTarget(m_renderTarget);
        }

        public void EndCapture()
        {
            m_graphicsDevice.SetRenderTarget(null);
        }

        // Draws the captured screen onto the back buffer; call between the camera's Begin and End.
        public void Draw(Camera2D camera, SpriteEffects effects)
        {
            camera.Draw(m_renderTarget, m_area, null, Color.White, 0, Vector2.Zero, effects, 0);
        }
    }
}
