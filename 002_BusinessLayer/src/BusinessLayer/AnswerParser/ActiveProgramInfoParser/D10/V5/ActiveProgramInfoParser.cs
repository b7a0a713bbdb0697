/*
 * Turns a raw active program info answer into one flat ActiveProgramInfo by reading each field
 * through the D10 V5 block layout. ParseActiveProgramInfo builds a fresh layout, has CheckLength
 * make sure the answer reaches the end of the TeleAudiology block, and then passes the same byte
 * array to the protected per-block helpers. Each field is read by calling its GetValue with its
 * owning block and the whole answer. The helpers are protected so that the V6 parser can reuse
 * them and add its own fields afterwards.
 */
using System;
using BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5;
using Foundation.Core.BusinessLayer.AnswerParser;
using Foundation.Core.BusinessLayer.Commands;
using Flat = BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo;

namespace BluetoothLE.Core.BusinessLayer.AnswerParser.ActiveProgramInfoParser.D10.V5
{
    /// <summary>
    /// Parses the firmware 5 active program info by the D10 V5 block layout (bytes in the order received).
    /// </summary>
    public class ActiveProgramInfoParser : IActiveProgramInfoParser
    {
        /// <summary>
        /// Throws AnswerParserException, from CheckLength, when the answer is null or too short.
        /// None of the helpers changes the data array, so the order in which the blocks are read
        /// does not matter.
        /// </summary>
        public virtual Flat.ActiveProgramInfo ParseActiveProgramInfo(byte[] answerData)
        {
            // A new layout is made on every call, so no state is kept between answers.
            var layout = new ActiveProgramInfoBlock();
            // TeleAudiology serves as the last block, so the answer must be at least as long as
            // its end index. For example, a block starting at 16 with length 4 needs 20 bytes: 19
            // bytes throw, and 25 bytes pass with the extra bytes ignored.
            byte[] data = CheckLength(answerData, layout.TeleAudiology);
            // This layout has no PowerOnDelay, Slnf, Nele, Loudness or Arc field, so the V5 result
            // leaves those members unset.
            return new Flat.ActiveProgramInfo
            {
                UserControl = ParseUserControl(layout.UserControl, data),
                PowerManagement = new Flat.PowerManagement
                {
                    BatteryStatus = layout.PowerManagement.BatteryStatus.GetValue(layout.PowerManagement, data),
                    LowBatteryInterval = layout.PowerManagement.LowBatteryInterval.GetValue(layout.PowerManagement, data)
                },
                Classifier = ParseClassifier(layout.Classifier, data),
                AudioStreamingSource = ParseAudioStreamingSource(layout.AudioStreamingSources, data),
                SystemSounds = ParseSystemSounds(layout.SystemSounds, data),
                FineTuning = new Flat.FineTuning
                {
                    Gain = layout.Finetuning.Gain.GetValue(layout.Finetuning, data),
                    SoundBalance = layout.Finetuning.SoundBalance.GetValue(layout.Finetuning, data)
                },
                AudioLevel = ParseAudioLevels(layout.AudioLevel, data),
                OperationTime = new Flat.OperationTime
                {
                    OperationTimeValue = layout.OperationTime.OperationTime.GetValue(layout.OperationTime, data)
                },
                TeleAudiology = ParseTeleAudiology(layout.TeleAudiology, data)
            };
        }

        /// <summary>
        /// The answer as the blocks read it; an answer that ends before the last block is refused.
        /// </summary>
        protected virtual byte[] CheckLength(byte[] answerData, Foundation.Core.BusinessLayer.DataStructures.BaseBlock lastBlock)
        {
            // Null is tested first so that Length is never read on a null array. The bound is the
            // exclusive end of lastBlock, StartIndex + Length.
            if (answerData == null || answerData.Length < lastBlock.StartIndex + lastBlock.Length)
            {
                // The message shows the received bytes as hyphen-separated hex, such as
                // "01-A2-FF", or the word "null", so the short answer can be seen in logs.
                throw new AnswerParserException("ActiveProgramInfo answer is too short: " +
                                                (answerData == null ? "null" : BitConverter.ToString(answerData)));
            }
            // The array is returned as it is, with no copy or reordering, so the blocks read the
            // bytes in the order they were received.
            return answerData;
        }

