/*
 * Holds a snapshot of the active program's settings as up to ten optional sections, each its own
 * small object, and offers two ways to use it. DeepCopy builds an independent copy by
 * shallow-cloning this object and then swapping each non-null section for that section's own copy,
 * so edits to the copy's sections leave the source untouched. ToString walks the sections in a
 * fixed order and writes each present one as labelled name = value pairs, skipping any that are
 * null.
 */
using System.Linq;
using System.Text;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo
{
    /// <summary>
    /// Any section may be null; both methods below treat a null section as absent rather than
    /// failing.
    /// </summary>
    public class ActiveProgramInfo
    {
        public UserControl UserControl { get; set; }
        public PowerManagement PowerManagement { get; set; }
        public Classifier Classifier { get; set; }
        public AudioStreamingSource AudioStreamingSource { get; set; }
        public SystemSounds SystemSounds { get; set; }
        public FineTuning FineTuning { get; set; }
        /// <summary>
        /// Exposed as AudioLevel (singular) although its type is AudioLevels; DeepCopy and ToString
        /// both go through this name.
        /// </summary>
        public AudioLevels AudioLevel { get; set; }
        public OperationTime OperationTime { get; set; }
        public TeleAudiology TeleAudiology { get; set; }
        public Arc Arc { get; set; }

        public ActiveProgramInfo DeepCopy()
        {
            // MemberwiseClone copies each property reference as is, so right after this line the
            // clone and this object share the same section objects; the assignments below end that
            // sharing.
            var clone = (ActiveProgramInfo)this.MemberwiseClone();
            // The null-conditional keeps a missing section null in the copy instead of throwing; a
            // present section is replaced by whatever its DeepCopy returns.
            clone.UserControl = clone.UserControl?.DeepCopy();
            clone.PowerManagement = clone.PowerManagement?.DeepCopy();
            clone.Classifier = clone.Classifier?.DeepCopy();
            clone.AudioStreamingSource = clone.AudioStreamingSource?.DeepCopy();
            clone.SystemSounds = clone.SystemSounds?.DeepCopy();
            clone.FineTuning = clone.FineTuning?.DeepCopy();
            clone.AudioLevel = clone.AudioLevel?.DeepCopy();
            clone.OperationTime = clone.OperationTime?.DeepCopy();
            clone.TeleAudiology = clone.TeleAudiology?.DeepCopy();
            clone.Arc = clone.Arc?.DeepCopy();
            // A new section property needs its own line above, otherwise the copy keeps sharing
            // that section with the source.
            return clone;
        }

        /// <summary>
        /// Builds a multi-line text dump; with every section null it returns an empty string.
        /// Example: with only Arc set and ArcAddress 5 the result is a newline, then ArcAddress =
        /// 5, then a newline.
        /// </summary>
        public override string ToString()
        {
            // The StringBuilder gathers the per-section strings so they are joined once when the
            // method returns.
            StringBuilder temp = new StringBuilder();

            
            if (this.UserControl != null)
            {
                // Each section block starts and ends with a newline, so two present sections in a
                // row are separated by an empty line. Slnf and Nele are read here, so the
                // UserControl type used must expose them.
                string UserControlParam = "\nCurrentVcPosition = " + this.UserControl.CurrentVcPosition.ToString() +
                                            "\nCurrentProgram = " + this.UserControl.CurrentProgram.ToString() +
                                            "\nStandBy = " + this.UserControl.StandBy.ToString() +
                                            "\nSoundBalance = " + this.UserControl.SoundBalance.ToString() +
                                            "\nAudioShoeDetected = " + this.UserControl.AudioShoeDetected.ToString() +
                                            "\nTCoilDetected = " + this.UserControl.TCoilDetected.ToString() +
                                            "\nMixMode = " + this.UserControl.MixMode.ToString() +
                                            "\nTinnitusVc = " + this.UserControl.TinnitusVc.ToString() +
                                            "\nIntelliZoom = " + this.UserControl.IntelliZoom.ToString() +
                                            "\nReceiverMuted = " + this.UserControl.ReceiverMuted.ToString() +
                                            "\nMicMuted = " + this.UserControl.MicMuted.ToString() +
                                            "\nSlnf = " + this.UserControl.Slnf.ToString() +
                                            "\nNele = " + this.UserControl.Nele.ToString() + "\n";
                temp.Append(UserControlParam);
            }

            if (this.PowerManagement != null)
            {
                string PowerManagementParam = "\nBatteryStatus = " + this.PowerManagement.BatteryStatus.ToString() +
                                                "\nLowBatteryInterval = " + this.PowerManagement.LowBatteryInterval.ToString() +
                                                "\nPowerOnDelay = " + this.PowerManagement.PowerOnDelay.ToString() + "\n";
                temp.Append(PowerManagementParam);
            }

            if (this.Classifier != null)
            {
                // The label is written Fb4hNewData with a lower-case h, unlike the property
                // Fb4HNewData; anything matching on the output has to use the label text.
                string ClassifierParam = "\nClassifierValue = " + this.Classifier.ClassifierValue.ToString() +
                                            "\nFb4hNewData = " + this.Classifier.Fb4HNewData.ToString() + "\n";
                temp.Append(ClassifierParam);
            }

            if (this.AudioStreamingSource != null)
            {
                string AudioStreamingSourceParam = "\nAudioStreamingSource = " + this.AudioStreamingSource.AudioStreamingSourceValue.ToString() + "\n";
                temp.Append(AudioStreamingSourceParam);
            }

            if (this.SystemSounds != null)
            {
                // Unlike the other sections, these pairs are separated by spaces on one line; only
                // the block's start and end carry newlines. The Loudness value is printed under
                // the label Loundness.
                string SystemSoundsParam = "\nHpChange = " + this.SystemSounds.HpChange.ToString() +
                                            " VcScChange = " + this.SystemSounds.VcScChange.ToString() +
                                            " VcScUpDownLimit = " + this.SystemSounds.VcScUpDownLimit.ToString() +
                                            " VcScDefault = " + this.SystemSounds.VcScDefault.ToString() +
                                            " IZoomUpDownLimit = " + this.SystemSounds.IzoomUpDownLimit.ToString() +
                                            " PowerOnOff = " + this.SystemSounds.PowerOnOff.ToString() +
                                            " LowBattery = " + this.SystemSounds.LowBattery.ToString() +
                                            " Loundness = " + this.SystemSounds.Loudness.ToString() + "\n";
                temp.Append(SystemSoundsParam);
            }

            if (this.FineTuning != null)
            {
                // This SoundBalance comes from FineTuning; UserControl prints its own SoundBalance
                // under the same label, so one dump can contain two SoundBalance lines.
                string FineTuningParam = "\nGain = " + this.FineTuning.Gain.ToString() +
                                            "\nSoundBalance = " + this.FineTuning.SoundBalance.ToString() + "\n";
                temp.Append(FineTuningParam);
            }

            if (this.AudioLevel != null)
            {
                string AudioLevelsParam = "\nCrossLevel = " + this.AudioLevel.CrossLevel.ToString() +
                                            "\nMicrophoneAttenuation = " + this.AudioLevel.MicrophoneAttenuation.ToString() + "\n";
                temp.Append(AudioLevelsParam);
            }

            if (this.OperationTime != null)
            {
                string OperationTimeParam = "\nOperationTime = " + this.OperationTime.OperationTimeValue.ToString() + "\n";
                temp.Append(OperationTimeParam);
            }

            if (this.TeleAudiology != null)
            {
                // Bands are printed in order 1 to 4, one per line.
                string TeleaudiologyParam = "\nGainBand1 = " + this.TeleAudiology.GainBand1.ToString() +
                                            "\nGainBand2 = " + this.TeleAudiology.GainBand2.ToString() +
                                            "\nGainBand3 = " + this.TeleAudiology.GainBand3.ToString() +
                                            "\nGainBand4 = " + this.TeleAudiology.GainBand4.ToString() + "\n";
                temp.Append(TeleaudiologyParam);
            }

            if (this.Arc != null)
            {
                string ArcParam = "\nArcAddress = " + this.Arc.ArcAddress.ToString() + "\n";
                temp.Append(ArcParam);
            }

            // Sections always appear in the order of the checks above, whichever of them are
            // present.
            return temp.ToString();
        }
	}

    
}
