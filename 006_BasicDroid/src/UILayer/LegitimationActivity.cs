/*
 * Lets a user enter an access code split over three boxes, then checks it in two stages: a local
 * check of the digit string through Authentication.DecryptKey, then a server check on a background
 * task. The Send button first asks for the phone state permission, and ValidateAccessToken runs
 * only from the granted callback. The need-code link does the same with the accounts permission
 * before opening the request screen. Every outcome goes to the host activity through
 * IInitialStartupCommunication, as the positive feedback screen or the negative one with a message
 * resource key. A spinner dialog covers the wait for the server.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Autofac;
using MobileFitting.Core.BusinessLayer.AuthenticationManager;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Cloud;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using MobileFitting.Core.BusinessLayer.Permission;
using Foundation.Core.BusinessLayer.Configuration;
using AuthenticationManager = MobileFitting.Core.ServiceAccessLayer.AuthenticationManager.AuthenticationManager;
using Basic.Core.BusinessLayer.Analytics;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Expects its host to be a BaseFragmentActivity that also implements
    /// IInitialStartupCommunication; both casts below throw at runtime otherwise.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@android:style/Theme.Holo.Light")]
    public class LegitimationActivity : BaseFragment
    {
        private EditText _txtCode1;
        private EditText _txtCode2;
        private EditText _txtCode3;
        private TextView _txtNeedCode;
        private TextView _txtMsg;
        private TextView _txtSingleSignOn;
        /// <summary>
        /// Host activity, cast in OnAttach; all screen changes go through it.
        /// </summary>
        private IInitialStartupCommunication _dataPass;
        /// <summary>
        /// The server check in flight; a new one starts only when none exists or the last has
        /// completed, so repeated Send presses do not run checks side by side.
        /// </summary>
        private Task _verificationTask;
        private CancellationToken _cancellationToken;
        /// <summary>
        /// Replaced each time a new check starts, and cancelled by the Back button.
        /// </summary>
        private CancellationTokenSource _tokenSource;
        /// <summary>
        /// Captured in OnAttach; StyleViews reads the display size through it.
        /// </summary>
        private Activity _activity;
        /// <summary>
        /// Built by ShowDialog and dismissed by RemoveProgressOverlay.
        /// </summary>
        private Dialog _spinnerDialog;
        private TextView _txt1;
        private Authentication _authentication;
        private AuthenticationManager _authenticationManager;
        private ApplicationUtils _applicationUtils;
        private HttpClient _apiClient;
        private IConfigurationManager _configurationManager;
        private IPermissionManager _permissionManager;
        /// <summary>
        /// Fills the service fields from the Autofac container; the fields keep the instances after
        /// the using block ends. Must run before any event handler fires, since those use
        /// _permissionManager, _authentication and the others.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _authentication = scope.Resolve<Authentication>();
                _authenticationManager = scope.Resolve<AuthenticationManager>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _permissionManager = scope.Resolve<IPermissionManager>();
            }
        }

        /// <summary>
        /// Services are resolved before Initialize, because Initialize wires handlers that use
        /// them.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_legitimation, container, false);

            var singlePane = MFApplication.AppInstance.SinglePane;

            ResolveContainerObjects();

            HandleActionBar();

            Initialize(view);

            return view;
        }


        /// <summary>
        /// The host activity must implement IInitialStartupCommunication, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            _dataPass = (IInitialStartupCommunication)Activity;
            _activity = Activity;
        }

        /// <summary>
        /// Sets the action bar again each time the fragment becomes visible, for example when the
        /// user comes back from a feedback screen.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();
            HandleActionBar();
        }

        /// <summary>
        /// Puts this screen's title and the Back and Send labels on the host's action bar.
        /// </summary>
        public void HandleActionBar()
        {
            ((BaseFragmentActivity)Activity).ShowActionBar();
            ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.Legitimation_Title), -1, -1, Resources.GetString(Resource.String.Global_Back), Resources.GetString(Resource.String.Global_Send), null, false);
        }

        /// <summary>
        /// Left hides the keyboard, cancels the token of any check started so far and goes back.
        /// Right does not validate directly: it asks for the phone state permission, and validation
        /// happens in GetPhoneStatePermissionEventHandler.
        /// </summary>
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            if (actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.Left)
            {
                DismissKeyboard();
                _tokenSource?.Cancel();
                _dataPass.OnBackClick();
            }
            else if (actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.Right)
            {
                AppData.ActivityContext = Activity;
                _permissionManager.AskPermission(MobileFitting.Core.BusinessLayer.Permission.EnumPermission.ReadPhoneState, GetPhoneStatePermissionEventHandler,Activity);
            }
        }

        /// <summary>
        /// Runs the checks in order, and most failures end in LegitimationFailure with the same
        /// negative key. The one exception is a missing internet connection, which shows an alert
        /// and leaves the user on this screen to retry.
        /// </summary>
        private void ValidateAccessToken()
        {
            DismissKeyboard();

            //Validating access code requires active internet connection
            _configurationManager.SetCloudOptIn(false);

            // Any empty or whitespace-only box fails at once, without contacting the server.
            if (string.IsNullOrWhiteSpace(_txtCode1.Text) || string.IsNullOrWhiteSpace(_txtCode2.Text) || string.IsNullOrWhiteSpace(_txtCode3.Text))
            {
                LegitimationFailure("Legitimation_Verification_Feedback_Negative");
            }
            else
            {
                // For example, boxes "1234", "5678" and "9012" give the key "123456789012".
                var key = _txtCode1.Text + _txtCode2.Text + _txtCode3.Text;

                // Rejects any non-digit, including a space inside a box such as "12 4".
                var checkValidKeyFormat = key.All(char.IsDigit);

                //format of key passed by user is not valid
                if (!checkValidKeyFormat)
                {
                    LegitimationFailure("Legitimation_Verification_Feedback_Negative");
                    return;
                }

                // The local check works on the numeric value, so leading zeros are dropped:
                // "0012..." is parsed as 12....
                var isKeyValid = _authentication.DecryptKey(long.Parse(key));
                if (isKeyValid)
                {
                    // Connectivity is checked only after the local check has passed.
                    if (!_applicationUtils.IsInternetConnected())
                    {
                        var title = Resources.GetString(Resource.String.Error);
                        var message = Resources.GetString(Resource.String.NoInternetError);
                        CommonAlertDialog.Show(Activity, title, message);
                        return;
                    }

                    // Shown before the task starts; ValidateAsync dismisses it on the UI thread
                    // once the server answers.
                    ShowProgressOverlay();

                    if (_verificationTask == null || _verificationTask.IsCompleted)
                    {
                        _tokenSource = new CancellationTokenSource();
                        _cancellationToken = _tokenSource.Token;

                        // Runs ValidateAsync on the thread pool; cancelling the token before the
                        // delegate starts keeps it from running.
                        _verificationTask = System.Threading.Tasks.Task.Run(() => { ValidateAsync(key); }, _cancellationToken);
                    }

                }
                else
                {
                    LegitimationFailure("Legitimation_Verification_Feedback_Negative");
                }
            }
        }

        /// <summary>
        /// Runs off the UI thread and blocks on the server call, so every UI effect is posted
        /// through RunOnUiThread. The overlay is removed before the result is examined, so it goes
        /// away whatever the outcome.
        /// </summary>
        private void ValidateAsync(string key)
        {
            // validates the access code in the background and giving out the response on the activity thread
            MobileFitting.Core.ServiceAccessLayer.AuthenticationManager.AuthenticationStatus serverResponse = _authenticationManager.ValidateAccessCode(key, _applicationUtils.GetDeviceId());

            Activity.RunOnUiThread(() => { RemoveProgressOverlay(); });

            // No response at all is reported as the online verification error.
            if (serverResponse == null)
            {
                Activity.RunOnUiThread(() => { LegitimationFailure("Legitimation_Online_Verification_Error"); });
            }
            else
            {
                // The status is lower-cased first, so "Success" or "SUCCESS" also match. "success"
                // moves to the positive screen, "failure" gives the online negative message, and
                // any other text gives the online error.
                switch (serverResponse.Status.ToLower())
                {
                    case "success":
                        // Tracking runs on the background thread before navigation is posted.
                        AppCenterTracker.TrackAccessCode(key);
                        Activity.RunOnUiThread(() => { _dataPass.GoToNextInitialScreen(EnumInitialStartup.LegitimationFeedbackPositive, add: true, bundle: null); });
                        break;
                    case "failure":
                        Activity.RunOnUiThread(() => { LegitimationFailure("Legitimation_Online_Verification_Feedback_Negative"); });
                        break;
                    default:
                        Activity.RunOnUiThread(() => { LegitimationFailure("Legitimation_Online_Verification_Error"); });
                        break;
                }
            }
        }

        /// <summary>
        /// Hides the soft keyboard only when some view has focus, using that view's window token.
        /// </summary>
        private void DismissKeyboard()
        {
            var view = Activity.CurrentFocus;

            if (view != null)
            {
                var imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(view.WindowToken, 0);
            }
        }

        /// <summary>
        /// Forces the keyboard open so the user can type into the focused first box right away.
        /// </summary>
        private void ShowKeyboard()
        {
            InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);
        }

        /// <summary>
        /// Builds the progress dialog in code: a gray-tinted spinner centered at the top with a
        /// "checking code" label below it. It is not cancelable, so it stays up until
        /// RemoveProgressOverlay dismisses it.
        /// </summary>
        private void ShowDialog()
        {
            _spinnerDialog = new Dialog(Activity);
            _spinnerDialog.RequestWindowFeature(1);
            var relativeLayout = new RelativeLayout(Activity);
            var progressWheel = new ProgressBar(Activity, null,
                global::Android.Resource.Attribute.ProgressBarStyle);
            var lp = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            lp.AddRule(LayoutRules.CenterHorizontal);
            lp.AddRule(LayoutRules.AlignParentTop);
            progressWheel.LayoutParameters = lp;
            progressWheel.IndeterminateDrawable.SetColorFilter(global::Android.Graphics.Color.Gray,
                global::Android.Graphics.PorterDuff.Mode.SrcIn);
            // The label's Below rule refers to this id, so the two must stay in step.
            progressWheel.Id = 1;
            relativeLayout.AddView(progressWheel);

            _txt1 = new TextView(Activity);
            var lp2 = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            lp2.AddRule(LayoutRules.Below, progressWheel.Id);
            lp2.AddRule(LayoutRules.CenterHorizontal);
            _txt1.LayoutParameters = lp2;
            _txt1.Text = Resources.GetString(Resource.String.Checking_Code_Progess);
            // The larger top padding keeps the label clear of the spinner.
            _txt1.SetPadding(10, 30, 10, 10);
            _txt1.Gravity = GravityFlags.Center;
            _txt1.SetTextAppearance(Activity, Resource.Style.Body);
            _txt1.Typeface = FontManager.Instance.Body;
            relativeLayout.AddView(_txt1);

            _spinnerDialog.SetContentView(relativeLayout);
            _spinnerDialog.SetCancelable(false);
            _spinnerDialog.Show();
        }

        private void ShowProgressOverlay()
        {
            ShowDialog();
        }

        /// <summary>
        /// Dismisses the dialog from the latest ShowDialog call, so ShowDialog must have run first.
        /// </summary>
        private void RemoveProgressOverlay()
        {
            _spinnerDialog.Dismiss();
        }

        /// <summary>
        /// Passes a string resource name, not the text, under "MessageKey"; the negative feedback
        /// screen gets it in the bundle and is added on top of this one.
        /// </summary>
        private void LegitimationFailure(string messageKey)
        {
            var extras = new Bundle();
            extras.PutString("MessageKey", messageKey);
            _dataPass.GoToNextInitialScreen(EnumInitialStartup.LegitimationFeedbackNegative, true, extras);
        }

        /// <summary>
        /// Views are looked up first, because styling and event wiring both use the fields set
        /// there.
        /// </summary>
        private void Initialize(View view)
        {
            FindViewReferences(view);

            StyleViews();

            RegisterEventsToView();
        }

        private void FindViewReferences(View view)
        {
            _txtNeedCode = view.FindViewById<TextView>(Resource.Id.text_needCode);
            _txtMsg = view.FindViewById<TextView>(Resource.Id.text_message);
            _txtCode1 = view.FindViewById<EditText>(Resource.Id.txtCode1);
            _txtCode2 = view.FindViewById<EditText>(Resource.Id.txtCode2);
            _txtCode3 = view.FindViewById<EditText>(Resource.Id.txtCode3);
            _txtSingleSignOn = view.FindViewById<TextView>(Resource.Id.text_single_sign_on);
        }

        /// <summary>
        /// Displays at most 480 pixels wide get the narrower code box width from
        /// code_box_width_480; a 720-pixel display keeps the layout's width. The existing
        /// LayoutParams are changed in place, and the casts require each box to sit in a
        /// LinearLayout.
        /// </summary>
        private void StyleViews()
        {
            _txtMsg.Typeface = FontManager.Instance.Body;
            _txtNeedCode.Typeface = FontManager.Instance.Body;
            _txtCode1.Typeface = FontManager.Instance.Body;
            _txtCode2.Typeface = FontManager.Instance.Body;
            _txtCode3.Typeface = FontManager.Instance.Body;

            DisplayMetrics metrics = new DisplayMetrics();
            _activity.WindowManager.DefaultDisplay.GetMetrics(metrics);
            int width = metrics.WidthPixels;
            if (width <= 480)
            {
                var lp = (LinearLayout.LayoutParams)_txtCode1.LayoutParameters;
                lp.Width = (int)Resources.GetDimension(Resource.Dimension.code_box_width_480);

                lp = (LinearLayout.LayoutParams)_txtCode2.LayoutParameters;
                lp.Width = (int)Resources.GetDimension(Resource.Dimension.code_box_width_480);

                lp = (LinearLayout.LayoutParams)_txtCode3.LayoutParameters;
                lp.Width = (int)Resources.GetDimension(Resource.Dimension.code_box_width_480);
            }
        }

        /// <summary>
        /// Focuses the first box and opens the keyboard, then moves focus forward as boxes fill.
        /// Typing the fourth character in box 1 jumps to box 2, and box 2 to box 3. Box 3 has no
        /// handler, because sending is done from the action bar.
        /// </summary>
        private void RegisterEventsToView()
        {
            _txtCode1.RequestFocus();

            ShowKeyboard();

            _txtCode1.AfterTextChanged += (s, e) =>
            {
                // Fires only when the length is exactly 4, so a paste that makes it 5 does not
                // move focus.
                if (_txtCode1.Text.Length == 4)
                {
                    _txtCode2.RequestFocus();
                }
            };

            _txtCode2.AfterTextChanged += (s, e) =>
            {
                if (_txtCode2.Text.Length == 4)
                {
                    _txtCode3.RequestFocus();
                }
            };

            // The request screen opens only after the accounts permission is granted (see
            // GetAccountsPermissionEventHandler).
            _txtNeedCode.Click += delegate
            {
                AppData.ActivityContext = Activity;
                _permissionManager.AskPermission(MobileFitting.Core.BusinessLayer.Permission.EnumPermission.Accounts, GetAccountsPermissionEventHandler,Activity);
            };

            _txtSingleSignOn.Click += SingleSignOnClick;
        }

        private void NeedAccessCode()
        {
            DismissKeyboard();
            _dataPass.GoToNextInitialScreen(EnumInitialStartup.NeedAccessCode, add: true);
        }

        /// <summary>
        /// Switches cloud opt-in on, the reverse of ValidateAccessToken, and records where single
        /// sign-on started; this handler does not navigate.
        /// </summary>
        private void SingleSignOnClick(object sender, EventArgs e)
        {
            DismissKeyboard();

            _configurationManager.SetCloudOptIn(true);

            MFApplication.AppInstance.SsoStartPoint = SsoStartActivityEnum.BaseInitialStartupActivity;
        }

        /// <summary>
        /// Here we tell the user why we need this particular permission and we guide him to application setting.
        /// 
        /// We are just showing the customAlert because for some reason xamarin does not provide a way to detect
        /// if user has checked "Do not show again" checkbox. Moreover, the custom alert view reads better.
        /// </summary>
        private void ShowCustomPermissionAlert(MobileFitting.Core.BusinessLayer.Permission.EnumPermission permission)
        {
            string title = Resources.GetString(Resource.String.Permission_Error_Title);
            string message = null;

            // For any other permission value the message stays null.
            if (permission == MobileFitting.Core.BusinessLayer.Permission.EnumPermission.ReadPhoneState)
            {
                message = Resources.GetString(Resource.String.Permission_No_Phone_State);
            }
            else if (permission == MobileFitting.Core.BusinessLayer.Permission.EnumPermission.Accounts)
            {
                message = Resources.GetString(Resource.String.Permission_No_Accounts);
            }

            var positiveButtonTitle = Resources.GetString(Resource.String.Global_OpenSettings);

            // One-element array that ShowAlert fills with the button it creates; the click is
            // wired only if one was placed there.
            Button[] okBtn = new Button[1];

            var dialog = CommonAlertDialog.ShowAlert(Activity, title, message, new string[] { positiveButtonTitle }, okBtn);

            if (okBtn[0] != null)
            {
                okBtn[0].Click += (object sender, EventArgs args) =>
                {
                    dialog.Dismiss();

                    // Opens this app's own details page in system settings, addressed by its
                    // package name.
                    var intent = new Intent();
                    intent.SetAction(Android.Provider.Settings.ActionApplicationDetailsSettings);
                    var uri = Android.Net.Uri.FromParts("package", Activity.PackageName, null);
                    intent.SetData(uri);
                    StartActivityForResult(intent, 1001);
                };
            }

            dialog.Show();
        }

        /// <summary>
        /// When granted, the work is posted to the view's queue so it runs on the UI thread after
        /// the callback returns. When denied, the custom alert appears only if Android would show
        /// no rationale, as after a permanent denial. If a rationale would be shown, nothing
        /// happens.
        /// </summary>
        private void GetAccountsPermissionEventHandler(object sender, bool b)
        {
            if (b)
            {
                this.View.Post(() =>
                {
                    NeedAccessCode();
                });
            }
            else
            {
                if (!this.Activity.ShouldShowRequestPermissionRationale(Android.Manifest.Permission.GetAccounts))
                {
                    ShowCustomPermissionAlert(MobileFitting.Core.BusinessLayer.Permission.EnumPermission.Accounts);
                }
            }
        }

        /// <summary>
        /// Same pattern as the accounts handler, but a grant leads to ValidateAccessToken.
        /// </summary>
        private void GetPhoneStatePermissionEventHandler(object sender, bool b)
        {
            if (b)
            {
                this.View.Post(() =>
                {
                    ValidateAccessToken();
                });
            }
            else
            {
                if (!this.Activity.ShouldShowRequestPermissionRationale(Android.Manifest.Permission.ReadPhoneState))
                {
                    ShowCustomPermissionAlert(MobileFitting.Core.BusinessLayer.Permission.EnumPermission.ReadPhoneState);
                }
            }
        }
    }
}
