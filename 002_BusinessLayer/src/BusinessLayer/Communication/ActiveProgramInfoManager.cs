/*
 * Keeps the latest ActiveProgramInfo for the left and right hearing instrument and turns firmware
 * reads and BLE notifications into UI notifications and configuration values. Data arrives in two
 * ways: ReadActiveProgramInfo reads the characteristic on demand, and RegisterActiveProgramInfo
 * subscribes ActiveProgramInfoNotificationReceived, which parses each packet under a lock. That
 * handler also runs side tasks (AAD, Fb4H, acoustic address) and stores the packet in the per-side
 * fields. In binaural pairing with coupled VC or tinnitus, the 2000 ms timer pairs a left and a
 * right packet: the first is remembered in _receivedSide, the second stops the timer and sends one
 * merged result, and on expiry whatever is cached is sent. SaveActiveProgramInfo copies the values
 * into the configuration and resets per-program settings.
 */
using BluetoothLE.Core.BusinessLayer.AnswerParser;
using BluetoothLE.Core.BusinessLayer.Configuration;
using BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BluetoothLE.Core.BusinessLayer.DBManager;
using BluetoothLE.Core.BusinessLayer.Fb4H;
using System.Threading;
using Autofac;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using BluetoothLE.Core.BusinessLayer.Manager;
using BluetoothLE.Core.BusinessLayer.Utilities;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Foundation.Core.BusinessLayer.Manager;
using Foundation.Core.BusinessLayer.Utilities;
using ITimer = Foundation.Core.BusinessLayer.Utilities.ITimer;
using Foundation.Core;
using Plugin.BLE.Abstractions.Contracts;
using Foundation.Core.BusinessLayer.AnswerParser;
using ConfigFile = Foundation.Core.BusinessLayer.DataStructures.ConfigFile;

namespace BluetoothLE.Core.BusinessLayer.Communication
{
	public class ActiveProgramInfoManager : IActiveProgramInfoManager
	{
		#region Private Fields

		const string LogTag = "ActiveProgramInfoManager";
		/// <summary>
		/// Interval in milliseconds for the timer. It limits how long a coupled binaural
		/// notification waits for the other side's packet before ActiveProgramInfoTimerExpired
		/// sends the cached values.
		/// </summary>
		private const int ActiveProgramInfoTimer = 2000;
		/// <summary>
		/// Serializes ActiveProgramInfoNotificationReceived, so two packets never run the handler
		/// at the same time and interleave their updates of _earSide, _receivedSide and the cached
		/// per-side values.
		/// </summary>
		private readonly object _lockObject = new object();

		/// <summary>
		/// Combined map returned by GetLatestActiveProgramInfo and ReadActiveProgramInfo. The same
		/// instance is refreshed and handed out on every call, so a caller holding it sees later
		/// updates.
		/// </summary>
		private readonly Dictionary<EnumEarSide, ActiveProgramInfo> _activeProgramInfoDictionary;
		/// <summary>
		/// Resolved only on first use, through the _bleAdapter property.
		/// </summary>
		private readonly Lazy<IBleAdapter> _bleAdapterObj;
		private readonly IBleAnswerParser _bleAnswerParser;
		private readonly IBleNotificationManager _bleNotificationManager;
		private readonly IConfigFileManager _configFileManager;
		private readonly IFoundationConfigurationManager _configurationManager;
		private readonly IDeviceInformationManager _deviceInformationManager;
        private readonly IFb4HManager _fb4HManager;
		
		/// <summary>
		/// Single-entry map holding only the LEFT value; it is what the UI receives when the left
		/// side's data is reported alone.
		/// </summary>
		private readonly Dictionary<EnumEarSide, ActiveProgramInfo> _leftActiveProgramInfoDictionary;		
		private readonly ILogger _logger;
		private readonly IAppCenterTracker _appCenterTracker;
		private readonly PairedHis _pairedHis;
		private readonly IProgramManager _programManager;
		/// <summary>
		/// Single-entry map holding only the RIGHT value; it is what the UI receives when the right
		/// side's data is reported alone.
		/// </summary>
		private readonly Dictionary<EnumEarSide, ActiveProgramInfo> _rightActiveProgramInfoDictionary;

