using BluetoothLE.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Commands;

namespace BluetoothLE.Core.BusinessLayer.Commands
{
    /// <summary>
    /// Turns a command into the BLE command that carries it. A BLE command is itself; a frame request of the
    /// configuration file (command id 8) or the Fb4H data (command id 9) is a file request on the advanced control
    /// command characteristic with the frame number as value. Other commands have no BLE form (null).
    /// </summary>
    public class CommandFactory
    {
        private const byte ConfigFileRequestId = 8;
        private const byte Fb4HRequestId = 9;

        public BleCommand GetCommand(ICommand command)
        {
            var bleCommand = command as BleCommand;
            if (bleCommand != null)
            {
                return bleCommand;
            }
            var frameRequest = command as Command;
            if (frameRequest == null)
            {
                return null;
            }
            switch (frameRequest.CommandType)
            {
                case EnumCommand.ConfigReadWrite:
                    return FileRequest(ConfigFileRequestId, frameRequest);
                case EnumCommand.AudiogramReadWrite:
                    return FileRequest(Fb4HRequestId, frameRequest);
                default:
                    return null;
            }
        }

        private static BleCommand FileRequest(byte commandId, Command frameRequest)
        {
            return new ControlCommand(TaltalinHiService.AdvancedControlCommand, EnumCommandClassifier.FileRequest,
                commandId, frameRequest.Value, frameRequest.HiSide, SoundIndicator.SoundIndicatorOff);
        }
    }
}
