using System;
using System.Collections.Generic;
using Foundation.Core.BusinessLayer.CommandProcessor;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Configuration;

namespace Acoustic.Core.BusinessLayer.DeviceAccess
{
    /// <summary>
    /// Sends fitting commands to a hearing aid as tones through the loudspeaker, addressed to the ear's pairing address.
    /// </summary>
    public interface IAcousticDeviceAccess
    {
        /// <summary>
        /// Keeps the pairing addresses of the customer's hearing aids; later commands are addressed with them.
        /// </summary>
        void SaveAcousticPairingAddress(byte rightPairingAddress, byte leftPairingAddress);

        /// <summary>
        /// Gives the hearing aid of the ear (in pairing mode after a reset) a new pairing address.
        /// </summary>
        /// <returns>The new address and whether the device volume let the command be heard.</returns>
        Tuple<byte, CommandProcessingStatus> SendPairingRequest(EnumEarSide earSide);

        void SendBasicFittingCommand(int volume, int soundBalance, int cluster, EnumEarSide earSide);

        /// <summary>
        /// Resets volume, sound balance and (when cluster is not negative) the cluster; bands, when given, reset the equalizer too.
        /// </summary>
        void SendBasicResetCommand(int volume, int soundBalance, int cluster, IDictionary<EnumFourBandEqualizer, int> bands, EnumEarSide earSide);

        void SendVolumeCommand(int volume, EnumEarSide earSide);

        void SendSoundBalanceCommand(int soundBalance, EnumEarSide earSide);

        void SendFourBandEqualizerCommand(IDictionary<EnumFourBandEqualizer, int> bands, EnumEarSide earSide);
    }
}
