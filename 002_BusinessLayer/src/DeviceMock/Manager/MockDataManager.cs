using BluetoothLE.Core.DeviceMock.Data;

namespace BluetoothLE.Core.DeviceMock.Manager
{
    /// <summary>
    /// Loads the mock data once (the defaults of MockData); later loads keep the values changed since.
    /// </summary>
    public class MockDataManager : IMockDataManager
    {
        public IMockData MockData { get; private set; }

        public void LoadMockData()
        {
            if (MockData == null)
            {
                MockData = new MockData();
            }
        }
    }
}
