/*
 * Wraps a single EnumAudioStreamingSource value; DeepCopy returns a new wrapper holding the same
 * value, so ActiveProgramInfo copies never share this section.
 */
using Foundation.Core.BusinessLayer.Commands;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo
{
    public class AudioStreamingSource
    {
        public virtual EnumAudioStreamingSource AudioStreamingSourceValue { get; set; }

        internal AudioStreamingSource DeepCopy()
        {
            return new AudioStreamingSource()
            {
                AudioStreamingSourceValue = AudioStreamingSourceValue
            };
        }
    }
}
