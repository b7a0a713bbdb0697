/*
 * Holds one integer, ArcAddress, and copies it into a fresh object for ActiveProgramInfo.DeepCopy.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo
{
    public class Arc
    {
        public virtual int ArcAddress { get; set; }

        internal Arc DeepCopy()
        {
            return new Arc()
            {
                ArcAddress = ArcAddress
            };
        }
    }
}
