using Android.OS;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer.Screens.InitialStartup
{
    /// <summary>
    /// The cloud opt-in step of the initial setup, shown when the single sign-on comes back to the app
    /// (EnumInitialStartup.CloudOptIn). Sign-in is not rebuilt: the step shows its layout and the action bar.
    /// Yes or No is stored and the consultant PIN setup follows; after a Yes it goes on to the PIN login.
    /// </summary>
    public class CloudOptInScreen : BaseFragment
    {
        private IConfigurationManager _configurationManager;
        private IInitialStartupCommunication _dataPass;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.CloudOptInScreenLayout, container, false);
            HandleActionBar();
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
            }
            _dataPass = (IInitialStartupCommunication)Activity;
            view.FindViewById<Button>(Resource.Id.Btn_CloudOptIn_Yes).Click += (sender, e) => StoreOptIn(true);
            view.FindViewById<Button>(Resource.Id.Btn_CloudOptIn_No).Click += (sender, e) => StoreOptIn(false);

            return view;
        }

        private void StoreOptIn(bool optIn)
        {
            _configurationManager.SetCloudOptIn(optIn);
            Bundle bundle = null;
            if (optIn)
            {
                bundle = new Bundle();
                bundle.PutBoolean("fromCloudOptIn", true);
            }
            _dataPass.GoToNextInitialScreen(EnumInitialStartup.ConsultantLoginPinSetup, false, bundle);
        }

        public void HandleActionBar()
        {
            ((BaseFragmentActivity)Activity).ShowActionBar();
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
        }
    }
}
