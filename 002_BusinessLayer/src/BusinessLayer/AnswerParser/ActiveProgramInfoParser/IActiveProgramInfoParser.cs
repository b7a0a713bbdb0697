using BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo;

namespace BluetoothLE.Core.BusinessLayer.AnswerParser.ActiveProgramInfoParser
{
    /// <summary>
    /// Parses the active program info characteristic of one firmware generation.
    /// </summary>
    public interface IActiveProgramInfoParser
    {
        ActiveProgramInfo ParseActiveProgramInfo(byte[] answerData);
    }
}
