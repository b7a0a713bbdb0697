/*
 * Parses the fixed 20-byte answer from firmware 6 and 7 with the D10 V6 block layout. The answer
 * is checked for its exact length and reversed, and then read by the V5 helpers. Fields that only
 * V6 has are added afterwards: Slnf, Nele, Loudness, PowerOnDelay and the Arc address.
 */
using System;
using System.Linq;
using BluetoothLE.Core.BusinessLayer.DataStructures.D10.V6;
using Foundation.Core.BusinessLayer.AnswerParser;
using Foundation.Core.BusinessLayer.DataStructures;
using Flat = BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo;

namespace BluetoothLE.Core.BusinessLayer.AnswerParser.ActiveProgramInfoParser.D10.V6
{
    /// <summary>
    /// Parses the firmware 6/7 active program info by the D10 V6 block layout. Firmware 6 sends the 20 bytes last
    /// byte first: the blocks count their bytes from the end of the answer.
    /// </summary>
    public class ActiveProgramInfoParser : V5.ActiveProgramInfoParser
    {
        /// <summary>
        /// This is an exact length, not a minimum as in the V5 CheckLength.
        /// </summary>
        private const int AnswerLength = 20;

        public override Flat.ActiveProgramInfo ParseActiveProgramInfo(byte[] answerData)
        {
            var layout = new ActiveProgramInfoBlock();
            // The length test is done here instead of in CheckLength, so an answer of 19 or 21
            // bytes throws, even though a longer V5 answer would pass.
            if (answerData == null || answerData.Length != AnswerLength)
            {
                throw new AnswerParserException("ActiveProgramInfo answer must be " + AnswerLength + " bytes: " +
                                                (answerData == null ? "null" : BitConverter.ToString(answerData)));
            }
            // Reversing puts the last received byte at index 0, so for an answer a0..a19 the
            // blocks see data[0] = a19 and data[19] = a0. The copy keeps the caller's array
            // unchanged.
            byte[] data = answerData.Reverse().ToArray();
            Flat.UserControl userControl = ParseUserControl(layout.UserControl, data);
            // ParseUserControl fills only the shared fields, so the V6-only fields are set on its
            // result before that result goes into the answer.
            userControl.Slnf = layout.UserControl.Slnf.GetValue(layout.UserControl, data);
            userControl.Nele = layout.UserControl.Nele.GetValue(layout.UserControl, data);
            Flat.SystemSounds systemSounds = ParseSystemSounds(layout.SystemSounds, data);
            systemSounds.Loudness = layout.SystemSounds.Loudness.GetValue(layout.SystemSounds, data);
            PowerManagementBlock powerManagement = layout.PowerManagement;
            // Power management is built inline because PowerOnDelay is not part of the V5
            // construction. Arc is filled only by this parser.
            return new Flat.ActiveProgramInfo
            {
                UserControl = userControl,
                PowerManagement = new Flat.PowerManagement
                {
                    BatteryStatus = powerManagement.BatteryStatus.GetValue(powerManagement, data),
                    LowBatteryInterval = powerManagement.LowBatteryInterval.GetValue(powerManagement, data),
                    PowerOnDelay = powerManagement.PowerOnDelay.GetValue(powerManagement, data)
                },
                Classifier = ParseClassifier(layout.Classifier, data),
                AudioStreamingSource = ParseAudioStreamingSource(layout.AudioStreamingSources, data),
                SystemSounds = systemSounds,
                AudioLevel = ParseAudioLevels(layout.AudioLevel, data),
                OperationTime = new Flat.OperationTime
                {
                    OperationTimeValue = layout.OperationTime.OperationTime.GetValue(layout.OperationTime, data)
                },
                TeleAudiology = ParseTeleAudiology(layout.TeleAudiology, data),
                Arc = new Flat.Arc { ArcAddress = layout.ArcBlock.ArcAddress.GetValue(layout.ArcBlock, data) }
            };
        }
    }
}
