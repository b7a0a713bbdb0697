// Stand-in for Plugin.BLE's platform BluetoothLE: the radio (a device, not rebuilt). It is on and has one adapter.
using System;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;

namespace Plugin.BLE
{
    internal class BluetoothLE : IBluetoothLE
    {
        private readonly IAdapter _adapter = new Adapter();

        public BluetoothState State
        {
            get { return BluetoothState.On; }
        }

        public IAdapter Adapter
        {
            get { return _adapter; }
        }

        public event EventHandler<BluetoothStateChangedArgs> StateChanged;
    }
}
