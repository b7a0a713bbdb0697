/*
 * Decodes answers of the TerminalIo service. The protocol choice becomes an int through
 * AnswerParserUtils, and FB4H data is handed to the injected Fb4HParser.
 */
using System;
using Foundation.Core.BusinessLayer.AnswerParser;
using Foundation.Core.BusinessLayer.Logger;

namespace BluetoothLE.Core.BusinessLayer.AnswerParser
{
    public class TerminalIoServiceParser
    {
        private const string LogTag = "TerminalIoServiceParser";

        private readonly AnswerParserUtils _answerParserUtils;
        /// <summary>
        /// Shared decoder for FB4H records; this class adds only another exception wrapper around
        /// it.
        /// </summary>
        private readonly Fb4HParser _fb4HParser;
        private readonly ILogger _logger;

        public TerminalIoServiceParser(AnswerParserUtils answerParserUtils, Fb4HParser fb4HParser, ILogger logger)
        {
            _answerParserUtils = answerParserUtils;
            _fb4HParser = fb4HParser;
            _logger = logger;
        }

        /// <summary>
        /// Only AnswerParserException is wrapped; the int comes back boxed as Object.
        /// </summary>
        public Object ParseProtocolChoice(Byte[] answerData)
        {
            try
            {
                var resultProtocolChoice = _answerParserUtils.ByteArrayToInt(answerData);
                _logger.Log(LogTag, "ParseProtocolChoice = " + resultProtocolChoice);
                return resultProtocolChoice;
            }
            catch (AnswerParserException err)
            {
                throw new AnswerParserException("ParseProtocolChoice() throwed an AnswerParserException", err);
            }
        }

        public Object ParseConfigFile(Byte[] answerData)
        {
            try
            {
               return null;
            }
            catch (AnswerParserException err)
            {
                throw new AnswerParserException("ParseConfigFile() throwed an AnswerParserException", err);
            }
        }
        /// <summary>
        /// Every exception is wrapped, so an Fb4H failure reaches the caller nested: this method's
        /// exception first, then Fb4HParser's, then the root cause.
        /// </summary>
        public Object ParseFb4H(Byte[] answerData)
        {
            try
            {
                // On success the result is the List<Fb4HPackage> built by Fb4HParser, typed as
                // Object.
                return _fb4HParser.ParseFb4H(answerData);
            }
            catch (Exception err)
            {
                throw new AnswerParserException("ParseFb4H() throwed an AnswerParserException", err);
            }
        }
    }
}
