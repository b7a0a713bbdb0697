/*
 * Runs the pairing sequence over BLE against two MockDevice objects built from freshly loaded mock
 * data, and undoes it in Unpair. Pair connects each device, then runs PairMethod on a long-running
 * task raced against a 45-second delay. PairMethod validates ear sides, checks CRCs, reads and
 * merges config files, authenticates the brand, performs acoustic pairing, registers notifications
 * and persists configuration. Fields carry the state these steps share: _hiList, the _pairedHis
 * side slots, the cancellation token, the in-progress and connection-registration flags, and the
 * two acoustic address bytes of the firmware-5 path. Each step reports an EnumBlePairingStatus,
 * and the first non-success status ends the sequence.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Acoustic.Core.BusinessLayer.AcousticInterface;
using Autofac;
using BluetoothLE.Core.BusinessLayer.AnswerParser;
using BluetoothLE.Core.BusinessLayer.BondedDevices;
using BluetoothLE.Core.BusinessLayer.Communication;
using BluetoothLE.Core.BusinessLayer.Configuration;
using BluetoothLE.Core.BusinessLayer.DataFetchingService;
using BluetoothLE.Core.BusinessLayer.DBManager;
using BluetoothLE.Core.BusinessLayer.DeviceAccess;
using BluetoothLE.Core.BusinessLayer.Manager;
using BluetoothLE.Core.BusinessLayer.PairingManager;
using BluetoothLE.Core.BusinessLayer.Utilities;
using BluetoothLE.Core.DeviceMock.Device;
using BluetoothLE.Core.DeviceMock.Manager;
using Foundation.Core.BusinessLayer.AnswerParser;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Manager;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using EnumPlatform = Foundation.Core.BusinessLayer.Configuration.EnumPlatform;

namespace BluetoothLE.Core.DeviceMock
{
    /// <summary>
    /// Implements IBlePairingManager. The constructor supplies every collaborator except the
    /// connection manager and the AAD manager, which ResolveContainerObjects pulls from the Autofac
    /// container on the first Pair or Unpair call.
    /// </summary>
    public class BlePairingManagerMock : IBlePairingManager
    {
        /// <summary>
        /// Passed to ConnectWithTimeout for each device in Pair. A connect that throws, including
        /// by cancellation, makes Pair return HiConnectFailed without trying the remaining devices.
        /// </summary>
        private const int ConnectionTimeout = 5000;
        private const string LogTag = "BlePairingManager";
        /// <summary>
        /// Counted in seconds, because Pair builds TimeSpan(0, 0, PairingTimeOut). If PairingTask
        /// has not finished inside this window, Pair reports PairingTimeOut.
        /// </summary>
        private const int PairingTimeOut = 45;
        private readonly IAcousticPairingManager _acousticPairingManager;
        private readonly IActiveProgramInfoManager _activeProgramInfoManager;
        private readonly IBleAdapter _bleAdapter;
        private readonly IBleAnswerParser _bleAnswerParser;
        private readonly IBleDeviceAccess _bleDeviceAccess;
        private readonly IBleNotificationManager _bleNotificationManager;
        private readonly IBondingService _bondingService;
        private readonly IConfigFileManager _configFileManager;
        private readonly ConfigRegisterParserFactory _configRegisterParserFactory;
        private readonly IFoundationConfigurationManager _configurationManager;
        private readonly IDataFetchingService _dataFetchingService;
        private readonly IDeviceInformationManager _deviceInformationManager;
        private readonly Foundation.Core.BusinessLayer.Logger.ILogger _logger;
        private readonly PairedHis _pairedHis;
        private readonly IProgramManager _programManager;
        private readonly ISharedPairingChannel _sharedPairingChannel;
        /// <summary>
        /// _aadManager and _bleConnectionManager are not constructor-injected. They stay null until
        /// ResolveContainerObjects runs, so both public entry points call it before using them.
        /// </summary>
        private IAadManager _aadManager;
        private IBleConnectionManager _bleConnectionManager;
        private readonly IBatteryStatusManager _batteryStatusManager;
        private readonly BleUtilities _bleUtilities;
        /// <summary>
        /// Devices being paired. MockDevices rebuilds the list on each Pair call, and its first
        /// element is the device SaveFirmwareVersion and SaveDeviceInformation read from.
        /// </summary>
        private IList<IDevice> _hiList;
        /// <summary>
        /// Token of the current pairing attempt. Pair creates it before starting PairingTask, and
        /// PairMethod copies it at entry and checks it between steps.
        /// </summary>
        private CancellationToken _cancellationToken;
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Keeps RegisterConnectionChanges from running more than once. Unpair clears it so the
        /// next successful pairing registers again.
        /// </summary>
        private bool _isConnectionChangeRegistered;
        /// <summary>
        /// Reentry guard: a Pair call that finds it set returns PairingInProgress instead of
        /// connecting and pairing again.
        /// </summary>
        private bool _isPairingInProgress;
        /// <summary>
        /// Used only by the firmware-5 acoustic path. UpdateHiAcousticAddress fills these per side,
        /// and PerformAcousticPairingD10Fw5 copies both into the configuration when it does not
        /// fail.
        /// </summary>
        private byte _leftAcousticAddress;
        private byte _rightAcousticAddress;
        /// <summary>
        /// Source of the data each MockDevice is built from. Pair reloads it at the start of every
        /// call, before the device list is rebuilt.
        /// </summary>
        private IMockDataManager _mockDataManager;

        public BlePairingManagerMock(IBleAdapter bleAdapter,
            IFoundationConfigurationManager configManager, IBleAnswerParser answerParser,
            IAcousticPairingManager acousticPairingManager,
            IDeviceInformationManager devInfoManager, IDataFetchingService dataFetchingService,
            IConfigFileManager configFileManager, IProgramManager programManager,
            PairedHis pairedHis, IBleNotificationManager notificationManager,
            IActiveProgramInfoManager activeProgramInfoManager, Foundation.Core.BusinessLayer.Logger.ILogger logger,
            IBondingService bondingService, ISharedPairingChannel sharedPairingChannel,
            IBleDeviceAccess deviceAccess, ConfigRegisterParserFactory configRegisterParserFactory, IBatteryStatusManager batteryStatusManager, BleUtilities bleUtilities, IMockDataManager mockDataManager)
        {
            _bleAdapter = bleAdapter;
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
            this._mockDataManager = mockDataManager;
            _hiList = new List<IDevice>();
        }

        /// <summary>
        /// Clears the list before adding, so repeated Pair calls never accumulate devices. The left
        /// device is added first and therefore becomes _hiList[0].
        /// </summary>
        private void MockDevices()
        {
            _hiList.Clear();
            MockLeftDevice();
            MockRightDevice();
        }

        private void MockRightDevice()
        {
            // The Guid is fixed, so this device keeps the same Id on every Pair call, and
            // SaveRfAddress stores the same string for whichever side it is assigned to. The
            // second argument is 1 here and 0 for the left device.
            var mockedDevice = new MockDevice(Guid.Parse("01234567-89AB-CDEF-0123-AAAAAAAAAAAA"), 1, _logger, _mockDataManager.MockData);
            _hiList.Add(mockedDevice);
        }

        private void MockLeftDevice()
        {
            var mockedDevice = new MockDevice(Guid.Parse("01234567-89AB-CDEF-0123-BBBBBBBBBBBB"), 0, _logger, _mockDataManager.MockData);
            _hiList.Add(mockedDevice);
        }

        /// <summary>
        /// Mock data is reloaded and the devices are rebuilt before the in-progress check. Each
        /// device is then connected in order, and the pairing work runs on a separate task raced
        /// against a PairingTimeOut-second delay. Every exit path clears _isPairingInProgress
        /// except the PairingInProgress return, which leaves the running attempt's flag as it is.
        /// </summary>
        public async Task<EnumBlePairingStatus> Pair(IList<IDevice> hiList = null)
        {
            _mockDataManager.LoadMockData();
            MockDevices();
            // Must run before PairMethod, which calls RegisterConnectionChanges and StartAad on
            // the objects resolved here.
            ResolveContainerObjects();

            try
            {
                if (!_isPairingInProgress)
                {
                    _isPairingInProgress = true;

                    foreach (IDevice device in _hiList)
                    {
                        try
                        {
                            // Devices are connected one after another. If the first connection
                            // throws, the second device is never attempted.
                            await _bleAdapter.ConnectWithTimeout(device, ConnectionTimeout, true);
                        }
                        catch (TaskCanceledException ex)
                        {
                            _logger.File(LogTag, "Task Cancellation Exception with " + device.Name);
                            _logger.File(LogTag, ex.StackTrace);
                            _isPairingInProgress = false;
                            return EnumBlePairingStatus.HiConnectFailed;
                        }
                        catch (Exception ex)
                        {
                            _logger.File(LogTag, "Unknown exception at auto connect with " + device.Name);
                            _logger.File(LogTag, ex.StackTrace);
                            _isPairingInProgress = false;
                            return EnumBlePairingStatus.HiConnectFailed;
                        }
                    }

                    // Each attempt gets a fresh source. The same token is passed to StartNew and
                    // to the timeout delay, so a single Cancel ends the delay and also signals
                    // PairMethod.
                    _cancellationTokenSource = new CancellationTokenSource();
                    _cancellationToken = _cancellationTokenSource.Token;

                    // LongRunning gives PairingTask its own thread. This matters because
                    // PairingTask blocks on the Result of PairMethod instead of awaiting it.
                    Task<EnumBlePairingStatus> pairingManagerTask = Task.Factory.StartNew<EnumBlePairingStatus>(PairingTask, _cancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Current);

                    // WhenAny returns whichever task finishes first, so reference equality with
                    // pairingManagerTask means pairing beat the delay. For example, a PairMethod
                    // that finishes after 12 seconds wins, while one still running at 45 seconds
                    // loses to the delay.
                    if (pairingManagerTask == await Task.WhenAny(pairingManagerTask, Task.Delay(new TimeSpan(0, 0, PairingTimeOut), _cancellationToken)))
                    {
                        _logger.Log(LogTag, "Pairing task is completed with Result : " + pairingManagerTask.Result);
                        // Cancelling here ends the pending delay, so it does not stay scheduled
                        // after pairing has finished.
                        _cancellationTokenSource.Cancel();
                        _cancellationTokenSource.Dispose();
                        _isPairingInProgress = false;
                        _logger.Log(LogTag, " _isPairingInProgress flag : " + _isPairingInProgress);

                        // The task has already completed, so this await only unwraps the status it
                        // produced.
                        return await pairingManagerTask;
                    }

                    // On timeout, cancellation lets PairMethod return PairingTimeOut at its next
                    // token check, but that background result is not awaited here. The
                    // TimeoutException thrown next is caught below and mapped to PairingTimeOut.
                    _cancellationTokenSource.Cancel();
                    throw new TimeoutException("The operation has timed out.");
                }
                // Reached only while another attempt holds the flag. Nothing is connected or reset
                // on this path.
                _logger.Log(LogTag, "Pairing is already going on");
                return EnumBlePairingStatus.PairingInProgress;
            }
            catch (TimeoutException ex)
            {
                _isPairingInProgress = false;
                _logger.Log(LogTag, " _isPairingInProgress flag : " + _isPairingInProgress);
                _logger.Log(LogTag, "TimeoutException while Pair() = " + ex.Message + " = " + ex.StackTrace);
                return EnumBlePairingStatus.PairingTimeOut;
            }
            catch (Exception ex)
            {
                // Any exception other than a timeout ends the attempt as PairingFailed and
                // releases the guard, so Pair can be called again.
                _isPairingInProgress = false;
                _logger.Log(LogTag, " _isPairingInProgress flag : " + _isPairingInProgress);
                _logger.Log(LogTag, "Exception while Pair() = " + ex.Message + " = " + ex.StackTrace);
                return EnumBlePairingStatus.PairingFailed;
            }
        }

        /// <summary>
        /// Runs on the long-running thread started by Pair. Blocking on Result rethrows a
        /// PairMethod failure wrapped in an AggregateException. The catch turns that into
        /// PairingFailed, so Pair always receives a status rather than a faulted task.
        /// </summary>
        private EnumBlePairingStatus PairingTask()
        {
            try
            {
                Task<EnumBlePairingStatus> statusTask = PairMethod();
                _isPairingInProgress = false;
                return statusTask.Result;
            }
            catch (Exception ex)
            {
                _isPairingInProgress = false;
                _logger.File(LogTag, "Exception while PairingTask() =  " + ex.Message + " = " + ex.StackTrace);
                return EnumBlePairingStatus.PairingFailed;
            }
        }


        /// <summary>
        /// Steps run in a fixed order because later steps read what earlier ones store. The
        /// firmware revision selects the config processor, the acoustic-pairing variant and the
        /// keep-alive check. Validation fills the _pairedHis side slots that SaveRfAddress,
        /// CheckCrc, GetConfigFiles and the acoustic paths read. A failing step returns its status
        /// at once, so the later steps, including notification registration and persistence, do not
        /// run.
        /// </summary>
        private async Task<EnumBlePairingStatus> PairMethod()
        {
            // Copied once, so the checks below use this attempt's token even if a later Pair call
            // replaces the field.
            var cancellationToken = _cancellationToken;
            await SaveFirmwareVersion(_hiList);
            // Stays HiValidationFailed when the platform is neither iOS nor Android, so such
            // platforms return just below without pairing.
            EnumBlePairingStatus pairingStatus = EnumBlePairingStatus.HiValidationFailed;
            if (EnumPlatform.IOS == AppData.ApplicationPlatform) // ios
            {
                pairingStatus = await ValidateConnectedHisIos(_hiList);
            }
            else if (AppData.ApplicationPlatform == EnumPlatform.Android) //android
            {
                pairingStatus = await ValidateConnectedHisAndroid(_hiList);
            }

            if (EnumBlePairingStatus.HiValidationSuccess != pairingStatus)
            {
                return pairingStatus;
            }

            // First cancellation checkpoint. A timeout that fires during validation stops the
            // attempt before any RF address or configuration is written.
            if (cancellationToken.IsCancellationRequested)
            {
                return EnumBlePairingStatus.PairingTimeOut;
            }

            // Stored before CheckCrc, so the RF addresses match the side assignment validation
            // just made, whichever CRC branch follows.
            SaveRfAddress();

            //CheckCrcStep
            bool crcChangeStatus = await CheckCrc();

            ConfigFile configFile = null;

            // True means the stored configuration does not match these devices, so config files
            // are read again from the devices. False reuses the stored configuration.
            if (crcChangeStatus)
            {
                //GetConfigFile from Hi
                IDictionary<EnumEarSide, ConfigFile> configFiles = await GetConfigFiles();

                //validate configFiles (BiauraulFittedFlag)
                EnumBlePairingStatus configFilePairingStatus = ValidateConfigFiles(configFiles);
                if (EnumBlePairingStatus.ConfigFileIsValid != configFilePairingStatus)
                {
                    _logger.File(LogTag, "Pairing failed : Please check BinuaralFitted flag and check the number of devices connected to smartphone");
                    return configFilePairingStatus;
                }

                //Authenticate configFile.Crc with HI Crc
                EnumBlePairingStatus crcAuthenticationStatus = await AuthenticateConfigFiles(configFiles);
                if (EnumBlePairingStatus.CrcAuthenticationSuccess != crcAuthenticationStatus)
                {
                    return crcAuthenticationStatus;
                }

                //Merge configFiles
                EnumConfigFileMergeStatus mergeStatus = _configRegisterParserFactory.GetConfigFileProcessor(_deviceInformationManager.FirmwareRevision).MergeConfigFiles(configFiles, out configFile);
                _logger.File(LogTag, "Merged ConfigFile Data : " + configFile);
                if (EnumConfigFileMergeStatus.Success != mergeStatus)
                {
                    return EnumBlePairingStatus.ConfigMergeFailed;
                }

                //AuthenticateBrand
                EnumBlePairingStatus brandAuthenticationStatus = AuthenticateBrand(configFile);

                if (EnumBlePairingStatus.BrandAuthenticationSuccess != brandAuthenticationStatus)
                {
                    return brandAuthenticationStatus;
                }

                //AcousticPairingStep
                EnumBlePairingStatus acousticPairingStatus = await PerformAcousticPairing(configFile);
                if (EnumBlePairingStatus.AcousticPairingSuccess != acousticPairingStatus)
                {
                    return acousticPairingStatus;
                }
            }
            else
            {
                // Stored-configuration path: no config files are read from the devices. configFile
                // stays null unless acoustic pairing is rerun below.
                IList<IDevice> localHiList = _hiList;

                // A stored binaural pairing needs both devices present. With only one device in
                // the list, the stored config does not fit and pairing stops as
                // ConfigFileIsInValid.
                if (EnumEarSide.Binaural == _configurationManager.PairedHiSide && localHiList.Count < 2)
                {
                    return EnumBlePairingStatus.ConfigFileIsInValid;
                }

                // Acoustic pairing is rerun with the stored config file only when both stored
                // acoustic addresses equal 254. Any other values are kept as they are.
                if (254 == _configurationManager.AcousticAddressLeft && 254 == _configurationManager.AcousticAddressRight)
                {
                    configFile = _configFileManager.GetConfigFile();
                    EnumBlePairingStatus acousticPairingStatus = await PerformAcousticPairing(configFile);
                    if (EnumBlePairingStatus.AcousticPairingSuccess != acousticPairingStatus)
                    {
                        return acousticPairingStatus;
                    }
                }
            }

            // Second cancellation checkpoint, placed before notifications are registered and
            // before any pairing state is persisted.
            if (cancellationToken.IsCancellationRequested)
            {
                return EnumBlePairingStatus.PairingTimeOut;
            }

            //RegisterNotifications
            try
            {
                // Any exception here ends pairing as NotificationRegistrationFailed. By this
                // point, acoustic addresses and RF addresses may already have been written to the
                // configuration.
                await _bleNotificationManager.RegisterNotifications(null);
            }
            catch (Exception)
            {
                return EnumBlePairingStatus.NotificationRegistrationFailed;
            }

            try
            {
                // Only BluetoothLeException maps to ActiveProgramInfoReadFailed. Other exceptions
                // propagate to PairingTask, which reports PairingFailed.
                await _activeProgramInfoManager.ReadActiveProgramInfo();
            }
            catch (BluetoothLeException)
            {
                return EnumBlePairingStatus.ActiveProgramInfoReadFailed;
            }

            // StartBondedDiscovery
            // Start bonded hi discovery after CRC is validated and Notifications registered, for storing hi status correctly
            _bondingService.StartBondedDeviceDiscovery();

            //SaveConfigurationData

            _configurationManager.AppMode = EnumAppMode.Foreground;
            // The config file, programs, paired side and device information are persisted only
            // when fresh config files were read. The stored-configuration branch keeps what was
            // saved earlier.
            if (crcChangeStatus)
            {
                SavePairingStatus(configFile);
                await SaveDeviceInformation(_hiList);
            }

            if (!_isConnectionChangeRegistered)
            {
                _bleConnectionManager.RegisterConnectionChanges(null, false);
                _isConnectionChangeRegistered = true;
            }

            // These services start only after configuration has been saved. KeepRfAlive reads back
            // the config file that SavePairingStatus just stored.
            await _batteryStatusManager.ReadBatteryStatus();
            _aadManager.StartAad();
            KeepRfAlive();
            if (_configurationManager.PairedHiSide == EnumEarSide.Binaural)
            {
                _logger.File(LogTag,
                    "Acoustic address for side Right : " + _configurationManager.AcousticAddressRight);
                _logger.File(LogTag, "Acoustic address for side Left : " + _configurationManager.AcousticAddressLeft);
            }
            else
            {
                _logger.File(LogTag, "Acoustic address for side " + _configurationManager.PairedHiSide + " :  " +
                                     _configurationManager.AcousticAddressLeft);
            }

            return EnumBlePairingStatus.PairingSuccess;
        }

        /// <summary>
        /// Reverses Pair in order. It switches to background mode, stops connection tracking and
        /// clears its flag so a later Pair registers again, stops AAD, and unregisters
        /// notifications. It then disconnects each paired device and empties its slot. Empty slots
        /// are skipped, so a second Unpair call disconnects nothing.
        /// </summary>
        public async Task Unpair()
        {
            ResolveContainerObjects();
            _configurationManager.AppMode = EnumAppMode.Background;
            _bleConnectionManager.UnRegisterConnectionChanges();
            _isConnectionChangeRegistered = false;
            _aadManager.StopAad();

            await _bleNotificationManager.UnRegisterNotifications(null);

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
        /// Both fields are resolved together, so checking one is enough to know both are set. After
        /// the first resolution, later calls only open and dispose an empty scope.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                if (_bleConnectionManager == null)
                {
                    _bleConnectionManager = scope.Resolve<IBleConnectionManager>();
                    _aadManager = scope.Resolve<IAadManager>();
                }
            }
        }

        /// <summary>
        /// Reads the model number for each side present in _pairedHis. An absent side keeps its
        /// previous ModelNumber value.
        /// </summary>
        private async Task UpdateModelNumberString()
        {
            IDevice rightHi = _pairedHis.GetHi(EnumEarSide.Right);
            IDevice leftHi = _pairedHis.GetHi(EnumEarSide.Left);

            if (null != rightHi)
            {
                _deviceInformationManager.ModelNumberRight = await ParseModelNumberStringFor(rightHi);
            }

            if (null != leftHi)
            {
                _deviceInformationManager.ModelNumberLeft = await ParseModelNumberStringFor(leftHi);
            }
        }

        /// <summary>
        /// Reads the Model Number String characteristic of the standard Device Information service.
        /// Read and parse failures return an empty string. Service or characteristic lookup sits
        /// outside the try, so a lookup failure propagates to the caller.
        /// </summary>
        private async Task<string> ParseModelNumberStringFor(IDevice hi)
        {
            IService hiService = await _bleAdapter.GetService(hi, "0000180A-0000-1000-8000-00805F9B34FB");

            ICharacteristic modelNumberCharacteristic =
                await _bleAdapter.GetCharacteristic(hiService, "00002A24-0000-1000-8000-00805F9B34FB");

            try
            {
                byte[] modelNumberStringValue = await _bleAdapter.Read(modelNumberCharacteristic);
                return _bleAnswerParser.Parse("00002A24-0000-1000-8000-00805F9B34FB",
                    modelNumberStringValue);
            }
            catch (BluetoothLeException ex)
            {
                _logger.Log(LogTag, "BluetoothLeException occured in ParseModelNumberString() = " + ex.Message + ex.StackTrace);

                return string.Empty;
            }
            catch (AnswerParserException ex)
            {
                _logger.Log(LogTag, "AnswerParserException occured in ParseModelNumberString() = " + ex.Message + ex.StackTrace);

                return string.Empty;
            }
        }

        private async Task<EnumBlePairingStatus> DiscoverHis()
        {
            _hiList = await DiscoverBondedHis();
            if (null == _hiList || _hiList.Count < 1)
            {
                return EnumBlePairingStatus.HiDiscoveyFailed;
            }

            if (_hiList.Count > 2)
            {
                return EnumBlePairingStatus.HiDiscoveryCountExceded;
            }

            return EnumBlePairingStatus.HiDiscoveySuccess;
        }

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
        /// Reads one characteristic from each device, parses it and casts the number to
        /// EnumEarSide, then fills _pairedHis by side. With one device, its side is set. With two
        /// devices on the same side, only the first is stored and SameEarSideConnected is returned.
        /// With any other count, no slot is set and the result is still HiValidationSuccess.
        /// </summary>
        private async Task<EnumBlePairingStatus> ValidateConnectedHisIos(IList<IDevice> hiList)
        {
            int firstEar = 0;
            int secondEar = 0;

            try
            {
                for (int i = 0; i < hiList.Count; i++)
                {

                    IService taltalinHiService = await _bleAdapter.GetService(hiList[i], BusinessLayer.Configuration.Services.TaltalinHi);

                    ICharacteristic earCharacteristic =
                        await _bleAdapter.GetCharacteristic(taltalinHiService, "8B8246C8-0F0C-40BB-B422-3770FA72A864");

                    byte[] earValue = await _bleAdapter.Read(earCharacteristic);
                    // Only two values are kept: index 0 goes to firstEar, and every later index
                    // overwrites secondEar.
                    if (i == 0)
                    {
                        firstEar = _bleAnswerParser.Parse("8B8246C8-0F0C-40BB-B422-3770FA72A864", earValue);
                    }
                    else
                    {
                        secondEar = _bleAnswerParser.Parse("8B8246C8-0F0C-40BB-B422-3770FA72A864", earValue);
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

            if (hiList.Count == 1)
            {
                _pairedHis.SetHi((EnumEarSide)firstEar, hiList[0]);
            }
            else if (hiList.Count == 2)
            {
                if (firstEar == secondEar)
                {
                    _pairedHis.SetHi((EnumEarSide)firstEar, hiList[0]);
                    return EnumBlePairingStatus.SameEarSideConnected;
                }

                _pairedHis.SetHi((EnumEarSide)firstEar, hiList[0]);
                _pairedHis.SetHi((EnumEarSide)secondEar, hiList[1]);
            }

            return EnumBlePairingStatus.HiValidationSuccess;
        }

        /// <summary>
        /// Works like the iOS variant, but also reads each device's own id and its partner id. A
        /// pair is rejected as InvalidHiPairConnected only when both cross-checks fail, so one
        /// matching direction is enough. Example: first id A with partner B, second id B with
        /// partner C. Here firstPartnerHiId equals secondHiId, so the pair is accepted.
        /// </summary>
        private async Task<EnumBlePairingStatus> ValidateConnectedHisAndroid(IList<IDevice> hiList)
        {
            int firstEar = 0;
            int secondEar = 0;

            string firstHiId = string.Empty;
            string secondHiId = string.Empty;

            string firstPartnerHiId = string.Empty;
            string secondPartnerHiId = string.Empty;

            try
            {
                for (int i = 0; i < hiList.Count; i++)
                {
                    IService taltalinHiService = await _bleAdapter.GetService(hiList[i], BusinessLayer.Configuration.Services.TaltalinHi);

                    ICharacteristic earCharacteristic =
                        await _bleAdapter.GetCharacteristic(taltalinHiService, "8B8246C8-0F0C-40BB-B422-3770FA72A864");

                    ICharacteristic hiIdCharacteristic =
                        await _bleAdapter.GetCharacteristic(taltalinHiService, "8B82F55D-0F0C-40BB-B422-3770FA72A864");

                    ICharacteristic partnerHiIdCharacteristic =
                        await _bleAdapter.GetCharacteristic(taltalinHiService, "8B820369-0F0C-40BB-B422-3770FA72A864");

                    // All reads and parses share one try. A failure on any characteristic of any
                    // device returns HiValidationFailed before _pairedHis is touched.
                    byte[] earValue = await _bleAdapter.Read(earCharacteristic);

                    byte[] hiIdValue = await _bleAdapter.Read(hiIdCharacteristic);

                    byte[] partnerHiIdValue = await _bleAdapter.Read(partnerHiIdCharacteristic);

                    if (i == 0)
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

            if (hiList.Count == 1)
            {
                _pairedHis.SetHi((EnumEarSide)firstEar, hiList[0]);
            }
            else if (hiList.Count == 2)
            {
                // A duplicate side stores only the first device and returns before the id
                // cross-check is reached.
                if (firstEar == secondEar)
                {
                    _pairedHis.SetHi((EnumEarSide)firstEar, hiList[0]);
                    return EnumBlePairingStatus.SameEarSideConnected;
                }
                if (!firstHiId.Equals(secondPartnerHiId) && !secondHiId.Equals(firstPartnerHiId))
                {
                    return EnumBlePairingStatus.InvalidHiPairConnected;
                }
                _pairedHis.SetHi((EnumEarSide)firstEar, hiList[0]);
                _pairedHis.SetHi((EnumEarSide)secondEar, hiList[1]);
            }

            return EnumBlePairingStatus.HiValidationSuccess;
        }

        /// <summary>
        /// Returns true when config must be fetched again from the devices. That happens with no
        /// stored config, a zero stored CRC on either side, a read or parse failure, or any
        /// connected side whose current CRC differs from the stored one. Example: stored left 100
        /// and right 200, with only the left device connected and reporting 100. The right side is
        /// skipped and the result is false.
        /// </summary>
        private async Task<bool> CheckCrc()
        {
            bool crcChangeStatus = false;

            ConfigFile configFile = _configFileManager.GetConfigFile();
            if (null == configFile)
            {
                return true;
            }

            int oldCrcLeft = configFile.CrcLeft;
            int oldCrcRight = configFile.CrcRight;

            // A zero stored CRC on either side forces a refresh, even for a side that has no
            // device now.
            if (0 == oldCrcLeft || 0 == oldCrcRight)
            {
                return true;
            }


            int crcLeft = 0;
            int crcRight = 0;

            IDevice leftHi = _pairedHis.LeftHi;
            IDevice rightHi = _pairedHis.RightHi;

            try
            {
                if (null != leftHi)
                {
                    IService taltalinHiService = await _bleAdapter.GetService(leftHi, BusinessLayer.Configuration.Services.TaltalinHi);


                    ICharacteristic crcCharacteristic =
                        await _bleAdapter.GetCharacteristic(taltalinHiService, "8B823656-0F0C-40BB-B422-3770FA72A864");

                    byte[] crcValue = await _bleAdapter.Read(crcCharacteristic);
                    crcLeft = _bleAnswerParser.Parse("8B823656-0F0C-40BB-B422-3770FA72A864", crcValue);
                }

                if (null != rightHi)
                {
                    IService taltalinHiService = await _bleAdapter.GetService(rightHi, BusinessLayer.Configuration.Services.TaltalinHi);

                    ICharacteristic crcCharacteristic =
                        await _bleAdapter.GetCharacteristic(taltalinHiService, "8B823656-0F0C-40BB-B422-3770FA72A864");

                    byte[] crcValue = await _bleAdapter.Read(crcCharacteristic);
                    crcRight = _bleAnswerParser.Parse("8B823656-0F0C-40BB-B422-3770FA72A864", crcValue);
                }

                // A side without a device is never compared, so once the zero check has passed its
                // stored CRC cannot trigger a refresh.
                if ((null != leftHi) && (oldCrcLeft != crcLeft))
                {
                    crcChangeStatus = true;
                }

                if ((null != rightHi) && (oldCrcRight != crcRight))
                {
                    crcChangeStatus = true;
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
        /// Reads each connected side's config file into a dictionary keyed by side. A failing read
        /// is logged and that side is left out. ValidateConfigFiles then sees this as a count
        /// mismatch with _pairedHis.
        /// </summary>
        private async Task<IDictionary<EnumEarSide, ConfigFile>> GetConfigFiles()
        {
            IDictionary<EnumEarSide, ConfigFile> configFilesDictionary = new Dictionary<EnumEarSide, ConfigFile>();

            IDevice leftHi = _pairedHis.LeftHi;
            IDevice rightHi = _pairedHis.RightHi;

            if (null != leftHi)
            {
                try
                {
                    ConfigFile leftConfig = await _dataFetchingService.ReadConfigFile(leftHi);

                    configFilesDictionary.Add(EnumEarSide.Left, leftConfig);
                }
                catch (Exception ex)
                {
                    _logger.Log(LogTag, "Exception occured in GetConfigFiles() for LeftHi = " + ex.Message + ex.StackTrace);
                }
            }

            if (null != rightHi)
            {
                try
                {
                    ConfigFile rightConfig = await _dataFetchingService.ReadConfigFile(rightHi);

                    configFilesDictionary.Add(EnumEarSide.Right, rightConfig);
                }
                catch (Exception ex)
                {
                    _logger.Log(LogTag, "Exception occured in GetConfigFiles() for rightHi = " + ex.Message + ex.StackTrace);
                }
            }
            return configFilesDictionary;
        }

        /// <summary>
        /// A neutral app rejects a device whose config carries NeutralBrandFlag, returning
        /// NeutralBrandHiConnectNeutralApp, which ends pairing. A branded app requires BrandCode,
        /// cast to EnumBrand, to equal the app brand exactly.
        /// </summary>
        private EnumBlePairingStatus AuthenticateBrand(ConfigFile configFile)
        {
            EnumBlePairingStatus brandStatus;

            if (EnumBrand.Neutral == _configurationManager.AppBrand)
            {
                brandStatus = (configFile.NeutralBrandFlag ? EnumBlePairingStatus.NeutralBrandHiConnectNeutralApp : EnumBlePairingStatus.BrandAuthenticationSuccess);
            }
            else
            {
                if ((EnumBrand)configFile.BrandCode == _configurationManager.AppBrand)
                {
                    brandStatus = EnumBlePairingStatus.BrandAuthenticationSuccess;
                }
                else
                {
                    brandStatus = EnumBlePairingStatus.BrandAuthenticationFailed;
                }
            }

            return brandStatus;
        }

        /// <summary>
        /// Returns the ARC address parsed from the device's active program info. A null device or a
        /// BluetoothLeException yields 0, which the firmware-6 path treats as no address. Other
        /// exceptions, including an AnswerParserException, propagate to that path's catch-all.
        /// </summary>
        private async Task<int> GetAcousticAddress(IDevice hi)
        {
            try
            {
                if (null != hi)
                {
                    IService taltalinHiService = await _bleAdapter.GetService(hi, BusinessLayer.Configuration.Services.TaltalinHi);

                    ICharacteristic activeProgramInfoCharacteristic = await _bleAdapter.GetCharacteristic(taltalinHiService, BusinessLayer.Configuration.TaltalinHiService.ActiveProgramInfo);

                    byte[] activeprogramInfo = await _bleAdapter.Read(activeProgramInfoCharacteristic);

                    return _bleAnswerParser.Parse(BusinessLayer.Configuration.TaltalinHiService.ActiveProgramInfo, activeprogramInfo).Arc.ArcAddress;
                }
            }
            catch (BluetoothLeException ex)
            {
                _logger.File(LogTag, ex.Message + ex.StackTrace);
            }

            return 0;
        }

        /// <summary>
        /// Chooses the routine by firmware revision prefix: "6." uses the async variant, and "5."
        /// uses the synchronous one. Any other revision fails, and so does a config with ArcEnabled
        /// false. Example: "6.2.1" takes the first branch, while "7.0" returns
        /// AcousticPairingFailed.
        /// </summary>
        private async Task<EnumBlePairingStatus> PerformAcousticPairing(ConfigFile configFile)
        {
            if (!configFile.ArcEnabled)
            {
                return EnumBlePairingStatus.AcousticPairingFailed;
            }

            if (_deviceInformationManager.FirmwareRevision.StartsWith("6."))
            {
                return await PerformAcousticPairingD10Fw6(configFile);
            }

            if (_deviceInformationManager.FirmwareRevision.StartsWith("5."))
            {
                return PerformAcousticPairingD10Fw5(configFile);
            }

            return EnumBlePairingStatus.AcousticPairingFailed;
        }

        /// <summary>
        /// Keeps the addresses the devices already report when they are usable, and otherwise draws
        /// new ones from the acoustic pairing manager. The status starts as AcousticPairingFailed
        /// and any side that succeeds sets it, so one successful side is enough. The catch-all maps
        /// any exception to AcousticPairingFailed.
        /// </summary>
        private async Task<EnumBlePairingStatus> PerformAcousticPairingD10Fw6(ConfigFile configFile)
        {
            try
            {
                var acousticPairingStatus = EnumBlePairingStatus.AcousticPairingFailed;

                byte leftHiAcousticAddress = 0;
                byte rightHiAcousticAddress = 0;

                byte leftArcAddress = 0;
                byte rightArcAddress = 0;

                leftHiAcousticAddress = (byte)await GetAcousticAddress(_pairedHis.LeftHi);

                rightHiAcousticAddress = (byte)await GetAcousticAddress(_pairedHis.RightHi);


                // With both devices present, a 0 address on either side, or the same address on
                // both sides, discards both. The two sides then get fresh, distinct addresses
                // together. Example: left 12 and right 12 both become 0.
                if ((_pairedHis.LeftHi != null && _pairedHis.RightHi != null) && (leftHiAcousticAddress == 0 || rightHiAcousticAddress == 0 || leftHiAcousticAddress == rightHiAcousticAddress))
                {
                    leftHiAcousticAddress = 0;
                    rightHiAcousticAddress = 0;

                }

                if (_pairedHis.LeftHi != null)
                {
                    if (leftHiAcousticAddress == 0)
                    {
                        // rightArcAddress is still 0 at this point, so this loop only rejects a
                        // draw of 0.
                        do
                        {
                            leftArcAddress = _acousticPairingManager.GetPairingAddress();

                        } while (leftArcAddress == 0 || leftArcAddress == rightArcAddress);

                        // When ArcPairingOverRfDisabled is set, the drawn address is neither sent
                        // nor saved, and this side leaves the status unchanged.
                        if (!configFile.ArcPairingOverRfDisabled)
                        {
                            _bleDeviceAccess.SendAcousticPairingCommand(leftArcAddress, EnumEarSide.Left);
                            SaveAcousticAddressForEarSide(leftArcAddress, EnumEarSide.Left);
                            _configurationManager.IsAcousticPairingDone = true;
                            acousticPairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                        }
                    }
                    else
                    {
                        SaveAcousticAddressForEarSide(leftHiAcousticAddress, EnumEarSide.Left);
                        _configurationManager.IsAcousticPairingDone = true;
                        acousticPairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                    }
                }

                if (_pairedHis.RightHi != null)
                {
                    if (rightHiAcousticAddress == 0)
                    {
                        // Redraws until the value is nonzero and differs from the left address
                        // drawn above. If the left side kept its reported address, leftArcAddress
                        // is still 0 and only a draw of 0 is rejected.
                        do
                        {
                            rightArcAddress = _acousticPairingManager.GetPairingAddress();
                        } while (rightArcAddress == 0 || leftArcAddress == rightArcAddress);

                        if (!configFile.ArcPairingOverRfDisabled)
                        {
                            _bleDeviceAccess.SendAcousticPairingCommand(rightArcAddress, EnumEarSide.Right);
                            SaveAcousticAddressForEarSide(rightArcAddress, EnumEarSide.Right);
                            _configurationManager.IsAcousticPairingDone = true;
                            acousticPairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                        }
                    }
                    else
                    {
                        SaveAcousticAddressForEarSide(rightHiAcousticAddress, EnumEarSide.Right);
                        _configurationManager.IsAcousticPairingDone = true;
                        acousticPairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                    }
                }

                return acousticPairingStatus;
            }
            catch
            {
                return EnumBlePairingStatus.AcousticPairingFailed;
            }
        }

        /// <summary>
        /// Converts the raw address with GetBrandedPairingAddress and stores the converted value in
        /// both the shared pairing channel and the configuration. Binaural writes it to both
        /// configuration sides.
        /// </summary>
        private void SaveAcousticAddressForEarSide(byte address, EnumEarSide earSide)
        {
            var brandedPairingAdderss = _bleUtilities.GetBrandedPairingAddress(address);
            _sharedPairingChannel.SavePairingId(brandedPairingAdderss, earSide);
            if (earSide == EnumEarSide.Left)
            {
                _configurationManager.AcousticAddressLeft = brandedPairingAdderss;
            }
            else if (EnumEarSide.Right == earSide)
            {
                _configurationManager.AcousticAddressRight = brandedPairingAdderss;
            }
            else if (EnumEarSide.Binaural == earSide)
            {
                _configurationManager.AcousticAddressLeft = brandedPairingAdderss;
                _configurationManager.AcousticAddressRight = brandedPairingAdderss;
            }
        }

        /// <summary>
        /// Pairs the left side, then the right, through UpdateHiAcousticAddress. A left failure
        /// returns at once. Otherwise the right result replaces the status, and only a final
        /// non-failed status copies both address fields into the configuration and marks acoustic
        /// pairing done. A side without a device keeps whatever its address field held from earlier
        /// calls.
        /// </summary>
        private EnumBlePairingStatus PerformAcousticPairingD10Fw5(ConfigFile configFile)
        {
            EnumBlePairingStatus acousticPairingStatus = EnumBlePairingStatus.AcousticPairingFailed;

            IDevice hi = _pairedHis.GetHi(EnumEarSide.Left);

            if (null != hi)
            {
                acousticPairingStatus = UpdateHiAcousticAddress(configFile, hi, EnumEarSide.Left);
                if (EnumBlePairingStatus.AcousticPairingFailed == acousticPairingStatus)
                {
                    return acousticPairingStatus;
                }
            }

            hi = _pairedHis.GetHi(EnumEarSide.Right);

            if (null != hi)
            {
                acousticPairingStatus = UpdateHiAcousticAddress(configFile, hi, EnumEarSide.Right);
            }

            if (EnumBlePairingStatus.AcousticPairingFailed != acousticPairingStatus)
            {
                _configurationManager.AcousticAddressLeft = _leftAcousticAddress;
                _configurationManager.AcousticAddressRight = _rightAcousticAddress;
                _configurationManager.IsAcousticPairingDone = true;
            }

            return acousticPairingStatus;
        }

        /// <summary>
        /// Starts by zeroing this side's field, so address begins at 0. If a pairing id is already
        /// stored for the side, an id equal to address is resent, and a differing id is adopted as
        /// the side's address and sent. If no id is stored, a new address is drawn, saved and sent.
        /// Every send is skipped when ArcPairingOverRfDisabled is set, and then the status stays
        /// AcousticPairingFailed unless the stored id equalled address.
        /// </summary>
        private EnumBlePairingStatus UpdateHiAcousticAddress(ConfigFile configFile, IDevice device, EnumEarSide earside)
        {
            EnumBlePairingStatus acousticPairingStatus = EnumBlePairingStatus.AcousticPairingFailed;

            if (null != device)
            {
                if (earside == EnumEarSide.Left)
                {
                    _leftAcousticAddress = 0;
                }
                else if (EnumEarSide.Right == earside)
                {
                    _rightAcousticAddress = 0;
                }

                byte address = earside == EnumEarSide.Left ? _leftAcousticAddress : _rightAcousticAddress;

                if (_sharedPairingChannel.IsPairingIdExists(earside))
                {
                    byte id = _sharedPairingChannel.GetPairingId(earside);

                    if (id == address)
                    {
                        acousticPairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;

                        if (!configFile.ArcPairingOverRfDisabled)
                        {
                            _bleDeviceAccess.SendAcousticPairingCommand(address, earside);
                            acousticPairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                        }
                    }
                    else if (id != address)
                    {
                        if (address != 0)
                        {
                            _sharedPairingChannel.SavePairingId(address, earside);
                            if (!configFile.ArcPairingOverRfDisabled)
                            {
                                _bleDeviceAccess.SendAcousticPairingCommand(address, earside);
                                acousticPairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                            }
                        }
                        else
                        {
                            address = id;
                            if (earside == EnumEarSide.Left)
                            {
                                _leftAcousticAddress = address;
                            }
                            else if (earside == EnumEarSide.Right)
                            {
                                _rightAcousticAddress = address;
                            }
                            if (!configFile.ArcPairingOverRfDisabled)
                            {
                                _bleDeviceAccess.SendAcousticPairingCommand(address, earside);
                                acousticPairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                            }
                        }

                    }
                }
                else if (address != 0)
                {
                    _sharedPairingChannel.SavePairingId(address, earside);

                    if (!configFile.ArcPairingOverRfDisabled)
                    {
                        _bleDeviceAccess.SendAcousticPairingCommand(address, earside);
                        acousticPairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                    }
                }
                else
                {
                    // Redraws until the two side fields differ, comparing against whatever the
                    // other side's field holds now. Example: the left side draws 5 while
                    // _rightAcousticAddress is 0, so one draw is enough. The right side then
                    // redraws for as long as it gets 5.
                    do
                    {
                        address = _acousticPairingManager.GetPairingAddress();
                        if (earside == EnumEarSide.Left)
                        {
                            _leftAcousticAddress = address;
                        }
                        else if (earside == EnumEarSide.Right)
                        {
                            _rightAcousticAddress = address;
                        }

                    } while (_rightAcousticAddress == _leftAcousticAddress);

                    // Saves the raw drawn address, whereas the firmware-6 path saves the branded
                    // form.
                    _sharedPairingChannel.SavePairingId(address, earside);

                    if (!configFile.ArcPairingOverRfDisabled)
                    {
                        _bleDeviceAccess.SendAcousticPairingCommand(address, earside);
                        acousticPairingStatus = EnumBlePairingStatus.AcousticPairingSuccess;
                    }
                }
            }

            return acousticPairingStatus;
        }

        /// <summary>
        /// Requires one config per paired device, then checks BinuaralFitted against the device
        /// count. A single device's config must have it false, and with two devices both configs
        /// must have it true. Example: two devices where only the left file has BinuaralFitted true
        /// gives ConfigFileIsInValid.
        /// </summary>
        private EnumBlePairingStatus ValidateConfigFiles(IDictionary<EnumEarSide, ConfigFile> configFile)
        {
            var configFilePairingStatus = EnumBlePairingStatus.ConfigFileIsValid;

            // A side whose read failed in GetConfigFiles is missing from the dictionary, so the
            // counts differ.
            if (_pairedHis.GetList().Count != configFile.Count)
            {

                return EnumBlePairingStatus.ConfigFileIsInValid;
            }

            ConfigFile leftConfig;
            configFile.TryGetValue(EnumEarSide.Left, out leftConfig);

            ConfigFile rightConfig;
            configFile.TryGetValue(EnumEarSide.Right, out rightConfig);

            if (1 == _pairedHis.GetList().Count)
            {
                if (null != leftConfig)
                {
                    if (leftConfig.BinuaralFitted)
                    {
                        configFilePairingStatus = EnumBlePairingStatus.ConfigFileIsInValid;
                    }
                }
                else if (null != rightConfig)
                {
                    if (rightConfig.BinuaralFitted)
                    {
                        configFilePairingStatus = EnumBlePairingStatus.ConfigFileIsInValid;
                    }
                }

            }
            else if (2 == _pairedHis.GetList().Count)
            {

                if (null != leftConfig && null != rightConfig)
                {
                    if (!leftConfig.BinuaralFitted || !rightConfig.BinuaralFitted)
                    {
                        configFilePairingStatus = EnumBlePairingStatus.ConfigFileIsInValid;
                    }
                }
            }

            return configFilePairingStatus;
        }

        /// <summary>
        /// Reads each side's current CRC from the device and compares it with the CRC in that
        /// side's own file: CrcLeft for the left file, CrcRight for the right. Both sides are
        /// always checked, and a side lacking either a device or a file is skipped. Any mismatch,
        /// read failure or parse failure makes the result CrcAuthenticationFailed.
        /// </summary>
        private async Task<EnumBlePairingStatus> AuthenticateConfigFiles(IDictionary<EnumEarSide, ConfigFile> configFile)
        {
            EnumBlePairingStatus crcChangeStatus = EnumBlePairingStatus.CrcAuthenticationSuccess;

            ConfigFile leftConfig;
            configFile.TryGetValue(EnumEarSide.Left, out leftConfig);

            ConfigFile rightConfig;
            configFile.TryGetValue(EnumEarSide.Right, out rightConfig);

            IDevice leftHi = _pairedHis.LeftHi;
            IDevice rightHi = _pairedHis.RightHi;

            if ((null != leftHi) && (null != leftConfig))
            {
                try
                {
                    IService taltalinHiService = await _bleAdapter.GetService(leftHi, BusinessLayer.Configuration.Services.TaltalinHi);


                    ICharacteristic crcCharacteristic =
                        await _bleAdapter.GetCharacteristic(taltalinHiService, "8B823656-0F0C-40BB-B422-3770FA72A864");

                    byte[] crcValue = await _bleAdapter.Read(crcCharacteristic);
                    int crcLeft = _bleAnswerParser.Parse("8B823656-0F0C-40BB-B422-3770FA72A864", crcValue);

                    if (crcLeft != leftConfig.CrcLeft)
                    {
                        crcChangeStatus = EnumBlePairingStatus.CrcAuthenticationFailed;
                    }

                }
                catch (BluetoothLeException ex)
                {
                    crcChangeStatus = EnumBlePairingStatus.CrcAuthenticationFailed;
                    _logger.Log(LogTag, "BluetoothLeException occured in AuthenticateConfigFiles() = " + ex.Message + ex.StackTrace);
                }
                catch (AnswerParserException ex)
                {
                    crcChangeStatus = EnumBlePairingStatus.CrcAuthenticationFailed;
                    _logger.Log(LogTag, "AnswerParserException occured in AuthenticateConfigFiles()" + ex.Message + ex.StackTrace);
                }
            }

            if ((null != rightHi) && (null != rightConfig))
            {
                try
                {
                    IService taltalinHiService = await _bleAdapter.GetService(rightHi, BusinessLayer.Configuration.Services.TaltalinHi);

                    ICharacteristic crcCharacteristic =
                        await _bleAdapter.GetCharacteristic(taltalinHiService, "8B823656-0F0C-40BB-B422-3770FA72A864");

                    byte[] crcValue = await _bleAdapter.Read(crcCharacteristic);
                    int crcRight = _bleAnswerParser.Parse("8B823656-0F0C-40BB-B422-3770FA72A864", crcValue);

                    if (crcRight != rightConfig.CrcRight)
                    {
                        crcChangeStatus = EnumBlePairingStatus.CrcAuthenticationFailed;
                    }
                }
                catch (BluetoothLeException ex)
                {
                    crcChangeStatus = EnumBlePairingStatus.CrcAuthenticationFailed;
                    _logger.Log(LogTag, "BluetoothLeException occured in AuthenticateConfigFiles() = " + ex.Message + ex.StackTrace);
                }
                catch (AnswerParserException ex)
                {
                    crcChangeStatus = EnumBlePairingStatus.CrcAuthenticationFailed;
                    _logger.Log(LogTag, "AnswerParserException occured in AuthenticateConfigFiles()" + ex.Message + ex.StackTrace);
                }
            }

            return crcChangeStatus;
        }

        /// <summary>
        /// Reads the standard Firmware Revision String from the first device only. It stores the
        /// value in the device information manager and in HiInformation.FirmwareVersion. An empty
        /// list throws on hiList[0], and lookup failures propagate. Read and parse failures are
        /// only logged, which leaves FirmwareRevision at its previous value for the later acoustic
        /// and keep-alive checks.
        /// </summary>
        private async Task SaveFirmwareVersion(IList<IDevice> hiList)
        {
            IDevice hi = hiList[0];

            if (null != hi)
            {
                IService deviceInfoService =
                    await _bleAdapter.GetService(hi, "0000180A-0000-1000-8000-00805F9B34FB");

                ICharacteristic charFirmwareRevision =
                    await _bleAdapter.GetCharacteristic(deviceInfoService, "00002A26-0000-1000-8000-00805F9B34FB");


                try
                {
                    byte[] firmwareDetailValue = await _bleAdapter.Read(charFirmwareRevision);
                    _deviceInformationManager.FirmwareRevision = _bleAnswerParser.Parse("00002A26-0000-1000-8000-00805F9B34FB", firmwareDetailValue);
                    HiInformation.FirmwareVersion = _deviceInformationManager.FirmwareRevision;
                }
                catch (BluetoothLeException ex)
                {
                    _logger.Log(LogTag, "BluetoothLeException occured in SaveDeviceInformation() = " + ex.Message + ex.StackTrace);
                }
                catch (AnswerParserException ex)
                {
                    _logger.Log(LogTag, "AnswerParserException occured in SaveDeviceInformation() = " + ex.Message + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Reads manufacturer name, hardware revision, software revision and serial number from the
        /// first device, then each side's model number. The reads share one try, so the first
        /// failing read or parse skips every later field and the model numbers, leaving them at
        /// their earlier values.
        /// </summary>
        private async Task SaveDeviceInformation(IList<IDevice> hiList)
        {
            IDevice hi = hiList[0];
            if (null != hi)
            {
                IService deviceInfoService =
                    await _bleAdapter.GetService(hi, "0000180A-0000-1000-8000-00805F9B34FB");


                ICharacteristic charManufacturerName =
                    await _bleAdapter.GetCharacteristic(deviceInfoService, "00002A29-0000-1000-8000-00805F9B34FB");

                ICharacteristic charHardwareRevision =
                    await _bleAdapter.GetCharacteristic(deviceInfoService, "00002A27-0000-1000-8000-00805F9B34FB");

                ICharacteristic charSoftwarewareRevision =
                    await _bleAdapter.GetCharacteristic(deviceInfoService, "00002A28-0000-1000-8000-00805F9B34FB");


                ICharacteristic charSerialNumber =
                            await _bleAdapter.GetCharacteristic(deviceInfoService, "00002A25-0000-1000-8000-00805F9B34FB");

                try
                {
                    byte[] manufacturerNameValue = await _bleAdapter.Read(charManufacturerName);
                    _deviceInformationManager.ManufacturerName =
                        _bleAnswerParser.Parse("00002A29-0000-1000-8000-00805F9B34FB",
                            manufacturerNameValue);

                    byte[] hardwareRevisionValue = await _bleAdapter.Read(charHardwareRevision);
                    _deviceInformationManager.HardwareRevision =
                        _bleAnswerParser.Parse("00002A27-0000-1000-8000-00805F9B34FB",
                            hardwareRevisionValue);

                    byte[] softwareRevisionValue = await _bleAdapter.Read(charSoftwarewareRevision);
                    _deviceInformationManager.SoftwareRevision =
                        _bleAnswerParser.Parse("00002A28-0000-1000-8000-00805F9B34FB",
                            softwareRevisionValue);

                    byte[] serialNumberValue = await _bleAdapter.Read(charSerialNumber);
                    _deviceInformationManager.SerialNumber =
                        _bleAnswerParser.Parse("00002A25-0000-1000-8000-00805F9B34FB", serialNumberValue);

                    await UpdateModelNumberString();
                }
                catch (BluetoothLeException ex)
                {
                    _logger.Log(LogTag, "BluetoothLeException occured in SaveDeviceInformation() = " + ex.Message + ex.StackTrace);
                }
                catch (AnswerParserException ex)
                {
                    _logger.Log(LogTag, "AnswerParserException occured in SaveDeviceInformation() = " + ex.Message + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Replaces the stored configuration. The old config file and programs are deleted before
        /// the merged file and its program list are saved, and the paired side and binaural flag
        /// then follow from which slots are filled. With neither slot filled, the side and flag are
        /// left unchanged, but IsRfPairingDone is still set.
        /// </summary>
        private void SavePairingStatus(ConfigFile configFile)
        {
            _configFileManager.DeleteConfigFile();
            _programManager.DeleteAllPrograms();

            _configFileManager.SaveConfigFile(configFile);

            _programManager.SavePrograms(configFile.ProgramList);

            IDevice leftHi = _pairedHis.LeftHi;
            IDevice rightHi = _pairedHis.RightHi;

            if ((null != leftHi) && (null != rightHi))
            {
                _configurationManager.IsBinuaralPairing = true;
                _configurationManager.PairedHiSide = EnumEarSide.Binaural;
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

            _configurationManager.IsRfPairingDone = true;

        }

        /// <summary>
        /// Stores each present device's Id as a string. The stored RF address of a missing side is
        /// not cleared.
        /// </summary>
        private void SaveRfAddress()
        {
            IDevice leftHi = _pairedHis.LeftHi;
            IDevice rightHi = _pairedHis.RightHi;

            if ((null != leftHi) && (null != rightHi))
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
        /// Runs only on firmware 6.x. It sends the keep-alive command with interval 1 when either
        /// feature holds: Fb4H in the config together with its matching setting enabled, or Aad in
        /// the config with IsAadEnabled.
        /// </summary>
        private void KeepRfAlive()
        {
            if (_deviceInformationManager.FirmwareRevision.StartsWith("6."))
            {
                ConfigFile configFile = _configFileManager.GetConfigFile();
                // The && operator binds tighter than ||, so the unparenthesised second half reads
                // as configFile.Aad && IsAadEnabled.
                if ((configFile.Fb4H && _configurationManager.IsFitBitZoneEnabled)
                    || configFile.Aad && _configurationManager.IsAadEnabled)
                {
                    const int rfKeepAliveInterval = 1;
                    _bleDeviceAccess.SendRfKeepAliveCommand(rfKeepAliveInterval);
                }
            }
        }
    }
}
