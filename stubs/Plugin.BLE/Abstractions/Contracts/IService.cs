// Stand-in for Plugin.BLE's IService: a GATT service of a device.
using System;
using System.Threading.Tasks;

namespace Plugin.BLE.Abstractions.Contracts
{
    public interface IService
    {
        Guid Id { get; }

        IDevice Device { get; }

        Task<ICharacteristic> GetCharacteristicAsync(Guid id);
    }
}
