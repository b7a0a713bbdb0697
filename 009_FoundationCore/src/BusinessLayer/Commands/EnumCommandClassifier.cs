/*
 * Byte values of a control command's first byte. The values are not contiguous: 0x0F and 0x12 to
 * 0x1F have no member.
 */
namespace Foundation.Core.BusinessLayer.Commands
{
    /// <summary>
    /// The classifier of a control command (its first byte).
    /// </summary>
    public enum EnumCommandClassifier : byte
    {
        None = 0x00,
        MasterVolume = 0x01,
        ZoomLevel = 0x02,
        AudioStreamVolume = 0x03,
        AudioStreamConnectionStatus = 0x04,
        FrontMicrophoneActivity = 0x05,
        NoiseReductionToNone = 0x06,
        NoiseReductionType = 0x07,
        NoiseReductionStrength = 0x08,
        SpeechEnhancementLevel = 0x09,
        ActiveEar = 0x0A,
        DirectionalMicrophoneMode = 0x0B,
        FrontendActivityLevel = 0x0C,
        NoiseReductionActivityLevel = 0x0D,
        AdaptationEvents = 0x0E,
        /// <summary>
        /// Program commands start a new range at 0x10, after the sound-processing classifiers 0x01
        /// to 0x0E.
        /// </summary>
        ProgramChange = 0x10,
        ObleVolume = 0x11,
        /// <summary>
        /// The 0x20 range holds the link, pairing, streaming and file request classifiers.
        /// </summary>
        AcousticPairing = 0x20,
        BondedDeviceRequest = 0x21,
        RfKeepAlive = 0x22,
        RfOff = 0x23,
        RfOpMode = 0x24,
        TvBoxStreaming = 0x25,
        Nele = 0x26,
        FileRequest = 0x27
    }
}
