/*
 * Plain holder for one EnumAudioStreamingSource value; V6 inherits it unchanged.
 */
using Foundation.Core.BusinessLayer.Commands;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5
{
    public class AudioStreamingSource
    {
        public virtual EnumAudioStreamingSource AudioStreamingSourceValue { get; set; }
    }
}
