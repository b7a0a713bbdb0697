/*
 * Sets up and tears down BLE notifications on a left and a right hearing device held in PairedHis,
 * and passes incoming notification data on to UI callbacks. Registration first resolves helper
 * managers from the Autofac container and picks a uuid list, either the one given or one chosen by
 * application. It then discovers each characteristic on both devices and stores it on PairedHis,
 * and only after that asks the matching manager to subscribe. Unregistration walks the same uuids,
 * asks the managers to unsubscribe, and then clears the stored characteristics. NotifyUi only
 * reaches callbacks after a register or unregister call, because those calls are where the
 * callback list is resolved.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using BluetoothLE.Core.BusinessLayer.BondedDevices;
using BluetoothLE.Core.BusinessLayer.Communication;
using BluetoothLE.Core.BusinessLayer.DataFetchingService;
using BluetoothLE.Core.BusinessLayer.Utilities;
using BluetoothLE.Core.BusinessLayer.Configuration;
using Plugin.BLE.Abstractions.Contracts;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;

namespace BluetoothLE.Core.BusinessLayer.Communication
{
    public class BleNotificationManager : IBleNotificationManager
    {
        private const string LogTag = "BleNotificationManager";

        /// <summary>
        /// The adapter arrives wrapped in Lazy and is first created when the _bleAdapter property
        /// below is read, which only happens during characteristic discovery.
        /// </summary>
        private readonly Lazy<IBleAdapter> _bleAdapterObj;
        private readonly IDataFetchingService _dataFetchingService;
        private readonly ILogger _logger;
        private readonly PairedHis _pairedHis;

        /// <summary>
        /// These five members are not set by the constructor. They stay null until
        /// ResolveContainerObjects runs at the start of RegisterNotifications or
        /// UnRegisterNotifications.
        /// </summary>
        private IActiveProgramInfoManager _activeProgramInfoManager;
        private IBatteryStatusManager _batteryStatusManager;
        private IEnumerable<IBleNotificationCallback> _bleNotificationCallbacks;
        private IBondingService _bondingService;
        private IObleVolumeManager _obleVolumeManager;

        public BleNotificationManager(PairedHis pairedHis, ILogger logger, IDataFetchingService dataFetchingService,
            Lazy<IBleAdapter> bleAdapter)
        {
            _pairedHis = pairedHis;
            _logger = logger;
            _dataFetchingService = dataFetchingService;
            _bleAdapterObj = bleAdapter;
        }

        /// <summary>
        /// Reads the lazy adapter. If creating it throws, the stack trace is logged and null is
        /// returned, so the caller sees null instead of the original exception.
        /// </summary>
        private IBleAdapter _bleAdapter
        {
            get
            {
                try
                {
                    return _bleAdapterObj.Value;
                }
                catch (Exception exc)
                {
                    _logger.Log(LogTag,
                        "Exception accessing the lazy object of IBleAdapter : " + exc.StackTrace);
                    return null;
                }
            }
        }
        
        /// <summary>
        ///     Registers for specific services, characteristics and its callbacks
        /// </summary>
        /// <returns></returns>
        public async Task<bool> RegisterNotifications(IList<string> notificationUuids = null)
        {
            try
            {
                // Managers must be resolved before the switch below uses them. Otherwise each case
                // would dereference a null field.
                ResolveContainerObjects();

                if (notificationUuids == null)
                    notificationUuids = GetNotificationUuidList();

                // Every requested characteristic is discovered on both devices and stored on
                // _pairedHis before any manager is asked to register. None of the registrations
                // starts until discovery has finished for the whole list.
                await DiscoverCharacteristics(notificationUuids);

                // A uuid that matches no case is skipped without any error. With an empty list,
                // for example the one built for Italian_EMT, nothing is registered and the method
                // still returns true.
                foreach (var notificationUuid in notificationUuids)
                    switch (notificationUuid)
                    {
                        case OtcService.ActiveProgramInfoCharacteristicUuid:
                        case TekService.ActiveProgramInfoCharacteristicUuid:
                            await _activeProgramInfoManager.RegisterActiveProgramInfo(_pairedHis.LeftHi);
                            await _activeProgramInfoManager.RegisterActiveProgramInfo(_pairedHis.RightHi);
                            break;

                        case BatteryService.BATTERY_LEVEL_UUID:
                            await _batteryStatusManager.RegisterBatteryStatus(_pairedHis.LeftHi);
                            await _batteryStatusManager.RegisterBatteryStatus(_pairedHis.RightHi);
                            break;

                        case CubisService.MultipleBondedInfoCharacteristicUuid:
                            await _bondingService.RegisterBondedDeviceInfo(_pairedHis.LeftHi);
                            await _bondingService.RegisterBondedDeviceInfo(_pairedHis.RightHi);
                            break;

                        case OtcService.OblevVolumeCharacteristicUuid:
                            await _obleVolumeManager.RegisterObleVolume(_pairedHis.LeftHi);
                            await _obleVolumeManager.RegisterObleVolume(_pairedHis.RightHi);
                            break;

                        // The Fb4 postures characteristic is discovered on both devices, but the
                        // notification is registered only on the device returned by GetMasterHi.
                        case OtcService.Fb4PosturesCharacteristicUuid:
                            await _dataFetchingService.RegisterFb4HNotification(_pairedHis.GetMasterHi());
                            break;
                    }

                // The method never returns false. Any failure in resolving, discovery or
                // registration is logged to file in the catch below and rethrown to the caller.
                return true;
            }
            catch (Exception exc)
            {
                _logger.File(LogTag, "Exception occured in RegisterNotifications()\n" + exc.Message + "\n" +
                                     exc.StackTrace);
                // A bare throw rethrows the same exception object, so the caller still sees the
                // original stack trace.
                throw;
            }
        }

        /// <summary>
        ///     Un-Registers all the notifications and its callbacks
        /// </summary>
        /// <returns></returns>
        public async Task<bool> UnRegisterNotifications(IList<string> notificationUuids = null)
        {
            // This call is outside any try block, so an exception raised while resolving
            // propagates directly to the caller.
            ResolveContainerObjects();

            if (notificationUuids == null)
                notificationUuids = GetNotificationUuidList();

            // Each uuid has its own try/catch. If unregistering one uuid fails, the failure is
            // logged and the loop moves on to the remaining uuids.
            foreach (var notificationUuid in notificationUuids)
                try
                {
                    switch (notificationUuid)
                    {
                        case OtcService.ActiveProgramInfoCharacteristicUuid:
                        case TekService.ActiveProgramInfoCharacteristicUuid:
                            await _activeProgramInfoManager.UnRegisterActiveProgramInfo(_pairedHis.LeftHi);
                            await _activeProgramInfoManager.UnRegisterActiveProgramInfo(_pairedHis.RightHi);
                            break;

                        case BatteryService.BATTERY_LEVEL_UUID:
                            await _batteryStatusManager.UnRegisterBatteryStatus(_pairedHis.LeftHi);
                            await _batteryStatusManager.UnRegisterBatteryStatus(_pairedHis.RightHi);
                            break;

                        case CubisService.MultipleBondedInfoCharacteristicUuid:
                            await _bondingService.UnregisterBondedDeviceInfo(_pairedHis.LeftHi);
                            await _bondingService.UnregisterBondedDeviceInfo(_pairedHis.RightHi);
                            break;
                        case OtcService.OblevVolumeCharacteristicUuid:
                            await _obleVolumeManager.UnRegisterObleVolume(_pairedHis.LeftHi);
                            await _obleVolumeManager.UnRegisterObleVolume(_pairedHis.RightHi);
                            break;
                        case OtcService.Fb4PosturesCharacteristicUuid:
                            await _dataFetchingService.UnregisterFb4HNotification(_pairedHis.GetMasterHi());
                            break;
                    }
                }
                catch (Exception exc)
                {
                    _logger.File(LogTag, "Exception occured in UnRegisterNotifications()\n" + exc.Message + "\n" +
                                         exc.StackTrace);
                }

            // Stored characteristics are cleared on every path that gets past resolving, even if
            // some unregistrations failed. A later RegisterNotifications call then discovers them
            // again.
            _pairedHis.ClearCharacteristics();
            return true;
        }

        /// <summary>
        ///     Updates the UI
        /// </summary>
        /// <param name="characteristicUuid"></param>
        /// <param name="data"></param>
        public void NotifyUi(string characteristicUuid, dynamic data)
        {
            // The callback list is null until a register or unregister call has resolved it while
            // callbacks are registered in the container. Until then notifications are dropped
            // without any error. The uuid is upper-cased before it is passed on, so callbacks can
            // compare uuids in one case only.
            if (_bleNotificationCallbacks != null)
                foreach (var i in _bleNotificationCallbacks)
                    i.NotificationReceived(characteristicUuid.ToUpper(), data);
        }

        /// <summary>
        ///     Resolves all nessecary dependent objects
        /// </summary>
        private void ResolveContainerObjects()
        {
            // The four managers are resolved only while their fields are still null, so after the
            // first call they are reused. The callback collection is resolved again on every call,
            // but only when IBleNotificationCallback is registered in the container.
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                if (_activeProgramInfoManager == null)
                    _activeProgramInfoManager = scope.Resolve<IActiveProgramInfoManager>();
                if (_batteryStatusManager == null)
                    _batteryStatusManager = scope.Resolve<IBatteryStatusManager>();
                if (_bondingService == null)
                    _bondingService = scope.Resolve<IBondingService>();
                if (_obleVolumeManager == null)
                    _obleVolumeManager = scope.Resolve<IObleVolumeManager>();
                if (scope.IsRegistered<IBleNotificationCallback>())
                    _bleNotificationCallbacks = scope.Resolve<IEnumerable<IBleNotificationCallback>>();
            }
        }

        /// <summary>
        ///     Forms a list of uuids to be registered
        /// </summary>
        /// <returns></returns>
        private IList<string> GetNotificationUuidList()
        {
            // Each call builds a new list, so a caller can change the returned list without
            // affecting later calls.
            IList<string> notificationUuids = new List<string>();

            // The choice depends only on AppData.ApplicationName. Applications that are not listed
            // get the full set of five uuids.
            switch (AppData.ApplicationName)
            {
                case EnumApplication.Swiss_Remote:
                case EnumApplication.Swiss_Remote_Otk:
                case EnumApplication.Swedish_Remote:
                    notificationUuids.Add(TaltalinHiService.ActiveProgramInfo);
                    notificationUuids.Add(BatteryService.BATTERY_LEVEL_UUID);
                    notificationUuids.Add(CubisService.MultipleBondedInfoCharacteristicUuid);
                    notificationUuids.Add(OtcService.OblevVolumeCharacteristicUuid);
                    notificationUuids.Add(OtcService.Fb4PosturesCharacteristicUuid);
                    break;
                // DK_Remote_Certifilight subscribes only to program info and postures, so battery,
                // bonding and volume are neither discovered nor registered for it.
                case EnumApplication.DK_Remote_Certifilight:
                    notificationUuids.Add(TaltalinHiService.ActiveProgramInfo);
                    notificationUuids.Add(OtcService.Fb4PosturesCharacteristicUuid);
                    break;

                // The two Italian EMT applications get an empty list, so registering and
                // unregistering without an explicit list do nothing apart from resolving managers
                // and clearing characteristics.
                case EnumApplication.Italian_EMT:
                case EnumApplication.Italian_EMT_Windows:
                    break;
                default:
                    notificationUuids.Add(TaltalinHiService.ActiveProgramInfo);
                    notificationUuids.Add(BatteryService.BATTERY_LEVEL_UUID);
                    notificationUuids.Add(CubisService.MultipleBondedInfoCharacteristicUuid);
                    notificationUuids.Add(OtcService.OblevVolumeCharacteristicUuid);
                    notificationUuids.Add(OtcService.Fb4PosturesCharacteristicUuid);
                    break;
            }
            return notificationUuids;
        }

        /// <summary>
        ///     Discovers the given list of characteristic within their services
        /// </summary>
        /// <param name="notificationUuids"></param>
        /// <returns></returns>
        private async Task DiscoverCharacteristics(IList<string> notificationUuids)
        {
            // The uuids are handled one at a time. Within each uuid the left device is finished
            // before the right one starts, because every discovery is awaited before the next
            // begins.
            foreach (var notificationUuid in notificationUuids)
                switch (notificationUuid)
                {
                    case OtcService.ActiveProgramInfoCharacteristicUuid:
                    case TekService.ActiveProgramInfoCharacteristicUuid:
                        // Both program-info uuid variants are looked up as
                        // TaltalinHiService.ActiveProgramInfo under Services.TaltalinHi. The
                        // characteristic is stored under that uuid and not under the uuid from the
                        // list.
                        await DiscoverCharacteristic(_pairedHis.LeftHi,
                            Services.TaltalinHi, TaltalinHiService.ActiveProgramInfo);
                        await DiscoverCharacteristic(_pairedHis.RightHi,
                            Services.TaltalinHi, TaltalinHiService.ActiveProgramInfo);
                        break;

                    case BatteryService.BATTERY_LEVEL_UUID:
                        await DiscoverCharacteristic(_pairedHis.LeftHi, BatteryService.SERVICE_UUID,
                            BatteryService.BATTERY_LEVEL_UUID);
                        await DiscoverCharacteristic(_pairedHis.RightHi, BatteryService.SERVICE_UUID,
                            BatteryService.BATTERY_LEVEL_UUID);
                        break;

                    case CubisService.MultipleBondedInfoCharacteristicUuid:
                        await DiscoverCharacteristic(_pairedHis.LeftHi, CubisService.SERVICE_UUID,
                            CubisService.MultipleBondedInfoCharacteristicUuid);
                        await DiscoverCharacteristic(_pairedHis.RightHi, CubisService.SERVICE_UUID,
                            CubisService.MultipleBondedInfoCharacteristicUuid);
                        break;

                    case OtcService.OblevVolumeCharacteristicUuid:
                        await DiscoverCharacteristic(_pairedHis.LeftHi,
                            Services.TaltalinHi, OtcService.OblevVolumeCharacteristicUuid);
                        await DiscoverCharacteristic(_pairedHis.RightHi,
                            Services.TaltalinHi, OtcService.OblevVolumeCharacteristicUuid);
                        break;

                    case OtcService.Fb4PosturesCharacteristicUuid:
                        await DiscoverCharacteristic(_pairedHis.LeftHi, Services.TaltalinHi,
                            OtcService.Fb4PosturesCharacteristicUuid);
                        await DiscoverCharacteristic(_pairedHis.RightHi, Services.TaltalinHi,
                            OtcService.Fb4PosturesCharacteristicUuid);
                        break;
                }
        }

        /// <summary>
        ///     Discovers the given list of characteristic within the given service
        /// </summary>
        /// <param name="hi"></param>
        /// <param name="serviceUuid"></param>
        /// <param name="characteristicUuid"></param>
        /// <returns></returns>
        private async Task DiscoverCharacteristic(IDevice hi, string serviceUuid, string characteristicUuid)
        {
            // A missing device is skipped, so registration can proceed with only one side paired.
            if (hi != null)
            {
                // The service is looked up first and then passed in to find the characteristic
                // inside it. Whatever GetCharacteristic returns is stored on _pairedHis under the
                // given characteristic uuid for this device.
                var tmpService = await _bleAdapter.GetService(hi, serviceUuid);
                var tmpCharacteristic = await _bleAdapter.GetCharacteristic(tmpService, characteristicUuid);
                _pairedHis.SetCharacteristic(hi, characteristicUuid, tmpCharacteristic);
            }
        }
    }
}
