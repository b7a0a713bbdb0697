using System.Collections.Generic;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.BusinessLayer.Communication
{
    /// <summary>
    /// Watches the connection of the paired hearing instruments and reconnects them.
    /// </summary>
    public interface IBleConnectionManager
    {
        void RegisterConnectionChanges(IList<IDevice> connectedHis = null, bool isRegistrationRequired = false);

        void UnRegisterConnectionChanges();
    }
}
