using System.IO;
using System.Threading.Tasks;
using Autofac;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Foundation.Core.BusinessLayer.Manager;
using Foundation.Core.DataAccessLayer;
using Foundation.Core.DataAccessLayer.DbAdmin;

namespace Foundation.Core.BusinessLayer.Bootstrapper
{
    /// <summary>
    /// Starts what Foundation.Core itself holds; the platform's bootstrapper adds its own classes.
    /// </summary>
    public abstract class FoundationBootstrapperBase : IFoundationBootstrapper
    {
        /// <summary>
        /// Takes over the application's configuration and starts the container builder.
        /// </summary>
        public virtual void InitializeFoundationLayer(FoundationBootstrapperConfiguration configuration)
        {
            AppData.ApplicationBrand = configuration.ApplicationBrand;
            AppData.IsAlphaBuild = configuration.IsAlphaBuild;
            AppData.ApplicationPlatform = configuration.ApplicationPlatform;
            AppData.ApplicationName = configuration.ApplicationName;
            AppData.LogFilePath = configuration.LogFilePath;
            AppData.DbPath = configuration.DbPath;
            AppData.DbPassword = configuration.DbPassword;
            AppData.ApplicationContext = configuration.ApplicationContext;
            AppData.ActivityContext = configuration.ActivityContext;

            AutofacContainer.ContainerBuilder = new ContainerBuilder();
        }

        public virtual void RegisterFoundationClasses(ContainerBuilder containerBuilder)
        {
            containerBuilder.RegisterType<FileLogger>().As<ILogger>().SingleInstance();
            containerBuilder.RegisterType<AppCenterLogTracker>().As<IAppCenterTracker>().SingleInstance();
            containerBuilder.RegisterType<FoundationDatabase>().SingleInstance();
            containerBuilder.RegisterType<FoundationDbAdmin>().As<IFoundationDbAdmin>().SingleInstance();
            containerBuilder.RegisterType<FoundationConfigurationManager>().As<IFoundationConfigurationManager>().SingleInstance();
            containerBuilder.RegisterType<VersionCheckManager>().As<IVersionCheckManager>().SingleInstance();
        }

        /// <summary>
        /// Makes the folder of the log file.
        /// </summary>
        public virtual void InitializeLogger()
        {
            var folder = Path.GetDirectoryName(AppData.LogFilePath);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }

        /// <summary>
        /// Opens the app database at AppData.DbPath.
        /// </summary>
        public virtual void InitializeFoundationDatabase()
        {
            AutofacContainer.IoCContainer.Resolve<FoundationDatabase>().Connect();
        }

        /// <summary>
        /// Sets the language the first time the app runs; afterwards the saved one stays.
        /// </summary>
        public virtual void ConfigureLocalization(EnumLanguage initLanguage = EnumLanguage.English)
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                if (!scope.Resolve<IFoundationConfigurationManager>().IsLanguageInitialized)
                {
                    scope.Resolve<ILocalizationManager>().InitLanguage(initLanguage);
                }
            }
        }

        /// <summary>
        /// Asks the server in the background whether this app version may be used; the answer is read at the next start.
        /// </summary>
        public virtual void StartServerBackendCheck()
        {
            var versionCheckManager = AutofacContainer.IoCContainer.Resolve<IVersionCheckManager>();
            Task.Run(() => versionCheckManager.CheckVersion());
        }

        /// <summary>
        /// Foundation.Core holds no manager that runs by itself; the platform's bootstrapper starts its own.
        /// </summary>
        public virtual void InitializeFoundationManagers()
        {
        }
    }
}
