/*
 * Shows the positive result of code legitimation and lets setup move on to brand selection.
 * Creating the view resolves IConfigurationManager and stores cloud opt-in as true before the
 * views are wired. Continue saves the setup state as Brand and then asks the host activity,
 * through IInitialStartupCommunication, to show the Brand screen, so a resumed setup that routes
 * by stored state also starts at Brand.
 */
namespace Basic.Droid.UILayer
{
    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using Autofac;
    using Basic.Core.BusinessLayer.Configuration;
    using Basic.Core.BusinessLayer.DBManager;
    using Foundation.Core.BusinessLayer.Configuration;
    using Android.Content;
    using ApplicationLayer.Managers;
    using ApplicationLayer.Utilities;

    [Activity(Theme = "@android:style/Theme.Holo.Light", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LegitimationFeedbackPositiveActivity : BaseFragment
    {
        private TextView _txtMsg;
        private TextView _btnContinue;

        private IInitialStartupCommunication _dataPass;
        private bool _singlePane;

        /// <summary>
        /// Resolved in OnCreateView before first use; both SetCloudOptIn and the continue handler
        /// rely on it.
        /// </summary>
        private IConfigurationManager _configurationManager;

        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.LegitimationFeedbackPositive, container, false);

            // Read before Initialize, which uses it to decide whether the tablet button width
            // applies.
            _singlePane = MFApplication.AppInstance.SinglePane;
            ResolveContainerObjects();
            // Runs on every view creation, including recreations, so cloud opt-in is stored as
            // true each time this screen is built.
            _configurationManager.SetCloudOptIn(true);
            HandleActionBar();
            Initialize(view);
            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            _dataPass = (IInitialStartupCommunication)Activity;
        }

        public void HandleActionBar()
        {
            ((BaseFragmentActivity)Activity).ShowActionBar();
            ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.ScanCodeError), -1, -1, false, null, false);
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.OnBackButtonClicked:
                    _dataPass.OnBackClick();
                    break;
                default:
                    break;
            }
        }

        private void Initialize(View view)
        {
            FindViewReferences(view);
            StyleViews();
            RegisterEventsToView();

            // When false, SetViewStyle adjusts the continue button width for the tablet layout.
            if (!_singlePane)
            {
                var setViewStyle = new SetViewStyle(Activity);
                setViewStyle.SetButtonWidth(_btnContinue);
            }
        }

        private void FindViewReferences(View view)
        {
            _txtMsg = view.FindViewById<TextView>(Resource.Id.txtMsg);
            _btnContinue = view.FindViewById<TextView>(Resource.Id.btnContinue);
        }

        private void StyleViews()
        {
            _txtMsg.Typeface = FontManager.Instance.BodyBold;
            _btnContinue.Typeface = FontManager.Instance.Body;
            // StateListAnimator exists from API 21; clearing it removes the default press
            // elevation animation.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                _btnContinue.StateListAnimator = null;
            }
            _btnContinue.SetAllCaps(false);
        }

        private void RegisterEventsToView()
        {
            _btnContinue.Click += (sender, e) =>
            {
                // The state is saved before navigating, so if setup is interrupted now, a later
                // resume from the stored state goes to Brand.
                _configurationManager.SetSetupState(EnumSetup.Brand);
                _dataPass.GoToNextInitialScreen(EnumInitialStartup.Brand, false);
            };
        }
    }
}
