namespace MobileFitting.Core.BusinessLayer.PureToneEstimation
{
    /// <summary>
    ///     Enumeration to handle go or no go criteria
    /// </summary>
    public enum EnumPureToneBreakCriteria
    {
        /// <summary>
        ///     Represents the volume.
        /// </summary>
        VolumeCheck,

        /// <summary>
        ///     Represents the headset.
        /// </summary>
        HeadsetConnected,

        /// <summary>
        ///     Represent the bluetooth.
        /// </summary>
        BluetoothDeviceConnected
    }
}
