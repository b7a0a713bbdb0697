/*
 * Shows the result screen for a failed code scan during initial startup: a message chosen by a
 * resource key passed in the fragment arguments, a retry button and a link for users who need an
 * access code. OnAttach stores the host activity as the startup navigator, and OnCreateView then
 * inflates the layout, sets up the action bar and runs Initialize. Retry sends the host back to
 * the legitimation step. The access-code link first asks for the accounts permission and moves to
 * the access-code step only once it is granted; otherwise it may offer a dialog that opens the
 * app's system settings.
 */
namespace Basic.Droid.UILayer
{
    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using Autofac;
    using MobileFitting.Core.BusinessLayer.Permission;
    using Foundation.Core.BusinessLayer.Configuration;
    using Basic.Droid.ApplicationLayer.Managers;
    using Android.Net;
    using Views;
    using Basic.Droid.ApplicationLayer.Utilities;
    using Android.Content;

    [Activity(Theme = "@android:style/Theme.Holo.Light", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LegitimationFeedbackNegativeActivity : BaseFragment
    {
        private TextView _txtMsg;
        private TextView _txtNeedCode;
        private TextView _btnTryAgain;

        /// <summary>
        /// Host activity cast in OnAttach; every navigation request from this screen goes through
        /// it.
        /// </summary>
        private IInitialStartupCommunication _dataPass;
        private bool _singlePane;

        private IPermissionManager _permissionManager;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.LegitimationFeedback, container, false);
            HandleActionBar();
            Initialize(view);
            return view;
        }

        /// <summary>
        /// Fragments are attached before their view is created, so _dataPass is set before any
        /// click handler can use it.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            _dataPass = (IInitialStartupCommunication)Activity;
        }

        /// <summary>
        /// Assumes the hosting activity derives from BaseFragmentActivity, or both casts throw.
        /// </summary>
        public void HandleActionBar()
        {
            ((BaseFragmentActivity)Activity).ShowActionBar();
            ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.ScanCodeError), -1, -1, false, null, false);
        }

        /// <summary>
        /// Only the back button is handled, and it is forwarded to the host; every other action bar
        /// click is ignored.
        /// </summary>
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

        /// <summary>
        /// Views must be found before they are styled or get handlers. The permission manager is
        /// resolved after the handlers are attached, which is fine because it is only read when a
        /// click happens.
        /// </summary>
        private void Initialize(View view)
        {
            FindViewReferences(view);
            StyleViews();
            RegisterEventsToView();
            ResolveContainerObjects();

            _singlePane = MFApplication.AppInstance.SinglePane;
            if (!_singlePane)
            {
                var setViewStyle = new SetViewStyle(Activity);
                setViewStyle.SetButtonWidth(_btnTryAgain);
            }
        }

        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _permissionManager = scope.Resolve<IPermissionManager>();
            }
        }

        private void FindViewReferences(View view)
        {
            _txtMsg = view.FindViewById<TextView>(Resource.Id.txtMsg);
            _txtNeedCode = view.FindViewById<TextView>(Resource.Id.txtNeedCode);
            _btnTryAgain = view.FindViewById<TextView>(Resource.Id.btnTryAgain);
        }

        private void StyleViews()
        {
            _txtMsg.Typeface = FontManager.Instance.BodyBold;
            // A missing key falls back to an empty name, for which GetIdentifier returns 0. In
            // that case the text from the layout stays.
            var resourceId = Resources.GetIdentifier(Arguments.GetString("MessageKey") ?? "", "string",
                        Activity.PackageName);
            if (resourceId != 0)
            {
                _txtMsg.Text = Resources.GetString(resourceId);
            }
            _txtNeedCode.Typeface = FontManager.Instance.Body;
            _btnTryAgain.Typeface = FontManager.Instance.Body;
            // StateListAnimator exists from API 21 on. Clearing it removes the default raised,
            // animated look of the button.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                _btnTryAgain.StateListAnimator = null;
            }
            _btnTryAgain.SetAllCaps(false);
        }

        private void RegisterEventsToView()
        {
            _txtNeedCode.Click += (sender, e) =>
            {
                // The current activity is stored before the permission request.
                AppData.ActivityContext = Activity;
                _permissionManager.AskPermission(EnumPermission.Account, GetAccountsPermissionEventHandler, Activity);
            };

            _btnTryAgain.Click += (sender, e) =>
            {
                _dataPass.GoToNextInitialScreen(EnumInitialStartup.Legitimation, false);
            };
        }

        private void NeedAccessCode()
        {
            _dataPass.GoToNextInitialScreen(EnumInitialStartup.NeedAccessCode, false);
        }

        /// <summary>
        /// The second argument tells whether the accounts permission was granted.
        /// </summary>
        private void GetAccountsPermissionEventHandler(object o, bool b)
        {
            if (b)
            {
                // Posting runs the navigation on the UI thread after the permission callback has
                // returned.
                View.Post(NeedAccessCode);
            }
            else
            {
                // A false rationale after a denial means the system will not show its own prompt
                // again. The custom dialog pointing to settings is then the only way forward. When
                // the rationale is true, nothing happens.
                var shouldShowRequestPermissionRationale = Activity.ShouldShowRequestPermissionRationale(Android.Manifest.Permission.GetAccounts);
                if (!shouldShowRequestPermissionRationale)
                {
                    ShowCustomPermissionAlert();
                }
            }
        }

        private void ShowCustomPermissionAlert()
        {
            string primaryButtonTitle = Resources.GetString(Resource.String.GetAccountsPermissionAndroidPrimaryButtonTitle);
            string systemPermissionText = Resources.GetString(Resource.String.GetAccountsPermissionAndroidMessage);
            string secondaryButtonTitle = Resources.GetString(Resource.String.Cancel);

            // The two slots are passed to the alert call, in the same order as the titles: primary
            // first, cancel second.
            Button[] buttons = new Button[2];

            Dialog dialog = CommonAlertDialog.ShowAlert(Activity, string.Empty, systemPermissionText,
                                        new string[] { primaryButtonTitle, secondaryButtonTitle }, buttons);
            // Click handlers are attached only when the alert call has placed a button in the
            // first slot.
            if (buttons[0] != null)
            {
                buttons[1].Click += (sender, args) => dialog.Dismiss();
                buttons[0].Click += (sender, args) =>
                {
                    dialog.Dismiss();
                    //Application settings page intent
                    var intent = new Intent();
                    intent.SetAction(Android.Provider.Settings.ActionApplicationDetailsSettings);
                    // The "package" scheme with the app's package name opens this app's detail
                    // page in system settings.
                    var uri = Uri.FromParts("package", Activity.PackageName, null);
                    intent.SetData(uri);
                    // The PermissionRequest code lets the result handler recognise the return from
                    // settings.
                    StartActivityForResult(intent, (int)ScreenRequestType.PermissionRequest);
                };
            }
            dialog.Show();
        }
    }
}
