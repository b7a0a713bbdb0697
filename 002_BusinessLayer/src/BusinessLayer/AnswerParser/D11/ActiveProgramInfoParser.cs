/*
 * Exposes the D10 V5 active program info parser unchanged under the D11 namespace.
 */
using V5 = BluetoothLE.Core.BusinessLayer.AnswerParser.ActiveProgramInfoParser.D10.V5;
using Foundation.Core.BusinessLayer.AnswerParser;

namespace BluetoothLE.Core.BusinessLayer.AnswerParser.D11
{
    public class ActiveProgramInfoParser : V5.ActiveProgramInfoParser
    {
    }
}
