using System;
using System.Linq;
using Android.App;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.UILayer;
using Basic.Tests.App.Startup;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using R = Basic.Droid.Resource.Id;

namespace Basic.Tests.App.Home
{
    /// <summary>
    /// The customer home on a device whose setup was finished (by an earlier version of the app): the state is written
    /// by the test, then the app is started again and opens the home as it does after an update, once the terms are
    /// accepted again. With BASIC_TRY_HOME set, the device's storage is that folder and is kept, so that
    /// examples/AndroidHost can be started on it (README "The customer home").
    /// </summary>
    public sealed class HomeApp : IDisposable
    {
        /// <summary>
        /// Read once per process; when the variable is unset, null is passed on.
        /// </summary>
        private static readonly string TryHome = Environment.GetEnvironmentVariable("BASIC_TRY_HOME");
        private readonly StartupApp _app = new StartupApp(TryHome);
        private readonly bool _cloudOptIn;

        /// <param name="cloudOptIn">The cloud opt-in that the passed legitimation set.</param>
        public HomeApp(bool cloudOptIn = true)
        {
            _cloudOptIn = cloudOptIn;
            // The first start only provides a container to write the state with; the second start
            // reads that state as it would after an update.
            _app.Start();
            WriteFinishedSetup();
            _app.Stop();
            _app.Start();
            // The terms are accepted again, checkbox first, then Accept.
            Tap(R.checkBoxImp);
            Tap(R.btnAppInfoAccept);
            // the device has no screen lock: the home's one-time notice about it is closed (shown once a device's storage)
            if (AndroidHost.Dialogs.Any())
            {
                TapDialogButton();
            }
            // the app's analytics tracker takes its services from the container once a process (static constructor):
            // the app of this test gives it its own (tests before may have started other apps in this process)
            typeof(Basic.Core.BusinessLayer.Analytics.AppCenterTracker)
                .GetMethod("ResolveContainerObjects", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
        }

        /// <summary>Taps the last button (OK, Done) of the dialog on top.</summary>
        public void TapDialogButton()
        {
            // The last dialog is the one on top, and its last button is the one tapped.
            var buttons = AndroidHost.Dialogs.Last().FindViewById<LinearLayout>(R.llButtonContainer);
            buttons.GetChildAt(buttons.ChildCount - 1).PerformClick();
        }

        /// <summary>The state a finished setup leaves, with the terms to be accepted again (as DbUpdater200 leaves an update).</summary>
        private void WriteFinishedSetup()
        {
            var configuration = _app.Resolve<IConfigurationManager>();
            configuration.SetCountry("India");
            configuration.SetCloudOptIn(_cloudOptIn);
            configuration.SetHiBrand(EnumHiBrand.Siemens);
            _app.Resolve<IFoundationConfigurationManager>().AppBrand = EnumBrand.Brivivia;
            configuration.SetIsMoldsUsed(false);
            configuration.SetSetupState(EnumSetup.Customer);
            configuration.SetTermsAndConditionsFlag(true);
        }

        public void Dispose()
        {
            if (TryHome != null)
            {
                // the kept folder opens the home at the host's next start, as it did here
                WriteFinishedSetup();
            }
            _app.Dispose();
        }

        public T Resolve<T>() => _app.Resolve<T>();

        /// <summary>The app's process ends and the app is started again on the same storage.</summary>
        public void Restart()
        {
            _app.Stop();
            _app.Start();
        }

        /// <summary>
        /// The cast throws when another activity is on top.
        /// </summary>
        public BaseCustomerActivity Home => (BaseCustomerActivity)AndroidHost.TopActivity;

        /// <summary>The fragment on top of the home's container.</summary>
        public Fragment Screen => Home.SupportFragmentManager.FindFragmentById(R.trConsultMasterContainer);

        public T View<T>(int id) where T : View => _app.View<T>(id);

        public void Tap(int id) => _app.Tap(id);

        public void Type(int id, string text) => _app.Type(id, text);

        /// <summary>The customer list's rows, as shown ("Last, First").</summary>
        public string[] Rows
        {
            get
            {
                var list = View<ListView>(R.listView_customers);
                // ChildCount covers only the rows laid out, so rows scrolled out of view are not
                // listed.
                return Enumerable.Range(0, list.ChildCount).Select(i => list.GetChildAt(i).FindViewById<TextView>(R.txtName).Text).ToArray();
            }
        }

        /// <summary>Adds a customer through the "New" form; the fitting it opens is left with Back.</summary>
        public void AddCustomer(string lastName, string firstName)
        {
            Tap(R.radioNew);
            Type(R.edTxtLastName, lastName);
            Type(R.edTxtFirstName, firstName);
            Tap(R.btnSave);
            // Save opens the fitting, and Back returns to the home.
            AndroidHost.Back();
        }

        /// <summary>Taps a button of the customer screen's own header (Info left, Settings right).</summary>
        public void TapHeader(int id) => Home.SupportFragmentManager.FindFragmentByTag("CustomerTab").View.FindViewById(id).PerformClick();

        /// <summary>Opens a row of the Info screen.</summary>
        public void OpenInfo(int rowId)
        {
            TapHeader(R.btnActionBarLeft);
            Tap(rowId);
        }

        /// <summary>Opens a row of the Settings screen.</summary>
        public void OpenSettings(int rowId)
        {
            TapHeader(R.btnActionBarRight);
            Tap(rowId);
        }
    }
}
