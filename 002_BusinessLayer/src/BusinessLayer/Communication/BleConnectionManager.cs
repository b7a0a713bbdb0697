/*
 * Watches BLE connection-state events and moves the app between RF and acoustic mode as the paired
 * HIs connect and drop. RegisterConnectionChanges routes adapter events into
 * ConnectionStateChanged. That method dispatches to handlers that tear down RF state, reconnect
 * devices or run a pairing retry loop, and ReconnectHis starts a timer-driven retry loop in
 * TryReconnection. Shared state is the configuration's AppMode, the _isPairing flag that mutes
 * connect events during pairing, _retryCount and the timer. Every outcome reaches the UI through
 * NotifyConnectionChangeToUi. The disconnect and Bluetooth-off handlers take one lock so their
 * teardown steps do not interleave.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo;
using BluetoothLE.Core.BusinessLayer.Manager;
using BluetoothLE.Core.BusinessLayer.PairingManager;
using Foundation.Core.BusinessLayer.Configuration;       
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Foundation.Core.BusinessLayer.Utilities;

namespace BluetoothLE.Core.BusinessLayer.Communication
{
	public class BleConnectionManager : IBleConnectionManager
    {
        #region Private Constants

        /// <summary>
        /// Passed to ConnectWithTimeout when Connect brings up the missing partner device.
        /// </summary>
        private const int ConnectionTimeout = 20000;

		private const string LogTag = "BleConnectionManager";

		/// <summary>
		/// Delay before TryReconnection retries while in foreground; BluetoothTurnedOn also waits
		/// this long, in milliseconds, before reconnecting.
		/// </summary>
		private const int ForegroundReconnectionTimerInterval = 2000;

		/// <summary>
		/// Slower retry delay for TryReconnection while the app is in background.
		/// </summary>
		private const int BackgroundReconnectionTimerInterval = 5000;

        #endregion

        #region Private Read only Instance Variables

        private readonly IAadManager _aadManager;

        private readonly IActiveProgramInfoManager _activeProgramInfoManager;

        private readonly Lazy<IBleAdapter> _bleAdapterObj;

        private readonly IBleNotificationManager _bleNotificationManager;

		private readonly IBlePairingManager _blePairingManager;

		private readonly IFoundationConfigurationManager _configurationManager;

		private readonly ILogger _logger;

		private readonly PairedHis _pairedHis;

	    /// <summary>
	    /// Held by BluetoothTurnedOff and RfDisconneted so two teardowns of the same RF session
	    /// cannot run at once.
	    /// </summary>
	    private readonly object _lockObject = new object();

        #endregion

		#region Private Instance Variables

		private IAndroidPairingManager _androidPairingManager;

		private IEnumerable<IBleConnectionCallback> _bleConnectionCallbacks;

		/// <summary>
		/// True while IntiatePairing runs; RfModeConnected returns early while it is set, so
		/// connect events raised by pairing itself start no second pairing.
		/// </summary>
		private bool _isPairing;

		/// <summary>
		/// Set to 3 in RfModeConnected and decremented once per IntiatePairing attempt, so it caps
		/// how many pairing attempts follow a connect event.
		/// </summary>
		private int _retryCount;

		private ITimer _timer;

        #endregion

        #region Private Variables

		/// <summary>
		/// Reads the lazy adapter on every access; if creating it throws, the error is logged and
		/// null is returned to the caller.
		/// </summary>
		private IBleAdapter _bleAdapter
		{
			get
			{
				try
				{
					return _bleAdapterObj.Value;
				}
				catch (Exception ex)
				{
					_logger.Log(LogTag, "Exception accessing the lazy object of IBleAdapter : " + ex.StackTrace);
					return null;
				}
			}
		}

		#endregion

        #region Constructor

		public BleConnectionManager(Lazy<IBleAdapter> bleAdapter, PairedHis pairedHis, IBlePairingManager blePairingManager,
			IFoundationConfigurationManager configurationManager, IAadManager aadManager,
			IActiveProgramInfoManager activeProgramInfoManager, ILogger logger, IBleNotificationManager bleNotificationManager)
		{
			_bleAdapterObj = bleAdapter;
			_blePairingManager = blePairingManager;
			_pairedHis = pairedHis;
			_configurationManager = configurationManager;
			_aadManager = aadManager;
			_activeProgramInfoManager = activeProgramInfoManager;
			_logger = logger;
			_bleNotificationManager = bleNotificationManager;
			// Runs last so the optional callbacks, timer and Android pairing manager are filled
			// after the injected services.
			ResolveContainerObjects();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// With the default false this does nothing; when true, ConnectionStateChanged becomes the
        /// adapter's single state callback.
        /// </summary>
        public void RegisterConnectionChanges(IList<Plugin.BLE.Abstractions.Contracts.IDevice> connectedHis = null,
			bool isRegistrationRequired = false)
        {
            if (isRegistrationRequired)
            {
				_bleAdapter.RegisterConnectionState(ConnectionStateChanged);
			}
        }

		public void UnRegisterConnectionChanges()
		{
			_bleAdapter.UnRegisterConnectionState();
		}

		/// <summary>
		/// _timer is replaced by one resolved from a new scope, and a running retry is stopped
		/// before TryReconnection tries again at once.
		/// </summary>
		public void ReconnectHis()
		{
			using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
			{
			   _timer = scope.Resolve<ITimer>();
			}
			if (_timer.IsTimerRunning())
			{
				_timer.StopTimer();
			}
			TryReconnection();
		}

        #endregion

        #region Private Methods
        /// <summary>
        /// States other than these four are ignored.
        /// </summary>
        private void ConnectionStateChanged(Plugin.BLE.Abstractions.Contracts.IDevice hi, EnumBleConnectionState connectionState)
        {
            switch (connectionState)
            {
                case EnumBleConnectionState.RfModeConnected:
                    RfModeConnected(hi);
                    break;
                case EnumBleConnectionState.RfModeDisconnected:
                    RfDisconneted(hi);
                    break;
                case EnumBleConnectionState.BluetoothTurnedOff:
                    BluetoothTurnedOff();
                    break;
                case EnumBleConnectionState.BluetoothTurnedOn:
                    BluetoothTurnedOn();
                    break;
            }
        }

        /// <summary>
        /// Runs only while the app is in acoustic mode, the HI is flagged as in RF state and the
        /// adapter reports BLE on. Success switches to RF mode, starts AAD and notifies the UI. A
        /// firmware validation failure notifies and ends the loop. Any other status falls back to
        /// acoustic mode if acoustic pairing exists and reschedules this method after 2000 ms in
        /// foreground or 5000 ms in background. The loop stops once a check above fails or the app
        /// state is neither foreground nor background.
        /// </summary>
        private async void TryReconnection()
		{
			if (EnumAppMode.AcousticMode == _configurationManager.AppMode && _configurationManager.IsHiInRfState && _bleAdapter.GetBleState())
            {

                if (EnumAppState.Foreground == AppData.AppState)
				{
					EnumBlePairingStatus status = await _blePairingManager.Pair();
					_logger.Log(LogTag, "Foreground Reconnection : " + status);
					if (EnumBlePairingStatus.PairingSuccess == status)
					{
						_configurationManager.AppMode = EnumAppMode.RfMode;

						_aadManager.StartAad();
						NotifyConnectionChangeToUi(EnumBleConnectionState.RfModeConnected);
						_logger.Log(LogTag, "Foreground Reconnection is successful");
					}
                    else if (EnumBlePairingStatus.FirmwareValidationFailed == status)
                    {
                       NotifyConnectionChangeToUi(EnumBleConnectionState.FirmwareUpdatReconnectionFailed);
                    }
					else
					{
						if (_configurationManager.IsAcousticPairingDone)
						{
							_configurationManager.AppMode = EnumAppMode.AcousticMode;
						}
						_logger.File(LogTag, "Foreground Reconnection failed : " + status);
						_logger.File(LogTag, "Please make sure both HIs are CONNECTED in iOS SETTINGS, in case of  a binaural pair.");
						_timer.StartTimer(ForegroundReconnectionTimerInterval, TryReconnection);
					}
                }
                else if (EnumAppState.Background == AppData.AppState)
				{
					EnumBlePairingStatus status = await _blePairingManager.Pair();
					_logger.Log(LogTag, "Background Reconnection : " + status);
					if (EnumBlePairingStatus.PairingSuccess == status)
					{
						_configurationManager.AppMode = EnumAppMode.RfMode;

						_aadManager.StartAad();
						NotifyConnectionChangeToUi(EnumBleConnectionState.RfModeConnected);
						_logger.Log(LogTag, "Background Reconnection is successful");
					}
                    else if (EnumBlePairingStatus.FirmwareValidationFailed == status)
                    {
                        NotifyConnectionChangeToUi(EnumBleConnectionState.FirmwareUpdatReconnectionFailed);
                    }
                    else
					{
						if (_configurationManager.IsAcousticPairingDone)
						{
							_configurationManager.AppMode = EnumAppMode.AcousticMode;
						}
						_logger.Log(LogTag, "Background Reconnection failed");
						_timer.StartTimer(BackgroundReconnectionTimerInterval, TryReconnection);
					}

				}
			}
		}

		private void BluetoothTurnedOff()
		{
			// Cleared before taking the lock so that a connect event after Bluetooth returns is
			// not muted by a pairing that Bluetooth-off cut short.
			_isPairing = false;
			lock (_lockObject)
			{
				// Teardown happens only in RF mode; there the active program info is saved (only
				// when non-empty) before notifications and AAD stop.
				if (EnumAppMode.RfMode == _configurationManager.AppMode)
				{
					_bleNotificationManager.UnRegisterNotifications();

					var activeProgramInfo = _activeProgramInfoManager.GetLatestActiveProgramInfo();
					if (activeProgramInfo != null && activeProgramInfo.Count > 0)
					{
						_activeProgramInfoManager.SaveActiveProgramInfo(activeProgramInfo);
					}

					_aadManager.StopAad();
					if (EnumPlatform.iOS == AppData.ApplicationPlatform)
					{
						DisconnectHis();
					}
					if (_configurationManager.IsAcousticPairingDone)
					{
						_configurationManager.AppMode = EnumAppMode.AcousticMode;
						NotifyConnectionChangeToUi(EnumBleConnectionState.AcousticModeFallback);
					}
				}
			}
		}

		/// <summary>
		/// Either side may be null for a monaural pair and is then skipped.
		/// </summary>
		private void DisconnectHis()
		{
			if (_pairedHis.LeftHi != null)
			{
				_bleAdapter.Disconnect(_pairedHis.LeftHi);
			}
			if (_pairedHis.RightHi != null)
			{
				_bleAdapter.Disconnect(_pairedHis.RightHi);
			}
		}

		/// <summary>
		/// In NoMode nothing is done.
		/// </summary>
		private async void BluetoothTurnedOn()
		{
            if (_configurationManager.AppMode != EnumAppMode.NoMode)
            {
                // Adding TaskDelay before performing the reconnection as this was a race condition between RF and Acoustic mode 
                // and both being active together causing for a manual reconnect failure. Currently the only way to make this wait
                // is to mindlessly put a Task.Delay but if a better way of solving this issue is found then it should replace this.
                await Task.Delay(ForegroundReconnectionTimerInterval).ConfigureAwait(false);
                try
                {
                    if (EnumPlatform.iOS == AppData.ApplicationPlatform)
                    {
                        // For a binaural pair, success on either side is enough, because the
                        // results are ORed: left false and right true gives true. For a monaural
                        // pair, only the side matching PairedHiSide is tried. If nothing
                        // connected, including the case with no matching device, TryReconnection
                        // takes over.
                        var isSuccess = false;
						if (_configurationManager.IsBinuaralPairing)
                        {
                            if (_pairedHis.LeftHi != null)
                            {
								isSuccess = await _bleAdapter.Connect(_pairedHis.LeftHi);
							}
                            if (_pairedHis.RightHi != null)
                            {
								isSuccess = isSuccess | await _bleAdapter.Connect(_pairedHis.RightHi);
							}
						}
                        else
                        {
							if (EnumEarSide.Left == _configurationManager.PairedHiSide && _pairedHis.LeftHi != null)
                            {
								isSuccess = await _bleAdapter.Connect(_pairedHis.LeftHi);
							}
							if (EnumEarSide.Right == _configurationManager.PairedHiSide && _pairedHis.RightHi != null)
                            {
								isSuccess = await _bleAdapter.Connect(_pairedHis.RightHi);
							}
						}
						if (!isSuccess)
						{
							TryReconnection();
						}
					}
                    else
					{
						// Other platforms go straight to the pairing retry loop.
						IntiatePairing();
					}
				}
                catch (Exception ex)
                {
					_logger.Log(LogTag, "Bluetooth Tunred On - catch exception - OnHiReConnectionFailed");
					NotifyConnectionChangeToUi(EnumBleConnectionState.OnHiReConnectionFailed);
					_logger.File(LogTag, "Exception with in auto reconnection");
					_logger.File(LogTag, ex.StackTrace);
				}
			}
		}

		/// <summary>
		/// Under the lock, a binaural drop is matched to its side, and the partner is disconnected
		/// so the pair goes down together. A monaural drop leaves the side Unknown.
		/// </summary>
		private void RfDisconneted(Plugin.BLE.Abstractions.Contracts.IDevice hi)
		{
			lock (_lockObject)
			{
				_logger.Log(LogTag, "RfModeDisConnected");
				if (EnumAppMode.NoMode != _configurationManager.AppMode)
				{
					var hiSide = EnumEarSide.Unknown;
					if (_configurationManager.IsBinuaralPairing)
					{
						if (hi.Equals(_pairedHis.LeftHi))
						{
							hiSide = EnumEarSide.Left;
							_bleAdapter.Disconnect(_pairedHis.RightHi);
						}
						else if (hi.Equals(_pairedHis.RightHi))
						{
							hiSide = EnumEarSide.Right;
							_bleAdapter.Disconnect(_pairedHis.LeftHi);
						}
					}
					// RF-mode teardown mirrors BluetoothTurnedOff and includes the acoustic
					// fallback.
					if (EnumAppMode.RfMode == _configurationManager.AppMode)
					{
						_bleNotificationManager.UnRegisterNotifications();
						var activeProgramInfo = _activeProgramInfoManager.GetLatestActiveProgramInfo();
						if (activeProgramInfo != null && activeProgramInfo.Count > 0)
						{
							_activeProgramInfoManager.SaveActiveProgramInfo(activeProgramInfo);
						}

						_aadManager.StopAad();
						if (_configurationManager.IsAcousticPairingDone)
						{
							_configurationManager.AppMode = EnumAppMode.AcousticMode;
							NotifyConnectionChangeToUi(EnumBleConnectionState.AcousticModeFallback);
						}
						// A side-specific notice is sent only when BLE is still on, the HI is
						// flagged in RF state and the side was identified.
						if (_bleAdapter.GetBleState() && _configurationManager.IsHiInRfState && EnumEarSide.Unknown != hiSide)
						{
							if (EnumEarSide.Left == hiSide)
							{
								NotifyConnectionChangeToUi(EnumBleConnectionState.LeftHiDisconnected);
							}
							else if (EnumEarSide.Right == hiSide)
							{
								NotifyConnectionChangeToUi(EnumBleConnectionState.RightHiDisconnected);
							}
						}
					}

					// Attempting reconnection only in the case of iOS since Android Pairing
					// includes attempting reconnection already inside the pair call
					if (EnumPlatform.iOS == AppData.ApplicationPlatform)
					{
						try
						{
							if (_configurationManager.IsBinuaralPairing)
							{
								if (_pairedHis.LeftHi != null)
									_bleAdapter.Connect(_pairedHis.LeftHi);
								if (_pairedHis.RightHi != null)
									_bleAdapter.Connect(_pairedHis.RightHi);
							}
                            else if (hi != null)
                            {
								_bleAdapter.Connect(hi);
							}
							return; //Skip showing reconnect failure on UI
						}
						catch (Exception ex)
						{
							_logger.Log(LogTag, "RfDisConnected - catch exception - OnHiReConnectionFailed");
							NotifyConnectionChangeToUi(EnumBleConnectionState.OnHiReConnectionFailed);
							_logger.File(LogTag, "Exception with in auto reconnection");
							_logger.File(LogTag, ex.StackTrace);
						}
					}
				}
			}
		}

		/// <summary>
		/// Resets the pairing attempt budget to 3 first, then does nothing more while pairing is in
		/// progress. Otherwise the UI hears OnHiReConnected, and the connected-device count decides
		/// the next step.
		/// </summary>
		private void RfModeConnected(Plugin.BLE.Abstractions.Contracts.IDevice hi)
		{
			_retryCount = 3;
			_logger.Log(LogTag, "RfModeConnected");
			_logger.Log(LogTag, " isPairing flag at RfModeConnected: " + _isPairing);
            
            if (_isPairing)
            {
                return;
            }

            _logger.Log(LogTag, "RfModeConnected - OnHiReConnected");
            NotifyConnectionChangeToUi(EnumBleConnectionState.OnHiReConnected);
            var connectedHis = _bleAdapter.GetConnectedDevices();
			
			// On Android, a binaural pair with both devices up is paired. With one up, its ID
			// string is compared to the stored RF addresses, and the other side is connected, so
			// the second connect event then finds two devices. A monaural pair needs exactly one
			// device up.
			if (EnumPlatform.Android == AppData.ApplicationPlatform)
			{
				if (null != connectedHis)
				{
					if (_configurationManager.IsBinuaralPairing)
					{
						if (2 == connectedHis.Count)
						{
							IntiatePairing();
						}
						else
						{
							try
							{
								if (hi.Id.ToString().Equals(_configurationManager.RfAddressLeft))
								{
									Connect(_pairedHis.RightHi);
								}
								else if (hi.Id.ToString().Equals(_configurationManager.RfAddressRight))
								{
									Connect(_pairedHis.LeftHi);
								}
							}
							catch (Exception ex)
							{
								_logger.Log(LogTag, "RfModeConnected - catch exception - OnHiReConnectionFailed");
								NotifyConnectionChangeToUi(EnumBleConnectionState.OnHiReConnectionFailed);
								_logger.File(LogTag, "Exception with in auto reconnection");
								_logger.File(LogTag, ex.StackTrace);
							}
						}
					}
					else if (1 == connectedHis.Count)
					{
						IntiatePairing();
					}
				}
			}
			else
			{
				// Elsewhere the count must match the pairing type, 2 for binaural and 1 for
				// monaural. Any other count, or none, is reported as a failed reconnection.
				if (null != connectedHis && connectedHis.Count > 0)
				{
					var connectedHisCount = connectedHis.Count;
					if (_configurationManager.IsBinuaralPairing && 2 == connectedHisCount || 
                        !_configurationManager.IsBinuaralPairing && 1 == connectedHisCount)
                    {
                        IntiatePairing();
                    }
					else
					{
						_logger.Log(LogTag, "1. RfModeConnected - OnHiReConnectionFailed");
                        NotifyConnectionChangeToUi(EnumBleConnectionState.OnHiReConnectionFailed);
					}
				}
				else
				{
					_logger.Log(LogTag, "2. RfModeConnected - OnHiReConnectionFailed");
                    NotifyConnectionChangeToUi(EnumBleConnectionState.OnHiReConnectionFailed);
				}
			}
		}

		/// <summary>
		/// A false result and an exception both report OnHiReConnectionFailed; success needs no
		/// action here because the device's own connect event follows.
		/// </summary>
		private async void Connect(Plugin.BLE.Abstractions.Contracts.IDevice device)
		{
			try
			{
				if (!await _bleAdapter.ConnectWithTimeout(device, ConnectionTimeout, true))
				{
					_logger.Log(LogTag, "RfModeConnected - catch exception - OnHiReConnectionFailed");
					NotifyConnectionChangeToUi(EnumBleConnectionState.OnHiReConnectionFailed);
					_logger.File(LogTag, "Exception with in auto reconnection");
				}
			}
			catch (Exception ex)
			{
				_logger.Log(LogTag, "RfModeConnected - catch exception - OnHiReConnectionFailed");
				NotifyConnectionChangeToUi(EnumBleConnectionState.OnHiReConnectionFailed);
				_logger.File(LogTag, "Exception with in auto reconnection");
				_logger.File(LogTag, ex.StackTrace);
			}
		}

		/// <summary>
		/// Loops until pairing succeeds, firmware validation fails, RF mode is reached or
		/// _retryCount runs out. Each pass pairs both stored devices and waits 1500 ms. From 3 the
		/// count yields three attempts (3, 2, 1 → 0). A count of 0 or less still allows one
		/// attempt, because the check comes after the body.
		/// </summary>
		private async Task IntiatePairing()
        {
			_isPairing = true;
			EnumBlePairingStatus pairingStatus;
            do
            {
                if (EnumAppMode.RfMode == _configurationManager.AppMode)
                {
					_isPairing = false;
					return;
                }

				pairingStatus = await _blePairingManager.Pair(new List<Plugin.BLE.Abstractions.Contracts.IDevice>
				{
					_pairedHis.LeftHi,
					_pairedHis.RightHi
				});

                if (EnumBlePairingStatus.PairingSuccess == pairingStatus)
                {
                    _configurationManager.AppMode = EnumAppMode.RfMode;
                    NotifyConnectionChangeToUi(EnumBleConnectionState.RfModeConnected);
					_isPairing = false;
					return;
                }

                if (EnumBlePairingStatus.FirmwareValidationFailed == pairingStatus)
                {
					NotifyConnectionChangeToUi(EnumBleConnectionState.FirmwareUpdatReconnectionFailed);
					_isPairing = false;
					return;
                }

                // A status that is not in-progress is reported as failed on every pass, while
                // looping continues.
                if (EnumBlePairingStatus.PairingInProgress != pairingStatus)
                {
                    NotifyConnectionChangeToUi(EnumBleConnectionState.OnHiReConnectionFailed);
                }

                //Giving some wait time before retry,In FW team suggest even if pairing is failed before pairing done in initial connection, we need to wait for iOS
                await Task.Delay(1500).ConfigureAwait(false); 
                _retryCount--;
            } while (EnumBlePairingStatus.PairingSuccess != pairingStatus && _retryCount > 0 && EnumAppMode.RfMode != _configurationManager.AppMode);

            // Ending while still in progress counts as failure; any other exhausted result drops
            // back to acoustic mode if acoustic pairing exists.
            if (EnumBlePairingStatus.PairingInProgress == pairingStatus)
            {
                NotifyConnectionChangeToUi(EnumBleConnectionState.OnHiReConnectionFailed);
            }
			else if (_configurationManager.IsAcousticPairingDone)
			{
				_configurationManager.AppMode = EnumAppMode.AcousticMode;
			}
			_isPairing = false;
        }

		/// <summary>
		/// Callbacks run synchronously, in the order they were resolved; with none registered this
		/// is a no-op.
		/// </summary>
		private void NotifyConnectionChangeToUi(EnumBleConnectionState connectionState)
		{
			if (null != _bleConnectionCallbacks)
			{
				foreach (IBleConnectionCallback callbackInstance in _bleConnectionCallbacks)
				{
					callbackInstance.ConnectionChanged(connectionState);
				}
			}
		}

        /// <summary>
        /// Each service is resolved only when registered, so a missing registration leaves its
        /// field null instead of throwing. Resolving IEnumerable returns every registered callback.
        /// </summary>
        private void ResolveContainerObjects()
        {
			using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
			{
				if (scope.IsRegistered<IAndroidPairingManager>())
				{
					_androidPairingManager = scope.Resolve<IAndroidPairingManager>();
				}

				if (scope.IsRegistered<IBleConnectionCallback>())
				{
					_bleConnectionCallbacks = scope.Resolve<IEnumerable<IBleConnectionCallback>>();
				}

				if (scope.IsRegistered<ITimer>())
				{
					_timer = scope.Resolve<ITimer>();
				}
			}
		}

        #endregion
	}
}
