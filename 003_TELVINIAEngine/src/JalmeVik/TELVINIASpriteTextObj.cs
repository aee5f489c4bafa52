using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using CDGCore;

namespace JalmeVik
{
    /// <summary>
    /// A subclass of TextObj; allows the user to insert multiple SpriteObjs into text.
    /// </summary>
    public class SpriteTextObj : TextObj
    {
        Vector2 m_spriteScale;
        public Vector2 spriteScale
        {
            get { return m_spriteScale; }
            set
            {
                m_spriteScale = value;
            }
        }

        public float spriteScaleX
        {
            get { return m_spriteScale.X; }
            set
            {
                m_spriteScale.X = value;
            }
        }

        public float spriteScaleY
        {
            get { return m_spriteScale.Y; }
            set
            {
                m_spriteScale.Y = value;
            }
        }

        protected List<SpriteObj> m_spriteList;
        public List<SpriteObj> spriteList
        {
            get { return m_spriteList; }
            set
            {
                m_spriteList = value;
            }
        }

        protected List<Vector2> m_spritePosOffset; // used for positioning the spriteObjs in the right places after factoring justification and multiple lines
        protected int m_previousStringLength;
        public bool addExtraSpriteSpacing;

        /// <summary>
        /// Creates a new SpriteTextObj.
        /// </summary>
        /// <param name="fontName">The name of the font the SpriteTextObj will use.</param>
        public SpriteTextObj(String fontName)
            : base(fontName)
        {
            m_spriteList = new List<SpriteObj>();
            m_spritePosOffset = new List<Vector2>();

            spriteScale = Vector2.One;
        }

        /// <summary>
        /// First parses the text for sprite tags/keys. Then, calls the base TextObj's ParseText method.
        /// </summary>
        /// <param name="text">The text being parsed.</param>
        protected override void ParseText(string text)
        {
            m_previousStringLength = 0;
            m_previousStringLength = text.Length;

            // make sure the main list and backup lists for SpriteObjs are instantiated
            if (m_spriteList == null)
                m_spriteList = new List<SpriteObj>();
            if (m_spritePosOffset == null)
                m_spritePosOffset = new List<Vector2>();
            m_spritePosOffset.Clear();

            // reset all sprites in the sprite list
            foreach (SpriteObj s in m_spriteList)
                ResetSprite(s);

            string txt = text;
            List<int> startIndices = new List<int>();
            List<int> endIndices = new List<int>();

            // find the indexes where the beginning '[' characters are and put them in a list.
            int index = txt.IndexOf('[');
            while (index > -1)
            {
                startIndices.Add(index);
                index = txt.IndexOf('[', index + 1);
            }
            // find the indices where the ']' characters are and put them in a list.
            index = txt.IndexOf(']');
            while (index > -1)
            {
                endIndices.Add(index);
                index = txt.IndexOf(']', index + 1);
            }
            // ERROR: make sure the number of starting and ending indices are the same
            CDGDebug.Assert(startIndices.Count == endIndices.Count, "ERROR in SpriteTextObj: Found starting index but could not find ending index. " +
                    "Make sure every '[' ends with a ']'.");


            // 1) go through each pair of '[' and ']'. create a sprite with the text inside the pair,
            // 2) also delete the pair from the actual text in the TextObj
            if (startIndices.Count > 0)
            {
                for (int i = 0; i < startIndices.Count; i++)
                {
                    int stringLength = txt.Length;
                    int lengthDilator = m_previousStringLength - stringLength;
                    txt = AddSprite(txt, startIndices[i] - lengthDilator, endIndices[i] - lengthDilator);
                }
            }
            // send the new text to the TextObj's ParseText function to finish parsing the text
            base.ParseText(txt);
        }

