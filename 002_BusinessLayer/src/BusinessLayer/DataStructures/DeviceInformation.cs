/*
 * Stores device identity strings as rows of the SQLite table DeviceInformation under an
 * auto-incremented integer key; the model number is kept separately for the right and the left
 * side.
 */
using SQLite;

namespace BluetoothLE.Core.BusinessLayer.DataStructures
{
    [Table("DeviceInformation")]
    public class DeviceInformation
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string DeviceName { get; set; }

        public string ManufacturerName { get; set; }

        public string ModelNumberRight { get; set; }

        public string ModelNumberLeft { get; set; }

        public string HardwareRevision { get; set; }

        public string FirmwareRevision { get; set; }

        public string SoftwareRevision { get; set; }

        public string SerialNumber { get; set; }
    }
}
