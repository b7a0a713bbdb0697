/*
 * Shows the app information and terms screen of the initial setup, where the accept button stays
 * disabled until the terms checkbox is ticked. On view creation it resolves services from the
 * Autofac container, hides the host's action bar, then looks up, styles and wires the views.
 * Accepting asks the host activity, through IInitialStartupCommunication, to show the setup screen
 * picked from the stored setup state, then clears the fragment back stack. Two text links open the
 * more-info and terms screens instead.
 */
namespace Basic.Droid.UILayer
{
    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using ApplicationLayer.Managers;
    using ApplicationLayer.Utilities;
    using Autofac;
    using Basic.Core.BusinessLayer.Configuration;
    using Basic.Core.BusinessLayer.DBManager;
    using Foundation.Core.BusinessLayer.Configuration;
    using MobileFitting.Core.BusinessLayer.PureToneEstimation;
    using Android.Content;

    [Activity(Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AppInfoActivity : BaseFragment
    {
        /// <summary>
        /// Found with FindViewById&lt;Button&gt;; Button derives from TextView, so it fits this
        /// field.
        /// </summary>
        private TextView _btnAppInfoAccept;
        private TextView _txtAppInfoMsg;
        private TextView _txtAppInfoMsg1;
        private TextView _txtAppInfoMsg2;
        private TextView _txtAppInfoMsg3;
        private TextView _txtAppReadImpInfo;
        private TextView _txtAppReadTermsAndConditions;
        private TextView _txtAcceptTAndC;
        private CheckBox _checkBoxAcceptTAndC;

        /// <summary>
        /// Host activity seen through the navigation interface; set in OnAttach, which runs before
        /// OnCreateView.
        /// </summary>
        private IInitialStartupCommunication _dataPass;
        /// <summary>
        /// True on phone-style single-pane layouts; when false the accept button width is adjusted
        /// for tablets.
        /// </summary>
        private bool _singlePane;

        private ApplicationUtils _applicationUtils;
        private IConfigurationManager _configurationManager;
        private SupportedDevices _supportedDevices;

        /// <summary>
        /// The services are kept in fields after the lifetime scope is disposed and are read later
        /// by StyleViews and the accept click handler.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _supportedDevices = scope.Resolve<SupportedDevices>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The view is inflated first, but services must be resolved before Initialize, because
            // StyleViews calls _supportedDevices and _applicationUtils.
            var view = inflater.Inflate(Resource.Layout.AppInfo, container, false);
            ResolveContainerObjects();
            HandleActionBar();
            Initialize(view);
            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The host activity must implement IInitialStartupCommunication, or this cast throws
            // InvalidCastException.
            _dataPass = (IInitialStartupCommunication)Activity;
        }

        public void HandleActionBar()
        {
            ((BaseFragmentActivity)Activity).HideActionBar();
        }

        private void Initialize(View view)
        {
            FindViewReferences(view);
            StyleViews();
            RegisterEventsToView();
            _singlePane = MFApplication.AppInstance.SinglePane;
            if (!_singlePane)
            {
                UiManipulationsForTab();
            }
            // Set after the handlers are wired so every new view starts unaccepted; only a tick on
            // the checkbox or its label enables accepting.
            _btnAppInfoAccept.Enabled = false;
            _checkBoxAcceptTAndC.Checked = false;
        }

        private void FindViewReferences(View view)
        {
            _txtAppInfoMsg = view.FindViewById<TextView>(Resource.Id.txtAppInfoMsg);
            _txtAppReadImpInfo = view.FindViewById<TextView>(Resource.Id.txtAppReadImpInfo);
            _txtAppReadTermsAndConditions = view.FindViewById<TextView>(Resource.Id.txtAppReadTermsAndConditions);

            _txtAppInfoMsg1 = view.FindViewById<TextView>(Resource.Id.txtAppInfoMsg1);
            _txtAppInfoMsg2 = view.FindViewById<TextView>(Resource.Id.txtAppInfoMsg2);
            _txtAppInfoMsg3 = view.FindViewById<TextView>(Resource.Id.txtAppInfoMsg3);
            _btnAppInfoAccept = view.FindViewById<Button>(Resource.Id.btnAppInfoAccept);

            _txtAcceptTAndC = view.FindViewById<TextView>(Resource.Id.tvAcceptTermsAndConditions);
            _checkBoxAcceptTAndC = view.FindViewById<CheckBox>(Resource.Id.checkBoxImp);
        }

        private void StyleViews()
        {
            _txtAppInfoMsg.Typeface = FontManager.Instance.Headline;
            _txtAppInfoMsg1.Typeface = FontManager.Instance.Body;
            _txtAppInfoMsg2.Typeface = FontManager.Instance.Body;
            _txtAppInfoMsg3.Typeface = FontManager.Instance.Body;
            _txtAppReadImpInfo.Typeface = FontManager.Instance.Body;
            _txtAppReadTermsAndConditions.Typeface = FontManager.Instance.Body;
            _btnAppInfoAccept.Typeface = FontManager.Instance.Body;
            _txtAcceptTAndC.Typeface = FontManager.Instance.Body;

            // On a device the supported list accepts, the third message is hidden.
            if (_supportedDevices.IsSupportedDevice(_applicationUtils.GetDeviceType()))
            {
                _txtAppInfoMsg3.Visibility = ViewStates.Gone;
            }
            // StateListAnimator only exists from Lollipop (API 21); clearing it drops the default
            // press elevation animation on the button.
            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                _btnAppInfoAccept.StateListAnimator = null;
            }
            // Keeps the button text in the case given by the resource, not forced to upper case.
            _btnAppInfoAccept.SetAllCaps(false);
        }

        private void RegisterEventsToView()
        {
            _btnAppInfoAccept.Click += (sender, e) =>
            {
                // When the flag is set, setup resumes where the stored state points. For example,
                // flag true and state Brand: the flag is cleared and the Brand screen opens.
                var isTermsAndCondition = _configurationManager.GetTermsAndConditionsFlag();
                if (isTermsAndCondition)
                {
                    // Cleared before routing, so the next accept takes the else branch unless
                    // something sets the flag again.
                    _configurationManager.SetTermsAndConditionsFlag(false);
                    switch (_configurationManager.GetSetupState())
                    {
                        // The TermsAndCondition state leads on to the Country screen, the step
                        // after this one.
                        case EnumSetup.TermsAndCondition:
                            _dataPass.GoToNextInitialScreen(EnumInitialStartup.Country, true);
                            break;
                        case EnumSetup.Legitimation:
                            _dataPass.GoToNextInitialScreen(EnumInitialStartup.Legitimation, true);
                            break;
                        case EnumSetup.HiList:
                            _dataPass.GoToNextInitialScreen(EnumInitialStartup.HiList, true);
                            break;
                        case EnumSetup.Brand:
                            _dataPass.GoToNextInitialScreen(EnumInitialStartup.Brand, true);
                            break;
                        case EnumSetup.CustomMold:
                            _dataPass.GoToNextInitialScreen(EnumInitialStartup.CustomMolds, true);
                            break;
                        case EnumSetup.Customer:
                            _dataPass.StartCustomerActivity();
                            break;
                        // An unknown state is reset to TermsAndCondition and treated like a first
                        // run.
                        default:
                            _configurationManager.SetSetupState(EnumSetup.TermsAndCondition);
                            _dataPass.GoToNextInitialScreen(EnumInitialStartup.Country, true);
                            break;
                    }
                }
                else
                {
                    // With the flag unset, setup always restarts at Country, whatever state was
                    // stored.
                    _configurationManager.SetSetupState(EnumSetup.TermsAndCondition);
                    _dataPass.GoToNextInitialScreen(EnumInitialStartup.Country, true);
                }
                // Runs after navigation on every path, so back cannot return to this screen.
                var fragmentTransactionManager = new FragmentTransactionManager(Activity);
                fragmentTransactionManager.ClearBackStack();
            };

            _txtAppReadImpInfo.Click += (sender, e) => _dataPass.GoToNextInitialScreen(EnumInitialStartup.MoreInfo, true);

            _txtAppReadTermsAndConditions.Click += (sender, e) =>
            {
                var termsAndConditionsBundle = new Bundle();
                // The terms screen reads "ImprintType" from this bundle to choose which text to
                // show.
                termsAndConditionsBundle.PutInt("ImprintType", (int)EnumImprintType.TermsAndConditions);
                _dataPass.GoToNextInitialScreen(EnumInitialStartup.TermsAndConditions, true, termsAndConditionsBundle);
            };

            // Click fires after the checkbox has toggled, so Checked already holds the new value.
            _checkBoxAcceptTAndC.Click += (sender, e) => _btnAppInfoAccept.Enabled = _checkBoxAcceptTAndC.Checked;

            _txtAcceptTAndC.Click += (sender, e) =>
            {
                // Setting Checked in code does not raise Click, so the button state is updated
                // here as well.
                _checkBoxAcceptTAndC.Checked = !_checkBoxAcceptTAndC.Checked;
                _btnAppInfoAccept.Enabled = _checkBoxAcceptTAndC.Checked;
            };
        }

        private void UiManipulationsForTab()
        {
            var setViewStyle = new SetViewStyle(Activity);
            setViewStyle.SetButtonWidth(_btnAppInfoAccept);
        }
    }
}
