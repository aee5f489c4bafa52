using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// A cloud that drifts slowly left across its zone (zoneRect, set by the arena to the nearest global zone) and comes
    /// back in from the zone's right once it has left it. The drift is drawn as an offset, so the position stays put.
    /// </summary>
    public class Cloud_SpriteObj : BrawlerSpriteObj, ICloudObj
    {
        private float m_driftSpeed;
        private float m_driftOffset;

        public ArenaZoneRect zoneRect { get; set; }

        public Cloud_SpriteObj(string spriteName)
            : base(spriteName)
        {
            m_driftSpeed = cs.Blit.RNG.get(1131).RandomFloat(5, 15);
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (!IsAnimationPaused)
            {
                m_driftOffset += m_driftSpeed * elapsedSeconds;
            }

            float storedX = X;
            X = storedX - m_driftOffset;
            if (zoneRect.Width > 0 && AbsBounds.Right < zoneRect.Left)
            {
                m_driftOffset -= zoneRect.Width + AbsBounds.Width;
                X = storedX - m_driftOffset;
            }
            base.Draw(camera, elapsedSeconds);
            X = storedX;
        }
    }
}
