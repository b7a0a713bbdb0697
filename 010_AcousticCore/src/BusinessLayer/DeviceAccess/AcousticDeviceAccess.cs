/*
 * Turns fitting commands into sound. AcousticCommandEncoder frames each command with the chosen
 * ear's pairing address and converts it to PCM tones, and the adapter plays them. The two
 * addresses are held in fields set by SaveAcousticPairingAddress; both stay 0 until it is called.
 * A pairing request draws a fresh address that differs from the other ear's, and sends it as the
 * command's value to address 0.
 */
using System;
using System.Collections.Generic;
using Acoustic.Core.BusinessLayer.AcousticInterface;
using Foundation.Core.BusinessLayer.CommandProcessor;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Configuration;

namespace Acoustic.Core.BusinessLayer.DeviceAccess
{
    /// <summary>
    /// Encodes each command for the ear's pairing address and plays it through the IAcousticAdapter.
    /// </summary>
    public class AcousticDeviceAccess : IAcousticDeviceAccess
    {
        #region Fields

        /// <summary>
        /// Cluster value of a reset that leaves the cluster as it is.
        /// </summary>
        private const int KeepCluster = 0xFF;

        private readonly IAcousticAdapter _acousticAdapter;
        private readonly IAcousticPairingManager _acousticPairingManager;
        private readonly AcousticCommandEncoder _commandEncoder;
        /// <summary>
        /// Only the low four bits of a saved address reach the frame, because the encoder shifts it
        /// into the high nibble: 0x35 becomes 0x50 in the first byte.
        /// </summary>
        private byte _rightPairingAddress;
        private byte _leftPairingAddress;

        #endregion

        #region Constructors

        public AcousticDeviceAccess(IAcousticAdapter acousticAdapter, IAcousticPairingManager acousticPairingManager, AcousticCommandEncoder commandEncoder)
        {
            _acousticAdapter = acousticAdapter;
            _acousticPairingManager = acousticPairingManager;
            _commandEncoder = commandEncoder;
        }

        #endregion

        #region IAcousticDeviceAccess

        public void SaveAcousticPairingAddress(byte rightPairingAddress, byte leftPairingAddress)
        {
            _rightPairingAddress = rightPairingAddress;
            _leftPairingAddress = leftPairingAddress;
        }

        public Tuple<byte, CommandProcessingStatus> SendPairingRequest(EnumEarSide earSide)
        {
            // The two hearing aids must not share an address, or a command to one ear reaches both.
            // A hearing aid in pairing mode listens to address 0, so the request goes there.
            var otherEarAddress = earSide == EnumEarSide.Left ? _rightPairingAddress : _leftPairingAddress;
            byte pairingAddress;
            // The loop draws again while the draw equals the other ear's address. With
            // AcousticPairingManager's range 1..15, the first draw always passes when the other
            // ear is still 0.
            do
            {
                pairingAddress = _acousticPairingManager.GetPairingAddress();
            }
            while (pairingAddress == otherEarAddress);

            // The play status is read before the tone plays, and that reading is what is returned.
            var playStatus = _acousticAdapter.GetPlayStatus();
            // For the right ear and a new address 7, the frame is [0x01, PairingRequest id, 7,
            // checksum], played as four tones.
            Send(0, earSide, EnumAcousticCommand.PairingRequest, pairingAddress);

            return Tuple.Create(pairingAddress, playStatus);
        }

        public void SendBasicFittingCommand(int volume, int soundBalance, int cluster, EnumEarSide earSide)
        {
            // Three values give a six-byte frame, which is about three seconds of tone at 0.5 s a
            // byte.
            Send(GetPairingAddress(earSide), earSide, EnumAcousticCommand.BasicFitting, volume, soundBalance, cluster);
        }

        public void SendBasicResetCommand(int volume, int soundBalance, int cluster, IDictionary<EnumFourBandEqualizer, int> bands, EnumEarSide earSide)
        {
            // Every negative cluster becomes 0xFF. Without this step, -2 would be sent as its
            // two's complement 254.
            var clusterValue = cluster < 0 ? KeepCluster : cluster;
            // Without bands the plain reset is sent. With bands, the equalizer variant carries the
            // four band values after the cluster, which makes a ten-byte frame.
            if (bands == null)
            {
                Send(GetPairingAddress(earSide), earSide, EnumAcousticCommand.BasicReset, volume, soundBalance, clusterValue);
                return;
            }

            Send(GetPairingAddress(earSide), earSide, EnumAcousticCommand.BasicResetWithEqualizer, volume, soundBalance, clusterValue,
                bands[EnumFourBandEqualizer.Band1], bands[EnumFourBandEqualizer.Band2], bands[EnumFourBandEqualizer.Band3], bands[EnumFourBandEqualizer.Band4]);
        }

        public void SendVolumeCommand(int volume, EnumEarSide earSide)
        {
            Send(GetPairingAddress(earSide), earSide, EnumAcousticCommand.Volume, volume);
        }

        public void SendSoundBalanceCommand(int soundBalance, EnumEarSide earSide)
        {
            Send(GetPairingAddress(earSide), earSide, EnumAcousticCommand.SoundBalance, soundBalance);
        }

        public void SendFourBandEqualizerCommand(IDictionary<EnumFourBandEqualizer, int> bands, EnumEarSide earSide)
        {
            // Bands go out in the order Band1 to Band4, whatever order the dictionary enumerates
            // in. A missing band key throws from the indexer before any tone plays.
            Send(GetPairingAddress(earSide), earSide, EnumAcousticCommand.FourBandEqualizer,
                bands[EnumFourBandEqualizer.Band1], bands[EnumFourBandEqualizer.Band2], bands[EnumFourBandEqualizer.Band3], bands[EnumFourBandEqualizer.Band4]);
        }

        #endregion

        #region Private methods

        private byte GetPairingAddress(EnumEarSide earSide)
        {
            return earSide == EnumEarSide.Left ? _leftPairingAddress : _rightPairingAddress;
        }

        private void Send(byte pairingAddress, EnumEarSide earSide, EnumAcousticCommand command, params int[] values)
        {
            // The encoder cuts each value to one byte, so a volume of 300 goes out as 44.
            var frame = _commandEncoder.CreateFrame(pairingAddress, earSide, command, values);
            _acousticAdapter.PlayTone(_commandEncoder.CreateTone(frame));
        }

        #endregion
    }
}
