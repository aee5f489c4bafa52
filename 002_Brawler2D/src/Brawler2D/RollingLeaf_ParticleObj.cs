/*
 * Moves a leaf particle leftward across an arena zone with a sine sway and a steady spin. When the
 * leaf passes the zone's left edge, it wraps back to the right. Motion is advanced inside Draw
 * from the elapsed seconds, and only while the particle is not paused. startingY and zoneRect must
 * be set before the first draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Brawler2D;
using JalmeVik;

namespace Brawler2D
{
    class RollingLeaf_ParticleObj : ParticleObj
    {
        private ArenaZoneRect m_arenaZoneRect;
        private float m_speed;
        private float m_totalElapsedTime;
        private float m_startingY;
        private float m_swayAmount;
        private float m_rotationSpeed;

        public float startingY { get { return m_startingY; } set { m_startingY = value; } }

        public ArenaZoneRect zoneRect { get { return m_arenaZoneRect; } set { m_arenaZoneRect = value; } }

        public RollingLeaf_ParticleObj(string spriteName)
            : base(spriteName, 1)
        {
            // Each leaf gets its own speed, spin rate and sway amplitude.
            m_speed = cs.Blit.RNG.get(96).RandomFloat(150f, 300f);
            m_rotationSpeed = cs.Blit.RNG.get(97).RandomFloat(20f, 200f);
            m_swayAmount = cs.Blit.RNG.get(98).RandomFloat(10f, 200f);

            // The random phase offset keeps leaves from swaying in step with each other.
            m_totalElapsedTime = cs.Blit.RNG.get(99).RandomFloat(-150f, 150f);
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (this.isPaused == false)
            {
                m_totalElapsedTime += elapsedSeconds;
                // Elapsed seconds go straight into Sin, so one full sway cycle takes 2π, about 6.3
                // s.
                float sinValue = (float)Math.Sin(m_totalElapsedTime);
                this.y = startingY + (sinValue * m_swayAmount);

                if (this.x < zoneRect.Left)
                {
                    // The leaf is placed one bounds width past the right edge, with its height and
                    // phase reset, so it re-enters from outside the zone at its resting height.
                    this.x = zoneRect.Right + bounds.Width;
                    this.y = startingY;
                    m_totalElapsedTime = 0;
                }

                float speedDecay = 1;
                if (speedDecay > 1)
                    speedDecay = speedDecay * 0.5f;
                // For example, at 200 units per second and 1/60 s per frame, the leaf moves about
                // 3.3 units left each frame.
                this.x -= m_speed * speedDecay * elapsedSeconds;
                rotation += m_rotationSpeed * elapsedSeconds;
            }

            base.Draw(camera, elapsedSeconds);
        }
    }
}
