/*
 * Mock bonding service that publishes four characteristics: bonded-device info access command,
 * bonded-device info, device-type input and pairing state. Each is created with a single zero byte
 * as its value.
 */
using System;
using BluetoothLE.Core.DeviceMock.Characteristic;
using BluetoothLE.Core.DeviceMock.Data;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.DeviceMock.Service
{
    internal class MockBondingService : MockServiceBase
    {
        public MockBondingService(Guid id, string name, IDevice device, ILogger logger, IMockData mockData) : base(id,
            name, device, logger, mockData)
        {
        }

        protected override void InitCharacteristic()
        {
            // Every value starts as new byte[1], that is {0x00}, rather than being read from
            // MockData.
            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("6EFAB52E-3002-4764-9430-016CEF4DFC87"),
                "BondedDeviceInfoAccessCommandCharacteristic", new byte[1], this, Logger));
            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("34DFC7CB-5252-430B-BA6D-DF2FE87914E7"),
                "BondedDeviceInfoCharacteristic", new byte[1], this, Logger));
            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("62DCC92F-59C2-4228-9A11-C85F18773530"),
                "DeviceTypeInputCharacteristic", new byte[1], this, Logger));
            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("EBEE6F69-70B6-4BB9-B13B-9BA84953C233"),
                "PairingStateCharacteristic", new byte[1], this, Logger));
        }
    }
}
