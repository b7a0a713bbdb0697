/*
 * Drives the initial setup wizard of a fresh app through its views: each test gets a new
 * StartupApp, started in the constructor and disposed afterwards, taps and types into views found
 * by resource id, and then checks the step shown, the stored configuration and what AndroidHost
 * recorded, such as open dialogs, intents handed to other apps and the top activity. Later steps
 * are reached by writing the configuration state a finished earlier step would leave and calling
 * GoTo. AndroidHost is reached through static members, and xUnit runs the tests of one collection
 * one at a time. When BASIC_TRY_HOME is set, that folder is the device storage, and disposal
 * rewinds it to the cloud opt-in step.
 */
using System;
using System.Linq;
using Android.App;
using Android.Widget;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.Utilities;
using Basic.Droid.UILayer;
using Basic.Droid.UILayer.Screens.InitialStartup;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Xunit;
using R = Basic.Droid.Resource.Id;

namespace Basic.Tests.App.Startup
{
    /// <summary>
    /// The initial setup wizard on a fresh device, driven through its views. The steps behind the access code
    /// (which no code passes here) begin from the state a passed legitimation leaves, set by the test.
    /// With BASIC_TRY_HOME set, the device's storage is that folder and is kept, left on the cloud opt-in step
    /// for examples/AndroidHost (README "The app and its host").
    /// </summary>
    [Collection("Global")]
    public sealed class WizardTests : IDisposable
    {
        /// <summary>
        /// The variable is read once for the whole run and is null when unset; that value goes to
        /// every StartupApp.
        /// </summary>
        private static readonly string TryHome = Environment.GetEnvironmentVariable("BASIC_TRY_HOME");
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test starts with a
        /// fresh app.
        /// </summary>
        private readonly StartupApp _app = new StartupApp(TryHome);

        public WizardTests()
        {
            _app.Start();
        }

        public void Dispose()
        {
            // The state is written while the app is still alive, because Configuration is resolved
            // through it.
            if (TryHome != null)
            {
                WriteCloudOptIn();
            }
            _app.Dispose();
        }

        /// <summary>
        /// This property resolves the manager anew on each use instead of caching it, so after a
        /// Stop and Start it comes from the running app.
        /// </summary>
        private IConfigurationManager Configuration => _app.Resolve<IConfigurationManager>();

        [Fact]
        public void AcceptingTheTermsGoesToTheCountry()
        {
            // The accept button starts disabled and is enabled only after the checkbox is tapped.
            Assert.False(_app.View<Button>(R.btnAppInfoAccept).Enabled);

            _app.Tap(R.checkBoxImp);
            _app.Tap(R.btnAppInfoAccept);

            Assert.IsType<CountryFragment>(_app.Step);
            Assert.Equal(EnumSetup.TermsAndCondition, Configuration.GetSetupState());
        }

        [Fact]
        public void ChoosingACountryStoresItAndGoesToTheAccessCode()
        {
            AcceptTerms();
            var countries = _app.View<ListView>(R.frg_country_lst_Country_id);
            // The row is found by its text, so the test does not depend on list order; First
            // throws if India is missing.
            int india = Enumerable.Range(0, countries.Count).First(i => countries.GetItemAtPosition(i).ToString() == "India");

            countries.PerformItemClick(countries.GetChildAt(india), india, india);
            _app.Tap(R.btnActionBarRight);

            Assert.Equal("India", Configuration.GetCountry());
            Assert.Equal(EnumSetup.Termsofuse, Configuration.GetSetupState());
            Assert.IsType<LegitimationActivity>(_app.Step);
        }

        [Fact]
        public void LeavingAVibeCountryWithAVibeBrandAsksForANewBrand()
        {
            // These are stored before the country step opens, so the move to Albania leaves a VIBE
            // brand behind, which triggers the brand dialog.
            Configuration.SetCountry("India");
            Configuration.SetHiBrand(EnumHiBrand.VIBE_WW);
            AcceptTerms();
            var countries = _app.View<ListView>(R.frg_country_lst_Country_id);
            int albania = Enumerable.Range(0, countries.Count).First(i => countries.GetItemAtPosition(i).ToString() == "Albania");
            countries.PerformItemClick(countries.GetChildAt(albania), albania, albania);

            _app.Tap(R.btnActionBarRight);
            var brands = _app.View<ListView>(R.frg_settings_lst_favorite_brand_id);
            // This is the exact offer and order of brands for Albania; position 1, picked next, is
            // HI.
            Assert.Equal(new[] { "C", "HI", "ELROTO" }, Enumerable.Range(0, brands.Count).Select(i => brands.GetItemAtPosition(i).ToString()));
            brands.PerformItemClick(brands.GetChildAt(1), 1, 1);
            _app.Tap(R.dailog_brand_update_btn_save_id);

            Assert.Equal(("Albania", EnumHiBrand.HI), (Configuration.GetCountry(), Configuration.GetHiBrand()));
            Assert.Equal(EnumBrand.OpenHearing, _app.Resolve<IFoundationConfigurationManager>().AppBrand);
            // Saving closes the brand dialog. Only the following tap moves on to the access code.
            Assert.Empty(AndroidHost.Dialogs);

            _app.Tap(R.btnActionBarRight);
            Assert.IsType<LegitimationActivity>(_app.Step);
        }

