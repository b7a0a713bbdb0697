/*
 * Serialises the mock Fb4H data into 93 bytes. The same 6-byte package, built from the current
 * property values, is repeated 15 times, followed by the operation timer in 3 bytes, low byte
 * first.
 */
namespace BluetoothLE.Core.DeviceMock.Data
{
    /// <summary>
    /// The Fb4H (usage) data of the mock hearing instruments: 15 equal 6-byte packages, then the 3-byte operation
    /// timer low byte first, as DataFetchingService and Fb4HParser read the 93 bytes.
    /// </summary>
    public class MockFb4HData
    {
        private const int Fb4HDataLength = 93;
        private const int PackageCount = 15;
        private const int PackageLength = 6;

        public byte OwnVoice { get; set; } = 3;
        public byte Wind { get; set; }
        public byte Class1 { get; set; } = 6;
        public byte Class2 { get; set; } = 2;
        public byte Class3 { get; set; } = 1;
        public byte Class4 { get; set; } = 1;
        public byte Class5 { get; set; }
        public byte Class6 { get; set; } = 5;
        public byte LevelMax { get; set; } = 78;
        public byte LevelMean { get; set; } = 62;
        public uint OperationTime { get; set; } = 1200;

        public byte[] ToByteArray()
        {
            var data = new byte[Fb4HDataLength];
            for (int i = 0; i < PackageCount; i++)
            {
                int start = i * PackageLength;
                // Each pair of values shares one byte as two nibbles, with the second shifted up
                // by four. For example, OwnVoice 3 and Wind 0 give 0x03, and Class2 2 with Class1
                // 6 gives 0x62. A low-nibble value above 15 runs into the high nibble.
                data[start] = (byte)(OwnVoice | Wind << 4);
                data[start + 1] = (byte)(Class6 | Class5 << 4);
                data[start + 2] = (byte)(Class4 | Class3 << 4);
                data[start + 3] = (byte)(Class2 | Class1 << 4);
                data[start + 4] = LevelMax;
                data[start + 5] = LevelMean;
            }
            int timerStart = PackageCount * PackageLength;
            // Only 24 bits are kept. The default 1200 (0x0004B0) gives B0 04 00, and a value of
            // 2^24 or more loses its top byte.
            data[timerStart] = (byte)OperationTime;
            data[timerStart + 1] = (byte)(OperationTime >> 8);
            data[timerStart + 2] = (byte)(OperationTime >> 16);
            return data;
        }
    }
}
