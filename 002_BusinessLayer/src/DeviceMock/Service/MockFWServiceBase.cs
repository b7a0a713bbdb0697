/*
 * Mock firmware services for FW5 and FW6 devices, left and right, assembled through a three-level
 * InitCharacteristic chain. A concrete FW5 or FW6 class first creates
 * AdvancedControlCommandCharacteristic and its active-program-info characteristic, then calls the
 * side base. The side base calls MockFWServiceBase, which adds the configuration file, volume,
 * CRC, Fb4H and basic control characteristics, and then appends the ear, own-ID and partner-ID
 * characteristics. The order is required because the shared base passes the advanced control
 * characteristic to the config-file characteristics and looks up the single active-program-info
 * characteristic, so both must already exist.
 */
using System;
using System.Linq;
using System.Text;
using BluetoothLE.Core.DeviceMock.Characteristic;
using BluetoothLE.Core.DeviceMock.Data;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.DeviceMock.Service
{
    internal abstract class MockFWServiceBase : MockServiceBase
    {
        protected StringBuilder ActiveProgramInfoData;
        protected StringBuilder ConfigFileData;

        /// <summary>
        /// Each concrete FW5/FW6 InitCharacteristic sets this before calling base, and
        /// MockFWServiceBase.InitCharacteristic reads it. If a subclass called base first, null
        /// would be passed to the configuration-file characteristics.
        /// </summary>
        protected MockCharacteristicBase AdvancedControlCommandCharacteristic;

        /// <summary>
        /// Passed only to the Fb4H characteristic as an extra constructor argument; the
        /// configuration-file characteristic is built without it.
        /// </summary>
        private const byte Fb4HRequestCommandId = 0x09;

        protected MockFWServiceBase(Guid id, string name, IDevice device, ILogger logger, IMockData mockData) : base(id,
            name, device, logger, mockData)
        {
        }

        protected override void InitCharacteristic()
        {
            // Fetched once so the same bytes feed both the configuration-file characteristic and
            // the CRC characteristic.
            var configFileData = MockData.GetConfigurationFile();
            Characteristics.Add(new MockConfigFileCharacteristic(Guid.Parse("C8F76C20-21B2-45B8-87F8-BD49A13EFF49"),
                "ConfigurationFileCharacteristic", configFileData,
                this, AdvancedControlCommandCharacteristic, Logger));

            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("8B820C6D-0F0C-40BB-B422-3770FA72A864"),
                "ObleVolumeCharacteristic", new byte[1], this, Logger));

            // The CRC value is the first three bytes of the configuration file in reverse order: a
            // file starting 0x12 0x34 0x56 gives {0x56, 0x34, 0x12}. A file shorter than three
            // bytes makes this throw IndexOutOfRangeException during construction.
            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("8B823656-0F0C-40BB-B422-3770FA72A864"),
                "CRCCharacteristic", new byte[] {configFileData[2], configFileData[1], configFileData[0]}, this,
                Logger));

            Characteristics.Add(new MockConfigFileCharacteristic(Guid.Parse("C8F73C59-21B2-45B8-87F8-BD49A13EFF49"),
                "Fb4HCharacteristic", MockData.Fb4H.ToByteArray(), this,
                AdvancedControlCommandCharacteristic, Logger, Fb4HRequestCommandId));

            var basicControlCommandCharacteristic = new MockCharacteristicBase(
                Guid.Parse("8B8276E8-0F0C-40BB-B422-3770FA72A864"), "BasicControlCommandCharacteristic", null, this, Logger);
            Characteristics.Add(basicControlCommandCharacteristic);
            // Single() throws InvalidOperationException unless exactly one
            // MockActiveProgramInfoBase is already in the list, which is why the FW5/FW6
            // subclasses add theirs before calling base. The basic control characteristic is then
            // handed to its ListenTo.
            Characteristics.OfType<MockActiveProgramInfoBase>().Single().ListenTo(basicControlCommandCharacteristic);
        }
    }

    internal abstract class MockFWServiceBaseLeft : MockFWServiceBase
    {
        protected MockFWServiceBaseLeft(Guid id, string name, IDevice device, ILogger logger, IMockData mockData) : base(
            id, name, device, logger, mockData)
        {
        }

        protected override void InitCharacteristic()
        {
            // Calling the shared base first places the side-specific characteristics after the
            // firmware ones.
            base.InitCharacteristic();
            // The left ear value is a single zero byte, where the right service uses {1}.
            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("8B8246C8-0F0C-40BB-B422-3770FA72A864"),
                "EarCharacteristic", new byte[1], this, Logger));

            // HiId carries this side's MAC address string as UTF-8 and PartnerId carries the other
            // side's; the right service swaps the two.
            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("8B82F55D-0F0C-40BB-B422-3770FA72A864"),
                "HiIdCharacteristic", System.Text.Encoding.UTF8.GetBytes(MockData.MACAdressLeft), this, Logger));

            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("8B820369-0F0C-40BB-B422-3770FA72A864"),
                "PartnerIdCharacteristic", System.Text.Encoding.UTF8.GetBytes(MockData.MACAdressRight), this, Logger));
        }
    }

    internal class MockFW5ServiceLeft : MockFWServiceBaseLeft
    {
        public MockFW5ServiceLeft(Guid id, string name, IDevice device, ILogger logger, IMockData mockData) : base(id,
            name, device, logger, mockData)
        {
        }

        protected override void InitCharacteristic()
        {
            // This must run before base.InitCharacteristic, because the shared base reads this
            // field and searches for the active-program-info characteristic added next.
            AdvancedControlCommandCharacteristic = new MockCharacteristicBase(
                Guid.Parse("C8F76C2C-21B2-45B8-87F8-BD49A13EFF49"),
                "AdvancedControlCommandCharacteristic", null, this, Logger);
            Characteristics.Add(AdvancedControlCommandCharacteristic);

            // MockActiveProgramInfoFW5 also receives the advanced control characteristic. FW6
            // services use MockActiveProgramInfoFW6 under a different UUID.
            Characteristics.Add(new MockActiveProgramInfoFW5(Guid.Parse("8B8225E0-0F0C-40BB-B422-3770FA72A864"),
                "ActiveProgramInfoCharacteristicFW5Left", MockData.GetActiveProgramInfo(), this,
                AdvancedControlCommandCharacteristic, Logger));

            base.InitCharacteristic();
        }
    }

    internal class MockFW6ServiceLeft : MockFWServiceBaseLeft
    {
        public MockFW6ServiceLeft(Guid id, string name, IDevice device, ILogger logger, IMockData mockData) : base(id,
            name, device, logger, mockData)
        {
        }

        protected override void InitCharacteristic()
        {
            // Same construction order as the FW5 left service, but with FW6 UUIDs for the advanced
            // control and active-program-info characteristics.
            AdvancedControlCommandCharacteristic = new MockCharacteristicBase(
                Guid.Parse("C8F74FFB-21B2-45B8-87F8-BD49A13EFF49"),
                "AdvancedControlCommandCharacteristic", null, this, Logger);
            Characteristics.Add(AdvancedControlCommandCharacteristic);

            Characteristics.Add(new MockActiveProgramInfoFW6(Guid.Parse("C8F7FAC0-21B2-45B8-87F8-BD49A13EFF49"),
                "ActiveProgramInfoCharacteristicFW6Left", MockData.GetActiveProgramInfo(), this,
                AdvancedControlCommandCharacteristic, Logger));

            base.InitCharacteristic();
        }
    }


    internal abstract class MockFWServiceBaseRight : MockFWServiceBase
    {
        protected MockFWServiceBaseRight(Guid id, string name, IDevice device, ILogger logger, IMockData mockData) : base(
            id, name, device, logger, mockData)
        {
        }

        protected override void InitCharacteristic()
        {
            base.InitCharacteristic();
            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("8B8246C8-0F0C-40BB-B422-3770FA72A864"),
                "EarCharacteristic", new byte[] {1}, this, Logger));

            // Own ID is MACAdressRight and partner ID is MACAdressLeft, the mirror of the left
            // service.
            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("8B82F55D-0F0C-40BB-B422-3770FA72A864"),
                "HiIdCharacteristic", System.Text.Encoding.UTF8.GetBytes(MockData.MACAdressRight), this, Logger));

            Characteristics.Add(new MockCharacteristicBase(Guid.Parse("8B820369-0F0C-40BB-B422-3770FA72A864"),
                "PartnerIdCharacteristic", System.Text.Encoding.UTF8.GetBytes(MockData.MACAdressLeft), this, Logger));
        }
    }

    internal class MockFW5ServiceRight : MockFWServiceBaseRight
    {
        public MockFW5ServiceRight(Guid id, string name, IDevice device, ILogger logger, IMockData mockData) : base(id,
            name, device, logger, mockData)
        {
        }

        protected override void InitCharacteristic()
        {
            // As on the left, the field is set and the FW5 active-program-info characteristic
            // added before base runs. Only that characteristic's name differs from the left FW5
            // service.
            AdvancedControlCommandCharacteristic = new MockCharacteristicBase(
                Guid.Parse("C8F76C2C-21B2-45B8-87F8-BD49A13EFF49"),
                "AdvancedControlCommandCharacteristic", null, this, Logger);
            Characteristics.Add(AdvancedControlCommandCharacteristic);

            Characteristics.Add(new MockActiveProgramInfoFW5(Guid.Parse("8B8225E0-0F0C-40BB-B422-3770FA72A864"),
                "ActiveProgramInfoCharacteristicFW5Right", MockData.GetActiveProgramInfo(), this,
                AdvancedControlCommandCharacteristic, Logger));

            base.InitCharacteristic();
        }
    }

    internal class MockFW6ServiceRight : MockFWServiceBaseRight
    {
        public MockFW6ServiceRight(Guid id, string name, IDevice device, ILogger logger, IMockData mockData) : base(id,
            name, device, logger, mockData)
        {
        }

        protected override void InitCharacteristic()
        {
            // Mirror of MockFW6ServiceLeft, with the same UUIDs and order and a right-side name
            // for the active-program-info characteristic.
            AdvancedControlCommandCharacteristic = new MockCharacteristicBase(
                Guid.Parse("C8F74FFB-21B2-45B8-87F8-BD49A13EFF49"),
                "AdvancedControlCommandCharacteristic", null, this, Logger);
            Characteristics.Add(AdvancedControlCommandCharacteristic);

            Characteristics.Add(new MockActiveProgramInfoFW6(Guid.Parse("C8F7FAC0-21B2-45B8-87F8-BD49A13EFF49"),
                "ActiveProgramInfoCharacteristicFW6Right", MockData.GetActiveProgramInfo(), this,
                AdvancedControlCommandCharacteristic, Logger));

            base.InitCharacteristic();
        }
    }
}
