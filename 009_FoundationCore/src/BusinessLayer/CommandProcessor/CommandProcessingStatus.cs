namespace Foundation.Core.BusinessLayer.CommandProcessor
{
    /// <summary>
    /// How a command was (or can be) processed: over BLE it failed, acoustically the phone's volume decides.
    /// </summary>
    public enum CommandProcessingStatus
    {
        Failed,
        TrueVolume,
        VolumeIsLow,
        VolumeIsTooHigh,
        VolumeIfTakenAway
    }
}
