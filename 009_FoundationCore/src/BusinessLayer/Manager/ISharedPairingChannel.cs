using Foundation.Core.BusinessLayer.Configuration;

namespace Foundation.Core.BusinessLayer.Manager
{
    /// <summary>
    /// The pairing id of each side, shared between the apps of a brand.
    /// </summary>
    public interface ISharedPairingChannel
    {
        bool IsPairingIdExists(EnumEarSide hiSide);

        byte GetPairingId(EnumEarSide hiSide);

        /// <summary>
        /// The number is passed in as an int but read back by GetPairingId as a byte.
        /// </summary>
        void SavePairingId(int pairingNumber, EnumEarSide hiSide);
    }
}
