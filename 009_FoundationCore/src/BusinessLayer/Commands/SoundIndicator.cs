namespace Foundation.Core.BusinessLayer.Commands
{
    /// <summary>
    /// Whether the hearing instrument plays its indicator sound for a command (the top bit of the command's third byte).
    /// </summary>
    public enum SoundIndicator : byte
    {
        SoundIndicatorOff = 0,
        NoSound = SoundIndicatorOff,
        SoundIndicatorOn = 1
    }
}