		#endregion

		#region Constructors

		/// <summary>
		/// Stores the dependencies, loads the config file and builds the three maps. The per-side
		/// fields are still null at this point, so every map starts with null values until a read
		/// or notification fills them.
		/// </summary>
		public ActiveProgramInfoManager(IFoundationConfigurationManager configurationManager, PairedHis pairedHis,
                                        Lazy<IBleAdapter> bleAdapter, IBleAnswerParser bleAnswerParser, ILogger logger,
                                        IFb4HManager fb4HManager, IProgramManager programManager, IBleNotificationManager bleNotificationManager, ITimer timer, IConfigFileManager configFileManager,IDeviceInformationManager devInfoManager, IAppCenterTracker appCenterTracker, ISharedPairingChannel sharedPairingChannel, BleUtilities bleUtilities, FirmwareVolumeTuning firmwareVolumeTuning)
		{
			this._configurationManager = configurationManager;
			this._pairedHis = pairedHis;
            this._bleAdapterObj = bleAdapter;
            this._bleAnswerParser = bleAnswerParser;
			this._programManager = programManager;
            this._configFileManager = configFileManager;
			this._logger = logger;
            this._fb4HManager = fb4HManager;
			this._bleNotificationManager = bleNotificationManager;
			this._timer = timer;
			this._deviceInformationManager = devInfoManager;
			this._sharedPairingChannel = sharedPairingChannel;
			this._bleUtilities = bleUtilities;
			this._firmwareVolumeTuning = firmwareVolumeTuning;
			this._appCenterTracker = appCenterTracker;
            
            this._configFile = _configFileManager.GetConfigFile();

			this._leftActiveProgramInfoDictionary = new Dictionary<EnumEarSide, ActiveProgramInfo>();
			this._rightActiveProgramInfoDictionary = new Dictionary<EnumEarSide, ActiveProgramInfo>();
			this._activeProgramInfoDictionary = new Dictionary<EnumEarSide, ActiveProgramInfo>();

			this._leftActiveProgramInfoDictionary.Add(EnumEarSide.LEFT, _leftActiveProgramInfo);
			this._rightActiveProgramInfoDictionary.Add(EnumEarSide.RIGHT, _rightActiveProgramInfo);

			this._activeProgramInfoDictionary.Add(EnumEarSide.LEFT, _leftActiveProgramInfo);
			this._activeProgramInfoDictionary.Add(EnumEarSide.RIGHT, _rightActiveProgramInfo);
		}
				
		#endregion

		#region Private Properties

        /// <summary>
        /// Property by which the object pertaining to IBleAdapter interface reference is resolved
        /// </summary>
        private IBleAdapter _bleAdapter
        {
            // Reading Lazy.Value creates the adapter on first access. If creation throws, the
            // stack trace is logged and null is returned instead of the exception.
            get
            {
                try
                {
                    return this._bleAdapterObj.Value;
                }
                catch (Exception ex)
                {
                    this._logger.Log(LogTag, "Exception accessing the lazy object of IBleAdapter : " + ex.StackTrace);
                    return null;
                }
            }
        }

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the latest active program information
		/// </summary>
		/// <returns>Latest active program information</returns>
		public Dictionary<EnumEarSide, ActiveProgramInfo> GetLatestActiveProgramInfo()
		{
			// Copies the current per-side fields in before returning, because reads and
			// notifications replace those fields and never write through this map.
			this._activeProgramInfoDictionary[EnumEarSide.LEFT] = _leftActiveProgramInfo;
			this._activeProgramInfoDictionary[EnumEarSide.RIGHT] = _rightActiveProgramInfo;
			return this._activeProgramInfoDictionary;
		}


