/*
 * Gives the active program info of each ear side in several ways: the latest values, an
 * asynchronous read, a periodic timer, registration per hearing instrument device, and saving a
 * set of values. The results are dictionaries keyed by EnumEarSide.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Foundation.Core.BusinessLayer.Configuration;
using Plugin.BLE.Abstractions.Contracts;
using ActiveProgramInfo = BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo.ActiveProgramInfo;

namespace BluetoothLE.Core.BusinessLayer.Communication
{
    /// <summary>
    /// Reads and follows the active program info (program, volume, battery ...) of the paired hearing instruments.
    /// </summary>
    public interface IActiveProgramInfoManager
    {
        Dictionary<EnumEarSide, ActiveProgramInfo> GetLatestActiveProgramInfo();

        Task<Dictionary<EnumEarSide, ActiveProgramInfo>> ReadActiveProgramInfo();

        void StartActiveProgramInfoTimer();

        Task<bool> RegisterActiveProgramInfo(IDevice hi);

        Task UnRegisterActiveProgramInfo(IDevice hi);

        void SaveActiveProgramInfo(Dictionary<EnumEarSide, ActiveProgramInfo> activeProgramInfos);
    }
}
