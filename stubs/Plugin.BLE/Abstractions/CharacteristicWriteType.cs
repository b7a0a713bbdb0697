// Stand-in for Plugin.BLE's CharacteristicWriteType (only named as a property type here).
namespace Plugin.BLE.Abstractions
{
    public enum CharacteristicWriteType
    {
        Default,
        WithResponse,
        WithoutResponse
    }
}
