// Stand-in for Plugin.BLE's DeviceEventArgs: a device was found, connected or disconnected.
using Plugin.BLE.Abstractions.Contracts;

namespace Plugin.BLE.Abstractions.EventArgs
{
    public class DeviceEventArgs : System.EventArgs
    {
        public IDevice Device { get; set; }
    }
}
