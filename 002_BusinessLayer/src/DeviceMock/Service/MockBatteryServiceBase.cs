/*
 * Mock battery services for the right and left device each expose one characteristic under the
 * Bluetooth SIG Battery Level UUID (0x2A19 on the Bluetooth base UUID). Its value is a one-element
 * array taken from the matching side of the mock data. The shared abstract base adds no
 * characteristics of its own, so only the two sides decide the content.
 */
using System;
using BluetoothLE.Core.DeviceMock.Characteristic;
using BluetoothLE.Core.DeviceMock.Data;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.DeviceMock.Service
{
    internal abstract class MockBatteryServiceBase : MockServiceBase
    {
        protected MockBatteryServiceBase(Guid id, string name, IDevice device, ILogger logger, IMockData mockData) : base(id, name, device, logger, mockData)
        {
        }
    }

    internal class MockBatteryServiceRight : MockBatteryServiceBase
    {
        public MockBatteryServiceRight(Guid id, string name, IDevice device, ILogger logger, IMockData mockData) : base(id, name, device, logger, mockData)
        {
        }

        protected override void InitCharacteristic()
        {
            // This runs inside the MockServiceBase constructor, so only MockData, Logger and base
            // fields are ready here. The value array holds just MockData.BatteryRight.
            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("00002A19-0000-1000-8000-00805F9B34FB"),
                "BatteryCharacteristics", new[] {MockData.BatteryRight}, this, Logger));
        }
    }

    internal class MockBatteryServiceLeft : MockBatteryServiceBase
    {
        public MockBatteryServiceLeft(Guid id, string name, IDevice device, ILogger logger, IMockData mockData) : base(id, name, device, logger, mockData)
        {
        }

        protected override void InitCharacteristic()
        {
            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("00002A19-0000-1000-8000-00805F9B34FB"),
                "BatteryCharacteristics", new[] {MockData.BatteryLeft}, this, Logger));
        }
    }
}
