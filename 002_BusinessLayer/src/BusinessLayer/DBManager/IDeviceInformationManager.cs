namespace BluetoothLE.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// The device information (firmware, hardware, model ...) of the paired hearing instruments.
    /// </summary>
    public interface IDeviceInformationManager
    {
        string FirmwareRevision { get; set; }

        string ManufacturerName { get; set; }

        string HardwareRevision { get; set; }

        string SoftwareRevision { get; set; }

        string SerialNumber { get; set; }

        string ModelNumberLeft { get; set; }

        string ModelNumberRight { get; set; }
    }
}
