/*
 * Runs application startup as a fixed sequence in Run, with subclasses supplying most steps
 * through the abstract hooks. First the foundation layer is initialized and two configuration
 * values are copied into AppData. Next every Register* method adds to the shared
 * AutofacContainer.ContainerBuilder. Only then is AutofacContainer.IoCContainer handed to
 * GetAutofacIContainer and used by the locator. Logging, databases, brand, audiogram limits,
 * localization, transmission curve, backend check and managers follow. RegisterAppClasses is the
 * one virtual registration step defined here; it maps this layer's repositories, managers,
 * database updaters, recommendation and cloud-sync types, mostly as single shared instances.
 */
using Acoustic.Core.BusinessLayer.Bootstrapper;
using Acoustic.Core.BusinessLayer.Configuration;
using Autofac;
using Basic.Core.BusinessLayer.AuthenticationManager;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.DBUpdater;
using Basic.Core.BusinessLayer.PuretoneGainCalculator;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Basic.Core.BusinessLayer.ShoeboxIntegration;
using Basic.Core.DataAccessLayer;
using Basic.Core.DataAccessLayer.DbAdmin;
using Basic.Core.DataLayer;
using Basic.Core.ServiceAccessLayer;
using Foundation.Core.BusinessLayer.Bootstrapper;
using Foundation.Core.BusinessLayer.Configuration;
using FoundationUI.Core.MVVM;
using MobileFitting.Core.BusinessLayer.Bootstrapper;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;

namespace Basic.Core.BusinessLayer.Bootstrapper
{
    /// <summary>
    /// Implements the MobileFitting, Foundation and Acoustic bootstrapper contracts; Run drives all
    /// three through one ordered sequence.
    /// </summary>
    public abstract class BootstrapperBase : IMobileFittingBootstrapper, IFoundationBootstrapper, IAcousticBootstrapper
    {
        /// <summary>
        /// Sequence the bootstrapping
        /// </summary>
        public void Run()
        {
            // The foundation layer is initialized with a null configuration, so whatever the
            // subclass does must cope without one; it runs before anything else reads
            // configuration or registers types.
            InitializeFoundationLayer(null);
            // Both values are read from MFAppConfiguration.ConfigDictionary before any
            // registration, so code registered and resolved later can read them from AppData.
            AppData.VersionCheckUri = MFAppConfiguration.ConfigDictionary["VersionCheckUri"];
            AppData.AuthenticationServerUrl = MFAppConfiguration.ConfigDictionary["AuthenticationServerUrl"];
            // Every registration step writes to the same ContainerBuilder, and all of them run
            // before the container is handed over or resolved from.
            RegisterFoundationClasses(AutofacContainer.ContainerBuilder);
            // The MobileFitting layer is initialized for EnumApplication.Basic with the default
            // null context.
            InitializeMobileFitting(EnumApplication.Basic);
            RegisterMobileFittingClasses(AutofacContainer.ContainerBuilder);
            RegisterAcousticClasses(AutofacContainer.ContainerBuilder);
            RegisterFoundationUiClasses(AutofacContainer.ContainerBuilder);
            // App registrations come last; Autofac uses the last registration as the default for a
            // service, so a type registered here overrides an earlier one for the same interface.
            RegisterAppClasses(AutofacContainer.ContainerBuilder);

            // Called only after every Register* step, so the container passed in reflects all
            // registrations; InitializeLocator and the later steps depend on this container.
            GetAutofacIContainer(AutofacContainer.IoCContainer);

            // Must come after GetAutofacIContainer, because it resolves ILocator from
            // AutofacContainer.IoCContainer.
            InitializeLocator();

            // The logger starts first among these, then the foundation database before the app
            // database, followed by backup and restore setup.
            InitializeLogger();
            InitializeFoundationDatabase();
            InitializeAppDatabase();
            InitializeBackupRestore();

            // Inizialize the AppBrand
            SetFoundationAppBrand();

            SetAudiogramMaxValue();

            // Called without an argument, so the default EnumLanguage.English is used at startup.
            ConfigureLocalization();

            ApplyTransmissionCurve();
            // The transmission curve is applied before the backend check starts, and the
            // FoundationApp managers are started last.
            StartServerBackendCheck();
           
            // Start FoundationApp Managers
            InitializeFoundationManagers();
        }

        /// <summary>
        /// Set the current Transmission curve
        /// </summary>
        public abstract void ApplyTransmissionCurve();

        /// <summary>
        /// Initializes the FoundationApp managers asynchronously
        /// </summary>
        public abstract void InitializeFoundationManagers();

