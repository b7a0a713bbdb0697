/*
 * Each public method builds one command and passes it straight to the BLE command manager, which
 * is the only state this class holds. The program command goes to the basic control
 * characteristic, the OBLE volume to its own characteristic, and everything else to the advanced
 * control characteristic with the sound indicator off. ControlCommand splits the value byte into a
 * low nibble, Value1, and a high nibble, Value2. Nothing is returned, so the outcome of a send
 * depends on the command manager.
 */
using BluetoothLE.Core.BusinessLayer.Commands;
using BluetoothLE.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.BleSupport;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Configuration;

namespace BluetoothLE.Core.BusinessLayer.DeviceAccess
{
    /// <summary>
    /// Builds each control command and hands it to the BLE command manager: the program goes to the basic control
    /// command characteristic, the OBLE volume to its own characteristic, everything else to the advanced control
    /// command characteristic of the Taltalin HI service.
    /// </summary>
    public class BleDeviceAccess : IBleDeviceAccess
    {
        private readonly IBleCommandManager _bleCommandManager;

        public BleDeviceAccess(IBleCommandManager bleCommandManager)
        {
            _bleCommandManager = bleCommandManager;
        }

        public void SendProgramCommand(byte program, SoundIndicator soundIndicator)
        {
            // Command id 1, both ears, and the caller's sound indicator. For example, program 0x12
            // gives Value1 2 and Value2 1.
            Send(new ControlCommand(TaltalinHiService.BasicControlCommand, EnumCommandClassifier.ProgramChange, 1,
                program, EnumEarSide.Both, soundIndicator));
        }

        public void SendIZoomCommand(byte value)
        {
            SendAdvanced(EnumCommandClassifier.ZoomLevel, 1, value, EnumEarSide.Both);
        }

        public void SendNeleCommand(byte value)
        {
            SendAdvanced(EnumCommandClassifier.Nele, 1, value, EnumEarSide.Both);
        }

        public void SendTvBoxStreamingCommand(byte value)
        {
            SendAdvanced(EnumCommandClassifier.TvBoxStreaming, 1, value, EnumEarSide.Both);
        }

        /// <summary>
        /// Written as the two bytes [volume, mute state].
        /// </summary>
        public void SendObleVolumeCommand(byte volume, EnumObleMuteState muteState)
        {
            Send(new ObleVolumeCommand(volume, muteState));
        }

        public void SendAcousticPairingCommand(byte address, EnumEarSide earSide)
        {
            SendAdvanced(EnumCommandClassifier.AcousticPairing, 1, address, earSide);
        }

        public void SendBondedDeviceRequest(byte operation, byte deviceHandle, EnumEarSide earSide)
        {
            // Here the operation is the command id, while most of the other advanced commands use
            // a fixed 1.
            SendAdvanced(EnumCommandClassifier.BondedDeviceRequest, operation, deviceHandle, earSide);
        }

        public void SendRfKeepAliveCommand(byte interval)
        {
            SendAdvanced(EnumCommandClassifier.RfKeepAlive, 1, interval, EnumEarSide.Both);
        }

        public void SendRfOffCommand()
        {
            // Carries no value; 0 fills the value byte.
            SendAdvanced(EnumCommandClassifier.RfOff, 1, 0, EnumEarSide.Both);
        }

        public void SendRfOpModeCommand(byte set, EnumAppMode mode = EnumAppMode.RfMode)
        {
            // The set byte is the command id, and the app mode is cast to a byte as the value, so
            // a mode number above 15 spills into Value2.
            SendAdvanced(EnumCommandClassifier.RfOpMode, set, (byte)mode, EnumEarSide.Both);
        }

        /// <summary>
        /// The shared path for advanced commands, which always sends with the sound indicator off.
        /// </summary>
        private void SendAdvanced(EnumCommandClassifier classifier, byte commandId, byte value, EnumEarSide earSide)
        {
            Send(new ControlCommand(TaltalinHiService.AdvancedControlCommand, classifier, commandId, value, earSide,
                SoundIndicator.SoundIndicatorOff));
        }

        private void Send(BleCommand command)
        {
            _bleCommandManager.ExecuteCommand(command);
        }
    }
}
