using System;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    /// <summary>
    /// A sprite repeated to cover an area of wrapWidth by wrapHeight (world units) from its top left corner (its
    /// position less its anchor): whole frames in rows and columns, the last ones cut to fit. It is not rotated.
    /// </summary>
    public class WrapSpriteObj : SpriteObj
    {
        public float wrapWidth { get; set; }
        public float wrapHeight { get; set; }

        public WrapSpriteObj(string spriteName)
            : base(spriteName)
        {
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            AdvanceFrames(elapsedSeconds);
            if (Sprite == null || !Visible || Opacity <= 0)
            {
                return;
            }

            Vector2 scale = AbsScale;
            Vector2 topLeft = AbsPosition - (AbsAnchor + SSAnchor) * scale;
            if (!forceDraw && !camera.RelBounds.Intersects(new CDGRect(topLeft.X, topLeft.Y, wrapWidth, wrapHeight)))
            {
                return;
            }

            CDGRect frame = SpritesheetRect;
            float tileWidth = frame.Width * scale.X;
            float tileHeight = frame.Height * scale.Y;
            if (tileWidth <= 0 || tileHeight <= 0)
            {
                return;
            }

            Color colour = TextureColor * AbsOpacity;
            for (float y = 0; y < wrapHeight; y += tileHeight)
            {
                int sourceHeight = (int)Math.Ceiling(Math.Min(frame.Height, (wrapHeight - y) / scale.Y));
                for (float x = 0; x < wrapWidth; x += tileWidth)
                {
                    int sourceWidth = (int)Math.Ceiling(Math.Min(frame.Width, (wrapWidth - x) / scale.X));
                    Rectangle source = new Rectangle((int)frame.X, (int)frame.Y, sourceWidth, sourceHeight);
                    camera.Draw(Sprite, topLeft + new Vector2(x, y), source, colour, 0, Vector2.Zero, scale, Flip, AbsLayer);
                }
            }
        }
    }
}
