namespace Foundation.Core.BusinessLayer.CommandProcessor
{
    /// <summary>
    /// How a command to the hearing aid went, or whether the device lets it be heard.
    /// </summary>
    public enum CommandProcessingStatus
    {
        /// <summary>The volume is right for a command to be heard.</summary>
        TrueVolume,

        /// <summary>The volume is too low for a command to be heard.</summary>
        VolumeIsLow,

        /// <summary>The volume is at its maximum.</summary>
        VolumeIsTooHigh,

        /// <summary>A call has taken the volume away.</summary>
        VolumeIfTakenAway,

        /// <summary>The command could not be sent.</summary>
        Failed
    }
}
