using Android.OS;
using Android.Views;

namespace Basic.Droid.UILayer.Screens.InitialStartup
{
    /// <summary>
    /// The cloud opt-in step of the initial setup, shown when the single sign-on comes back to the app
    /// (EnumInitialStartup.CloudOptIn). Sign-in is not rebuilt: the step shows its layout and the action bar.
    /// </summary>
    public class CloudOptInScreen : BaseFragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.CloudOptInScreenLayout, container, false);
            HandleActionBar();

            return view;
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
