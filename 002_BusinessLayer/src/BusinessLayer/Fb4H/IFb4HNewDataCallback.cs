using System.Collections.Generic;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.Configuration;

namespace BluetoothLE.Core.BusinessLayer.Fb4H
{
    /// <summary>
    /// Told (by the UI side) when new Fb4H data was stored.
    /// </summary>
    public interface IFb4HNewDataCallback
    {
        void Fb4HDataUpdated(List<Fb4HPackage> fb4HData, EnumEarSide earSide);

        void Fb4HDataUpdated(bool listeningEffortNowAvailable);
    }
}
