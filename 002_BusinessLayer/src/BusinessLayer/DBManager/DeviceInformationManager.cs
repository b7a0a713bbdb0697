/*
 * Keeps the device information of the hearing instruments in a single record with id 0. On each
 * access it uses either the normal or the demo repository, depending on the app mode. Every getter
 * reads the record fresh. Every setter reads the record, changes one field and saves the whole
 * record, so the other fields keep their stored values. When no record exists, the getters work on
 * an empty DeviceInformation.
 */
using System;
using BluetoothLE.Core.BusinessLayer.Configuration;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using BluetoothLE.Core.DataAccessLayer;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;

namespace BluetoothLE.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// Keeps the device information in the one DeviceInformation row of the database (in demo mode in the demo
    /// repository). Before any hearing instrument was paired the firmware is the default of HiInformation.
    /// </summary>
    public class DeviceInformationManager : IDeviceInformationManager
    {
        /// <summary>
        /// The single record id, used for reads in both repositories.
        /// </summary>
        private const int DeviceInformationId = 0;
        private readonly IFoundationConfigurationManager _configurationManager;
        private readonly IDeviceInformationRepository _deviceInformationRepository;
        /// <summary>
        /// Held as the concrete demo type and returned as IDeviceInformationRepository when the app
        /// is in demo mode.
        /// </summary>
        private readonly DeviceInformationDemoRepository _deviceInformationDemoRepository;

        public DeviceInformationManager(IFoundationConfigurationManager configurationManager,
            IDeviceInformationRepository deviceInformationRepository,
            DeviceInformationDemoRepository deviceInformationDemoRepository)
        {
            _configurationManager = configurationManager;
            _deviceInformationRepository = deviceInformationRepository;
            _deviceInformationDemoRepository = deviceInformationDemoRepository;
        }

        public string FirmwareRevision
        {
            // Falls back to the HiInformation default both when the stored revision is null and
            // when no record exists yet.
            get { return Get().FirmwareRevision ?? HiInformation.FirmwareVersion; }
            set { Update(item => item.FirmwareRevision = value); }
        }

        public string ManufacturerName
        {
            get { return Get().ManufacturerName; }
            set { Update(item => item.ManufacturerName = value); }
        }

        public string HardwareRevision
        {
            get { return Get().HardwareRevision; }
            set { Update(item => item.HardwareRevision = value); }
        }

        public string SoftwareRevision
        {
            get { return Get().SoftwareRevision; }
            set { Update(item => item.SoftwareRevision = value); }
        }

        public string SerialNumber
        {
            get { return Get().SerialNumber; }
            set { Update(item => item.SerialNumber = value); }
        }

        public string ModelNumberLeft
        {
            get { return Get().ModelNumberLeft; }
            set { Update(item => item.ModelNumberLeft = value); }
        }

        public string ModelNumberRight
        {
            get { return Get().ModelNumberRight; }
            set { Update(item => item.ModelNumberRight = value); }
        }

        private IDeviceInformationRepository Repository
        {
            get
            {
                // The app mode is checked on every access, so a mode change redirects later reads
                // and writes without a new manager. Values saved in demo mode are not seen in the
                // other mode.
                if (_configurationManager.AppMode == EnumAppMode.Demo)
                {
                    return _deviceInformationDemoRepository;
                }
                return _deviceInformationRepository;
            }
        }

        private DeviceInformation Get()
        {
            // A missing record becomes a new empty object so that callers never get null. That
            // object is saved only when a setter runs.
            return Repository.GetDeviceInformation(DeviceInformationId) ?? new DeviceInformation();
        }

        /// <summary>
        /// Read, change, save: for example, setting SerialNumber keeps the stored ModelNumberLeft.
        /// With no stored record, the object saved carries only the one field that was set.
        /// </summary>
        private void Update(Action<DeviceInformation> change)
        {
            DeviceInformation item = Get();
            change(item);
            Repository.SaveDeviceInformation(item);
        }
    }
}
