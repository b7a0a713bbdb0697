/*
 * Registers the BLE layer's database, parser, communication and manager classes with an Autofac
 * container, each as a single shared instance per container. Some are exposed through an interface
 * and others only as their concrete class, which decides how constructors must ask for them.
 * Database initialization is left to a derived class.
 */
using Autofac;
using Foundation.Core.BusinessLayer.Bootstrapper;

namespace BluetoothLE.Core.BusinessLayer.Bootstrapper
{
    public abstract class BluetoothLeBootstrapperBase : IBluetoothLeBootstrapper
    {
        /// <summary>
        /// Abstract: each derived bootstrapper supplies its own database setup, and nothing in this
        /// class calls it.
        /// </summary>
        public abstract void InitializeBluetoothLeDatabase();

        #region Public Methods

        /// <summary>
        /// Virtual, so a derived bootstrapper can add to or replace these registrations; in Autofac
        /// a later registration for the same service becomes the default.
        /// </summary>
        public virtual void RegisterBluetoothLeClasses(ContainerBuilder containerBuilder)
        {
            // register database classes
            containerBuilder.RegisterType<DataLayer.BleDataBase>().SingleInstance();
            // Repositories are exposed through their interfaces, while the demo repositories are
            // registered only as concrete types and can only be resolved by class.
            containerBuilder.RegisterType<DataAccessLayer.DeviceInformationRepository>().As<DataAccessLayer.IDeviceInformationRepository>().SingleInstance();
            containerBuilder.RegisterType<DataAccessLayer.DeviceInformationDemoRepository>().SingleInstance();
            containerBuilder.RegisterType<DataAccessLayer.Fb4HDataRepository>().As<DataAccessLayer.IFb4HDataRepository>().SingleInstance();
            containerBuilder.RegisterType<DataAccessLayer.Fb4HDataDemoRepository>().SingleInstance();
            containerBuilder.RegisterType<BusinessLayer.DBManager.DeviceInformationManager>().As<BusinessLayer.DBManager.IDeviceInformationManager>().SingleInstance();
            containerBuilder.RegisterType<BusinessLayer.DBManager.Fb4HDataManager>().As<BusinessLayer.DBManager.IFb4HDataManager>().SingleInstance();


            // register bluetooth le framework classes
            containerBuilder.RegisterType<AnswerParser.ActiveProgramInfoParser.D10.V5.ActiveProgramInfoParser>().SingleInstance();
            // The service parsers are registered as concrete classes because BleAnswerParser's
            // constructor takes them by class, not by interface.
            containerBuilder.RegisterType<AnswerParser.BatteryServiceParser>().SingleInstance();
            // As a single instance, BleAnswerParser builds its UUID parser table once per
            // container.
            containerBuilder.RegisterType<AnswerParser.BleAnswerParser>().As<AnswerParser.IBleAnswerParser>().SingleInstance();
            containerBuilder.RegisterType<AnswerParser.BondedDeviceProcessor>().As<AnswerParser.IBondedDeviceProcessor>().SingleInstance();
            containerBuilder.RegisterType<AnswerParser.DeviceInfoServiceParser>().SingleInstance();
            containerBuilder.RegisterType<AnswerParser.Fb4HParser>().SingleInstance();
            containerBuilder.RegisterType<AnswerParser.DeviceInfoServiceParser>().SingleInstance();
            containerBuilder.RegisterType<AnswerParser.TaltalinBondingServiceParser>().SingleInstance();
            containerBuilder.RegisterType<AnswerParser.TaltalinHiServiceParser>().SingleInstance();
            containerBuilder.RegisterType<AnswerParser.TerminalIoServiceParser>().SingleInstance();
            containerBuilder.RegisterType<Utilities.BleUtilities>().SingleInstance();
            // One BondingService per container, so every consumer shares its bonded-device lists.
            containerBuilder.RegisterType<BondedDevices.BondingService>().As<BondedDevices.IBondingService>().SingleInstance();
            containerBuilder.RegisterType<Commands.CommandFactory>().SingleInstance();
            containerBuilder.RegisterType<Communication.ActiveProgramInfoManager>().As<Communication.IActiveProgramInfoManager>().SingleInstance();
            containerBuilder.RegisterType<Communication.BatteryStatusManager>().As<Communication.IBatteryStatusManager>().SingleInstance();
            // BondingService asks for Lazy<IBleAdapter>; Autofac supplies that relationship
            // automatically from this registration and creates the adapter on first access.
            containerBuilder.RegisterType<Communication.BleAdapter>().As<Communication.IBleAdapter>().SingleInstance();
            containerBuilder.RegisterType<Communication.BleCommandManager>().As<Foundation.Core.BusinessLayer.BleSupport.IBleCommandManager>().SingleInstance();
            containerBuilder.RegisterType<Communication.BleConnectionManager>().As<Communication.IBleConnectionManager>().SingleInstance();
            containerBuilder.RegisterType<Communication.BleNotificationManager>().As<Communication.IBleNotificationManager>().SingleInstance();
            containerBuilder.RegisterType<Communication.ObleVolumeManager>().As<Communication.IObleVolumeManager>().SingleInstance();
            // PairedHis is resolved by class, matching BondingService's constructor.
            containerBuilder.RegisterType<Communication.PairedHis>().SingleInstance();
            containerBuilder.RegisterType<DataFetchingService.DataFetchingService>().As<DataFetchingService.IDataFetchingService>().SingleInstance();
            containerBuilder.RegisterType<DeviceAccess.BleDeviceAccess>().As<DeviceAccess.IBleDeviceAccess>().SingleInstance();
            containerBuilder.RegisterType<DeviceAccess.CommandPersistence>().As<DeviceAccess.ICommandPersistence>().SingleInstance();
            containerBuilder.RegisterType<Fb4H.Fb4HManager>().As<Fb4H.IFb4HManager>().SingleInstance();
            containerBuilder.RegisterType<Fb4H.Fb4HCalculator>().SingleInstance();
            containerBuilder.RegisterType<Fb4H.Fb4HUtils>().SingleInstance();
            containerBuilder.RegisterType<Manager.TvBoxManager>().As<Manager.ITvBoxManager>().SingleInstance();
            containerBuilder.RegisterType<Manager.PhoneClipManager>().As<Manager.IPhoneClipManager>().SingleInstance();
            containerBuilder.RegisterType<Manager.NeleManager>().As<Manager.INeleManager>().SingleInstance();
            containerBuilder.RegisterType<Manager.FlightModeManager>().SingleInstance();
            containerBuilder.RegisterType<Manager.HiStatus>().As<Manager.IHiStatus>().SingleInstance();
            containerBuilder.RegisterType<Manager.GenericProgramManager>().SingleInstance();
            // Registering a type As itself gives the same result as registering it with no As
            // call.
            containerBuilder.RegisterType<Manager.FirmwareVolumeTuning>().As<Manager.FirmwareVolumeTuning>().SingleInstance();
            containerBuilder.RegisterType<PairingManager.BlePairingManager>().As<PairingManager.IBlePairingManager>().SingleInstance();
            containerBuilder.RegisterType<AnswerParser.ActiveProgramInfoParser.ActiveProgramInfoFactory>().As<AnswerParser.ActiveProgramInfoParser.ActiveProgramInfoFactory>().SingleInstance();

        }

        #endregion
    }
}
