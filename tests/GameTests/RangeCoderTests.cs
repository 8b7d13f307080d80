/*
 * Checks the LZMA bit-tree decoders by encoding symbols with a range encoder written here and
 * decoding them back. Encoder and decoder must use the same kBitModelTotal, kNumBitModelTotalBits
 * and kTopValue and the same 1/32 adaptation step. If any of these differ, the decoded symbols
 * drift.
 */
using System.IO;
using SevenZip.Compression.RangeCoder;
using Xunit;

public class RangeCoderTests
{
    /// <summary>
    /// LZMA's range encoder with its adaptive bit models, the counterpart of the decoder under test.
    /// </summary>
    class Encoder
    {
        public MemoryStream Stream = new MemoryStream();
        ulong low;
        uint range = 0xFFFFFFFF;
        /// <summary>
        /// A cacheSize of 1 with a zero cache makes the first ShiftLow write a leading zero byte
        /// ahead of the coded data.
        /// </summary>
        uint cacheSize = 1;
        byte cache;
        uint[] probs;

        public Encoder(int models)
        {
            probs = new uint[models];
            for (int i = 0; i < models; i++) probs[i] = BitDecoder.kBitModelTotal >> 1;
        }

        public void EncodeBit(int model, uint bit)
        {
            uint bound = (range >> BitDecoder.kNumBitModelTotalBits) * probs[model];
            // A 0 bit keeps the lower part of the range and moves its probability 1/32 of the way
            // toward kBitModelTotal. A 1 bit raises low past that part and lowers the probability
            // by 1/32.
            if (bit == 0) { range = bound; probs[model] += (BitDecoder.kBitModelTotal - probs[model]) >> 5; }
            else { low += bound; range -= bound; probs[model] -= probs[model] >> 5; }
            while (range < Decoder.kTopValue) { range <<= 8; ShiftLow(); }
        }

        void ShiftLow()
        {
            if ((uint)low < 0xFF000000 || (uint)(low >> 32) == 1)
            {
                byte temp = cache;
                // The pending cache byte goes out with any carry from bit 32 of low, followed by
                // the held 0xFF bytes; with a carry each 0xFF wraps to 0x00 through the byte cast.
                do { Stream.WriteByte((byte)(temp + (low >> 32))); temp = 0xFF; } while (--cacheSize != 0);
                cache = (byte)((uint)low >> 24);
            }
            cacheSize++;
            low = ((uint)low) << 8;
        }

        public byte[] Finish()
        {
            // Five shifts push every remaining byte of low into the stream.
            for (int i = 0; i < 5; i++) ShiftLow();
            return Stream.ToArray();
        }
    }

    const int Bits = 4;

    static void EncodeTree(Encoder encoder, uint symbol, bool reverse)
    {
        uint m = 1;
        for (int i = 0; i < Bits; i++)
        {
            uint bit = reverse ? (symbol >> i) & 1 : (symbol >> (Bits - 1 - i)) & 1;
            encoder.EncodeBit((int)m, bit);
            // The model index climbs the tree as m*2+bit. For symbol 5 (0101), forward order uses
            // models 1, 2, 5, 10, and reverse order, with bits taken from the low end, uses 1, 3,
            // 6, 13.
            m = (m << 1) | bit;
        }
    }

    [Fact]
    public void BitTreeReadsBackEncodedSymbols()
    {
        uint[] symbols = { 5, 0, 15, 9, 9, 9, 3, 12 };
        var encoder = new Encoder(1 << Bits);
        var reverseEncoder = new Encoder(1 << Bits);
        // Each order gets its own encoder and decoder because the models adapt separately; the
        // repeated 9s exercise that adaptation.
        foreach (uint s in symbols)
        {
            EncodeTree(encoder, s, false);
            EncodeTree(reverseEncoder, s, true);
        }

        var decoder = new Decoder();
        decoder.Init(new MemoryStream(encoder.Finish()));
        var tree = new BitTreeDecoder(Bits);
        tree.Init();
        var reverseDecoder = new Decoder();
        reverseDecoder.Init(new MemoryStream(reverseEncoder.Finish()));
        var reverseTree = new BitTreeDecoder(Bits);
        reverseTree.Init();
        foreach (uint s in symbols)
        {
            Assert.Equal(s, tree.Decode(decoder));
            Assert.Equal(s, reverseTree.ReverseDecode(reverseDecoder));
        }
    }
}
