/*
 * Exception type the BLE adapter uses to wrap library and parsing failures, keeping the original
 * as InnerException.
 */
using System;

namespace BluetoothLE.Core.BusinessLayer.Communication
{
    public class BluetoothLeException : Exception
    {

        public BluetoothLeException()
            : base()
        {
        }

        public BluetoothLeException(string message) : base(message)
        { }
        public BluetoothLeException(string messge, Exception exception) : base(messge, exception)
        { }
    }
}
