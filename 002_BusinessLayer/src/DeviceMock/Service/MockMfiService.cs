/*
 * Mock Mfi service with no characteristics: listing returns an empty list, and every lookup by Id
 * resolves to null.
 */
using System;
using BluetoothLE.Core.DeviceMock.Data;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.DeviceMock.Service
{
    internal class MockMfiService : MockServiceBase
    {
        public MockMfiService(Guid id, string name, IDevice device, ILogger logger, IMockData mockData) : base(id, name,
            device, logger, mockData)
        {
        }

        protected override void InitCharacteristic()
        {
        }
    }
}
