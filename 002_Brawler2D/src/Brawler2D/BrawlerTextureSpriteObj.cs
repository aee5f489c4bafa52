/*
 * Copies one sprite's region out of its spritesheet into a standalone texture, then draws that
 * copy, optionally cropped by its own source rectangle. Until a copy exists, drawing falls back to
 * the ordinary sprite path. ConvertToTexture reads the base sprite's sheet rectangle, builds a
 * same-sized texture with the graphics device given to the constructor, and resets sourceRect to
 * cover the whole copy. The copy belongs to this object: ClearTexture and Dispose release it.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class BrawlerTextureSpriteObj : BrawlerSpriteObj
    {
        /// <summary>
        /// The copied texture; null until ConvertToTexture runs and again after ClearTexture.
        /// </summary>
        private Texture2D m_texture;

        /// <summary>
        /// Measured in the copied texture's own pixels, not in the spritesheet's, because
        /// ConvertToTexture sets it to start at (0,0).
        /// </summary>
        private CDGRect m_sourceRect;

        private GraphicsDevice m_graphicsDevice;


        public CDGRect sourceRect {
			get { return this.m_sourceRect; }
			set { this.m_sourceRect = value; }
		}

		public float sourceRectX {
			get { return this.m_sourceRect.X; }
			set { this.m_sourceRect.X = value; }
		}

		public float sourceRectY {
			get { return this.m_sourceRect.Y; }
			set { this.m_sourceRect.Y = value; }
		}

		public float sourceRectWidth {
			get { return this.m_sourceRect.Width; }
			set { this.m_sourceRect.Width = value; }
		}

        public float sourceRectHeight
        {
            get
            {
                return this.m_sourceRect.Height;
            }
            set
            {
                this.m_sourceRect.Height = value;
            }
        }

        public Texture2D texture
        {
            get
            {
                return this.m_texture;
            }
        }

        /// <summary>
        /// The device is kept only so ConvertToTexture can create the copied texture.
        /// </summary>
        public BrawlerTextureSpriteObj(string spriteName, GraphicsDevice graphicsDevice)
            : base(spriteName)
        {
            m_graphicsDevice = graphicsDevice;
        }

        /// <summary>
        /// ClearTexture runs first so that converting again releases the previous copy. For a sheet
        /// rectangle of 64x32, the buffer holds 2048 colours, the new texture is 64x32 and
        /// sourceRect becomes (0,0,64,32). Fractional widths and heights are truncated by the int
        /// casts.
        /// </summary>
        public void ConvertToTexture()
        {
            ClearTexture();

            Texture2D texture2D = base.Sprite;
            CDGRect spritesheetRect = base.SpritesheetRect;
            Microsoft.Xna.Framework.Color[] array = new Microsoft.Xna.Framework.Color[(int)spritesheetRect.Width * (int)spritesheetRect.Height];
            // Reads mip level 0 and only the sprite's rectangle, so the buffer size must equal
            // width times height.
            texture2D.GetData(0, spritesheetRect.ToRectangle(), array, 0, array.Length);
            m_texture = new Texture2D(m_graphicsDevice, (int)spritesheetRect.Width, (int)spritesheetRect.Height);
            m_texture.SetData(array);
            this.m_sourceRect = new CDGRect(0f, 0f, spritesheetRect.Width, spritesheetRect.Height);
        }

        public void ClearTexture()
        {
            if (m_texture != null)
            {
                m_texture.Dispose();
                m_texture = null;
            }
        }

        /// <summary>
        /// Invisible objects draw nothing. Without a copy, the base sprite draws itself. Otherwise
        /// the copy is drawn when forceDraw is set or its bounds meet the camera's. An empty
        /// sourceRect passes null, so the whole texture is drawn.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (!Visible)
            {
                return;
            }
            if (m_texture == null)
            {
                base.Draw(camera, elapsedSeconds);
            }
            else if (forceDraw || (!forceDraw && camera.RelBounds.Intersects(AbsBounds)))
            {
                if (m_sourceRect.IsEmpty)
                {
                    camera.Draw(m_texture, AbsPosition, null, TextureColor * AbsOpacity, MathHelper.ToRadians(AbsRotation), AbsAnchor + SSAnchor, AbsScale, Flip, AbsLayer);
                }
                else
                {
                    camera.Draw(m_texture, AbsPosition, sourceRect.ToRectangle(), TextureColor * AbsOpacity, MathHelper.ToRadians(AbsRotation), AbsAnchor + SSAnchor, AbsScale, Flip, AbsLayer);
                }
            }
        }

        public override void Dispose()
        {
            // The IsDisposed check makes repeated Dispose calls do nothing.
            if (!base.IsDisposed)
            {
                if (m_texture != null)
                {
                    m_texture.Dispose();
                    m_texture = null;
                }
                m_graphicsDevice = null;
                base.Dispose();
            }
        }
    }
}
