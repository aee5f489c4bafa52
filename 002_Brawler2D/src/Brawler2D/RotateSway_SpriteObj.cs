using System;
using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// A sprite that sways about its anchor: its rotation swings swayAmount degrees either way, swaySpeed radians a
    /// second (internalRotation, added to the rotation it is given).
    /// </summary>
    public class RotateSway_SpriteObj : BrawlerSpriteObj, ISwayObj
    {
        private float m_swayCounter;

        public float swaySpeed { get; set; }
        public float swayAmount { get; set; }
        public float internalRotation { get; set; }

        public override float Rotation
        {
            get { return base.Rotation + internalRotation; }
            set { base.Rotation = value; }
        }

        public RotateSway_SpriteObj(string spriteName)
            : base(spriteName)
        {
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (!IsAnimationPaused)
            {
                m_swayCounter += elapsedSeconds * swaySpeed;
            }
            internalRotation = swayAmount * (float)Math.Sin(m_swayCounter);
            base.Draw(camera, elapsedSeconds);
        }
    }
}
