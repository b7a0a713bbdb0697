/*
 * Holds the state a mock device reports: the program-info and configuration objects created in the
 * constructor, plus identity, version and battery values with defaults. The two Get methods choose
 * the FW5 or FW6 byte layout from FirmwareVersion each time they are called.
 */
using System;

namespace BluetoothLE.Core.DeviceMock.Data
{
    public class MockData : IMockData
    {
        #region Properties
        
        public bool IsMockEnabled { get; set; }
        public IMockActiveProgramInfoData ActiveProgramInfo { get; set; }
        public IMockConfigurationFileData ConfigurationFile { get; set; }
        public MockFb4HData Fb4H { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Creating the sub-objects here means the Get methods work without setup; the setters can
        /// swap in other implementations later.
        /// </summary>
        public MockData()
        {
            ActiveProgramInfo = new MockActiveProgramInfoData();
            ConfigurationFile = new MockConfigurationFileData();
            Fb4H = new MockFb4HData();
        }

        #endregion

        public byte[] GetActiveProgramInfo()
        {
            // Only a prefix test: "5.3" selects FW5, while the default "6.2" and even "15.0"
            // select FW6. A null FirmwareVersion throws here.
            return FirmwareVersion.StartsWith("5.") ? ActiveProgramInfo.ToByteArrayFW5() : ActiveProgramInfo.ToByteArrayFW6();
        }
        
        public byte[] GetConfigurationFile()
        {
            return FirmwareVersion.StartsWith("5.") ? ConfigurationFile.ToByteArrayFW5() : ConfigurationFile.ToByteArrayFW6();
        }
        public string HardwareVersion { get; set; } = "1.1";

        /// <summary>
        /// MockDevice reads this once in its constructor to pick its services, so a later change
        /// affects these byte layouts but not an existing device's service list.
        /// </summary>
        public string FirmwareVersion { get; set; } = "6.2";

        public string SoftwareVersion { get; set; } = "42.0";

        public string MACAdressLeft { get; set; } = "AA:BB:CC:DD:EE:FF";

        public string MACAdressRight { get; set; } = "FF:EE:DD:CC:BB:AA";

        public byte BatteryLeft { get; set; } = 100;
        
        public byte BatteryRight { get; set; } = 100;

        public string ManufacturerName { get; set; } = "Taltalin";

        public string DeviceNameLeft { get; set; } = "ZENON_LEFT";

        public string DeviceNameRight { get; set; } = "ZENON_RIGHT";

        public string ModelNumberLeft { get; set; } = "Mock HI";

        public string ModelNumberRight { get; set; } = "Demo";

        public string SerialNumberLeft { get; set; } = "M1234";

        public string SerialNumberRight { get; set; } = "M5678";
    }
}
