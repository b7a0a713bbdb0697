// Stand-in for Plugin.BLE's DeviceErrorEventArgs: a device's connection was lost.
namespace Plugin.BLE.Abstractions.EventArgs
{
    public class DeviceErrorEventArgs : DeviceEventArgs
    {
    }
}
