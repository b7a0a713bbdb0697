using System;
using System.Collections.Generic;
using System.IO;
using Autofac;
using Basic.Core.BusinessLayer;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.DBUpdater;
using Basic.Core.BusinessLayer.PuretoneGainCalculator;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Basic.Core.BusinessLayer.ShoeboxIntegration;
using Basic.Core.DataAccessLayer;
using Basic.Core.DataAccessLayer.DbAdmin;
using Basic.Core.DataLayer;
using Basic.Core.ServiceAccessLayer;
using Basic.Tests.MobileFittingCore;
using Foundation.Core.BusinessLayer.Bootstrapper;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Manager;
using Foundation.Core.DataAccessLayer;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;

namespace Basic.Tests.BasicCore
{
    /// <summary>
    /// The app database in a temp folder, opened as the app starts it: Foundation's database first, then BasicDatabase,
    /// with the classes registered as the bootstrappers register them.
    /// </summary>
    public sealed class BasicCoreDb : IDisposable
    {
        public const string Password = "app-db-password";

        private readonly Action<ContainerBuilder> _register;

        /// <param name="register">Registers classes besides these (e.g. the cloud sync's).</param>
        public BasicCoreDb(Action<ContainerBuilder> register = null)
        {
            _register = register;
            Folder = Path.Combine(Path.GetTempPath(), "BasicCoreTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            DbData.DbMainPath = Path.Combine(Folder, "BASIC_DB.db");
            DbData.DbSecondaryBackupDirectory = Path.Combine(Folder, "Recovery");
            DbData.AppDbPassword = Password;
            Start();
        }

        public string Folder { get; }

        public IContainer Container { get; private set; }

        public T Resolve<T>()
        {
            return Container.Resolve<T>();
        }

        /// <summary>
        /// Starts the app on the main database file, as after a restart.
        /// </summary>
        public void Start()
        {
            // The order of Basic.Core's BootstrapperBase.Run.
            var foundation = new FoundationBootstrapper();
            var mobileFitting = new TestMobileFittingBootstrapper();
            foundation.InitializeFoundationLayer(new FoundationBootstrapperConfiguration
            {
                ApplicationName = EnumApplication.Basic, LogFilePath = Path.Combine(Folder, "BasicLogFile.log"),
                DbPath = DbData.DbMainPath, DbPassword = DbData.AppDbPassword
            });
            foundation.RegisterFoundationClasses(AutofacContainer.ContainerBuilder);
            mobileFitting.InitializeMobileFitting(EnumApplication.Basic);
            mobileFitting.RegisterMobileFittingClasses(AutofacContainer.ContainerBuilder);
            RegisterAppClasses(AutofacContainer.ContainerBuilder);
            _register?.Invoke(AutofacContainer.ContainerBuilder);
            mobileFitting.GetAutofacIContainer(AutofacContainer.ContainerBuilder.Build());
            Container = AutofacContainer.IoCContainer;

            foundation.InitializeFoundationDatabase();
            BasicDatabase.Instance.Connect();
        }

        public void Stop()
        {
            BasicDatabase.Instance.Disconnect();
            Container.Resolve<FoundationDatabase>().Disconnect();
            Container.Dispose();
        }

        public void Dispose()
        {
            Stop();
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// The lines of Basic.Core's BootstrapperBase.RegisterAppClasses for the classes in the build
        /// (BootstrapperBase is not in the build yet),
        /// and a language manager in place of the platform's.
        /// </summary>
        private static void RegisterAppClasses(ContainerBuilder containerBuilder)
        {
            // App Database
            containerBuilder.RegisterType<AudiogramRepository>().As<IAudiogramRepository>().SingleInstance();
            containerBuilder.RegisterType<ConfigurationRepository>().As<IConfigurationRepository>().SingleInstance();
            containerBuilder.RegisterType<CustomerRepository>().As<ICustomerRepository>().SingleInstance();
            containerBuilder.RegisterType<HiDataRepository>().As<IHiDataRepository>().SingleInstance();
            containerBuilder.RegisterType<RecommendationRepository>().As<IRecommendationRepository>().SingleInstance();
            containerBuilder.RegisterType<SoundComfortRepository>().As<ISoundComfortRepository>().SingleInstance();
            // ClusterDataRepository is internal to Basic.Core
            containerBuilder.RegisterType(typeof(IClusterDataRepository).Assembly.GetType("Basic.Core.DataAccessLayer.ClusterDataRepository")).As<IClusterDataRepository>();
            containerBuilder.RegisterType<DeletedDatasetRepository>().As<IDeletedDatasetRepository>().SingleInstance();

            // Shoebox
            containerBuilder.RegisterType<ShoeboxRepository>().As<IShoeboxRepository>().SingleInstance();

            // DataLayer
            containerBuilder.RegisterType<GuidCreator>().SingleInstance();

            // IntegrationLayer
            containerBuilder.RegisterType<ShoeboxIntergrator>().SingleInstance();
            containerBuilder.RegisterType<Basic.Core.BusinessLayer.ShoeboxIntegration.ShoeboxValidator>().SingleInstance();
            containerBuilder.RegisterType<MergeShoeboxData>().SingleInstance();

            // DataBaseManager
            containerBuilder.RegisterType<Basic.Core.BusinessLayer.DBManager.ConfigurationManager>().As<IConfigurationManager>().SingleInstance();
            containerBuilder.RegisterType<CustomerDataManager>().As<ICustomerDataManager>().SingleInstance();
            containerBuilder.RegisterType<HiDataManager>().As<IHiDataManager>().SingleInstance();
            containerBuilder.RegisterType<HiBrandNameConverter>().As<IHiBrandNameConverter>().SingleInstance();

            // DataBaseModule
            containerBuilder.RegisterType<DbAdmin>().As<IDbAdmin>().SingleInstance();
            containerBuilder.RegisterType<DbUpdater110>().SingleInstance();
            containerBuilder.RegisterType<DbUpdater200>().SingleInstance();
            containerBuilder.RegisterType<DbUpdater300>().SingleInstance();
            containerBuilder.RegisterType<DbUpdater303>().SingleInstance();
            containerBuilder.RegisterType<DbUpdater310>().SingleInstance();
            containerBuilder.RegisterType<DbUpdater320>().SingleInstance();
            containerBuilder.RegisterType<DbUpdaterFacade>().SingleInstance();
            containerBuilder.RegisterType<HiDataDeserializer>().SingleInstance();

            // BusinessLayer
            containerBuilder.RegisterType<GainCalculator>().SingleInstance();
            containerBuilder.RegisterType<SupportedDevices>().SingleInstance();
            containerBuilder.RegisterType<Basic.Core.BusinessLayer.PuretoneGainCalculator.TransmissionCurveRepository>().SingleInstance();

            containerBuilder.RegisterType<RecommendationEngine>().As<IRecommendationEngine>()
                .SingleInstance();
            containerBuilder.RegisterType<RecommendationGet>().SingleInstance();
            containerBuilder.RegisterType<RecommendationSet>().SingleInstance();
            containerBuilder.RegisterType<RecommendationToDb>().SingleInstance();
            containerBuilder.RegisterType<RecommendationUtility>().SingleInstance();
            containerBuilder.RegisterType<UserSelectionValidator>().SingleInstance();
            containerBuilder.RegisterType<MobileFitting.Core.BusinessLayer.RecommendationEngine.Validator>().SingleInstance();

            // Add AcousticalParameters
            containerBuilder.RegisterType<Basic.Core.BusinessLayer.Coupling.AcousticalParameters>().SingleInstance();

            // ServiceAccessLayer
            containerBuilder.RegisterType<AudiogramMapping>().SingleInstance();
            containerBuilder.RegisterType<CustomerMapping>().SingleInstance();
            containerBuilder.RegisterType<RecommendationMapping>().SingleInstance();
            containerBuilder.RegisterType<Utility>().SingleInstance();
            containerBuilder.RegisterType<DocumentVersion>().SingleInstance();
            containerBuilder.RegisterType<EnumerationMapping>().SingleInstance();

            // Utilities
            containerBuilder.RegisterType<Basic.Core.BusinessLayer.Utilities.CoreUtils>().SingleInstance();
            containerBuilder.RegisterType<Basic.Core.BusinessLayer.Utilities.PairingController>().SingleInstance();
            containerBuilder.RegisterType<ClusterFactory>().As<IClusterFactory>().SingleInstance();
            containerBuilder.RegisterType<RecommendationFacade>().As<IRecommendationFacade>();
            containerBuilder.RegisterType<Statistics>().SingleInstance();

            // The platform's language manager (Foundation.Droid's is not in the build): AppCenterTracker asks it for the language code.
            containerBuilder.RegisterType<LanguageCodes>().As<ILocalizationManager>().SingleInstance();
        }

        /// <summary>
        /// Loads the app's HI catalogue (006 Assets/HiData, copied to the test output) as 006's DbUpdateManager.UpdateHiData does.
        /// </summary>
        public void LoadHiCatalogue()
        {
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Assets", "HiData")))
            {
                var xml = File.ReadAllText(file);
                var hiData = Resolve<HiDataDeserializer>().Deserialize(ref xml);
                Resolve<IHiDataManager>().SaveHiData(hiData);
                Resolve<IClusterFactory>().GetClusterFactoryInstance((HiCategory)hiData.Category).SaveClusterData(hiData);
            }
        }

        private sealed class FoundationBootstrapper : FoundationBootstrapperBase
        {
        }

        private sealed class LanguageCodes : ILocalizationManager
        {
            public Dictionary<string, EnumLanguage> SupportedLanguages { get; } = new Dictionary<string, EnumLanguage>();

            public void InitLanguage(EnumLanguage initLanguage = EnumLanguage.en)
            {
            }

            public void UpdateLanguage(EnumLanguage enumLanguage, object context = null)
            {
            }

            public string GetLanguageCode(EnumLanguage enumLanguage)
            {
                return enumLanguage.ToString();
            }
        }
    }
}
