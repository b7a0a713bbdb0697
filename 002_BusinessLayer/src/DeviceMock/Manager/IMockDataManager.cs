using BluetoothLE.Core.DeviceMock.Data;

namespace BluetoothLE.Core.DeviceMock.Manager
{
    /// <summary>
    /// Holds the data the mock hearing instruments are made from.
    /// </summary>
    public interface IMockDataManager
    {
        IMockData MockData { get; }

        void LoadMockData();
    }
}
