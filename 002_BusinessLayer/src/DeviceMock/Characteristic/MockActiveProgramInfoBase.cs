/*
 * Base for mock active program info characteristics. It subscribes to the ValueUpdated event of
 * one or more command characteristics. Each written value of exactly five bytes is decoded: byte 0
 * becomes the command classifier and the low four bits of byte 1 become a command id. Ids 1 to 8
 * each go to their own abstract handler, which a firmware-specific subclass implements by patching
 * InternalValue and reporting whether it changed. Only a reported change is logged and passed to
 * RaiseValueUpdated, so subscribers get one notification for each command that reports a change.
 */
using System;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;

namespace BluetoothLE.Core.DeviceMock.Characteristic
{
    /// <summary>
    /// Mock active program info characteristic: it listens to the control commands written to the command
    /// characteristics (classifier in byte 0, command id in the low four bits of byte 1), lets the firmware's mock
    /// patch its value, and notifies the new value when it changed.
    /// </summary>
    internal abstract class MockActiveProgramInfoBase : MockCharacteristicBase
    {
        /// <summary>
        /// A written value of any other length, or a null value, is ignored without logging.
        /// </summary>
        private const int CommandLength = 5;
        private const byte CommandIdMask = 0x0F;

        protected MockActiveProgramInfoBase(Guid id, string name, byte[] value, IService service, ICharacteristic characteristic, ILogger logger)
            : base(id, name, value, service, logger)
        {
            // Subscribing here means commands are handled from construction on; ListenTo can add
            // further characteristics later.
            ListenTo(characteristic);
        }

        /// <summary>
        /// Takes the control commands written to one more command characteristic (the basic control command
        /// characteristic carries the program change).
        /// </summary>
        public void ListenTo(ICharacteristic characteristic)
        {
            // Nothing here ever unsubscribes. Calling this twice for the same characteristic makes
            // every write to it be handled twice.
            characteristic.ValueUpdated += CommandReceived;
        }

        protected abstract void HandleCommandId1(EnumCommandClassifier classifier, byte[] senderValue, out bool changed);
        protected abstract void HandleCommandId2(EnumCommandClassifier classifier, byte[] senderValue, out bool changed);
        protected abstract void HandleCommandId3(EnumCommandClassifier classifier, byte[] senderValue, out bool changed);
        protected abstract void HandleCommandId4(EnumCommandClassifier classifier, byte[] senderValue, out bool changed);
        protected abstract void HandleCommandId5(EnumCommandClassifier classifier, byte[] senderValue, out bool changed);
        protected abstract void HandleCommandId6(EnumCommandClassifier classifier, byte[] senderValue, out bool changed);
        protected abstract void HandleCommandId7(EnumCommandClassifier classifier, byte[] senderValue, out bool changed);
        protected abstract void HandleCommandId8(EnumCommandClassifier classifier, byte[] senderValue, out bool changed);

        private void CommandReceived(object sender, CharacteristicUpdatedEventArgs e)
        {
            // The value comes from the characteristic that raised the event, not from this mock's
            // own value.
            byte[] senderValue = e.Characteristic.Value;
            if (senderValue == null || senderValue.Length != CommandLength)
            {
                return;
            }
            var classifier = (EnumCommandClassifier)senderValue[0];
            bool changed = false;
            // The mask drops the high nibble of byte 1. For example, 0x21 gives id 1. Ids 0 and 9
            // to 15 match no case, so changed stays false and nothing is notified.
            switch (senderValue[1] & CommandIdMask)
            {
                case 1: HandleCommandId1(classifier, senderValue, out changed); break;
                case 2: HandleCommandId2(classifier, senderValue, out changed); break;
                case 3: HandleCommandId3(classifier, senderValue, out changed); break;
                case 4: HandleCommandId4(classifier, senderValue, out changed); break;
                case 5: HandleCommandId5(classifier, senderValue, out changed); break;
                case 6: HandleCommandId6(classifier, senderValue, out changed); break;
                case 7: HandleCommandId7(classifier, senderValue, out changed); break;
                case 8: HandleCommandId8(classifier, senderValue, out changed); break;
            }
            // A handler that reports false suppresses both the log entry and the notification,
            // even if it wrote to InternalValue.
            if (changed)
            {
                Logger.Log(LogTag, "Command " + classifier + " changed the value to " + BitConverter.ToString(InternalValue));
                RaiseValueUpdated(this);
            }
        }
    }
}
