using System.Linq;
using Microsoft.Xna.Framework;
using JalmeVik;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
using System.Xml.Linq;

namespace Brawler2D
{
    class Snowflake_ParticleObj : ParticleObj
    {
        public CDGRect zoneRect;
        private float m_speed = 0;
        private float m_rotationSpeed = 0;
        private float m_xMod = .5f;

        public Snowflake_ParticleObj(string spriteName, int frameIndex = 1) :
            base(spriteName, frameIndex)
        {
        }

        public void Initialize(Vector2 snowScale, Vector2 snowWindMod)
        {
            m_speed = cs.Blit.RNG.@get(112).RandomFloat(50, 150);
            m_rotationSpeed = cs.Blit.RNG.@get(113).RandomFloat(20, 200);

            // Set the scale for the snowflake
            float scaleMod = cs.Blit.RNG.@get(115).RandomFloat(snowScale.X, snowScale.Y);
            this.scale = new Vector2(scaleMod, scaleMod);

            m_xMod = cs.Blit.RNG.@get(118).RandomFloat(snowWindMod.X, snowWindMod.Y);
        }

        #region Draw
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (isPaused == false)
            {
                // Move the snowflake
                y += m_speed * elapsedSeconds;

                // If the snowflake has fallen out of the zone,
                // reset it back on top
                if (x < zoneRect.Left - 200 ||
                    y > zoneRect.Bottom + 200)
                {
                    if (cs.Blit.RNG.@get(119).RandomPlusMinus() > 0)
                    {
                        // Reset new position from the top
                        x = cs.Blit.RNG.@get(120).RandomFloat(zoneRect.Left, zoneRect.Right + 200);
                        y = cs.Blit.RNG.@get(121).RandomFloat(zoneRect.Top - 200, zoneRect.Top);
                    }
                    else
                    {
                        // Reset new position from the right side
                        x = cs.Blit.RNG.@get(124).RandomFloat(zoneRect.Right, zoneRect.Right + 200);
                        y = cs.Blit.RNG.@get(125).RandomFloat(zoneRect.Top, zoneRect.Bottom + 200);
                    }
                }

                float xMod = 1;

                // Reduce the modification if it is above the normal value
                if (xMod > 1)
                {
                    xMod *= .5f;
                }

                // Move it left based on the speed of the snowflake
                x -= m_speed * m_xMod * xMod * elapsedSeconds;
            }

            // Draw the particle
            base.Draw(camera, elapsedSeconds);
        }
        #endregion
    }
}
