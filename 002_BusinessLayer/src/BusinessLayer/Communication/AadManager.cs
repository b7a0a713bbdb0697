using System;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.DBManager;
using ActiveProgramInfo = BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo.ActiveProgramInfo;

namespace BluetoothLE.Core.BusinessLayer.Communication
{
    /// <summary>
    /// AAD is allowed while it is started, the paired hearing instruments' configuration file has AAD and the user
    /// has AAD enabled. The AAD command itself is not known (no caller or data describes it).
    /// </summary>
    public class AadManager : IAadManager
    {
        private readonly IConfigFileManager _configFileManager;
        private readonly IFoundationConfigurationManager _configurationManager;
        private bool _isStarted;

        public AadManager(IConfigFileManager configFileManager, IFoundationConfigurationManager configurationManager)
        {
            _configFileManager = configFileManager;
            _configurationManager = configurationManager;
        }

        public void StartAad()
        {
            _isStarted = true;
        }

        public void StopAad()
        {
            _isStarted = false;
        }

        public bool IsAadAllowed()
        {
            ConfigFile configFile = _configFileManager.GetConfigFile();
            return _isStarted && configFile != null && configFile.Aad && _configurationManager.IsAadEnabled;
        }

        public void SendAadCommandPeriodically(EnumEarSide earSide, ActiveProgramInfo activeProgramInfo)
        {
            throw new NotSupportedException("The AAD command of the hearing instrument is not known");
        }
    }
}
