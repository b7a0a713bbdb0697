/*
 * Builds a fixed 75-byte configuration file for the mock. It holds a 3-byte CRC, a flag byte, the
 * brand code, the program count and four 6-byte program records; every other byte is zero.
 * Firmware 6 gets the same bytes as firmware 5.
 */
namespace BluetoothLE.Core.DeviceMock.Data
{
    /// <summary>
    /// The mock hearing instruments' configuration file: a binaurally fitted pair with acoustic pairing (ARC) and
    /// Fb4H on and four programs, in the 75-byte configuration register layout
    /// (Foundation.Core.BusinessLayer.AnswerParser.ConfigRegistersParser), which firmware 5 and 6 share.
    /// </summary>
    public class MockConfigurationFileData : IMockConfigurationFileData
    {
        private const int ConfigFileLength = 75;
        private const int ProgramsStart = 7;
        private const int ProgramLength = 6;
        private const int ProgramCount = 4;
        private const int Crc = 0x5A3C1E;
        private const byte BrandCode = 1;
        private const byte ArcEnabled = 1 << 0;
        private const byte BinauralFitted = 1 << 3;
        private const byte Fb4H = 1 << 4;
        private const byte WlsMasterDeviceLeft = 1 << 6;
        private const byte VolumeControlPosition = 8;
        private const byte TinnitusPosition = 7;

        public byte[] ToByteArrayFW5()
        {
            var data = new byte[ConfigFileLength];
            // The CRC is stored low byte first, so 0x5A3C1E becomes 1E 3C 5A in bytes 0 to 2.
            data[0] = (byte)(Crc & 0xFF);
            data[1] = (byte)((Crc >> 8) & 0xFF);
            data[2] = (byte)(Crc >> 16);
            // The flags OR together to 0x59 (bits 0, 3, 4 and 6); byte 4 stays zero.
            data[3] = ArcEnabled | BinauralFitted | Fb4H | WlsMasterDeviceLeft;
            data[5] = BrandCode;
            data[6] = ProgramCount;
            for (int i = 0; i < ProgramCount; i++)
            {
                // Records start at byte 7, so program i occupies bytes 7+6i to 12+6i. The last
                // record ends at byte 30, which leaves bytes 31 to 74 zero.
                int start = ProgramsStart + i * ProgramLength;
                data[start] = (byte)i;
                data[start + 1] = VolumeControlPosition;
                data[start + 2] = TinnitusPosition;
            }
            return data;
        }

        public byte[] ToByteArrayFW6()
        {
            return ToByteArrayFW5();
        }
    }
}
