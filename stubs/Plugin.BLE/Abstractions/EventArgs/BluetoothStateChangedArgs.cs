// Stand-in for Plugin.BLE's BluetoothStateChangedArgs: the radio was turned on or off.
using Plugin.BLE.Abstractions.Contracts;

namespace Plugin.BLE.Abstractions.EventArgs
{
    public class BluetoothStateChangedArgs : System.EventArgs
    {
        public BluetoothStateChangedArgs(BluetoothState oldState, BluetoothState newState)
        {
            NewState = newState;
        }

        public BluetoothState NewState { get; }
    }
}
