/*
 * Handles a bonded TV box device. StartStreaming and StopStreaming send a command value of 1 or 0
 * through device access. IsTvBoxAvailable and GetTvBox scan the bonded device list from the
 * bonding service for the first entry whose device type equals TvBox. IsStreamingActive reads the
 * latest active program info per ear side, judging streaming only in Operating app mode and only
 * for the paired side or sides, with TvBox, Preset and Tone sources all counted as active. The
 * class holds no state of its own besides its collaborators.
 */
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using BluetoothLE.Core.BusinessLayer.Communication;
using BluetoothLE.Core.BusinessLayer.Configuration;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Commands;
using BluetoothLE.Core.BusinessLayer.DeviceAccess;
using BluetoothLE.Core.BusinessLayer.BondedDevices;
using System;
using BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo;

namespace BluetoothLE.Core.BusinessLayer.Manager
{
    public class TvBoxManager : ITvBoxManager
    {
        /// <summary>
        /// Tag for the log entry written when the paired side is not Left, Right or Binaural.
        /// </summary>
        private const string LogTag = "TvBoxManager";

        private readonly IActiveProgramInfoManager _activeProgramInfoManager;

        private readonly IBondingService _bondingService;

        private readonly IFoundationConfigurationManager _configurationManager;

        private readonly IBleDeviceAccess _bleDeviceAccess;

        private readonly ILogger _logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:BluetoothLE.Core.BusinessLayer.Manager.TvBoxManager"/> class.
        /// </summary>
        /// <param name="bondingService">Bonding service.</param>
        /// <param name="activeProgramInfoManager">Active program info manager.</param>
        /// <param name="deviceAccess">Device access.</param>
        /// <param name="configurationManager">Configuration manager.</param>
        /// <param name="logger">Logger.</param>
        public TvBoxManager(IBondingService bondingService, IActiveProgramInfoManager activeProgramInfoManager,
                            IBleDeviceAccess deviceAccess, IFoundationConfigurationManager configurationManager, ILogger logger)
        {
            // Collaborators are stored as given, with no null checks.
            _bondingService = bondingService;
            _activeProgramInfoManager = activeProgramInfoManager;
            _bleDeviceAccess = deviceAccess;
            _configurationManager = configurationManager;
            _logger = logger;
        }

        /// <summary>
        /// Requests the Tv Streaming.
        /// </summary>
        public void StartStreaming()
        {
            // 1 asks for TV box streaming. IsStreamingActive does not read anything this call
            // sets; it reads the active program info.
            _bleDeviceAccess.SendTvBoxStreamingCommand(1);
        }

        /// <summary>
        /// Requests the Tv Streaming to stop.
        /// </summary>
        public void StopStreaming()
        {
            // 0 is the stop value of the same command that StartStreaming sends.
            _bleDeviceAccess.SendTvBoxStreamingCommand(0);
        }

