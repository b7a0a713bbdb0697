/*
 * Routes a BLE characteristic answer to the parser registered for its UUID and returns the parsed
 * value as an object. The constructor stores every service parser, then builds a lookup table from
 * upper-case UUID to parser method. Parse upper-cases the incoming UUID, runs the matching method
 * on the raw bytes, and returns null when no parser matches or the data is null. Parser failures
 * are written to the file log before they are rethrown.
 */
using System;
using System.Collections.Generic;
using Foundation.Core.BusinessLayer.AnswerParser;
using Foundation.Core.BusinessLayer.Logger;

namespace BluetoothLE.Core.BusinessLayer.AnswerParser
{
    public class BleAnswerParser : IBleAnswerParser
    {
        const string LogTag = "BleAnswerParser";

        readonly BatteryServiceParser _batteryServiceParser;
        readonly ConfigRegisterParserFactory _configRegisterParserFactory;
        readonly DeviceInfoServiceParser _deviceInfoServiceParser;
        readonly Fb4HParser _fb4HParser;
        readonly ILogger _logger;
        private readonly TaltalinBondingServiceParser _taltalinBondingServiceParser;
        readonly TaltalinHiServiceParser _taltalinHiServiceParser;
        readonly TerminalIoServiceParser _terminalIoServiceParser;
        /// <summary>
        /// Keys are upper-case UUID strings; CreateAnswerParserTable fills the table once and it is
        /// only read afterwards.
        /// </summary>
        Dictionary<string, Func<byte[], object>> _answerParserTable;

        public BleAnswerParser(
            DeviceInfoServiceParser devInfoServiceParser,
            TaltalinHiServiceParser taltalinHiServiceParser,
            TerminalIoServiceParser terminalIoServiceParser,
            BatteryServiceParser batteryServiceParser,
            ConfigRegisterParserFactory configRegisterParserFactory,
            Fb4HParser fb4HParser,
            TaltalinBondingServiceParser taltalinBondingServiceParser,
            ILogger logger)
        {
            _deviceInfoServiceParser = devInfoServiceParser;
            _taltalinHiServiceParser = taltalinHiServiceParser;
            _terminalIoServiceParser = terminalIoServiceParser;
            _configRegisterParserFactory = configRegisterParserFactory;
            _batteryServiceParser = batteryServiceParser;
            _fb4HParser = fb4HParser;
            _taltalinBondingServiceParser = taltalinBondingServiceParser;
            _logger = logger;
            // Must run after all parser fields are assigned, because each table entry binds a
            // delegate to one of those instances and binding to a null field would throw.
            CreateAnswerParserTable();
        }

        public object Parse(string uuid, byte[] answerData)
        {
            _logger.Log(LogTag, "Parse method called with UUID : " + uuid);
            object result = null;
            try
            {
                Func<byte[], object> parser;
                // Keys are stored upper-case, so upper-casing the caller's UUID makes the lookup
                // ignore case; an unknown UUID leaves parser null rather than throwing.
                _answerParserTable.TryGetValue(uuid.ToUpper(), out parser);
                // A missing parser or null data skips parsing and Parse returns null, so callers
                // must handle a null result as well as a parsed value.
                if (parser != null && answerData != null)
                {
                    result = parser(answerData);                    
                }
            }
            catch (ArgumentNullException argNullException)
            {
                // An ArgumentNullException from the lookup or the parser is logged to file and
                // reported as an AnswerParserException that names the UUID.
                _logger.File(LogTag, "Parser method not found for UUID = " + uuid);
                throw new AnswerParserException("Parser method not found for UUID = " + uuid, argNullException);
            }
            catch (AnswerParserException apEx)
            {
                _logger.File(LogTag, "AnswerParserException occured in Parse()\n" + apEx.Message + "\n" + apEx.StackTrace);
                // Rethrown with a bare throw, so the parser's original stack trace is kept.
                throw;
            }

            return result;
        }

        private void CreateAnswerParserTable()
        {
            // Each entry pairs a characteristic UUID with a parser method group, and two UUIDs
            // share ParseActiveProgramInfo. Adding a duplicate key here would make this
            // initializer throw when BleAnswerParser is constructed.
            _answerParserTable = new Dictionary<string, Func<byte[], object>>
            {
                {"8B8246C8-0F0C-40BB-B422-3770FA72A864", _taltalinHiServiceParser.ParseEar},
                {"8B82F55D-0F0C-40BB-B422-3770FA72A864", _taltalinHiServiceParser.ParseHiId},
                {"8B820369-0F0C-40BB-B422-3770FA72A864", _taltalinHiServiceParser.ParsePartnerHiId},
                {"8B823656-0F0C-40BB-B422-3770FA72A864", _taltalinHiServiceParser.ParseCrc},
                {"8B820C6D-0F0C-40BB-B422-3770FA72A864", _taltalinHiServiceParser.ParseObleVolume},                
                {"8B8225E0-0F0C-40BB-B422-3770FA72A864", _taltalinHiServiceParser.ParseActiveProgramInfo},
                {"C8F7FAC0-21B2-45B8-87F8-BD49A13EFF49", _taltalinHiServiceParser.ParseActiveProgramInfo},
                {"00002A00-0000-1000-8000-00805F9B34FB", _deviceInfoServiceParser.ParseDeviceName},
                {"00002A29-0000-1000-8000-00805F9B34FB", _deviceInfoServiceParser.ParseManufacturerName},
                {"00002A24-0000-1000-8000-00805F9B34FB", _deviceInfoServiceParser.ParseModelName},
                {"00002A27-0000-1000-8000-00805F9B34FB", _deviceInfoServiceParser.ParseHardwareRevision},
                {"00002A26-0000-1000-8000-00805F9B34FB", _deviceInfoServiceParser.ParseFirmwareRevision},
                {"00002A28-0000-1000-8000-00805F9B34FB", _deviceInfoServiceParser.ParseSoftwareRevision},
                {"00002A25-0000-1000-8000-00805F9B34FB", _deviceInfoServiceParser.ParseSerialNumber},
                {"C8F76C20-21B2-45B8-87F8-BD49A13EFF49", _taltalinHiServiceParser.ParseConfigFile},
                {"C8F73C59-21B2-45B8-87F8-BD49A13EFF49", _fb4HParser.ParseFb4H },
                {"00002A19-0000-1000-8000-00805F9B34FB", _batteryServiceParser.ParseBatteryLevel },
                {"34DFC7CB-5252-430B-BA6D-DF2FE87914E7", _taltalinBondingServiceParser.ParseBondedDevice }
            };
        }
    }
}
