/*
 * Declares the outgoing control commands to the hearing instruments. Each method takes the raw
 * byte values of one command, some with an ear side, a mute state or a sound indicator. All of
 * them return void, so no result of a send reaches the caller through this interface.
 */
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Configuration;

namespace BluetoothLE.Core.BusinessLayer.DeviceAccess
{
    /// <summary>
    /// The control commands the app sends to the paired hearing instruments over Bluetooth LE.
    /// </summary>
    public interface IBleDeviceAccess
    {
        void SendProgramCommand(byte program, SoundIndicator soundIndicator);

        void SendIZoomCommand(byte value);

        void SendNeleCommand(byte value);

        void SendTvBoxStreamingCommand(byte value);

        void SendObleVolumeCommand(byte volume, EnumObleMuteState muteState);

        void SendAcousticPairingCommand(byte address, EnumEarSide earSide);

        void SendBondedDeviceRequest(byte operation, byte deviceHandle, EnumEarSide earSide);

        void SendRfKeepAliveCommand(byte interval);

        void SendRfOffCommand();

        /// <summary>
        /// When mode is omitted, the command is sent with EnumAppMode.RfMode.
        /// </summary>
        void SendRfOpModeCommand(byte set, EnumAppMode mode = EnumAppMode.RfMode);
    }
}
