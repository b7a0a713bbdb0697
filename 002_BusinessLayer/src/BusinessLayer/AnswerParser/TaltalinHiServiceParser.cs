/*
 * Decodes answers from the TaltalinHi service characteristics. Active program info and config file
 * answers go to parsers that factories choose from the device's firmware revision. The remaining
 * answers are converted directly by AnswerParserUtils into an int, a string or a bool, logged
 * under LogTag and returned boxed as Object. The methods with a handler catch only
 * AnswerParserException and rethrow it inside a new one that names the method.
 */
using System;
using BluetoothLE.Core.BusinessLayer.AnswerParser.ActiveProgramInfoParser;
using BluetoothLE.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.AnswerParser;
using Foundation.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.Logger;

namespace BluetoothLE.Core.BusinessLayer.AnswerParser
{
    public class TaltalinHiServiceParser
    {
        private const string LogTag = "TaltalinHiServiceParser";

        private readonly ActiveProgramInfoFactory _activeProgramInfoFactory;
        private readonly AnswerParserUtils _answerParserUtils;
        private readonly ConfigRegisterParserFactory _configRegisterParserFactory;
        private readonly IDeviceInformationManager _deviceInformationManager;
        private readonly ILogger _logger;

        public TaltalinHiServiceParser(AnswerParserUtils answerParserUtils, ILogger logger,
            ActiveProgramInfoFactory activeProgramInfoFactory, ConfigRegisterParserFactory configRegisterParserFactory,
            IDeviceInformationManager deviceInformationManager)
        {
            _answerParserUtils = answerParserUtils;
            _logger = logger;
            _activeProgramInfoFactory = activeProgramInfoFactory;
            _configRegisterParserFactory = configRegisterParserFactory;
            _deviceInformationManager = deviceInformationManager;
        }

        /// <summary>
        /// A parser is obtained on every call, so a firmware revision change between calls switches
        /// between the V5 and V6 parsers. There is no try/catch, so whatever the chosen parser
        /// throws reaches the caller unwrapped.
        /// </summary>
        public Object ParseActiveProgramInfo(Byte[] answerData)
        {
            // create parser
            var activeProgramInfoParser = _activeProgramInfoFactory.GetActiveProgramInfoParser();

            // parse ActiveProgramInfo
            return activeProgramInfoParser.ParseActiveProgramInfo(answerData);
        }

        /// <summary>
        /// Returns a typed ConfigFile instead of Object, and the register parser is chosen from the
        /// current firmware revision on each call.
        /// </summary>
        public ConfigFile ParseConfigFile(Byte[] answerData)
        {
            try
            {
                var result = _configRegisterParserFactory.GetConfigRegistersParser(_deviceInformationManager.FirmwareRevision)
                    .ParseConfigRegisters(answerData);
                // The concatenation logs the result through its ToString, and a null result logs
                // as an empty value.
                _logger.Log(LogTag, "Parsed ConfigFile = " + result);
                return result;
            }
            catch (AnswerParserException err)
            {
                throw new AnswerParserException("ParseConfigFile() throwed an AnswerParserException", err);
            }
        }

        /// <summary>
        /// Returns the ear side as an int from ByteArrayToInt, boxed in Object, so callers must
        /// unbox it as int.
        /// </summary>
        public Object ParseEar(Byte[] answerData)
        {
            try
            {
                var resultEarSide = _answerParserUtils.ByteArrayToInt(answerData);
                _logger.Log(LogTag, "ParseEar = " + resultEarSide);
                return resultEarSide;
            }
            catch (AnswerParserException err)
            {
                throw new AnswerParserException("ParseEar() throwed an AnswerParserException", err);
            }
        }

        /// <summary>
        /// The HiId is returned as the decoded string; ParsePartnerHiId does the same for the
        /// partner's id.
        /// </summary>
        public Object ParseHiId(Byte[] answerData)
        {
            try
            {
                var resultHiId = _answerParserUtils.ByteArrayToString(answerData);
                _logger.Log(LogTag, "ParseHiId = " + resultHiId);
                return resultHiId;
            }
            catch (AnswerParserException err)
            {
                throw new AnswerParserException("ParseHiId() throwed an AnswerParserException", err);
            }
        }

        public Object ParsePartnerHiId(Byte[] answerData)
        {
            try
            {
                var resultPartnerHiId = _answerParserUtils.ByteArrayToString(answerData);
                _logger.Log(LogTag, "ParsePartnerHiId = " + resultPartnerHiId);
                return resultPartnerHiId;
            }
            catch (AnswerParserException err)
            {
                throw new AnswerParserException("ParsePartnerHiId() throwed an AnswerParserException", err);
            }
        }

        /// <summary>
        /// Reads the CRC as an int with the same converter used for the ear side; the value is not
        /// checked against any data here.
        /// </summary>
        public Object ParseCrc(Byte[] answerData)
        {
            try
            {
                var resultCrc = _answerParserUtils.ByteArrayToInt(answerData);
                _logger.Log(LogTag, "ParseCrc = " + resultCrc);
                return resultCrc;
            }
            catch (AnswerParserException err)
            {
                throw new AnswerParserException("ParseCrc() throwed an AnswerParserException", err);
            }
        }

        /// <summary>
        /// Returns a bool from ByteArrayToBool, boxed as Object, so callers must unbox it as bool.
        /// </summary>
        public Object ParseObleVolume(Byte[] answerData)
        {
            try
            {
                var resultOvl = _answerParserUtils.ByteArrayToBool(answerData);
                _logger.Log(LogTag, "ParseObleVolume = " + resultOvl);
                return resultOvl;
            }
            catch (AnswerParserException err)
            {
                throw new AnswerParserException("ParseObleVolume() throwed an AnswerParserException", err);
            }
        }
    }
}