        [Fact]
        public void ARefusedAccessCodeShowsTheNegativeFeedbackAndNeedCodeOpensTheMail()
        {
            SendARefusedAccessCode();

            Assert.IsType<LegitimationFeedbackNegativeActivity>(_app.Step);
            Assert.Equal("The access code is not valid.", _app.View<TextView>(R.txtMsg).Text);
            // A refused code must not advance the setup state to the brand step.
            Assert.NotEqual(EnumSetup.Brand, Configuration.GetSetupState());

            _app.Tap(R.txtNeedCode);

            Assert.IsType<LegitimationMailClientActivity>(_app.Step);
        }

        [Fact]
        public void NeedCodeWithTheAccountsPermissionDeniedForGoodOffersTheSettingsOrCancels()
        {
            SendARefusedAccessCode();
            // The permission is denied only after the code is refused, so it affects nothing but
            // the need-code path.
            AndroidHost.DeniedPermissions.Add(Android.Manifest.Permission.GetAccounts);

            _app.Tap(R.txtNeedCode);
            var buttons = AndroidHost.Dialogs.Single().FindViewById<LinearLayout>(R.llButtonContainer);
            // The two buttons are children 0 and 2 of the container: 0 is Open settings and 2 is
            // Cancel.
            Assert.Equal(new[] { "Open settings", "Cancel" }, new[] { 0, 2 }.Select(i => ((Button)buttons.GetChildAt(i)).Text));
            buttons.GetChildAt(2).PerformClick();

            Assert.Empty(AndroidHost.Dialogs);
            // Cancel closes the dialog without handing any intent to another app.
            Assert.Empty(AndroidHost.IntentsForOtherApps);

            _app.Tap(R.txtNeedCode);
            AndroidHost.Dialogs.Single().FindViewById<LinearLayout>(R.llButtonContainer).GetChildAt(0).PerformClick();

            // The app has no activity for the settings action, so that intent is expected among
            // those handed to other apps, while the wizard stays on the negative feedback step.
            Assert.Equal(Android.Provider.Settings.ActionApplicationDetailsSettings, AndroidHost.IntentsForOtherApps.Single().Action);
            Assert.IsType<LegitimationFeedbackNegativeActivity>(_app.Step);
        }

        [Fact]
        public void BrandMoldsAndHiListAreStored()
        {
            // the state a passed legitimation leaves (LegitimationFeedbackPositiveActivity)
            Configuration.SetCountry("India");
            Configuration.SetCloudOptIn(true);
            Configuration.SetSetupState(EnumSetup.Brand);
            // GoTo jumps straight to the brand step on top of the state written above.
            _app.GoTo(EnumInitialStartup.Brand);

            var brands = _app.View<ListView>(R.customer_brandselection_brandlist_listview);
            int siemens = Enumerable.Range(0, brands.Count).First(i => brands.GetItemAtPosition(i).ToString() == "Siemens");
            brands.PerformItemClick(brands.GetChildAt(siemens), siemens, siemens);
            _app.Tap(R.btnActionBarRight);
            Assert.Equal(EnumHiBrand.Siemens, Configuration.GetHiBrand());
            // Choosing Siemens as the device brand is expected to switch the app brand to
            // Brivivia.
            Assert.Equal(EnumBrand.Brivivia, _app.Resolve<IFoundationConfigurationManager>().AppBrand);

            _app.View<Switch>(R.customer_custommolds_switch).Checked = true;
            _app.Tap(R.customer_custommolds_continue_button);
            Assert.True(Configuration.GetIsMoldsUsed());

            var hiList = _app.View<ListView>(R.hiListTailoringListView);
            // Only the first row's switch is turned off. The checks below therefore expect at
            // least one tailored name off and at least one left on.
            hiList.GetChildAt(0).FindViewById<Switch>(R.switch1).Checked = false;
            _app.Tap(R.btnContinueHiList);

            var tailored = _app.Resolve<IHiDataManager>().GetTailoredHiNames(_app.Resolve<IHiBrandNameConverter>().ConvertEnumToString(EnumHiBrand.Siemens));
            Assert.Contains(tailored, pair => !pair.Value);
            Assert.Contains(tailored, pair => pair.Value);
            Assert.IsType<BaseCustomerActivity>(AndroidHost.TopActivity);
        }

