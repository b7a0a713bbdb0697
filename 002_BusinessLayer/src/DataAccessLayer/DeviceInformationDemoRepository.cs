using BluetoothLE.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.DataAccessLayer
{
    /// <summary>
    /// Hearing Device DataStructure interface for demo operations.
    /// </summary>
    public class DeviceInformationDemoRepository : IDeviceInformationRepository
    {
        #region Private fields

        /// <summary>
        /// Single in-memory record; nothing is persisted, so each new repository starts from the
        /// demo values below.
        /// </summary>
        private DeviceInformation _devInfo;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor  of <see cref="DeviceInformationDemoRepository"/>.
        /// </summary>
        public DeviceInformationDemoRepository()
        {
            _devInfo = new DeviceInformation
            {
                Id = 0,
                DeviceName = "Taltalin D10",
                ManufacturerName = "Taltalin",
                ModelNumberRight = "D10",
                ModelNumberLeft = "D10",
                HardwareRevision = "1.0",
                FirmwareRevision = "5.0",
                SoftwareRevision = "1.0",
                SerialNumber = "U2547"
            };
        }

        #endregion

        /// <summary>
        /// Gets the device information DataStructure
        /// </summary>
        /// <param name="id">ItemId Not in use</param>
        public DeviceInformation GetDeviceInformation(int id)
        {
            // The id is ignored; every call returns the one stored record, whatever was last
            // saved.
            return _devInfo;
        }

        /// <summary>
        /// Saves the deviceInfo DataStructure.
        /// </summary>
        /// <param name="item">The DataStructure value.</param>
        /// <param name="defaultItem">if set to <c>true</c> [default item].</param>
        public int SaveDeviceInformation(DeviceInformation item, bool defaultItem = false)
        {
            // Overwrites the record for any input, including null, and ignores defaultItem.
            _devInfo = item;
            return 0;
        }
    }
}
