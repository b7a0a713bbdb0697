// Stand-in for Plugin.BLE's CharacteristicPropertyType (only named as a property type here).
using System;

namespace Plugin.BLE.Abstractions
{
    [Flags]
    public enum CharacteristicPropertyType
    {
        Read = 2,
        WriteWithoutResponse = 4,
        Write = 8,
        Notify = 16
    }
}
