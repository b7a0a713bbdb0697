/*
 * Emulates the active-program-info characteristic of a firmware-6 device by editing its byte image
 * in place as demo commands arrive. There are eight overrides, one per sub-command id, and each
 * switches on the command classifier. Each does a read-modify-write on InternalValue: a constant
 * mask clears the bits of one field, then the new value, mostly senderValue[4], is ORed in, so
 * other fields sharing that byte keep their values. Every override sets changed to true first and
 * resets it to false only in its default branch, so an unknown classifier leaves the image
 * untouched and reports no change. Branches that read senderValue[4] need a packet of at least
 * five bytes, or the indexing throws.
 */
using System;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.DeviceMock.Characteristic
{
    /// <summary>
    /// Mock  ActiveProgramInfo
    /// </summary>
    internal class MockActiveProgramInfoFW6 : MockActiveProgramInfoBase
    {
        #region Constructor

        /// <summary>
        /// overridden Constructor of <see cref="MockActiveProgramInfoFW6"/>.
        /// </summary>
        /// <param name="id">The mock's Uui</param>
        /// <param name="name">The mock characteristic's name</param>
        /// <param name="value">The mock characteristic's Value as byte array</param>
        /// <param name="service">The mock characteristic's service reference</param>
        /// <param name="characteristic">The command characteristic to which the mock is attached</param>
        /// <param name="logger" >The package's log wrapper</param>
        public MockActiveProgramInfoFW6(Guid id, string name, byte[] value, IService service, ICharacteristic characteristic, ILogger logger)
            : base(id, name, value, service, characteristic, logger)
        {
        }

        #endregion

        #region HandleSubCommand Helper

        /// <summary>
        /// Handle SubCommand 1: Wind-level value demo-handling
        /// </summary>
        /// <param name="classifier">Command classifier</param>
        /// <param name="senderValue">Data packet</param>
        /// <param name="changed">Trigger non-default notification</param>
        protected override void HandleCommandId1(EnumCommandClassifier classifier, byte[] senderValue, out bool changed)
        {
            // changed starts true so every matched case below reports a change without repeating
            // the assignment; only the default branch clears it.
            changed = true;
            switch (classifier)
            {
             case EnumCommandClassifier.AudioStreamVolume:
                 {
                    //Old Protocol HACK: Mono/Stereo Wind Volume
                    InternalValue[13] = senderValue[4];
                    // Bytes 13 and 14 take packet bytes 4 and 3 in swapped order, so the packet's
                    // byte 4 lands first in the image.
                    InternalValue[14] = senderValue[3];
                    const byte clearFlagHigh = 0xF0;
                    // 0xF0 keeps the high nibble of byte 15 and the packet's byte 2 becomes the
                    // low nibble; e.g. an old 0xA7 with senderValue[2] = 0x03 gives 0xA3.
                    InternalValue[15] = (byte)((InternalValue[15] & clearFlagHigh) | (senderValue[2]));
                 }
                    break;

             case EnumCommandClassifier.FrontMicrophoneActivity:
                 {
                     // 0xBF clears only bit 6 of byte 2 and the OR sets it again, so this
                     // classifier switches that bit on whatever the packet holds; sub-command 2
                     // clears the same bit.
                     const byte clearFlagLow = 0xBF;
                     //Front microphone state
                     InternalValue[2] = (byte)((InternalValue[2] & clearFlagLow) | (1 << 6));
                 }
                break;

             case EnumCommandClassifier.ZoomLevel:
                 {//Zoom level

                     const byte clearFlagHigh = 0xF0;
                     // The zoom level goes into the low nibble of byte 16; the high nibble is
                     // kept.
                     InternalValue[16] = (byte)((InternalValue[16] & clearFlagHigh) | (senderValue[4]));
                 }
                 break;
             case EnumCommandClassifier.MasterVolume:
                 {//Master Volume
                     // 0xFF >> 3 is 0x1F, keeping bits 0–4, and the volume moves into bits 5–7;
                     // e.g. senderValue[4] = 5 gives 5 << 5 = 0xA0, so an old 0x12 becomes 0xB2.
                     // Bits 3–4 of this byte belong to ActiveEar in sub-command 3 and are left
                     // alone.
                     const byte clearFlag = (0xFF >> 3);
                     InternalValue[4] = (byte)((InternalValue[4] & clearFlag) | (senderValue[4] << 5));
                 }
                 break;
             case EnumCommandClassifier.ProgramChange:
                 {//Current program
                     // 0x8F clears bits 4–6 of byte 0, and masking the program with 0x07 keeps it
                     // within 0–7 so it cannot reach bit 7 or the low nibble; e.g. program 3
                     // becomes 0x30.
                     const byte clearFlag = 0x8F;
                     InternalValue[0] = (byte)((InternalValue[0] & clearFlag) | ((senderValue[4] & 0x07) << 4));
                 }
                 break;

             default:
                 // An unmatched classifier leaves the image as it was and reports no change.
                 changed = false;
                 break;
            }
        }

        /// <summary>
        /// Handle SubCommand 2: noise-value demo-handling
        /// </summary>
        /// <param name="classifier">Command classifier</param>
        /// <param name="senderValue">Data packet</param>
        /// <param name="changed">Trigger non-default notification</param>
        protected override void HandleCommandId2(EnumCommandClassifier classifier, byte[] senderValue, out bool changed)
        {
            changed = true;
            switch (classifier)
            {
                case EnumCommandClassifier.NoiseReductionToNone:
                    {
                        const byte clearFlagData = 0xF0;
                        // Clearing the low nibble and ORing 0 sets the byte-3 code to 0;
                        // sub-commands 5, 6, 7 and 8 write 1, 3, 2 and 4 into the same nibble.
                        InternalValue[3] = (byte)((InternalValue[3] & clearFlagData) | 0);

                        break;
                    }

                case EnumCommandClassifier.AudioStreamConnectionStatus:
                    //(Value, 0, 1)  ....Audio-Stream connection-status
                    {
                        const byte clearFlagHigh = 0xFF >> 1;
                        // 0xFF >> 1 is 0x7F, which clears bit 7 of byte 0; shifting the packet
                        // value left by 7 puts a 1 into bit 7 or leaves it clear for 0, and the
                        // byte cast drops anything shifted past bit 7.
                        InternalValue[0] = (byte)((InternalValue[0] & clearFlagHigh) | ((senderValue[4]) << (8 - 1)));
                        break;
                    }

               case EnumCommandClassifier.FrontMicrophoneActivity:
                   {
                       const byte clearFlagLow = 0xBF;
                       // Only the clear step is done here, so bit 6 of byte 2 is switched off, the
                       // counterpart of sub-command 1's FrontMicrophoneActivity case.
                       InternalValue[2] = (byte)((InternalValue[2] & clearFlagLow));
                   }
                   break;

                default:
                    changed = false;
                    break;
            }
        }

        /// <summary>
        /// Handle SubCommand 3: Everything what does not fit to the other packets demo-handling
        /// </summary>
        /// <param name="classifier">Command classifier</param>
        /// <param name="senderValue">Data packet</param>
        /// <param name="changed">Trigger non-default notification</param>
        protected override void HandleCommandId3(EnumCommandClassifier classifier, byte[] senderValue, out bool changed)
        {
            changed = true;
            switch (classifier)
            {
                case EnumCommandClassifier.NoiseReductionType:
                    {
                        //NoiseReductionType
                        const byte clearFlagLow = 0xF0;
                        // The noise-reduction type fills the low nibble of byte 0, next to the
                        // bits 4–6 field and the bit 7 flag written by other cases.
                        InternalValue[0] = (byte)((InternalValue[0] & clearFlagLow) | (senderValue[4]));
                        // Disable front microphone activity if noise-reduction currently set to off
                        if (senderValue[4] < 15)
                        {
                            // With type 15, bit 6 of byte 2 keeps its value; any type from 0 to 14
                            // clears it.
                            const byte clearFlagHigh = 0xBF;
                            InternalValue[2] = (byte)(InternalValue[2] & clearFlagHigh);
                        }
                        break;
                    }

                case EnumCommandClassifier.NoiseReductionStrength:
                    {
                        //NoiseReductionStrength
                        const byte clearFlagHigh = 0x8F;
                        // Strength uses the same 0x8F mask and the same bits 4–6 of byte 0 as
                        // ProgramChange in sub-command 1, so each overwrites the other.
                        InternalValue[0] = (byte)((InternalValue[0] & clearFlagHigh) | (senderValue[4] << 4));
                        break;
                    }

                case EnumCommandClassifier.AudioStreamConnectionStatus:
                    //(Value, 0, 1)  ....Audio-Stream connection-status
                    {
                        const byte clearFlagHigh = 0xFF >> 1;
                        // Same bit 7 handling of byte 0 as the matching case in sub-command 2.
                        InternalValue[0] = (byte)((InternalValue[0] & clearFlagHigh) | ((senderValue[4]) << (8 - 1)));
                        break;
                    }

                case EnumCommandClassifier.SpeechEnhancementLevel:
                    {
                        // Speech enhancement replaces the low nibble of byte 1; bits 6–7 of that
                        // byte are written by FrontendActivityLevel in sub-command 5.
                        const byte clearFlagLow = 0xF0;
                        //SpeechEnhancement level
                        InternalValue[1] = (byte)((InternalValue[1] & clearFlagLow) | (senderValue[4]));
                    }
                    break;

                case EnumCommandClassifier.FrontMicrophoneActivity:
                    {
                        // 0xFF >> 1 clears bit 7 of byte 2 and the OR sets it, unlike sub-command
                        // 1, which sets bit 6; sub-command 4 clears this bit 7 again.
                        const byte clearFlagLow2 = 0xFF >> 1;
                        //Front microphone state 
                        InternalValue[2] = (byte)((InternalValue[2] & clearFlagLow2) | (1 << 7));
                    }
                    break;

                case EnumCommandClassifier.ActiveEar:
                    //Active Ear (Byte 4 - Bit 3+4)
                    {
                        const byte clearFlag = 0xE7;
                        // 0xE7 clears bits 3 and 4 of byte 4 and the ear value is shifted into
                        // them; e.g. value 2 gives 0x10, while the master volume in bits 5–7 is
                        // kept.
                        InternalValue[4] = (byte)((InternalValue[4] & clearFlag) | ((senderValue[4]) << 3));
                        break;
                    }

                case EnumCommandClassifier.DirectionalMicrophoneMode:
                    //DirectionalMicMode
                    {
                        const byte clearFlag = 0xF0;
                        // The directional mode replaces the low nibble of byte 9.
                        InternalValue[9] = (byte)((InternalValue[9] & clearFlag) | senderValue[4]);
                        break;
                    }

                default:
                    changed = false;
                    break;
            }
        }

        /// <summary>
        /// Handle SubCommand 4:  Wind-noise-Reduction  demo-handling
        /// </summary>
        /// <param name="classifier">Command classifier</param>
        /// <param name="senderValue">Data packet</param>
        /// <param name="changed">Trigger non-default notification</param>
        protected override void HandleCommandId4(EnumCommandClassifier classifier, byte[] senderValue, out bool changed)
        {
            changed = true;
            switch (classifier)
            {
                case EnumCommandClassifier.FrontMicrophoneActivity:
                    {
                        const byte clearFlagLow = 0xFF >> 1;
                        //Microphone state is disabled by Wind-Reduction
                        {
                            // Clears bit 7 of byte 2, the bit that sub-command 3's
                            // FrontMicrophoneActivity case sets.
                            InternalValue[2] = (byte)(InternalValue[2] & clearFlagLow);
                        }
                    }
                    break;
                default:
                    changed = false;
                    break;
            }
        }

        /// <summary>
        /// Handle SubCommand 5: Wind-noise/Frontend/High-notse/Noise-manager demo-handling
        /// </summary>
        /// <param name="classifier">Command classifier</param>
        /// <param name="senderValue">Data packet</param>
        /// <param name="changed">Trigger non-default notification</param>
        protected override void HandleCommandId5(EnumCommandClassifier classifier, byte[] senderValue, out bool changed)
        {
            changed = true;
            switch (classifier)
            {
                case EnumCommandClassifier.FrontendActivityLevel:
                    {
                        // Adpative high noise activity level
                        //(Value, 0, 2)
                        {
                            const byte clearFlagHigh = 0xFF >> 2;
                            // One packet value is split over two bytes. Its low two bits go to
                            // bits 6–7 of byte 1, since the byte cast drops the rest of the shift,
                            // and the value shifted right by 2 goes to byte 2. E.g. 11 (0b1011)
                            // puts 0b11 into byte 1's top bits and 2 into byte 2's low bits.
                            InternalValue[1] = (byte)((InternalValue[1] & clearFlagHigh) | ((senderValue[4]) << 6));
                        }

                        //WindReductionActivityLevel
                        {
                            const byte clearFlagLow = 0xFC;
                            // 0xFC clears bits 0–1 of byte 2 before the upper part of the value is
                            // ORed in.
                            InternalValue[2] = (byte)((InternalValue[2] & clearFlagLow) | ((senderValue[4] >> 2)));
                        }

                        break;
                    }

                case EnumCommandClassifier.NoiseReductionToNone:
                    {

                        // Writes 1 into the low nibble of byte 3, the code this sub-command shares
                        // with NoiseReductionActivityLevel below.
                        const byte clearFlagLow = 0xF0;
                        //SpeechEnhancementActivityLevel
                        InternalValue[3] = (byte)((InternalValue[3] & clearFlagLow) | (1));
                        break;
                    }

                case EnumCommandClassifier.NoiseReductionActivityLevel:
                    {
                        const byte clearFlagLow = 0xF0;
                        //NoiseManagerActivityLevel
                        InternalValue[3] = (byte)((InternalValue[3] & clearFlagLow) | (1));
                        //NoiseReductionActivityLevel
                        const byte clearFlagHigh = 0xC3;
                        // 0xC3 clears bits 2–5 of byte 2 and the level is shifted into them,
                        // leaving bits 0–1 and 6–7 for the wind level and the front-microphone
                        // flags; e.g. level 9 gives 9 << 2 = 0x24.
                        InternalValue[2] = (byte)((InternalValue[2] & clearFlagHigh) | (senderValue[4] << 2));

                        break;
                    }

                default:
                    changed = false;
                    break;
            }
        }

        /// <summary>
        /// Handle SubCommand 6: Type of troughput events  demo-handling
        /// </summary>
        /// <param name="classifier">Command classifier</param>
        /// <param name="senderValue">Data packet</param>
        /// <param name="changed">Trigger non-default notification</param>
        protected override void HandleCommandId6(EnumCommandClassifier classifier, byte[] senderValue, out bool changed)
        {
            changed = true;
            switch (classifier)
            {
                case EnumCommandClassifier.NoiseReductionToNone:
                    {
                        const byte clearFlagLLow = 0xF0;
                        //AdaptationActivityLevel[7]
                        InternalValue[3] = (byte)((InternalValue[3] & clearFlagLLow) | 3);
                    }
                    break;

                case EnumCommandClassifier.AdaptationEvents:
                    {
                        const byte pos = 30;
                        // 30 is 0b11110, so bits 1–4 of the packet byte select a bit of byte 7,
                        // and bit 0 says whether to set it (1) or clear it (0). E.g. 0x07 gives (7
                        // & 30) >> 1 = 3, event type 1 and curBit 0x08, so bit 3 of byte 7 is set;
                        // 0x06 clears the same bit.
                        var positionMask = (byte)((senderValue[4] & pos) >> 1);
                        var eventType = (byte)(senderValue[4] & 1);
                        var curBit = (byte)(1 << positionMask);

                        //AdaptationActivityLevel[7]
                        InternalValue[7] = (byte)((eventType == 1) ? InternalValue[7] | curBit : InternalValue[7] & ~curBit);
                    }
                    break;

                default:
                    changed = false;
                    break;
            }
        }

        /// <summary>
        /// Handle SubCommand 7: voice-activity  demo-handling
        /// </summary>
        /// <param name="classifier">Command classifier</param>
        /// <param name="senderValue">Data packet</param>
        /// <param name="changed">Trigger non-default notification</param>
        protected override void HandleCommandId7(EnumCommandClassifier classifier, byte[] senderValue, out bool changed)
        {
            changed = true;
            switch (classifier)
            {
                case EnumCommandClassifier.NoiseReductionToNone:
                    {
                        const byte clearFlag = 0xF0;
                        //NoiseManagerActivityLevel
                        InternalValue[3] = (byte)((InternalValue[3] & clearFlag) | 2);
                    }
                    break;

                // The packet value replaces bits 0–2 of byte 8, since 0xF8 keeps bits 3–7.
                case EnumCommandClassifier.AdaptationEvents:
                    {
                        //update byte 8
                        const byte clearFlagLow = 0xF8;
                        //VAD status
                        InternalValue[8] = (byte)((InternalValue[8] & clearFlagLow) | (senderValue[4]));
                    }
                    break;


                    default:
                    changed = false;
                    break;
            }
        }

        /// <summary>
        /// Handle SubCommand 8: Reset noise-manager activity level counters demo-handling
        /// </summary>
        /// <param name="classifier">Command classifier</param>
        /// <param name="senderValue">Data packet</param>
        /// <param name="changed">Trigger non-default notification</param>
        protected override void HandleCommandId8(EnumCommandClassifier classifier, byte[] senderValue, out bool changed)
        {
            changed = true;
            switch (classifier)
            {
                case EnumCommandClassifier.NoiseReductionToNone:
                    {
                        // Writes 4 into the low nibble of byte 3, the code this sub-command uses
                        // for that shared field.
                        const byte clearFlagLLow = 0xF0;
                        //NoiseManagerActivityLevel
                        InternalValue[3] = (byte)((InternalValue[3] & clearFlagLLow) | 4);
                    }
                    break;
                default:
                    changed = false;
                    break;
            }
        }
        #endregion
    }
}