        /// <summary>
        /// Determines whether this instance is Tv streaming active.
        /// </summary>
        /// <returns><c>true</c> if this instance is Tv streaming active; otherwise, <c>false</c>.</returns>
        public bool IsStreamingActive()
        {
            var result = false;
            // Outside Operating mode, streaming is reported as inactive without reading program
            // info.
            if(!_configurationManager.AppMode.Equals(EnumAppMode.Operating))
            {
                return result;
            } 
            var activeProgramList = _activeProgramInfoManager.GetLatestActiveProgramInfo();
			ActiveProgramInfo leftActiveProgramInfo = null;
			ActiveProgramInfo rightActiveProgramInfo = null;
            // Unlike NeleManager there is no early return here. With a null or empty collection
            // both infos stay null, every case skips its checks, and the method falls through to
            // false.
            if (null != activeProgramList && activeProgramList.Count != 0)
            {
                activeProgramList.TryGetValue(EnumEarSide.Left, out leftActiveProgramInfo);
				 activeProgramList.TryGetValue(EnumEarSide.Right, out rightActiveProgramInfo);
            }
			// The paired side picks which ear's data is consulted; data for the other ear is
			// ignored.
			var pairedSide = _configurationManager.PairedHiSide;
			switch (pairedSide)
			{
				case EnumEarSide.Left:
					if (leftActiveProgramInfo != null)
					{
						var leftStreamingSource = leftActiveProgramInfo.AudioStreamingSource.AudioStreamingSourceValue;
						// Preset and Tone sources count as active streaming alongside TvBox.
						// Example: with the left side paired, a left source of Tone gives true,
						// while a left source of Mfi gives false.
						if (EnumAudioStreamingSource.TvBox == leftStreamingSource ||
							EnumAudioStreamingSource.Preset == leftStreamingSource ||
							EnumAudioStreamingSource.Tone == leftStreamingSource)
						{
							result = true;
						}
					}

					break;
				case EnumEarSide.Right:
					if (rightActiveProgramInfo != null)
					{
						var rightStreamingSource = rightActiveProgramInfo.AudioStreamingSource.AudioStreamingSourceValue;
						if (EnumAudioStreamingSource.TvBox == rightStreamingSource ||
							EnumAudioStreamingSource.Preset == rightStreamingSource ||
							EnumAudioStreamingSource.Tone == rightStreamingSource)
						{
							result = true;
						}
					}

					break;
				// Binaural is an OR, so either ear reporting one of the three sources makes the
				// result true.
				case EnumEarSide.Binaural:
					if (rightActiveProgramInfo != null)
					{
						var rightStreamingSource = rightActiveProgramInfo.AudioStreamingSource.AudioStreamingSourceValue;
						if (EnumAudioStreamingSource.TvBox == rightStreamingSource ||
							EnumAudioStreamingSource.Preset == rightStreamingSource ||
							EnumAudioStreamingSource.Tone == rightStreamingSource)
						{
							result = true;
						}
					}
					if(leftActiveProgramInfo != null)
					{
						var leftStreamingSource = leftActiveProgramInfo.AudioStreamingSource.AudioStreamingSourceValue;
						if (EnumAudioStreamingSource.TvBox == leftStreamingSource ||
							EnumAudioStreamingSource.Preset == leftStreamingSource ||
							EnumAudioStreamingSource.Tone == leftStreamingSource)
						{
							result = true;
						}

					}
					break;
				// Any other paired side value is logged and the result stays false.
				default:
                    _logger.Log(LogTag,"Default case in paired hi side");

					break;
			}
            return result;
        }

        /// <summary>
        /// Determines the TV Streaming binaries availability
        /// </summary>
        /// <returns><c>true</c> if this instance is tv box available; otherwise, <c>false</c>.</returns>
        public bool IsTvBoxAvailable()
        {
            // A null list means no TV box; the loop stops at the first match.
            var deviceList = _bondingService.GetAllBondedDevices();
			var result = false;
            if (null != deviceList)
            {
                foreach (var device in deviceList)
                {
                    // DeviceType is converted with Convert.ToInt32 and compared to the enum's
                    // integer value, so the stored type must be convertible to an int or the
                    // conversion throws.
                    if (Convert.ToInt32(device.DeviceType) == (int)Configuration.EnumDeviceType.TvBox)
                    {
						result = true;
						break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the paired Tv box , if any 
        /// </summary>
        /// <returns>The tv box.</returns>
        public BondedDevice GetTvBox()
        {
            // Same scan as IsTvBoxAvailable, but returns the device itself. It returns null when
            // the list is null or holds no TvBox, and with several TvBox entries only the first in
            // list order is returned.
            var deviceList = _bondingService.GetAllBondedDevices();
            BondedDevice result = null;
            if (null != deviceList)
            {
                foreach (var device in deviceList)
                {
                    if (Convert.ToInt32(device.DeviceType) == (int)Configuration.EnumDeviceType.TvBox)
                    {
                        result = device;
                        break;
                    }
                }
            }
            return result;
        }
    }
}
