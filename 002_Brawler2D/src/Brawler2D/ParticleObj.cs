/*
 * Wraps one spritesheet frame as a drawable particle. ChangeSprite pulls the frame's texture,
 * source rectangle and anchor from SpriteLibrary. Draw then passes them, with position, scale,
 * rotation, tint and layer, to Camera2D. Draw skips the call when the scaled absBounds miss the
 * camera's RelBounds, unless forceDraw is set. Scale and sprite changes clear a cached
 * anchor-and-size rectangle, which absBounds rebuilds lazily. The paused flag is only stored: the
 * base Draw never reads it, so per-frame motion is left to subclasses.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using SpriteSystem2;
using JalmeVik;

namespace Brawler2D
{
    public class ParticleObj : IDisposableObj 
    {
        #region Variables
         
        /// <summary>
        /// Set by Dispose and checked there, so a second Dispose does nothing.
        /// </summary>
        bool m_isDisposed;
       
        float m_layer;
        Vector2 m_position;
        Vector2 m_ssAnchor;
        Texture2D m_texture;
        SpriteEffects m_flip = SpriteEffects.None;
        /// <summary>
        /// Kept in radians because Camera2D.Draw takes it that way. The rotation property converts
        /// to and from degrees, so setting 15 stores about 0.2618.
        /// </summary>
        float m_rotation = 0;
        Rectangle m_textureRect;
        string m_spriteName;
        
        bool m_forceDraw = false;
        CDGRect m_bounds;
       
        /// <summary>
        /// Cleared whenever scale or the sprite frame changes, which tells absBounds to rebuild
        /// m_cachedBounds on its next read.
        /// </summary>
        bool m_useCacheBounds;
        /// <summary>
        /// Holds the anchor and frame size already multiplied by scale, without position. Position
        /// is applied on each absBounds read, so moving the particle never forces a rebuild.
        /// </summary>
        CDGRect m_cachedBounds;

        Vector2 m_scale = new Vector2(1,1);
        bool m_visible = true;
        float m_opacity = 1f;
        Color m_tint = Color.White;
        bool m_isPaused;

        #endregion

        #region Properties

        public bool isPaused
        {
            get
            {
                return m_isPaused;
            }
        }

        public bool forceDraw
        {
            get
            {
                return m_forceDraw;
            }
            set
            {
                m_forceDraw = value;
            }
        }       
        public float opacity
        {
            get
            {
                return m_opacity;
            }
            set
            {
                m_opacity = value;
            }
        }              
        public Color tint
        {
            get
            {
                return m_tint;
            }
            set
            {
                m_tint = value;
            }
        }                
        public bool visible
        {
            get
            {
                return m_visible;
            }
            set
            {
                m_visible = value;
            }
        }              
        public float rotation
        {
            get
            {
                return MathHelper.ToDegrees(m_rotation);
            }
            set
            {
                m_rotation = MathHelper.ToRadians(value);
            }
        }
        public Vector2 ssAnchor
        {
            get
            {
                //Re-adjust anchor if it is horizontal flipped
                if (m_flip == SpriteEffects.FlipHorizontally)
                {
                    // Mirrors the anchor across the frame width: with anchor X 10 and a
                    // 40-pixel-wide frame, a flipped sprite reports X 30.
                    return new Vector2(-m_ssAnchor.X + m_textureRect.Width, m_ssAnchor.Y);
                }
                return m_ssAnchor;
            }
            internal set
            {
                m_ssAnchor = value;
            }
        }
        public float scaleX
        {
            get
            {
                return m_scale.X;
            }
            set
            {
                m_scale.X = value;
                m_useCacheBounds = false;
            }
        }
        public float scaleY
        {
            get
            {
                return m_scale.Y;
            }
            set
            {
                m_scale.Y = value;
                m_useCacheBounds = false;
            }
        }                
        public Vector2 scale
        {
            get
            {
                return m_scale;
            }
            set
            {
                m_scale = value;
                m_useCacheBounds = false;
            }
        }
        public float x
        {
            get
            {
                return m_position.X;
            }
            set
            {
                m_position.X = value;
            }
        }
        public float y
        {
            get
            {
                return m_position.Y;
            }
            set
            {
                m_position.Y = value;
            }
        }
        public Vector2 position
        {
            set
            {
                m_position = value;
            }
            get
            {
                return m_position;
            }
        }
        public SpriteEffects flip
        {
            get
            {
                return m_flip;
            }
            set
            {
                m_flip = value;
            }
        }        
        public float layer
        {
            get
            {
                return m_layer;
            }
            set
            {
                m_layer = value;
            }
        }       
        public bool IsDisposed
        {
            get
            {
                return m_isDisposed;
            }
        }
        /// <summary>
        ///  Boundaries that surround the sprite object (With anchor at 0,0)
        /// </summary>
        public CDGRect bounds
        {
            get
            {
                return m_bounds;
            }
        }
        /// <summary>
        /// Scaled version of texture rect width
        /// </summary>
        public float width
        {
            get
            {
                return m_textureRect.Width * m_scale.X;
            }
        }
        /// <summary>
        /// Scaled version of texture rect height
        /// </summary>
        public float height
        {
            get
            {
                return m_textureRect.Height * m_scale.Y;
            }
        }
        /// <summary>
        /// Boundaries that surround the sprite (Includes position)
        /// </summary>
        public CDGRect absBounds
        {
            get
            {
                if (!m_useCacheBounds)
                {
                    m_useCacheBounds = true;
                    // Example: anchor (10,20), a 40x60 frame and scale 2 cache (20,40,80,120). At
                    // position (100,100) the result is (80,60,80,120), so the anchor point sits on
                    // the position.
                    m_cachedBounds = new CDGRect(m_ssAnchor.X * m_scale.X, m_ssAnchor.Y * m_scale.Y, m_bounds.Width * m_scale.X, m_bounds.Height * m_scale.Y);
                }
                return new CDGRect(m_position.X - m_cachedBounds.X, m_position.Y - m_cachedBounds.Y, m_cachedBounds.Width, m_cachedBounds.Height);
            }
        }       
        #endregion        

        #region Constructors
        public ParticleObj(string spriteName="", int frameIndex = 1)
        {
            // An empty name loads nothing, so m_texture stays null and Draw shows nothing until
            // ChangeSprite is called.
            if (spriteName != "")
            {
                ChangeSprite(spriteName, frameIndex);
            }

        }

        #endregion

        #region Methods

        public void Pause()
        {
            m_isPaused = true;
        }
        public void Resume()
        {
            m_isPaused = false;
        }
        /// <summary>
        /// frameIndex is 1-based: frame 1 reads spriteDataArray[0]. A value of 0, or one past the
        /// frame count, throws on the array access.
        /// </summary>
        public void ChangeSprite(string spriteName, int frameIndex)
        {
            m_spriteName = spriteName;

            SpritesheetObj spriteSheet = SpriteLibrary.GetSpritesheetObj(spriteName);

            SpriteData m_firstData = spriteSheet.spriteDataArray[(int)(frameIndex - 1)];
            m_ssAnchor = new Vector2(m_firstData.AnchorX, m_firstData.AnchorY);
            m_textureRect = new Rectangle((int)m_firstData.SSX, (int)m_firstData.SSY,
                        (int)m_firstData.SSWidth, (int)m_firstData.SSHeight);

                //Set the texture and bounds
            m_texture = spriteSheet.SSTexture;
            // Bounds take the frame size with origin (0,0); absBounds later offsets them by the
            // scaled anchor and the position.
            m_bounds = new CDGRect(0,0,m_textureRect.Width, m_textureRect.Height);
            // The frame size or anchor may have changed, so the scaled cache must be rebuilt
            // before bounds are used again.
            m_useCacheBounds = false;
        }
        public virtual void Draw(Camera2D camera, float elapsedSeconds)
        {
            // A null texture means no sprite was loaded or the particle has been disposed.
            if ((m_texture != null) && (m_visible))
            {
                // Culls against the camera's bounds; forceDraw skips the test so the particle
                // draws even when its bounds miss the view.
                if ((m_forceDraw) || ((!m_forceDraw) && (camera.RelBounds.Intersects(
                            this.absBounds))))
                    {

                    // Multiplying the tint by opacity scales all four colour channels, so lowering
                    // opacity fades alpha and RGB together. elapsedSeconds is unused here and is
                    // left for overrides.
                    camera.Draw(m_texture, m_position, m_textureRect, m_tint * m_opacity, m_rotation, m_ssAnchor, m_scale, m_flip, m_layer);
                    
                    }
            }
        }
        /// <summary>
        /// Only drops the texture reference, so later Draw calls skip the particle. The Texture2D
        /// came from the spritesheet and is not disposed here.
        /// </summary>
        public virtual void Dispose()
        {
            if (!IsDisposed)
            {
                m_isDisposed = true;
                m_texture = null;
            }
        }
        #endregion
    }
}
