namespace BluetoothLE.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// The Bluetooth SIG battery service and its battery level characteristic.
    /// </summary>
    public static class BatteryService
    {
        public const string SERVICE_UUID = "0000180F-0000-1000-8000-00805F9B34FB";

        public const string BATTERY_LEVEL_UUID = "00002A19-0000-1000-8000-00805F9B34FB";
    }
}