        [Fact]
        public void PinSetupRefusesAWeakPinAndTheLoginLetsTheRightOneIn()
        {
            _app.GoTo(EnumInitialStartup.ConsultantLoginPinSetup);
            // The PIN 123456 is refused with an error even though both entries match.
            _app.Type(R.enterPinEditText, "123456");
            _app.Type(R.confirmPinEditText, "123456");
            _app.Tap(R.setButton);
            Assert.Equal("The PIN could not be set.", _app.View<TextView>(R.errorTextView).Text);

            _app.Type(R.enterPinEditText, "270419");
            _app.Type(R.confirmPinEditText, "270419");
            _app.Tap(R.setButton);
            Assert.IsType<BrandSelectionActivity>(_app.Step);

            // The restart keeps the same storage, so the login below must accept the PIN set
            // before it.
            _app.Stop();
            _app.Start();
            _app.GoTo(EnumInitialStartup.ConsultantLogin);
            _app.Tap(R.acceptPrivacyCheckbox);
            // After three wrong entries of 111111, the test expects a wrong PIN message and a
            // waiting time of 10.
            for (int i = 0; i < 3; i++)
            {
                _app.Type(R.enterPinEditText, "111111");
                _app.Tap(R.submitButton);
            }
            Assert.Equal("Wrong password", _app.View<TextView>(R.errorTextView).Text);
            Assert.Equal("Wrong PIN", _app.View<TextView>(R.textview_Title).Text);
            Assert.Equal(10, (int)Configuration.GetWaitingTime());

            // The right PIN is accepted right after the failed attempts and leads to the customer
            // screen.
            _app.Type(R.enterPinEditText, "270419");
            _app.Tap(R.submitButton);

            Assert.IsType<BaseCustomerActivity>(AndroidHost.TopActivity);
        }

        [Fact]
        public void CloudOptInStoresTheAnswerAndGoesOnThroughThePinSetup()
        {
            // Each answer, false first and then true, starts from a fresh start in the cloud
            // opt-in state.
            foreach (bool optIn in new[] { false, true })
            {
                // The state is rewritten before the restart, so each start lands on the opt-in
                // step.
                WriteCloudOptIn();
                _app.Stop();
                _app.Start();
                _app.Tap(optIn ? R.Btn_CloudOptIn_Yes : R.Btn_CloudOptIn_No);
                _app.Type(R.enterPinEditText, "482913");
                _app.Type(R.confirmPinEditText, "482913");
                _app.Tap(R.setButton);

                Assert.Equal(optIn, Configuration.GetCloudOptIn());
                if (!optIn)
                {
                    // the brand step after the PIN setup goes on to the molds
                    _app.Tap(R.btnActionBarRight);
                }
                // Yes leads to the consultant login; No leads to the custom molds step, after the
                // extra tap through the brand step.
                Assert.IsType(optIn ? typeof(ConsultantLoginFragment) : typeof(CustomMoldsActivity), _app.Step);
            }
        }

        /// <summary>The state the single sign-on leaves (not rebuilt here): a start goes to the cloud opt-in step (Splash).</summary>
        private void WriteCloudOptIn()
        {
            // The country is set along with the state, as a start in the cloud opt-in state
            // expects both.
            Configuration.SetCountry("India");
            Configuration.SetSetupState(EnumSetup.CloudOptIn);
        }

        private void SendARefusedAccessCode()
        {
            _app.GoTo(EnumInitialStartup.Legitimation);
            // The access code is entered as three four-digit parts and sent with the action bar
            // button.
            _app.Type(R.txtCode1, "1234");
            _app.Type(R.txtCode2, "5678");
            _app.Type(R.txtCode3, "9012");

            _app.Tap(R.btnActionBarRight);
        }

        /// <summary>
        /// These are the same two taps as in the first test: tick the checkbox, then accept, which
        /// leads to the country step.
        /// </summary>
        private void AcceptTerms()
        {
            _app.Tap(R.checkBoxImp);
            _app.Tap(R.btnAppInfoAccept);
        }
    }
}