        /// <summary>
        /// Reads ActiveProgramInfo from firmware
        /// </summary>
        /// <returns>Parsed ActiveProgramInfo per ear side</returns>
        public async Task<Dictionary<EnumEarSide, ActiveProgramInfo>> ReadActiveProgramInfo()
		{
		    try
		    {
		        this._configFile = _configFileManager.GetConfigFile();

                // Both cached values are cleared first. A side that is not paired, or whose read
                // yields null, is then reported as null instead of keeping an older value.
                _leftActiveProgramInfo = null;
                _rightActiveProgramInfo = null;

                if (_pairedHis.LeftHi != null)
		        {
		            // The sides are read one after the other; the right read starts only after the
		            // left read has completed.
		            _leftActiveProgramInfo = await this.ReadActiveProgramInfo(_pairedHis.LeftHi);
		        }

                if (_pairedHis.RightHi != null)
		        {
		            _rightActiveProgramInfo = await this.ReadActiveProgramInfo(_pairedHis.RightHi);
		        }

				return GetLatestActiveProgramInfo();
            }
            catch (ArgumentNullException ex)
		    {
                _logger.File(LogTag, "ArgumentNullException occured in ReadActiveProgramInfo()\n" + ex.Message + "\n" + ex.StackTrace);
				_appCenterTracker.TrackEvents(ex);
			    throw new BluetoothLeException("ArgumentNullException occured in ReadActiveProgramInfo", ex);
            }
            catch (ArgumentException ex)
            {
                _logger.File(LogTag, "ArgumentException occured in ReadActiveProgramInfo()\n" + ex.Message + "\n" + ex.StackTrace);
				_appCenterTracker.TrackEvents(ex);
                throw new BluetoothLeException("ArgumentException occured in ReadActiveProgramInfo", ex);
            }

		}
		

		/// <summary>
		/// Starts ProgramInfo timer event.
		/// This event will execute after every 2 seconds.
		/// </summary>
		public void StartActiveProgramInfoTimer()
        {
            // A running timer is restarted with the same interval. Otherwise the timer is started
            // with ActiveProgramInfoTimerExpired as its callback.
            if (this._timer.IsTimerRunning())
            {
                this._timer.RestartTimer(ActiveProgramInfoTimer);
            }
            else
            {
                this._timer.StartTimer(ActiveProgramInfoTimer, this.ActiveProgramInfoTimerExpired);
            }
		}


		/// <summary>
		/// Registers ActiveProgramInfo notification of hi 
		/// </summary>
		/// <param name="hi">Hi</param>
		/// <returns>boolean</returns>
		public async Task<bool> RegisterActiveProgramInfo(IDevice hi)
		{
            // A null device returns false without subscribing. Otherwise the characteristic is
            // looked up through PairedHis, and its notifications are routed to
            // ActiveProgramInfoNotificationReceived.
            if (hi != null)
            {
                var characteristic = _pairedHis.GetCharacteristic(hi, TaltalinHiService.ActiveProgramInfo);
                await this._bleAdapter.StartNotify(characteristic, ActiveProgramInfoNotificationReceived);
                return true;
            }
            else
            {
                return false;
            }
		}

		/// <summary>
		/// UnRegisters ActiveProgramInfo notification of hi 
		/// </summary>
		/// <param name="hi">Hi</param>
        public async Task UnRegisterActiveProgramInfo(IDevice hi)
		{
			// Null devices are ignored.
			if (hi != null)
			{
				var characteristic = this._pairedHis.GetCharacteristic(hi, TaltalinHiService.ActiveProgramInfo);
				this._bleAdapter.StopNotify(characteristic);
			}
			
		}

