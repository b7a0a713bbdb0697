/*
 * Converts a raw battery-level answer to an integer, rounds it up to a multiple of ten in some
 * cases, and logs it. Any AnswerParserException from the byte conversion is wrapped in a new one.
 */
using Foundation.Core.BusinessLayer.AnswerParser;
using Foundation.Core.BusinessLayer.Logger;

namespace BluetoothLE.Core.BusinessLayer.AnswerParser
{
    public class BatteryServiceParser
    {
        const string LogTag = "BatteryServiceParser";

        private readonly AnswerParserUtils _answerParserUtils;
        private readonly ILogger _logger;
        public BatteryServiceParser(AnswerParserUtils answerParserUtils,ILogger logger)
        {
            _answerParserUtils = answerParserUtils;
            _logger = logger;
        }

        public object ParseBatteryLevel(byte[] answerData)
        {
            try
            {
                var batteryVal = _answerParserUtils.ByteArrayToInt(answerData);
                // Values that are not already a multiple of ten round up to the next ten (47 gives
                // 50). Exactly 30, 50 and 70 also step up (30 gives 40, 50 gives 60). 0, 10, 20,
                // 40, 60 and the other exact tens stay as they are.
                if (batteryVal % 10 != 0 || batteryVal / 10 == 5 || batteryVal / 10 == 3 || batteryVal / 10 == 7)
                {
                    batteryVal = (batteryVal / 10 + 1) * 10;
                }
                _logger.Log(LogTag, "BatteryLevel "+ batteryVal);
                return batteryVal;
            }
            catch (AnswerParserException e)
            {
                throw new AnswerParserException("ParseDeviceName() throwed an AnswerParserException", e);
            }
        }
    }
}
