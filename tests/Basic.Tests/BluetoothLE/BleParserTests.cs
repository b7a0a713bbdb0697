/*
 * Feeds hand-built byte arrays to the V5 and V6 active program info parsers, the config register
 * parser, the config file merge and the byte-to-int helper. Each test checks either the decoded
 * fields or that an AnswerParserException is thrown on wrong lengths or counts. No container or
 * shared state is used, so this class has no collection attribute.
 */
using System.Collections.Generic;
using System.Linq;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.AnswerParser;
using Foundation.Core.BusinessLayer.DataStructures;
using Xunit;
using V5 = BluetoothLE.Core.BusinessLayer.AnswerParser.ActiveProgramInfoParser.D10.V5;
using V6 = BluetoothLE.Core.BusinessLayer.AnswerParser.ActiveProgramInfoParser.D10.V6;

namespace Basic.Tests.BluetoothLE
{
    /// <summary>
    /// The answer parsers' layouts and error paths.
    /// </summary>
    public class BleParserTests
    {
        [Fact]
        public void V6AnswerIsReadFromItsEnd()
        {
            var answer = new byte[20];
            // High nibble 2 is the program and low nibble 9 the volume.
            answer[0] = 0x29;      // program 2, volume 9
            answer[2] = 0x40 | 0x18; // receiver muted, iZoom 6
            answer[4] = 0x05;      // battery index 5
            answer[16] = 0x0C;     // ARC address 12

            var info = new V6.ActiveProgramInfoParser().ParseActiveProgramInfo(answer);

            Assert.Equal(2, info.UserControl.CurrentProgram);
            Assert.Equal(9, info.UserControl.CurrentVcPosition);
            Assert.Equal(6, info.UserControl.IntelliZoom);
            Assert.True(info.UserControl.ReceiverMuted);
            Assert.Equal(5, info.PowerManagement.BatteryStatus);
            Assert.Equal(12, info.Arc.ArcAddress);
        }

        /// <summary>
        /// Both shorter and longer answers are refused, as well as null.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData(new byte[] { 1, 2, 3 })]
        [InlineData(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21 })]
        public void V6RefusesAnswersThatAreNot20Bytes(byte[] answer)
        {
            Assert.Throws<AnswerParserException>(() => new V6.ActiveProgramInfoParser().ParseActiveProgramInfo(answer));
        }

        [Fact]
        public void V5RefusesAnAnswerEndingBeforeItsLastBlock()
        {
            // Sixteen bytes are too few for V5.
            Assert.Throws<AnswerParserException>(() => new V5.ActiveProgramInfoParser().ParseActiveProgramInfo(new byte[16]));
        }

        /// <summary>
        /// Length 74 is refused on its own, since 75 is the length accepted elsewhere; at 75 bytes,
        /// a program count of 12 is refused.
        /// </summary>
        [Theory]
        [InlineData(74, 0)]
        [InlineData(75, 12)]
        public void ConfigRegistersOfWrongLengthOrWithTooManyProgramsAreRefused(int length, byte programCount)
        {
            var data = new byte[length];
            // Byte 6 holds the program count.
            data[6] = programCount;

            Assert.Throws<AnswerParserException>(() => new ConfigRegistersParser().ParseConfigRegisters(data));
        }

        [Fact]
        public void MergedConfigFileTakesEachSidesCrcAndVolume()
        {
            var parser = new ConfigRegistersParser();
            byte[] left = new byte[75];
            byte[] right = new byte[75];
            // Byte 0 is each side's CRC and byte 8 the first program's VC value, as the assertions
            // below read them.
            left[0] = 0x11;
            right[0] = 0x22;
            left[6] = right[6] = 1;
            left[8] = 5;
            right[8] = 9;

            var files = new Dictionary<Foundation.Core.BusinessLayer.Configuration.EnumEarSide, ConfigFile>
            {
                { Foundation.Core.BusinessLayer.Configuration.EnumEarSide.Left, parser.ParseConfigRegisters(left) },
                { Foundation.Core.BusinessLayer.Configuration.EnumEarSide.Right, parser.ParseConfigRegisters(right) }
            };
            // The merged file comes back through the out parameter and takes CRC and VC from each
            // side separately.
            Assert.Equal(EnumConfigFileMergeStatus.Success, new ConfigFileProcessor().MergeConfigFiles(files, out ConfigFile merged));

            Assert.Equal(0x11, merged.CrcLeft);
            Assert.Equal(0x22, merged.CrcRight);
            Assert.Equal(5, merged.ProgramList[0].VcValueLeft);
            Assert.Equal(9, merged.ProgramList[0].VcValueRight);
        }

        [Fact]
        public void ByteArrayToIntRefusesMoreThanFourBytes()
        {
            // The bytes are read high byte first, so 1, 2, 3 gives 0x010203 (66051).
            Assert.Equal(0x010203, new AnswerParserUtils().ByteArrayToInt(new byte[] { 1, 2, 3 }));
            Assert.Throws<AnswerParserException>(() => new AnswerParserUtils().ByteArrayToInt(new byte[5]));
        }
    }
}