        /// <summary>
        /// Saves active program information in local database
        /// </summary>
        /// <param name="activeProgramInfos">ActiveProgramInfo NotifyData</param>
        public void SaveActiveProgramInfo(Dictionary<EnumEarSide, ActiveProgramInfo> activeProgramInfos)
        {
            // Refreshed here because the binaural branch reads WlsMasterDeviceLeft.
            this._configFile = _configFileManager.GetConfigFile();
            if (_configurationManager.IsBinuaralPairing)
            {
                if (activeProgramInfos != null)
                {
                    activeProgramInfos.TryGetValue(EnumEarSide.LEFT, out var activeProgramInfoLeft);
                    activeProgramInfos.TryGetValue(EnumEarSide.RIGHT, out var activeProgramInfoRight);

                    // Binaural: nothing is copied unless the map holds both sides. The current
                    // program comes from the master side's cached field (_leftActiveProgramInfo or
                    // _rightActiveProgramInfo), not from the map passed in, while the mute flags
                    // and LowBatteryInterval come from the map entries.
                    if (activeProgramInfoLeft != null && activeProgramInfoRight != null)
                    {
                        if (this._configFile.WlsMasterDeviceLeft)
                        {
                            _configurationManager.CurrentProgram = _leftActiveProgramInfo.UserControl.CurrentProgram;
                        }
                        else
                        {
                            _configurationManager.CurrentProgram = _rightActiveProgramInfo.UserControl.CurrentProgram;
                        }

                        // Values above the program count fall back to 0. With 4 programs, 5
                        // becomes 0 while 4 is kept, because the test is strictly greater-than.
                        if (_configurationManager.CurrentProgram > _programManager.GetPrograms().Count)
                        {
                            _configurationManager.CurrentProgram = 0;
                        }

                        // The mute flags are ORed, so if either side reports muted, the
                        // configuration records muted. LowBatteryInterval is combined with the
                        // same | operator.
                        _configurationManager.IsMicMuted = activeProgramInfoLeft.UserControl.MicMuted | activeProgramInfoRight.UserControl.MicMuted;
                        _configurationManager.IsReceiverMuted = activeProgramInfoLeft.UserControl.ReceiverMuted | activeProgramInfoRight.UserControl.ReceiverMuted;
                        _configurationManager.LowBatteryInterval = activeProgramInfoLeft.PowerManagement.LowBatteryInterval | activeProgramInfoRight.PowerManagement.LowBatteryInterval;
                    }
                }

            }
            else
            {
                if (activeProgramInfos != null)
                {
                    // Monaural: only the entry for PairedHiSide is used; a missing entry leaves
                    // the configuration unchanged.
                    activeProgramInfos.TryGetValue(_configurationManager.PairedHiSide, out var activeProgramInfo);
                    if (activeProgramInfo != null)
                    {
                        _configurationManager.CurrentProgram = activeProgramInfo.UserControl.CurrentProgram;
                        if (_configurationManager.CurrentProgram > _programManager.GetPrograms().Count)
                        {
                            _configurationManager.CurrentProgram = 0;
                        }

                        _configurationManager.IsMicMuted = activeProgramInfo.UserControl.MicMuted;
                        _configurationManager.IsReceiverMuted = activeProgramInfo.UserControl.ReceiverMuted;
                        _configurationManager.LowBatteryInterval = activeProgramInfo.PowerManagement.LowBatteryInterval;
                    }
                }
            }

            // Runs whether or not anything was copied above, including when activeProgramInfos is
            // null. Every non-null program gets the medial VC level on both sides, ScValue 0,
            // tinnitus 7 on both sides and cross VC 0, and is then saved one by one.
            var programs = _programManager.GetPrograms();
            if (programs != null)
            {
                for (int i = 0; i < programs.Count; i++)
                {
                    var program = programs[i];
                    if (program != null)
                    {
                        program.VcValueLeft = _firmwareVolumeTuning.GetMedialVolumeLevel();
                        program.VcValueRight = _firmwareVolumeTuning.GetMedialVolumeLevel();
                        program.ScValue = 0;
                        program.TinnitusValueLeft = 7;
                        program.TinnitusValueRight = 7;
                        program.CrossVcValue = 0;

                        _programManager.SaveProgram(program);
                    }
                }
            }
        }


		#endregion

		#region Private Methods

