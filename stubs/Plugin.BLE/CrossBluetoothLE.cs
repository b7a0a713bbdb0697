// Stand-in for Plugin.BLE's CrossBluetoothLE: the entry point to the phone's Bluetooth LE radio.
// The radio is a device that can't be had here: the stand-in radio is on and finds no device.
using Plugin.BLE.Abstractions.Contracts;

namespace Plugin.BLE
{
    public static class CrossBluetoothLE
    {
        private static readonly IBluetoothLE _current = new BluetoothLE();

        /// <summary>
        /// The one Bluetooth LE radio of the phone.
        /// </summary>
        public static IBluetoothLE Current
        {
            get { return _current; }
        }
    }
}
