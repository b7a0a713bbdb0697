namespace BluetoothLE.Core.DeviceMock.Data
{
    /// <summary>
    /// The configuration file of the mock hearing instruments in its firmware 5 and 6 byte layouts.
    /// </summary>
    public interface IMockConfigurationFileData
    {
        byte[] ToByteArrayFW5();

        byte[] ToByteArrayFW6();
    }
}
