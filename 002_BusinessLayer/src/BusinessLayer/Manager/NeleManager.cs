/*
 * Exposes the Nele feature of the connected hearing instruments. ActivateNele and DeactivateNele
 * send a command value of 1 or 0 through the device access layer, and IsNeleAvailable reads a flag
 * from the config file. IsNeleActivated and IsMfiStreaming inspect the latest active program info
 * kept per ear side. Both status checks return false unless the app mode is Operating, and then
 * look only at the ear side or sides given by the paired-side setting, so a binaural pairing
 * reports true when either side matches. No state is held beyond the injected collaborators, so
 * the methods can be called in any order.
 */
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using BluetoothLE.Core.BusinessLayer.Communication;
using BluetoothLE.Core.BusinessLayer.Configuration;
using BluetoothLE.Core.BusinessLayer.DeviceAccess;
using Foundation.Core.BusinessLayer.Commands;
using BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo;
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.Manager
{
    public class NeleManager : INeleManager
    {
        /// <summary>
        /// Tag passed to the logger; it is only used when the paired side falls outside Left, Right
        /// and Binaural.
        /// </summary>
        private const string LogTag = "NeleManager";

        private readonly IActiveProgramInfoManager _activeProgramInfoManager;

        private readonly IConfigFileManager _configFileManager;

        private readonly IFoundationConfigurationManager _configurationManager;

        private readonly IBleDeviceAccess _bleDeviceAccess;

        private readonly ILogger _logger;


        /// <summary>
        /// Stores the collaborators without null checks, so a missing dependency fails only when a
        /// method that uses it is called.
        /// </summary>
        public NeleManager(IActiveProgramInfoManager activeProgramInfoManager, IBleDeviceAccess deviceAccess, IFoundationConfigurationManager configurationManager,
                           ILogger logger, IConfigFileManager configFileManager)
        {
            _activeProgramInfoManager = activeProgramInfoManager;
            _bleDeviceAccess = deviceAccess;
            _configurationManager = configurationManager;
            _logger = logger;
            _configFileManager = configFileManager;
        }

        /// <summary>
        /// Requests to activate the tinnitus.
        /// </summary>
        public void ActivateNele()
        {
            // 1 requests activation. IsNeleActivated does not read anything this call sets; it
            // reads the active program info instead.
            _bleDeviceAccess.SendNeleCommand(1);
        }

        /// <summary>
        /// Deactivates the tinnitus.
        /// </summary>
        public void DeactivateNele()
        {
            // 0 is the deactivate value of the same command that ActivateNele sends.
            _bleDeviceAccess.SendNeleCommand(0);
        }

        /// <summary>
        /// Determines whether this instance is tinnitus available.
        /// </summary>
        /// <returns><c>true</c> if this instance is tinnitus available; otherwise, <c>false</c>.</returns>
        public bool IsNeleAvailable()
        {
            // A missing config file counts as not available rather than throwing.
            var configFile = _configFileManager.GetConfigFile();
            return null != configFile && configFile.NeleAvailable;
        }

        /// <summary>
        /// Determines whether this instance is Nele activated.
        /// </summary>
        /// <returns><c>true</c> if this instance is Nele activated; otherwise, <c>false</c>.</returns>
        public bool IsNeleActivated()
        {
            var result = false;
            // Outside Operating mode the program info is not consulted at all and the result is
            // false.
            if(!_configurationManager.AppMode.Equals(EnumAppMode.Operating))
            {
                return result;
            } 
            var activeProgramList = _activeProgramInfoManager.GetLatestActiveProgramInfo();
			ActiveProgramInfo leftActiveProgramInfo = null;
			ActiveProgramInfo rightActiveProgramInfo = null;
            // A null or empty collection returns false immediately; a side with no entry leaves
            // its info null, which each switch case checks before use.
            if (null != activeProgramList && activeProgramList.Count != 0)
            {
                activeProgramList.TryGetValue(EnumEarSide.Left, out leftActiveProgramInfo);
				activeProgramList.TryGetValue(EnumEarSide.Right, out rightActiveProgramInfo);
            } 
            else
            {
                return false;
            }
			// Only the paired side's data decides the result. Example: paired Left, with Right
			// reporting Nele on and Left reporting it off, gives false.
			var pairedSide = _configurationManager.PairedHiSide;
			switch(pairedSide)
			{
				case EnumEarSide.Left:
					if(leftActiveProgramInfo != null && leftActiveProgramInfo.UserControl.Nele)
					{
						result = true;
					}

					break;
				case EnumEarSide.Right:
					if (rightActiveProgramInfo != null && rightActiveProgramInfo.UserControl.Nele)
					{
						result = true;
					}

					break;
				// Binaural is an OR over both ears, so Nele on either side yields true.
				case EnumEarSide.Binaural:
					if (rightActiveProgramInfo != null && rightActiveProgramInfo.UserControl.Nele)
					{
						result = true;
					}
					if(leftActiveProgramInfo != null && leftActiveProgramInfo.UserControl.Nele)
					{
						result = true;
					}
					break;
				// Any other side value is logged and the result stays false.
				default:
                    _logger.Log(LogTag,"Default case in paired hi side");

					break;
			}
            return result;
        }

        public bool IsMfiStreaming()
        {
            var result = false;
            // Same gating as IsNeleActivated: a non-Operating app mode reports no Mfi streaming.
            if(!_configurationManager.AppMode.Equals(EnumAppMode.Operating))
            {
                return result;
            } 
            var activeProgramList = _activeProgramInfoManager.GetLatestActiveProgramInfo();
			ActiveProgramInfo leftActiveProgramInfo = null;
			ActiveProgramInfo rightActiveProgramInfo = null;
            if (null != activeProgramList && activeProgramList.Count != 0)
            {
                activeProgramList.TryGetValue(EnumEarSide.Left, out leftActiveProgramInfo);
                activeProgramList.TryGetValue(EnumEarSide.Right, out rightActiveProgramInfo);
            } 
            else
            {
                return false;
            }
			var pairedSide = _configurationManager.PairedHiSide;
			switch(pairedSide)
			{
				case EnumEarSide.Left:
					if(leftActiveProgramInfo != null)
					{
						// Streaming counts only when the source is exactly Mfi; any other source
						// value leaves the result false.
						var leftStreamingSource = leftActiveProgramInfo.AudioStreamingSource.AudioStreamingSourceValue;
						if(EnumAudioStreamingSource.Mfi == leftStreamingSource)
						{
							result = true;
						}
					}

					break;
				case EnumEarSide.Right:
					if (rightActiveProgramInfo != null)
					{
						var rightStreamingSource = rightActiveProgramInfo.AudioStreamingSource.AudioStreamingSourceValue;
						if(EnumAudioStreamingSource.Mfi == rightStreamingSource)
						{
							result = true;
						}
					}

					break;
				// Either ear streaming from Mfi is enough in the binaural case; the right side is
				// checked first, but the order does not change the result.
				case EnumEarSide.Binaural:
					if (rightActiveProgramInfo != null)
					{
						var rightStreamingSource = rightActiveProgramInfo.AudioStreamingSource.AudioStreamingSourceValue;
						if(EnumAudioStreamingSource.Mfi == rightStreamingSource)
						{
							result = true;
						}
					}
					if(leftActiveProgramInfo != null)
					{
						var leftStreamingSource = leftActiveProgramInfo.AudioStreamingSource.AudioStreamingSourceValue;
						if(EnumAudioStreamingSource.Mfi == leftStreamingSource)
						{
							result = true;
						}

					}
					break;
				// Unknown paired side values are logged and report no streaming.
				default:
                    _logger.Log(LogTag,"Default case in paired hi side");

					break;
			}
            return result;
        }
    }
}
