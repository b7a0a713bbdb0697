/*
 * Performs the Android-side startup wiring for the Basic app. The constructor creates three
 * sub-bootstrappers (acoustic, foundation and mobile-fitting), and each layer-specific override
 * forwards to one of them. RegisterAppClasses adds the app's own types to Autofac and stores the
 * built container in the static AutofacContainer.IoCContainer. Every later step that resolves a
 * service depends on that container already existing. Those steps each open a short lifetime
 * scope, resolve what they need, then use the objects after the scope closes. They set database
 * and backup paths, brand, device name, audiogram maximum and database updates. Shared results go
 * to the static DbData and AppData holders.
 */
using Acoustic.Core.BusinessLayer.Bootstrapper;
using Acoustic.Droid.ApplicationLayer.Bootstrapper;
using Autofac;
using Basic.Core.BusinessLayer.AuthenticationManager;
using Basic.Core.BusinessLayer.Bootstrapper;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.DBUpdater;
using Basic.Core.ServiceAccessLayer;
using Basic.Droid.ApplicationLayer.BackupRestore;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Managers.Authentication;
using Basic.Droid.ApplicationLayer.PureTone;
using Basic.Droid.ApplicationLayer.Utilities;
using Foundation.Core.BusinessLayer.Bootstrapper;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Droid.ApplicationLayer.Bootstrapper;
using MobileFitting.Core.BusinessLayer.Bootstrapper;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;
using MobileFitting.Droid.ApplicationLayer.Bootstrapper;
using MobileFitting.Droid.ApplicationLayer.PureToneEstimation;
using EnumApp = Foundation.Core.BusinessLayer.Configuration.EnumApplication;
using EnumBrand = Foundation.Core.BusinessLayer.Configuration.EnumBrand;
using Application = Android.App.Application;
using File = System.IO.File;
using Environment = System.Environment;
using Path = System.IO.Path;
using PureTonePlayer = Basic.Droid.ApplicationLayer.PureTone.PureTonePlayer;
using AndroidDeviceInfo = Basic.Droid.ApplicationLayer.Utilities.AndroidDeviceInfo;

namespace Basic.Droid.ApplicationLayer.Bootstrapper
{
    public class Bootstrapper : BootstrapperBase
    {
        #region Fields

        /// <summary>
        /// Each layer-specific override below calls the matching method on one of these three,
        /// passing its arguments through except where noted.
        /// </summary>
        private readonly IAcousticBootstrapper _acousticBootstrapper;
        private readonly IFoundationBootstrapper _foundationBootstrapper;
        private readonly IMobileFittingBootstrapper _mobileFittingBootstrapper;

        #endregion

        #region Constructor

        /// <summary>
        /// The sub-bootstrappers are created with new rather than resolved, because the container
        /// is only built later, at the end of RegisterAppClasses.
        /// </summary>
        public Bootstrapper()
        {
            _mobileFittingBootstrapper = new MobileFittingBootstrapper();
            _foundationBootstrapper = new FoundationBootstrapper();
            _acousticBootstrapper = new AcousticBootstrapper();
        }
        #endregion
        #region Methods

        public override void RegisterAcousticClasses(ContainerBuilder containerBuilder)
        {
            _acousticBootstrapper.RegisterAcousticClasses(containerBuilder);
        }


