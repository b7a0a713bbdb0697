using Foundation.Core.BusinessLayer.Configuration;
using ActiveProgramInfo = BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo.ActiveProgramInfo;

namespace BluetoothLE.Core.BusinessLayer.Communication
{
    /// <summary>
    /// AAD: the periodic command the app sends on each active program info notification while it is on.
    /// </summary>
    public interface IAadManager
    {
        void StartAad();

        void StopAad();

        bool IsAadAllowed();

        void SendAadCommandPeriodically(EnumEarSide earSide, ActiveProgramInfo activeProgramInfo);
    }
}
