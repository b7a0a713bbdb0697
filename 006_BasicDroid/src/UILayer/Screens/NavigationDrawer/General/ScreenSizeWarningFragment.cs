/*
 * Asks the user to choose between a small and a large image size after a screen-size warning. Each
 * button stores a size string in the customer settings and reports the choice to the communication
 * target. It then forces the activity orientation: portrait when single pane, landscape otherwise.
 * The communication target is the parent fragment if it implements
 * IGeneralRefreshFragmentCommunication, otherwise the activity. The action-bar Left button reports
 * back through the same target.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Foundation.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer.Screens.NavigationDrawer.General
{
    public class ScreenSizeWarningFragment : BaseFragment
    {
        private TextView _warningLabel;
        private TextView _interimLabel;
        private Button _sizeSmall;
        private Button _sizeLarge;
        private ICustomerSettingManager _customerSettingManager;
        private FontManager _fontManager;
        private bool _singlePane;
        private IGeneralRefreshFragmentCommunication _dataPass;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.ScreenSizeWarning, container, false);
            _singlePane = MFApplication.AppInstance.SinglePane;
            // Prefers the parent fragment and falls back to the activity. If neither implements
            // the interface, _dataPass is null.
            _dataPass = (ParentFragment as IGeneralRefreshFragmentCommunication) ?? (Activity as IGeneralRefreshFragmentCommunication);
            HandleActionBar();
            Initialise(view);
            return view;
        }
        private void Initialise(View view)
        {
            ResolveContainerObjects();
            FindViewReferences(view);
            StyleViews();
            RegisterEventsToView();
        }
        private void ResolveContainerObjects()
        {
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerSettingManager = scope.Resolve<ICustomerSettingManager>();
                _fontManager = scope.Resolve<FontManager>();
            }
        }
        public void HandleActionBar()
        {
            BaseFragmentActivity baseFragmentActivity = (BaseFragmentActivity)Activity;
            baseFragmentActivity.ShowActionBar();

            // Single pane gets back and done labels; otherwise the numeric overload is used with
            // its last flag true.
            if (_singlePane)
            {
                baseFragmentActivity.InitializeActionBar(GetStringResource(Resource.String.ScreenSizeWarningTitle), GetStringResource(Resource.String.what_new_back), GetStringResource(Resource.String.what_new_done), false, true);
            }
            else
            {
                baseFragmentActivity.InitializeActionBar(GetStringResource(Resource.String.ScreenSizeWarningTitle), -1, -1, true);
            }
        }
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                    // Only Left is handled; any other action-bar click is ignored.
                    _dataPass.Left(EnumGeneralSettingsFragments.ScreenSizeWarningFragment);
                    break;
            }
        }
        private void FindViewReferences(View view)
        {
            _warningLabel = view.FindViewById<TextView>(Resource.Id.ScreenSizeWarningTitle);
            _interimLabel = view.FindViewById<TextView>(Resource.Id.ScreenSizeInterimText);
            _sizeSmall = view.FindViewById<Button>(Resource.Id.ScreenSizeSmallBtn);
            _sizeLarge = view.FindViewById<Button>(Resource.Id.ScreenSizeLargeBtn);
        }
        private void StyleViews()
        {
            // Fonts come from the FontManager resolved from the container.
            _warningLabel.Typeface = _fontManager.Headline;
            _interimLabel.Typeface = _fontManager.Body;
            _sizeSmall.Typeface = _fontManager.Body;
            _sizeLarge.Typeface = _fontManager.Body;
        }
        private void RegisterEventsToView()
        {
            _sizeSmall.Click += delegate
            {
                // The setting is stored and reported before the orientation is changed.
                AssignCustomerSetting(EnumImageView.Scale, Resource.Id.ScreenSizeSmallBtn);
                ResetScreenSize();
            };
            _sizeLarge.Click += delegate
            {
                AssignCustomerSetting(EnumImageView.FillScreen, Resource.Id.ScreenSizeLargeBtn);
                ResetScreenSize();
            };
        }
        private void ResetScreenSize()
        {
            if (_singlePane)
            {
                // Setting RequestedOrientation locks the activity to that orientation.
                Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
            }
        }
        private void AssignCustomerSetting(EnumImageView size, int buttonId)
        {
            // Defaults to the small string; only FillScreen switches it, so any other enum value
            // is stored as small.
            string sizeString = "IMGSIZE_SMALLHORZ";

            if (size == EnumImageView.FillScreen)
            {
                sizeString = "IMGSIZE_LARGE_GOSQUARED_NOTPROPORTIONAL_HORZ";
            }
            _customerSettingManager.ScreenSize = sizeString;
            // The communication target is told which size was chosen only after the setting has
            // been stored.
            _dataPass.IsScreenSizeWarningSeen(size);
        }
    }
}
