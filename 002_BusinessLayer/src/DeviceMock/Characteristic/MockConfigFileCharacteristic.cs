using System;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;

namespace BluetoothLE.Core.DeviceMock.Characteristic
{
    /// <summary>
    /// Mock ConfigFileCharacteristic
    /// </summary>
    internal class MockConfigFileCharacteristic : MockCharacteristicBase
    {
        #region private fields

        /// <summary>
        /// The commandcharacteristic responsible for handling the request for importing the config-file
        /// </summary>
        private readonly ICharacteristic _characteristic;

        /// <summary>
        /// The number of frames the config-file is split into while sending it to the device
        /// </summary>
        private readonly int _maxNumberOfFrames;

        /// <summary>
        /// The command id of the file request the mock answers (8: config-file, 9: Fb4H data)
        /// </summary>
        private readonly byte _requestCommandId;

        #endregion

        /// <summary>
        /// Each answer is one frame-number byte plus up to 19 data bytes, 20 bytes in all.
        /// </summary>
        private const int MaxFrameLength = 19;

        #region Constructor

        /// <summary>
        /// Constructor of <see cref="MockConfigFileCharacteristic"/>.
        /// </summary>
        /// <param name="id">The mock's Uuid</param>
        /// <param name="name">The mock characteristic's name</param>
        /// <param name="value">The mock characteristic's Value as byte array</param>
        /// <param name="service">The mock characteristic's service reference</param>
        /// <param name="characteristic">The command characteristic to which the mock is attached</param>
        /// <param name="logger" >The package's log wrapper</param>
        /// <param name="requestCommandId">The command id of the file request the mock answers</param>
        public MockConfigFileCharacteristic(Guid id, string name, byte[] value, IService service, ICharacteristic characteristic, ILogger logger, byte requestCommandId = 0x08)
            : base(id, name, value, service, logger)
        {
            _requestCommandId = requestCommandId;
            _characteristic = characteristic;
            _characteristic.ValueUpdated += SendConfigFileFrame;
            //Divided by the MaxFrameLength one frame has to be added to number of frames by default
            _maxNumberOfFrames = Value.Length / MaxFrameLength + 1;
        }

        #endregion

        #region private helper methods

        /// <summary>
        /// Sends the configuration file frame according to the device protocol definition
        /// </summary>
        private void SendConfigFileFrame(object sender, CharacteristicUpdatedEventArgs e)
        {
            var val = e.Characteristic.Value;
            // Only a request whose byte 0 is 0x27 and byte 1 is this mock's command id is
            // answered. Byte 4 carries the frame number, so requests need at least 5 bytes.
            if (val[1] != _requestCommandId || val[0] != 0x27)
                return;
            var frameNumber = val[4];

            // Frame numbers at or above _maxNumberOfFrames are ignored. A 40-byte file gives 40/19
            // + 1 = 3 frames of 19, 19 and 2 bytes. A 38-byte file also gives 3, and the third
            // frame carries only its number.
            if (frameNumber >= _maxNumberOfFrames)
                return;

            var fromIndex = (frameNumber > 0) ? frameNumber * MaxFrameLength : 0;
            //If the config file greater than the next range
            var len = (frameNumber + 1) * MaxFrameLength >= Value.Length ? Value.Length - fromIndex : MaxFrameLength;
           
            // Byte 0 of the answer echoes the frame number; the data follows from index 1.
            var sendVal = new byte[len + 1];
            sendVal[0] = frameNumber;
            Array.ConstrainedCopy(Value, fromIndex, sendVal, 1, len);
            var logMessage = $"Received ConfigframeRequest Command for frame {frameNumber}; Sending {BitConverter.ToString(sendVal)}";
            Logger.Log(LogTag, logMessage);
            Logger.File(LogTag, logMessage);
            // The raised instance carries the frame as its Value. Its constructor also subscribes
            // it to this characteristic's ValueUpdated, using the default command id 0x08.
            RaiseValueUpdated(new MockConfigFileCharacteristic(Id, Name, sendVal, Service, this, Logger));
        }

        #endregion
    }
}
