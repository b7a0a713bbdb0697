using System.Collections.Generic;
using System.Threading.Tasks;

namespace BluetoothLE.Core.BusinessLayer.Communication
{
    /// <summary>
    /// Subscribes the notifications of the paired hearing instruments and hands their data on to the UI.
    /// </summary>
    public interface IBleNotificationManager
    {
        Task<bool> RegisterNotifications(IList<string> uuids = null);

        Task<bool> UnRegisterNotifications(IList<string> uuids = null);

        void NotifyUi(string uuid, dynamic data);
    }
}
