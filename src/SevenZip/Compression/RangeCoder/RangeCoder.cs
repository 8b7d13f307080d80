namespace SevenZip.Compression.RangeCoder
{
	/// <summary>
	/// Range decoder of LZMA: Range and Code narrow as bits are decoded, and a byte of the stream
	/// is shifted in whenever Range drops below kTopValue.
	/// </summary>
	class Decoder
	{
		public const uint kTopValue = (1 << 24);
		public uint Range;
		public uint Code;
		public System.IO.Stream Stream;

		public void Init(System.IO.Stream stream)
		{
			Stream = stream;
			Code = 0;
			Range = 0xFFFFFFFF;
			for (int i = 0; i < 5; i++)
				Code = (Code << 8) | (byte)Stream.ReadByte();
		}
	}
}
