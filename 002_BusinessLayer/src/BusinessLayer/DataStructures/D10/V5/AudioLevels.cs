/*
 * Plain holder for the two integer audio levels of this layout.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5
{
    public class AudioLevels
    {
        public virtual int CrossLevel { get; set; }
        public virtual int MicrophoneAttenuation { get; set; }
    }
}
