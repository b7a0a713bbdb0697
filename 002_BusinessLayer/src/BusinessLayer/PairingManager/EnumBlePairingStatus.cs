/*
 * Lists the outcomes that pairing can report: the overall result, HI discovery and connection,
 * firmware and HI validation, configuration file and CRC checks, brand authentication, acoustic
 * pairing, and notification and program info setup.
 */
namespace BluetoothLE.Core.BusinessLayer.PairingManager
{
    /// <summary>
    /// Result of a pairing step or of the whole pairing.
    /// </summary>
    public enum EnumBlePairingStatus
    {
        /// <summary>
        /// Members take implicit values from 0 in declaration order. Inserting or reordering a
        /// member renumbers every member after it wherever these values are stored or compared as
        /// integers.
        /// </summary>
        PairingSuccess,
        PairingFailed,
        PairingInProgress,
        PairingTimeOut,
        FlightModeOn,
        BluetoothOff,
        HiDiscoveySuccess,
        HiDiscoveyFailed,
        HiDiscoveryCountExceded,
        HiConnectFailed,
        FirmwareValidationSuccess,
        FirmwareValidationFailed,
        HiValidationSuccess,
        HiValidationFailed,
        SameEarSideConnected,
        InvalidHiPairConnected,
        ConfigFileIsValid,
        ConfigFileIsInValid,
        CrcAuthenticationSuccess,
        CrcAuthenticationFailed,
        ConfigMergeFailed,
        BrandAuthenticationSuccess,
        BrandAuthenticationFailed,
        BrandAuthenticationNeutralHi,
        NeutralBrandHiConnectNeutralApp,
        NotNeutralBrandHiConnectNeutralApp,
        AcousticPairingSuccess,
        AcousticPairingFailed,
        NotificationRegistrationFailed,
        ActiveProgramInfoReadFailed
    }
}
