/*
 * Launcher activity that decides where the app starts. OnCreate resolves services, starts tracking
 * and then checks the saved version status. Freeze opens the lock activity, hard fail shows a
 * dialog whose OK calls Navigate, and any other status calls Navigate directly. Navigate shows an
 * alpha notice on alpha builds before GotoNextScreen, which maps the saved setup state to a
 * startup-flow screen or to the customer activity. Each navigation finishes this activity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Analytics;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Foundation.Core.BusinessLayer.Manager;
using FoundationCoreApp = Foundation.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// NoHistory keeps the splash off the back stack. Handling orientation and screen size changes
    /// means rotation does not recreate the activity or rerun OnCreate.
    /// </summary>
    [Activity(MainLauncher = true, NoHistory = true, Icon = "@drawable/App_Icon"
        , Theme = "@style/SplashTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class SplashActivity : BaseActivity
    {
        private IConfigurationManager _configurationManager;
        private IFoundationConfigurationManager _foundationConfigurationManager;
        private IVersionCheckManager _versionCheckManager;
        private ILogger _logger;
        const string LogTag = "SplashActivity";

        /// <summary>
        /// Resolve containers and injects object to current activity
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var topLevelScope = FoundationCoreApp.AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                this._versionCheckManager = topLevelScope.Resolve<IVersionCheckManager>();
                this._configurationManager = topLevelScope.Resolve<IConfigurationManager>();
                this._foundationConfigurationManager = topLevelScope.Resolve<IFoundationConfigurationManager>();
                this._logger = topLevelScope.Resolve<ILogger>();
            }
        }

        /// <summary>
        /// Services must be resolved before the version check reads them.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ResolveContainerObjects();
            AppCenterTracker.Track();
            ServerBackEndCheck();
        }

        private void ServerBackEndCheck()
        {
            var versionCheckStatus = _versionCheckManager.GetSavedVersionStatus();
            if (EnumVersionCheckStatus.VersionNotAllowedFreeze == versionCheckStatus)
            {
                NavigateToLockActivity();
            }
            else if (EnumVersionCheckStatus.VersionNotAllowedHardFail == versionCheckStatus)
            {
                ShowVersionNotSupportedDialog();
            }
            else
            {
                Navigate();
            }
        }
        /// <summary>
        /// When the terms flag is set, the state is forced to None, so the flow restarts at
        /// GlobalTC whatever progress was saved. Example: saved Complete_Language with the flag
        /// true opens GlobalTC, not PatientLogin. Unlisted states also go to GlobalTC. Only
        /// Customer skips the startup flow.
        /// </summary>
        private void GotoNextScreen()
        {
            _logger.Log(LogTag, "Navigate based on InitialAppState");

            var state = _configurationManager.GetSetupState();

            var hastTcAccepted = _configurationManager.GetTermsAndConditionsFlag();

            if (hastTcAccepted)
            {
                state = EnumSetup.None;
            }
            switch (state)
            {
                case EnumSetup.None:
                    NavigateToInitialScreens((int)EnumInitialStartup.GlobalTC);
                    break;
                case EnumSetup.Termsofuse:
                    NavigateToInitialScreens((int)EnumInitialStartup.Legitimation);
                    break;
                case EnumSetup.Complete_County:
                    NavigateToInitialScreens((int)EnumInitialStartup.LanguagePreference);
                    break;
                case EnumSetup.Complete_Language:
                    NavigateToInitialScreens((int)EnumInitialStartup.PatientLogin);
                    break;
                case EnumSetup.Complete_ConsultantLogin:
                    NavigateToInitialScreens((int)EnumInitialStartup.NewCustomerDevice);
                    break;
                case EnumSetup.CloudOptIn:
                    NavigateToInitialScreens((int)EnumInitialStartup.MyData);
                    break;
                case EnumSetup.Complete_PatientLogin:
                    NavigateToInitialScreens((int)EnumInitialStartup.BTCheck);
                    break;
                case EnumSetup.Customer:
                    StartActivity(typeof(BaseCustomerActivity));
                    Finish();
                    break;
                default:
                    NavigateToInitialScreens((int)EnumInitialStartup.GlobalTC);
                    break;
            }
        }


        private void Navigate()
        {
            if (FoundationCoreApp.AppData.IsAlphaBuild)
            {
                ShowAlphaDialog();
            }
            else
            {
                GotoNextScreen();
            }
        }
        /// <summary>
        /// The screen is passed as an int extra named "InitialState" for BaseInitialStartupActivity
        /// to read.
        /// </summary>
        private void NavigateToInitialScreens(int enumInitialStartup)
        {
            Intent intent = new Intent(this, typeof(BaseInitialStartupActivity));
            intent.PutExtra("InitialState", enumInitialStartup);
            StartActivity(intent);
            Finish();
        }

        private void NavigateToLockActivity()
        {
            StartActivity(typeof(LockActivity));
            Finish();
        }

        /// <summary>
        /// ShowAlert fills the buttons array. The click handler is attached only if the first
        /// button exists and the activity is not finishing, so otherwise the dialog has no
        /// navigating action.
        /// </summary>
        private void ShowAlphaDialog()
        {
            string title = this.Resources.GetString(Resource.String.AlphaMessageTitle);
            string message = this.Resources.GetString(Resource.String.AlphaMessageDescription);
            string[] buttonLabels = new string[]{
                                                this.Resources.GetString(Resource.String.Common_Button_Ok)
                                            };
            Button[] buttons = new Button[1];
            Dialog dialog = Basic.Droid.UILayer.Views.CommonAlertDialog.ShowAlert(this, title, message, buttonLabels, buttons);
            if (!IsFinishing && buttons != null && buttons[0] != null)
            {
                buttons[0].Click += (object sender, System.EventArgs args) =>
                {
                    GotoNextScreen();
                    dialog.Dismiss();
                };
            }
        }

        /// <summary>
        /// Title and text come from the foundation configuration rather than resources. OK calls
        /// Navigate, not GotoNextScreen, so an alpha build still shows its notice next. The version
        /// status is not checked again.
        /// </summary>
        private void ShowVersionNotSupportedDialog()
        {
            string title = _foundationConfigurationManager.MessageTitle;
            string message = _foundationConfigurationManager.MessageText;
            string[] buttonLabels = new string[]{
                                                this.Resources.GetString(Resource.String.Common_Button_Ok)
                                            };
            Button[] buttons = new Button[1];
            Dialog dialog = Basic.Droid.UILayer.Views.CommonAlertDialog.ShowAlert(this, title, message, buttonLabels, buttons);
            if (!IsFinishing && buttons != null && buttons[0] != null)
            {
                buttons[0].Click += (object sender, System.EventArgs args) =>
                {
                    Navigate();
                    dialog.Dismiss();
                };
            }
        }
    }
}
