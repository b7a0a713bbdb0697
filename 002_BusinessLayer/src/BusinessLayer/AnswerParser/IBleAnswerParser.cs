namespace BluetoothLE.Core.BusinessLayer.AnswerParser
{
    /// <summary>
    /// Parses the answer of a characteristic (by its UUID); the result's type depends on the characteristic.
    /// </summary>
    public interface IBleAnswerParser
    {
        dynamic Parse(string uuid, byte[] answerData);
    }
}