        protected override string ApplyWordWrap(string text)
        {
            string originalText = text;
            string newText = base.ApplyWordWrap(text);

            if (newText == originalText)
                return newText;

            // fix the offset positions for each sprite (after calling TextObj's ApplyWordWrap, which added new lines for sprites)
            if (m_spritePosOffset != null && m_spritePosOffset.Count > 0)
            {
                string[] shorterString = originalText.Split('\n');
                float charHeight = Font.MeasureString(shorterString[0]).Y * internalFontScale.Y * ScaleY;

                for (int i = 0; i < m_spritePosOffset.Count; i++)
                {
                    // determine how far to the right of the line we should place the image
                    int k = newText.IndexOf('\n');
                    int j = 0;
                    while (k != -1 && k <= m_spriteList[i].Orientation)
                    {
                        j++;
                        k = newText.IndexOf('\n', k + 1);
                    }

                    k = newText.LastIndexOf( '\n', (int)m_spriteList[i].Orientation, (int)m_spriteList[i].Orientation);
                    float hOffset = 0;

                    if (k != -1 && j > 0)
                    {
                        string sub = "";
                        if(IsLogographicText || k >= (int)m_spriteList[i].Orientation)
                            sub = newText.Substring(k + 1, (int)m_spriteList[i].Orientation - k);
                        else
                            sub = newText.Substring(k + 1, ((int)m_spriteList[i].Orientation - (k+1)));
                        hOffset = (float) Math.Round( Font.MeasureString(sub).X * internalFontScale.X * ScaleX, MidpointRounding.AwayFromZero);
                        hOffset += (float)Math.Round(m_spriteList[i].AccelerationX / 2, MidpointRounding.AwayFromZero) + (1);
                        
                        m_spritePosOffset[i] = new Vector2(hOffset, charHeight * j + charHeight / 2);
                    }
                    else
                    {
                        m_spritePosOffset[i] = new Vector2(m_spritePosOffset[i].X, charHeight * j + charHeight / 2);
                    }
                }
            }
            return newText;
        }

        // fixes the sprites' (horizontal) offsets for text justification (independent from the baseX and baseY modifiers)
        protected override string ApplyJustification(string text)
        {
            string originalText = text;
            string newText = base.ApplyJustification(text);

            float charWidth = Font.MeasureString(" ").X * internalFontScale.X * ScaleX;

            if (newText == originalText)
                return newText;

            if(m_spritePosOffset != null && m_spritePosOffset.Count > 0)
            {
                string[] shorterString = originalText.Split('\n');
                string[] longerString = newText.Split('\n');
                float charHeight = Font.MeasureString(shorterString[0]).Y * internalFontScale.Y * ScaleY;

                for (int i = 0; i < m_spritePosOffset.Count; i++)
                {
                    Vector2 pos = m_spritePosOffset[i];

                    float y = pos.Y + charHeight/2;
                    int lineNum = (int)(y / charHeight) - 1;
                    float curLine = (y / charHeight) - 1;

                    if (curLine - lineNum > 0.2f) lineNum++;

                    if (charHeight <= 0 || lineNum < 0) lineNum = 0;

                    int index = longerString[lineNum].IndexOf(shorterString[lineNum]);
                    int charShift = 0;

                    if (index != -1)
                    {
                        float extraLengthNeeded = Font.MeasureString(longerString[lineNum].Substring(0, index)).X * internalFontScale.X * ScaleX;
                        pos.X += extraLengthNeeded;
                        charShift = index;
                    }
                    else
                    {
                        index = shorterString[lineNum].IndexOf(longerString[lineNum]);
                        if (index != -1)
                        {
                            pos.X -= index * charWidth;
                            charShift = -index;
                        }
                    }

                    for (int l = 0; l < lineNum; l++)
                        charShift += longerString[l].Length - shorterString[l].Length;

                    m_spritePosOffset[i] = pos;
                    m_spriteList[i].Orientation += charShift;
                }
            }
            return newText;
        }

