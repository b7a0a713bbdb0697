// Stand-in for Plugin.BLE's IDescriptor: a descriptor of a characteristic (only named as a type here).
namespace Plugin.BLE.Abstractions.Contracts
{
    public interface IDescriptor
    {
    }
}
