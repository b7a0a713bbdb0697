/*
 * Reuses the D10.V5 block layout unchanged for D11 and adds no members.
 */
using BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D11
{
    public class ActiveProgramInfoBlock : D10.V5.ActiveProgramInfoBlock
    {
    }
}
