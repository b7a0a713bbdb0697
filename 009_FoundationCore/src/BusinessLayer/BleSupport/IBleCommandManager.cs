using System.Threading.Tasks;
using Foundation.Core.BusinessLayer.Commands;

namespace Foundation.Core.BusinessLayer.BleSupport
{
    /// <summary>
    /// Sends commands to the paired hearing instruments over Bluetooth LE.
    /// </summary>
    public interface IBleCommandManager
    {
        Task<bool> ExecuteCommand(ICommand command);
    }
}