        /// <summary>
        /// The base registrations go first. The app types are then added to the same builder, and
        /// the builder is built at the end. Autofac builds a ContainerBuilder once, so any
        /// registration added to this builder after the Build call is not in the container.
        /// </summary>
        public override void RegisterAppClasses(ContainerBuilder containerBuilder)
        {
            base.RegisterAppClasses(containerBuilder);
            // The same MyDocuments/BASIC_DB.db path is built again in InitializeFoundationLayer
            // and InitializeFoundationDatabase. Renaming the database file means changing all
            // three places.
            var path = Path.Combine(Environment.
                GetFolderPath(Environment.SpecialFolder.MyDocuments), "BASIC_DB.db");

            DbData.DbMainPath = path;
            DbData.DbMainPath = path;

            // These handlers have no lifetime set, so Autofac's default applies: each Resolve
            // returns a new instance.
            containerBuilder.RegisterType<CloudHandler>();
            containerBuilder.RegisterType<CommonHandler>();
            containerBuilder.RegisterType<DropboxHandler>();
            containerBuilder.RegisterType<LocalHandler>();
            // SingleInstance makes every resolve, from any scope, return the same shared object.
            containerBuilder.RegisterType<AuthenticationDataFetcher>()
                 .As<IAuthenticationDataFetcher>().SingleInstance();
            containerBuilder.RegisterType<DbUpdateManager>()
                .As<IDbUpdateManager>().SingleInstance();
            containerBuilder.RegisterType<VolumeManager>().SingleInstance();
            containerBuilder.RegisterType<AmbienceNoiseRecorder>().SingleInstance();
            containerBuilder.RegisterType<PureTonePlayer>().SingleInstance();
            containerBuilder.RegisterType<AndroidDeviceInfo>().SingleInstance();
            containerBuilder.RegisterType<ApplicationUtils>().SingleInstance();
            containerBuilder.RegisterType<Passcode>().SingleInstance();
            // InstancePerLifetimeScope gives one SyncTimer per lifetime scope, so each
            // BeginLifetimeScope call gets its own.
            containerBuilder.RegisterType<SyncTimer>().InstancePerLifetimeScope();
            containerBuilder.RegisterType<FoundationDbInitializer>().SingleInstance();
            // Every method below that calls BeginLifetimeScope reads this static, so they need
            // this line to have run first.
            AutofacContainer.IoCContainer = containerBuilder.Build();
        }
        /// <summary>
        /// Rewrites a stored hearing-instrument brand of Belmerex to BelmerexMedical before the
        /// database update runs. Any other stored brand is left unchanged.
        /// </summary>
        public override void InitializeAppDatabase()
        {
            IConfigurationManager configurationManager;
            IDbUpdateManager dbUpdateManager;
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                configurationManager = scope.Resolve<IConfigurationManager>();
                dbUpdateManager = scope.Resolve<IDbUpdateManager>();
            }
            if (configurationManager.GetHiBrand() == EnumHiBrand.Belmerex)
            {
                configurationManager.SetHiBrand(EnumHiBrand.BelmerexMedical);
            }
            dbUpdateManager.Update();
        }

