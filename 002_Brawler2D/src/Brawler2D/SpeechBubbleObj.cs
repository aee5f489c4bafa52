/*
 * Draws a three-piece speech bubble (left cap, stretchable centre, right cap) with a child text
 * object, and stretches the centre to fit the text or a given width. SetText, SetNonLocText and
 * ForceWidth all resize with the same formula. A flag records whether the last resize was forced,
 * so RefreshTextObjs only refits to the text when it was not. Draw swaps in linear sampling for
 * the bubble's children and then restores the previous sampler.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    /// <summary>
    /// Expects the loaded container to hold the left, centre and right sprites as its first three
    /// children, in that order.
    /// </summary>
    public class SpeechBubbleObj : BrawlerContainerObj
    {
        private BrawlerTextObj m_speechBubbleText;
        private SpriteObj m_speechBubbleCentre;
        private SpriteObj m_speechBubbleLeft;
        private SpriteObj m_speechBubbleRight;
        private bool m_usingForcedWidth;

        public BrawlerTextObj SpeechBubbleText
        {
            get
            {
                return m_speechBubbleText;
            }
        }

        public SpeechBubbleObj() : base("SpeechBubble_Container")
        {
            m_speechBubbleLeft = GetChildAt(0) as SpriteObj;
            m_speechBubbleCentre = GetChildAt(1) as SpriteObj;
            m_speechBubbleRight = GetChildAt(2) as SpriteObj;
            m_speechBubbleText = new BrawlerTextObj("Banger35");
            m_speechBubbleText.FontSize = 8f;
            m_speechBubbleText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Center);
            m_speechBubbleText.TextureColor = new Color(50, 50, 50);
            // The text starts at the centre piece's position, nudged up one pixel; left alignment
            // makes it grow rightwards as the centre stretches.
            m_speechBubbleText.Position = m_speechBubbleCentre.Position;
            m_speechBubbleText.Y -= 1f;
            AddChild(m_speechBubbleText);
        }

        public void SetText(string locString, bool updateWidth)
        {
            m_speechBubbleText.Text = LocaleBuilder.getString(locString, m_speechBubbleText);

            if (updateWidth == true)
            {
                m_speechBubbleCentre.Scale = Vector2.One;
                // Centre is scaled so its width is the text width plus two pixels: text 40 px
                // wide, centre sprite 6 px wide gives ScaleX 42/6 = 7.
                m_speechBubbleCentre.ScaleX = (m_speechBubbleText.SpriteBounds.Width + 2f) / m_speechBubbleCentre.SpriteBounds.Width;
                // The right cap sits one pixel inside the centre's scaled right edge, so the
                // pieces overlap and leave no gap.
                m_speechBubbleRight.X = m_speechBubbleCentre.AbsBounds.Right - 1f;
                m_usingForcedWidth = false;
            }
        }

        public void SetNonLocText(string text, bool updateWidth)
        {
            m_speechBubbleText.Text = text;

            if (updateWidth == true)
            {
                m_speechBubbleCentre.Scale = Vector2.One;
                m_speechBubbleCentre.ScaleX = (m_speechBubbleText.SpriteBounds.Width + 2f) / m_speechBubbleCentre.SpriteBounds.Width;
                m_speechBubbleRight.X = m_speechBubbleCentre.AbsBounds.Right - 1f;
                m_usingForcedWidth = false;
            }
        }

        public void ForceWidth(float forcedWidth)
        {
            m_speechBubbleCentre.Scale = Vector2.One;
            m_speechBubbleCentre.ScaleX = (forcedWidth) / m_speechBubbleCentre.SpriteBounds.Width;
            m_speechBubbleRight.X = m_speechBubbleCentre.AbsBounds.Right - 1f;
            // Marks the width as forced so RefreshTextObjs will not refit it to the text.
            m_usingForcedWidth = true;
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            SamplerState prevSampler = camera.GraphicsDevice.SamplerStates[0];
            camera.GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;
            base.Draw(camera, elapsedSeconds);
            // Restores sampler slot 0 so drawing after the bubble keeps whatever sampler was set
            // before.
            camera.GraphicsDevice.SamplerStates[0] = prevSampler;
        }

        /// <summary>
        /// Refits the bubble to its current text, for example after the text object changes outside
        /// SetText; does nothing while a forced width is in effect.
        /// </summary>
        public void RefreshTextObjs()
        {
            if (m_usingForcedWidth == false)
            {
                m_speechBubbleCentre.Scale = Vector2.One;
                m_speechBubbleCentre.ScaleX = (m_speechBubbleText.SpriteBounds.Width + 2f) / m_speechBubbleCentre.SpriteBounds.Width;
                m_speechBubbleRight.X = m_speechBubbleCentre.AbsBounds.Right - 1f;
            }
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_speechBubbleCentre = null;
                m_speechBubbleLeft = null;
                m_speechBubbleRight = null;
                m_speechBubbleText = null;

                base.Dispose();
            }
        }
    }
}
