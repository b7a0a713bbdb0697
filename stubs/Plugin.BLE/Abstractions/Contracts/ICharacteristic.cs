// Stand-in for Plugin.BLE's ICharacteristic: a GATT characteristic of a service.
using System;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions.EventArgs;

namespace Plugin.BLE.Abstractions.Contracts
{
    /// <summary>
    /// Has fewer members than the library's interface, which also has Name, Properties and
    /// WriteType.
    /// </summary>
    public interface ICharacteristic
    {
        Guid Id { get; }

        byte[] Value { get; }

        string StringValue { get; }

        IService Service { get; }

        event EventHandler<CharacteristicUpdatedEventArgs> ValueUpdated;

        Task<byte[]> ReadAsync(CancellationToken cancellationToken = default(CancellationToken));

        Task<bool> WriteAsync(byte[] data, CancellationToken cancellationToken = default(CancellationToken));

        Task StartUpdatesAsync();

        Task StopUpdatesAsync();
    }
}
