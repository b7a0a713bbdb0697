/*
 * Decodes a fixed 93-byte record into fifteen Fb4HPackage entries. The bytes are reversed first,
 * and the first 90 reversed bytes are cut into six-byte packages. The last three reversed bytes
 * are put back into their received order to give an operation time counter, which is stored on the
 * final package only. ConvertSinglePackageToFb4HPackage maps each six-byte package onto the
 * package fields through AnswerParserUtils.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.AnswerParser;
using Foundation.Core.BusinessLayer.Logger;

namespace BluetoothLE.Core.BusinessLayer.AnswerParser
{
    public class Fb4HParser
    {
        private const string LogTag = "Fb4HParser";

        private readonly AnswerParserUtils _answerParserUtils;
        private readonly ILogger _logger;

        public Fb4HParser(AnswerParserUtils answerParserUtils, ILogger logger)
        {
            _answerParserUtils = answerParserUtils;
            _logger = logger;
        }

        public Object ParseFb4H(Byte[] answerData)
        {
            try
            {
                // Null data, or any length other than 93, skips decoding and reaches the throw
                // below.
                if (answerData != null && 93 == answerData.Length)
                {
                    IList<Byte> reversedAnswerData = answerData.ToList();
                    // After reversing, package i holds received bytes 92-6i down to 87-6i, so
                    // package 0 is bytes 92 to 87 and package 14 is bytes 8 to 3.
                    reversedAnswerData.Reverse();

                    var fb4hPackageList = new List<Fb4HPackage>();

                    var fb4HDataList = reversedAnswerData.Take(90).ToList();
                    for (var i = 0; 15 > i; i++)
                    {
                        // Each slice is exactly six bytes, because fifteen slices of six use all
                        // 90 bytes, so the converter never returns null here.
                        var fb4HPackageBytesData = fb4HDataList.Skip(i*6).Take(6).ToArray();
                        var actFb4HPackage = ConvertSinglePackageToFb4HPackage(fb4HPackageBytesData);
                        fb4hPackageList.Add(actFb4HPackage);
                    }

                    var fb4OperationTimeBytesReversed = reversedAnswerData.Skip(90).Take(3).ToArray();

                    var fb4HOperationTimeBytes = new Byte[3];
                    // Reversed bytes 90, 91 and 92 are received bytes 2, 1 and 0, so after this
                    // swap the counter bytes are received bytes 0, 1 and 2 in their original
                    // order.
                    fb4HOperationTimeBytes[0] = fb4OperationTimeBytesReversed[2];
                    fb4HOperationTimeBytes[1] = fb4OperationTimeBytesReversed[1];
                    fb4HOperationTimeBytes[2] = fb4OperationTimeBytesReversed[0];

                    fb4hPackageList.Last().OperationTimeCounter = _answerParserUtils.ByteArrayToInt(fb4HOperationTimeBytes);

                    _logger.File(LogTag, " Operation Timer : " + fb4hPackageList.Last().OperationTimeCounter);

                    return fb4hPackageList;
                }

                // The handler below catches this exception and wraps it once more, so callers see
                // it as the inner exception.
                throw new AnswerParserException("ParseFb4H() throwed an AnswerParserException - FitBit Data is invalid");
            }
            catch (Exception err)
            {
                throw new AnswerParserException("ParseFb4H() throwed an AnswerParserException", err);
            }
        }

        /// <summary>
        /// Byte 0 and bytes 1 to 3 each carry two 4-bit values, chosen by the converters' boolean
        /// argument; bytes 4 and 5 are each read whole, as LevelMax and LevelMean.
        /// </summary>
        protected Fb4HPackage ConvertSinglePackageToFb4HPackage(Byte[] inputBytes)
        {
            if (inputBytes != null && 6 == inputBytes.Length)
            {
                IList<Byte> inputByteList = inputBytes.ToList();
                return new Fb4HPackage()
                    {
                        OwnVoiceRaw = _answerParserUtils.Convert4BitsToInteger(inputByteList.Skip(0).Take(1).Single(), false),
                        Wind = _answerParserUtils.Convert4BitsToDouble(inputByteList.Skip(0).Take(1).Single(), 4, true),

                        Class6Raw = _answerParserUtils.Convert4BitsToInteger(inputByteList.Skip(1).Take(1).Single(), false),
                        Class5Raw = _answerParserUtils.Convert4BitsToInteger(inputByteList.Skip(1).Take(1).Single(), true),

                        Class4Raw = _answerParserUtils.Convert4BitsToInteger(inputByteList.Skip(2).Take(1).Single(), false),
                        Class3Raw = _answerParserUtils.Convert4BitsToInteger(inputByteList.Skip(2).Take(1).Single(), true),

                        Class2Raw = _answerParserUtils.Convert4BitsToInteger(inputByteList.Skip(3).Take(1).Single(), false),
                        Class1Raw = _answerParserUtils.Convert4BitsToInteger(inputByteList.Skip(3).Take(1).Single(), true), 

                        LevelMax = _answerParserUtils.ConvertByteToDouble(inputByteList.Skip(4).Take(1).Single(), 1),
                        LevelMean = _answerParserUtils.ConvertByteToDouble(inputByteList.Skip(5).Take(1).Single(), 1)
                    };
            }
            // Returns null rather than throwing when the input is null or not six bytes long.
            return null;
        }
    }
}
