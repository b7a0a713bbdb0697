/*
 * Parses one instrument's 75 register bytes into a ConfigFile with its flags, brand code and
 * programs. Since the bytes come from one side, every left and right pair gets the same value.
 * ConfigFileProcessor later replaces the right values with those from the right instrument.
 */
using System.Collections.Generic;
using Foundation.Core.BusinessLayer.DataStructures;

namespace Foundation.Core.BusinessLayer.AnswerParser
{
    /// <summary>
    /// Parses the 75 configuration register bytes of one hearing instrument:
    /// bytes 0-2 the file's CRC (least significant byte first), byte 3 and 4 flags, byte 5 the brand code,
    /// byte 6 the number of programs, then 6 bytes a program (name label, volume, tinnitus volume, sound
    /// balance as signed byte, CROS volume, flags with CROS enabled in bit 0).
    /// </summary>
    public class ConfigRegistersParser
    {
        /// <summary>
        /// 75 leaves room for 7 header bytes plus at most 11 programs (7 + 66 = 73). 12 programs
        /// would need 79.
        /// </summary>
        public const int ConfigFileLength = 75;
        public const int ProgramsStart = 7;
        public const int ProgramLength = 6;

        public ConfigFile ParseConfigRegisters(byte[] data)
        {
            if (data == null || data.Length != ConfigFileLength)
            {
                throw new AnswerParserException("Configuration registers must be " + ConfigFileLength + " bytes");
            }
            // The count is a byte (0 to 255), so it is checked against the length before any
            // program is read.
            int programCount = data[6];
            // For example, a count of 11 needs 73 bytes and passes, while 12 needs 79 and throws.
            if (ProgramsStart + programCount * ProgramLength > ConfigFileLength)
            {
                throw new AnswerParserException("Configuration registers hold too many programs: " + programCount);
            }
            // Shift binds tighter than |, so this is a 24-bit little-endian value. For example,
            // 0x34, 0x12, 0x00 gives 0x1234 = 4660.
            int crc = data[0] | data[1] << 8 | data[2] << 16;
            var configFile = new ConfigFile
            {
                CrcLeft = crc,
                CrcRight = crc,
                ArcEnabled = IsSet(data[3], 0),
                ArcPairingOverRfDisabled = IsSet(data[3], 1),
                NeutralBrandFlag = IsSet(data[3], 2),
                BinuaralFitted = IsSet(data[3], 3),
                Fb4H = IsSet(data[3], 4),
                Aad = IsSet(data[3], 5),
                WlsMasterDeviceLeft = IsSet(data[3], 6),
                VcDecoupled = IsSet(data[3], 7),
                TinnitusDecoupled = IsSet(data[4], 0),
                NeleAvailable = IsSet(data[4], 1),
                OwnVoiceDetectionTraining = IsSet(data[4], 2),
                BrandCode = data[5],
                ProgramList = new List<Program>()
            };
            for (int i = 0; i < programCount; i++)
            {
                // Program i takes bytes start to start + 5. For example, program 2 starts at 7 +
                // 12 = 19.
                int start = ProgramsStart + i * ProgramLength;
                configFile.ProgramList.Add(new Program
                {
                    ProgramID = i,
                    ProgramNameLabel = data[start],
                    VcValueLeft = data[start + 1],
                    VcValueRight = data[start + 1],
                    TinnitusValueLeft = data[start + 2],
                    TinnitusValueRight = data[start + 2],
                    ScValue = (sbyte)data[start + 3],
                    CrossVcValue = data[start + 4],
                    CrosEnabledLeft = IsSet(data[start + 5], 0),
                    CrosEnabledRight = IsSet(data[start + 5], 0)
                });
            }
            return configFile;
        }

        /// <summary>
        /// Bit 0 is the least significant. For example, 0x05 has bits 0 and 2 set.
        /// </summary>
        private static bool IsSet(byte value, int bit)
        {
            return (value & (1 << bit)) != 0;
        }
    }
}
