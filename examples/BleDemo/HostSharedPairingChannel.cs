using System.Collections.Generic;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Manager;

namespace BleDemo
{
    /// <summary>
    /// The host's store of acoustic pairing ids per ear (on Android Foundation.Droid's SharedPairingChannel).
    /// </summary>
    public class HostSharedPairingChannel : ISharedPairingChannel
    {
        private readonly Dictionary<EnumEarSide, byte> _pairingIds = new Dictionary<EnumEarSide, byte>();

        public bool IsPairingIdExists(EnumEarSide hiSide)
        {
            return _pairingIds.ContainsKey(hiSide);
        }

        public byte GetPairingId(EnumEarSide hiSide)
        {
            return _pairingIds[hiSide];
        }

        public void SavePairingId(int pairingNumber, EnumEarSide hiSide)
        {
            _pairingIds[hiSide] = (byte)pairingNumber;
        }
    }
}
