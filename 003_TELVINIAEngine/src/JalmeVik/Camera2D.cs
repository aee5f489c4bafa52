using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JalmeVik
{
    /// <summary>
    /// The SpriteBatch that everything is drawn with, and the view of the world: Position is the world point at the
    /// centre of a Width x Height screen, Zoom how many screen pixels a world pixel takes. TransformMatrix (with the
    /// shake) is the matrix to Begin with to draw in world coordinates; RelBounds is the part of the world in view.
    /// Begin remembers its settings (current...) so that a batch can be ended and begun again the same way.
    /// While SkipDraw is set, Draw and DrawString draw nothing.
    /// </summary>
    public class Camera2D : SpriteBatch, IPositionalObj
    {
        public static bool SkipDraw;

        private int m_width;
        private int m_height;
        private Vector2 m_position;
        private float m_zoom = 1;
        private Vector2 m_shakeOffset;
        private BlendState m_blendState;
        private DepthStencilState m_depthStencilState;
        private RasterizerState m_rasterizerState;

        public Camera2D(GraphicsDevice graphicsDevice, int width, int height)
            : base(graphicsDevice)
        {
            m_width = width;
            m_height = height;
            PositionInterpSpeed = 60;
            ZoomInterpSpeed = 60;
            capSpeedToZoom = true;
        }

        #region View

        public int Width { get { return m_width; } }
        public int Height { get { return m_height; } }

        public Vector2 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public float X
        {
            get { return m_position.X; }
            set { m_position.X = value; }
        }

        public float Y
        {
            get { return m_position.Y; }
            set { m_position.Y = value; }
        }

        public float Zoom
        {
            get { return m_zoom; }
            set { m_zoom = value; }
        }

        /// <summary>The size of the world in view.</summary>
        public float RelWidth { get { return m_width / m_zoom; } }
        public float RelHeight { get { return m_height / m_zoom; } }
        public Vector2 RelTopLeftCorner { get { return new Vector2(m_position.X - RelWidth / 2f, m_position.Y - RelHeight / 2f); } }
        public CDGRect RelBounds { get { return new CDGRect(RelTopLeftCorner.X, RelTopLeftCorner.Y, RelWidth, RelHeight); } }

        public Matrix TransformMatrix
        {
            get
            {
                return Matrix.CreateTranslation(-m_position.X, -m_position.Y, 0) * Matrix.CreateScale(m_zoom, m_zoom, 1) *
                       Matrix.CreateTranslation(m_width / 2f + m_shakeOffset.X, m_height / 2f + m_shakeOffset.Y, 0);
            }
        }

        /// <summary>Zooms so that the view is this many world pixels wide.</summary>
        public void setZoomByWidth(float width)
        {
            m_zoom = m_width / width;
        }

        /// <summary>Zooms so that the view is this many world pixels high.</summary>
        public void setZoomByHeight(float height)
        {
            m_zoom = m_height / height;
        }

        /// <summary>The share (per second) of the way to the target that UpdatePosition and UpdateZoom cover.</summary>
        public float PositionInterpSpeed { get; set; }
        public float ZoomInterpSpeed { get; set; }

        /// <summary>Slows the camera's moves by the zoom when zoomed out, so that the view does not race across the screen.</summary>
        public bool capSpeedToZoom { get; set; }

        public void UpdatePosition(float elapsedSeconds, Vector2 target)
        {
            float amount = PositionInterpSpeed * elapsedSeconds;
            if (capSpeedToZoom) { amount *= Math.Min(m_zoom, 1); }
            m_position = Vector2.Lerp(m_position, target, Math.Min(amount, 1));
        }

        /// <summary>Zooms towards the zoom that shows all of bounds.</summary>
        public void UpdateZoom(float elapsedSeconds, CDGRect bounds)
        {
            float target = Math.Min(m_width / bounds.Width, m_height / bounds.Height);
            m_zoom = MathHelper.Lerp(m_zoom, target, Math.Min(ZoomInterpSpeed * elapsedSeconds, 1));
        }

        #endregion

        #region Shake

        public bool shakeCamera { get; set; }

        /// <summary>The largest distance (screen pixels on each axis) that a shake moves the view by.</summary>
        public Vector2 cameraShakeAmount { get; set; }

        /// <summary>Moves the view to a new random place within cameraShakeAmount while shakeCamera, back when not.</summary>
        public void UpdateShake(float elapsedSeconds)
        {
            m_shakeOffset = Vector2.Zero;
            if (shakeCamera)
            {
                m_shakeOffset = new Vector2(Random.Shared.NextSingle() * 2 - 1, Random.Shared.NextSingle() * 2 - 1) * cameraShakeAmount;
            }
        }

        #endregion

        #region Batch

        public bool beginCalled { get; private set; }
        public SpriteSortMode? currentSortMode { get; private set; }
        public SamplerState currentSamplerState { get; set; }
        public Effect currentEffect { get; private set; }
        public Matrix? currentMatrix { get; private set; }

        /// <summary>The render target that the device draws to (null for the back buffer).</summary>
        public RenderTarget2D currentRenderTarget
        {
            get
            {
                RenderTargetBinding[] bindings = GraphicsDevice.GetRenderTargets();
                return bindings.Length > 0 ? bindings[0].RenderTarget as RenderTarget2D : null;
            }
        }

        public new void Begin(SpriteSortMode sortMode = SpriteSortMode.Deferred, BlendState blendState = null, SamplerState samplerState = null,
            DepthStencilState depthStencilState = null, RasterizerState rasterizerState = null, Effect effect = null, Matrix? transformMatrix = null)
        {
            base.Begin(sortMode, blendState, samplerState, depthStencilState, rasterizerState, effect, transformMatrix);
            beginCalled = true;
            currentSortMode = sortMode;
            currentSamplerState = samplerState;
            currentEffect = effect;
            currentMatrix = transformMatrix;
            m_blendState = blendState;
            m_depthStencilState = depthStencilState;
            m_rasterizerState = rasterizerState;
        }

        public new void End()
        {
            base.End();
            beginCalled = false;
        }

        /// <summary>Draws what is batched and begins again with the same settings (as after changing device states).</summary>
        public void ResetSpriteBatchDrawCall()
        {
            if (beginCalled)
            {
                End();
                Begin(currentSortMode.Value, m_blendState, currentSamplerState, m_depthStencilState, m_rasterizerState, currentEffect, currentMatrix);
            }
        }

        public new void Draw(Texture2D texture, Vector2 position, Color color)
        {
            if (!SkipDraw) { base.Draw(texture, position, color); }
        }

        public new void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            if (!SkipDraw) { base.Draw(texture, destinationRectangle, color); }
        }

        public new void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, SpriteEffects effects, float layerDepth)
        {
            if (!SkipDraw) { base.Draw(texture, destinationRectangle, sourceRectangle, color, rotation, origin, effects, layerDepth); }
        }

        public new void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            if (!SkipDraw) { base.Draw(texture, position, sourceRectangle, color, rotation, origin, scale, effects, layerDepth); }
        }

        public new void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            if (!SkipDraw) { base.Draw(texture, position, sourceRectangle, color, rotation, origin, scale, effects, layerDepth); }
        }

        public new void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            if (!SkipDraw) { base.DrawString(spriteFont, text, position, color, rotation, origin, scale, effects, layerDepth); }
        }

        public new void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            if (!SkipDraw) { base.DrawString(spriteFont, text, position, color, rotation, origin, scale, effects, layerDepth); }
        }

        #endregion
    }
}
