/*
 * Animates a space camp cutscene: objects on layers 34 and 1000 bob up and down and sway in
 * rotation, driven by ten shared sine waves, while the moon spins steadily. LoadContent gives each
 * wave a random starting time. Initialize stores each floating object's rest height, random
 * amplitudes and chosen waves. Update advances every wave before applying them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JalmeVik;
using cs.Blit;

namespace Brawler2D
{
    class SpaceCutsceneCampScreen : CutsceneCampScreen
    {
        private List<GameObj> m_floatingObjList;

        private GameObj m_moon;

        /// <summary>
        /// Running time per wave. Random starting values between -5 and 5 put the waves out of
        /// phase with each other.
        /// </summary>
        private float[] m_totalElapsedTimeArray;
        private float[] m_sinWaveArray;

        public SpaceCutsceneCampScreen(GameController game)
            : base (game)
        {
            m_floatingObjList = new List<GameObj>();
            m_totalElapsedTimeArray = new float[10];
            m_sinWaveArray = new float[10];

            m_ambienceEventName = "event:/SFX/Environments/Space/sfx_env_space";
            levelXMLOverride = "Camp_W05";
            
        }

        public override IEnumerable<object> LoadContent()
        {
            foreach (object obj in base.LoadContent())
            {
                yield return null;
            }

            for (int i = 0; i < m_totalElapsedTimeArray.Length; i++)
            {
                m_totalElapsedTimeArray[i] = RNG.get(1123).RandomFloat(-5f, 5f);
            }
        }

        public override void Initialize()
        {
            m_moon = GetObjByName("Moon");

            for (int i = 0; i < m_layerArray_count; i++)
			{
                LayerList theLayer = m_layerArray[i];
                if (theLayer.layerID == 34 || theLayer.layerID == 1000)
                {
                    for (int j = 0; j < theLayer.count; j++)
                    {
                        GameObj obj = theLayer.values[j];
                        // Orientation holds the object's rest Y. Update rewrites Y relative to it
                        // every frame, so without this the object would oscillate around whatever
                        // Orientation held before.
                        obj.Orientation = obj.Y;
                        obj.AccelerationX = RNG.get(1124).RandomFloat(5f, 10f); // floating magnitude
                        obj.AccelerationY = RNG.get(1125).RandomFloat(1f, 5f); // rotation magnitude
                        // HeadingX and HeadingY are cast to indexes into m_sinWaveArray in Update,
                        // so they must stay below its length of ten.
                        obj.HeadingX = RNG.get(1126).RandomInt(0, m_totalElapsedTimeArray.Length - 1); // starting point
                        obj.HeadingY = RNG.get(1127).RandomInt(0, m_totalElapsedTimeArray.Length - 1);
                        m_floatingObjList.Add(obj);
                    }
                }
			}

            base.Initialize();
        }

        public override void Update(float elapsedSeconds)
        {
            for (int i = 0; i < m_totalElapsedTimeArray.Length; i++)
            {
                m_totalElapsedTimeArray[i] += elapsedSeconds;
                // Wave i runs at (i + 1) / 4 radians per second, so wave 0 is slowest and wave 9
                // fastest. For example, a time of 4 on wave 3 gives sin(4 * 1), about -0.76.
                m_sinWaveArray[i] = (float)Math.Sin(m_totalElapsedTimeArray[i] * ((i + 1f) / 4f));
            }


            foreach (GameObj obj in m_floatingObjList)
            {
                float sinFloatValue = m_sinWaveArray[(int)obj.HeadingX];
                float sinRotationValue = m_sinWaveArray[(int)obj.HeadingY];
                   
                // With a rest Y of 200, an amplitude of 8 and a sine of 0.5, the object sits at
                // 204.
                obj.Y = obj.Orientation + (sinFloatValue * obj.AccelerationX);
                obj.Rotation = (sinRotationValue * obj.AccelerationY);
            }

            // Scaling by elapsed time keeps the moon's spin at one unit per second whatever the
            // frame rate.
            m_moon.Rotation += (1f * elapsedSeconds);

            base.Update(elapsedSeconds);
        }

        public override void Dispose()
        {
            // This guard stops a second call from running Array.Clear on arrays that are already
            // null.
            if (!IsDisposed)
            {
                m_moon = null;

                m_floatingObjList.Clear();
                m_floatingObjList = null;

                Array.Clear(m_totalElapsedTimeArray, 0, m_totalElapsedTimeArray.Length);
                m_totalElapsedTimeArray = null;

                Array.Clear(m_sinWaveArray, 0, m_sinWaveArray.Length);
                m_sinWaveArray = null;

                base.Dispose();
            }
        }
    }
}
