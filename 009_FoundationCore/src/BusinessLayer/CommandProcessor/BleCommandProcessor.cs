using Foundation.Core.BusinessLayer.BleSupport;
using Foundation.Core.BusinessLayer.Commands;

namespace Foundation.Core.BusinessLayer.CommandProcessor
{
    /// <summary>
    /// Processes commands over Bluetooth LE: each command goes to the BLE command manager.
    /// </summary>
    public class BleCommandProcessor : ICommandProcessor
    {
        private readonly IBleCommandManager _bleCommandManager;

        public BleCommandProcessor(IBleCommandManager bleCommandManager)
        {
            _bleCommandManager = bleCommandManager;
        }

        public void Process(Command command)
        {
            _bleCommandManager.ExecuteCommand(command);
        }
    }
}
