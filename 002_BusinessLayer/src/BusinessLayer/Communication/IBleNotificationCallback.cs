namespace BluetoothLE.Core.BusinessLayer.Communication
{
    /// <summary>
    /// Told (by the UI side) about notification data of the hearing instruments.
    /// </summary>
    public interface IBleNotificationCallback
    {
        void NotificationReceived(string uuid, dynamic data);
    }
}
