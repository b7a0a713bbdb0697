namespace MobileFitting.Core.BusinessLayer.PureToneEstimation
{
    /// <summary>
    ///     Enumeration to handle the audio stream mode.
    /// </summary>
    public enum EnumAudioStreamMode
    {
        /// <summary>
        ///     Represents headset mode.
        /// </summary>
        Headphone,

        /// <summary>
        ///     Represents speaker mode.
        /// </summary>
        Speakerphone
    }
}
