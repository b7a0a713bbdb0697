namespace Foundation.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// A number of bitLength bits at bitPosition (counted from the most significant bit) in a <see cref="BaseBlock"/>.
    /// </summary>
    public class BlockInt
    {
        public BlockInt(int bitPosition, int bitLength)
        {
            BitPosition = bitPosition;
            BitLength = bitLength;
        }

        public int BitPosition { get; }

        public int BitLength { get; }

        public int GetValue(BaseBlock block, byte[] data)
        {
            int shift = block.Length * 8 - BitPosition - BitLength;
            ulong mask = (1UL << BitLength) - 1;
            return (int)((block.GetBits(data) >> shift) & mask);
        }
    }
}
