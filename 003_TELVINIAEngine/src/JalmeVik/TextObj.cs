/*
 * Renders a text string through Camera2D with a SpriteFont, adding word wrap, line alignment,
 * inline colour tags, drop shadow, outline and a timed typewriter reveal. Each setter that changes
 * the layout (Text, WordWrap, FontSize, TextAlign) runs the same pipeline. StartParseColour strips
 * the colour tags and records the tagged words. ParseText wraps, pads and measures the text.
 * EndParseColour swaps each tagged word for spaces and stores where to draw it in its own colour.
 * Draw paints shadow, outline, the main string and the coloured words in that order, and advances
 * the typewriter by the frame's elapsed seconds; Anchor and AbsSpriteBounds are cached and rebuilt
 * only after setters or scale changes mark them stale.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSystem2;

namespace JalmeVik
{
    /// <summary>
    /// Read only by ApplyJustification: Left keeps each line as wrapped, while Center and Right pad
    /// shorter lines with spaces up to the width of the longest line.
    /// </summary>
    public enum TextAlign //Aligns within the 'width' [WordWrap] of a TextObj
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// Frame, tween, hitbox and collision members are overridden with empty bodies or fixed values,
    /// so the object's size and bounds come only from the measured text.
    /// </summary>
    public class TextObj : DisplayObj
    {
        /// <summary>
        /// One coloured word taken from the tags. instanceIndex is the word's 1-based occurrence
        /// number in the tag-free text. posOffset is the pixel offset from the object's position
        /// where the word is drawn. letterIndex is where the word starts in the aligned text, and
        /// the typewriter compares its index against it.
        /// </summary>
        private struct ColourTextStruct
        {
            public int instanceIndex;
            public Color color;
            public Vector2 posOffset;
            public string text;
            public int letterIndex;

            public ColourTextStruct(Color color, Vector2 posOffset, int instanceIndex, string text, int letterIndex)
            {
                this.color = color;
                this.posOffset = posOffset;
                this.instanceIndex = instanceIndex;
                this.text = text;
                this.letterIndex = letterIndex;
            }
        }

        /// <summary>
        /// Invoked from Draw with each character the typewriter reveals, after that character has
        /// been appended to the revealed string.
        /// </summary>
        public delegate void TypeWriterDelegate(char lastCharacter);
        private TypeWriterDelegate m_typeWriterEventHandler = null;

        public TypeWriterDelegate typewriterEventHandler { get { return m_typeWriterEventHandler; } set { m_typeWriterEventHandler = value; } }

        /// <summary>
        /// Raw text as assigned, still containing colour tags.
        /// </summary>
        private string m_text = "";
        /// <summary>
        /// Text after tag removal, wrapping, padding and coloured-word substitution; Draw and the
        /// typewriter read this string.
        /// </summary>
        protected string m_alignedText = "";

        private SpriteFont m_font;
        private string m_fontName;

        /// <summary>
        /// Unscaled size of the aligned text as the font measures it; AbsWidth and AbsHeight
        /// multiply it by the internal font scale and the absolute scale.
        /// </summary>
        private float m_textWidth;
        private float m_textHeight;
        private TextAlign m_textAlign;
        private WidthAlign m_widthAnchorAlign;
        private HeightAlign m_heightAnchorAlign;
        private float m_fontSize = 1; //This isn't that straight forward... It changes the size relative to the base font size
        /// <summary>
        /// Maximum line width in scaled pixels; 0 or less turns wrapping off in ApplyWordWrap.
        /// </summary>
        private int m_wordWrap;
        /// <summary>
        /// Multiplier that turns the font's native size into FontSize; it is applied when drawing
        /// and in bounds, but not to Width and Height.
        /// </summary>
        private Vector2 m_internalFontScale = Vector2.One;

        /// <summary>
        /// Effective scale and rotation the cached bounds were built with; AbsSpriteBounds compares
        /// the current values against these to decide whether to rebuild.
        /// </summary>
        private Vector2 m_storedAbsSpriteBoundsScale = Vector2.Zero;
        private float m_storedAbsSpriteBoundsRotation = 0;
        private CDGRect m_cachedAbsSpriteBounds;

        /// <summary>
        /// False means Anchor must be recomputed on its next read; every setter that can move the
        /// aligned anchor clears it.
        /// </summary>
        private bool m_useCachedAnchor = false;
        private Vector2 m_cachedAnchor;
        /// <summary>
        /// Set by Text so AbsSpriteBounds rebuilds even when scale and rotation have not changed.
        /// </summary>
        private bool m_textChanged = false;

        private Color m_dropShadowColour = Color.Black;
        private Vector2 m_dropShadowOffset = new Vector2(0, 0);

        private Color m_outlineColour = Color.Black;
        private int m_outlineWidth = 0;

        /// <summary>
        /// Coloured words of the current text, in the order their tags appear; StartParseColour
        /// fills the list and EndParseColour completes each entry.
        /// </summary>
        private List<ColourTextStruct> m_colourStructList;

        private bool m_isTypewriting = false;
        /// <summary>
        /// Seconds per revealed character, the reciprocal of the speed passed to StartTypewriting.
        /// </summary>
        private float m_typewriterSpeed;
        /// <summary>
        /// Prefix of AlignedText revealed so far; it is drawn instead of AlignedText while
        /// typewriting.
        /// </summary>
        protected string m_typewriterString = "";
        /// <summary>
        /// Seconds since the last reveal; punctuation pushes it below zero to lengthen the next
        /// wait.
        /// </summary>
        private float m_typewriterCounter = 0;
        /// <summary>
        /// Index in AlignedText of the last revealed character, -1 before the first.
        /// </summary>
        private int m_typewriterIndex = 0;
        private bool m_pauseTypewriting = false;

        /// <summary>
        /// True when Text is null or empty, in which case Draw skips the object entirely.
        /// </summary>
        public bool m_isEmpty = true;

        /// <summary>
        /// Returns seconds per character, not the characters-per-second value given to
        /// StartTypewriting.
        /// </summary>
        public float typewriterSpeed { get { return m_typewriterSpeed; } }
        public bool isTypewriting { get { return m_isTypewriting; } }
        public bool typewriterPaused { get { return m_pauseTypewriting; } }

        public Color dropShadowColour { get { return m_dropShadowColour; } set { m_dropShadowColour = value; } }
        public Color outlineColour { get { return m_outlineColour; } set { m_outlineColour = value; } }

        public Vector2 dropShadowOffset { get { return m_dropShadowOffset; } set { m_dropShadowOffset = value; } }
        public int outlineWidth { get { return m_outlineWidth; } set { m_outlineWidth = value; } }

        /// <summary>
        /// Gets or sets the word wrap that should be applied for this TextObj
        /// </summary>
        public int WordWrap
        {
            get { return m_wordWrap; }
            set
            {
                // The whole parse is rerun so the new wrap width takes effect, and the anchor
                // cache is dropped because Width may change.
                m_wordWrap = value;
                m_useCachedAnchor = false;
                string text = Text;
                text = StartParseColour(text);
                ParseText(text);
                m_alignedText = EndParseColour(AlignedText);
            }
        }

        /// <summary>
        /// Gets or sets the base font size for this TextObj
        /// </summary>
        public virtual float FontSize
        {
            get { return m_fontSize; }
            set
            {
                // Scale is the requested size over the base font's width of 'a'. For example, an
                // 'a' measuring 10 px with a FontSize of 15 gives a scale of 1.5 on both axes.
                Vector2 charDim = Font.MeasureString("a");
                float scale = value / charDim.X;
                m_internalFontScale = new Vector2(scale, scale);
                m_fontSize = value;
                // Re-parsing is needed because word wrap compares widths multiplied by the
                // internal scale.
                string text = Text;
                text = StartParseColour(text);
                ParseText(text);
                m_alignedText = EndParseColour(AlignedText);
            }
        }

        /// <summary>
        /// Scale changes drop the cached anchor; the bounds detect scale changes themselves by
        /// comparing against the stored scale.
        /// </summary>
        public override Vector2 Scale { get { return base.Scale; } set { m_useCachedAnchor = false; base.Scale = value; } }
        public override float ScaleX { get { return base.ScaleX; } set { m_useCachedAnchor = false; base.ScaleX = value; } }
        public override float ScaleY { get { return base.ScaleY; } set { m_useCachedAnchor = false; base.ScaleY = value; } }

        /// <summary>
        /// Gets or sets the spot within the text where the anchor should be placed
        /// </summary>
        public WidthAlign WidthAnchorAlign { get { return m_widthAnchorAlign; } set { m_useCachedAnchor = false; m_widthAnchorAlign = value; } }
        /// <summary>
        /// Both anchor alignment setters drop the cached anchor so the next Anchor read reapplies
        /// them.
        /// </summary>
        public HeightAlign HeightAnchorAlign { get { return m_heightAnchorAlign; } set { m_useCachedAnchor = false; m_heightAnchorAlign = value; } }

        public TextAlign TextAlign
        {
            get { return m_textAlign; }
            set
            {
                // Re-parses because the padding for Center and Right is built into the aligned
                // string.
                m_textAlign = value;
                string text = Text;
                text = StartParseColour(text);
                ParseText(text);
                m_alignedText = EndParseColour(AlignedText);
            }
        }

        public string Text
        {
            get { return m_text; }
            set
            {
                m_text = value;
                // Null or empty text skips parsing and zeroes the measured size; any other text
                // goes through tag stripping, wrap, justification and colour substitution in that
                // order.
                if (m_text != null && m_text != "")
                {
                    string text = StartParseColour(m_text);
                    ParseText(text);
                    m_alignedText = EndParseColour(AlignedText);
                }
                else
                {
                    m_alignedText = "";
                    m_textWidth = 0;
                    m_textHeight = 0;
                }
                m_useCachedAnchor = false;
                // Marks the bounds for rebuilding on their next read.
                m_textChanged = true;
                m_isEmpty = false;
                if (value == "" || value == null)m_isEmpty = true;
            }
        }

        public string AlignedText { get { return m_alignedText; } }

        public string FontName { get { return m_fontName; } }

        public SpriteFont Font { get { return m_font; } }

        public override Vector2 Anchor
        {
            get
            {
                // Adds a fraction of the unscaled text size to the base anchor. With Width 100 and
                // a base X of 0, Left gives 0, Center 50 and Right 100. The result is in unscaled
                // text units, and AbsSpriteBounds multiplies it by scale.
                if (!m_useCachedAnchor)
                {
                    m_useCachedAnchor = true;
                    Vector2 anchor = Vector2.Zero;
                    

                    // None keeps the base anchor unchanged on that axis.
                    if (WidthAnchorAlign != WidthAlign.None)
                    {
                        switch (WidthAnchorAlign)
                        {
                            case WidthAlign.Left:
                                anchor = new Vector2(base.Anchor.X, anchor.Y);
                                break;
                            case WidthAlign.Center:
                                anchor = new Vector2(base.Anchor.X + (this.Width/2.0f), anchor.Y);
                                break;
                            case WidthAlign.Right:
                                anchor = new Vector2(base.Anchor.X + this.Width, anchor.Y);
                                break;
                        }
                        if (Flip == SpriteEffects.FlipHorizontally)
                        {
                            // Mirrors the anchor within the text width when the text is flipped
                            // horizontally. With width 100 and a base X of 0, Right (100) becomes
                            // 0.
                            anchor.X = this.Width - anchor.X;
                        }
                    }
                    else
                    {
                        anchor.X = base.Anchor.X;
                    }

                    if (HeightAnchorAlign != HeightAlign.None)
                    {
                        switch (HeightAnchorAlign)
                        {
                            case HeightAlign.Top:
                                anchor = new Vector2(anchor.X, base.Anchor.Y);
                                break;
                            case HeightAlign.Center:
                                anchor = new Vector2(anchor.X, base.Anchor.Y + (this.Height / 2.0f));
                                break;
                            case HeightAlign.Bottom:
                                anchor = new Vector2(anchor.X, base.Anchor.Y + this.Height);
                                break;
                        }
                    }
                    else
                    {
                        anchor.Y = base.Anchor.Y;
                    }
                    // Stored until a setter, a scale change or a bounds rebuild clears
                    // m_useCachedAnchor.
                    m_cachedAnchor = anchor;
                }

                return m_cachedAnchor;
            }
            set
            {
                // Setting the base anchor invalidates the cached aligned anchor.
                m_useCachedAnchor = false;
                base.Anchor = value;
            }
        }

        /// <summary>
        /// Gets the width of the text in pixels
        /// </summary>
        public float Width { get { return m_textWidth; } }

        /// <summary>
        /// Gets the height of the text in pixels
        /// </summary>
        public float Height { get { return m_textHeight; } }

        /// <summary>
        /// Gets the width the text will be when drawn to the screen [Read-only]
        /// </summary>
        public float AbsWidth { get { return m_textWidth * m_internalFontScale.X * AbsScaleX; } }

        /// <summary>
        /// Gets the height the text will be when drawn to the screen [Read-only]
        /// </summary>
        public float AbsHeight { get { return m_textHeight * m_internalFontScale.Y * AbsScaleY; } }

        /// <summary>
        /// Gets the internal font scale calculated from the base font size.
        /// </summary>
        public Vector2 internalFontScale { get { return m_internalFontScale; } }

        //Returns the bounds adjust for the sprite position (so text inside the TextObj will have a bounding box with left [and upper]-most edges starting at 0,0)
        public override CDGRect SpriteBounds
        {
            get
            {
                CDGRect bounds = AbsSpriteBounds;
                // Subtracting the absolute position makes the box relative to the object, so text
                // starting at the anchor-adjusted origin has its left and top edges near 0.
                return new CDGRect(bounds.X - AbsX, bounds.Y - AbsY, bounds.Width, bounds.Height);
            }
        }
        public override CDGRect AbsSpriteBounds
        {
            get
            {
                // Rebuilds when the text changed, when the effective scale or rotation differs
                // from the last build, or when the absolute position is not cached.
                m_textChanged = m_textChanged || (m_storedAbsSpriteBoundsScale != (AbsScale * m_internalFontScale) || m_storedAbsSpriteBoundsRotation != AbsRotation || UseCachedAbsPosition == false);

                if (m_textChanged == true)
                {
                    m_textChanged = false;
                    m_storedAbsSpriteBoundsScale = (AbsScale * m_internalFontScale);
                    m_storedAbsSpriteBoundsRotation = AbsRotation;
                    // Drops the anchor cache so AnchorX and AnchorY below are recomputed against
                    // the current text size.
                    m_useCachedAnchor = false;
                    if (AbsRotation == 0)
                    {
                        // In the unrotated case the box starts at the position minus the scaled
                        // anchor. For example, AbsX 200, AnchorX 50 and a combined X scale of 2
                        // give a left edge of 100.
                        m_cachedAbsSpriteBounds = new CDGRect(AbsX - (AnchorX * m_internalFontScale.X * AbsScaleX), AbsY - (AnchorY * m_internalFontScale.Y * AbsScaleY), AbsWidth, AbsHeight);
                    }
                    else
                    {
                        //Find the top-left-most rotated point and set it to the 'x' of this 'spriteboundsrect
                        Vector2 tempVec = CDGMath.RotatedPoint(new Vector2(-(AnchorX * AbsScaleX * m_internalFontScale.X), -(AnchorY * AbsScaleY * m_internalFontScale.Y)), AbsRotation);
                        // The rect's corner is placed at the rotated anchor offset. The min and
                        // max of its four rotated corners then give the axis-aligned box that
                        // encloses the rotated text.
                        CDGRect tempRect = new CDGRect(AbsX + tempVec.X, AbsY + tempVec.Y, AbsWidth, AbsHeight);

                        Vector2 OLT = CDGMath.UpperLeftCorner(tempRect, AbsRotation);
                        Vector2 OUR = CDGMath.UpperRightCorner(tempRect, AbsRotation);
                        Vector2 OLB = CDGMath.LowerLeftCorner(tempRect, AbsRotation);
                        Vector2 OLR = CDGMath.LowerRightCorner(tempRect, AbsRotation);

                        float x = CDGMath.GetSmallestFloat(new float[4] { OLT.X, OUR.X, OLR.X, OLB.X });
                        float x2 = CDGMath.GetLargestFloat(new float[4] { OLT.X, OUR.X, OLR.X, OLB.X });
                        float y = CDGMath.GetSmallestFloat(new float[4] { OLT.Y, OUR.Y, OLR.Y, OLB.Y });
                        float y2 = CDGMath.GetLargestFloat(new float[4] { OLT.Y, OUR.Y, OLR.Y, OLB.Y });

                        m_cachedAbsSpriteBounds = new CDGRect(x, y, x2 - x, y2 - y);
                    }
                }
                return m_cachedAbsSpriteBounds;
            }
        }

        //Will rotate based on rotation
        public override CDGRect AbsBounds
        {
            get
            {
                return AbsSpriteBounds;
            }
        }
        public override CDGRect Bounds
        {
            get
            {
                return SpriteBounds;
            }
        }

        /// <summary>
        /// Text keeps no hitboxes, so collision code gets a count of 0 and a null array.
        /// </summary>
        public override void UpdateHitboxes()
        {
        }

        public override int HitboxesCount
        {
            get { return 0; }
        }

        public override Hitbox[] HitboxesArray
        {
            get { return null; }
        }

        public override void GoToFrameAndAdvance(int frame, float dt)
        {
        }

        /// <summary>
        /// Subclasses return true to wrap per character instead of per space. Colour tags then only
        /// strip themselves and record no coloured word.
        /// </summary>
        public virtual bool IsLogographicText { get { return false; } }

        public int NumLines
        {
            get
            {
                if (m_alignedText != null && m_alignedText != "")
                {
                    // Counts newline-separated lines in the aligned, wrapped text; empty text
                    // reports 0.
                    return Math.Max(m_alignedText.Split('\n').Length, 1);
                }
                else
                {
                    return 0;
                }
            }
        }

        public TextObj(string fontName)
        {
            m_fontName = fontName;
            m_font = SpriteSystem2.SpriteLibrary.GetSpriteFont(m_fontName);
            // The list must exist before FontSize is set, because that setter parses the current
            // empty text.
            m_colourStructList = new List<ColourTextStruct>();
            // Setting FontSize to the font's own width of 'a' makes the internal scale 1, so text
            // starts at the font's native size.
            FontSize = m_font.MeasureString("a").X;
        }

        public void ChangeFont(string fontName)
        {
            m_fontName = fontName;
            m_font = SpriteSystem2.SpriteLibrary.GetSpriteFont(m_fontName);
            // Re-assigning Text re-parses with the new font's metrics. Re-assigning FontSize then
            // recomputes the internal scale from the new font's 'a', keeping the same requested
            // size, and parses once more.
            Text = Text; //Force the changes in the textobj
            FontSize = FontSize;
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (m_visible && !m_isEmpty)
            {
                // The shadow and outline are drawn before the main string and use the same Layer.
                if (dropShadowOffset != Vector2.Zero)
                {
                    DrawDropShadow(camera, elapsedSeconds);
                }
                if (outlineWidth > 0)
                {
                    DrawOutline(camera, elapsedSeconds);
                }
                Vector2 anchor = this.Anchor;
                Vector2 absPosition = AbsPosition;
                // Truncation to whole pixels applies to the main string's anchor and position; the
                // coloured words truncate their own offsets further down.
                if (forceWholeMovements)
                {
                    int x = (int)anchor.X;
                    anchor.X = x;

                    int y = (int)anchor.Y;
                    anchor.Y = y;

                    int x2 = (int)absPosition.X;
                    absPosition.X = x2;

                    int y2 = (int)absPosition.Y;
                    absPosition.Y = y2;
                }
                if (m_isTypewriting)
                {
                    if (typewriterPaused == false)
                    {
                        int stringEnd = AlignedText.Length;
                        // Once the last character is revealed, StopTypewriting(true) copies in the
                        // full aligned text and ends typewriting, so later frames take the normal
                        // path.
                        if (m_typewriterIndex >= stringEnd - 1)
                        {
                            StopTypewriting(true);
                        }
                        else if (m_typewriterIndex < stringEnd - 1)
                        {
                            // At 20 characters per second the interval is 0.05 s, so a character
                            // appears once 0.05 s of elapsed time has accumulated.
                            m_typewriterCounter += elapsedSeconds;
                            if (m_typewriterCounter >= m_typewriterSpeed)
                            {
                                m_typewriterCounter = 0;
                                m_typewriterIndex++;
                                if (m_typewriterIndex < stringEnd)
                                {
                                    char addChar = AlignedText[m_typewriterIndex];
                                    m_typewriterString += addChar;
                                    if (m_typeWriterEventHandler != null)
                                    {
                                        m_typeWriterEventHandler.Invoke(addChar);
                                    }
                                    //Add a longer pause for new sentences and phrases
                                    if (addChar == ',' || addChar == '，')
                                    {
                                        // A comma sets the counter to minus three intervals, so
                                        // the next character waits four intervals in total.
                                        m_typewriterCounter -= m_typewriterSpeed * 3;
                                    }
                                    else if (addChar == '.' || addChar == '!' || addChar == '?' ||
                                        addChar == '｡' || addChar == '？' || addChar == '！')
                                    {
                                        // Sentence-ending marks wait seven intervals in total;
                                        // CalculateTypewritingDuration uses the same weights of 1,
                                        // 4 and 7.
                                        m_typewriterCounter -= m_typewriterSpeed * 6;
                                    }
                                }
                            }
                        }
                    }
                    camera.DrawString(Font, m_typewriterString, absPosition, TextureColor * AbsOpacity, MathHelper.ToRadians(AbsRotation), anchor, AbsScale * m_internalFontScale, Flip, Layer);
                }
                else
                {
                    camera.DrawString(Font, AlignedText, absPosition, TextureColor * AbsOpacity, MathHelper.ToRadians(AbsRotation), anchor, AbsScale * m_internalFontScale, Flip, Layer);
                }
                //Draw the colourText additions
                foreach (ColourTextStruct structData in m_colourStructList)
                {
                    // Offsets are computed unrotated, so they are rotated about the origin by the
                    // object's rotation to follow the rotated main string.
                    Vector2 posOffset = structData.posOffset;
                    if (AbsRotation != 0)
                    {
                        posOffset = CDGMath.RotatedPoint(posOffset, Vector2.Zero, AbsRotation);
                    }
                    if (forceWholeMovements)
                    {
                        posOffset = new Vector2((int)posOffset.X, (int)posOffset.Y);
                    }
                    if (m_isTypewriting)
                    {
                        // heldString is how far the typewriter index has passed the word's start.
                        // Nothing is drawn before the word starts, a prefix of heldString
                        // characters is drawn while inside it, and the whole word once past its
                        // end.
                        int heldString = m_typewriterIndex - structData.letterIndex;
                        int structTextLength = structData.text.Length;
                        if (heldString >= 0 && heldString < structTextLength)
                        {
                            camera.DrawString(Font, structData.text.Substring(0, heldString), AbsPosition + posOffset, structData.color * AbsOpacity, MathHelper.ToRadians(AbsRotation), Anchor, AbsScale * m_internalFontScale, Flip, Layer);
                        }
                        else if (heldString >= structTextLength)
                        {
                            camera.DrawString(Font, structData.text, AbsPosition + posOffset, structData.color * AbsOpacity, MathHelper.ToRadians(AbsRotation), Anchor, AbsScale * m_internalFontScale, Flip, Layer);
                        }
                    }
                    else
                    {
                        camera.DrawString(Font, structData.text, AbsPosition + posOffset, structData.color * AbsOpacity, MathHelper.ToRadians(AbsRotation), Anchor, AbsScale * m_internalFontScale, Flip, Layer);
                    }
                }
            }
        }

        private void DrawDropShadow(Camera2D camera, float elapsedSeconds)
        {
            float opacity = AbsOpacity;
            // Opacity is halved only for partly transparent objects, so a fully opaque object
            // casts a fully opaque shadow.
            if (opacity < 1)
            {
                opacity *= 0.5f;
            }

            if (isTypewriting)
            {
                camera.DrawString(Font, m_typewriterString, AbsPosition + dropShadowOffset, m_dropShadowColour * opacity, MathHelper.ToRadians(AbsRotation), Anchor, AbsScale * m_internalFontScale, Flip, Layer);
            }
            else
            {
                camera.DrawString(Font, AlignedText, AbsPosition + dropShadowOffset, m_dropShadowColour * opacity, MathHelper.ToRadians(AbsRotation), Anchor, AbsScale * m_internalFontScale, Flip, Layer);
            }
            //Draw the colourText additions
            foreach (ColourTextStruct structData in m_colourStructList)
            {
                // The shadow offset is rotated together with the word offset.
                Vector2 posOffset = structData.posOffset + dropShadowOffset;

                if (AbsRotation != 0)
                {
                    posOffset = CDGMath.RotatedPoint(posOffset, Vector2.Zero, AbsRotation);
                }
                camera.DrawString(Font, structData.text, AbsPosition + posOffset, m_dropShadowColour * opacity, MathHelper.ToRadians(AbsRotation), Anchor, AbsScale * m_internalFontScale, Flip, Layer);

            }
        }

        private void DrawOutline(Camera2D camera, float elapsedSeconds)
        {
            // Draws the text nine times in a 3x3 grid of offsets spaced outlineWidth apart, centre
            // included. With width 2 the offsets run (-2,-2), (0,-2), (2,-2), then (-2,0) and on
            // to (2,2).
            int width = outlineWidth;
            float opacity = AbsOpacity;
            // Opacity is quartered only when the object is partly transparent.
            if (opacity < 1)
            {
                opacity *= 0.25f;
            }

            Vector2 outlineBoundVector = new Vector2(-width, -width);
            for (int i = 0; i < 9; i++)
            {
                if (isTypewriting)
                {
                    camera.DrawString(Font, m_typewriterString, AbsPosition + outlineBoundVector, m_outlineColour * opacity, MathHelper.ToRadians(AbsRotation), Anchor, AbsScale * m_internalFontScale, Flip, Layer);
                }
                else
                {
                    camera.DrawString(Font, AlignedText, AbsPosition + outlineBoundVector, m_outlineColour * opacity, MathHelper.ToRadians(AbsRotation), Anchor, AbsScale * m_internalFontScale, Flip, Layer);
                }
                //Draw the colourText additions
                foreach (ColourTextStruct structData in m_colourStructList)
                {
                    Vector2 posOffset = structData.posOffset + outlineBoundVector;

                    if (AbsRotation != 0)
                    {
                        posOffset = CDGMath.RotatedPoint(posOffset, Vector2.Zero, AbsRotation);
                    }
                    camera.DrawString(Font, structData.text, AbsPosition + posOffset, m_outlineColour * opacity, MathHelper.ToRadians(AbsRotation), Anchor, AbsScale * m_internalFontScale, Flip, Layer);

                }
                // After every third pass the X offset returns to -width and the row moves down by
                // width.
                if ((i + 1) % 3 == 0)
                {
                    outlineBoundVector.X = -width;
                    outlineBoundVector.Y += width;
                }
                else
                {
                    outlineBoundVector.X += width;
                }
            }
        }

        /// <summary>
        /// Returns a characters-per-second speed for StartTypewriting so the reveal takes about
        /// duration seconds, using Draw's weights: 1 interval per plain character, 4 per comma and
        /// 7 per stop mark. For example, "Hi, ok." has 5 plain characters, 1 comma and 1 stop, 16
        /// intervals in all, so a duration of 2 gives 8.
        /// </summary>
        public float CalculateTypewritingSpeed(float duration)
        {
            int normalChars = 0;
            int commaChars = 0;
            int stopChars = 0;

            char[] textChars = AlignedText.ToCharArray();
            for (int i = 0; i < textChars.Length; i++)
            {
                char c = textChars[i];
                if (c == ',' || c == '，')
                {
                    commaChars++;
                }
                else if (c == '.' || c == '!' || c == '?' ||
                    c == '｡' || c == '？' || c == '！')
                {
                    stopChars++;
                }
                else
                {
                    normalChars++;
                }
            }
            
            return (normalChars + (commaChars * 4) + (stopChars * 7)) * (1.0f/duration);
        }

        /// <summary>
        /// Inverse of CalculateTypewritingSpeed: the same "Hi, ok." at speed 8 is 16 intervals of
        /// 0.125 s, 2 seconds. Both methods read AlignedText, so the text and layout must be set
        /// first.
        /// </summary>
        public float CalculateTypewritingDuration(float speed)
        {
            int normalChars = 0;
            int commaChars = 0;
            int stopChars = 0;

            char[] textChars = AlignedText.ToCharArray();
            for (int i = 0; i < textChars.Length; i++)
            {
                char c = textChars[i];
                if (c == ',' || c == '，')
                {
                    commaChars++;
                }
                else if (c == '.' || c == '!' || c == '?' ||
                    c == '｡' || c == '？' || c == '！')
                {
                    stopChars++;
                }
                else
                {
                    normalChars++;
                }
            }

            return (normalChars*(1.0f/speed)) + (commaChars * (1.0f / speed) * 4) + (stopChars * (1.0f / speed) * 7);
        }

        /// <summary>
        /// speed is in characters per second and is stored as its reciprocal. The index starts at
        /// -1, so the first character appears after one full interval of Draw calls.
        /// </summary>
        public virtual void StartTypewriting(float speed)
        {
            m_isTypewriting = true;
            m_pauseTypewriting = false;
            m_typewriterSpeed = 1.0f/speed;
            m_typewriterString = "";
            m_typewriterCounter = 0;
            m_typewriterIndex = -1;
        }

        /// <summary>
        /// Clears typewriting either way, so Draw returns to drawing the full aligned text.
        /// completeTypewriting only decides whether the revealed string and index jump to the end.
        /// </summary>
        public virtual void StopTypewriting(bool completeTypewriting)
        {
            m_isTypewriting = false;
            m_pauseTypewriting = false;
            if (completeTypewriting)
            {
                m_typewriterString = AlignedText;
                m_typewriterIndex = AlignedText.Length - 1;
            }
        }

        /// <summary>
        /// Only freezes the timer; Draw keeps drawing the revealed prefix.
        /// </summary>
        public virtual void PauseTypewriting()
        {
            m_pauseTypewriting = true;
        }

        public virtual void ResumeTypewriting()
        {
            m_pauseTypewriting = false;
        }

        /// <summary>
        /// A tag is "&lt;Name&gt;word" or "&lt;R,G,B&gt;word" and colours the text following it;
        /// the tag is removed from the returned string. Each pass removes one tag, and the loop
        /// ends once no '&lt;' remains.
        /// </summary>
        protected virtual string StartParseColour(string text)
        {
            m_colourStructList.Clear();
            int startColourIndex = text.IndexOf('<');
            string result = text;
            while (startColourIndex != -1)
            {
                int instanceIndex = 1;
                int endColourIndex = result.IndexOf('>', startColourIndex);
                string colourString = result.Substring(startColourIndex + 1, endColourIndex - startColourIndex - 1);
                Color colour = Color.White;
                // The tag name is first looked up by reflection as a static Color property.
                // Otherwise it is read as "R,G,B", each part a byte, with alpha kept at White's
                // 255.
                System.Reflection.PropertyInfo colourProperty = typeof(Color).GetProperty(colourString);
                if (colourProperty != null)
                {
                    colour = (Color)colourProperty.GetValue(null, null);
                }
                else
                {
                    string[] rgbSplit = colourString.Split(',');
                    colour.R = byte.Parse(rgbSplit[0]);
                    colour.G = byte.Parse(rgbSplit[1]);
                    colour.B = byte.Parse(rgbSplit[2]);
                }

                int endWordIndex;
                // Logographic text colours the single character after the tag. Otherwise the word
                // runs to the next space or the end of the text, cut short by a newline, another
                // '<' or a '['.
                if (IsLogographicText) endWordIndex = endColourIndex + 2;
                else endWordIndex = result.IndexOf(" ", endColourIndex);
                if (endWordIndex == -1) endWordIndex = result.Length;

                //Check for delimiters that would end the chain earlier
                if (!IsLogographicText)
                {
                    int indexOf = result.IndexOf("\n", endColourIndex);
                    if (indexOf < endWordIndex && indexOf != -1)
                    {
                        endWordIndex = indexOf;
                    }
                    indexOf = result.IndexOf("<", endColourIndex);
                    if (indexOf < endWordIndex && indexOf != -1)
                    {
                        endWordIndex = indexOf;
                    }
                    indexOf = result.IndexOf("[", endColourIndex);
                    if (indexOf < endWordIndex && indexOf != -1)
                    {
                        endWordIndex = indexOf;
                    }
                }

                string tempString = result.Substring(endColourIndex + 1, endWordIndex - endColourIndex - 1);

                int resLength = result.Length;

                string outString = "";
                // The string searched for equals the opening tag. Since startColourIndex is the
                // first '<', its first match is the tag just parsed, which is removed.
                string closingTag = "<" + colourString + ">";
                int endIndex = result.IndexOf(closingTag);
                if (endIndex >= 0)
                {
                    outString = result.Substring(0, endIndex) + result.Substring(endIndex + closingTag.Length);
                }
                else
                {
                    outString = result;
                }

                result = outString;
                startColourIndex = result.IndexOf('<');

                //Now find the instance of the word in the sentence
                int newLength = resLength - result.Length;
                endColourIndex -= newLength;

                int wordInstanceIndex = result.IndexOf(tempString);
                // instanceIndex ends as 1 plus the earlier occurrences of the word. An occurrence
                // is skipped when its next ']' comes before the next space or, with no space after
                // it, before the next newline. For example, "a <Red>cat sat" becomes "a cat sat"
                // with "cat" as instance 1.
                while (wordInstanceIndex >= 0)
                {
                    bool addInstance = true;

                    if (wordInstanceIndex >= endColourIndex) addInstance = false;
                    if (wordInstanceIndex > 0 && !IsLogographicText)
                    {
                        int closingTagIndex = result.IndexOf(']', wordInstanceIndex);
                        int spaceIndex = result.IndexOf(' ', wordInstanceIndex);
                        int nextlineIndex = result.IndexOf('\n', wordInstanceIndex);
                        if (closingTagIndex > 0)
                        {
                            if (closingTagIndex < spaceIndex) addInstance = false;
                            if (spaceIndex == -1 && closingTagIndex < nextlineIndex)
                                addInstance = false;
                        }
                    }
                    if (addInstance) instanceIndex++;

                    if (wordInstanceIndex >= result.Length) break;
                    wordInstanceIndex = result.IndexOf(tempString, wordInstanceIndex + 1);
                }

                // Logographic tags and single-space words only lose their tag, and no coloured
                // entry is kept for them.
                if (IsLogographicText == false && tempString != " ")
                {
                    ColourTextStruct colourStruct = new ColourTextStruct();
                    colourStruct.color = colour;
                    colourStruct.instanceIndex = instanceIndex;
                    colourStruct.text = tempString;
                    m_colourStructList.Add(colourStruct);
                }
            }
            return result;
        }

        protected virtual string EndParseColour(string text)
        {
            // Works on the aligned text, so offsets reflect wrapping and padding. Each coloured
            // word is located, its draw offset computed, and the word replaced in the result by
            // spaces of about the same width.
            string result = text;
            int indexOffset = 0;
            float currentLineHeight = 0f;
            float currentLineOffset = 0f;
            int currentLineCount = 0;
            for (int i = 0; i < m_colourStructList.Count; i++)
            {
                ColourTextStruct curStruct = m_colourStructList[i];

                int index = curStruct.instanceIndex;
                int instanceIndex = -1;
                // Finds the instanceIndex-th counted occurrence of the word in the unmodified
                // text, skipping those followed by ']' before a space, as StartParseColour counted
                // them.
                while (index > 0)
                {
                    instanceIndex++;
                    instanceIndex = text.IndexOf(curStruct.text, instanceIndex);

                    int closingTagIndex = text.IndexOf(']', instanceIndex);
                    int spaceIndex = text.IndexOf(' ', instanceIndex);
                    int nextlineIndex = text.IndexOf('\n', instanceIndex);

                    bool addIndex = true;

                    if (closingTagIndex > 0)
                    {
                        if (closingTagIndex < spaceIndex) addIndex = false;
                        if (spaceIndex == -1 && closingTagIndex < nextlineIndex)
                            addIndex = false;
                    }

                    if (addIndex) index--;
                }
                //Now find the index that precedes this one
                string subStr = text.Substring(0, instanceIndex);

                float topOffset = 0;
                // The text before the word is measured and scaled by internalFontScale and Scale;
                // its height shows which line the word is on.
                Vector2 offset = Font.MeasureString(subStr);

                offset *= internalFontScale * Scale;
                // A change of more than 5 pixels in measured height counts as a new line. yOffset
                // is then one line height less than that, and anything under 1 pixel is treated as
                // the first line, 0.
                if (Math.Abs(offset.Y - currentLineOffset) > 5)
                {
                    currentLineOffset = offset.Y;
                }
                float xOffset = offset.X;
                float yOffset = currentLineOffset - (Font.MeasureString("a").Y * internalFontScale.Y * ScaleY);
                if (yOffset < 1) yOffset = 0;
                int iCount = 0;
                int lineIndex = subStr.IndexOf("\n");
                // When the prefix spans several lines, the X offset is remeasured from the text
                // after the last newline only; iCount counts those newlines.
                while (lineIndex != -1)
                {
                    subStr = subStr.Substring(lineIndex + 1);
                    lineIndex = subStr.IndexOf("\n");
                    if (lineIndex == -1)
                    {
                        xOffset = Font.MeasureString(subStr).X * internalFontScale.X * ScaleX;
                    }
                    iCount += 1;
                }
                // Reaching a new line resets the horizontal drift built up by earlier fills on the
                // previous line.
                if (iCount > currentLineCount)
                {
                    currentLineCount = iCount;
                    currentLineHeight = 0;
                }

                //Work out the proper letterIndex
                int wordInstanceIndex = 0;
                int letterIndex = 0;
                string tempString = result;
                // Occurrences of this word inside earlier coloured words have already become
                // spaces in result, so they are counted first, before result is walked for the
                // rest.
                for (int j = 0; j < i; j++)
                {
                    string temp = m_colourStructList[j].text;
                    int wordInst = temp.IndexOf(curStruct.text, 0);
                    while (wordInst > -1)
                    {
                        wordInstanceIndex++;
                        if (wordInst + 1 >= temp.Length) break;
                        wordInst = temp.IndexOf(curStruct.text, wordInst + 1);
                    }
                }
                // Steps through successive occurrences in result, adding each position to
                // letterIndex, until the word's instance number is reached.
                while (wordInstanceIndex < curStruct.instanceIndex)
                {
                    letterIndex += tempString.IndexOf(curStruct.text);
                    tempString = result.Substring(letterIndex + curStruct.text.Length);
                    wordInstanceIndex++;
                    if (wordInstanceIndex < curStruct.instanceIndex)
                    {
                        letterIndex += curStruct.text.Length;
                    }
                }
                curStruct.letterIndex = letterIndex;

                // Grows a run of spaces until it is at least as wide as the word, then drops
                // spaces while the overshoot is at least two-thirds of a space. With a 20 px word
                // and 6 px spaces, 4 spaces (24 px) overshoot by 4, which is not below 4, so it
                // ends at 3 spaces (18 px).
                string spaceFill = " ";
                float textFillLength = Font.MeasureString(curStruct.text).X;
                float charOffset = Font.MeasureString(spaceFill).X;
                float charOffset2 = charOffset;
                int textFillCharLength = curStruct.text.Length;

                while (charOffset < textFillLength)
                {
                    spaceFill += " ";
                    charOffset = Font.MeasureString(spaceFill).X;
                }
                while (charOffset - textFillLength >= charOffset2 / 1.5f)
                {
                    spaceFill = spaceFill.Substring(1);
                    charOffset = Font.MeasureString(spaceFill).X;
                    currentLineHeight -= charOffset2;
                }
                float addOffset = currentLineHeight;
                if (addOffset < 0) addOffset = 0;
                // The word is drawn at its measured offset plus the width difference built up
                // between earlier fills on this line and the words they replaced, scaled like the
                // text.
                curStruct.posOffset = new Vector2(curStruct.posOffset.X + xOffset + (addOffset * ScaleX * internalFontScale.X), topOffset + yOffset);
                currentLineHeight += charOffset - textFillLength;
                m_colourStructList[i] = curStruct;

                // indexOffset holds the length change from earlier replacements and maps a
                // position in the unmodified text onto result. This needs the list to be in text
                // order.
                int adder = instanceIndex + indexOffset;
                indexOffset += spaceFill.Length - curStruct.text.Length;
                result = result.Remove(adder, textFillCharLength);
                result = result.Insert(adder, spaceFill);
            }
            return result;
        }

        protected virtual void UpdateTextSize(string text)
        {
            // Stores the unscaled size of the given string as Width and Height.
            Vector2 textDim = this.Font.MeasureString(text);
            this.m_textWidth = textDim.X;
            this.m_textHeight = textDim.Y;
        }

        protected virtual string ApplyWordWrap(string text)
        {
            // Greedy wrap: words, or single characters for logographic text, are added to the
            // current line until the next one would make it wider than WordWrap, measured after
            // ScaleX and internalFontScale. The line is then emitted without its trailing space. A
            // word wider than the limit still gets its own unbroken line, and text already within
            // the limit is returned unchanged.
            if (text != "")
            {
                string result = text;
                Vector2 textDim = this.Font.MeasureString(result);
                this.m_textWidth = textDim.X;
                this.m_textHeight = textDim.Y;
                if (WordWrap > 0)
                {
                    if (Width * (ScaleX * internalFontScale.X) > WordWrap)
                    {
                        string tempString = string.Empty;
                        string outString = string.Empty;

                        string[] split = text.Split(' ');
                        bool useSpace = true;
                        if(IsLogographicText)
                        {
                            split = text.ToCharArray().Select(c => c.ToString()).ToArray();
                            useSpace = false;
                        }

                        foreach (string str in split)
                        {
                            if (tempString.Length == 0)
                            {
                                tempString += str;
                                if(useSpace) tempString += ' ';
                            }
                            else
                            {
                                float sizeWidth = Font.MeasureString(tempString + str).X * (ScaleX * internalFontScale.X);

                                if (sizeWidth > WordWrap)
                                {
                                    if (useSpace)
                                    {
                                        outString += tempString.Substring(0, tempString.Length - 1) + '\n';
                                    }
                                    else
                                    {
                                        outString += tempString.Substring(0, tempString.Length) + '\n';
                                    }
                                    tempString = string.Empty;
                                }
                                tempString += str;
                                if (useSpace) tempString += ' ';
                            }
                        }
                        if(useSpace)
                        {
                            result = outString + tempString.Substring(0, tempString.Length - 1);
                        }
                        else
                        {
                            result = outString + tempString.Substring(0, tempString.Length);
                        }
                    }
                }
                return result;
            }
            else
            {
                return "";
            }
        }

        protected virtual string ApplyJustification(string text)
        {
            // Pads every line with spaces towards the width of the longest line, then places the
            // padding according to TextAlign.
            if (text != "")
            {
                string result = text;
                string[] split = result.Split('\n');

                float maxLineLength = 0;
                foreach (string str in split)
                {
                    float size = Font.MeasureString(str).X;
                    if (size > maxLineLength)
                    {
                        maxLineLength = size;
                    }
                }
                result = "";
                for (int i = 0; i < split.Length; i++)
                {
                    string currentLine = split[i];
                    string fillString = "";
                    while (maxLineLength > Font.MeasureString(currentLine + fillString).X)
                    {
                        fillString += " ";
                    }
                    if (Font.MeasureString(currentLine + fillString).X > maxLineLength)
                    {
                        fillString = fillString.Substring(0, fillString.Length - 1);
                    }
                    // The fill is trimmed to an even count and halved, so Center splits it evenly
                    // and Right puts both halves in front. For example, a longest line of 100 px,
                    // a 60 px line and 5 px spaces give 8 spaces, 4 on each side for Center.
                    if (fillString.Length % 2 != 0)
                    {
                        fillString = fillString.Substring(0, fillString.Length - 1);
                    }
                    fillString = fillString.Substring(0, fillString.Length / 2);
                    switch (TextAlign)
                    {
                        case TextAlign.Left:
                            result += currentLine;
                            break;
                        case TextAlign.Center:
                            result += fillString + currentLine + fillString;
                            break;
                        case TextAlign.Right:
                            result += fillString + fillString + currentLine;
                            break;
                    }
                    if (i != split.Length - 1)
                    {
                        result += "\n";
                    }
                }
                return result;
            }
            else
            {
                return "";
            }
        }

        protected virtual void ParseText(string text)
        {
            // Wraps first and pads second, so padding works on the final lines; Width and Height
            // are then set from the padded string when it is not empty.
            m_alignedText = ApplyWordWrap(text);
            m_alignedText = ApplyJustification(m_alignedText);
            if (m_alignedText != "")
            {
                UpdateTextSize(m_alignedText);
            }
        }

        public override GameObj CreateClone()
        {
            TextObj empty = new TextObj(m_fontName);
            PopulateClone(empty);
            return empty;
        }

        /// <summary>
        /// Populates a GameObj with the attributes that belong to this GameObj. Can be used when cloning GameObjs
        /// </summary>
        /// <param name="obj">The GameObj to populate</param>
        /// <remarks>Is used internally when using CreateClone to instantiate identical GameObjs. Remembering to call this when inheriting GameObj is key</remarks>
        public override void PopulateClone(object obj)
        {
            // Text is copied before FontSize, so the clone parses once at its default size and
            // again at the copied size. The base anchor is reset to zero last, which also clears
            // the clone's anchor cache. Typewriter state and the event handler are not copied.
            base.PopulateClone(obj);
            TextObj output = obj as TextObj;
            output.Text = Text;
            output.FontSize = FontSize;
            output.WidthAnchorAlign = WidthAnchorAlign;
            output.HeightAnchorAlign = HeightAnchorAlign;
            output.WordWrap = WordWrap;
            output.TextAlign = TextAlign;
            output.dropShadowColour = this.dropShadowColour;
            output.dropShadowOffset = this.dropShadowOffset;
            output.outlineColour = this.outlineColour;
            output.outlineWidth = this.outlineWidth;
            output.Anchor = Vector2.Zero;
        }

        public void AlignText(TextAlign textAlign, WidthAlign widthAlign, HeightAlign heightAlign)
        {
            // TextAlign re-parses the text, while the two anchor alignments only invalidate the
            // cached anchor.
            TextAlign = textAlign;
            WidthAnchorAlign = widthAlign;
            HeightAnchorAlign = heightAlign;
        }

        public override void Dispose()
        {
            // Guarded by IsDisposed, so a repeated call does nothing here. The font is only
            // dereferenced, not disposed.
            if(!IsDisposed)
            {
                m_font = null;

                m_colourStructList.Clear();
                m_colourStructList = null;

                m_typeWriterEventHandler = null;

                base.Dispose();
            }
        }

        #region Animation, Tween Forwards
        /// <summary>
        /// Text has no frames or tweens, so each animation, tween and collision override in this
        /// region has an empty body.
        /// </summary>
        public override void StopTween()
        {
        }

        public override void ResumeTween()
        {
        }

        public override void PauseTween()
        {
        }

        public override void PlayTween(bool loop = false, bool reverse = false, bool reverseLoop = false)
        {
        }

        public override void PlayAnimation(bool loopAnimation = false, bool reverseLoop = false)
        {
        }

        public override void PlayAnimation(string startLabel, string endLabel, bool loopAnimation = false, bool reverseLoop = false)
        {
        }

        public override void PlayAnimation(int startIndex, int endIndex, bool loopAnimation = false, bool reverseLoop = false)
        {
        }

        public override void GoToFrame(int index)
        {
        }

        public override void GoToNextFrame()
        {
        }

        public override void PlayReverseAnimation(bool loopAnimation = false, bool reverseLoop = false)
        {
        }

        public override void ChangeSprite(int spriteIndex)
        {
        }

        public override void ChangeSprite(string spriteName)
        {
        }

        public override void StopAnimation()
        {
        }

        public override void ResumeAnimation()
        {
        }

        public override void PauseAnimation()
        {
        }
        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {
        }
        #endregion

        /// <summary>
        /// Reports a single frame, and GetFrameFromLabel returns 0 for any label.
        /// </summary>
        public override int TotalFrames { get { return 1; } }
        public override int CurrentFrame { get { return 1; } }
        public override int GetFrameFromLabel(string label)
        {
            return 0;
        }

        #region Animation/Tween States
        public override bool IsAnimating { get { return false; } }
        public override bool IsAnimationPaused { get { return false; } }
        public override bool IsTweenPaused { get { return false; } }
        public override bool IsLooping { get { return false; } }
        public override bool IsReverseLooped { get { return false; } }
        #endregion
    }
}
