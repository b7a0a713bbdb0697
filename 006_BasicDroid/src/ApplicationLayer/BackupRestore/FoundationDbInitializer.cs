/*
 * Implements the foundation bootstrapper for this app by filling its configuration and delegating
 * to FoundationBootstrapper. Run is the working entry point: it sets up the layer with a fixed
 * brand, platform, log path and database path, then sets DbData.DbMainPath and AppData.DbPath and
 * starts the database, then applies the stored language. Four interface members throw
 * NotSupportedException, so callers must go through Run or these three steps.
 */
using Autofac;
using Basic.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Bootstrapper;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Droid.ApplicationLayer.Bootstrapper;
using System;

namespace Basic.Droid.ApplicationLayer.BackupRestore
{
    public class FoundationDbInitializer : IFoundationBootstrapper
    {
        readonly IConfigurationManager _configurationManager;
        readonly IFoundationBootstrapper _foundationBootstrapper;
        readonly IFoundationConfigurationManager _foundationConfigurationManager;
        public FoundationDbInitializer(IConfigurationManager configurationManager, IFoundationConfigurationManager foundationConfigurationManager)
        {
            _configurationManager = configurationManager;
            _foundationConfigurationManager = foundationConfigurationManager;
            // The concrete bootstrapper is created here rather than injected, so all delegated
            // work goes to this one instance.
            _foundationBootstrapper = new FoundationBootstrapper();
        }

        public void RegisterFoundationClasses(ContainerBuilder containerBuilder)
        {
            throw new NotSupportedException();
        }

        public void InitializeFoundationLayer(FoundationBootstrapperConfiguration configuration)
        {
            // The argument is always replaced, which is why Run can pass null.
            configuration = new FoundationBootstrapperConfiguration();
            // AppData gets the same brand, alpha flag and log path as the configuration, for code
            // that reads AppData directly.
            AppData.ApplicationBrand = EnumBrand.JBL;
            configuration.ApplicationBrand = EnumBrand.JBL;

            AppData.IsAlphaBuild = false;
            configuration.IsAlphaBuild = false;
            AppData.LogFilePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal),
                "BasicLogFile.log");
            AppData.ApplicationContext = MFApplication.ActivityContext;
            configuration.ApplicationPlatform = EnumPlatform.Android;
            configuration.ApplicationName = EnumApplication.Basic;
            configuration.LogFilePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "BasicLogFile.log");
            // This is the same file that InitializeFoundationDatabase assigns to
            // DbData.DbMainPath.
            configuration.DbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "BASIC_DB.db");
            configuration.DbPassword = DbData.AppDbPassword;
            configuration.ApplicationContext = Android.App.Application.Context;
            configuration.ActivityContext = MFApplication.ActivityContext;
            _foundationBootstrapper.InitializeFoundationLayer(configuration);
        }

        public void InitializeLogger()
        {
            throw new NotSupportedException();
        }

        public void InitializeFoundationDatabase()
        {
            // CommonHandler and CloudHandler take the database file name from this path, so this
            // must run before either of them is created.
            DbData.DbMainPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "BASIC_DB.db");
            AppData.DbPath = DbData.DbMainPath;
            _foundationBootstrapper.InitializeFoundationDatabase();
            IFoundationConfigurationManager foundationConfigurationManager;
            // The configuration manager is resolved from the global container so that, after the
            // database exists, the app mode and paired ear side can be set.
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                foundationConfigurationManager = scope.Resolve<IFoundationConfigurationManager>();
            }
            foundationConfigurationManager.AppMode = EnumAppMode.FitManager;
            foundationConfigurationManager.PairedHiSide = EnumEarSide.Both;
        }

        public void InitializeFoundationManagers()
        {
            throw new NotSupportedException();
        }

        public void ConfigureLocalization(EnumLanguage initLanguage = EnumLanguage.English)
        {
            _foundationConfigurationManager.Language = initLanguage;
        }

        public void StartServerBackendCheck()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Order matters: the layer is set up first, then the database, then the language read from
        /// the configuration manager.
        /// </summary>
        public void Run()
        {
            InitializeFoundationLayer(null);
            InitializeFoundationDatabase();
            ConfigureLocalization(_configurationManager.GetLanguage());
        }
    }
}
