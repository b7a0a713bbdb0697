/*
 * Startup-flow screen that inflates its layout, shows the action bar and handles no action bar
 * buttons. On resume, when the application flags say the custom tab was started but not finished,
 * it advances the startup flow based on the setup state: None goes to AppInfo and SingleSignOn
 * goes to CloudOptIn. Every other state leaves the screen in place.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Autofac;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using FoundationCoreApp = Foundation.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer
{
    [Activity(Theme = "@android:style/Theme.Holo.Light", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SingleSignOnFragment : BaseFragment
    {
        private IInitialStartupCommunication _initialDataPass;
        private IConfigurationManager _configurationManager;

        private void ResolveContainerObjects()
        {
            using (var topLevelScope = FoundationCoreApp.AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = topLevelScope.Resolve<IConfigurationManager>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.frg_sso_initial, container, false);
            ResolveContainerObjects();
            HandleActionBar();

            return view;
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            // The host activity must implement IInitialStartupCommunication or the cast throws.
            _initialDataPass = (IInitialStartupCommunication)Activity;
        }

        public void HandleActionBar()
        {
            ((BaseFragmentActivity)Activity).ShowActionBar();
        }

        /// <summary>
        /// Empty on purpose of the interface shape: no button on this screen triggers any action.
        /// </summary>
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
        }

        public override void OnResume()
        {
            base.OnResume();
            // Runs on every resume, so returning from the custom tab is what triggers navigation
            // here.
            if (MFApplication.AppInstance.SsoChromeCustomTabStared && !MFApplication.AppInstance.SsoChromeCustomTabFinished)
            {

                switch (_configurationManager.GetSetupState())
                {
                    case EnumSetup.None:
                        _initialDataPass.GoToNextInitialScreen(EnumInitialStartup.AppInfo, false);
                        break;

                    case EnumSetup.SingleSignOn:
                        _initialDataPass.GoToNextInitialScreen(EnumInitialStartup.CloudOptIn, false);
                        break;

                }
            }
        }
    }
}
