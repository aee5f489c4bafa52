/*
 * Three background effects, each updating its own state inside Draw before handing off to the base
 * draw. Embers move along a heading at a speed that decays toward a per-particle floor, and they
 * return to their start after leaving the 960 by 540 area. Rolling clouds draw the same sprite
 * three times per call at staggered phases, shifting X and opacity for each pass and then
 * restoring X. Dust particles jump to a new random spot in that area whenever their own randomly
 * chosen interval runs out.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    class Ember_ParticleObj : ParticleObj
    {
        public bool animate { get; set; }
        public float speed { get; set; }
        public float slowdown { get; set; }
        public Vector2 heading;
        public Vector2 startingPos;
        float m_minSpeed;
        public Ember_ParticleObj(string spriteName, int frameIndex = 1)
            : base(spriteName, frameIndex)
        {
            // Per-particle speed floor, so slowdown never brings an ember to a stop.
            m_minSpeed = cs.Blit.RNG.get(81).RandomFloat(5, 20);
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (animate)
            {
                speed = speed - (slowdown * elapsedSeconds);
                if (speed < m_minSpeed)
                {
                    speed = m_minSpeed;
                }
                position = position + (heading * speed * elapsedSeconds);
                // Leaving the 0..960 by 0..540 box snaps the ember back to startingPos, which is
                // the zero vector unless the creator sets it.
                if (x > 960 || x < 0 || y < 0 || y > 540)
                {
                    position = startingPos;
                }
            }
            base.Draw(camera, elapsedSeconds);
        }

    }

    public class RollingCloud_SpriteObj : BrawlerSpriteObj
    {
        private float m_elapsedTime = 0;
        private float m_phaseTime = 0;
        private float m_phaseTime2 = 0;

        public float internalOpacity
        {
            get { return m_internalOpacity; }
            set { m_internalOpacity = value; }
        }

        public override float Opacity
        {
            get
            {
                // Callers and Draw see the set opacity scaled by internalOpacity, so an
                // internalOpacity of 0.5 halves every pass.
                return base.Opacity * internalOpacity;
            }

            set
            {
                base.Opacity = value;
            }
        }
        private float m_internalOpacity = 1;
        public RollingCloud_SpriteObj(string spriteName)
            : base(spriteName)
        {
            // The three phase clocks start one unit apart, which staggers the three passes across
            // the cycle from -1 to 2.
            m_elapsedTime = cs.Blit.RNG.get(94).RandomFloat(1, 2);
            m_phaseTime = m_elapsedTime - 1;
            m_phaseTime2 = m_elapsedTime - 2;
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (internalOpacity <= 0) return;
            var originalX = X;
            // Scaling by 0.3 makes each 3-unit cycle last 10 real seconds, and base.Draw also
            // receives this scaled value.
            elapsedSeconds *= .3f;
            if (!IsAnimationPaused)
            {
                m_elapsedTime += elapsedSeconds;
                m_phaseTime += elapsedSeconds;
                m_phaseTime2 += elapsedSeconds;
            }

            // Each clock wraps to -1 once it passes 2.
            if (m_elapsedTime > 2)
            {
                m_elapsedTime = -1;
            }
            if (m_phaseTime > 2)
            {
                m_phaseTime = -1;
            }
            if (m_phaseTime2 > 2)
            {
                m_phaseTime2 = -1;
            }
            // The offset runs from +25 at t = -1 to -50 at t = 2. For example, t = 1.5 draws this
            // pass 37.5 left of the stored X.
            X = originalX - (m_elapsedTime * 25);


            if (m_elapsedTime > 1)
            {
                // Over (1, 2] this fades out, so t = 1.5 gives 0.5. Below zero, 1 + 2t fades in
                // and reaches 1 at t = 0.
                Opacity = 1 - (m_elapsedTime - 1);
            }
            else if (m_elapsedTime < 0)
            {
                Opacity = 1 + (m_elapsedTime * 2);
            }
            else
            {
                Opacity = 1;
            }
            base.Draw(camera, elapsedSeconds);


            X = originalX - (m_phaseTime * 25);

            if (m_phaseTime > 1)
            {
                Opacity = 1 - (m_phaseTime - 1);
            }
            else if (m_phaseTime < 0)
            {
                Opacity = 1 + (m_phaseTime * 2);
            }
            else
            {
                Opacity = 1;
            }

            // Only the middle pass is mirrored, and Flip is reset before the last pass.
            Flip = SpriteEffects.FlipHorizontally;
            base.Draw(camera, elapsedSeconds);

            X = originalX - (m_phaseTime2 * 25);

            if (m_phaseTime2 > 1)
            {
                Opacity = 1 - (m_phaseTime2 - 1);
            }
            else if (m_phaseTime2 < 0)
            {
                Opacity = 1 + (m_phaseTime2 * 2);
            }
            else
            {
                Opacity = 1;
            }
            Flip = SpriteEffects.None;

            base.Draw(camera, elapsedSeconds);

            // Restoring X leaves the stored position unchanged between frames.
            X = originalX;
        }
    }

    class Dust_ParticleObj : ParticleObj
    {
        float m_elapsedTime;
        float m_elapsedLimit;

        public Dust_ParticleObj(string spriteName, int frameIndex = 1)
            : base(spriteName, frameIndex)
        {
            // The relocation interval is drawn once per particle from RandomFloat(0, 0.05f).
            m_elapsedLimit = cs.Blit.RNG.get(78).RandomFloat(0, 0.05f);
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            m_elapsedTime += elapsedSeconds;
            if (m_elapsedTime > m_elapsedLimit)
            {
                position = new Vector2(cs.Blit.RNG.get(79).RandomInt(0, 960), cs.Blit.RNG.get(80).RandomInt(0, 540));
                // Setting the timer to 0 rather than subtracting the limit drops any leftover
                // time.
                m_elapsedTime = 0;
            }

            base.Draw(camera, elapsedSeconds);
        }

    }
}
