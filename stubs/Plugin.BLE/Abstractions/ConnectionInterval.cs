// Stand-in for Plugin.BLE's ConnectionInterval (only named as a parameter type here).
namespace Plugin.BLE.Abstractions
{
    public enum ConnectionInterval
    {
        Normal,
        High,
        Low
    }
}
