namespace BluetoothLE.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// Accessory types among the bonded devices; the numbers are the bonded device type bytes
    /// (Foundation.Core.BusinessLayer.Commands.EnumBondedDeviceType) of these accessories.
    /// </summary>
    public enum EnumDeviceType
    {
        PhoneClip = 3,
        TvBox = 8
    }
}
