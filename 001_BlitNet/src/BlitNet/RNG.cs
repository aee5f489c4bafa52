using System.Collections.Generic;

namespace cs.Blit
{
    public class RNG
    {
        public struct Seed
        {
            public ushort state;
            public byte delta;
        }

        // The seed that peers exchange (Net.SyncRNG) and that replays store (Recording).
        public static Seed seed;

        // Every call site draws from its own stream, so that a draw at one site never shifts another's numbers.
        private static Dictionary<int, RNG> m_generators = new Dictionary<int, RNG>();

        private uint m_state;

        private RNG(uint state)
        {
            m_state = state;
        }

        public static RNG get(int id)
        {
            RNG generator;

            if (!m_generators.TryGetValue(id, out generator))
            {
                generator = new RNG(((uint)seed.state << 16 | seed.delta) ^ ((uint)id * 2654435761u));
                m_generators.Add(id, generator);
            }

            return generator;
        }

        // Restarts every stream from the given seed.
        public static void srand(ushort state, byte delta)
        {
            seed.state = state;
            seed.delta = delta;
            m_generators.Clear();
        }

        private double NextDouble()
        {
            m_state = m_state * 1664525u + 1013904223u + 2u * seed.delta;

            return (m_state >> 8) / 16777216.0;
        }

        // A generator of its own for an object, seeded from this stream, so that peers give it the same numbers.
        public RNG New()
        {
            return new RNG((uint)(NextDouble() * uint.MaxValue));
        }

        // A whole number from min to max, both included.
        public int RandomInt(int min, int max)
        {
            return min + (int)(NextDouble() * (max - min + 1));
        }

        public float RandomFloat(float min, float max)
        {
            return min + (float)NextDouble() * (max - min);
        }

        public byte RandomByte()
        {
            return (byte)RandomInt(0, 255);
        }

        public int RandomPlusMinus()
        {
            return NextDouble() < 0.5 ? -1 : 1;
        }
    }
}