        /// <summary>
        /// Sets up localization; Run relies on the English default, and other callers may pass a
        /// different starting language.
        /// </summary>
        public abstract void ConfigureLocalization(EnumLanguage initLanguage = EnumLanguage.English);

        /// <summary>
        /// Start Server Backend Check
        /// </summary>
        public abstract void StartServerBackendCheck();

        /// <summary>
        /// Initializes the Updater.
        /// </summary>
        public abstract void InitializeAppDatabase();

        /// <summary>
        /// Sets up backup and restore; Run calls it right after InitializeAppDatabase.
        /// </summary>
        public abstract void InitializeBackupRestore();

        /// <summary>
        /// Registers the core classes in the autofac container.
        /// </summary>
        public virtual void RegisterAppClasses(ContainerBuilder containerBuilder)
        {
            // App Database
            containerBuilder.RegisterType<AudiogramRepository>().As<IAudiogramRepository>().SingleInstance();
            // SingleInstance makes Autofac share one instance per container among all consumers of
            // the interface.
            containerBuilder.RegisterType<ConfigurationRepository>().As<IConfigurationRepository>().SingleInstance();
            containerBuilder.RegisterType<CustomerRepository>().As<ICustomerRepository>().SingleInstance();
            containerBuilder.RegisterType<HiDataRepository>().As<IHiDataRepository>().SingleInstance();
            containerBuilder.RegisterType<RecommendationRepository>().As<IRecommendationRepository>().SingleInstance();
            containerBuilder.RegisterType<SoundComfortRepository>().As<ISoundComfortRepository>().SingleInstance();
            // Registered without SingleInstance, so Autofac creates a new ClusterDataRepository
            // for each resolve.
            containerBuilder.RegisterType<ClusterDataRepository>().As<IClusterDataRepository>();
            containerBuilder.RegisterType<DeletedDatasetRepository>().As<IDeletedDatasetRepository>().SingleInstance();

            // Shoebox
            containerBuilder.RegisterType<ShoeboxRepository>().As<IShoeboxRepository>().SingleInstance();

            // DataLayer
            containerBuilder.RegisterType<GuidCreator>().SingleInstance();

            // IntegrationLayer
            containerBuilder.RegisterType<MobileFitting.Core.BusinessLayer.AuthenticationManager.Authentication>().SingleInstance();
            // Registered without As, so Autofac resolves it only by its own concrete type; the
            // same applies to every registration below that has no As.
            containerBuilder.RegisterType<MobileFitting.Core.ServiceAccessLayer.AuthenticationManager.AuthenticationManager>().SingleInstance();
            containerBuilder.RegisterType<ShoeboxIntergrator>().SingleInstance();
            containerBuilder.RegisterType<Basic.Core.BusinessLayer.ShoeboxIntegration.ShoeboxValidator>().SingleInstance();
            containerBuilder.RegisterType<MergeShoeboxData>().SingleInstance();

            // DataBaseManager
            containerBuilder.RegisterType<Basic.Core.BusinessLayer.DBManager.ConfigurationManager>().As<IConfigurationManager>().SingleInstance();
            containerBuilder.RegisterType<CustomerDataManager>().As<ICustomerDataManager>().SingleInstance();
            containerBuilder.RegisterType<CustomerSettingManager>().As<ICustomerSettingManager>().SingleInstance();
            containerBuilder.RegisterType<HiDataManager>().As<IHiDataManager>().SingleInstance();
            containerBuilder.RegisterType<HiBrandNameConverter>().As<IHiBrandNameConverter>().SingleInstance();

            // DataBaseModule
            containerBuilder.RegisterType<DbAdmin>().As<IDbAdmin>().SingleInstance();
            // Each database updater is registered by concrete type as a single instance, next to
            // DbUpdaterFacade, and can be resolved directly by that type.
            containerBuilder.RegisterType<DbUpdater110>().SingleInstance();
            containerBuilder.RegisterType<DbUpdater200>().SingleInstance();
            containerBuilder.RegisterType<DbUpdater300>().SingleInstance();
            containerBuilder.RegisterType<DbUpdater303>().SingleInstance();
            containerBuilder.RegisterType<DbUpdater310>().SingleInstance();
            containerBuilder.RegisterType<DbUpdater320>().SingleInstance();
            containerBuilder.RegisterType<DbUpdaterFacade>().SingleInstance();
            containerBuilder.RegisterType<HiDataDeserializer>().SingleInstance();

            // BusinessLayer
            containerBuilder.RegisterType<PuretoneGainCalculator.GainCalculator>().SingleInstance();
            containerBuilder.RegisterType<PuretoneGainCalculator.SupportedDevices>().SingleInstance();
            containerBuilder.RegisterType<PuretoneGainCalculator.TransmissionCurveRepository>().SingleInstance();

            containerBuilder.RegisterType<RecommendationEngine.RecommendationEngine>().As<IRecommendationEngine>()
                .SingleInstance();
            containerBuilder.RegisterType<RecommendationGet>().SingleInstance();
            containerBuilder.RegisterType<RecommendationSet>().SingleInstance();
            containerBuilder.RegisterType<RecommendationToDb>().SingleInstance();
            containerBuilder.RegisterType<RecommendationUtility>().SingleInstance();
            containerBuilder.RegisterType<UserSelectionValidator>().SingleInstance();
            containerBuilder.RegisterType<MobileFitting.Core.BusinessLayer.RecommendationEngine.Validator>().SingleInstance();

            // Add AcousticalParameters
            containerBuilder.RegisterType<Coupling.AcousticalParameters>().SingleInstance();

            // ServiceAccessLayer
            containerBuilder.RegisterType<CloudSyncManager>().SingleInstance();
            containerBuilder.RegisterType<CloudDataEncoder>().SingleInstance();
            containerBuilder.RegisterType<CloudDataDecoder>().SingleInstance();
            containerBuilder.RegisterType<AudiogramMapping>().SingleInstance();
            containerBuilder.RegisterType<CustomerMapping>().SingleInstance();
            containerBuilder.RegisterType<RecommendationMapping>().SingleInstance();
            containerBuilder.RegisterType<Utility>().SingleInstance();
            containerBuilder.RegisterType<DocumentVersion>().SingleInstance();
            containerBuilder.RegisterType<EnumerationMapping>().SingleInstance();
            containerBuilder.RegisterType<DbUpdaterCloudData>().SingleInstance();
            // The web client is exposed only through IWebClient, so consumers must request the
            // interface.
            containerBuilder.RegisterType<WebClient>().As<IWebClient>().SingleInstance();

            // Utilities
            containerBuilder.RegisterType<Coupling.AcousticalParameters>().SingleInstance();
            containerBuilder.RegisterType<Utilities.CoreUtils>().SingleInstance();
            containerBuilder.RegisterType<Utilities.PairingController>().SingleInstance();
            containerBuilder.RegisterType<ClusterFactory>().As<IClusterFactory>().SingleInstance();
            //Google Drive
            containerBuilder.RegisterType<Core.BusinessLayer.GoogleDrive.GoogleDriveService>().As <Core.BusinessLayer.GoogleDrive.IGoogleDriveService>().SingleInstance();
            // No SingleInstance here, so each resolve of IRecommendationFacade gets a new
            // RecommendationFacade.
            containerBuilder.RegisterType<Basic.Core.BusinessLayer.RecommendationEngine.RecommendationFacade>().As<IRecommendationFacade>();
            containerBuilder.RegisterType<Statistics>().SingleInstance();
        }

