using System.Threading.Tasks;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.BusinessLayer.Communication
{
    /// <summary>
    /// Reads, follows and sets the OBLE (streaming) volume of the paired hearing instruments.
    /// </summary>
    public interface IObleVolumeManager
    {
        Task<int> ReadObleVolume();

        int GetLatestObleVolume();

        Task<bool> RegisterObleVolume(IDevice hi);

        Task UnRegisterObleVolume(IDevice hi);

        void SendObleVolumeCommand(int obleSliderValue);
    }
}
