using System;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    /// <summary>
    /// A sprite that glows: its opacity pulses between full and half, glowSpeed times a second.
    /// </summary>
    public class Glow_SpriteObj : BrawlerSpriteObj
    {
        private const float GLOW_DEPTH = 0.5f;

        private float m_glowCounter;

        public float glowSpeed { get; set; }

        public Glow_SpriteObj(string spriteName)
            : base(spriteName)
        {
            glowSpeed = 1;
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (!IsAnimationPaused)
            {
                m_glowCounter += elapsedSeconds * glowSpeed * MathHelper.TwoPi;
            }

            float storedOpacity = Opacity;
            Opacity = storedOpacity * (1 - GLOW_DEPTH * (0.5f - 0.5f * (float)Math.Cos(m_glowCounter)));
            base.Draw(camera, elapsedSeconds);
            Opacity = storedOpacity;
        }
    }
}
