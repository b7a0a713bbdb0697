using BluetoothLE.Core.BusinessLayer.DataStructures;
using BluetoothLE.Core.DataLayer;
using SQLite;

namespace BluetoothLE.Core.DataAccessLayer
{
    /// <summary>
    /// Device DataStructure interface for the local database operations.
    /// </summary>
    public class DeviceInformationRepository : IDeviceInformationRepository
    {
        #region private fields

        /// <summary>
        /// Not null-checked in the constructor, so a null database only fails at the first get or
        /// save.
        /// </summary>
        private readonly BleDataBase _database;


        #endregion

        #region constructor

        /// <summary>
        /// Constructor  of <see cref="DeviceInformationRepository"/>.
        /// </summary>
        /// <param name="database"></param>
        public DeviceInformationRepository(BleDataBase database)
        {
            _database = database;
        }

        #endregion

        /// <summary>
        /// Gets the device information DataStructure.
        /// </summary>
        /// <param name="id">ItemId</param>
        public DeviceInformation GetDeviceInformation(int id)
        {
            return _database.GetDeviceInformation(id);
        }
        
        /// <summary>
        /// Saves the deviceInfo DataStructure.
        /// </summary>
        /// <param name="item">The DataStructure item.</param>
        /// <param name="defaultItem">if set to <c>true</c> dont save into local DataStructure (used in simulation)</param>
        public int SaveDeviceInformation(DeviceInformation item, bool defaultItem = false)
        {
            // Both branches forward defaultItem unchanged, so this equals passing it straight
            // through; the database's result is returned as is.
            return !defaultItem ? _database.SaveDeviceInformation(item, false) : _database.SaveDeviceInformation(item, true);
        }
    }
}