        /// <summary>
        /// Sets two backup locations: Backup-Fit2Go at the root of external storage, and Recovery
        /// under MyDocuments. Both are assigned on DbData before CreateBackupDirectory is called.
        /// </summary>
        public override void InitializeBackupRestore()
        {
            DbData.DbBackupDirectory = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath,
                "Backup-Fit2Go");
            DbData.DbSecondaryBackupDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Recovery");
            CommonHandler commonHandler;
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                commonHandler = scope.Resolve<CommonHandler>();
            }
            commonHandler.CreateBackupDirectory();
        }

        /// <summary>
        /// Forces the audiogram grid maximum to 120. The setter is only called when the stored
        /// value differs, so a stored 120 causes no write.
        /// </summary>
        public override void SetAudiogramMaxValue()
        {
            IConfigurationManager configurationManager;
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                configurationManager = scope.Resolve<IConfigurationManager>();
            }
            var maxValue = configurationManager.GetAudiogramGridMaxValue();
            if (maxValue != 120)
            {
                configurationManager.SetAudiogramGridMaxValue(120);
            }
        }

        /// <summary>
        /// Only the Mode3OpenDryMaster hearing-instrument brand yields the BelmerexMedical app
        /// brand. Every other value, including BelmerexMedical itself, yields Belmerex. The brand
        /// is written both to AppData and to the foundation configuration so the two agree.
        /// </summary>
        public override void SetFoundationAppBrand()
        {
            IConfigurationManager configurationManager;
            IFoundationConfigurationManager foundationConfigurationManager;
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                configurationManager = scope.Resolve<IConfigurationManager>();
                foundationConfigurationManager = scope.Resolve<IFoundationConfigurationManager>();
            }
            if (configurationManager.GetHiBrand() == EnumHiBrand.Mode3OpenDryMaster)
            {
                AppData.ApplicationBrand = EnumBrand.BelmerexMedical;
                foundationConfigurationManager.AppBrand = EnumBrand.BelmerexMedical;
                return;
            }
            AppData.ApplicationBrand = EnumBrand.Belmerex;
            foundationConfigurationManager.AppBrand = EnumBrand.Belmerex;
        }

        /// <summary>
        /// Fills in the device name only when none is stored. Null, empty or whitespace-only names
        /// (for example "  ", which trims to empty) lead to detection. Any other stored name
        /// returns early and is kept.
        /// </summary>
        public override void ApplyTransmissionCurve()
        {
            IConfigurationManager configurationManager;
            ApplicationUtils applicationUtils;
            SupportedDevices supportedDevices;

            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                configurationManager = scope.Resolve<IConfigurationManager>();
                applicationUtils = scope.Resolve<ApplicationUtils>();
                supportedDevices = scope.Resolve<SupportedDevices>();
            }

            var deviceName = configurationManager.GetDeviceName();
            if (!string.IsNullOrEmpty(deviceName?.Trim())) return;
            deviceName = applicationUtils.GetDeviceType();
            // A detected type that SupportedDevices does not recognise is stored as
            // SupportedDevices.Other, so the stored name is always either a supported device or
            // Other.
            if (!supportedDevices.IsSupportedDevice(deviceName))
            {
                deviceName = SupportedDevices.Other;
            }
            configurationManager.SetDeviceName(deviceName);
        }

        public override void RegisterFoundationClasses(ContainerBuilder containerBuilder)
        {
            _foundationBootstrapper.RegisterFoundationClasses(containerBuilder);
        }

        /// <summary>
        /// Fixes the foundation settings here: brand Belmerex, non-alpha build, Android platform,
        /// application Basic, log and database files under MyDocuments, the app database password,
        /// and both Android contexts. AppData receives the same brand, alpha flag and log path.
        /// SetFoundationAppBrand can later overwrite the brand in both places.
        /// </summary>
        public override void InitializeFoundationLayer(FoundationBootstrapperConfiguration configuration)
        {
            configuration = new FoundationBootstrapperConfiguration();
            AppData.ApplicationBrand = EnumBrand.Belmerex;
            configuration.ApplicationBrand = EnumBrand.Belmerex;
            AppData.IsAlphaBuild = false;
            configuration.IsAlphaBuild = false;
            AppData.LogFilePath =
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BasicLogFile.log");
            configuration.ApplicationPlatform = Foundation.Core.BusinessLayer.Configuration.EnumPlatform.Android;
            configuration.ApplicationName = Foundation.Core.BusinessLayer.Configuration.EnumApplication.Basic;
            configuration.LogFilePath =
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BasicLogFile.log");
            configuration.DbPath =
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BASIC_DB.db");
            configuration.DbPassword = DbData.AppDbPassword;
            configuration.ApplicationContext = Application.Context;
            configuration.ActivityContext = MFApplication.ActivityContext;
            _foundationBootstrapper.InitializeFoundationLayer(configuration);
        }

        public override void InitializeLogger()
        {
            _foundationBootstrapper.InitializeLogger();
            var t = new System.Globalization.ThaiBuddhistCalendar();
        }
        /// <summary>
        /// The main database path is published on DbData and AppData before the foundation database
        /// is initialised. The app mode (FittingApp) and the paired side (Stereo) are set
        /// afterwards through the resolved foundation configuration manager.
        /// </summary>
        public override void InitializeFoundationDatabase()
        { 
            DbData.DbMainPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "BASIC_DB.db");
            AppData.DbPath = DbData.DbMainPath;
            _foundationBootstrapper.InitializeFoundationDatabase();
            IFoundationConfigurationManager foundationConfigurationManager;
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                foundationConfigurationManager = scope.Resolve<IFoundationConfigurationManager>();
            }
            foundationConfigurationManager.AppMode = Foundation.Core.BusinessLayer.Configuration.EnumAppMode.FittingApp;
            foundationConfigurationManager.PairedHiSide = Foundation.Core.BusinessLayer.Configuration.EnumEarSide.Stereo;
        }

        public override void InitializeFoundationManagers()
        {
            _foundationBootstrapper.InitializeFoundationManagers();
        }


        /// <summary>
        /// When no language is given, English is passed on.
        /// </summary>
        public override void ConfigureLocalization(EnumLanguage initLanguage = EnumLanguage.EN)
        {
            _foundationBootstrapper.ConfigureLocalization(initLanguage);
        }
        

        public override void StartServerBackendCheck()
        {
            _foundationBootstrapper.StartServerBackendCheck();
        }

        public override void InitializeMobileFitting(EnumApp applicationName, object context = null)
        {
            _mobileFittingBootstrapper.InitializeMobileFitting(applicationName, null);
        }

        public override void RegisterMobileFittingClasses(ContainerBuilder containerBuilder)
        {
            _mobileFittingBootstrapper.RegisterMobileFittingClasses(containerBuilder);
        }

        /// <summary>
        /// Hands the container to the mobile-fitting layer; this method does not itself build or
        /// store a container.
        /// </summary>
        public override void GetAutofacIContainer(Autofac.IContainer container)
        {
            _mobileFittingBootstrapper.GetAutofacIContainer(container);
        }

        #endregion
    }
}
