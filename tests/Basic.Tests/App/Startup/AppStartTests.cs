/*
 * Starts the app on a fresh device against a CloudServerFixture and checks where each start leaves
 * it. The first test shows that a first start stops on the global terms step with setup state
 * AppInfo, and that a restart finds the stored country, so the database survives the process. The
 * second puts a frozen version into the fixture's data folder, waits for the version check to
 * answer, and expects the lock screen at the next start.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Android.App;
using Autofac;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.UILayer;
using Basic.Tests.BasicCore;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Manager;
using Xunit;

namespace Basic.Tests.App.Startup
{
    /// <summary>
    /// The app started as Android starts it (MFApplication, then the launcher activity), with its settings pointed
    /// at the replacement server.
    /// </summary>
    [Collection("Global")]
    public sealed class AppStartTests : IDisposable
    {
        private readonly StartupApp _app = new StartupApp();

        public void Dispose() => _app.Dispose();

        [Fact]
        public void FirstStartEndsOnTheFirstSetupStepAndTheSecondFindsTheSameDb()
        {
            using (new CloudServerFixture())
            {
                _app.Start();

                var activity = Assert.IsType<BaseInitialStartupActivity>(AndroidHost.TopActivity);
                // The -1 default fails this check when the intent has no InitialState extra.
                Assert.Equal((int)EnumInitialStartup.GlobalTC, activity.Intent.GetIntExtra("InitialState", -1));
                Assert.IsType<AppInfoActivity>(_app.Step);
                Assert.Equal(EnumSetup.AppInfo, _app.Resolve<IConfigurationManager>().GetSetupState());
                _app.Resolve<IConfigurationManager>().SetCountry("India");

                _app.Stop();
                _app.Start();

                Assert.Equal("India", _app.Resolve<IConfigurationManager>().GetCountry());
                Assert.IsType<AppInfoActivity>(_app.Step);
            }
        }

        [Fact]
        public void FrozenVersionEndsOnLockActivityAtTheNextStart()
        {
            using (var server = new CloudServerFixture())
            {
                // Written before the start, so the start's version check reads it from the
                // fixture's data folder.
                File.WriteAllText(Path.Combine(server.DataDir, "versions.json"), "{\"Basic\": {\"frozen\": [\"3.2.0\"]}}");
                _app.Start();
                Assert.IsType<BaseInitialStartupActivity>(AndroidHost.TopActivity);
                var configuration = _app.Resolve<IFoundationConfigurationManager>();
                // The check answers in the background, so the status is polled every 100 ms and
                // the test gives up after 30 seconds.
                for (var watch = Stopwatch.StartNew(); configuration.VersionCheckStatus != EnumVersionCheckStatus.VersionNotAllowedFreeze; Thread.Sleep(100))
                {
                    Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "no answer from the version check");
                }

                // The first start stays on the wizard; only the next start ends on the lock
                // screen.
                _app.Stop();
                _app.Start();

                Assert.IsType<LockActivity>(AndroidHost.TopActivity);
            }
        }
    }
}
