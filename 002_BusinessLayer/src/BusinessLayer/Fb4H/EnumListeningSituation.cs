namespace BluetoothLE.Core.BusinessLayer.Fb4H
{
    /// <summary>
    /// The acoustic classes of an Fb4H package (Class1 ... Class6).
    /// </summary>
    public enum EnumListeningSituation
    {
        SpeechInQuiet,
        SpeechInNoise,
        Noise,
        Music,
        Car,
        Quiet
    }
}
