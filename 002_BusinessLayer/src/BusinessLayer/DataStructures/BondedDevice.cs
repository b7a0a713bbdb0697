/*
 * Holds a bonded device's raw address bytes, its one-byte handle and its bond type as public
 * fields.
 */
using Foundation.Core.BusinessLayer.Commands;

namespace BluetoothLE.Core.BusinessLayer.DataStructures
{
    public class BondedDevice
    {
        public byte[] DeviceAddress;
        public byte DeviceHandle;
        public EnumBondedDeviceType DeviceType;
    }
}