        /// <summary>
        /// Works through service, then characteristic, then raw bytes, then the parser. A null
        /// device returns null, and so does a BluetoothLeException at any step, which is only
        /// logged; any other exception reaches the caller.
        /// </summary>
        private async Task<ActiveProgramInfo> ReadActiveProgramInfo(IDevice hi)
		{
		    try
		    {
                if (hi != null)
                {
                    var service = await this._bleAdapter.GetService(hi, Services.TaltalinHi);
                    var characteristic = await this._bleAdapter.GetCharacteristic(service, TaltalinHiService.ActiveProgramInfo);

                    var data = await this._bleAdapter.Read(characteristic);
                    ActiveProgramInfo answer = this._bleAnswerParser.Parse(TaltalinHiService.ActiveProgramInfo, data);
                    return answer;
                }
            }
		    catch (BluetoothLeException ex)
		    {
                this._logger.File(LogTag, ex.Message + ex.StackTrace);
            }
			
			return null;
		}


		/// <summary>
		/// Stop the program Info Notification
		/// </summary>
		private void StopActiveProgramInfoTimer()
		{
			// Once stopped, the timer no longer calls ActiveProgramInfoTimerExpired, so data
			// already sent is not sent a second time.
			this._timer.StopTimer();
		}

		/// <summary>
		/// Notifies the application about the active program info
		/// </summary>
	    private void ActiveProgramInfoTimerExpired()
	    {
            // Clears the pending side first, so the next packet is treated as the first of a new
            // pair.
            this._receivedSide = EnumEarSide.UNDEFINED;
            this._configFile = _configFileManager.GetConfigFile();
            if (_configurationManager.IsBinuaralPairing)
            {
                // With VC and tinnitus both decoupled, the raw per-side values are sent. Otherwise
                // the merged values are sent, and only if both sides have data.
                if (this._configFile.VcDecoupled && this._configFile.TinnitusDecoupled)
                {
                    this._bleNotificationManager.NotifyUi(TaltalinHiService.ActiveProgramInfo, GetLatestActiveProgramInfo());
                }
                else
                {
                    SendCoupledNotification(TaltalinHiService.ActiveProgramInfo);
                }
            }
            else
            {
                // Monaural: the left map is sent when a left device is paired, otherwise the right
                // map, even if that map still holds null.
                this._bleNotificationManager.NotifyUi(TaltalinHiService.ActiveProgramInfo, _pairedHis.LeftHi != null ? this._leftActiveProgramInfoDictionary : this._rightActiveProgramInfoDictionary);
            }
        }

