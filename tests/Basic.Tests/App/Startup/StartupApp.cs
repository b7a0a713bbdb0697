using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Views;
using Autofac;
using Basic.Core.BusinessLayer.Analytics;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.DataLayer;
using Basic.Droid;
using Basic.Droid.UILayer;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.DataAccessLayer;

namespace Basic.Tests.App.Startup
{
    /// <summary>
    /// The app on a fresh device: its storage in a temp folder (BASIC_ANDROID_HOME), started as Android starts it
    /// (MFApplication, then the launcher activity), driven through the views as the host's touch screen does.
    /// </summary>
    public sealed class StartupApp : IDisposable
    {
        private readonly string _home;
        private readonly bool _keepHome;
        /// <summary>
        /// Saved so Dispose can restore it for later tests in the same process.
        /// </summary>
        private readonly string _previousHome = Environment.GetEnvironmentVariable(AndroidHost.HomeVariable);

        /// <param name="home">The device's storage, kept afterwards; none: a fresh temp folder, deleted afterwards.</param>
        public StartupApp(string home = null)
        {
            // A home passed in is kept. Only the generated folder is deleted. The "N" format gives
            // 32 hex digits with no hyphens.
            _keepHome = home != null;
            _home = home ?? Path.Combine(Path.GetTempPath(), "StartupApp", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable(AndroidHost.HomeVariable, _home);
            // Static, so it applies to every app started afterwards in this process. It must be
            // set before Start.
            DbData.AppDbPassword = "startup-tests";
        }

        public void Dispose()
        {
            // Stop runs first so the database files are closed before their folder is deleted.
            Stop();
            Environment.SetEnvironmentVariable(AndroidHost.HomeVariable, _previousHome);
            if (!_keepHome)
            {
                Directory.Delete(_home, true);
            }
        }

        public void Start()
        {
            // The application object starts before the launcher activity, as on a device.
            AndroidHost.Start(typeof(MFApplication));
            // in a new process AppCenterTracker's static constructor resolves its managers from the new container
            typeof(AppCenterTracker).GetMethod("ResolveContainerObjects", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            // Launches only after the tracker has resolved its managers from the container just
            // built.
            AndroidHost.Launch();
        }

        /// <summary>The process ends: the database files are closed and the app's database object is gone.</summary>
        public void Stop()
        {
            // Clearing the static field makes the next Start build a new database object instead
            // of reusing the disconnected one.
            BasicDatabase.Instance.Disconnect();
            typeof(BasicDatabase).GetField("_basicDatabase", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // The container is null when Stop runs before any Start, as Dispose may do.
            AutofacContainer.IoCContainer?.Resolve<FoundationDatabase>().Disconnect();
        }

        public T Resolve<T>() => AutofacContainer.IoCContainer.Resolve<T>();

        /// <summary>The wizard's step on screen (the fragment in the wizard's container).</summary>
        public object Step => ((BaseInitialStartupActivity)AndroidHost.TopActivity).SupportFragmentManager
            .FindFragmentById(Basic.Droid.Resource.Id.initialstartup_fragment_container);

        /// <summary>The view with the id on the top dialog, else on the top activity.</summary>
        public T View<T>(int id) where T : View
        {
            // The last dialog is the topmost. A view not found there falls back to the top
            // activity, and one on neither throws.
            var dialog = AndroidHost.Dialogs.LastOrDefault();
            return (dialog != null ? dialog.FindViewById<T>(id) : null) ?? AndroidHost.TopActivity.FindViewById<T>(id)
                ?? throw new InvalidOperationException("view " + id + " is not on screen");
        }

        public void Tap(int id) => View<View>(id).PerformClick();

        /// <summary>
        /// Sets the text directly, without key events.
        /// </summary>
        public void Type(int id, string text) => View<Android.Widget.TextView>(id).Text = text;

        /// <summary>Goes to a step as the wizard does (IInitialStartupCommunication).</summary>
        public void GoTo(EnumInitialStartup step) => ((IInitialStartupCommunication)AndroidHost.TopActivity).GoToNextInitialScreen(step);
    }
}