        /// <summary>
        /// Fills only the user control fields that V5 and V6 share; the V6 parser sets Slnf and
        /// Nele on the returned object.
        /// </summary>
        protected Flat.UserControl ParseUserControl(UserControlBlock block, byte[] data)
        {
            return new Flat.UserControl
            {
                CurrentVcPosition = block.CurrentVcPosition.GetValue(block, data),
                CurrentProgram = block.CurrentProgram.GetValue(block, data),
                StandBy = block.StandBy.GetValue(block, data),
                SoundBalance = block.SoundBalance.GetValue(block, data),
                AudioShoeDetected = block.AudioShoeDetected.GetValue(block, data),
                TCoilDetected = block.TCoilDetected.GetValue(block, data),
                MixMode = block.MixMode.GetValue(block, data),
                TinnitusVc = block.TinnitusVc.GetValue(block, data),
                IntelliZoom = block.IntelliZoom.GetValue(block, data),
                ReceiverMuted = block.ReceiverMuted.GetValue(block, data),
                MicMuted = block.MicMuted.GetValue(block, data)
            };
        }

        protected Flat.Classifier ParseClassifier(ClassifierBlock block, byte[] data)
        {
            return new Flat.Classifier
            {
                ClassifierValue = block.Classifier.GetValue(block, data),
                Fb4HNewData = block.Fb4HData.GetValue(block, data)
            };
        }

        /// <summary>
        /// The raw number is cast straight to EnumAudioStreamingSource with no range check, so an
        /// unknown value becomes an enum value that has no name.
        /// </summary>
        protected Flat.AudioStreamingSource ParseAudioStreamingSource(AudioStreamingSourcesBlock block, byte[] data)
        {
            return new Flat.AudioStreamingSource
            {
                AudioStreamingSourceValue = (EnumAudioStreamingSource)block.AudioStreamingSource.GetValue(block, data)
            };
        }

        /// <summary>
        /// Covers the sound switches both versions have; V6 adds Loudness afterwards.
        /// </summary>
        protected Flat.SystemSounds ParseSystemSounds(SystemSoundsBlock block, byte[] data)
        {
            return new Flat.SystemSounds
            {
                HpChange = block.HpChange.GetValue(block, data),
                PowerOnOff = block.PowerOnOff.GetValue(block, data),
                VcScChange = block.VcScChange.GetValue(block, data),
                VcScUpDownLimit = block.VcScUpDownLimit.GetValue(block, data),
                VcScDefault = block.VcScDefault.GetValue(block, data),
                IzoomUpDownLimit = block.IZoomUpDownLimit.GetValue(block, data),
                LowBattery = block.LowBattery.GetValue(block, data)
            };
        }

        protected Flat.AudioLevels ParseAudioLevels(AudioLevelsBlock block, byte[] data)
        {
            return new Flat.AudioLevels
            {
                CrossLevel = block.CrossLevel.GetValue(block, data),
                MicrophoneAttenuation = block.MicrophoneAttenuation.GetValue(block, data)
            };
        }

        /// <summary>
        /// Reads the four gain bands, one GetValue call per band.
        /// </summary>
        protected Flat.TeleAudiology ParseTeleAudiology(TeleAudiologyBlock block, byte[] data)
        {
            return new Flat.TeleAudiology
            {
                GainBand1 = block.GainBand1.GetValue(block, data),
                GainBand2 = block.GainBand2.GetValue(block, data),
                GainBand3 = block.GainBand3.GetValue(block, data),
                GainBand4 = block.GainBand4.GetValue(block, data)
            };
        }
    }
}