        /// <summary>
        /// The remaining abstract members are hooks that Run calls in its fixed order; subclasses
        /// supply their bodies.
        /// </summary>
        public abstract void SetAudiogramMaxValue();

        public abstract void SetFoundationAppBrand();

        public abstract void InitializeFoundationLayer(FoundationBootstrapperConfiguration configuration);

        public abstract void InitializeLogger();

        public abstract void InitializeFoundationDatabase();

        public abstract void RegisterAcousticClasses(ContainerBuilder containerBuilder);

        public abstract void RegisterFoundationClasses(ContainerBuilder containerBuilder);

        public abstract void InitializeMobileFitting(EnumApplication applicationName, object context = null);

        public abstract void RegisterMobileFittingClasses(ContainerBuilder containerBuilder);

        /// <summary>
        /// Receives AutofacContainer.IoCContainer after all registrations are done.
        /// </summary>
        public abstract void GetAutofacIContainer(IContainer container);

        private static void InitializeLocator()
        {
            // The locator is itself taken from the container and then given that same container
            // for later lookups.
            var locator = AutofacContainer.IoCContainer.Resolve<ILocator>();
            locator.SetContainer(AutofacContainer.IoCContainer);
        }

        /// <summary>
        /// Registers the FoundationUI classes.
        /// </summary>
        private static void RegisterFoundationUiClasses(ContainerBuilder containerBuilder)
        {
            // A new FoundationUI bootstrapper is created directly rather than resolved, because
            // the container is not yet used at this point in Run.
            var bootstrapper = new FoundationUI.Core.Bootstrapper.FoundationUiBootstrapper();
            bootstrapper.RegisterFoundationUiClasses(containerBuilder);
        }
    }
}
