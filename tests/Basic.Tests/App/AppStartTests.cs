using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Android.App;
using Autofac;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.DataAccessLayer;
using Basic.Droid;
using Basic.Droid.UILayer;
using Basic.Tests.BasicCore;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Manager;
using Foundation.Core.DataAccessLayer;
using Xunit;

namespace Basic.Tests.App
{
    /// <summary>
    /// The app started as Android starts it (MFApplication, then the launcher activity), with its storage in a temp
    /// folder and its settings pointed at the replacement server.
    /// </summary>
    [Collection("Global")]
    public sealed class AppStartTests : IDisposable
    {
        private readonly string _home = Path.Combine(Path.GetTempPath(), "AppStartTests", Guid.NewGuid().ToString("N"));
        private readonly string _previousHome = Environment.GetEnvironmentVariable(AndroidHost.HomeVariable);

        public AppStartTests()
        {
            Environment.SetEnvironmentVariable(AndroidHost.HomeVariable, _home);
            DbData.AppDbPassword = "app-start-tests";
        }

        public void Dispose()
        {
            Stop();
            Environment.SetEnvironmentVariable(AndroidHost.HomeVariable, _previousHome);
            Directory.Delete(_home, true);
        }

        [Fact]
        public void FirstStartEndsOnTheFirstSetupStep()
        {
            using (new CloudServerFixture())
            {
                Start();

                var activity = Assert.IsType<BaseInitialStartupActivity>(AndroidHost.TopActivity);
                Assert.Equal((int)EnumInitialStartup.GlobalTC, activity.Intent.GetIntExtra("InitialState", -1));
                Assert.IsType<AppInfoActivity>(activity.SupportFragmentManager.FindFragmentById(Droid.Resource.Id.initialstartup_fragment_container));
            }
        }

        [Fact]
        public void FrozenVersionEndsOnLockActivityAtTheNextStart()
        {
            using (var server = new CloudServerFixture())
            {
                File.WriteAllText(Path.Combine(server.DataDir, "versions.json"), "{\"Basic\": {\"frozen\": [\"3.2.0\"]}}");
                Start();
                Assert.IsType<BaseInitialStartupActivity>(AndroidHost.TopActivity);
                var configuration = AutofacContainer.IoCContainer.Resolve<IFoundationConfigurationManager>();
                for (var watch = Stopwatch.StartNew(); configuration.VersionCheckStatus != EnumVersionCheckStatus.VersionNotAllowedFreeze; Thread.Sleep(100))
                {
                    Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "no answer from the version check");
                }

                Stop();
                Start();

                Assert.IsType<LockActivity>(AndroidHost.TopActivity);
            }
        }

        private static void Start()
        {
            AndroidHost.Start(typeof(MFApplication));
            AndroidHost.Launch();
        }

        /// <summary>The process ends: the database files are closed.</summary>
        private static void Stop()
        {
            BasicDatabase.Instance.Disconnect();
            AutofacContainer.IoCContainer?.Resolve<FoundationDatabase>().Disconnect();
        }
    }
}
