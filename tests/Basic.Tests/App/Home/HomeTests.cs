/*
 * Drives the customer home through its views after a finished setup, checking that each action
 * reaches both the stored data and the screen. xUnit builds a new instance for each test, so every
 * test gets its own HomeApp, which writes the setup, restarts the app and accepts the terms again.
 * Dispose stops the app and deletes its storage unless BASIC_TRY_HOME keeps it. Assertions read
 * the database through resolved managers and read the screen through the list rows, the fragment
 * in the home's container or the top activity. The "Global" collection keeps these tests from
 * running in parallel with others that share the static host and container.
 */
using System;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.UILayer.Screens.Home.Info;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;
using Basic.Droid.UILayer;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using FoundationUI.Core.ViewModel;
using Xamarin.Forms.Platform.Android;
using Xunit;
using R = Basic.Droid.Resource.Id;

namespace Basic.Tests.App.Home
{
    /// <summary>
    /// The customer home after setup, driven through its views: customers, info screens, settings, debug log.
    /// </summary>
    [Collection("Global")]
    public sealed class HomeTests : IDisposable
    {
        /// <summary>
        /// Field initializer, so each test starts on a fresh device whose customer list is empty.
        /// </summary>
        private readonly HomeApp _app = new HomeApp();

        public void Dispose() => _app.Dispose();

        /// <summary>
        /// Resolved on every read, so after a Restart the new process's container is the one asked.
        /// </summary>
        private ICustomerDataManager Customers => _app.Resolve<ICustomerDataManager>();

        [Fact]
        public void AnAddedCustomerIsStoredAndListed()
        {
            // The home opens on the New form, which is why AddCustomer can type into it without
            // switching tabs first.
            Assert.True(_app.View<RadioButton>(R.radioNew).Checked);

            _app.AddCustomer("Miller", "Anna");

            // Single fails unless exactly one customer is stored, so a save that wrote twice would
            // also fail here.
            var customer = Assert.Single(Customers.GetCustomers());
            Assert.Equal(("Miller", "Anna"), (customer.LastName, customer.FirstName));
            // After the save and Back, the home shows the list tab.
            Assert.True(_app.View<RadioButton>(R.radioList).Checked);
            Assert.Equal(new[] { "Miller, Anna" }, _app.Rows);
        }

        [Fact]
        public void AStartAfterTheHomeOpensTheHomeAndAfterAnUpdateTheTermsFirst()
        {
            // Without the terms flag, a restart goes straight to the home, and the row comes from
            // the database because the process was stopped.
            _app.AddCustomer("Miller", "Anna");

            _app.Restart();
            Assert.IsType<BaseCustomerActivity>(AndroidHost.TopActivity);
            Assert.Equal(new[] { "Miller, Anna" }, _app.Rows);

            // Setting the flag, as an update leaves it, sends the next start to the terms screen
            // first; accepting them leads on to the home.
            _app.Resolve<IConfigurationManager>().SetTermsAndConditionsFlag(true);
            _app.Restart();
            Assert.IsType<BaseInitialStartupActivity>(AndroidHost.TopActivity);
            _app.Tap(R.checkBoxImp);
            _app.Tap(R.btnAppInfoAccept);
            Assert.IsType<BaseCustomerActivity>(AndroidHost.TopActivity);
        }

        [Fact]
        public void TheNewFormSavesOnlyOnceBothNamesAreTyped()
        {
            var save = _app.View<TextView>(R.btnSave);
            Assert.False(save.Enabled);

            _app.Type(R.edTxtLastName, "Miller");
            // With only the last name typed, Save stays disabled.
            Assert.False(save.Enabled);
            _app.Type(R.edTxtFirstName, "Anna");

            Assert.True(save.Enabled);
        }

