using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.BusinessLayer.PairingManager
{
    /// <summary>
    /// Pairs the app with the hearing instruments over Bluetooth LE and unpairs them.
    /// </summary>
    public interface IBlePairingManager
    {
        Task<EnumBlePairingStatus> Pair(IList<IDevice> hiList = null);

        Task Unpair();
    }
}
