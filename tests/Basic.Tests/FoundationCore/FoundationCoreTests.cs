/*
 * Runs Foundation.Core's start-up sequence in the constructor and tears it down in Dispose, once
 * per test, each with its own temp folder for the database and the log file. Tests reach services
 * through Resolve, which opens a short lifetime scope on the static container. Settings are
 * checked across a disconnect and reconnect. Encryption and rekeying are checked through
 * IFoundationDbAdmin together with the static AppData password. Logging is checked through the log
 * file. The version check is built by hand with a stub fetcher and stub ApplicationUtils.
 */
using System;
using System.IO;
using System.Text;
using Autofac;
using Foundation.Core.BusinessLayer.Bootstrapper;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Foundation.Core.BusinessLayer.Manager;
using Foundation.Core.DataAccessLayer.DbAdmin;
using SQLite;
using Xunit;

namespace Basic.Tests.FoundationCore
{
    /// <summary>
    /// Starts Foundation.Core as the app's bootstrapper does (configuration, registrations, logger, database),
    /// with the database and the log file in a temp folder.
    /// </summary>
    [Collection("Global")]
    public class FoundationCoreTests : IDisposable
    {
        private class Bootstrapper : FoundationBootstrapperBase
        {
        }

        /// <summary>
        /// Remembers the last URI it was asked for and returns Answer unchanged, so a null Answer
        /// gives the version check no reply to parse.
        /// </summary>
        private class Fetcher : INetworkDataFetcher
        {
            public Uri Asked;
            public string Answer;

            public string Retrieve(Uri uri)
            {
                Asked = uri;
                return Answer;
            }
        }

        /// <summary>
        /// Fixed device and app values for the version check; the "3.2.0" from
        /// GetAppMajorMinorPatchVersion ends up as the last segment of the requested path.
        /// </summary>
        private class ApplicationUtils : ApplicationUtilsBase
        {
            public ApplicationUtils() : base(null, null)
            {
            }

            public override string GetOsName() => "Android";
            public override string GetOsVersion() => "10";
            public override string GetDeviceName() => "Tab";
            public override string GetAppMajorMinorPatchVersion() => "3.2.0";
            public override string GetAppVersion() => "3.2.0.1";
            public override string GetAppCenterKey() => string.Empty;
        }

        private readonly string _folder;

        public FoundationCoreTests()
        {
            // xUnit builds a new instance for every test and theory row, so each gets its own
            // GUID-named folder and no two share a database or log file.
            _folder = Path.Combine(Path.GetTempPath(), "FoundationCoreTests-" + Guid.NewGuid().ToString("N"));
            var bootstrapper = new Bootstrapper();
            // Both passwords used in this class, this one and the rekey target, contain a single
            // quote, so opening and rekeying run with a quote in the key.
            bootstrapper.InitializeFoundationLayer(new FoundationBootstrapperConfiguration
            {
                ApplicationName = EnumApplication.Basic,
                LogFilePath = Path.Combine(_folder, "log", "BasicLogFile.log"),
                DbPath = Path.Combine(_folder, "BASIC_DB.db"),
                DbPassword = "secret'1"
            });
            bootstrapper.RegisterFoundationClasses(AutofacContainer.ContainerBuilder);
            // The container is built before the logger and the database are initialized, so those
            // two steps run against a finished container.
            AutofacContainer.IoCContainer = AutofacContainer.ContainerBuilder.Build();
            bootstrapper.InitializeLogger();
            bootstrapper.InitializeFoundationDatabase();
        }

        public void Dispose()
        {
            // The connection is closed first so the database file is no longer held open when its
            // folder is deleted.
            Resolve<IFoundationDbAdmin>().DisconnectDb();
            AutofacContainer.IoCContainer.Dispose();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Every call opens its own lifetime scope on the static container, resolves a single
        /// service from it and closes the scope again.
        /// </summary>
        private static T Resolve<T>()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                return scope.Resolve<T>();
            }
        }

        [Fact]
        public void SettingsLastAcrossANewConnectionToTheFile()
        {
            var configurationManager = Resolve<IFoundationConfigurationManager>();
            configurationManager.AppBrand = EnumBrand.BelmerexMedical;
            configurationManager.PairedHiSide = EnumEarSide.Stereo;
            configurationManager.Language = EnumLanguage.Polish;
            configurationManager.MessageText = "locked";

            var dbAdmin = Resolve<IFoundationDbAdmin>();
            // Closing and reopening puts a new connection to the file between the writes and the
            // reads.
            dbAdmin.DisconnectDb();
            dbAdmin.ReconnectDb();

            Assert.Equal(EnumBrand.BelmerexMedical, configurationManager.AppBrand);
            // Stereo is expected to read back as Both and Polish as pl, while the brand and the
            // message text come back exactly as set.
            Assert.Equal(EnumEarSide.Both, configurationManager.PairedHiSide);
            Assert.Equal(EnumLanguage.pl, configurationManager.Language);
            Assert.Equal("locked", configurationManager.MessageText);
        }

