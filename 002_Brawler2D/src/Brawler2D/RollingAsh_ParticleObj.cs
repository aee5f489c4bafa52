/*
 * Moves a half-transparent ash sprite left and down across an arena zone, sways it on a sine wave,
 * spins it, and wraps it back into the zone when it leaves. Each particle picks its own random
 * speeds, spin rate, sway strength and phase when it is constructed, so a group of them moves out
 * of step. All motion happens in Draw, which skips the movement while paused but still renders the
 * sprite.
 */
using System;
using JalmeVik;
using cs.Blit;

namespace Brawler2D
{
    /// <summary>
    /// Creates a bunch of ashes flying around the level.
    /// </summary>
    class RollingAsh_ParticleObj : ParticleObj
    {
        private ArenaZoneRect m_arenaZoneRect;

        private float m_speedX;
        private float m_speedY;
        private float m_totalElapsedTime;
        private float m_startingY;
        private float m_swayAmount;
        private float m_rotationSpeed;

        public float startingY { get { return m_startingY; } set { m_startingY = value; } }

        /// <summary>
        /// Need to set the zone rect in order to determine where to reset this ash particle upon going off screen.
        /// </summary>
        public ArenaZoneRect zoneRect { get { return m_arenaZoneRect; } set { m_arenaZoneRect = value; } }

        public RollingAsh_ParticleObj(string spriteName) :
            base(spriteName, 1)
        {
            opacity = 0.5f;

            m_speedX = RNG.get(89).RandomFloat(20, 50);
            m_speedY = RNG.get(90).RandomFloat(20, 50);
            m_rotationSpeed = RNG.get(91).RandomFloat(20, 200);
            m_swayAmount = RNG.get(92).RandomFloat(-1, 1);

            // A random starting time shifts the sine phase, so particles created together do not
            // sway in unison.
            m_totalElapsedTime = RNG.get(93).RandomFloat(-150, 150);
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (isPaused == false)
            {
                m_totalElapsedTime += elapsedSeconds;
                float sway = (float)Math.Sin(m_totalElapsedTime);
                y += m_speedY * elapsedSeconds + sway * m_swayAmount;

                // Past the left edge, the ash reappears one sprite width beyond the right edge, so
                // it slides back in from offscreen. For example, Right 1000 and width 20 give x =
                // 1020.
                if (x < zoneRect.Left)
                    x = zoneRect.Right + bounds.Width;

                // Falling below the zone resets only y, so x keeps its current value.
                if (y > zoneRect.Bottom)
                    y = startingY;

                float cameraScale = 1;
                if (cameraScale > 1) cameraScale *= 0.5f;
                x -= (m_speedX * cameraScale) * elapsedSeconds;

                rotation += m_rotationSpeed * elapsedSeconds;
            }

            base.Draw(camera, elapsedSeconds);
        }


    }
}
