using BluetoothLE.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.DataAccessLayer
{
    /// <summary>
    /// Stores the device information of the paired hearing instruments.
    /// </summary>
    public interface IDeviceInformationRepository
    {
        DeviceInformation GetDeviceInformation(int id);

        int SaveDeviceInformation(DeviceInformation item, bool defaultItem = false);
    }
}
