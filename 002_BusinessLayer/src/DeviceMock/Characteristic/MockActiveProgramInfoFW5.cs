/*
 * Firmware 5 variant of the mock active program info. Only command id 1 alters the value: it
 * writes byte 4 of the command into one field of InternalValue, chosen by the classifier. Ids 2 to
 * 8 report no change, so the base class sends no notification for them.
 */
using System;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.DeviceMock.Characteristic
{
    /// <summary>
    /// Mock active program info of firmware 5: command id 1 sets the master volume (low four bits of byte 0), the
    /// zoom level (high four bits of byte 2) and the program (bits 4-6 of byte 0); other commands leave the value
    /// as it is.
    /// </summary>
    internal class MockActiveProgramInfoFW5 : MockActiveProgramInfoBase
    {
        public MockActiveProgramInfoFW5(Guid id, string name, byte[] value, IService service, ICharacteristic characteristic, ILogger logger)
            : base(id, name, value, service, characteristic, logger)
        {
        }

        protected override void HandleCommandId1(EnumCommandClassifier classifier, byte[] senderValue, out bool changed)
        {
            // Starts as true and is reset only in the default case. Each of the three handled
            // classifiers therefore notifies even when the new bits equal the old ones.
            changed = true;
            switch (classifier)
            {
                case EnumCommandClassifier.MasterVolume:
                    // Keeps the high nibble of byte 0 and takes the low nibble of command byte 4.
                    // For example, byte 0 = 0x35 and byte 4 = 0x0A give 0x3A.
                    InternalValue[0] = (byte)((InternalValue[0] & 0xF0) | (senderValue[4] & 0x0F));
                    break;
                case EnumCommandClassifier.ZoomLevel:
                    // Keeps the low nibble of byte 2 and shifts command byte 4 into the high
                    // nibble. The byte cast drops the bits shifted past bit 7, so byte 4 = 0x13
                    // stores 3 there.
                    InternalValue[2] = (byte)((InternalValue[2] & 0x0F) | (senderValue[4] << 4));
                    break;
                case EnumCommandClassifier.ProgramChange:
                    // Mask 0x8F keeps bit 7 and the low nibble, and bits 4 to 6 take the low three
                    // bits of byte 4. For example, byte 0 = 0xA5 with program 3 gives 0xA5 & 0x8F
                    // = 0x85, then 0x85 | 0x30 = 0xB5.
                    InternalValue[0] = (byte)((InternalValue[0] & 0x8F) | ((senderValue[4] & 0x07) << 4));
                    break;
                default:
                    changed = false;
                    break;
            }
        }

        /// <summary>
        /// Ids 2 to 8 leave InternalValue untouched and report no change.
        /// </summary>
        protected override void HandleCommandId2(EnumCommandClassifier classifier, byte[] senderValue, out bool changed) { changed = false; }
        protected override void HandleCommandId3(EnumCommandClassifier classifier, byte[] senderValue, out bool changed) { changed = false; }
        protected override void HandleCommandId4(EnumCommandClassifier classifier, byte[] senderValue, out bool changed) { changed = false; }
        protected override void HandleCommandId5(EnumCommandClassifier classifier, byte[] senderValue, out bool changed) { changed = false; }
        protected override void HandleCommandId6(EnumCommandClassifier classifier, byte[] senderValue, out bool changed) { changed = false; }
        protected override void HandleCommandId7(EnumCommandClassifier classifier, byte[] senderValue, out bool changed) { changed = false; }
        protected override void HandleCommandId8(EnumCommandClassifier classifier, byte[] senderValue, out bool changed) { changed = false; }
    }
}