        [Fact]
        public void AnEditedCustomerIsStored()
        {
            _app.AddCustomer("Miller", "Anna");
            // Down and Up at the same point with no Move between them act as a tap on the first
            // row, which opens that customer.
            var row = _app.View<ListView>(R.listView_customers).GetChildAt(0).FindViewById<View>(R.layoutMain);
            row.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, 100, 10));
            row.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, 100, 10));

            _app.Tap(R.btnActionBarRight);
            _app.Type(R.edTxtFirstName, "Anne");
            _app.Tap(R.btnActionBarRight);

            // Single also shows that the edit changed the existing customer rather than adding
            // one.
            Assert.Equal("Anne", Assert.Single(Customers.GetCustomers()).FirstName);
        }

        [Fact]
        public void ACustomerSwipedAwayAndConfirmedIsDeleted()
        {
            _app.AddCustomer("Miller", "Anna");
            _app.AddCustomer("Baker", "Ben");
            var list = _app.View<ListView>(R.listView_customers);
            // The row is found by its text, so the test does not depend on the order of the two
            // customers.
            var row = Enumerable.Range(0, list.ChildCount).Select(list.GetChildAt)
                .First(r => r.FindViewById<TextView>(R.txtName).Text == "Miller, Anna");
            var main = row.FindViewById<View>(R.layoutMain);

            // Down at x 300 and Move to x 100 make a 200-pixel drag to the left on the row's main
            // layout before its delete view is clicked; Up ends the gesture at x 100.
            main.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, 300, 10));
            main.DispatchTouchEvent(new MotionEvent(MotionEventActions.Move, 100, 10));
            main.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, 100, 10));
            row.FindViewById<View>(R.layoutDelete).PerformClick();
            // The top dialog's last button confirms the deletion.
            _app.TapDialogButton();

            // Only the swiped customer is gone, both from the database and from the shown list.
            Assert.Equal(new[] { "Baker" }, Customers.GetCustomers().Select(c => c.LastName));
            Assert.Equal(new[] { "Baker, Ben" }, _app.Rows);
        }

        [Fact]
        public void StatisticsCountTheCustomersAddedToday()
        {
            _app.AddCustomer("Miller", "Anna");
            _app.AddCustomer("Baker", "Ben");

            // Both customers were added during this test, so the statistics screen must count 2.
            _app.OpenInfo(R.frag_Info_txt_Statistics);

            Assert.IsType<StatisticsScreenFragment>(_app.Screen);
            Assert.Equal("2", _app.View<TextView>(R.new_customers).Text);
        }

        [Fact]
        public void AFaqQuestionOpensItsAnswer()
        {
            _app.OpenInfo(R.frag_Info_txt_FAQs);
            var questions = _app.View<ListView>(R.generic_faqs_layout_listView1);

            // Clicks the first question at position 0 with id 0.
            questions.PerformItemClick(questions.GetChildAt(0), 0, 0);

            // The answer fragment is looked up by its tag, not through Screen.
            Assert.IsType<FAQsAnswerFragment>(_app.Home.SupportFragmentManager.FindFragmentByTag("FAQsAnswer"));
            Assert.False(string.IsNullOrEmpty(_app.View<TextView>(R.faqs_answers_layout_answer).Text));
        }

        /// <summary>
        /// Each row id is paired with the type that Screen must have; Imprint, Terms and Privacy
        /// all open the same fragment type.
        /// </summary>
        [Theory]
        [InlineData(R.frag_Info_txt_MedicalInfo, typeof(MedicalInfoFragment))]
        [InlineData(R.frag_Info_txt_SupportedHIs, typeof(SupportedHIFragment))]
        [InlineData(R.frag_Info_txt_UserGuide, typeof(WebViewActivity))]
        [InlineData(R.frag_Info_txt_FAQs, typeof(FaQsFragment))]
        [InlineData(R.frag_Info_txt_Statistics, typeof(StatisticsScreenFragment))]
        [InlineData(R.frag_Info_txt_AppInfo, typeof(CustomerAppInfoFragment))]
        [InlineData(R.frag_Info_txt_Imprint, typeof(ImprintFragment))]
        [InlineData(R.frag_Info_txt_Terms, typeof(ImprintFragment))]
        [InlineData(R.frag_Info_txt_Privacy, typeof(ImprintFragment))]
        public void EachInfoRowOpensItsScreen(int row, Type screen)
        {
            _app.OpenInfo(row);

            Assert.IsType(screen, _app.Screen);
            if (screen == typeof(WebViewActivity))
            {
                // Only the start of the user guide's address is checked, up to the ver parameter,
                // whose value is left open.
                Assert.StartsWith("https://apps-userguide.example/userguideentry.aspx?os=android&ver=", _app.View<WebView>(R.webView1).Url);
            }
        }

        [Fact]
        public void EachSupportedHiOpensItsInformationAndDataSheet()
        {
            _app.OpenInfo(R.frag_Info_txt_SupportedHIs);

            // Count is read again on each pass, and the list is fetched again after every Back.
            for (int i = 0; i < _app.View<ListView>(R.listView).Count; i++)
            {
                var his = _app.View<ListView>(R.listView);
                his.PerformItemClick(his.GetChildAt(i), i, i);

                Assert.IsType<HIMoreInformationFragment>(_app.Screen);
                Assert.False(string.IsNullOrEmpty(_app.View<TextView>(R.txtHeading1).Text));
                // Opens the data sheet; Back must then return to the list of supported hearing
                // instruments.
                _app.Tap(R.txtDataSheet);
                AndroidHost.Back();
                Assert.IsType<SupportedHIFragment>(_app.Screen);
            }
        }

        [Fact]
        public void ALanguagePickedInTheSettingsIsAppliedAndStored()
        {
            _app.OpenSettings(R.frag_Settings_txt_Language);
            var languages = _app.View<ListView>(R.listViewLanguages);
            // French is found by the item's text, so the position of the language in the list does
            // not matter.
            int french = Enumerable.Range(0, languages.Count).First(i => languages.GetItemAtPosition(i).ToString() == "fr");

            languages.PerformItemClick(languages.GetChildAt(french), french, french);

            Assert.Equal(EnumLanguage.fr, _app.Resolve<IFoundationConfigurationManager>().Language);
        }

        [Fact]
        public void TheHeadphonesListedAreTheChosenDevicesAndTheChoiceIsStored()
        {
            var supported = _app.Resolve<SupportedDevices>();
            _app.OpenSettings(R.frag_Settings_Txt_SupportedDevices);
            var devices = _app.View<ListView>(R.frag_SuportedDevice_listview_SupportedDevices);
            // The device is found by its name constant, not by a fixed position.
            int medtronic = Enumerable.Range(0, devices.Count).First(i => devices.GetItemAtPosition(i).ToString() == SupportedDevices.Medtronic);

            devices.PerformItemClick(devices.GetChildAt(medtronic), medtronic, medtronic);
            var headphones = _app.View<ListView>(R.frag_SuportedDevice_listview_SupportedHeadphones);
            // The headphones shown must equal HeadphoneList for the chosen device, in the same
            // order.
            Assert.Equal(supported.HeadphoneList(SupportedDevices.Medtronic), Enumerable.Range(0, headphones.Count).Select(i => headphones.GetItemAtPosition(i).ToString()));
            headphones.PerformItemClick(headphones.GetChildAt(0), 0, 0);
            _app.Tap(R.btnActionBarRight);

            var configuration = _app.Resolve<IConfigurationManager>();
            // The device name is stored with spaces replaced by underscores, so "A B" would be
            // stored as "A_B"; the stored headphone is the first in the list.
            Assert.Equal((SupportedDevices.Medtronic.Replace(" ", "_"), supported.HeadphoneList(SupportedDevices.Medtronic)[0]), (configuration.GetDeviceName(), configuration.GetHeadphoneName()));
        }

        [Fact]
        public void TheHiddenDebugViewListsTheLoggedLines()
        {
            // The line is logged before the view is opened, so it must already be among the
            // entries the debug view loads.
            _app.Resolve<ILogger>().Log("HomeTests", "a line for the debug view");
            _app.OpenInfo(R.frag_Info_txt_MedicalInfo);
            var title = _app.View<TextView>(R.txtActionBarTitle);

            // Three clicks on the Medical info title open the hidden debug view.
            for (int i = 0; i < 3; i++)
            {
                title.PerformClick();
            }

            var debugView = Assert.IsType<DebugViewActivity>(AndroidHost.TopActivity);
            // The debug view shows a Xamarin.Forms page inside a PageFragment tagged "DebugView";
            // its LogViewModel holds the entries.
            var page = ((PageFragment)debugView.SupportFragmentManager.FindFragmentByTag("DebugView")).Page;
            Assert.Contains(((LogViewModel)page.BindingContext).LogEntries, entry => entry.Content.Contains("a line for the debug view"));
        }
    }
}
