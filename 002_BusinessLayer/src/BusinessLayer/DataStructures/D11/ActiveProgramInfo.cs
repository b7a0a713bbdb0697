/*
 * Reuses the D10.V5 active-program info under the D11 namespace and adds no members.
 */
using BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D11
{
    public class ActiveProgramInfo : D10.V5.ActiveProgramInfo
    {
    }
}
