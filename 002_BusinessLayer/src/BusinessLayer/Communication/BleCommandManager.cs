/*
 * Executes application-level commands over BLE. A CommandFactory turns each ICommand into a
 * BleCommand that carries the service, characteristic and operation, and the command is then
 * applied to every paired device on the requested ear side. Writes send the command string, while
 * Read and Notify operations start notifications on the target characteristic. Commands aimed at
 * the advanced control characteristic then start the active program info timer. Adapter failures
 * are reported to the ICommandProcessorCallback instances resolved from the Autofac container at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using BluetoothLE.Core.BusinessLayer.Commands;
using BluetoothLE.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.BleSupport;
using Foundation.Core.BusinessLayer.CommandProcessor;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions.Contracts;
using IDevice = Plugin.BLE.Abstractions.Contracts.IDevice;

namespace BluetoothLE.Core.BusinessLayer.Communication
{
    public class BleCommandManager : IBleCommandManager
    {
        private const string LogTag = "BleCommandManager";
        private readonly IActiveProgramInfoManager _activeProgramInfoManager;
        private readonly Lazy<IBleAdapter> _bleAdapterObj;
        private readonly CommandFactory _commandFactory;
        private readonly ILogger _logger;
        private readonly IAppCenterTracker _appCenterTracker;
        private readonly PairedHis _pairedHis;
        /// <summary>
        /// Null when no ICommandProcessorCallback is registered; set once in the constructor and
        /// not refreshed.
        /// </summary>
        private IEnumerable<ICommandProcessorCallback> _commandProcessorCallbacks;
        /// <summary>
        /// Last BleCommand sent to any device; as a field it outlives a single ExecuteCommand call.
        /// </summary>
        private BleCommand _currentcommand;

        public BleCommandManager(Lazy<IBleAdapter> bleAdapter, CommandFactory commandFactory, PairedHis pairedHis,
            IActiveProgramInfoManager activeProgramInfoManager, ILogger logger, IAppCenterTracker appCenterTracker)
        {
            _bleAdapterObj = bleAdapter;
            _commandFactory = commandFactory;
            _activeProgramInfoManager = activeProgramInfoManager;
            _pairedHis = pairedHis;
            _logger = logger;
            _appCenterTracker = appCenterTracker;
            // Callbacks are resolved once here, so implementations registered in the container
            // afterwards are not seen.
            ResolveContainerObjects();
        }

        private IBleAdapter _bleAdapter
        {
            get
            {
                try
                {
                    return _bleAdapterObj.Value;
                }
                catch (Exception exception)
                {
                    _logger.Log(LogTag, "Exception accessing the lazy object of IBleAdapter : " + exception.StackTrace);
                    return null;
                }
            }
        }
        /// <summary>
        /// Returns false, with no logging and no callbacks, when the factory yields no BleCommand.
        /// For HiSide Both, left is handled before right, and the flag reflects only the last
        /// device handled: a left write returning false followed by a right write returning true
        /// gives true. An operation of None leaves the flag at its earlier value.
        /// </summary>
        public async Task<bool> ExecuteCommand(ICommand command)
        {
            var cmdExecutionStatus = false;
            var bleCommand = _commandFactory.GetCommand(command);
            if (bleCommand == null)
            {
                return false;
            }
            try
            {
                _logger.Log(LogTag, "ExecuteCommand method is called");
                _logger.Log(LogTag, "ExecuteCommand for HI Side " + command.HiSide.ToString());
                _logger.File("TA-Logger RRC", "Classifier=" + bleCommand.Classifier.ToString() + ", CommandID=" + bleCommand.CommandId.ToString() + ", HiSide=" + bleCommand.HiSide.ToString());
                var devices = _pairedHis.GetList(command.HiSide);
                foreach (var pairedHi in devices)
                {
                    if (pairedHi != null)
                    {
                        var service = await _bleAdapter.GetService(pairedHi, bleCommand.ServiceUuid);
                        var characteristic = await _bleAdapter.GetCharacteristic(service, bleCommand.CharacteristicUuid);
                        _currentcommand = bleCommand;
                        switch (bleCommand.Operation)
                        {
                            case EnumBleOperation.Write:
                                cmdExecutionStatus = await _bleAdapter.Write(characteristic, bleCommand.GetCommandString());
                                break;
                            case EnumBleOperation.Read:
                                // Read is handled the same way as Notify: a subscription with no
                                // callback, not a one-off read.
                                cmdExecutionStatus = await _bleAdapter.StartNotify(characteristic, null);
                                break;
                            case EnumBleOperation.Notify:
                                cmdExecutionStatus = await _bleAdapter.StartNotify(characteristic, null);
                                break;
                            case EnumBleOperation.None:
                                break;
                        }
                        _logger.Log(LogTag, "Executed Command on HI : " + pairedHi.Id.ToString());
                    }
                }
                // Runs after all devices are handled, so the timer starts once per command, not
                // once per device.
                if (_currentcommand != null && Configuration.TaltalinHiService.AdvancedControlCommand
                    == _currentcommand.CharacteristicUuid)
                {
                    _activeProgramInfoManager.StartActiveProgramInfoTimer();
                }
            }
            catch (BluetoothLeException exception)
            {
                _logger.File(LogTag, "BluetoothLeException occured in ExecuteCommand()\n" + exception.Message + "\n" +
                    exception.StackTrace);
                _appCenterTracker.TrackEvents(exception);
                if (_commandProcessorCallbacks != null)
                {
                    foreach (var commandProcessorCallback in _commandProcessorCallbacks)
                    {
                        commandProcessorCallback?.CommandProcessed(CommandProcessingStatus.Failed, command);
                    }
                }
            }
            return cmdExecutionStatus;
        }

        /// <summary>
        /// Opens a short-lived lifetime scope on the global container to check the registration and
        /// then resolve every callback implementation as one sequence.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var lifetimeScope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                if (lifetimeScope.IsRegistered<ICommandProcessorCallback>())
                {
                    _commandProcessorCallbacks = lifetimeScope.Resolve<IEnumerable<ICommandProcessorCallback>>();
                }
            }
        }
    }
}