	    /// <summary>
	    /// Callback for each notification packet; the whole handler runs under _lockObject.
	    /// </summary>
	    private void ActiveProgramInfoNotificationReceived(string characteristicUuid, string hiId, byte[] data)
		{
		    lock (_lockObject)
		    {
                try
                {
                    this._configFile = _configFileManager.GetConfigFile();
                    // An hiId that matches neither configured RF address gives UNDEFINED. Such a
                    // packet still reaches the AAD and Fb4H steps but is never stored for either
                    // side.
                    _earSide = GetEarSide(hiId);
                    ActiveProgramInfo activeProgramInfo = this._bleAnswerParser.Parse(characteristicUuid, data);
                    _logger.File(LogTag, "ActiveProgramInfo Data (Hex) : " + BitConverter.ToString(data));
                    _logger.Log(LogTag, "ActiveProgramInfo : " + activeProgramInfo.ToString());

                    // Tries to obtain the AAD manager on every packet until one is registered in
                    // the container.
                    ResolveContainerObjects();

                    if (_aadManager != null && _aadManager.IsAadAllowed())
                    {
                        _aadManager.SendAadCommandPeriodically(_earSide, activeProgramInfo);
                    }

                    if (_configurationManager.IsFitBitZoneEnabled)
                    {
                        InitiateFb4HOperations(_earSide, activeProgramInfo);
                    }

                    UpdateAcousticAddressD10Fw6(_earSide, activeProgramInfo);

                    if (_configurationManager.IsBinuaralPairing)
                    {
                        // This packet is the first of a possible pair.
                        if (EnumEarSide.UNDEFINED == this._receivedSide)
                        {
                            // Notification received first time
                            if (_earSide == EnumEarSide.LEFT)
                            {
                                this._leftActiveProgramInfo = activeProgramInfo;
                                this._leftActiveProgramInfoDictionary[_earSide] = this._leftActiveProgramInfo;

                                // Decoupled: each side's packet is sent alone at once, and any
                                // running timer is stopped.
                                if (this._configFile.VcDecoupled && this._configFile.TinnitusDecoupled)
                                {
                                    this.StopActiveProgramInfoTimer();
                                    this._bleNotificationManager.NotifyUi(characteristicUuid, this._leftActiveProgramInfoDictionary);
                                }
                                else
                                {
                                    // Coupled: if no timer is running, the merged values are sent
                                    // at once, using the other side's last cached value. If the
                                    // timer is running, this side is remembered and the send waits
                                    // for the other side or for expiry.
                                    if (!_timer.IsTimerRunning())
                                    {
                                        SendCoupledNotification(characteristicUuid);
                                    }
                                    else
                                    {
                                        this._receivedSide = _earSide;
                                    }
                                }

                            }
                            else if (EnumEarSide.RIGHT == this._earSide)
                            {
                                this._rightActiveProgramInfo = activeProgramInfo;
                                this._rightActiveProgramInfoDictionary[_earSide] = this._rightActiveProgramInfo;

                                if (this._configFile.VcDecoupled && this._configFile.TinnitusDecoupled)
                                {
                                    this.StopActiveProgramInfoTimer();
                                    this._bleNotificationManager.NotifyUi(characteristicUuid, this._rightActiveProgramInfoDictionary);
                                }
                                else
                                {
                                    if (!_timer.IsTimerRunning())
                                    {
                                        SendCoupledNotification(characteristicUuid);
                                    }
                                    else
                                    {
                                        this._receivedSide = _earSide;
                                    }
                                }
                            }
                        }
                        else
                        {
                            ////Notification received for the second time.
                            if (this._receivedSide != this._earSide)
                            {
                                this._receivedSide = EnumEarSide.UNDEFINED;
                                this.StopActiveProgramInfoTimer();

                                if (_earSide == EnumEarSide.LEFT)
                                {
                                    this._leftActiveProgramInfo = activeProgramInfo;
                                    this._leftActiveProgramInfoDictionary[_earSide] = this._leftActiveProgramInfo;

                                    SendCoupledNotification(characteristicUuid);
                                }
                                else if (EnumEarSide.RIGHT == this._earSide)
                                {
                                    this._rightActiveProgramInfo = activeProgramInfo;
                                    this._rightActiveProgramInfoDictionary[_earSide] = this._rightActiveProgramInfo;

                                    SendCoupledNotification(characteristicUuid);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Monaural: the timer is stopped and the packet is sent alone.
                        this.StopActiveProgramInfoTimer();
                        if (_earSide == EnumEarSide.LEFT)
                        {
                            this._leftActiveProgramInfo = activeProgramInfo;
                            this._leftActiveProgramInfoDictionary[_earSide] = this._leftActiveProgramInfo;
                            this._bleNotificationManager.NotifyUi(characteristicUuid, this._leftActiveProgramInfoDictionary);

                        }
                        else if (EnumEarSide.RIGHT == this._earSide)
                        {
                            this._rightActiveProgramInfo = activeProgramInfo;
                            this._rightActiveProgramInfoDictionary[_earSide] = this._rightActiveProgramInfo;
                            this._bleNotificationManager.NotifyUi(characteristicUuid, this._rightActiveProgramInfoDictionary);
                        }
                    }
                }
                catch (AnswerParserException ex)
                {
                    this._logger.File(LogTag, "AnswerParserException occured in ActiveProgramInfoNotificationReceived()\n" + ex.Message + "\n" + ex.StackTrace);
					_appCenterTracker.TrackEvents(ex);
                }
                catch (ArgumentNullException ex)
                {
                    this._logger.File(LogTag, "ArgumentNullException occured in ActiveProgramInfoNotificationReceived()\n" + ex.Message + "\n" + ex.StackTrace);
					_appCenterTracker.TrackEvents(ex);
                }
                catch (ArgumentException ex)
                {
                    this._logger.File(LogTag, "ArgumentException occured in ActiveProgramInfoNotificationReceived()\n" + ex.Message + "\n" + ex.StackTrace);
					_appCenterTracker.TrackEvents(ex);
                }
            }
		}

	    /// <summary>
	    /// Acts only after acoustic pairing and only for firmware revisions beginning with "6." or
	    /// "7.". The pairing id comes from the ARC address cast to byte. The configuration and the
	    /// shared pairing channel are written only when the id differs from the stored address for
	    /// that side, so repeated packets cause no repeated saves; UNDEFINED changes nothing.
	    /// </summary>
	    private void UpdateAcousticAddressD10Fw6(EnumEarSide earSide, ActiveProgramInfo activeProgramInfo)
	    {
	        if (_configurationManager.IsAcousticPairingDone)
			{
				if (_deviceInformationManager.FirmwareRevision.StartsWith("6.") ||
					_deviceInformationManager.FirmwareRevision.StartsWith("7."))
				{
					var pairingId = _bleUtilities.GetBrandedPairingAddress((byte)activeProgramInfo.Arc.ArcAddress);
					if (EnumEarSide.RIGHT == earSide && _configurationManager.AcousticAddressRight != pairingId)
					{
						_configurationManager.AcousticAddressRight = pairingId;
						_sharedPairingChannel.SavePairingId(pairingId, EnumEarSide.RIGHT);
					}
					else if (earSide == EnumEarSide.LEFT && _configurationManager.AcousticAddressLeft != pairingId)
					{
						_configurationManager.AcousticAddressLeft = pairingId;
						_sharedPairingChannel.SavePairingId(pairingId, EnumEarSide.LEFT);
					}
				}
			}
	    }

	    /// <summary>
	    /// In binaural pairing, only the right side's Fb4HNewData flag starts the operations, so a
	    /// left and right packet together start them at most once. In monaural pairing, the flag
	    /// from any packet starts them.
	    /// </summary>
	    private void InitiateFb4HOperations(EnumEarSide earSide, ActiveProgramInfo activeProgramInfo)
	    {
	        if (_configurationManager.IsBinuaralPairing)
	        {
	            if (earSide == EnumEarSide.RIGHT && activeProgramInfo.Classifier.Fb4HNewData)
	            {

	                this._logger.File(LogTag, "Fb4HNewData is true from right HI");
	                this._fb4HManager.StartFb4HOperations();
	            }
	        }
	        else if (activeProgramInfo.Classifier.Fb4HNewData)
	        {
	            this._logger.File(LogTag, "Fb4HNewData is true from connected HI");
	            this._fb4HManager.StartFb4HOperations();
	        }
	    }

	    /// <summary>
	    /// string.Equals(string) compares ordinally and case-sensitively, so the RF address must
	    /// match exactly. Left is tested before right.
	    /// </summary>
	    private EnumEarSide GetEarSide(string hiId)
	    {
	        if (hiId.Equals(_configurationManager.RfAddressLeft))
	        {
	            return EnumEarSide.LEFT;
	        }
	        if (hiId.Equals(_configurationManager.RfAddressRight))
	        {
	            return EnumEarSide.RIGHT;
	        }
	        return EnumEarSide.UNDEFINED;
	    }

	    /// <summary>
	    /// Merges both cached sides into one result; if either side is still null, nothing is sent.
	    /// </summary>
	    private void SendCoupledNotification(string characteristicUuid)
	    {
	        if (_leftActiveProgramInfo != null && _rightActiveProgramInfo != null)
	        {
	            // Changes are made to the DeepCopy results, while the averages below read the
	            // cached fields.
	            var leftActiveProgramInfo = this._leftActiveProgramInfo.DeepCopy();
	            var rightActiveProgramInfo = this._rightActiveProgramInfo.DeepCopy();

	            if (!this._configFile.VcDecoupled)
	            {
	                // The int cast truncates toward zero: VC 3 and 6 give 4, and -3 and -6 give
	                // -4. Tinnitus below is averaged the same way.
	                leftActiveProgramInfo.UserControl.CurrentVcPosition = rightActiveProgramInfo.UserControl.CurrentVcPosition = (int)(0.5 * (this._leftActiveProgramInfo.UserControl.CurrentVcPosition + this._rightActiveProgramInfo.UserControl.CurrentVcPosition));
	            }

	            if (!this._configFile.TinnitusDecoupled)
	            {
	                leftActiveProgramInfo.UserControl.TinnitusVc = rightActiveProgramInfo.UserControl.TinnitusVc = (int)(0.5 * (this._leftActiveProgramInfo.UserControl.TinnitusVc + this._rightActiveProgramInfo.UserControl.TinnitusVc));
	            }

	            // Mute flags are ORed. SoundBalance is averaged in every case, whatever the
	            // decoupling settings.
	            leftActiveProgramInfo.UserControl.MicMuted = rightActiveProgramInfo.UserControl.MicMuted = _leftActiveProgramInfo.UserControl.MicMuted | _rightActiveProgramInfo.UserControl.MicMuted;
	            leftActiveProgramInfo.UserControl.ReceiverMuted = rightActiveProgramInfo.UserControl.ReceiverMuted = _leftActiveProgramInfo.UserControl.ReceiverMuted | _rightActiveProgramInfo.UserControl.ReceiverMuted;

	            leftActiveProgramInfo.UserControl.SoundBalance = rightActiveProgramInfo.UserControl.SoundBalance = (int)(0.5 * (this._leftActiveProgramInfo.UserControl.SoundBalance + this._rightActiveProgramInfo.UserControl.SoundBalance));

	            // A new map is built for each send, so earlier receivers never see its values
	            // change.
	            Dictionary<EnumEarSide, ActiveProgramInfo> combinedActiveProgramInfo = new Dictionary<EnumEarSide, ActiveProgramInfo>();
	            combinedActiveProgramInfo[EnumEarSide.LEFT] = leftActiveProgramInfo;
	            combinedActiveProgramInfo[EnumEarSide.RIGHT] = rightActiveProgramInfo;

	            this._bleNotificationManager.NotifyUi(characteristicUuid, combinedActiveProgramInfo);
	        }
	    }

		private void ResolveContainerObjects()
		{
			// Resolution is attempted only while no manager is held. If IAadManager is not
			// registered, the field stays null and the attempt repeats on the next call.
			if (this._aadManager == null)
			{
				using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
				{
					if (scope.IsRegistered<IAadManager>())
					{
						this._aadManager = scope.Resolve<IAadManager>();
					}
				}
			}
		}
	    
        #endregion

        /// <summary>
        /// Most entry points refresh this from IConfigFileManager before reading its flags.
        /// </summary>
        private ConfigFile _configFile;
        /// <summary>
        /// Side of the packet being handled, set under the lock in the notification handler.
        /// </summary>
        private EnumEarSide _earSide;
        private readonly ITimer _timer;
        /// <summary>
        /// Last known values per side. Reads and notifications replace them, and the merge and the
        /// map getters read them.
        /// </summary>
        private ActiveProgramInfo _leftActiveProgramInfo;
        private ActiveProgramInfo _rightActiveProgramInfo;
		private readonly ISharedPairingChannel _sharedPairingChannel;
		private readonly BleUtilities _bleUtilities;
		private IAadManager _aadManager;
		private FirmwareVolumeTuning _firmwareVolumeTuning;
		/// <summary>
		/// Side whose packet is waiting for its partner while the timer runs; UNDEFINED means no
		/// packet is waiting.
		/// </summary>
		private EnumEarSide _receivedSide = EnumEarSide.UNDEFINED;
	}
}
