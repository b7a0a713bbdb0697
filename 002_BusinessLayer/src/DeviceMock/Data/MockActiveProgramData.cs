/*
 * Packs the mock program state into the fixed-length byte block a reader receives, in two layouts:
 * ToByteArrayFW5 yields 17 bytes and ToByteArrayFW6 yields 20. Each property is a small unsigned
 * value that is shifted to its bit slot, OR-ed with its neighbours and then cut to a byte. A value
 * wider than its slot therefore runs into the next field's bits or is lost. Several fields appear
 * in only one layout, and some sit at different bit positions in each.
 */
using System;

namespace BluetoothLE.Core.DeviceMock.Data
{
    class MockActiveProgramInfoData : IMockActiveProgramInfoData
    {
        public byte CurrentVCPosition { get; set; }
        public byte CurrentProgram { get; set; }
        public byte StandBy { get; set; }
        public byte SoundBalance { get; set; }
        public byte AudioShoe { get; set; }
        public byte TCoil { get; set; }
        public byte MixMode { get; set; }
        public byte CurrentTinitusPosition { get; set; }
        public byte IntelliZoom { get; set; }
        public byte ReceiverMute { get; set; }
        public byte MicrophoneMute { get; set; }
        public byte BatteryStatus { get; set; }
        public byte LowBatteryBeepInterval { get; set; }
        public byte Fb4HClassifier { get; set; }
        public byte NewFb4HData { get; set; }
        public byte AudioStreamingSource { get; set; }
        public byte SystemSoundHPChangeEnabled { get; set; }
        public byte SystemSoundPowerOnOfEnabled { get; set; }
        public byte SystemSoundIZoomUpDownLimitEnabled { get; set; }
        public byte SystemSoundVCSCChangeEnabled { get; set; }
        public byte SystemSoundVCSCUpDownLimitEnabled { get; set; }
        public byte SystemSoundVCSCDefaultEnabled { get; set; }
        public byte SystemSoundLowBatEnabled { get; set; }
        public byte SystemSoundLoudness { get; set; }
        public byte FineTuningGain { get; set; }
        public byte FineTunignSoundBalance { get; set; }
        public byte CROSLevel { get; set; }
        public byte MicrophoneAttenuation { get; set; }
        /// <summary>
        /// Only the low 24 bits reach either layout, as three bytes; the top byte is dropped.
        /// </summary>
        public uint OperationTime { get; set; }
        public byte GainBand1 { get; set; }
        public byte GainBand2 { get; set; }
        public byte GainBand3 { get; set; }
        public byte GainBand4 { get; set; }
        /// <summary>
        /// SLNF, NELE, PowerOnDelay, ArcAdress and SystemSoundLoudness are written only by
        /// ToByteArrayFW6; Fb4HClassifier, MixMode, FineTuningGain and FineTunignSoundBalance are
        /// written only by ToByteArrayFW5.
        /// </summary>
        public byte SLNF { get; set; }
        public byte NELE { get; set; }
        public byte PowerOnDelay { get; set; }
        public byte ArcAdress { get; set; }
        
        public byte[] ToByteArrayFW5()
        {
            // BitConverter.GetBytes returns the four bytes in machine byte order, so on
            // little-endian hardware temp[0] is least significant: OperationTime 0x00123456 gives
            // temp 56 34 12 00, and the block carries 12 34 56.
            var temp = BitConverter.GetBytes(OperationTime);
            // The last three bytes split GainBand2 and GainBand4 across byte boundaries. With
            // GainBand1 = 1, GainBand2 = 31, GainBand3 = 0 and GainBand4 = 3, the first is 1 |
            // 31<<5 = 0x3E1, cut to 0xE1. The second is 31>>3 | 3<<7 = 0x183, cut to 0x83. The
            // third is 3>>1 = 1.
            return new byte[]
            {
                (byte)(CurrentVCPosition | CurrentProgram << 4 | StandBy << 7),
                (byte)(SoundBalance | AudioShoe << 4 | TCoil << 5 | MixMode << 6),
                (byte)(CurrentTinitusPosition | IntelliZoom << 4),
                (byte)(ReceiverMute | MicrophoneMute << 1),
                (byte)(BatteryStatus | LowBatteryBeepInterval << 6),
                (byte)(Fb4HClassifier | NewFb4HData << 3),
                AudioStreamingSource,
                (byte)(SystemSoundHPChangeEnabled | SystemSoundPowerOnOfEnabled << 1 | SystemSoundIZoomUpDownLimitEnabled << 2|SystemSoundVCSCChangeEnabled << 3 | SystemSoundVCSCUpDownLimitEnabled << 4 | SystemSoundVCSCDefaultEnabled << 5 | SystemSoundLowBatEnabled << 6 ),
                0, // reserved
                (byte)(FineTuningGain | FineTunignSoundBalance << 4),
                (byte)(CROSLevel | MicrophoneAttenuation << 4),
                temp[2],
                temp[1],
                temp[0],
                (byte)(GainBand1 | GainBand2 << 5),
                (byte)((GainBand2 >> 3) | GainBand3 << 3 | GainBand4 << 7),
                (byte)(GainBand4 >> 1),
            };
        }
        /// <summary>
        /// The first byte, the system-sound byte and the gain bytes keep their FW5 form.
        /// Fb4HClassifier is gone, SystemSoundLoudness takes the slot that FW5 leaves zero, and
        /// three zero bytes after ArcAdress make the length 20.
        /// </summary>
        public byte[] ToByteArrayFW6()
        {
            var temp = BitConverter.GetBytes(OperationTime);
            // CurrentTinitusPosition is split: its two low bits go to bits 6–7 of the second byte
            // and the rest to the low bits of the third. A value of 5 gives 0x40 in the second
            // byte (other fields zero) and 1 in the third. LowBatteryBeepInterval moves from bit 6
            // to bit 3.
            return new byte[]
            {
                (byte)(CurrentVCPosition | CurrentProgram<<4 | StandBy<<7),
                (byte)(SoundBalance | AudioShoe<<4 | TCoil<<5 | CurrentTinitusPosition<<6),
                (byte)(CurrentTinitusPosition>>2 | IntelliZoom<<2 | ReceiverMute<<6 | MicrophoneMute<<7),
                (byte)(SLNF | NELE<<4),
                (byte)(BatteryStatus | LowBatteryBeepInterval<<3 | PowerOnDelay<<5), // Battery Status and Low Battery Beep Interval
                NewFb4HData,
                AudioStreamingSource,
                (byte)(SystemSoundHPChangeEnabled | SystemSoundPowerOnOfEnabled << 1 | SystemSoundIZoomUpDownLimitEnabled << 2|SystemSoundVCSCChangeEnabled << 3 | SystemSoundVCSCUpDownLimitEnabled << 4 | SystemSoundVCSCDefaultEnabled << 5 | SystemSoundLowBatEnabled << 6 ),
                SystemSoundLoudness,
                (byte)(CROSLevel | MicrophoneAttenuation << 4),
                temp[2],
                temp[1],
                temp[0],
                (byte)(GainBand1 | GainBand2 << 5),
                (byte)((GainBand2 >> 3) | GainBand3 << 3 | GainBand4 << 7),
                (byte)(GainBand4 >> 1),
                ArcAdress,
                0,
                0,
                0,
            };
        }
    }
}
