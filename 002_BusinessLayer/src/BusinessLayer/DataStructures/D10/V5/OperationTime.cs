/*
 * Plain holder for one integer operation-time value; V6 inherits it unchanged.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5
{
    public class OperationTime
    {
        public virtual int OperationTimeValue { get; set; }
    }
}
