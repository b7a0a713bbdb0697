/*
 * Shows the first-run screen that asks whether custom molds are used, with a switch and a continue
 * button. Continue saves the switch value, moves the setup state on, reports the choice to
 * analytics and asks the host to show the HiList screen. The action bar's Left button goes back
 * through the host. On tablets the button width, switch background and margins change and the
 * separator lines are hidden.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.OS;
using Autofac;
using Basic.Core.BusinessLayer.Analytics;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Foundation.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@android:style/Theme.Holo.Light")]
    public class CustomMoldsActivity : BaseFragment
    {
        #region Variable declarations

        TextView _btnContinue;
        Switch _switchUseMolds;
        TextView _txtUsedMsg;
        TextView _txtIsUsed;
        TextView _txtAdvantageMsg;
        RelativeLayout _layoutCustomMoldsSwitch;

        IInitialStartupCommunication _dataPass;
        bool _singlePane;

        View _viewHorizontalLine1;
        View _viewHorizontalLine2;

        IConfigurationManager _configurationManager;
        #endregion

        #region Helper methods

        void ResolveContainerObjects()
        {
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
            }
        }

        #endregion

        #region Fragment life cycle methods

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.activity_custommolds, container, false);
            // Read before Initialize, which uses it to decide on the tablet adjustments.
            _singlePane = MFApplication.AppInstance.SinglePane;
            ResolveContainerObjects();
            HandleActionBar();
            Initialize(view);
            return view;
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            // The cast assumes the setup host; attaching to an activity that does not implement
            // the interface throws InvalidCastException.
            _dataPass = (IInitialStartupCommunication)Activity;
        }

        /// <summary>
        /// Called at view creation, and again by name from the host's OnBackClick when this screen
        /// returns to the top of the back stack.
        /// </summary>
        public void HandleActionBar()
        {
            ((BaseFragmentActivity)Activity).ShowActionBar();
            ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.global_statemachine_custom_molds), -1, -1, false, null, false);
        }

        /// <summary>
        /// Only Left is acted on, popping the host's back stack; any other button leaves the screen
        /// unchanged.
        /// </summary>
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                    _dataPass.OnBackClick();
                    break;
            }
        }

        void Initialize(View view)
        {
            FindViewReferences(view);

            StyleViews();

            RegisterEventsToView();

            if (!_singlePane)
            {
                UiManipulationsForTab();
            }
        }
        #endregion

        #region UI manipulation

        void UiManipulationsForTab()
        {
            SetViewStyle setViewStyle = new SetViewStyle(Activity);
            setViewStyle.SetButtonWidth(_btnContinue);

            _layoutCustomMoldsSwitch.Background = Resources.GetDrawable(Resource.Drawable.tablet_selection_phone_bg_selected);
            // On tablets, margins on all four sides from the shared margin dimension are set
            // around the switch row.
            LinearLayout.LayoutParams switchMargin = (LinearLayout.LayoutParams)_layoutCustomMoldsSwitch.LayoutParameters;
            var dimen = (int)Resources.GetDimension(Resource.Dimension.margin);
            switchMargin.SetMargins(dimen, dimen, dimen, dimen);
            _layoutCustomMoldsSwitch.LayoutParameters = switchMargin;

            _viewHorizontalLine1.Visibility = ViewStates.Gone;
            _viewHorizontalLine2.Visibility = ViewStates.Gone;
        }

        void FindViewReferences(View view)
        {
            _txtUsedMsg = view.FindViewById<TextView>(Resource.Id.customer_custommolds_usedmsg_title_textview);
            _txtIsUsed = view.FindViewById<TextView>(Resource.Id.customer_custommolds_usedmsg_question_textview);
            _txtAdvantageMsg = view.FindViewById<TextView>(Resource.Id.customer_custommolds_customuseradvantage_textview);
            _switchUseMolds = view.FindViewById<Switch>(Resource.Id.customer_custommolds_switch);
            _btnContinue = view.FindViewById<TextView>(Resource.Id.customer_custommolds_continue_button);
            _layoutCustomMoldsSwitch = view.FindViewById<RelativeLayout>(Resource.Id.customer_custommolds_switchlayout);
            _viewHorizontalLine1 = view.FindViewById<View>(Resource.Id.settings_language_topline_view);
            _viewHorizontalLine2 = view.FindViewById<View>(Resource.Id.settings_language_bottomline_view);
        }

        void StyleViews()
        {
            _btnContinue.Typeface = FontManager.Instance.Body;
            _txtUsedMsg.Typeface = FontManager.Instance.Body;
            _txtIsUsed.Typeface = FontManager.Instance.Body;
            _switchUseMolds.Typeface = FontManager.Instance.Body;
            _txtAdvantageMsg.Typeface = FontManager.Instance.Body;
            // StateListAnimator exists only from Lollipop on; clearing it removes the button's
            // default raised press animation.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                _btnContinue.StateListAnimator = null;
            }

            // Keeps the button text in its given case instead of the theme's all-caps.
            _btnContinue.SetAllCaps(false);
        }

        void RegisterEventsToView()
        {
            _btnContinue.Click += (object sender, System.EventArgs e) =>
            {
                _configurationManager.SetSetupState(EnumSetup.Email);
                // The switch is read at click time, so the stored value and the analytics event
                // both match what is on screen.
                _configurationManager.SetIsMoldsUsed(_switchUseMolds.Checked);
                AppCenterTracker.TrackCustomMolds(_switchUseMolds.Checked);
                // In the host, HiList replaces the container and clears the back stack, so Back
                // from there does not return here.
                _dataPass.GoToNextInitialScreen(EnumInitialStartup.HiList);
            };
        }
        #endregion
    }
}
