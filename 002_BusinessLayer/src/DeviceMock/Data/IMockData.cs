/*
 * Gathers what the mock hearing instruments report: objects for the active program info, the
 * configuration file and the Fb4H data, version and manufacturer strings, and per-side MAC
 * address, battery level, device name, model and serial number.
 */
namespace BluetoothLE.Core.DeviceMock.Data
{
    /// <summary>
    /// The values the mock hearing instruments report.
    /// </summary>
    public interface IMockData
    {
        IMockActiveProgramInfoData ActiveProgramInfo { get; set; }

        IMockConfigurationFileData ConfigurationFile { get; set; }

        MockFb4HData Fb4H { get; set; }

        string HardwareVersion { get; set; }

        string FirmwareVersion { get; set; }

        string SoftwareVersion { get; set; }

        string MACAdressLeft { get; set; }

        string MACAdressRight { get; set; }

        byte BatteryLeft { get; set; }

        byte BatteryRight { get; set; }

        string ManufacturerName { get; set; }

        string DeviceNameLeft { get; set; }

        string DeviceNameRight { get; set; }

        string ModelNumberLeft { get; set; }

        string ModelNumberRight { get; set; }

        string SerialNumberLeft { get; set; }

        string SerialNumberRight { get; set; }

        /// <summary>
        /// Returns the active program info as bytes; which firmware layout it uses is up to the
        /// implementation.
        /// </summary>
        byte[] GetActiveProgramInfo();

        byte[] GetConfigurationFile();
    }
}
