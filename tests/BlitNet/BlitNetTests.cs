using System;
using System.IO;
using System.Text;
using Blit;
using cs.Blit;
using Xunit;

namespace Tests.BlitNetTests
{
    public class ChannelTests
    {
        [Fact]
        public void MessagePastTheLimitThrowsAndOneAtItIsSent()
        {
            Assert.Throws<Exception>(() => BlitNet.Ordered.Make().Put(new byte[255]).Send());

            BlitNet.Ordered.Make().Put(new byte[254]).Send();
        }

        [Fact]
        public void PutStringWritesLengthByteAndUtf8ThatReadUTF8ReadsBack()
        {
            string text = "Fury \u00e9\u00e8";
            byte[] utf8 = Encoding.UTF8.GetBytes(text);

            uint before = uP2P.rTxB();
            BlitNet.Sequential.Make().Put(text).Send();
            Assert.Equal(1 + utf8.Length, (int)(uP2P.rTxB() - before));

            var stream = new MemoryStream();
            stream.WriteByte((byte)utf8.Length);
            stream.Write(utf8, 0, utf8.Length);
            stream.Position = 0;
            Assert.Equal(text, new BinaryReader(stream).ReadUTF8());
        }

        [Fact]
        public void ResetLeavesTheLicenceRefused()
        {
            BlitNet.Reset();

            Assert.False(BlitNet.DRM);
            Assert.True(BlitNet.Lobby.IsMaster);
        }
    }

    public class HelperTests
    {
        [Fact]
        public void LazyArrayGrowsOnWritePastItsEndAndKeepsWhatItHeld()
        {
            LazyArray<int> array = new int[] { 4, 5 };

            array[6] = 9;

            Assert.True(array.size > 6);
            Assert.Equal(4, array[0]);
            Assert.Equal(5, array[1]);
            Assert.Equal(9, array[6]);
            Assert.Equal(0, array[3]);
        }

        [Fact]
        public void BitfieldSetsAndClearsSingleBits()
        {
            var bits = new Bitfield(20);

            bits.set(3, true);
            bits.set(17, true);
            bits.set(3, false);

            Assert.False(bits.get(3));
            Assert.True(bits.get(17));
            Assert.False(bits.get(16));
        }

        [Fact]
        public void BitfieldTravelsAsItsBytes()
        {
            var bits = new Bitfield(9);
            bits.set(0, true);
            bits.set(8, true);

            uint before = uP2P.rTxB();
            BlitNet.Ordered.Make().Put(bits).Send();
            Assert.Equal(2, (int)(uP2P.rTxB() - before));

            var reader = new BinaryReader(new MemoryStream(new byte[] { 0x05, 0x01, 0xFF }));
            Bitfield read = reader.ReadBitfield(9);
            Assert.True(read.get(0) && read.get(2) && read.get(8));
            Assert.False(read.get(1));
            Assert.Equal(2, reader.BaseStream.Position);
        }
    }

    public class RNGTests
    {
        [Fact]
        public void DrawsStayWithinBoundsAndRepeatAfterTheSeedIsRestoredAlsoForOwnedGenerators()
        {
            RNG.srand(1234, 7);
            RNG.Seed saved = RNG.seed;

            int[] first = new int[200];
            for (int i = 0; i < first.Length; i++)
            {
                first[i] = RNG.get(1).RandomInt(-3, 3);
                Assert.InRange(first[i], -3, 3);

                float f = RNG.get(2).RandomFloat(0.5f, 2f);
                Assert.InRange(f, 0.5f, 2f);
                Assert.Contains(RNG.get(3).RandomPlusMinus(), new[] { -1, 1 });
            }
            Assert.Contains(3, first);
            Assert.Contains(-3, first);
            RNG owned = RNG.get(4).New();
            int ownedDraw = owned.RandomInt(0, 1000000);

            RNG.srand(saved.state, saved.delta);

            for (int i = 0; i < first.Length; i++)
                Assert.Equal(first[i], RNG.get(1).RandomInt(-3, 3));
            Assert.Equal(ownedDraw, RNG.get(4).New().RandomInt(0, 1000000));
        }
    }
}
