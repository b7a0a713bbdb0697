/*
 * Pairs the phone with one or two hearing aids over BLE and undoes that pairing again. Pair checks
 * the RF and Bluetooth state and builds the device list, which is either supplied, taken from the
 * Android pairing manager or found by adapter discovery. It then connects each device and runs
 * PairMethod on a long-running task that races a 45-second delay. PairMethod checks firmware,
 * assigns ear sides through PairedHis and compares stored CRCs with live ones; when they differ it
 * reads, validates, merges and brand-checks the config files and performs acoustic pairing. It
 * then registers notifications, reads program and battery info and persists state. The steps share
 * state through fields: _hiList, the in-progress flag, the cancellation token, the lazily resolved
 * connection and aad managers, and the firmware-5 acoustic addresses.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Foundation.Core.BusinessLayer.AnswerParser;
using Foundation.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using BluetoothLE.Core.BusinessLayer.AnswerParser;
using BluetoothLE.Core.BusinessLayer.Communication;
using BluetoothLE.Core.BusinessLayer.DataFetchingService;
using BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo;
using BluetoothLE.Core.BusinessLayer.DBManager;
using Autofac;
using BluetoothLE.Core.BusinessLayer.Utilities;
using Acoustic.Core.BusinessLayer.AcousticInterface;
using BluetoothLE.Core.BusinessLayer.DeviceAccess;
using Foundation.Core.BusinessLayer.Manager;
using System.Threading;
using BluetoothLE.Core.BusinessLayer.Manager;
using BluetoothLE.Core.BusinessLayer.BondedDevices;
using Foundation.Core.BusinessLayer.Logger;

namespace BluetoothLE.Core.BusinessLayer.PairingManager
{
    /// <summary>
    /// Manages pairing of smartphone and hearing aids
    /// </summary>
    public class BlePairingManager : IBlePairingManager
    {
        #region Class fields

        /// <summary>
        /// Passed unchanged to ConnectWithTimeout for each device in _hiList that is not already in
        /// the Connected state.
        /// </summary>
        private const int ConnectionTimeout = 5000;
        /// <summary>
        /// Seconds, because Pair builds the race delay as new TimeSpan(0, 0, PairingTimeOut). It
        /// bounds the whole of PairingTask, not a single step.
        /// </summary>
        private const int PairingTimeOut = 45;
        private const string LogTag = "BlePairingManager";

        private readonly IFoundationConfigurationManager _configurationManager;
        private readonly IBleAnswerParser _bleAnswerParser;
        private readonly IAcousticPairingManager _acousticPairingManager;
        private readonly IDeviceInformationManager _deviceInformationManager;
        private readonly IDataFetchingService _dataFetchingService;
        private readonly IConfigFileManager _configFileManager;
        private readonly IProgramManager _programManager;
        /// <summary>
        /// Holds the left and right device. The validation methods fill it, and the CRC,
        /// config-file and acoustic steps read it. Unpair disconnects each side and clears it.
        /// </summary>
        private readonly PairedHis _pairedHis;
        private readonly IBleNotificationManager _bleNotificationManager;
        private readonly IActiveProgramInfoManager _activeProgramInfoManager;
        private readonly ConfigRegisterParserFactory _configRegisterParserFactory;
        private readonly Lazy<IBleAdapter> _bleAdapterObj;
        private readonly IBleDeviceAccess _bleDeviceAccess;
        private readonly IBondingService _bondingService;
        private readonly ISharedPairingChannel _sharedPairingChannel;
        private readonly ILogger _logger;
        private readonly IBatteryStatusManager _batteryStatusManager;
        private readonly BleUtilities _bleUtilities;

        /// <summary>
        /// Set by Pair, either directly or through DiscoverHis, before PairingTask starts.
        /// PairMethod then reads it on the background task for firmware, side validation,
        /// connection registration and device information.
        /// </summary>
        private IList<IDevice> _hiList;
        /// <summary>
        /// Re-entrancy guard for Pair. Every return and catch path in Pair, and the catch in
        /// PairingTask, sets it back to false; otherwise later calls get PairingInProgress.
        /// </summary>
        private bool _isPairingInProgress;
        /// <summary>
        /// Resolved lazily by ResolveContainerObjects together with _bleConnectionManager. It stays
        /// null until Pair or Unpair has run once.
        /// </summary>
        private IAadManager _aadManager;
        private IBleConnectionManager _bleConnectionManager;
        /// <summary>
        /// Records that RegisterConnectionChanges has been called with true. PairMethod then passes
        /// false on later runs, and Unpair clears it after unregistering.
        /// </summary>
        private bool _isConnectionChangeRegistered;

        /// <summary>
        /// Used only by the firmware-5 path. These two fields are the out targets of
        /// UpdateHiAcousticAddress and are also written inside its retry loop, which keeps drawing
        /// until left and right differ.
        /// </summary>
        private byte _leftAcousticAddress;
        private byte _rightAcousticAddress;

        /// <summary>
        /// A new source is created for each pairing run. PairMethod reads the token at two
        /// checkpoints, and Pair cancels the source on timeout or after the task finishes.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private CancellationToken _cancellationToken;

        #endregion

        #region constructor

        /// <summary>
        /// Only stores the dependencies. The adapter is wrapped in Lazy, so it is not built until
        /// the first read of _bleAdapter.
        /// </summary>
        public BlePairingManager(Lazy<IBleAdapter> bleAdapter, IFoundationConfigurationManager configManager,
            IBleAnswerParser answerParser, IAcousticPairingManager acousticPairingManager, IDeviceInformationManager devInfoManager,
            IDataFetchingService dataFetchingService, IConfigFileManager configFileManager, IProgramManager programManager,
            PairedHis pairedHis, IBleNotificationManager notificationManager, IActiveProgramInfoManager activeProgramInfoManager, ILogger logger,
            IBondingService bondingService, ISharedPairingChannel sharedPairingChannel, IBleDeviceAccess deviceAccess, ConfigRegisterParserFactory configRegisterParserFactory,
             IBatteryStatusManager batteryStatusManager,BleUtilities bleUtilities)
        {
            _bleAdapterObj = bleAdapter;
            _configurationManager = configManager;
            _bleAnswerParser = answerParser;
            _acousticPairingManager = acousticPairingManager;
            _deviceInformationManager = devInfoManager;
            _dataFetchingService = dataFetchingService;
            _configFileManager = configFileManager;
            _programManager = programManager;
            _pairedHis = pairedHis;
            _bleNotificationManager = notificationManager;
            _activeProgramInfoManager = activeProgramInfoManager;
            _logger = logger;
            _bondingService = bondingService;
            _sharedPairingChannel = sharedPairingChannel;
            _bleDeviceAccess = deviceAccess;
            _configRegisterParserFactory = configRegisterParserFactory;
            _batteryStatusManager = batteryStatusManager;
            _bleUtilities = bleUtilities;
        } 

        /// <summary>
        /// Unwraps the lazy adapter. If creating it throws, the stack trace is logged and null is
        /// returned. Callers dereference the result directly, so inside Pair that failure lands in
        /// the general catch as PairingFailed.
        /// </summary>
        private IBleAdapter _bleAdapter
        {
            get
            {
                try
                {
                    return _bleAdapterObj.Value;
                }
                catch (Exception e)
                {
                    _logger.Log(LogTag, "Exception accessing the lazy object of IBleAdapter : " + e.StackTrace);
                    return null;
                }
            }
        }
        #endregion

        #region Interface IBlePairingManager

        /// <summary>
        /// Perform pairing of all connected hearing aids.
        /// </summary>
        /// <returns>Returns the pairing status.</returns>
        public async Task<EnumBlePairingStatus> Pair(IList<IDevice> hiList = null)
        {
            try
            {
                // Only one pairing run may be active. The flag is set before any await, so a
                // second call made after this point sees it and returns PairingInProgress.
                if (!_isPairingInProgress)
                {
                    _isPairingInProgress = true;

                    // Has to run before the Bluetooth-off branch, which uses
                    // _bleConnectionManager, and before PairMethod, which also uses _aadManager.
                    ResolveContainerObjects();

                    // When the RF state is off, pairing stops with FlightModeOn before any
                    // Bluetooth work. The flag is cleared first so the next call can proceed.
                    if (!_configurationManager.ActualHiRfState)
                    {
                        _isPairingInProgress = false;
                        return EnumBlePairingStatus.FlightModeOn;
                    }

                    // With Bluetooth off, connection-change handling is registered with a null
                    // device list and marked as registered. A later successful PairMethod
                    // therefore calls RegisterConnectionChanges with false rather than true.
                    if (!_bleAdapter.GetBleState())
                    {
                        _bleConnectionManager.RegisterConnectionChanges(null, true);
                        _isConnectionChangeRegistered = true;
                        _isPairingInProgress = false;
                        return EnumBlePairingStatus.BluetoothOff;
                    }
                    // Android takes its device list from the caller or from
                    // IAndroidPairingManager. Every other platform goes through DiscoverHis, which
                    // also enforces the one-to-two device limit.
                    if (Foundation.Core.BusinessLayer.Configuration.AppData.ApplicationPlatform == EnumPlatform.Android)
                    {
                        if (null == hiList)
                        {
                            IAndroidPairingManager androidPairingManager;
                            // The Android pairing manager is resolved from a lifetime scope that
                            // is disposed right after resolution, and the resolved instance is
                            // used after the using block.
                            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
                            {
                                androidPairingManager = scope.Resolve<IAndroidPairingManager>();
                            }
                            _hiList = androidPairingManager.GetDevicesToBeConnected(EnumEarSide.None);
                        }
                        else
                        {
                            // IList.Remove drops only the first null entry, and the caller's list
                            // object itself becomes _hiList. Any remaining nulls are skipped by
                            // the connect loop.
                            hiList.Remove(null);
                            _hiList = hiList;
                        }
                        
                        // Only a null list is rejected on Android. Unlike DiscoverHis, this branch
                        // does not check the device count.
                        if (null == _hiList)
                        {
                            _isPairingInProgress = false;
                            return EnumBlePairingStatus.HiDiscoveyFailed;
                        }
                    }
                    else
                    {
                        // DiscoverHis assigns _hiList itself. Any result other than
                        // HiDiscoveySuccess is returned unchanged to the caller.
                        var discoveryStatus = await DiscoverHis();
                        if (EnumBlePairingStatus.HiDiscoveySuccess != discoveryStatus)
                        {
                            _isPairingInProgress = false;
                            return discoveryStatus;
                        }
                    }

                    // Devices are connected one after another. The first device that fails to
                    // connect or throws ends Pair with HiConnectFailed, and devices already
                    // connected earlier in the loop are left connected.
                    foreach (IDevice hi in _hiList)
                    {
                        if(null == hi)
                        {
                            continue;
                        }
                        try
                        {
                            bool status;
                            // A device already in the Connected state counts as a success without
                            // another connect call.
                            if (DeviceState.Connected == hi.State)
                            {
                                status = true;
                            }
                            else
                            {
                                status = await _bleAdapter.ConnectWithTimeout(hi, ConnectionTimeout, true);
                            }
                            if (!status)
                            {
                                _isPairingInProgress = false;
                                return EnumBlePairingStatus.HiConnectFailed;
                            }
                        }
                        catch(TaskCanceledException tc)
                        {
                            _isPairingInProgress = false;
                            _logger.File(LogTag, "Task Cancellation Exception with " + hi.Name);
                            _logger.File(LogTag, tc.StackTrace);
                            return EnumBlePairingStatus.HiConnectFailed;
                        }
                        catch (Exception ex)
                        {
                            _isPairingInProgress = false;
                            _logger.File(LogTag, "Unknown exception at auto connect with " + hi.Name);
                            _logger.File(LogTag, ex.StackTrace);
                            return EnumBlePairingStatus.HiConnectFailed;
                        }
                    }

                    // A fresh source for each run, so a token cancelled by an earlier run cannot
                    // make this run's checkpoints report a timeout.
                    _cancellationTokenSource = new CancellationTokenSource();
                    _cancellationToken = _cancellationTokenSource.Token;

                    // PairingTask blocks on PairMethod's result, so it is started with
                    // LongRunning. It runs with the token of this run's source.
                    Task<EnumBlePairingStatus> pairingManagerTask = Task.Factory.StartNew(PairingTask, _cancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Current);
                    // Races the pairing task against a 45-second delay. If the delay finishes
                    // first, the source is cancelled, so PairMethod returns PairingTimeOut at its
                    // next checkpoint, and the TimeoutException thrown here is mapped to
                    // PairingTimeOut by the catch below.
                    if (pairingManagerTask != await Task.WhenAny(pairingManagerTask, Task.Delay(new TimeSpan(0, 0, PairingTimeOut), _cancellationToken)))
                    {
                        _cancellationTokenSource.Cancel();
                        throw new TimeoutException("The operation has timed out.");
                    }
                    else
                    {
                        // Reading Result here does not block, because WhenAny returned the pairing
                        // task, which means it has completed.
                        _logger.Log(LogTag, "Pairing task is completed with Result : " + pairingManagerTask.Result.ToString());
                        // Cancelling stops the pending delay task before the source is disposed.
                        // The flag is cleared only now, after the background run has finished.
                        _cancellationTokenSource.Cancel();
                        _cancellationTokenSource.Dispose();
                        _isPairingInProgress = false;
                        _logger.Log(LogTag, " _isPairingInProgress flag : " + _isPairingInProgress.ToString());
                        // Awaits a task that has already completed, so this simply returns the
                        // status PairMethod produced.
                        return await pairingManagerTask;
                    }
                }
                else
                {
                    // Reached when another Pair call has set the flag and not yet cleared it.
                    _logger.Log(LogTag, "Pairing is already going on");
                    return EnumBlePairingStatus.PairingInProgress;
                }
            }
            catch (TimeoutException ex)
            {
                _isPairingInProgress = false;
                _logger.Log(LogTag, " _isPairingInProgress flag : " + _isPairingInProgress.ToString());
                _logger.Log(LogTag, "TimeoutException while Pair() = " + ex.Message + " = " + ex.StackTrace);
                return EnumBlePairingStatus.PairingTimeOut;
            }
            catch (Exception ex)
            {
                _isPairingInProgress = false;
                _logger.Log(LogTag, " _isPairingInProgress flag : " + _isPairingInProgress.ToString());
                _logger.Log(LogTag, "Exception while Pair() = " + ex.Message + " = " + ex.StackTrace);
                return EnumBlePairingStatus.PairingFailed;
            }
        }

        /// <summary>
        /// Perform unpairing of all paired hearing aids
        /// </summary>
        /// <returns>Returns the unpairing status.</returns>
        public async Task Unpair()
        {
            // Resolves the connection and aad managers in case Unpair runs before any Pair.
            ResolveContainerObjects();

            // The app is switched to Unpaired, then connection-change handling is removed, aad is
            // stopped and notifications are unregistered, all before either device is
            // disconnected. Stored config files, CRCs and addresses in the configuration manager
            // are left untouched.
            _configurationManager.AppMode = EnumAppMode.Unpaired;

            _bleConnectionManager.UnRegisterConnectionChanges();
            _isConnectionChangeRegistered = false;
            _aadManager.StopAad();
            await _bleNotificationManager.UnRegisterNotifications(null);

            // Each side is disconnected and then cleared from PairedHis, so later CRC and config
            // steps treat it as absent.
            if (null != _pairedHis.LeftHi)
            {
                await _bleAdapter.Disconnect(_pairedHis.LeftHi);
                _pairedHis.LeftHi = null;
            }

            if (null != _pairedHis.RightHi)
            {
                await _bleAdapter.Disconnect(_pairedHis.RightHi);
                _pairedHis.RightHi = null;
            }
        }

        /// <summary>
        /// Runs synchronously on the long-running task and blocks on PairMethod's Result. An
        /// exception from PairMethod arrives wrapped, is logged, clears the flag and becomes
        /// PairingFailed.
        /// </summary>
        private EnumBlePairingStatus PairingTask()
        {
            try
            {
                var result = PairMethod();
                return result.Result;
            }
            catch (Exception ex)
            {
                _isPairingInProgress = false;
                _logger.File(LogTag, "Exception while PairingTask() =  " + ex.Message + " = " + ex.StackTrace);
                return EnumBlePairingStatus.PairingFailed;
            }
        }

        /// <summary>
        /// Performs the ordered pairing steps. Firmware check, side validation, RF address save and
        /// CRC comparison come first. Then either the full config-file path or the stored-data path
        /// runs, followed by notifications, active program info, persistence, connection
        /// registration, battery, aad and keep-alive.
        /// </summary>
        private async Task<EnumBlePairingStatus> PairMethod()
        {
            // The token is copied once at the start. Cancellation is tested only at the two
            // checkpoints, after side validation and before notification registration.
            var cancellationToken = _cancellationToken;
            // Must come first because it sets _deviceInformationManager.FirmwareRevision. The
            // config processor choice, acoustic pairing and keep-alive all branch on that value.
            var status = await ValidateFirmwareVersion(_hiList);
            if (EnumBlePairingStatus.FirmwareValidationSuccess != status)
            {
                return status;
            }

            // Starts as failed, so a platform that is neither iOS nor Android stops here with
            // HiValidationFailed.
            EnumBlePairingStatus hiValidateStatus = EnumBlePairingStatus.HiValidationFailed;

            if(EnumPlatform.iOS == Foundation.Core.BusinessLayer.Configuration.AppData.ApplicationPlatform)
            {
                hiValidateStatus = await ValidateConnectedHisIos(_hiList);
            }
            else if(EnumPlatform.Android == Foundation.Core.BusinessLayer.Configuration.AppData.ApplicationPlatform)
            {
                hiValidateStatus = await ValidateConnectedHisAndroid(_hiList);
            }

            if (EnumBlePairingStatus.HiValidationSuccess != hiValidateStatus)
            {
                return hiValidateStatus;
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return EnumBlePairingStatus.PairingTimeOut;
            }

            // RF addresses are written as soon as sides are known, so they stay updated even if a
            // later step returns a failure.
            SaveRfAddress();

            // True means the stored data cannot be reused. This covers no saved config, a zero
            // stored CRC, a read failure or a changed CRC.
            var crcChangeStatus = await CheckCrc();

            ConfigFile configFile = null;
            if (crcChangeStatus)
            {
                // Each side's CRC stays 0 when its read or parse throws. The exception is only
                // logged, and the 0 is compared with the config file's CRC below.
                int crcLeft = 0, crcRight = 0;
                var leftHi = _pairedHis.LeftHi;
                if(null != leftHi)
                {
                    try
                    {
                        var hiService = await _bleAdapter.GetService(leftHi, Configuration.Services.TaltalinHi);
                        var crcCharacteristic = await _bleAdapter.GetCharacteristic(hiService, "8B823656-0F0C-40BB-B422-3770FA72A864");
                        byte[] crcCharacteristicValue = await _bleAdapter.Read(crcCharacteristic);
                        crcLeft = _bleAnswerParser.Parse("8B823656-0F0C-40BB-B422-3770FA72A864", crcCharacteristicValue);
                    }
                    catch (BluetoothLeException bleex)
                    {
                        _logger.Log(LogTag, "BluetoothLeException occured in AuthenticateConfigFiles() = " + bleex.Message + bleex.StackTrace);
                    }
                    catch (AnswerParserException answerparser)
                    {
                        _logger.Log(LogTag, "AnswerParserException occured in AuthenticateConfigFiles()" + answerparser.Message + answerparser.StackTrace);
                    }
                }

                var rightHi = _pairedHis.RightHi;
                if (null != rightHi)
                {
                    try
                    {
                        var hiService = await _bleAdapter.GetService(rightHi, Configuration.Services.TaltalinHi);
                        var crcCharacteristic = await _bleAdapter.GetCharacteristic(hiService, "8B823656-0F0C-40BB-B422-3770FA72A864");
                        byte[] crcCharacteristicValue = await _bleAdapter.Read(crcCharacteristic);
                        crcRight = _bleAnswerParser.Parse("8B823656-0F0C-40BB-B422-3770FA72A864", crcCharacteristicValue);
                    }
                    catch (BluetoothLeException bleex)
                    {
                        _logger.Log(LogTag, "BluetoothLeException occured in AuthenticateConfigFiles() = " + bleex.Message + bleex.StackTrace);
                    }
                    catch (AnswerParserException answerparser)
                    {
                        _logger.Log(LogTag, "AnswerParserException occured in AuthenticateConfigFiles()" + answerparser.Message + answerparser.StackTrace);
                    }
                }

                // A side whose config file read throws is simply left out of the dictionary.
                // ValidateConfigFiles then rejects the result through its count check.
                var setOfConfigFiles = await GetConfigFiles();

                // Rejects a device count that does not match, a binaural-fitted single device
                // without CROS, or a pair where either side is not binaural-fitted.
                EnumBlePairingStatus configValidationStatus = ValidateConfigFiles(setOfConfigFiles);
                if (EnumBlePairingStatus.ConfigFileIsValid != configValidationStatus)
                {
                    _logger.File(LogTag, "Pairing failed : Please check BinuaralFitted flag and check the number of devices connected to smartphone");
                    return configValidationStatus;
                }

                ConfigFile leftConfig;
                // TryGetValue leaves the output null when a side is missing, which skips that
                // side's CRC comparison below.
                setOfConfigFiles.TryGetValue(EnumEarSide.Left, out leftConfig);
                ConfigFile rightConfig;
                setOfConfigFiles.TryGetValue(EnumEarSide.Right, out rightConfig);

                // The live left CRC must equal the CrcLeft stored in the left config file. For
                // example, a live value of 4660 against a stored 4661 returns
                // CrcAuthenticationFailed before any merge.
                if (leftHi != null && leftConfig != null)
                {
                    if (crcLeft != leftConfig.CrcLeft)
                    {
                        return EnumBlePairingStatus.CrcAuthenticationFailed;
                    }
                }

                if (rightHi != null && rightConfig != null)
                {
                    if (crcRight != rightConfig.CrcRight)
                    {
                        return EnumBlePairingStatus.CrcAuthenticationFailed;
                    }
                }

                // The processor is picked by the firmware revision set in ValidateFirmwareVersion.
                // The merged configFile is then used for the brand check, acoustic pairing and
                // SavePairingStatus.
                var mergeStatus = _configRegisterParserFactory.GetConfigFileProcessor(_deviceInformationManager.FirmwareRevision).MergeConfigFiles(setOfConfigFiles, out configFile);
                // Uses ?. because configFile may still be null when the merge did not succeed.
                _logger.File(LogTag, "Merged ConfigFile Data : " + configFile?.ToString());
                if (EnumConfigFileMergeStatus.Success != mergeStatus)
                {
                    return EnumBlePairingStatus.ConfigMergeFailed;
                }

                // Any status other than BrandAuthenticationSuccess is returned, including
                // BrandAuthenticationNeutralHi.
                var brandCheckStatus = AuthenticateBrand(configFile);
                if (EnumBlePairingStatus.BrandAuthenticationSuccess != brandCheckStatus)
                {
                    return brandCheckStatus;
                }

                var acousticPairingStatus = await PerformAcousticPairing(configFile);
                if (EnumBlePairingStatus.AcousticPairingSuccess != acousticPairingStatus)
                {
                    return acousticPairingStatus;
                }
            }
            else
            {
                // CRC unchanged: stored data is reused. A previous two-sided pairing with fewer
                // than two devices now connected is reported as ConfigFileIsInValid.
                var connectedHis = _bleAdapter.GetConnectedDevices();
                if (EnumEarSide.Both == _configurationManager.PairedHiSide && 2 > connectedHis.Count)
                {
                    return EnumBlePairingStatus.ConfigFileIsInValid;
                }

                // Acoustic pairing is repeated with the stored config file only when both stored
                // acoustic addresses equal 254. Otherwise the stored addresses are kept as they
                // are.
                if (254 == _configurationManager.AcousticAddressLeft
                && 254 == _configurationManager.AcousticAddressRight)
                {
                    configFile = _configFileManager.GetConfigFile();
                    var acousticPairingStatus = await PerformAcousticPairing(configFile);
                    if (EnumBlePairingStatus.AcousticPairingSuccess != acousticPairingStatus)
                    {
                        return acousticPairingStatus;
                    }
                }
            }            

            // Second checkpoint. A run that lost the race stops here, before registering
            // notifications or changing app mode.
            if (cancellationToken.IsCancellationRequested)
            {
                return EnumBlePairingStatus.PairingTimeOut;
            }

            try
            {
                // Any exception from notification registration ends pairing with
                // NotificationRegistrationFailed.
                await _bleNotificationManager.RegisterNotifications(null);
            }
            catch (Exception)
            {
                return EnumBlePairingStatus.NotificationRegistrationFailed;
            }

            try
            {
                // Only BluetoothLeException is mapped here. Any other exception leaves PairMethod
                // and becomes PairingFailed in PairingTask.
                await _activeProgramInfoManager.ReadActiveProgramInfo();
            }
            catch (BluetoothLeException)
            {
                return EnumBlePairingStatus.ActiveProgramInfoReadFailed;
            }
            
            _bondingService.StartBondedDeviceDiscovery();
            // Paired mode is set before the config file and device information are persisted.
            _configurationManager.AppMode = EnumAppMode.Paired;

            // Persistence happens only on the changed-CRC path, where configFile holds the merged
            // file. On the reuse path the stored data stays as it is.
            if (crcChangeStatus)
            {
                SavePairingStatus(configFile);
                await SaveDeviceInformation(_hiList);
            }

            // The first registration after start-up or Unpair passes true, and later runs pass
            // false. Either way _hiList is handed over as the device list.
            if(!_isConnectionChangeRegistered)
            {
                _bleConnectionManager.RegisterConnectionChanges(_hiList, true);
                _isConnectionChangeRegistered = true;
            }
            else
            {
                _bleConnectionManager.RegisterConnectionChanges(_hiList, false);
            }

            // Battery status is read before aad starts. KeepRfAlive runs last because it reads the
            // stored config file, which SavePairingStatus may just have replaced.
            await _batteryStatusManager.ReadBatteryStatus();
            _aadManager.StartAad();

            KeepRfAlive();

            // For a two-sided pairing both addresses are logged. Otherwise the left address is
            // logged, whichever side is paired.
            if (EnumEarSide.Both == _configurationManager.PairedHiSide)
            {
                _logger.File(LogTag, "Acoustic address for side Right : " + _configurationManager.AcousticAddressRight.ToString());
                _logger.File(LogTag, "Acoustic address for side Left : " + _configurationManager.AcousticAddressLeft.ToString());
            }
            else
            {
                _logger.File(LogTag, "Acoustic address for side " + _configurationManager.PairedHiSide.ToString() + " :  " + _configurationManager.AcousticAddressLeft.ToString());
            }

            return EnumBlePairingStatus.PairingSuccess;
        }

        /// <summary>
        /// Resolves both managers once, keyed only on _bleConnectionManager being null. The
        /// resolved instances are kept after the scope is disposed.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                if (null == _bleConnectionManager)
                {
                    _bleConnectionManager = scope.Resolve<IBleConnectionManager>();
                    _aadManager = scope.Resolve<IAadManager>();
                }
            }
        }

        /// <summary>
        /// Writes the model number for each side that PairedHis holds. A side whose read or parse
        /// fails gets an empty string.
        /// </summary>
        private async Task UpdateModelNumberString()
        {
            var hiRight = _pairedHis.GetHi(EnumEarSide.Right);
            var hiLeft = _pairedHis.GetHi(EnumEarSide.Left);

            if (null != hiRight)
            {
                _deviceInformationManager.ModelNumberRight = await ParseModelNumberStringFor(hiRight);
            }

            if (null != hiLeft)
            {
                _deviceInformationManager.ModelNumberLeft = await ParseModelNumberStringFor(hiLeft);
            }
        }

        /// <summary>
        /// GetService and GetCharacteristic run outside the try, so their exceptions propagate to
        /// SaveDeviceInformation. Only the read and parse failures are turned into an empty string
        /// here.
        /// </summary>
        private async Task<string> ParseModelNumberStringFor(IDevice hi)
        {
            var hiService = await _bleAdapter.GetService(hi, "0000180A-0000-1000-8000-00805F9B34FB");
            var modelStringCharacteristic = await _bleAdapter.GetCharacteristic(hiService, "00002A24-0000-1000-8000-00805F9B34FB");
            try
            {
                byte[] modelStringCharacteristicValue = await _bleAdapter.Read(modelStringCharacteristic);
                return _bleAnswerParser.Parse("00002A24-0000-1000-8000-00805F9B34FB", modelStringCharacteristicValue);
            }
            catch (BluetoothLeException e)
            {
                _logger.Log(LogTag, "BluetoothLeException occured in ParseModelNumberString() = " + e.Message + e.StackTrace);
                return string.Empty;
            }
            catch (AnswerParserException e)
            {
                _logger.Log(LogTag, "AnswerParserException occured in ParseModelNumberString() = " + e.Message + e.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Accepts one or two devices. A null or empty list gives HiDiscoveyFailed, and three or
        /// more give HiDiscoveryCountExceded.
        /// </summary>
        private async Task<EnumBlePairingStatus> DiscoverHis()
        {
            _hiList = await DiscoverBondedHis();
            if (null == _hiList || 1 > _hiList.Count)
            {
                return EnumBlePairingStatus.HiDiscoveyFailed;
            }
            else if (2 < _hiList.Count)
            {
                return EnumBlePairingStatus.HiDiscoveryCountExceded;
            }

            return EnumBlePairingStatus.HiDiscoveySuccess;
        }

        /// <summary>
        /// Asks the adapter for devices with a null argument. A BluetoothLeException is logged and
        /// turned into a null list, which DiscoverHis reports as HiDiscoveyFailed.
        /// </summary>
        private async Task<IList<IDevice>> DiscoverBondedHis()
        {
            IList<IDevice> hiList;

            try
            {
                hiList = await _bleAdapter.GetDevices(null);
            }
            catch (BluetoothLeException)
            {
                _logger.Log(LogTag, "BluetoothLeException occured in DiscoverBondedHis()");
                hiList = null;
            }
            return hiList;
        }

        /// <summary>
        /// Reads the ear characteristic of each device. Index 0 fills firstEar and any later index
        /// overwrites secondEar. The parsed integer is then cast straight to EnumEarSide to place
        /// the device in PairedHis.
        /// </summary>
        private async Task<EnumBlePairingStatus> ValidateConnectedHisIos(IList<IDevice> hiList)
        {
            int firstEar = 0, secondEar = 0;

            try
            {
                for (int index = 0; index < hiList.Count; index++)
                {
                    var hiService = await _bleAdapter.GetService(hiList[index], Configuration.Services.TaltalinHi);
                    var earCharacteristic = await _bleAdapter.GetCharacteristic(hiService, "8B8246C8-0F0C-40BB-B422-3770FA72A864");
                    byte[] earCharacteristicValue = await _bleAdapter.Read(earCharacteristic);

                    // Splits the parsed ear values between the first device and all later ones.
                    if (0 == index)
                    {
                        firstEar = _bleAnswerParser.Parse("8B8246C8-0F0C-40BB-B422-3770FA72A864", earCharacteristicValue);
                    }
                    else
                    {
                        secondEar = _bleAnswerParser.Parse("8B8246C8-0F0C-40BB-B422-3770FA72A864", earCharacteristicValue);
                    }
                }
            }
            catch (BluetoothLeException)
            {
                _logger.Log(LogTag, "BluetoothLeException occured in ValidateConnectedHis()");
                return EnumBlePairingStatus.HiValidationFailed;
            }
            catch (AnswerParserException)
            {
                _logger.Log(LogTag, "AnswerParserException occured in ValidateConnectedHis()");
                return EnumBlePairingStatus.HiValidationFailed;
            }

            if (1 == hiList.Count)
            {
                _pairedHis.SetHi((EnumEarSide)(firstEar), hiList[0]);
            }
            else if (2 == hiList.Count)
            {
                // When both devices report the same side, only the first is stored and
                // SameEarSideConnected is returned. For example, two values of 1 store hiList[0]
                // under side 1 and reject the pair.
                if (firstEar == secondEar)
                {
                    _pairedHis.SetHi((EnumEarSide)(firstEar), hiList[0]);
                    return EnumBlePairingStatus.SameEarSideConnected;
                }
                else
                {
                    _pairedHis.SetHi((EnumEarSide)(firstEar), hiList[0]);
                    _pairedHis.SetHi((EnumEarSide)(secondEar), hiList[1]);
                }
            }

            return EnumBlePairingStatus.HiValidationSuccess;
        }

        /// <summary>
        /// Same side detection as the iOS version, plus each device's own id and partner id, which
        /// are used to check that the two devices belong together.
        /// </summary>
        private async Task<EnumBlePairingStatus> ValidateConnectedHisAndroid(IList<IDevice> hiList)
        {
            int firstEar = 0, secondEar = 0;
            string firstHiId = string.Empty, secondHiId = string.Empty, firstPartnerHiId = string.Empty, secondPartnerHiId = string.Empty;
            try
            {
                for (int index = 0; index < hiList.Count; index++)
                {
                    var taltalinHiService = await _bleAdapter.GetService(hiList[index], Configuration.Services.TaltalinHi);
                    var earCharacteristic = await _bleAdapter.GetCharacteristic(taltalinHiService, "8B8246C8-0F0C-40BB-B422-3770FA72A864");
                    var hiIdCharacteristic = await _bleAdapter.GetCharacteristic(taltalinHiService, "8B82F55D-0F0C-40BB-B422-3770FA72A864");
                    var partnerHiIdCharacteristic = await _bleAdapter.GetCharacteristic(taltalinHiService, "8B820369-0F0C-40BB-B422-3770FA72A864");

                    byte[] earValue = await _bleAdapter.Read(earCharacteristic);
                    byte[] hiIdValue = await _bleAdapter.Read(hiIdCharacteristic);
                    byte[] partnerHiIdValue = await _bleAdapter.Read(partnerHiIdCharacteristic);


                    if (0 == index)
                    {
                        firstEar = _bleAnswerParser.Parse("8B8246C8-0F0C-40BB-B422-3770FA72A864", earValue);
                        firstHiId = _bleAnswerParser.Parse("8B82F55D-0F0C-40BB-B422-3770FA72A864", hiIdValue);
                        firstPartnerHiId = _bleAnswerParser.Parse("8B820369-0F0C-40BB-B422-3770FA72A864", partnerHiIdValue);
                    }
                    else
                    {
                        secondEar = _bleAnswerParser.Parse("8B8246C8-0F0C-40BB-B422-3770FA72A864", earValue);
                        secondHiId = _bleAnswerParser.Parse("8B82F55D-0F0C-40BB-B422-3770FA72A864", hiIdValue);
                        secondPartnerHiId = _bleAnswerParser.Parse("8B820369-0F0C-40BB-B422-3770FA72A864", partnerHiIdValue);
                    }
                }
            }
            catch (BluetoothLeException)
            {
                _logger.Log(LogTag, "BluetoothLeException occured in ValidateConnectedHis()");
                return EnumBlePairingStatus.HiValidationFailed;
            }
            catch (AnswerParserException)
            {
                _logger.Log(LogTag, "AnswerParserException occured in ValidateConnectedHis()");
                return EnumBlePairingStatus.HiValidationFailed;
            }

            if (1 == hiList.Count)
            {
                _pairedHis.SetHi((EnumEarSide)(firstEar), hiList[0]);
            }
            else if (2 == hiList.Count)
            {
                if (firstEar == secondEar)
                {
                    _pairedHis.SetHi((EnumEarSide)(firstEar), hiList[0]);
                    return EnumBlePairingStatus.SameEarSideConnected;
                }
                else
                {
                    // Rejects the pair only when neither cross-reference matches. For example, ids
                    // A and C with partner ids B and A pass, because the second device names A as
                    // its partner.
                    if (!firstHiId.Equals(secondPartnerHiId) && !secondHiId.Equals(firstPartnerHiId))
                    {
                        return EnumBlePairingStatus.InvalidHiPairConnected;
                    }
                    _pairedHis.SetHi((EnumEarSide)(firstEar), hiList[0]);
                    _pairedHis.SetHi((EnumEarSide)(secondEar), hiList[1]);
                }
            }

            return EnumBlePairingStatus.HiValidationSuccess;
        }

        /// <summary>
        /// Returns true, meaning the config path must run, when there is no saved config, either
        /// stored CRC is 0, any read or parse throws, or the live CRC of a connected side differs
        /// from the stored one.
        /// </summary>
        private async Task<bool> CheckCrc()
        {
            var crcChangeStatus = false;

            var savedConfigFile = _configFileManager.GetConfigFile();
            if (null == savedConfigFile)
            {
                return true;
            }
            var oldCrcLeft = savedConfigFile.CrcLeft;
            var oldCrcRight = savedConfigFile.CrcRight;
            // A zero stored CRC on either side forces a full reload without reading any device.
            if (0 == oldCrcLeft || 0 == oldCrcRight)
            {
                return true;
            }

            int newCrcLeft = 0, newCrcRight = 0;
            var leftHi = _pairedHis.LeftHi;
            var rightHi = _pairedHis.RightHi;
            try
            {
                    if (null != leftHi)
                    {
                        var hiService = await _bleAdapter.GetService(leftHi, Configuration.Services.TaltalinHi);
                        var crcCharacteristic = await _bleAdapter.GetCharacteristic(hiService, "8B823656-0F0C-40BB-B422-3770FA72A864");
                        byte[] crcCharacteristicValue = await _bleAdapter.Read(crcCharacteristic);
                        newCrcLeft = _bleAnswerParser.Parse("8B823656-0F0C-40BB-B422-3770FA72A864", crcCharacteristicValue);
                    }

                    if (null != rightHi)
                    {
                        var hiService = await _bleAdapter.GetService(rightHi, Configuration.Services.TaltalinHi);
                        var crcCharacteristic = await _bleAdapter.GetCharacteristic(hiService, "8B823656-0F0C-40BB-B422-3770FA72A864");
                        byte[] crcCharacteristicValue = await _bleAdapter.Read(crcCharacteristic);
                        newCrcRight = _bleAnswerParser.Parse("8B823656-0F0C-40BB-B422-3770FA72A864", crcCharacteristicValue);
                    }

                    // Only sides present in PairedHis are compared. For example, stored left 6699
                    // and live left 6699 with no right device returns false, so the stored config
                    // is reused.
                    if (null != leftHi)
                    {
                        if (oldCrcLeft != newCrcLeft)
                        {
                            crcChangeStatus = true;
                        }
                    }
                    if (null != rightHi)
                    {
                        if (oldCrcRight != newCrcRight)
                        {
                            crcChangeStatus = true;
                        }
                    }
            }
            catch (BluetoothLeException)
            {
                _logger.Log(LogTag, "BluetoothLeException occured in CheckCrc()");
                return true;
            }
            catch (AnswerParserException)
            {
                _logger.Log(LogTag, "AnswerParserException occured in CheckCrc()");
                return true;
            }

            return crcChangeStatus;
        }

        /// <summary>
        /// Builds a side-to-config dictionary for the sides present in PairedHis. Any exception for
        /// one side is logged and leaves that side out.
        /// </summary>
        private async Task<IDictionary<EnumEarSide, ConfigFile>> GetConfigFiles()
        {
            IDictionary<EnumEarSide, ConfigFile> configFilesDictionary = new Dictionary<EnumEarSide, ConfigFile>();

            var leftHi = _pairedHis.LeftHi;
            var rightHi = _pairedHis.RightHi;

            if (null != leftHi)
            {
                try
                {
                    var configFile = await _dataFetchingService.ReadConfigFile(leftHi);
                    configFilesDictionary.Add(EnumEarSide.Left, configFile);
                }
                catch (Exception e)
                {
                    _logger.Log(LogTag, "Exception occured in GetConfigFiles() for LeftHi = " + e.Message + e.StackTrace);
                }
            }

            if (null != rightHi)
            {
                try
                {
                    var configFile = await _dataFetchingService.ReadConfigFile(rightHi);
                    configFilesDictionary.Add(EnumEarSide.Right, configFile);
                }
                catch (Exception e)
                {
                    _logger.Log(LogTag, "Exception occured in GetConfigFiles() for rightHi = " + e.Message + e.StackTrace);
                }
            }

            return configFilesDictionary;
        }

        /// <summary>
        /// For a Neutral app, a config with NeutralBrandFlag set gives BrandAuthenticationNeutralHi
        /// and any other gives success. For a branded app, the config's BrandCode, cast to
        /// EnumBrand, must equal AppBrand; anything else stays BrandAuthenticationFailed.
        /// </summary>
        private EnumBlePairingStatus AuthenticateBrand(ConfigFile configFile)
        {
            var authenticateBrand = EnumBlePairingStatus.BrandAuthenticationFailed;
            if (EnumBrand.Neutral == _configurationManager.AppBrand)
            {
                authenticateBrand = configFile.NeutralBrandFlag ? EnumBlePairingStatus.BrandAuthenticationNeutralHi : EnumBlePairingStatus.BrandAuthenticationSuccess;
            }
            else if (_configurationManager.AppBrand == (EnumBrand)configFile.BrandCode)
            {
                authenticateBrand = EnumBlePairingStatus.BrandAuthenticationSuccess;
            }

            return authenticateBrand;
        }

        /// <summary>
        /// Reads the active program info characteristic and returns its ArcAddress. A null device
        /// or a BluetoothLeException gives 0, which callers treat as having no address. Other
        /// exceptions propagate.
        /// </summary>
        private async Task<int> GetAcousticAddress(IDevice hi)
        {
            try
            {
                if (null != hi)
                {
                    var hiService = await _bleAdapter.GetService(hi, Configuration.Services.TaltalinHi);
                    var activeProgramCharacteristic = await _bleAdapter.GetCharacteristic(hiService, Configuration.TaltalinHiService.ActiveProgramInfo);
                    byte[] activeProgramCharacteristicValue = await _bleAdapter.Read(activeProgramCharacteristic);
                    return ((ActiveProgramInfo)_bleAnswerParser.Parse(Configuration.TaltalinHiService.ActiveProgramInfo, activeProgramCharacteristicValue)).Arc.ArcAddress;
                }
            }
            catch (BluetoothLeException e)
            {
                _logger.File(LogTag, e.Message + e.StackTrace);
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// ARC must be enabled in the config. The firmware prefix then selects the path: "6." or
        /// "7." such as "6.2.1" uses the Fw6 path, "5." uses Fw5, and any other revision fails.
        /// </summary>
        private async Task<EnumBlePairingStatus> PerformAcousticPairing(ConfigFile configFile)
        {
            if (!configFile.ArcEnabled)
            {
                return EnumBlePairingStatus.AcousticPairingFailed;
            }

            if (_deviceInformationManager.FirmwareRevision.StartsWith("6.")
                || _deviceInformationManager.FirmwareRevision.StartsWith("7."))
            {
                return await PerformAcousticPairingD10Fw6(configFile);
            }
            else if (_deviceInformationManager.FirmwareRevision.StartsWith("5."))
            {
                return PerformAcousticPairingD10Fw5(configFile);
            }

            return EnumBlePairingStatus.AcousticPairingFailed;
        }

        /// <summary>
        /// Reuses addresses the devices already report, or draws new ones. Any exception, including
        /// from GetAcousticAddress, becomes AcousticPairingFailed.
        /// </summary>
        private async Task<EnumBlePairingStatus> PerformAcousticPairingD10Fw6(ConfigFile configFile)
        {
            try
            {
                var acousticPairingStatus = EnumBlePairingStatus.AcousticPairingFailed;

                byte acousticAddressLeft = 0;
                byte acousticAddressRight = 0;

                // Both reads happen before the null checks. GetAcousticAddress returns 0 for a
                // missing side, and the int result is cast to byte.
                byte leftHiAcousticAddressTemp = (byte)await GetAcousticAddress(_pairedHis.LeftHi);
                byte rightHiAcousticAddressTemp = (byte)await GetAcousticAddress(_pairedHis.RightHi);

                // With two devices, a zero or shared address on either side discards both. For
                // example, left 12 and right 12 become 0 and 0, so both sides draw fresh
                // addresses.
                if (null != _pairedHis.LeftHi && null != _pairedHis.RightHi)
                {
                    if (0 == leftHiAcousticAddressTemp || 0 == rightHiAcousticAddressTemp || leftHiAcousticAddressTemp == rightHiAcousticAddressTemp)
                    {
                        leftHiAcousticAddressTemp = 0;
                        rightHiAcousticAddressTemp = 0;
                    }
                }

                if (null != _pairedHis.LeftHi)
                {
                    if (0 == leftHiAcousticAddressTemp)
                    {
                        // Draws until the address is nonzero and differs from the right address.
                        // The right address is still 0 at this point, so only nonzero is enforced
                        // for the left side.
                        do
                        {
                            acousticAddressLeft = _acousticPairingManager.GetPairingAddress();
                        }
                        while (0 == acousticAddressLeft || acousticAddressLeft == acousticAddressRight);

                        // With pairing over RF disabled, no command is sent and nothing is saved
                        // for this side, and the status stays as it was.
                        if (!configFile.ArcPairingOverRfDisabled)
                        {
                            _bleDeviceAccess.SendAcousticPairingCommand(acousticAddressLeft, EnumEarSide.Left);
                            SaveAcousticAddressForEarSide(acousticAddressLeft, EnumEarSide.Left);
                            _configurationManager.IsAcousticPairingDone = true;
                            acousticPairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                        }
                    }
                    else
                    {
                        // A nonzero address already on the device is saved, in branded form,
                        // without sending a command.
                        SaveAcousticAddressForEarSide(leftHiAcousticAddressTemp, EnumEarSide.Left);
                        _configurationManager.IsAcousticPairingDone = true;
                        acousticPairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                    }
                }

                if (null != _pairedHis.RightHi)
                {
                    if (0 == rightHiAcousticAddressTemp)
                    {
                        // The right address must differ from the left one chosen above. That value
                        // is 0 when the left side was absent or reused its own address.
                        do
                        {
                            acousticAddressRight = _acousticPairingManager.GetPairingAddress();
                        }
                        while (0 == acousticAddressRight || acousticAddressRight == acousticAddressLeft);

                        if (!configFile.ArcPairingOverRfDisabled)
                        {
                            _bleDeviceAccess.SendAcousticPairingCommand(acousticAddressRight, EnumEarSide.Right);
                            SaveAcousticAddressForEarSide(acousticAddressRight, EnumEarSide.Right);
                            _configurationManager.IsAcousticPairingDone = true;
                            acousticPairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                        }
                    }
                    else
                    {
                        SaveAcousticAddressForEarSide(rightHiAcousticAddressTemp, EnumEarSide.Right);
                        _configurationManager.IsAcousticPairingDone = true;
                        acousticPairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                    }
                }

                // Once any side sets success it is never reset. The method therefore reports
                // success if at least one side saved an address.
                return acousticPairingStatus;
            }
            catch (Exception)
            {
                return EnumBlePairingStatus.AcousticPairingFailed;
            }
        }

        /// <summary>
        /// Converts the address with GetBrandedPairingAddress and stores that branded value in the
        /// shared pairing channel and in the configuration manager. Both writes both config
        /// addresses; any other side updates only the channel.
        /// </summary>
        private void SaveAcousticAddressForEarSide(byte address, EnumEarSide earSide)
        {
            var branadedAcousticAddress = _bleUtilities.GetBrandedPairingAddress(address);
            _sharedPairingChannel.SavePairingId(branadedAcousticAddress, earSide);

            if (EnumEarSide.Left == earSide)
            {
                _configurationManager.AcousticAddressLeft = branadedAcousticAddress;
            }
            else if (EnumEarSide.Right == earSide)
            {
                _configurationManager.AcousticAddressRight = branadedAcousticAddress;
            }
            else if (EnumEarSide.Both == earSide)
            {
                _configurationManager.AcousticAddressLeft = branadedAcousticAddress;
                _configurationManager.AcousticAddressRight = branadedAcousticAddress;
            }
        }

        /// <summary>
        /// Processes left then right. A left failure returns at once, and otherwise the right
        /// result decides the final status.
        /// </summary>
        private EnumBlePairingStatus PerformAcousticPairingD10Fw5(ConfigFile configFile)
        {
            var pairingStatus = EnumBlePairingStatus.AcousticPairingFailed;

            var leftHi = _pairedHis.GetHi(EnumEarSide.Left);
            if (null != leftHi)
            {
                pairingStatus = UpdateHiAcousticAddress(configFile, leftHi, EnumEarSide.Left, out _leftAcousticAddress);
                if (EnumBlePairingStatus.AcousticPairingFailed == pairingStatus)
                {
                    return pairingStatus;
                }
            }

            var rightHi = _pairedHis.GetHi(EnumEarSide.Right);
            if (null != rightHi)
            {
                pairingStatus = UpdateHiAcousticAddress(configFile, rightHi, EnumEarSide.Right, out _rightAcousticAddress);
            }

            // On success both config addresses are written from the fields, unbranded. A side not
            // processed in this run contributes whatever its field last held.
            if (EnumBlePairingStatus.AcousticPairingFailed != pairingStatus)
            {
                _configurationManager.AcousticAddressLeft = _leftAcousticAddress;
                _configurationManager.AcousticAddressRight = _rightAcousticAddress;
                _configurationManager.IsAcousticPairingDone = true;
            }

            return pairingStatus;
        }

        /// <summary>
        /// Decides the address for one side from the shared pairing channel. The out value is the
        /// address that was used, or 0 for a null device. The local acousticAddress starts at 0,
        /// which drives the branch taken below.
        /// </summary>
        private EnumBlePairingStatus UpdateHiAcousticAddress(ConfigFile configFile, IDevice device, EnumEarSide earside, out byte acousticAddressSet)
        {
            var pairingStatus = EnumBlePairingStatus.AcousticPairingFailed;

            byte acousticAddress = 0;

            if (null != device)
            {
                // When an id is already stored for this side, it is compared with the local value
                // of 0.
                if (_sharedPairingChannel.IsPairingIdExists(earside))
                {
                    byte acousticAddressTemp = _sharedPairingChannel.GetPairingId(earside);

                    // A stored id of 0 gives success even when sending is disabled; otherwise 0 is
                    // sent as the address.
                    if (acousticAddress == acousticAddressTemp)
                    {
                        pairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                        if (!configFile.ArcPairingOverRfDisabled)
                        {
                            _bleDeviceAccess.SendAcousticPairingCommand(acousticAddress, earside);
                            pairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                        }
                    }
                    else
                    {
                        if (acousticAddress != acousticAddressTemp)
                        {
                            if (0 != acousticAddress)
                            {
                                _sharedPairingChannel.SavePairingId(acousticAddress, earside);
                                if (!configFile.ArcPairingOverRfDisabled)
                                {
                                    _bleDeviceAccess.SendAcousticPairingCommand(acousticAddress, earside);
                                    pairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                                }
                            }
                            else
                            {
                                // A nonzero stored id is adopted and resent, and success is
                                // reported only when sending over RF is enabled.
                                acousticAddress = acousticAddressTemp;
                                if (!configFile.ArcPairingOverRfDisabled)
                                {
                                    _bleDeviceAccess.SendAcousticPairingCommand(acousticAddress, earside);
                                    pairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (0 != acousticAddress)
                    {
                        _sharedPairingChannel.SavePairingId(acousticAddress, earside);
                        if (!configFile.ArcPairingOverRfDisabled)
                        {
                            _bleDeviceAccess.SendAcousticPairingCommand(acousticAddress, earside);
                            pairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                        }
                    }
                    else
                    {
                        // With no stored id, draws addresses and writes each into this side's
                        // field until the left and right fields differ. For example, with left
                        // already 7, a draw of 7 repeats and a draw of 9 stops.
                        do
                        {
                            acousticAddress = _acousticPairingManager.GetPairingAddress();

                            if (earside == EnumEarSide.Left)
                            {
                                _leftAcousticAddress = acousticAddress;
                            }
                            else if (earside == EnumEarSide.Right)
                            {
                                _rightAcousticAddress = acousticAddress;
                            }
                        }
                        while (_rightAcousticAddress == _leftAcousticAddress);

                        // The chosen address is stored in the channel unbranded, unlike the Fw6
                        // path.
                        _sharedPairingChannel.SavePairingId(acousticAddress, earside);

                        if (!configFile.ArcPairingOverRfDisabled)
                        {
                            _bleDeviceAccess.SendAcousticPairingCommand(acousticAddress, earside);
                            pairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                        }
                    }
                }
            }

            // The out value overwrites the field the caller passed in with the address actually
            // chosen.
            acousticAddressSet = acousticAddress;
            return pairingStatus;
        }

        /// <summary>
        /// The number of config files must equal the number of devices in PairedHis. A single
        /// device is valid if it is a CROS receiver on its side or not binaural-fitted. Two devices
        /// are valid only if both are binaural-fitted.
        /// </summary>
        private EnumBlePairingStatus ValidateConfigFiles(IDictionary<EnumEarSide, ConfigFile> configFile)
        {
            var configFileValidationStatus = EnumBlePairingStatus.ConfigFileIsValid;
            if (_pairedHis.GetList().Count != configFile.Count)
            {
                return EnumBlePairingStatus.ConfigFileIsInValid;
            }

            ConfigFile configFileLeft;
            configFile.TryGetValue(EnumEarSide.Left, out configFileLeft);
            ConfigFile configFileRight;
            configFile.TryGetValue(EnumEarSide.Right, out configFileRight);

            // For example, one left device whose config is binaural-fitted and has no left CROS
            // program gives ConfigFileIsInValid.
            if (1 == _pairedHis.GetList().Count)
            {
                if (null != configFileLeft)
                {
                    if (IsCrosReceiverDevice(configFileLeft, EnumEarSide.Left))
                    {
                        return EnumBlePairingStatus.ConfigFileIsValid;
                    }
                    else if (configFileLeft.BinuaralFitted)
                    {
                        return EnumBlePairingStatus.ConfigFileIsInValid;
                    }
                    return EnumBlePairingStatus.ConfigFileIsValid;
                }
                else if(null != configFileRight)
                {
                    if (IsCrosReceiverDevice(configFileRight, EnumEarSide.Right))
                    {
                        return EnumBlePairingStatus.ConfigFileIsValid;
                    }
                    else if (configFileRight.BinuaralFitted)
                    {
                        return EnumBlePairingStatus.ConfigFileIsInValid;
                    }
                    return EnumBlePairingStatus.ConfigFileIsValid;
                }
            }
            else if (2 == _pairedHis.GetList().Count)
            {
                if (null != configFileLeft && null != configFileRight)
                {
                    if (!configFileLeft.BinuaralFitted || !configFileRight.BinuaralFitted)
                    {
                        return EnumBlePairingStatus.ConfigFileIsInValid;
                    }
                }
            }

            return configFileValidationStatus;
        }

        /// <summary>
        /// True when any program enables CROS for the selected side. Any side other than Left is
        /// checked against CrosEnabledRight. An empty program list gives false.
        /// </summary>
        private bool IsCrosReceiverDevice(ConfigFile configFile,EnumEarSide selectedSide)
        {
            foreach (var program in configFile.ProgramList)
            {
                if (EnumEarSide.Left == selectedSide)
                {
                    if (program.CrosEnabledLeft)
                    {
                        return true;
                    }
                }
                else
                {
                    if (program.CrosEnabledRight)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Compares each side's live CRC with the matching config file's CRC. Any mismatch, or any
        /// read or parse failure, marks the result CrcAuthenticationFailed, and later sides cannot
        /// reset it to success.
        /// </summary>
        private async Task<EnumBlePairingStatus> AuthenticateConfigFiles(IDictionary<EnumEarSide, ConfigFile> configFile)
        {
            var crcChangeStatus = EnumBlePairingStatus.CrcAuthenticationSuccess;

            ConfigFile leftConfig;
            configFile.TryGetValue(EnumEarSide.Left, out leftConfig);

            ConfigFile rightConfig;
            configFile.TryGetValue(EnumEarSide.Right, out rightConfig);

            var leftHi = _pairedHis.LeftHi;
            var rightHi = _pairedHis.RightHi;

            if (null != leftHi && null != leftConfig)
            {
                try
                {
                    var hiService = await _bleAdapter.GetService(leftHi, Configuration.Services.TaltalinHi);
                    var crcCharacteristic = await _bleAdapter.GetCharacteristic(hiService, "8B823656-0F0C-40BB-B422-3770FA72A864");
                    byte[] crcCharacteristicValue = await _bleAdapter.Read(crcCharacteristic);
                    int crcLeft = _bleAnswerParser.Parse("8B823656-0F0C-40BB-B422-3770FA72A864", crcCharacteristicValue);

                    if (crcLeft != leftConfig.CrcLeft)
                    {
                        crcChangeStatus = EnumBlePairingStatus.CrcAuthenticationFailed;
                    }
                }
                catch (BluetoothLeException bleex)
                {
                    crcChangeStatus = EnumBlePairingStatus.CrcAuthenticationFailed; 

                    _logger.Log(LogTag, "BluetoothLeException occured in AuthenticateConfigFiles() = " + bleex.Message + bleex.StackTrace);
                }
                catch (AnswerParserException answerparser)
                {
                    crcChangeStatus = EnumBlePairingStatus.CrcAuthenticationFailed; 

                    _logger.Log(LogTag, "AnswerParserException occured in AuthenticateConfigFiles()" + answerparser.Message + answerparser.StackTrace);
                }
            }

            if (null != rightHi && null != rightConfig)
            {
                try
                {
                    var hiService = await _bleAdapter.GetService(rightHi, Configuration.Services.TaltalinHi);
                    var crcCharacteristic = await _bleAdapter.GetCharacteristic(hiService, "8B823656-0F0C-40BB-B422-3770FA72A864");
                    byte[] crcCharacteristicValue = await _bleAdapter.Read(crcCharacteristic);
                    int crcRight = _bleAnswerParser.Parse("8B823656-0F0C-40BB-B422-3770FA72A864", crcCharacteristicValue);

                    if (crcRight != rightConfig.CrcRight)
                    {
                        crcChangeStatus = EnumBlePairingStatus.CrcAuthenticationFailed;
                    }
                }
                catch (BluetoothLeException bleex)
                {
                    crcChangeStatus = EnumBlePairingStatus.CrcAuthenticationFailed; 
                    
                    _logger.Log(LogTag, "BluetoothLeException occured in AuthenticateConfigFiles() = " + bleex.Message + bleex.StackTrace);
                }
                catch (AnswerParserException answerparser)
                {
                    crcChangeStatus = EnumBlePairingStatus.CrcAuthenticationFailed; 

                    _logger.Log(LogTag, "AnswerParserException occured in AuthenticateConfigFiles()" + answerparser.Message + answerparser.StackTrace);
                }
            }

            return crcChangeStatus;
        }

        /// <summary>
        /// Checks only the first device in the list. A null first entry fails.
        /// </summary>
        private async Task<EnumBlePairingStatus> ValidateFirmwareVersion(IList<IDevice> hiList)
        {
            var hi = hiList[0];
            if (null != hi)
            {
                try
                {
                    var hiService = await _bleAdapter.GetService(hi, "0000180A-0000-1000-8000-00805F9B34FB");
                    var firmwareRevisionCharacteristic = await _bleAdapter.GetCharacteristic(hiService, "00002A26-0000-1000-8000-00805F9B34FB");
                    byte[] firmwareRevisionCharacteristicValue = await _bleAdapter.Read(firmwareRevisionCharacteristic);

                    string firmwareRevision = _bleAnswerParser.Parse("00002A26-0000-1000-8000-00805F9B34FB", firmwareRevisionCharacteristicValue);

                    // Compares against RF addresses saved by an earlier pairing, since
                    // SaveRfAddress runs later. A known device must report the stored revision;
                    // for example, stored "6.1" and reported "6.2" give FirmwareValidationFailed.
                    if (hi.Id.ToString().Equals(_configurationManager.RfAddressLeft) || hi.Id.ToString().Equals(_configurationManager.RfAddressRight))
                    {
                        if (!firmwareRevision.Equals(_deviceInformationManager.FirmwareRevision))
                        {
                            return EnumBlePairingStatus.FirmwareValidationFailed;
                        }
                    }
                    
                    // A matching or unknown device sets the revision in both places. The later
                    // branching on firmware version relies on this value.
                    Configuration.HiInformation.FirmwareVersion = _deviceInformationManager.FirmwareRevision = firmwareRevision;
                    
                    return EnumBlePairingStatus.FirmwareValidationSuccess;
                }
                catch (BluetoothLeException ex)
                {
                    _logger.Log(LogTag, "BluetoothLeException occured in SaveDeviceInformation() = " + ex.Message + ex.StackTrace);
                    return EnumBlePairingStatus.FirmwareValidationFailed;
                }
                catch (AnswerParserException ex)
                {
                    _logger.Log(LogTag, "AnswerParserException occured in SaveDeviceInformation() = " + ex.Message + ex.StackTrace);
                    return EnumBlePairingStatus.FirmwareValidationFailed;
                }
            }
            else
            {
                return EnumBlePairingStatus.FirmwareValidationFailed;
            }
        }

        /// <summary>
        /// Reads device information from the first device only. Service and characteristic lookups
        /// are outside the try, so their failures escape to PairingTask as PairingFailed.
        /// </summary>
        private async Task SaveDeviceInformation(IList<IDevice> hiList)
        {
            var hi = hiList[0];
            if (null != hi)
            {
                var hiService = await _bleAdapter.GetService(hi, "0000180A-0000-1000-8000-00805F9B34FB");
                var charManufacturerName = await _bleAdapter.GetCharacteristic(hiService, "00002A29-0000-1000-8000-00805F9B34FB");
                var charHardwareRevision = await _bleAdapter.GetCharacteristic(hiService, "00002A27-0000-1000-8000-00805F9B34FB");
                var charSoftwarewareRevision = await _bleAdapter.GetCharacteristic(hiService, "00002A28-0000-1000-8000-00805F9B34FB");
                var charSerialNumber = await _bleAdapter.GetCharacteristic(hiService, "00002A25-0000-1000-8000-00805F9B34FB");

                // Reads run in sequence. The first read or parse failure is logged and skips the
                // rest, including the model numbers, and the fields already set keep their new
                // values.
                try
                {
                    byte[] charManufacturerNameValue = await _bleAdapter.Read(charManufacturerName);
                    _deviceInformationManager.ManufacturerName = _bleAnswerParser.Parse("00002A29-0000-1000-8000-00805F9B34FB", charManufacturerNameValue);

                    byte[] charHadrwareRevisionValue = await _bleAdapter.Read(charHardwareRevision);
                    _deviceInformationManager.HardwareRevision = _bleAnswerParser.Parse("00002A27-0000-1000-8000-00805F9B34FB", charHadrwareRevisionValue);

                    byte[] charSofwarewareRevisionValue = await _bleAdapter.Read(charSoftwarewareRevision);
                    _deviceInformationManager.SoftwareRevision = _bleAnswerParser.Parse("00002A28-0000-1000-8000-00805F9B34FB", charSofwarewareRevisionValue);

                    byte[] charSerialNumberValue = await _bleAdapter.Read(charSerialNumber);
                    _deviceInformationManager.SerialNumber = _bleAnswerParser.Parse("00002A25-0000-1000-8000-00805F9B34FB", charSerialNumberValue);

                    await UpdateModelNumberString();
                }
                catch (BluetoothLeException bleex)
                {
                    _logger.Log(LogTag, "BluetoothLeException occured in SaveDeviceInformation() = " + bleex.Message + bleex.StackTrace);
                }
                catch (AnswerParserException answerparser)
                {
                    _logger.Log(LogTag, "AnswerParserException occured in SaveDeviceInformation() = " + answerparser.Message + answerparser.StackTrace);
                }
            }
        }

        /// <summary>
        /// Replaces the stored config file and program list with the merged ones, deleting before
        /// saving. It then records which sides are paired. When neither side is present, side and
        /// binaural flags keep their old values.
        /// </summary>
        private void SavePairingStatus(ConfigFile configFile)
        {
            _configFileManager.DeleteConfigFile();
            _programManager.DeleteAllPrograms();

            _configFileManager.SaveConfigFile(configFile);
            _programManager.SavePrograms(configFile.ProgramList);

            var leftHi = _pairedHis.LeftHi;
            var rightHi = _pairedHis.RightHi;

            if (null != leftHi && null != rightHi)
            {
                _configurationManager.IsBinuaralPairing = true;
                _configurationManager.PairedHiSide = EnumEarSide.Both;
            }
            else if (null != leftHi)
            {
                _configurationManager.IsBinuaralPairing = false;
                _configurationManager.PairedHiSide = EnumEarSide.Left;
            }
            else if (null != rightHi)
            {
                _configurationManager.IsBinuaralPairing = false;
                _configurationManager.PairedHiSide = EnumEarSide.Right;
            }

            // Set whenever this method runs, regardless of which sides were present.
            _configurationManager.IsRfPairingDone = true;
        }

        /// <summary>
        /// Writes only the sides present in PairedHis. An absent side keeps its previously stored
        /// RF address, which ValidateFirmwareVersion will compare against on the next run.
        /// </summary>
        private void SaveRfAddress()
        {
            var leftHi = _pairedHis.LeftHi;
            var rightHi = _pairedHis.RightHi;

            if (null != leftHi && null != rightHi)
            {
                _configurationManager.RfAddressLeft = leftHi.Id.ToString();
                _configurationManager.RfAddressRight = rightHi.Id.ToString();
            }
            else if (null != leftHi)
            {
                _configurationManager.RfAddressLeft = leftHi.Id.ToString();
            }
            else if (null != rightHi)
            {
                _configurationManager.RfAddressRight = rightHi.Id.ToString();
            }
        }

        /// <summary>
        /// Only for firmware "6." or "7.". Uses the stored config file, which is the one saved by
        /// this run on the changed-CRC path and the earlier one otherwise.
        /// </summary>
        private void KeepRfAlive()
        {
            if (_deviceInformationManager.FirmwareRevision.StartsWith("6.") || _deviceInformationManager.FirmwareRevision.StartsWith("7."))
            {
                var configFile = _configFileManager.GetConfigFile();
                // The keep-alive command with value 1 is sent when either feature is present in
                // the config and enabled in configuration. Otherwise nothing is sent.
                if ((configFile.Fb4H && _configurationManager.IsFitBitZoneEnabled) || (configFile.Aad && _configurationManager.IsAadEnabled))
                {
                    int isKeepAliveOn = 1;
                    _bleDeviceAccess.SendRfKeepAliveCommand((byte)isKeepAliveOn);
                }
            }
        }
    }
    #endregion
}
