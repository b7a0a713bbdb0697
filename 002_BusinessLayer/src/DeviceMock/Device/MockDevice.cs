/*
 * Acts as one side of a connected BLE device for the Plugin.BLE IDevice interface, backed by the
 * shared mock data. The constructor takes the name by side, logs the creation and builds the
 * service list once. The list's HI service depends on the firmware prefix, and its HI,
 * device-information and battery services have left and right variants. Both service lookups
 * answer from that list with completed tasks. Radio calls do nothing and report false or 0, and
 * the device always reads as connected with zero RSSI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BluetoothLE.Core.BusinessLayer.Configuration;
using BluetoothLE.Core.DeviceMock.Data;
using BluetoothLE.Core.DeviceMock.Service;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.DeviceMock.Device
{
    internal class MockDevice  : IDevice
    {
        /// <summary>
        /// Built once in the constructor and never rebuilt; both service lookups read it.
        /// </summary>
        private IList<IService> _services;
        /// <summary>
        /// Any value other than 0 is handled as right for the name, the log text and the services.
        /// </summary>
        private readonly byte _side; // 0=Left; 1=Right
        private ILogger _logger;
        private string LogTag;
        private IMockData _mockData;
        
        /// <summary>
        /// mockData must be non-null because it is read at once. InitServices runs last, so the
        /// services that receive this see Id, Name, the logger and the mock data already set.
        /// </summary>
        public MockDevice(Guid id, byte side, ILogger logger, IMockData mockData)
        {
            Id = id;
            _mockData = mockData;
            _side = side;
            _logger = logger;
            Name = _side == 0 ? _mockData.DeviceNameLeft : mockData.DeviceNameRight;
            LogTag = "MockHI_" + Name;

            string temp =
                $"Init Device with ID - {Id}; Name - {Name}; Side - {(_side == 0 ? "Left" : "Right")}";
            // The same line goes to the console log and to the log file under the
            // "MockHI_"-prefixed tag.
            _logger.Log(LogTag, temp);
            _logger.File(LogTag, temp);

            InitServices();
        }

        private void InitServices()
        {
            // Init Services
            _services = _side == 0 ? InitServicesLeftHi() : InitServicesRightHi();
        }
        
        /// <summary>
        /// Puts the HI service first, as FW5 when FirmwareVersion starts with "5." and FW6
        /// otherwise. Seven more follow with fixed ids. 0000180A and 0000180F are the Bluetooth SIG
        /// Device Information and Battery Service ids on the base UUID.
        /// </summary>
        private IList<IService> InitServicesRightHi()
        {
            List<IService> list = new List<IService>();
            if (_mockData.FirmwareVersion.StartsWith("5."))
            {
                list.Add(new MockFW5ServiceRight(Guid.Parse(HiInformation.TaltalinHiServiceV5), "TaltalinHiSerivceFW5",this, _logger, _mockData));
            }
            else
            {
                list.Add(new MockFW6ServiceRight(Guid.Parse(HiInformation.TaltalinHiServiceV6), "TaltalinHiServiceFW6",this, _logger, _mockData));
            }
            list.Add(new MockBondingService(Guid.Parse("0A23AE62-C4C2-43D1-87B1-E8C83839A063"), "TaltalinBondingService",this, _logger, _mockData));
            list.Add(new MockMfiService(Guid.Parse("7D74F4BD-C74A-4431-862C-CCE884371592"), "TaltalinMfiService",this, _logger, _mockData));
            list.Add(new MockMfiAuthenticationService(Guid.Parse("8341F2B4-C013-4F04-8197-C4CDB42E26DC"), "TaltalinMfiAuthenticationService",this, _logger, _mockData));
            list.Add(new MockTerminalIoService(Guid.Parse("8B82105D-0F0C-40BB-B422-3770FA72A864"), "TaltalinTerminalIoService",this, _logger, _mockData));
            list.Add(new MockDeviceInformationServiceRight(Guid.Parse("0000180A-0000-1000-8000-00805F9B34FB"), "TaltalinDeviceInformationService",this, _logger, _mockData));
            list.Add(new MockBatteryServiceRight(Guid.Parse("0000180F-0000-1000-8000-00805F9B34FB"), "TaltalinBatteryService",this, _logger, _mockData));
            list.Add(new MockProgrammingService(Guid.Parse("C8F7A831-21B2-45B8-87F8-BD49A13EFF49"), "TaltalinProgrammingService",this, _logger, _mockData));
            return list;
        }

        /// <summary>
        /// Mirrors the right list. Only the HI, device-information and battery services use left
        /// classes; bonding, MFi, terminal IO and programming are the same classes. Every device
        /// gets its own instances.
        /// </summary>
        private IList<IService> InitServicesLeftHi()
        {
            List<IService> list = new List<IService>();
            if (_mockData.FirmwareVersion.StartsWith("5."))
            {
                list.Add(new MockFW5ServiceLeft(Guid.Parse(HiInformation.TaltalinHiServiceV5), "TaltalinHiSerivceFW5",this, _logger, _mockData));
            }
            else
            {
                list.Add(new MockFW6ServiceLeft(Guid.Parse(HiInformation.TaltalinHiServiceV6), "TaltalinHiServiceFW6",this, _logger, _mockData));
            }
            list.Add(new MockBondingService(Guid.Parse("0A23AE62-C4C2-43D1-87B1-E8C83839A063"), "TaltalinBondingService",this, _logger, _mockData));
            list.Add(new MockMfiService(Guid.Parse("7D74F4BD-C74A-4431-862C-CCE884371592"), "TaltalinMfiService",this, _logger, _mockData));
            list.Add(new MockMfiAuthenticationService(Guid.Parse("8341F2B4-C013-4F04-8197-C4CDB42E26DC"), "TaltalinMfiAuthenticationService",this, _logger, _mockData));
            list.Add(new MockTerminalIoService(Guid.Parse("8B82105D-0F0C-40BB-B422-3770FA72A864"), "TaltalinTerminalIoService",this, _logger, _mockData));
            list.Add(new MockDeviceInformationServiceLeft(Guid.Parse("0000180A-0000-1000-8000-00805F9B34FB"), "TaltalinDeviceInformationService",this, _logger, _mockData));
            list.Add(new MockBatteryServiceLeft(Guid.Parse("0000180F-0000-1000-8000-00805F9B34FB"), "TaltalinBatteryService",this, _logger, _mockData));
            list.Add(new MockProgrammingService(Guid.Parse("C8F7A831-21B2-45B8-87F8-BD49A13EFF49"), "TaltalinProgrammingService",this, _logger, _mockData));
            return list;
        }
        
        /// <summary>
        /// Holds nothing that needs releasing.
        /// </summary>
        public void Dispose()
        {
        }
        
        /// <summary>
        /// Returns the stored list itself, not a copy, so a caller that changes it changes this
        /// device's services. The token is ignored.
        /// </summary>
        public Task<IList<IService>> GetServicesAsync(CancellationToken cancellationToken = new CancellationToken())
        {
            return Task.FromResult(_services);
        }
        
        public Task<IService> GetServiceAsync(Guid id, CancellationToken cancellationToken = new CancellationToken())
        {
            // Gives the first service with a matching id, or null inside the task when none
            // matches. Asking for 0000180F-0000-1000-8000-00805F9B34FB returns this side's battery
            // service.
            return Task.FromResult(_services.FirstOrDefault(x => x.Id == id));
        }

        public Task<bool> UpdateRssiAsync()
        {
            // Reports no update; Rssi stays 0.
            return Task.FromResult(false);
        }

        public Task<int> RequestMtuAsync(int requestValue)
        {
            // Returns 0 whatever size is asked for.
            return Task.FromResult(0);
        }

        public bool UpdateConnectionInterval(ConnectionInterval interval)
        {
            return false;
        }

        public Guid Id { get; }
        public string Name { get; }
        public int Rssi => 0;
        public object NativeDevice => null;
        /// <summary>
        /// Fixed regardless of calls, so code that waits for a connection sees one at once.
        /// </summary>
        public DeviceState State => DeviceState.Connected;
        /// <summary>
        /// Has no setter and is not set in the constructor, so it reads null.
        /// </summary>
        public IList<AdvertisementRecord> AdvertisementRecords { get; }
    }
}
