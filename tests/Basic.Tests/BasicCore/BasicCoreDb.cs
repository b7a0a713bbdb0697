/*
 * Builds the app's container and opens its databases in a unique temp folder, without the Android
 * app, for tests of the core layer. The constructor points the static DbData paths and password at
 * that folder and calls Start. Start registers the Foundation, MobileFitting and Basic.Core
 * classes on the shared AutofacContainer.ContainerBuilder, builds the container and connects both
 * databases. Stop disconnects them and disposes the container, and Start can then reopen the same
 * files as after a restart. Because DbData and AutofacContainer are static, two instances alive at
 * once would overwrite each other's paths and container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autofac;
using Basic.Core.BusinessLayer;
using Basic.Core.BusinessLayer.Bootstrapper;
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
        /// <summary>
        /// Becomes DbData.AppDbPassword and is passed on to Foundation's database.
        /// </summary>
        public const string Password = "app-db-password";

        /// <summary>
        /// Optional extra registrations, kept so that each Start applies them again.
        /// </summary>
        private readonly Action<ContainerBuilder> _register;

        /// <param name="register">Registers classes besides these (e.g. the cloud sync's).</param>
        public BasicCoreDb(Action<ContainerBuilder> register = null)
        {
            _register = register;
            // A new GUID per instance gives each test its own folder, such as BasicCoreTests
            // followed by 32 hex digits.
            Folder = Path.Combine(Path.GetTempPath(), "BasicCoreTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // DbData is static, so these paths hold for all code until another instance sets them.
            DbData.DbMainPath = Path.Combine(Folder, "BASIC_DB.db");
            DbData.DbSecondaryBackupDirectory = Path.Combine(Folder, "Recovery");
            DbData.AppDbPassword = Password;
            // Started in the constructor, so Container is ready when the constructor returns.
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
            // The test's MobileFitting bootstrapper is used in place of the platform's.
            var mobileFitting = new TestMobileFittingBootstrapper();
            foundation.InitializeFoundationLayer(new FoundationBootstrapperConfiguration
            {
                ApplicationName = EnumApplication.Basic, LogFilePath = Path.Combine(Folder, "BasicLogFile.log"),
                DbPath = DbData.DbMainPath, DbPassword = DbData.AppDbPassword
            });
            // Every registration goes onto the same static builder in this order; Autofac resolves
            // a service to its last registration, so later ones win.
            foundation.RegisterFoundationClasses(AutofacContainer.ContainerBuilder);
            mobileFitting.InitializeMobileFitting(EnumApplication.Basic);
            mobileFitting.RegisterMobileFittingClasses(AutofacContainer.ContainerBuilder);
            RegisterAppClasses(AutofacContainer.ContainerBuilder);
            // Runs after the app's own registrations, so a test's registration of the same service
            // overrides the app's.
            _register?.Invoke(AutofacContainer.ContainerBuilder);
            // Builds the container and hands it to MobileFitting; Container is then taken from
            // AutofacContainer.IoCContainer.
            mobileFitting.GetAutofacIContainer(AutofacContainer.ContainerBuilder.Build());
            Container = AutofacContainer.IoCContainer;

            // Foundation's database is opened before BasicDatabase, as in the app's start.
            foundation.InitializeFoundationDatabase();
            BasicDatabase.Instance.Connect();
        }

        public void Stop()
        {
            // Disconnects in the reverse order of Start and then disposes the container; a later
            // Start builds a new one.
            BasicDatabase.Instance.Disconnect();
            Container.Resolve<FoundationDatabase>().Disconnect();
            Container.Dispose();
        }

        public void Dispose()
        {
            Stop();
            // Deleted recursively only after Stop, so the database files are closed first.
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// Basic.Core's BootstrapperBase.RegisterAppClasses, and a language manager in place of the platform's.
        /// </summary>
        private static void RegisterAppClasses(ContainerBuilder containerBuilder)
        {
            // Only RegisterAppClasses is called on this bootstrapper; every other override throws.
            new AppBootstrapper().RegisterAppClasses(containerBuilder);

            // The platform's language manager (Foundation.Droid's is not in the build): AppCenterTracker asks it for the language code.
            containerBuilder.RegisterType<LanguageCodes>().As<ILocalizationManager>().SingleInstance();
        }

        /// <summary>
        /// Loads the app's HI catalogue (006 Assets/HiData, copied to the test output) as 006's DbUpdateManager.UpdateHiData does.
        /// </summary>
        public void LoadHiCatalogue()
        {
            // Each file is read as XML and deserialized, saved as HI data, and then its cluster
            // data is saved by the factory for its category.
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Assets", "HiData")))
            {
                var xml = File.ReadAllText(file);
                var hiData = Resolve<HiDataDeserializer>().Deserialize(ref xml);
                Resolve<IHiDataManager>().SaveHiData(hiData);
                Resolve<IClusterFactory>().GetClusterFactoryInstance((HiCategory)hiData.Category).SaveClusterData(hiData);
            }
        }

        /// <summary>
        /// Exists only so the abstract base can be instantiated; it adds nothing.
        /// </summary>
        private sealed class FoundationBootstrapper : FoundationBootstrapperBase
        {
        }

        /// <summary>
        /// Basic.Core's bootstrapper for its registrations only; the rest of the start is done above.
        /// </summary>
        private sealed class AppBootstrapper : BootstrapperBase
        {
            /// <summary>
            /// The start steps throw NotSupportedException, so any call to one fails at once; Start
            /// above does the parts these tests need.
            /// </summary>
            public override void ApplyTransmissionCurve() => throw new NotSupportedException();
            public override void InitializeFoundationManagers() => throw new NotSupportedException();
            public override void ConfigureLocalization(EnumLanguage initLanguage = EnumLanguage.English) => throw new NotSupportedException();
            public override void StartServerBackendCheck() => throw new NotSupportedException();
            public override void InitializeAppDatabase() => throw new NotSupportedException();
            public override void InitializeBackupRestore() => throw new NotSupportedException();
            public override void SetAudiogramMaxValue() => throw new NotSupportedException();
            public override void SetFoundationAppBrand() => throw new NotSupportedException();
            public override void InitializeFoundationLayer(FoundationBootstrapperConfiguration configuration) => throw new NotSupportedException();
            public override void InitializeLogger() => throw new NotSupportedException();
            public override void InitializeFoundationDatabase() => throw new NotSupportedException();
            public override void RegisterAcousticClasses(ContainerBuilder containerBuilder) => throw new NotSupportedException();
            public override void RegisterFoundationClasses(ContainerBuilder containerBuilder) => throw new NotSupportedException();
            public override void InitializeMobileFitting(EnumApplication applicationName, object context = null) => throw new NotSupportedException();
            public override void RegisterMobileFittingClasses(ContainerBuilder containerBuilder) => throw new NotSupportedException();
            public override void GetAutofacIContainer(IContainer container) => throw new NotSupportedException();
        }

        private sealed class LanguageCodes : ILocalizationManager
        {
            /// <summary>
            /// Empty, so no languages are listed as supported.
            /// </summary>
            public Dictionary<string, EnumLanguage> SupportedLanguages { get; } = new Dictionary<string, EnumLanguage>();

            public void InitLanguage(EnumLanguage initLanguage = EnumLanguage.en)
            {
            }

            public void UpdateLanguage(EnumLanguage enumLanguage, object context = null)
            {
            }

            public string GetLanguageCode(EnumLanguage enumLanguage)
            {
                // Returns the enum name, so EnumLanguage.English gives "English".
                return enumLanguage.ToString();
            }
        }
    }
}
