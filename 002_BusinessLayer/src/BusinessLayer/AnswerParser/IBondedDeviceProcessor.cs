using System.Collections.Generic;
using BluetoothLE.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.AnswerParser
{
    /// <summary>
    /// Merges reported bonded devices into the known list.
    /// </summary>
    public interface IBondedDeviceProcessor
    {
        List<BondedDevice> MergeBondedDeviceList(List<BondedDevice> bondedDevices, BondedDevice bondedDevice);

        bool CompareDeviceAddress(byte[] address1, byte[] address2);
    }
}
