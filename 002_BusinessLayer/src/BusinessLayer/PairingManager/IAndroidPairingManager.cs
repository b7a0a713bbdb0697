using System.Collections.Generic;
using Foundation.Core.BusinessLayer.Configuration;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.BusinessLayer.PairingManager
{
    /// <summary>
    /// Android side of pairing: the hearing instruments to connect to.
    /// </summary>
    public interface IAndroidPairingManager
    {
        IList<IDevice> GetDevicesToBeConnected(EnumEarSide earSide);
    }
}
