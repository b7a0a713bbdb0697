// Stand-in for Plugin.BLE's DeviceState: the connection state of a device.
namespace Plugin.BLE.Abstractions
{
    public enum DeviceState
    {
        Disconnected,
        Connecting,
        Connected,
        Limited
    }
}
