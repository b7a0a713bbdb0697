/*
 * Fills the IBleCommandManager role for the mock D10 setup without holding state; ExecuteCommand
 * throws NotImplementedException for any command.
 */
using System;
using System.Threading.Tasks;
using Foundation.Core.BusinessLayer.BleSupport;
using Foundation.Core.BusinessLayer.Commands;

namespace BluetoothLE.Core.BusinessLayer.Mock.D10
{
    public class BleMockCommandManager : IBleCommandManager
    {
        public BleMockCommandManager()
        {
        }

        public Task<bool> ExecuteCommand(ICommand command)
        {
            throw new NotImplementedException();
        }
    }
}
