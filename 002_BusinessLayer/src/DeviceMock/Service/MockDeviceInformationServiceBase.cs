/*
 * Mock Device Information services built from IMockData strings, each encoded as UTF-8 bytes. The
 * abstract base registers the four values both sides share: manufacturer, hardware, firmware and
 * software version. The left and right subclasses call it first, then append serial number, device
 * name and model number from their own side. All values are fixed when the service is built,
 * because InitCharacteristic runs inside the MockServiceBase constructor.
 */
using System;
using BluetoothLE.Core.DeviceMock.Characteristic;
using BluetoothLE.Core.DeviceMock.Data;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.DeviceMock.Service
{
    internal abstract class MockDeviceInformationServiceBase : MockServiceBase
    {
        protected MockDeviceInformationServiceBase(Guid id, string name, IDevice device, ILogger logger,
            IMockData mockData) : base(id, name, device, logger, mockData)
        {
        }

        protected override void InitCharacteristic()
        {
            // The UUIDs are 16-bit Bluetooth SIG assigned numbers on the base UUID
            // 0000xxxx-0000-1000-8000-00805F9B34FB, for example 0x2A29 Manufacturer Name String.
            // Encoding.UTF8.GetBytes throws ArgumentNullException for a null string, so a missing
            // mock value makes the whole service constructor fail.
            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("00002A29-0000-1000-8000-00805F9B34FB"),
                "ManufacturerNameCharacteristic", System.Text.Encoding.UTF8.GetBytes(MockData.ManufacturerName), this,
                Logger));

            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("00002A27-0000-1000-8000-00805F9B34FB"),
                "HardwareCharacteristic", System.Text.Encoding.UTF8.GetBytes(MockData.HardwareVersion), this, Logger));

            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("00002A26-0000-1000-8000-00805F9B34FB"),
                "FirmwareCharacteristic", System.Text.Encoding.UTF8.GetBytes(MockData.FirmwareVersion), this, Logger));

            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("00002A28-0000-1000-8000-00805F9B34FB"),
                "SoftwareCharacteristic", System.Text.Encoding.UTF8.GetBytes(MockData.SoftwareVersion), this, Logger));
        }
    }

    internal class MockDeviceInformationServiceLeft : MockDeviceInformationServiceBase
    {
        public MockDeviceInformationServiceLeft(Guid id, string name, IDevice device, ILogger logger, IMockData mockData)
            : base(id, name, device, logger, mockData)
        {
        }

        protected override void InitCharacteristic()
        {
            // Calling base first puts the four shared characteristics at the front of the list,
            // followed by the left-side ones. GetCharacteristicAsync returns the first Id match,
            // and none of the UUIDs added here repeats one added by the base.
            base.InitCharacteristic();

            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("00002A25-0000-1000-8000-00805F9B34FB"),
                "SerialNumberCharacteristic", System.Text.Encoding.UTF8.GetBytes(MockData.SerialNumberLeft), this,
                Logger));

            // 0x2A00 is the Device Name UUID, and the value is the left-side name as UTF-8: "Abc"
            // becomes the bytes 0x41 0x62 0x63.
            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("00002A00-0000-1000-8000-00805F9B34FB"),
                "DeviceNameCharacteristic", System.Text.Encoding.UTF8.GetBytes(MockData.DeviceNameLeft), this, Logger));

            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("00002A24-0000-1000-8000-00805F9B34FB"),
                "ModelNumberCharacteristic", System.Text.Encoding.UTF8.GetBytes(MockData.ModelNumberLeft), this,
                Logger));
        }
    }

    internal class MockDeviceInformationServiceRight : MockDeviceInformationServiceBase
    {
        public MockDeviceInformationServiceRight(Guid id, string name, IDevice device, ILogger logger,
            IMockData mockData) : base(id, name, device, logger, mockData)
        {
        }

        protected override void InitCharacteristic()
        {
            // Same order as the left service. Only the MockData properties differ; the UUIDs are
            // identical, so a client cannot tell the sides apart by characteristic Id.
            base.InitCharacteristic();

            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("00002A25-0000-1000-8000-00805F9B34FB"),
                "SerialNumberCharacteristic", System.Text.Encoding.UTF8.GetBytes(MockData.SerialNumberRight), this,
                Logger));

            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("00002A00-0000-1000-8000-00805F9B34FB"),
                "DeviceNameCharacteristic", System.Text.Encoding.UTF8.GetBytes(MockData.DeviceNameRight), this,
                Logger));

            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("00002A24-0000-1000-8000-00805F9B34FB"),
                "ModelNumberCharacteristic", System.Text.Encoding.UTF8.GetBytes(MockData.ModelNumberRight), this,
                Logger));
        }
    }
}