        protected virtual string AddSprite(string text, int startIndex, int endIndex)
        {
            SpriteObj sprite = null;

            // find an inactive sprite
            int j;
            for (j = 0; j < m_spriteList.Count; j++)
            {
                if (m_spriteList[j].Active == false)
                {
                    sprite = m_spriteList[j];
                    sprite.Orientation = 0;
                    break;
                }
            }
            // if we didn't find an inactive sprite, create a new sprite and add it to the list
            if (sprite == null)
            {
                sprite = new SpriteObj("");
                ResetSprite(sprite);
                m_spriteList.Add(sprite);
            }
            sprite.Orientation = startIndex;
            sprite.Visible = true;
            sprite.Active = true;
            sprite.forceDraw = true;

            string spriteString = text.Substring(startIndex, (endIndex - startIndex) + 1);
            string newSpriteString = spriteString.Substring(1, spriteString.Length - 2);

            string txt = text;
            Vector2 posOffset = Vector2.Zero;

            // set the sprite imagery
            sprite.ChangeSprite(newSpriteString);
            Vector2 charBounds = Font.MeasureString("a") * internalFontScale * Scale;
            float spriteHeight = sprite.SpriteBounds.Height;
            sprite.Scale = new Vector2(charBounds.Y / spriteHeight, charBounds.Y / spriteHeight);

            // add extra spaces to the string so text does not obscure the sprite. first measure how big we want it to be:

            string addExtraSpaces = " ";
            float extraSize = Font.MeasureString(addExtraSpaces).X * internalFontScale.X * ScaleX;
            float objSize = extraSize;
            float spriteWidth = (float)Math.Round(sprite.SpriteBounds.Width, MidpointRounding.AwayFromZero);

            if (addExtraSpriteSpacing)
                spriteWidth += extraSize;

            while (extraSize < spriteWidth)
            {
                addExtraSpaces += " ";
                extraSize = Font.MeasureString(addExtraSpaces).X * internalFontScale.X * ScaleX;
            }

            // our length of the yet-unchanged text and find where the sprite string starts; add enough spaces to make sure the SpriteObj won't be obscured
            string textAfterStartingIndex = txt.Substring((startIndex));
            int colonIndex = textAfterStartingIndex.IndexOf(spriteString);

            // if the string was found, add extra spaces to the string
            if (colonIndex >= 0)
            {
                string preString = txt.Substring(0, startIndex + colonIndex);
                string postString = (textAfterStartingIndex.Substring(colonIndex + spriteString.Length));
                txt = (preString + addExtraSpaces + postString);
            }

            // Add the position offset to the list so it can be used to draw the sprite. (Also adjust for line breaks.)

            // get the text leading up to the sprite
            string spriteText = text.Substring(0, startIndex);
            Vector2 charSizeBeforeSprite = Font.MeasureString(spriteText);

            // determine how far down the sprite should be placed
            float vOffset = charSizeBeforeSprite.Y * internalFontScale.Y * ScaleY - charBounds.Y / 2;
            if (vOffset <= 0)
                vOffset = charBounds.Y / 2;

            int lineBreakIndex = spriteText.IndexOf("\n");

            // if there are line breaks, we need to see what our current position is at
            while (lineBreakIndex != -1)
            {
                spriteText = spriteText.Substring(lineBreakIndex + 1);
                lineBreakIndex = spriteText.IndexOf("\n");
            }

            // recalculate the string width until the difference between the spriteWidth and the string width is tiny
            bool extraSpace = false;
            while ((extraSize - spriteWidth) >= (objSize / 1.5f))
            {
                addExtraSpaces = addExtraSpaces.Substring(1);
                extraSpace = true;
                extraSize = Font.MeasureString(addExtraSpaces).X * internalFontScale.X * ScaleX;
            }

            // if we've changed the number of extra spaces
            if (extraSpace == true)
            {
                // remove the text between the starting '[' and ']' characters (as well as those characters themselves)
                if (colonIndex >= 0)
                {
                    string preString = txt.Substring(0, startIndex + colonIndex);
                    string postString = (textAfterStartingIndex.Substring(colonIndex + spriteString.Length));
                    txt = (preString + addExtraSpaces + postString);
                }
                else
                    txt = text;
            }

            // determine how far the sprite should be offset on the horizontal axis from the start of the line it's in
            float spriteAtLinePosOffset = Font.MeasureString(spriteText).X; // determine how far it should be in the continuing line
            float baselineOffset = (float) Math.Round(spriteAtLinePosOffset * internalFontScale.X * ScaleX, MidpointRounding.AwayFromZero);
            posOffset.X = (float)Math.Round(baselineOffset + (extraSize / 2), MidpointRounding.AwayFromZero) + 1; // + 1 for outline
            posOffset.Y = vOffset;

            sprite.AccelerationX = extraSize;
            m_spritePosOffset.Add(posOffset);

            return txt;
        }

