namespace BluetoothLE.Core.BusinessLayer.Communication
{
    /// <summary>
    /// Told (by the UI side) when the connection of the hearing instruments changes.
    /// </summary>
    public interface IBleConnectionCallback
    {
        void ConnectionChanged(EnumBleConnectionState connectionState);
    }
}
