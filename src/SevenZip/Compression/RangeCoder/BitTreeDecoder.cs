/*
 * Decodes n-bit symbols from a range decoder by walking a binary tree of adaptive bit models,
 * where node m has children 2m and 2m+1. Index 0 is never used, which is why Init starts at 1.
 */
namespace SevenZip.Compression.RangeCoder {
struct BitTreeDecoder
{
	private BitDecoder[] Models;
  private int NumBitLevels;

	public BitTreeDecoder(int numBitLevels)
	{
		NumBitLevels = numBitLevels;
		Models = new BitDecoder[1 << numBitLevels];
	}

	public void Init()
	{
		for(uint i = 1; i < (1 << NumBitLevels); i++)
			Models[i].Init();
	}

	public uint Decode(Decoder rangeDecoder)
	{
		uint m = 1;
    for (int bitIndex = NumBitLevels; bitIndex > 0; bitIndex--)
		  m = (m << 1) + Models[m].Decode(rangeDecoder);
    // m starts at 1 and gains one bit per level, so subtracting 2^n yields the symbol. With n = 3
    // and bits 1, 0, 1, m goes 3, 6, 13 and the result is 5.
    return m - ((uint)1 << NumBitLevels);
	}

  public uint ReverseDecode(Decoder rangeDecoder)
  {
    uint m = 1;
    uint symbol = 0;
    for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
    {
      uint bit = Models[m].Decode(rangeDecoder);
      m <<= 1;
      m += bit;
      symbol |= (bit << bitIndex);
    }
    return symbol;
  }

  public static uint ReverseDecode(BitDecoder[] Models , uint startIndex, 
      Decoder rangeDecoder, int NumBitLevels)
  {
    uint m = 1;
    uint symbol = 0;
    for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
    {
      uint bit = Models[startIndex + m].Decode(rangeDecoder);
      m <<= 1;
      m += bit;
      symbol |= (bit << bitIndex);
    }
    return symbol;
  }
}
}
