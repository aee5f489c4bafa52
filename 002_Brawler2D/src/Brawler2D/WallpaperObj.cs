/*
 * Draws a texture that scrolls over time. LoadContent, driven as an iterator, must reach its
 * texture load before Draw runs. Each Draw then advances a sub-pixel scroll counter and moves the
 * source rectangle by its whole-pixel part. The fractional remainder, scaled, shifts the screen
 * position. Dispose releases the texture.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using Tweener;
using Tweener.Ease;

namespace Brawler2D
{
    internal class WallpaperObj :IDisposableObj
    {
        private string m_contentName;

        private Texture2D m_texture;

        private Vector2 m_scale = Vector2.One;

        private float m_opacity = 1;

        private Color m_textureColor = Color.White;
        public Color TextureColor
        {
            get { return m_textureColor; }
            set { m_textureColor = value; }
        }

        public float opacity
        {
            get { return m_opacity; }
            set { m_opacity = value; }
        }

        public Vector2 scale
        {
            get { return m_scale; }
            set { m_scale = value; }
        }
        public float scaleX
        {
            get { return m_scale.X; }
            set { m_scale.X = value; }
        }
        public float scaleY
        {
            get { return m_scale.Y; }
            set { m_scale.Y = value; }
        }

        /// <summary>
        /// Width and height size the source rectangle read from the texture, in texture pixels;
        /// scale then multiplies them on screen.
        /// </summary>
        public int width { get { return m_drawBounds.Width; } set { m_drawBounds.Width = value; } }
        public int height { get { return m_drawBounds.Height; } set { m_drawBounds.Height = value; } }

        private GameController m_game;

        private Rectangle m_drawBounds;

        private float m_horizScrollSpeed;
        private float m_vertScrollSpeed;

        public Vector2 position { get { return m_position; } set { m_position = value; } }
        public float x { get { return m_position.X; } set { m_position.X = value; } }
        public float y { get { return m_position.Y; } set { m_position.Y = value; } }

        public float horizontalScrollSpeed { get { return m_horizScrollSpeed; } set { m_horizScrollSpeed = value; } }
        public float verticalScrollSpeed { get { return m_vertScrollSpeed; } set { m_vertScrollSpeed = value; } }

        private bool m_isDisposed;
        public bool IsDisposed { get { return m_isDisposed; } }

        private Vector2 m_position;

        public WallpaperObj(GameController game, string contentName)
        {
            m_contentName = contentName;
            m_game = game;
        }

        /// <summary>
        /// The yields let a caller spread loading across iteration steps; the texture exists only
        /// after the first MoveNext returns and the next begins.
        /// </summary>
        public IEnumerable<object> LoadContent()
        {
            yield return null;
            m_texture = m_game.disposableContent.Load<Texture2D>(m_contentName);
            yield return null;
        }

        /// <summary>
        /// Accumulated scroll in texture pixels; it grows without wrapping.
        /// </summary>
        private Vector2 m_offsetCounter;

        public void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Dividing by scale keeps speed in screen units: speed 60, elapsed 0.5 and scaleX 2
            // move the counter by -15 texture pixels, which is 30 on screen.
            m_offsetCounter.X -= horizontalScrollSpeed * elapsedSeconds / scaleX;
            m_offsetCounter.Y -= verticalScrollSpeed * elapsedSeconds / scaleY;

            // The int cast truncates toward zero, so a counter of -15.4 gives source X -15.
            m_drawBounds.X = (int)m_offsetCounter.X;
            m_drawBounds.Y = (int)m_offsetCounter.Y;

            // The leftover fraction (-0.4 in that case) times scale (-0.8) is subtracted from
            // position, smoothing motion between whole source pixels.
            Vector2 offset = new Vector2(m_offsetCounter.X - m_drawBounds.X, m_offsetCounter.Y - m_drawBounds.Y);
            offset *= scale;

            camera.Draw(m_texture,
                        position - offset,
                        m_drawBounds,
                        TextureColor * opacity,
                        0, Vector2.Zero,
                        scale, SpriteEffects.None, 1);
        }

        public void Dispose()
        {
            // The guard makes repeat calls do nothing.
            if (IsDisposed == false)
            {
                m_texture.Dispose();
                m_texture = null;

                m_game = null;

                m_isDisposed = true;
            }
        }
    }
}
