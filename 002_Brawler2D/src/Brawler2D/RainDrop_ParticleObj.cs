/*
 * Animates a looping rain drop. Initialize places it at a random point above a random landing
 * height. Each unpaused Draw moves it down and to the left until it passes that height. It then
 * steps through splash frames and respawns one arena height above the landing point. Drawing goes
 * through the base class whether the drop is paused or not.
 */
using Microsoft.Xna.Framework;
using JalmeVik;
using cs.Blit;

namespace Brawler2D
{
    class RainDrop_ParticleObj : ParticleObj
    {
        #region Variables

        float m_endY;
        float m_startX;
        float m_speed;
        int m_frameNum = 1;
        float m_frameChangeCounter;
        float m_arenaHeight;
        float m_startingPercent;
        #endregion

        #region Properties

        public float endY
        {
            get
            {
                return m_endY;
            }
        }
        #endregion

        #region Constructors
        public RainDrop_ParticleObj()
            : base("Rain_Effect")
        {

        }
        #endregion

        #region Methods

        public void Initialize(CDGRect bounds, float height)
        {
            m_arenaHeight = height;
            m_endY = RNG.get(84).RandomFloat(
                bounds.Top + 20, bounds.Bottom);
            m_startX = RNG.get(85).RandomFloat(
                bounds.Left, bounds.Right);
            x = m_startX;
            float num = RNG.get(86).RandomFloat(0, m_arenaHeight);
            y = m_endY - num;
            // With arena height 400 and num 100, the drop starts 100 above m_endY and this value
            // is 0.75. It later shifts the respawn X.
            m_startingPercent = 1 - (num /m_arenaHeight);
            scale = new Vector2(RNG.get(87).RandomFloat(1, 2));
            m_speed = RNG.get(88).RandomFloat(1000, 1500);
            rotation = 15;



        }
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (!isPaused)
            {
                if (this.y > m_endY)
                {
                    m_frameChangeCounter += elapsedSeconds;
                    // Splash frames advance every 0.033 seconds from frame 1 up to 6, drawn
                    // unrotated. Once frame 6 is reached, the next call respawns the drop.
                    if (m_frameNum != 6)
                    {
                        if (m_frameChangeCounter > 0.033f)
                        {
                            m_frameNum++;
                            m_frameChangeCounter = 0;

                            rotation = 0;
                            ChangeSprite("Rain_Effect", m_frameNum);
                        }
                    }
                    else
                    {
                        m_frameNum = 1;
                        m_frameChangeCounter = 0;
                        y = m_endY - m_arenaHeight;
                        // Respawn X moves right by 500 times m_startingPercent, for example 375
                        // for 0.75.
                        x = m_startX + ((500f) * m_startingPercent);
                        rotation = 15;
                        ChangeSprite("Rain_Effect", m_frameNum);
                    }
                }
                else
                {
                    // While falling, the drop drifts 500 units per second to the left and m_speed
                    // (1000 to 1500) units per second down.
                    x -= 500f * elapsedSeconds;
                    y += m_speed * elapsedSeconds;
                }
            }

            base.Draw(camera, elapsedSeconds);
        }
        #endregion

    }
}
