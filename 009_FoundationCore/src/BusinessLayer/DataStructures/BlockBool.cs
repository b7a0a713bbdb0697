namespace Foundation.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// A flag at bitPosition (counted from the most significant bit) in a <see cref="BaseBlock"/>.
    /// </summary>
    public class BlockBool
    {
        private readonly BlockInt _bits;

        public BlockBool(int bitPosition, int bitLength)
        {
            _bits = new BlockInt(bitPosition, bitLength);
        }

        public bool GetValue(BaseBlock block, byte[] data)
        {
            return _bits.GetValue(block, data) != 0;
        }
    }
}
