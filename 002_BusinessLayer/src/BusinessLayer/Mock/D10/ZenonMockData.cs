/*
 * Keeps an in-memory set of Bluetooth LE services, each a map from characteristic UUID to a byte
 * value, so BleMockAdapter can read and write without a device. The constructor fills the device
 * information, TaltalinHi and terminal I/O maps, registers them under their service UUIDs and
 * loads the table of advanced control command ids. Read returns the stored bytes for a service and
 * characteristic. Writing a command to the advanced control characteristic edits a slice of the
 * active program info bit string and re-encodes it into the TaltalinHi map. It then raises
 * ActiveProgramInfoNotifies with the new bytes, which is how state changes reach subscribers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Foundation.Core.BusinessLayer.AnswerParser;
using Foundation.Core.BusinessLayer.Logger;
using BluetoothLE.Core.BusinessLayer;

namespace BluetoothLE.Core.BusinessLayer.Mock.D10
{
    public class ZenonMockData
    {
        private const string LogTag = "ZenonMockData";

        /// <summary>
        /// Maps a command id such as "0x0103" to "start,end", the inclusive character positions in
        /// _activeProgramInfoData that the command covers. Several ids share one range; for
        /// example, 0x0201 to 0x0203 all cover positions 12 to 15.
        /// </summary>
        private readonly Dictionary<string, string> _advanceControlCommands = new Dictionary<string, string>();

        /// <summary>
        /// Bit string of '0' and '1' characters, built once by CreateConfigFileData and encoded
        /// into a terminal I/O characteristic; nothing changes it afterwards.
        /// </summary>
        private readonly StringBuilder _configFileData = new StringBuilder(600);

        private readonly Dictionary<string, byte[]> _deviceInfoService = new Dictionary<string, byte[]>();

        /// <summary>
        /// Current active program state as a 160-character bit string. Write edits it in place, and
        /// every range in _advanceControlCommands indexes into it, so any edit must keep its length
        /// unchanged.
        /// </summary>
        private StringBuilder _activeProgramInfoData = new StringBuilder(160);

        /// <summary>
        /// Maps each service UUID to its characteristic map. The inner maps are the same instances
        /// as the fields, so updates made through _taltalinHiService are what Read returns. Keys
        /// use the default case-sensitive string comparison, so lookups must match the stored
        /// spelling exactly.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, byte[]>> _services =
            new Dictionary<string, Dictionary<string, byte[]>>();

        /// <summary>
        /// Public, and also registered in _services, so changes made through this field are seen by
        /// Read and Write.
        /// </summary>
        public readonly Dictionary<string, byte[]> _taltalinHiService = new Dictionary<string, byte[]>();

        public readonly Dictionary<string, byte[]> _terminalIoService = new Dictionary<string, byte[]>();

        private readonly AnswerParserUtils _answerParserUtils;

        private readonly ILogger _logger;

        /// <summary>
        /// Order matters here. The parser and logger are assigned first because building the active
        /// program data logs, and the service data is encoded through _answerParserUtils.
        /// </summary>
        public ZenonMockData(AnswerParserUtils answerParserUtils, ILogger logger)
        {
            _answerParserUtils = answerParserUtils;
            _logger = logger;
            CreateDeviceInformationServiceData();
            CreateTaltalinHiServiceData();
            CreateTerminalIoServiceData();
            // Dictionary.Add throws on a duplicate key, so Configuration.Services.TaltalinHi must
            // differ from the two literal service UUIDs.
            CreateServices();
            CreateAdvanceControlCommandData();
        }

        /// <summary>
        /// Raised by Write after an advanced control command, with the written characteristic's
        /// UUID and the re-encoded active program bytes; BleMockAdapter subscribes to it in
        /// StartNotify.
        /// </summary>
        public event ActiveProgramInfoValueUpdated ActiveProgramInfoNotifies;

        private void CreateServices()
        {
            _services.Add("0000180A-0000-1000-8000-00805F9B34FB", _deviceInfoService);
            _services.Add(Configuration.Services.TaltalinHi, _taltalinHiService);
            _services.Add("8B82105D-0F0C-40BB-B422-3770FA72A864", _terminalIoService);
        }

        private void CreateDeviceInformationServiceData()
        {
            _deviceInfoService.Add("00002A00-0000-1000-8000-00805F9B34FB",
                Encoding.UTF8.GetBytes("Taltalin D10 HI"));
            _deviceInfoService.Add("00002A29-0000-1000-8000-00805F9B34FB",
                Encoding.UTF8.GetBytes("Taltalin"));
            _deviceInfoService.Add("00002A24-0000-1000-8000-00805F9B34FB", Encoding.UTF8.GetBytes("Zenon D10"));
            _deviceInfoService.Add("00002A27-0000-1000-8000-00805F9B34FB", Encoding.UTF8.GetBytes("0.8"));
            _deviceInfoService.Add("00002A26-0000-1000-8000-00805F9B34FB",
                Encoding.UTF8.GetBytes("0.9"));
            _deviceInfoService.Add("00002A28-0000-1000-8000-00805F9B34FB",
                Encoding.UTF8.GetBytes("1.0"));
            _deviceInfoService.Add("00002A25-0000-1000-8000-00805F9B34FB", Encoding.UTF8.GetBytes("U2547"));
        }

        private void CreateTaltalinHiServiceData()
        {
            // Must run first, because the ActiveProgramInfo entry below is encoded from this
            // builder.
            CreateActiveProgramInfoData();
            _taltalinHiService.Add("8B8246C8-0F0C-40BB-B422-3770FA72A864", new byte[] {0x01});
            _taltalinHiService.Add("8B82F55D-0F0C-40BB-B422-3770FA72A864",
                Encoding.UTF8.GetBytes("44:00:10:08:F1:15"));
            _taltalinHiService.Add("8B820369-0F0C-40BB-B422-3770FA72A864", Encoding.UTF8.GetBytes("44:00:10:08:F1:16"));
            _taltalinHiService.Add("8B823656-0F0C-40BB-B422-3770FA72A864", new byte[] {0xdd, 0xde, 0xdf});
            _taltalinHiService.Add("8B820C6D-0F0C-40BB-B422-3770FA72A864", new byte[] {0x00});
            // Stores an encoded snapshot. Later edits to the builder reach Read only when Write
            // stores a fresh encoding.
            _taltalinHiService.Add(Configuration.TaltalinHiService.ActiveProgramInfo,
                _answerParserUtils.BinaryStringToByteArray(_activeProgramInfoData.ToString()));
        }

        private void CreateTerminalIoServiceData()
        {
            // The config bit string is assembled first, then encoded once into the characteristic
            // below.
            CreateConfigFileData();
            _terminalIoService.Add("8B82F3B9-0F0C-40BB-B422-3770FA72A864", new byte[] {0x00});
            _terminalIoService.Add("8B82A76F-0F0C-40BB-B422-3770FA72A864", new byte[] {0x00});
            _terminalIoService.Add("8B822409-0F0C-40BB-B422-3770FA72A864", new byte[] {0x00});
            _terminalIoService.Add("8B82B999-0F0C-40BB-B422-3770FA72A864",
                _answerParserUtils.BinaryStringToByteArray(_configFileData.ToString()));
            _terminalIoService.Add("8B82CD2D-0F0C-40BB-B422-3770FA72A864", new byte[] {0x00});
        }

        /// <summary>
        /// Appends fixed bit groups in order. Only the concatenated sequence matters; how it is
        /// split across Append calls has no effect on the result.
        /// </summary>
        private void CreateConfigFileData()
        {
            _configFileData.Append("000000000000000001111011");
            _configFileData.Append("00");
            _configFileData.Append("011001");
            _configFileData.Append("00000101");
            _configFileData.Append("00000001");
            _configFileData.Append("00000010");
            _configFileData.Append("00000101");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("000000");
            _configFileData.Append("00000010");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("0");
            _configFileData.Append("1");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("00");
            _configFileData.Append("0");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("0111");
            _configFileData.Append("0111");
            _configFileData.Append("1111");
            _configFileData.Append("0001");
            _configFileData.Append("0001");
            _configFileData.Append("0001");
            _configFileData.Append("0");
            _configFileData.Append("10");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("0000000000000000");
            _configFileData.Append("0");
            _configFileData.Append("1");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("000001");
            _configFileData.Append("0");
            _configFileData.Append("001");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("00");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("0");
            _configFileData.Append("1");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("000010");
            _configFileData.Append("0");
            _configFileData.Append("001");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("00");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("0");
            _configFileData.Append("1");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("000011");
            _configFileData.Append("0");
            _configFileData.Append("001");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("00");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("0");
            _configFileData.Append("1");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("000100");
            _configFileData.Append("0");
            _configFileData.Append("001");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("00");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("0");
            _configFileData.Append("1");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("000101");
            _configFileData.Append("0");
            _configFileData.Append("001");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("00");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("0");
            _configFileData.Append("1");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("000110");
            _configFileData.Append("0");
            _configFileData.Append("001");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("00");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("0");
            _configFileData.Append("1");
            _configFileData.Append("1");
            _configFileData.Append("0000000000000");
            _configFileData.Append("0");
            _configFileData.Append("10");
            _configFileData.Append("00000000");
            _configFileData.Append("000000000000000000000000");
            _configFileData.Append("000000000000000000000000");
            _configFileData.Append("000000000000000000000000");
            _configFileData.Append("000000000000000000000000");
            _configFileData.Append("000000000000000000000000");
            _configFileData.Append("000000000000000000000000");
            _configFileData.Append("000000000000000000000000");
            _configFileData.Append("000000000000000000000000");
            _configFileData.Append("000000000000000000000000");
            _configFileData.Append("000000000000000000000000");
            _configFileData.Append("000000000000000000000000");
            _configFileData.Append("000000000000000000000000");
        }


        /// <summary>
        /// Builds the 160-character starting bit string. Every range in the advanced control table,
        /// whose highest end position is 27, must stay inside it. The length and content are logged
        /// so they can be checked.
        /// </summary>
        private void CreateActiveProgramInfoData()
        {
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("100");
            _activeProgramInfoData.Append("0101");
            _activeProgramInfoData.Append("00");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("0111");
            _activeProgramInfoData.Append("1111");
            _activeProgramInfoData.Append("0111");
            _activeProgramInfoData.Append("000000");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("1");
            _activeProgramInfoData.Append("11");
            _activeProgramInfoData.Append("001000");
            _activeProgramInfoData.Append("0000");
            _activeProgramInfoData.Append("1");
            _activeProgramInfoData.Append("000");
            _activeProgramInfoData.Append("000");
            _activeProgramInfoData.Append("00001");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("1");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("0");
            _activeProgramInfoData.Append("0011");
            _activeProgramInfoData.Append("1001");
            _activeProgramInfoData.Append("0000");
            _activeProgramInfoData.Append("0000");
            _activeProgramInfoData.Append("000000000000000000000000");
            _activeProgramInfoData.Append("0000");
            _activeProgramInfoData.Append("00000");
            _activeProgramInfoData.Append("00000");
            _activeProgramInfoData.Append("00000");
            _activeProgramInfoData.Append("00000");
            _activeProgramInfoData.Append("000000000000000000000000");
            _logger.Log(LogTag, _activeProgramInfoData.Length.ToString());
            _logger.Log(LogTag, _activeProgramInfoData.ToString());
        }

        /// <summary>
        /// Each value is "start,end" with both ends inclusive. Write turns "4,7" into start 4 and
        /// length 7 + 1 - 4 = 4. A "0,0" entry still yields a valid one-character range, with start
        /// 0 and length 1. Add throws on a repeated id, so each id may appear only once.
        /// </summary>
        private void CreateAdvanceControlCommandData()
        {
            _advanceControlCommands.Add("0x0101", "4,7");
            _advanceControlCommands.Add("0x0102", "4,7");
            _advanceControlCommands.Add("0x0103", "4,7");
            _advanceControlCommands.Add("0x0104", "0,0");
            _advanceControlCommands.Add("0x0105", "0,0");
            _advanceControlCommands.Add("0x0106", "4,7");
            _advanceControlCommands.Add("0x0201", "12,15");
            _advanceControlCommands.Add("0x0202", "12,15");
            _advanceControlCommands.Add("0x0203", "12,15");
            _advanceControlCommands.Add("0x0204", "0,0");
            _advanceControlCommands.Add("0x0205", "0,0");
            _advanceControlCommands.Add("0x0206", "0,0");
            _advanceControlCommands.Add("0x0301", "1,3");
            _advanceControlCommands.Add("0x0302", "1,3");
            _advanceControlCommands.Add("0x0303", "1,3");
            _advanceControlCommands.Add("0x0403", "20,23");
            _advanceControlCommands.Add("0x0404", "20,23");
            _advanceControlCommands.Add("0x0405", "20,23");
            _advanceControlCommands.Add("0x0503", "16,19");
            _advanceControlCommands.Add("0x0504", "16,19");
            _advanceControlCommands.Add("0x0505", "16,19");
            _advanceControlCommands.Add("0x0702", "0,0");
            _advanceControlCommands.Add("0x0705", "0,0");
            _advanceControlCommands.Add("0x0706", "0,0");
            _advanceControlCommands.Add("0x0707", "0,0");
            _advanceControlCommands.Add("0x0708", "0,0");
            _advanceControlCommands.Add("0x0B01", "27,27");
            _advanceControlCommands.Add("0x0B02", "27,27");
            _advanceControlCommands.Add("0x0B03", "26,26");
            _advanceControlCommands.Add("0x0B04", "26,26");
            _advanceControlCommands.Add("0x0C02", "0,0");
            _advanceControlCommands.Add("0x0C03", "0,0");
            _advanceControlCommands.Add("0x0D02", "25,25");
            _advanceControlCommands.Add("0x0D03", "25,25");
            _advanceControlCommands.Add("0x0E01", "0,0");
            _advanceControlCommands.Add("0x1404", "0,0");
            _advanceControlCommands.Add("0x1405", "0,0");
            _advanceControlCommands.Add("0x1406", "0,0");
            _advanceControlCommands.Add("0x1407", "0,0");
            _advanceControlCommands.Add("0x1C01", "0,0");
            _advanceControlCommands.Add("0x2003", "0,0");
            _advanceControlCommands.Add("0x1901", "0,0");
        }

        /// <summary>
        /// There is no await inside, so the method completes synchronously and returns an already
        /// finished task. An unknown service UUID leaves service null, and the next lookup then
        /// throws NullReferenceException. An unknown characteristic returns null bytes.
        /// </summary>
        public async Task<byte[]> Read(string serviceUuid, string characteristicUuid)
        {
            Dictionary<string, byte[]> service;
            _services.TryGetValue(serviceUuid, out service);
            byte[] data;
            service.TryGetValue(characteristicUuid, out data);
            return data;
        }

        /// <summary>
        /// As in Read, the service UUID must be registered. Only writes to the advanced control
        /// characteristic change state; a write to any other characteristic leaves everything as it
        /// is and still returns true.
        /// </summary>
        public async Task<bool> Write(string serviceUuid, string characteristicUuid, byte[] command)
        {
            Dictionary<string, byte[]> service;
            _services.TryGetValue(serviceUuid, out service);
            byte[] data;
            service.TryGetValue(characteristicUuid, out data);

            // String == is an ordinal comparison, so the characteristic UUID must match the
            // constant exactly, including letter case.
            if (Configuration.TaltalinHiService.AdvancedControlCommand == characteristicUuid)
            {
                // The first two bytes select the table entry. The command id must have an entry in
                // _advanceControlCommands; otherwise commandPosition is null and Split throws.
                string commandId = GetCommandId(command);
                string commandPosition;
                _advanceControlCommands.TryGetValue(commandId, out commandPosition);
                var index = commandPosition.Split(',');
                var startIndex = Int32.Parse(index[0]);
                // Converts the inclusive end into a length: for "12,15", length = 15 + 1 - 12 = 4.
                var length = (Int32.Parse(index[1]) + 1) - Int32.Parse(index[0]);
                _logger.Log(LogTag,
                    "Int32.Parse(index[0]) " + Int32.Parse(index[0]) + " Int32.Parse(index[1]) " + Int32.Parse(index[1]));
                _logger.Log(LogTag, "startIndex " + startIndex + " length " + length);
                // Current contents of the slice, needed as the search text for
                // StringBuilder.Replace below.
                var text = _activeProgramInfoData.ToString().Substring(startIndex, length);
                // Bytes 2 to 4 carry the value, so a command shorter than five bytes throws
                // IndexOutOfRangeException here.
                var commandData = new byte[]
                {
                    command[2], command[3], command[4]
                };
                // Builds a 24-character bit string, each byte padded to eight bits. For value
                // bytes 0x00 0x00 0x05 it is "000000000000000000000101".
                var bin = string.Empty;
                foreach (var b in commandData)
                {
                    bin += Convert.ToString(b, 2).PadLeft(8, '0');
                }
                _logger.Log(LogTag, "commandData " + bin);
                // Each handled id copies into its slice a run of bits from bin whose length equals
                // that slice. The other ids and the default case leave the state untouched, but it
                // is still re-encoded and notified below.
                switch (commandId)
                {
                    case "0x0103":
                        // Takes the low four bits of the last value byte; with the example above,
                        // "0101" replaces positions 4 to 7. Replace acts only inside startIndex to
                        // startIndex + length. Because text is exactly that slice and the new
                        // value has the same length, the string stays 160 characters long.
                        var sensorConfigurationRange = bin.Substring(20, 4);
                        _activeProgramInfoData = _activeProgramInfoData.Replace(text, sensorConfigurationRange,
                            startIndex, length);
                        break;
                    case "0x0201":
                    case "0x0202":
                    case "0x0203":
                        var listeningProgramsRange = bin.Substring(20, 4);
                        _activeProgramInfoData = _activeProgramInfoData.Replace(text, listeningProgramsRange,
                            startIndex, length);
                        break;
                    case "0x0303":
                        // Takes the low three bits of the last value byte to fill the
                        // three-character slice at positions 1 to 3.
                        var streamingRequestRange = bin.Substring(21, 3);
                        _activeProgramInfoData = _activeProgramInfoData.Replace(text, streamingRequestRange,
                            startIndex, length);
                        break;
                    case "0x0405":
                        var eQValueRange = bin.Substring(20, 4);
                        _activeProgramInfoData = _activeProgramInfoData.Replace(text, eQValueRange,
                            startIndex, length);
                        break;
                    case "0x0505":
                        var eQualizerDetailModeRange = bin.Substring(20, 4);
                        _activeProgramInfoData = _activeProgramInfoData.Replace(text, eQualizerDetailModeRange,
                            startIndex, length);
                        break;
                    case "0x0C02":
                    case "0x0C03":
                        // Takes the first bit of bin, the high bit of byte 2, to fill the
                        // one-character slice at position 0.
                        var companyIdRange = bin.Substring(0, 1);
                        _activeProgramInfoData = _activeProgramInfoData.Replace(text, companyIdRange,
                            startIndex, length);
                        break;
                    // These ids have table entries, so they pass the lookup above, but they make
                    // no change to the bit string.
                    case "0x0101":
                    case "0x0102":
                    case "0x0D02":
                    case "0x0D03":
                    case "0x0E01":
                    case "0x1404":
                    case "0x1405":
                    case "0x1406":
                    case "0x1407":
                    case "0x1C01":
                    case "0x2003":
                    case "0x1901":
                        break;
                    default:
                        break;
                }
                _logger.Log(LogTag, _activeProgramInfoData.Length.ToString());
                _logger.Log(LogTag, _activeProgramInfoData.ToString());
                // Stores the new encoding so that later Reads of ActiveProgramInfo return the
                // updated state.
                _taltalinHiService[Configuration.TaltalinHiService.ActiveProgramInfo] =
                    _answerParserUtils.BinaryStringToByteArray(_activeProgramInfoData.ToString());

                // The event carries the advanced control UUID, not the ActiveProgramInfo one.
                // BleMockAdapter therefore hands the bytes to the callback registered for the
                // characteristic that was written.
                if (ActiveProgramInfoNotifies != null)
                {
                    byte[] dataBytes = _answerParserUtils.BinaryStringToByteArray(_activeProgramInfoData.ToString());
                    ActiveProgramInfoNotifies(characteristicUuid, dataBytes);
                }
            }

            return true;
        }

        /// <summary>
        /// Turns the first two command bytes into the table key. Bytes 0x01 and 0x03 give "01-03"
        /// from BitConverter, then "0103", then "0x0103". The hex digits come out uppercase,
        /// matching keys such as "0x0B01".
        /// </summary>
        private string GetCommandId(byte[] command)
        {
            //convert only Command id

            var array = BitConverter.ToString(new []{command[0],command[1]});
            array = array.Replace("-", "");
            array = "0x" + array;
            return array;
        }

        /// <summary>
        /// Signature for ActiveProgramInfoNotifies subscribers: the UUID of the characteristic that
        /// was written, followed by the encoded active program bytes.
        /// </summary>
        public delegate void ActiveProgramInfoValueUpdated(string uuid, byte[] value);
    }
}