        /// <summary>
        /// Stops the typewriting process and makes all the SpriteObjs fully visible.
        /// </summary>
        /// <param name="completeTypewriting">Determines whether or not all the text is immediately written or not.</param>
        public override void StopTypewriting(bool completeTypewriting)
        {
            base.StopTypewriting(completeTypewriting);

            if (completeTypewriting)
            {
                foreach (SpriteObj s in m_spriteList)
                    s.Visible = true;
            }
        }

        /// <summary>
        /// Draws the SpriteTextObj.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);

            DrawSprites(camera, elapsedSeconds);
        }

        /// <summary>
        /// Draws the SpriteObjs only.
        /// </summary>
        protected virtual void DrawSprites(Camera2D camera, float elapsedSeconds)
        {
            // loop through each sprite and properly set its position, then draw
            for (int i = 0; i < m_spriteList.Count; i++)
            {
                SpriteObj s = m_spriteList[i];
                if (s.Active == true)
                {
                    if (isTypewriting == false)
                        s.Visible = Visible;
                    s.Opacity = AbsOpacity; // Get the absolute opacity so the opacity for the overlaid UIObj can be taken into account
                    s.Rotation = Rotation;

                    if (Rotation == 0.0f)
                        s.Position = AbsPosition + m_spritePosOffset[i] - Anchor * internalFontScale * AbsScale;
                    else
                        s.Position = AbsPosition + CDGMath.RotatedPoint(m_spritePosOffset[i] - Anchor * internalFontScale * AbsScale, Rotation);

                    // if the sprite isn't supposed to be visible yet, don't make it visible.
                    if (isTypewriting)
                    {
                        int length = m_typewriterString.Length;
                        if (length > s.Orientation)
                            s.Visible = true;
                        else
                            s.Visible = false;
                    }

                    Vector2 prevScale = s.Scale;
                    s.Scale *= spriteScale;
                    s.Draw(camera, elapsedSeconds);
                    s.Scale = prevScale;
                }
            }
        }

        /// <summary>
        /// Resets a SpriteObj. This is mostly for internal usage to make sure SpriteObjs are reused properly.
        /// </summary>
        private void ResetSprite(SpriteObj sprite)
        {
            sprite.Visible = false;
            sprite.Active = false;
            sprite.Scale = (Vector2.One);
            sprite.Rotation = 0;
            sprite.Opacity = 1.0f;
            sprite.TextureColor = (Color.White);
            sprite.Flip = SpriteEffects.None;
            sprite.AnimationSpeed = 0f;
            sprite.Layer = 1f;
        }

        /// <summary>
        /// Disposes the SpriteTextObj. Disposes all the SpriteObjs inside of it as well.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                // dispose all sprite objects and clear out the list
                for (int i = 0; i < m_spriteList.Count; i++)
                {
                    m_spriteList[i].Dispose();
                    m_spriteList[i] = null;
                }
                m_spriteList.Clear();
                m_spriteList = null;

                m_spritePosOffset.Clear();
                m_spritePosOffset = null;

                base.Dispose();
            }
        }

        public override GameObj CreateClone()
        {
            SpriteTextObj tObj = new SpriteTextObj(FontName);
            PopulateClone(tObj);
            return tObj;
        }
    }
}
