namespace BluetoothLE.Core.BusinessLayer.Communication
{
    /// <summary>
    /// Connection events of the Bluetooth adapter and the paired hearing instruments.
    /// </summary>
    public enum EnumBleConnectionState
    {
        RfModeConnected,
        RfModeDisconnected,
        BluetoothTurnedOn,
        BluetoothTurnedOff,
        AcousticModeFallback,
        LeftHiDisconnected,
        RightHiDisconnected,
        OnHiReConnected,
        OnHiReConnectionFailed,
        FirmwareUpdatReconnectionFailed
    }
}
