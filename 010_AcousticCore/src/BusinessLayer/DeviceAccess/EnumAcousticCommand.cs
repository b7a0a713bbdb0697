namespace Acoustic.Core.BusinessLayer.DeviceAccess
{
    /// <summary>
    /// The command id, second byte of an acoustic command frame; it fixes how many values follow.
    /// </summary>
    public enum EnumAcousticCommand : byte
    {
        /// <summary>value: the new pairing address</summary>
        PairingRequest = 0x01,

        /// <summary>values: volume, sound balance, cluster</summary>
        BasicFitting = 0x02,

        /// <summary>values: volume, sound balance, cluster (0xFF: keep it)</summary>
        BasicReset = 0x03,

        /// <summary>values: volume, sound balance, cluster (0xFF: keep it), band 1..4</summary>
        BasicResetWithEqualizer = 0x04,

        /// <summary>value: volume</summary>
        Volume = 0x05,

        /// <summary>value: sound balance</summary>
        SoundBalance = 0x06,

        /// <summary>values: band 1..4</summary>
        FourBandEqualizer = 0x07
    }
}
