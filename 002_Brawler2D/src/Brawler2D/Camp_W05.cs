/*
 * Makes the objects in layers 34 and 1000 of this camp bob and tilt, and turns the moon steadily.
 * Ten shared sine waves advance every frame, each with its own frequency and a random starting
 * phase. Each floating object picks one wave for vertical offset and one for rotation. Its base Y,
 * amplitudes and wave indices are kept in otherwise unused GameObj fields.
 */
using System;
using System.Collections.Generic;
using JalmeVik;
using cs.Blit;

namespace Brawler2D
{
    class Camp_W05 : Camp_Base
    {
        private List<GameObj> m_floatingObjList;
        private GameObj m_moon;
        /// <summary>
        /// Per-wave elapsed time, seeded from -5 to 5 in LoadContent so the ten waves start out of
        /// step.
        /// </summary>
        private float[] m_totalElapsedTimeArray;
        /// <summary>
        /// Latest value of each wave, in -1..1, recomputed at the start of Update.
        /// </summary>
        private float[] m_sinWaveArray;

        public Camp_W05(GameController game) : base(game)
        {
            m_floatingObjList = new List<GameObj>();
            m_totalElapsedTimeArray = new float[10];
            m_sinWaveArray = new float[10];

            m_defaultSongType = SongType.World5_BaseCamp;
        }

        public override IEnumerable<object> LoadContent()
        {
            foreach (var item in base.LoadContent())
            {
                yield return null;
            }

            m_warmongerGenericDialogue = new Dialogue_HintAllCampsNoClue_01();

            for (int i = 0; i < m_totalElapsedTimeArray.Length; i++)
            {
                m_totalElapsedTimeArray[i] = RNG.get(1110).RandomFloat(-5, 5);
            }
        }

        public override void Initialize()
        {
            m_moon = GetObjByName("Moon");

            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layerList = m_layerArray[i];

                if (layerList.layerID == 34 || layerList.layerID == 1000)
                {
                    for (int j = 0; j < layerList.count; j++)
                    {
                        GameObj gameObj = layerList.values[j];
                        // Orientation stores the object's starting Y, which is the centre of its
                        // bob. AccelerationX and AccelerationY are the bob and tilt amplitudes.
                        gameObj.Orientation = gameObj.Y;
                        gameObj.AccelerationX = RNG.get(1111).RandomFloat(5, 10);
                        gameObj.AccelerationY = RNG.get(1112).RandomFloat(1, 5);
                        // HeadingX and HeadingY hold the indices of the waves used for bobbing and
                        // tilting, bounded by RandomInt(0, Length - 1).
                        gameObj.HeadingX = RNG.get(1113).RandomInt(0, m_totalElapsedTimeArray.Length - 1);
                        gameObj.HeadingY = RNG.get(1114).RandomInt(0, m_totalElapsedTimeArray.Length - 1);

                        m_floatingObjList.Add(gameObj);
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
                // Frequency grows with the index: (i + 1) / 4 radians per second, so wave 0 runs
                // at 0.25 and wave 9 at 2.5.
                m_sinWaveArray[i] = (float)Math.Sin(m_totalElapsedTimeArray[i] * ((i + 1) / 4f));
            }

            foreach (GameObj gameObj in m_floatingObjList)
            {
                float sinWave = m_sinWaveArray[(int)gameObj.HeadingX];
                float sinWave2 = m_sinWaveArray[(int)gameObj.HeadingY];

                // Y is set absolutely from the stored base, so drift cannot build up. For example,
                // base 100, amplitude 8 and wave 0.5 give Y = 104.
                gameObj.Y = gameObj.Orientation + (sinWave * gameObj.AccelerationX);
                gameObj.Rotation = (sinWave2 * gameObj.AccelerationY);
            }

            // The moon turns at a constant 1 rotation unit per second.
            m_moon.Rotation += 1f * elapsedSeconds;

            base.Update(elapsedSeconds);
        }

        public override void Dispose()
        {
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
