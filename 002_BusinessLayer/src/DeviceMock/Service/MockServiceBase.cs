/*
 * Base for the mock BLE services, implementing Plugin.BLE's IService over an in-memory
 * characteristic list. Subclasses fill that list in InitCharacteristic, which the constructor
 * calls after logging the service's Id and Name to both the log and the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BluetoothLE.Core.DeviceMock.Data;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.DeviceMock.Service
{
    public abstract class MockServiceBase : IService
    {
        private readonly IAdapter _adapter;

        protected readonly IList<ICharacteristic> Characteristics;
        protected readonly ILogger Logger;
        protected readonly IMockData MockData;
        private readonly string _logTag;

        protected abstract void InitCharacteristic();

        protected MockServiceBase(Guid id, string name, IDevice device, ILogger logger, IMockData mockData)
        {
            _adapter = CrossBluetoothLE.Current.Adapter;
            Id = id;
            Name = name;
            Device = device;

            Characteristics = new List<ICharacteristic>();

            MockData = mockData;
            Logger = logger;
            _logTag = "MockService_" + name;

            var logMsg = $"Init Service with ID - {Id}; Name - {Name}";
            Logger.Log(_logTag, logMsg);
            Logger.File(_logTag, logMsg);

            // This is a virtual call from the constructor, so overrides run before any derived
            // constructor body. They may rely only on fields assigned above, such as MockData and
            // Logger.
            InitCharacteristic();
        }


        #region IService implementation

        public void Dispose()
        {
            // Disconnects the whole device through the shared adapter; the returned task is not
            // awaited.
            _adapter.DisconnectDeviceAsync(Device);
        }

        public Task<IList<ICharacteristic>> GetCharacteristicsAsync()
        {
            // Hands out the live list object itself, in the order the characteristics were added.
            return Task.FromResult(Characteristics);
        }

        public Task<ICharacteristic> GetCharacteristicAsync(Guid id)
        {
            // The first match wins if Ids repeat, and null is returned when none match.
            return Task.FromResult(Characteristics.FirstOrDefault(x => x.Id == id));
        }

        public Guid Id { get; }

        public string Name { get; }
        public bool IsPrimary { get; }
        public IDevice Device { get; }

        #endregion
    }
}
