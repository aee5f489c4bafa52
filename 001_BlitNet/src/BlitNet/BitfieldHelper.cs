/*
 * Packs flags one per bit, lowest bit first, into a byte array. Put sends those raw bytes, and
 * ReadBitfield reads back (n + 7) >> 3 bytes, the same size the int constructor allocates.
 */
namespace cs.Blit
{
    public class Bitfield
    {
        internal byte[] raw;
        public Bitfield(byte[] bytes) { raw = bytes; }
        public Bitfield(int maxExclusive) { raw = new byte[(maxExclusive + 7) >> 3]; }
        /// <summary>
        /// Index 10 maps to byte 10 &gt;&gt; 3 = 1, bit 10 &amp; 7 = 2.
        /// </summary>
        public bool get<T>(T index) { int i = System.Convert.ToInt32(index); return (raw[i >> 3] & (1 << (i & 7))) != 0; }
        public bool set<T>(T index, bool value) { int i = System.Convert.ToInt32(index); raw[i >> 3] = (byte)((raw[i >> 3] & ~(1 << (i & 7))) | (value ? (1 << (i & 7)) : 0)); return value; }
    }

    public static class BitfieldHelper
    {
        public static BlitNet.Channel Put(this BlitNet.Channel channel, Bitfield data)
        {
            return channel.Put(data.raw);
        }

        public static Bitfield ReadBitfield<T>(this System.IO.BinaryReader reader, T maxExclusive)
        {
            return new Bitfield(reader.ReadBytes((System.Convert.ToInt32(maxExclusive) + 7) >> 3));
        }
    }
}
