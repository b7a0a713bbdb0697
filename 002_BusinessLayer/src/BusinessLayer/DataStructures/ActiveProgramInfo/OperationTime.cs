/*
 * Wraps one integer operation-time value and copies it into a new instance for
 * ActiveProgramInfo.DeepCopy.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo
{
    public class OperationTime
    {
        public virtual int OperationTimeValue { get; set; }

        internal OperationTime DeepCopy()
        {
            return new OperationTime()
            {
                OperationTimeValue = OperationTimeValue
            };
        }
    }
}
