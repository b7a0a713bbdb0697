namespace Foundation.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// A range of bytes in an answer of the hearing instrument; its fields count their bits from the block's first
    /// (most significant) bit.
    /// </summary>
    public class BaseBlock
    {
        public BaseBlock(int startIndex, int length)
        {
            StartIndex = startIndex;
            Length = length;
        }

        public int StartIndex { get; }

        public int Length { get; }

        /// <summary>
        /// The block's bytes as one number, first byte most significant. The caller checks the data is long enough.
        /// </summary>
        public ulong GetBits(byte[] data)
        {
            ulong bits = 0;
            for (int i = 0; i < Length; i++)
            {
                bits = (bits << 8) | data[StartIndex + i];
            }
            return bits;
        }
    }
}
