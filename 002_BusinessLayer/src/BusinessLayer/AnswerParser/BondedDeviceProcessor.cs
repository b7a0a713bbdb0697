/*
 * Keeps a list of bonded devices unique by address: a new device is appended only when no existing
 * entry's address matches it byte for byte. The caller's list is changed in place and returned.
 */
using System.Collections.Generic;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.Commands;

namespace BluetoothLE.Core.BusinessLayer.AnswerParser
{
    public class BondedDeviceProcessor : IBondedDeviceProcessor
    {
        public List<BondedDevice> MergeBondedDeviceList(List<BondedDevice> bondedDevicesList, BondedDevice bondedDevice)
        {
            if (bondedDevicesList.Count == 0)
            {
                bondedDevicesList.Add(bondedDevice);
            }
            else
            {
                bool addDevice = true;

                // Every entry is checked even after a match is found; a single match is enough to
                // skip the add.
                foreach (var dev in bondedDevicesList)
                {
                    if (CompareDeviceAddress(dev.DeviceAddress, bondedDevice.DeviceAddress))
                    {
                        addDevice = false;
                    }
                }

                if (addDevice)
                {
                    bondedDevicesList.Add(bondedDevice);
                }
            }
            return bondedDevicesList;
        }

        public bool CompareDeviceAddress(byte[] address1, byte[] address2)
        {
            bool isMatching = true;

            // Walks the length of address1 only, so address2 must be at least as long; any extra
            // bytes in address2 are not compared.
            for (int i = 0; i < address1.Length; i++)
            {
                if (address1[i] != address2[i])
                {
                    isMatching = false;
                }
            }

            return isMatching;
        }
    }
}
