/*
 * The constructor points the device home at a per-test temp folder, starts the Android host and
 * configures Foundation with its log and database in that folder. It then registers Foundation
 * into the shared static builder, builds the static container, and initialises the logger and the
 * database in that order. Dispose disconnects the database, disposes the container, restores the
 * variable and deletes the folder. The tests cover shared preferences read back by a fresh
 * instance and language switching through the localization manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Autofac;
using Foundation.Core.BusinessLayer.Bootstrapper;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Foundation.Core.BusinessLayer.Manager;
using Foundation.Core.BusinessLayer.Utilities;
using Foundation.Core.DataAccessLayer.DbAdmin;
using Foundation.Droid.ApplicationLayer.Bootstrapper;
using Foundation.Droid.ApplicationLayer.Utilities;
using Java.Util;
using Xunit;

namespace Basic.Tests.Droid
{
    /// <summary>
    /// Starts Foundation as 006's Bootstrapper does, through 003's FoundationBootstrapper, on the Android stand-in
    /// with the device's storage, the database and the log in a temp folder.
    /// </summary>
    [Collection("Global")]
    public class FoundationDroidTests : IDisposable
    {
        private readonly string _folder;
        private readonly string _androidHome;
        private readonly FoundationBootstrapper _bootstrapper = new FoundationBootstrapper();

        public FoundationDroidTests()
        {
            // xUnit builds a new instance per test, so each test gets its own folder, deleted in
            // Dispose.
            _folder = Path.Combine(Path.GetTempPath(), "FoundationDroidTests-" + Guid.NewGuid().ToString("N"));
            _androidHome = Environment.GetEnvironmentVariable(AndroidHost.HomeVariable);
            Environment.SetEnvironmentVariable(AndroidHost.HomeVariable, Path.Combine(_folder, "device"));
            // Started after the variable is set so the device storage lands in the folder.
            AndroidHost.Start(typeof(Application));

            _bootstrapper.InitializeFoundationLayer(new FoundationBootstrapperConfiguration
            {
                ApplicationName = EnumApplication.Basic,
                ApplicationPlatform = EnumPlatform.Android,
                LogFilePath = Path.Combine(_folder, "BasicLogFile.log"),
                DbPath = Path.Combine(_folder, "BASIC_DB.db"),
                DbPassword = "secret",
                ApplicationContext = Application.Context
            });
            // Registration fills the static builder before Build; the logger and database are
            // initialised only once the static container is set.
            _bootstrapper.RegisterFoundationClasses(AutofacContainer.ContainerBuilder);
            AutofacContainer.IoCContainer = AutofacContainer.ContainerBuilder.Build();
            _bootstrapper.InitializeLogger();
            _bootstrapper.InitializeFoundationDatabase();
        }

        public void Dispose()
        {
            // Disconnected first because the database file lives in the folder deleted below.
            Resolve<IFoundationDbAdmin>().DisconnectDb();
            AutofacContainer.IoCContainer.Dispose();
            Environment.SetEnvironmentVariable(AndroidHost.HomeVariable, _androidHome);
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Resolves within a new lifetime scope that ends when the method returns.
        /// </summary>
        private static T Resolve<T>()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                return scope.Resolve<T>();
            }
        }

        [Fact]
        public void SharedPreference_SettingsAreReadBackByANewInstance()
        {
            var preference = Resolve<ISharedPreference>();
            preference.SetString("MeanIndex", "3");
            var values = new List<string> { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k" };
            preference.SetStringList("WindlessMeanValues", values);
            preference.SetString("WindnoiseMax", "9");
            // Cleared after being set, so the read below shows removal, not a value that was never
            // written.
            preference.ClearValue("WindnoiseMax");

            // A new SharedPreference built directly shows the values come from the stored
            // preferences rather than the resolved instance.
            ISharedPreference again = new SharedPreference(Resolve<ILogger>());

            Assert.Equal("3", again.GetString("MeanIndex"));
            Assert.Equal(values, again.GetStringList("WindlessMeanValues")); // in order, past nine entries
            // A cleared key reads as an empty string and as a null list.
            Assert.Equal(string.Empty, again.GetString("WindnoiseMax"));
            Assert.Null(again.GetStringList("WindnoiseMax"));
        }

        [Fact]
        public void Localization_FirstStartTakesTheDeviceLanguageThenTheUserSwitches()
        {
            var resources = Application.Context.Resources;
            // The device locale is set before ConfigureLocalization, which on first start takes it
            // over the EN passed as default.
            resources.Configuration.Locale = new Locale("fr");
            var configurationManager = Resolve<IFoundationConfigurationManager>();
            var localizationManager = Resolve<ILocalizationManager>();

            _bootstrapper.ConfigureLocalization(EnumLanguage.EN);
            Assert.True(configurationManager.IsLanguageInitialized);
            Assert.Equal(EnumLanguage.fr, configurationManager.Language);

            Assert.Equal(11, localizationManager.SupportedLanguages.Count); // the Basic app's Language_* strings
            // Switching with an Activity updates both the stored language and the resources'
            // locale.
            localizationManager.UpdateLanguage(EnumLanguage.ja, new Activity());
            Assert.Equal(EnumLanguage.ja, configurationManager.Language);
            Assert.Equal("ja", resources.Configuration.Locale.Language);

            // zh_tw maps to Locale.Taiwan and the code zh_TW.
            localizationManager.UpdateLanguage(EnumLanguage.zh_tw);
            Assert.Equal(Locale.Taiwan, resources.Configuration.Locale);
            Assert.Equal("zh_TW", localizationManager.GetLanguageCode(EnumLanguage.zh_tw));

            localizationManager.UpdateLanguage(EnumLanguage.de); // not offered in the Basic app: nothing changes
            Assert.Equal(EnumLanguage.zh_tw, configurationManager.Language);
            Assert.Equal(Locale.Taiwan, resources.Configuration.Locale);
        }
    }
}
