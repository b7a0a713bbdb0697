/*
 * Turns raw characteristic values of the device information service into strings. Every parse
 * method follows the same path: AnswerParserUtils.ByteArrayToString converts the bytes, the logger
 * records the value under LogTag, and the string is returned boxed as Object. Only an
 * AnswerParserException is caught, and it is rethrown wrapped in a new AnswerParserException that
 * names the method, with the original as inner exception. Any other exception type passes through
 * unchanged.
 */
using System;
using Foundation.Core.BusinessLayer.AnswerParser;
using Foundation.Core.BusinessLayer.Logger;

namespace BluetoothLE.Core.BusinessLayer.AnswerParser
{
    public class DeviceInfoServiceParser
    {
        private const string LogTag = "DeviceInfoServiceParser";

        private readonly AnswerParserUtils _answerParserUtils;
        private readonly ILogger _logger;

        public DeviceInfoServiceParser(AnswerParserUtils answerParserUtils, ILogger logger)
        {
            _answerParserUtils = answerParserUtils;
            _logger = logger;
        }

        /// <summary>
        /// Returns the decoded name as a string typed Object, so callers must cast it back.
        /// </summary>
        public Object ParseDeviceName(Byte[] answerData)
        {
            try
            {
                var deviceName = _answerParserUtils.ByteArrayToString(answerData);
                // The label and value are joined with no separator, so a value X is logged as
                // deviceNameX.
                _logger.Log(LogTag, "deviceName" + deviceName);
                return deviceName;
            }
            catch (AnswerParserException err)
            {
                // Wrapping keeps the converter's exception as InnerException, so the root cause
                // stays available to the caller.
                throw new AnswerParserException("ParseDeviceName() throwed an AnswerParserException", err);
            }
        }

        /// <summary>
        /// Same conversion as ParseDeviceName; only the log label and the wrapping message differ.
        /// </summary>
        public Object ParseManufacturerName(Byte[] answerData)
        {
            try
            {
                var manufacturerName = _answerParserUtils.ByteArrayToString(answerData);
                _logger.Log(LogTag, "manufacturerName" + manufacturerName);
                return manufacturerName;
            }
            catch (AnswerParserException err)
            {
                throw new AnswerParserException("ParseManufacturerName() throwed an AnswerParserException", err);
            }
        }

        public Object ParseModelName(Byte[] answerData)
        {
            try
            {
                var modelName = _answerParserUtils.ByteArrayToString(answerData);
                _logger.Log(LogTag, "modelName" + modelName);
                return modelName;
            }
            catch (AnswerParserException err)
            {
                throw new AnswerParserException("ParseModelName() throwed an AnswerParserException", err);
            }
        }

        /// <summary>
        /// Decodes the hardware revision text with no format check, so any string the converter
        /// produces is returned.
        /// </summary>
        public Object ParseHardwareRevision(Byte[] answerData)
        {
            try
            {
                var hardwareRevision = _answerParserUtils.ByteArrayToString(answerData);
                _logger.Log(LogTag, "hardwareRevision" + hardwareRevision);
                return hardwareRevision;
            }
            catch (AnswerParserException err)
            {
                throw new AnswerParserException("ParseHardwareRevision() throwed an AnswerParserException", err);
            }
        }

        /// <summary>
        /// Returns the firmware revision text exactly as decoded; no trimming or parsing of its
        /// version parts happens here.
        /// </summary>
        public Object ParseFirmwareRevision(Byte[] answerData)
        {
            try
            {
                var firmwareRevision = _answerParserUtils.ByteArrayToString(answerData);
                _logger.Log(LogTag, "firmwareRevision" + firmwareRevision);
                return firmwareRevision;
            }
            catch (AnswerParserException err)
            {
                throw new AnswerParserException("ParseFirmwareRevision() throwed an AnswerParserException", err);
            }
        }

        public Object ParseSoftwareRevision(Byte[] answerData)
        {
            try
            {
                var softwareRevision = _answerParserUtils.ByteArrayToString(answerData);
                // Unlike the labels above, this label and the serial number label end with a
                // space, so the value is logged as softwareRevision X.
                _logger.Log(LogTag, "softwareRevision " + softwareRevision);
                return softwareRevision;
            }
            catch (AnswerParserException err)
            {
                throw new AnswerParserException("ParseSoftwareRevision() throwed an AnswerParserException", err);
            }
        }

        /// <summary>
        /// Same conversion and wrapping as the other methods; the result is the serial number
        /// string boxed as Object.
        /// </summary>
        public Object ParseSerialNumber(Byte[] answerData)
        {
            try
            {
                var serialNumber = _answerParserUtils.ByteArrayToString(answerData);
                _logger.Log(LogTag, "serialNumber " + serialNumber);
                return serialNumber;
            }
            catch (AnswerParserException err)
            {
                throw new AnswerParserException("ParseSerialNumber() throwed an AnswerParserException", err);
            }
        }
    }
}
