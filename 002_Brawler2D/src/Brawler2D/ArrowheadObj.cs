/*
 * Draws an arc trail from a source character to this sprite: the arrowhead sits at the aim point,
 * and a row of segment sprites traces two joined Bezier curves. One curve rises from the source to
 * a peak and the other falls from that peak to the arrowhead. Half the segments, rounded up, form
 * the back curve, layered just beneath the source. The rest form the front curve, layered just
 * beneath the arrowhead. UpdateLayers is the per-frame entry: it recomputes m_targetDistance
 * first, repositions both strip sets, optionally steps a single travelling highlight across all
 * segments, then assigns layers from the arena's vertical extent.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JalmeVik;
using Tweener;
using Blit;

namespace Brawler2D
{
    public class ArrowheadObj : BrawlerSpriteObj
    {
        /// <summary>
        /// The setter picks a blip colour that contrasts with the arrow: black when the arrow is
        /// white, white otherwise. The travelling highlight in UpdateLayerBlink therefore stays
        /// visible, since each strip it leaves is restored to this colour.
        /// </summary>
        public override Color TextureColor { get { return base.TextureColor; } 
            set 
            { 
                m_blipColour = Color.White; 
                if (value == Color.White) 
                { 
                    m_blipColour = Color.Black; 
                }
                base.TextureColor = value; 
            } 
        }

        /// <summary>
        /// Back segments are filled from index 0, and m_backSprites_count says how many of the 1024
        /// slots hold sprites. Every loop here stops at that count, not at the buffer length.
        /// </summary>
        public LazyArray<BrawlerSpriteObj> m_backSprites;
        public LazyArray<BrawlerSpriteObj> m_frontSprites;
        public int m_backSprites_count;
        public int m_frontSprites_count;
        
        public BrawlerSpriteObj indicatorSprite { get { return m_indicatorSprite; } }
        
        public float frontLayer { get { return m_frontLayer; } }
        public float backLayer { get { return m_backLayer; } }

        /// <summary>
        /// Index of the highlighted segment, counted across the back strips and then the front
        /// strips. -1 means nothing is highlighted yet, so the first blink step has no colour to
        /// restore.
        /// </summary>
        private int m_stripIndex = -1;

        private int m_numStrips;
        private List<CDGRect> m_stripList;

        /// <summary>
        /// Set by UpdateLayers from the source position and this position. Both strip updaters read
        /// it, so it must be set before they run.
        /// </summary>
        private Vector2 m_targetDistance;
        private CharacterObj m_source;
        private Vector2 m_stripSize;
        private float m_arrowHeight;
        
        /// <summary>
        /// Countdown to the next blink step. It is reset to 0.01 seconds after each step, so it
        /// stays positive and the blinking never stops.
        /// </summary>
        private float m_blinkerTimer = 0.01f;
        private Color m_blipColour = Color.Red;
        
        private List<Vector2> m_backPts;
        private List<Vector2> m_frontPts;
        private bool m_blinkFrontStrips;

        private BrawlerSpriteObj m_indicatorSprite;

        private float m_frontLayer;
        private float m_backLayer;

        /// <summary>
        /// A segment goes to the back list when i is below numStrips/2 as a float, so an odd count
        /// puts the extra one at the back. For example, numStrips 5 sends i 0, 1 and 2 to the back
        /// (below 2.5) and 3 and 4 to the front. Each segment also adds an m_stripList entry, whose
        /// count the strip updaters halve.
        /// </summary>
        public ArrowheadObj(CharacterObj source, int numStrips) : base("ThrowArrow_Sprite")
        {
            m_source = source;
            m_stripSize = new Vector2(35, 10);
            m_arrowHeight = 100f;
 
            m_backPts = new List<Vector2>();
            m_frontPts = new List<Vector2>();
            m_stripList = new List<CDGRect>();

            m_backSprites = new BrawlerSpriteObj[1024];
            m_backSprites_count = 0;
            m_frontSprites = new BrawlerSpriteObj[1024];
            m_frontSprites_count = 0;

            m_numStrips = numStrips;
            for (int i = 0; i < m_numStrips; i++)
            {
                m_stripList.Add(new CDGRect(0, 0, m_stripSize.X, m_stripSize.Y));

                BrawlerSpriteObj _strip = new BrawlerSpriteObj("ThrowSegment_Sprite");
                if (i < (m_numStrips / 2f))
                {
                    m_backSprites[m_backSprites_count++] = _strip;
                }
                else
                {
                    m_frontSprites[m_frontSprites_count++] = _strip;
                }
            }
            m_indicatorSprite = new BrawlerSpriteObj("ThrowIndicator_Sprite");
            // The indicator is scaled to 50 units wide and its height to that width divided by
            // 2.65. For example, a 100-wide texture gets ScaleX 0.5 and ScaleY about 0.189.
            m_indicatorSprite.ScaleX = 50f / m_indicatorSprite.Bounds.Width;
            m_indicatorSprite.ScaleY = m_indicatorSprite.ScaleX / 2.65f;
            m_indicatorSprite.Layer = 0.001f;
        }
        public void UpdateBackStrips()
        {
            // The peak sits m_arrowHeight (100) above this sprite's Y, or above the source's Y
            // when m_targetDistance.Y is positive.
            float height = Y - m_arrowHeight;
            if (m_targetDistance.Y > 0)
            {
                height = m_source.Y - m_arrowHeight;
            }
            Vector2 startPos = m_source.Position;
            int numStrips = (int)(m_stripList.Count / 2f);
            // The back curve has three control points: the source position, a point straight above
            // the source at peak height, and the peak itself, offset from X by half of
            // m_targetDistance.X. The front curve starts at this same peak, so the two curves join
            // there.
            Vector2 cPt = new Vector2(X - m_targetDistance.X / 2, height);
            Vector2 endPt = new Vector2(startPos.X, cPt.Y);
            m_backPts.Clear();
            m_backPts.Add(startPos);
            m_backPts.Add(endPt);
            m_backPts.Add(cPt);
            
            float maxOpacity = 0.5f / (float)numStrips;
            // t = i/numStrips runs from 0 up to but not including 1; with 5 strips it samples 0,
            // 0.2, 0.4, 0.6 and 0.8. Only the first (int)(count/2) back sprites are moved.
            for (int i = 0; i < numStrips; i++)
            {
                Vector2 stripPos = BezierHelper.GetBezierPt(m_backPts, (float)i / (float)numStrips);
                m_backSprites[i].X = stripPos.X;
                m_backSprites[i].Y = stripPos.Y;
                m_backSprites[i].Visible = this.Visible;
                // Opacity ramps up along the back curve. With 5 strips maxOpacity is 0.1, giving
                // 0, 0.1, 0.2, 0.3 and 0.4 times this sprite's Opacity, so the trail fades in
                // moving away from the source.
                m_backSprites[i].Opacity = maxOpacity * i * Opacity;
            }
        }
        public void UpdateFrontStrips()
        {
            float height = Y - m_arrowHeight;
            if (m_targetDistance.Y > 0)
            {
                height = m_source.Y - m_arrowHeight;
            }
            Vector2 pos = new Vector2(X - m_targetDistance.X / 2, height);
            int numStrips = (int)(m_stripList.Count / 2f);
            Vector2 endPt = Position;
            // The front curve runs from the shared peak, over a point at peak height directly
            // above the arrowhead, down to Position. Front strips take this sprite's full Opacity.
            Vector2 cPt = new Vector2(endPt.X, pos.Y);
            m_frontPts.Clear();
            m_frontPts.Add(pos);
            m_frontPts.Add(cPt);
            m_frontPts.Add(endPt);

            for (int i = 0; i < numStrips; i++)
            {
                Vector2 stripPos = BezierHelper.GetBezierPt(m_frontPts, (float)i / (float)numStrips);
                m_frontSprites[i].X = stripPos.X;
                m_frontSprites[i].Y = stripPos.Y;
                m_frontSprites[i].Visible = this.Visible;
                m_frontSprites[i].Opacity = this.Opacity;
            }
        }
        public void UpdateLayerBlink(float elapsedSeconds)
        {
            // At most one highlight step fires per call, however large elapsedSeconds is.
            if (m_blinkerTimer > 0)
            {
                m_blinkerTimer -= elapsedSeconds;
                if (m_blinkerTimer <= 0)
                {
                    int bSpritesCount = m_backSprites_count;
                    int fSpritesCount = m_frontSprites_count;
                    // The previous highlight is undone before moving on. Indices at or past the
                    // back count map into the front array by subtracting that count; with 5 back
                    // strips, index 7 means m_frontSprites[2].
                    if (m_stripIndex != -1)
                    {
                        if (m_blinkFrontStrips == false)
                        {
                            m_backSprites[m_stripIndex].TextureColor = TextureColor;
                        }
                        else
                        {
                            m_frontSprites[m_stripIndex-bSpritesCount].TextureColor = TextureColor;
                        }
                    }
                    m_blinkerTimer = 0.01f;
                    m_stripIndex++;
                    // After the last front strip the index wraps to the first back strip.
                    if (m_stripIndex >= bSpritesCount + fSpritesCount)
                    {
                        m_stripIndex = 0;
                    }
                    if (m_stripIndex >= bSpritesCount)
                    {
                        m_blinkFrontStrips = true;
                    }
                    else
                    {
                        m_blinkFrontStrips = false;
                    }
                    if (m_blinkFrontStrips == false)
                    {
                        m_backSprites[m_stripIndex].TextureColor = m_blipColour;
                    }
                    else
                    {
                        m_frontSprites[m_stripIndex-bSpritesCount].TextureColor = m_blipColour;
                    }
                }
            }
        }
        public void UpdateLayers(ArenaScreen arenaScreen, float elapsedSeconds, bool updateBlink)
        {
            // This must come first, because UpdateBackStrips and UpdateFrontStrips both read
            // m_targetDistance.
            m_targetDistance = CDGMath.VectorBetweenPts(m_source.Position, Position);

            UpdateBackStrips();
            UpdateFrontStrips();

            if (updateBlink == true)
            {
                UpdateLayerBlink(elapsedSeconds);
            }

            // Layer maps Y linearly across the arena's vertical extent: 1 at bottomMostYPt and 0
            // at topMostYPt. For example, top 100, bottom 600 and Y 350 give 1 - 250/500 = 0.5.
            float yChange = arenaScreen.bottomMostYPt - arenaScreen.topMostYPt;
            float sourceYChange = arenaScreen.bottomMostYPt - Y;
            Layer = 1 - (sourceYChange / yChange);

            float offset = 0;
            // Each back strip sits a further 0.000001 below the source's layer, so the strips keep
            // a fixed order among themselves and stay under the source. The front strips do the
            // same under this sprite's own Layer.
            for (int i = 0; i < m_backSprites_count; i++)
            {
                BrawlerSpriteObj strip = m_backSprites[i];
                offset += 0.000001f;
                strip.Layer = m_source.Layer - offset;
            }

            offset = 0;
            for (int i = 0; i < m_frontSprites_count; i++)
            {
                BrawlerSpriteObj strip = m_frontSprites[i];
                offset += 0.000001f;
                strip.Layer = Layer - offset;
            }

            // These expose the two depths the strips were layered against.
            m_frontLayer = Layer;
            m_backLayer = m_source.Layer;
        }
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // The indicator's visibility is kept in step here, but this method does not draw the
            // indicator.
            m_indicatorSprite.Visible = Visible;

            if (Visible == true)
            {
                base.Draw(camera, elapsedSeconds);
            }
        }
        public override void Dispose()
        {
            // The guard makes a second Dispose do nothing. Only the counted strip slots are
            // disposed and cleared before the buffers are dropped.
            if (IsDisposed == false)
            {
                m_stripList.Clear();
                m_stripList = null;
                m_source = null;
                m_backPts.Clear();
                m_backPts = null;
                m_frontPts.Clear();
                m_frontPts = null;
                for (int i = 0; i < m_backSprites_count; i++)
                {
                    m_backSprites[i].Dispose();
                    m_backSprites[i] = null;
                }
                m_backSprites_count = 0;
                m_backSprites = null;
                for (int i = 0; i < m_frontSprites_count; i++)
                {
                    m_frontSprites[i].Dispose();
                    m_frontSprites[i] = null;
                }
                m_frontSprites_count = 0;
                m_frontSprites = null;
                m_indicatorSprite.Dispose();
                m_indicatorSprite = null;
                base.Dispose();
            }
        }
    }
}