        [Fact]
        public void DatabaseRefusesAWrongPasswordAndTakesTheNewOneAfterARekey()
        {
            var dbAdmin = Resolve<IFoundationDbAdmin>();
            // Writing a setting first leaves data in the file and gives the last assertion a value
            // to find after the rekey.
            Resolve<IFoundationConfigurationManager>().AppBrand = EnumBrand.JBL;
            dbAdmin.DisconnectDb();
            // An unencrypted SQLite file starts with the 15 characters "SQLite format 3", so not
            // finding them means the file on disk is encrypted.
            Assert.NotEqual("SQLite format 3", Encoding.ASCII.GetString(File.ReadAllBytes(AppData.DbPath), 0, 15));

            var password = AppData.DbPassword;
            // ReconnectDb takes its key from the static AppData.DbPassword, so changing it here is
            // how a wrong key is supplied; the original is kept to restore it.
            AppData.DbPassword = "wrong";
            Assert.Throws<SQLiteException>(() => dbAdmin.ReconnectDb());

            AppData.DbPassword = password;
            dbAdmin.ReconnectDb();
            // After the rekey, AppData still holds the old password, so the next reconnect is
            // expected to fail until AppData is given the new key.
            dbAdmin.RekeyDb(password, "new'key");
            dbAdmin.DisconnectDb();
            Assert.Throws<SQLiteException>(() => dbAdmin.ReconnectDb());

            AppData.DbPassword = "new'key";
            dbAdmin.ReconnectDb();
            Assert.Equal(EnumBrand.JBL, Resolve<IFoundationConfigurationManager>().AppBrand);
        }

        [Fact]
        public void LoggerWritesWhatIsLoggedToTheLogFile()
        {
            var logger = Resolve<ILogger>();
            logger.Log("SplashActivity", "Navigate based on InitialAppState");
            logger.File("NetworkDataFetcher", "Webservice call failed");

            var lines = File.ReadAllLines(AppData.LogFilePath);
            // Log and File each add one line, and both are expected to end with the [Log] label,
            // the tag, a colon and the message; what comes before that is not checked.
            Assert.Equal(2, lines.Length);
            Assert.EndsWith("[Log] - SplashActivity: Navigate based on InitialAppState", lines[0]);
            Assert.EndsWith("[Log] - NetworkDataFetcher: Webservice call failed", lines[1]);
        }
    
        [Theory]
        [InlineData("{\"Status\":\"Frozen\",\"Title\":\"App locked\",\"Message\":\"m\"}", EnumVersionCheckStatus.VersionNotAllowedFreeze)]
        [InlineData("{\"Status\":\"Outdated\",\"Title\":\"App locked\",\"Message\":\"m\"}", EnumVersionCheckStatus.VersionNotAllowedHardFail)]
        [InlineData(null, EnumVersionCheckStatus.VersionNotAllowedHardFail)]
        public void VersionCheckSavesTheServersAnswerAndKeepsItWhenTheServerIsAway(string answer, EnumVersionCheckStatus expected)
        {
            // A static setting, cleared right after CheckVersion so it does not reach later tests
            // even if an assertion below fails.
            AppData.VersionCheckUri = "http://127.0.0.1:5000/";
            var configurationManager = Resolve<IFoundationConfigurationManager>();
            // The saved status starts as HardFail, and the null row expects it unchanged, so with
            // no reply the previously saved status is kept.
            configurationManager.VersionCheckStatus = EnumVersionCheckStatus.VersionNotAllowedHardFail;
            var fetcher = new Fetcher { Answer = answer };
            // Built by hand rather than resolved, so the stub fetcher and stub ApplicationUtils
            // reach the manager.
            var versionCheckManager = new VersionCheckManager(configurationManager, fetcher, new ApplicationUtils(), Resolve<ILogger>());

            versionCheckManager.CheckVersion();
            AppData.VersionCheckUri = null;

            Assert.Equal(expected, versionCheckManager.GetSavedVersionStatus());
            // The path is /api/version/, then the configuration manager's AppName, then 3.2.0 from
            // the stub ApplicationUtils.
            Assert.Equal("/api/version/" + configurationManager.AppName + "/3.2.0", fetcher.Asked.AbsolutePath);
            // The message title is taken from the server's reply; with no reply it is expected to
            // stay null in the fresh database.
            Assert.Equal(answer == null ? null : "App locked", configurationManager.MessageTitle);
        }
    }
}
