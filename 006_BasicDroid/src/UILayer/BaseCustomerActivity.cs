/*
 * Hosts the customer screens and routes navigation between their fragments, in a single-pane or
 * dual-pane layout read from the application. OnCreate sets the keyboard mode, inflates the
 * layout, resolves services, hooks action bar clicks, adds the customer fragment, marks the setup
 * state as Customer, asks for storage permission and starts cloud sync. The communication
 * interfaces open info, FAQ, supported-HI and settings fragments. In single pane they are added to
 * the master container; in dual pane the back stack is cleared and the fragment replaced, except
 * that FAQ answers, HI details and the backup flow are stacked. Action bar clicks and back presses
 * reach the current fragment by reflection on method names, and fitting results and backup
 * completion come back through OnActivityResult, OnResume and SettingsPop.
 */
using Android.Support.V4.App;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Util;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Screens.InitialStartup;
using Basic.Droid.UILayer.Screens.Home.Info;
using Basic.Droid.UILayer.Views;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.ServiceAccessLayer;
using Autofac;
using MobileFitting.Core.BusinessLayer.Permission;
using MobileFitting.Droid.ApplicationLayer.Utilities;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Manager;
using Android.Widget;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Base customer activity.
    /// </summary>

	[Activity(Theme = "@style/ActionBarTheme", LaunchMode = Android.Content.PM.LaunchMode.SingleTask, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.FontScale)]
    public class BaseCustomerActivity : BaseFragmentActivity, IInfoFragmentCommunication, IFaQsCommunication, ISupportedHICommunication, ISettingsFragmentCommunication
    {
        #region class variables

        /// <summary>
        /// The is language changed.
        /// </summary>
        public bool IsLanguageChanged { get; set; }
        /// <summary>
        /// The on success restore.
        /// </summary>
        public bool OnSuccessRestore { get; set; }
        /// <summary>
        /// Request code used when starting the fitting activity. OnActivityResult and OnResume
        /// compare incoming request codes against it to decide whether to refresh the customer
        /// list.
        /// </summary>
        readonly int FromFittingPage;

        /// <summary>
        /// The request code of the last activity result; -1 when none is pending.
        /// </summary>
        int _fittingResult = -1;

        /// <summary>
        /// Read from the application in OnCreate before anything else. Nearly every navigation
        /// method branches on it.
        /// </summary>
        bool _singlePane;
        /// <summary>
        /// Holds a CustomerPhone in single pane and a CustomerTab otherwise, created in Initialize.
        /// OnActivityResult casts it to CustomerPhone only when single pane is set.
        /// </summary>
        Android.Support.V4.App.Fragment _customerFragment;
        private readonly int FromBackupAndRestorePage = 101;
        private IConfigurationManager _configurationManager;
        private ApplicationUtils _applicationUtils;
        private MobileFitting.Core.BusinessLayer.Permission.IPermissionManager _permissionManager;
        private IFoundationConfigurationManager _foundationConfigurationManager;
        private ILocalizationManager _localizationManager;
        View _toolbarView;
        #endregion

        #region overridden delegates

        /// <summary>
        /// Resolves the container objects.
        /// </summary>
        private void ResolveContainerObjects()
        {
            // Services are resolved inside a lifetime scope that ends with the using block. The
            // fields keep the resolved references for the activity's lifetime.
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _permissionManager = scope.Resolve<IPermissionManager>();
                _localizationManager = scope.Resolve<ILocalizationManager>();
                _foundationConfigurationManager = scope.Resolve<IFoundationConfigurationManager>();
            }
        }


        /// <summary>
        /// Called when [create].
        /// </summary>
        /// <param name="savedInstanceState">Saved instance state.</param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The soft input mode is chosen before base.OnCreate. Single pane resizes the window
            // around the keyboard, and dual pane pans it instead.
            _singlePane = MFApplication.AppInstance.SinglePane;

            if (_singlePane)
            {
                Window.SetSoftInputMode(SoftInput.AdjustResize);
            }
            else
            {
                Window.SetSoftInputMode(SoftInput.AdjustPan);
            }

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_base);
            // ResolveContainerObjects must run before HandleActionBarEvents and Initialize,
            // because both use _applicationUtils and _localizationManager, and before the
            // configuration calls below.
            _toolbarView = FindViewById<View>(Resource.Id.toolbar);
            SetActionBar(_toolbarView, true);
            ResolveContainerObjects();
            HandleActionBarEvents();
            Initialize();
            // Each creation marks the setup state as Customer and resets the active customer id.
            _configurationManager.SetSetupState(EnumSetup.Customer);
            _configurationManager.SetActiveCustomerId("");
            AskStoragePermission();
            StartCloudSync();
        }

        /// <summary>
        /// Starts the cloud sync when the user opted in, unless it runs already (one sync timer for the app).
        /// </summary>
        private void StartCloudSync()
        {
            // The timer comes from the root container rather than a lifetime scope. It is started
            // only when cloud opt-in is true and it is not already running, so recreating the
            // activity does not start a second one.
            var syncTimer = AutofacContainer.IoCContainer.Resolve<SyncTimer>();
            if (_configurationManager.GetCloudOptIn() && !syncTimer.IsTimerRunning())
            {
                syncTimer.StartSyncTimer();
            }
        }


        /// <summary>
        /// Called when [start].
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            // When the debug-view flag is set, this start only clears it and returns, skipping the
            // customer refresh below for that one start.
            if (IsDebugView)
            {
                IsDebugView = false;
                return;
            }

            // A pending customer change triggers one list update. The flag is then cleared so
            // later starts do not repeat it.
            if (CustomerModified)
            {
                UpdateListOnDeleteEvent();
                CustomerModified = false;
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        /// <summary>
        /// Called when [resume].
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            // Paired with OnPause, which sets the flag back to false, so it is true only while
            // this activity is in the foreground.
            MFApplication.AppInstance.IsApplicationActive = true;

            // The passcode alert is considered at most once per request: the flag is cleared
            // whether or not a passcode was detected, and the alert appears only when none is.
            if (_configurationManager.GetIsPasscodeRequiredAlert())
            {
                if (!_applicationUtils.DetectPasscode())
                {
                    CommonAlertDialog.Show(this, Resources.GetString(Resource.String.PASSWORD_PASSCODE_REQUIRED_TITLE), Resources.GetString(Resource.String.PASSWORD_PASSCODE_REQUIRED));
                }

                _configurationManager.SetIsPasscodeRequiredAlert(false);
            }

            // Dual pane only. When the last result came from the fitting activity, the client list
            // is refreshed and _fittingResult goes back to -1 so the next resume does not refresh
            // again. Single pane handles the same case in OnActivityResult, which Android calls
            // before OnResume.
            if (!_singlePane)
            {
                if (_fittingResult == FromFittingPage)
                {
                    RefreshClientList();
                    _fittingResult = -1;
                }
            }
        }

        /// <summary>
        /// Asks the storage permission.
        /// </summary>
        private void AskStoragePermission()
        {
            // The shared activity context is set before the request, and this activity is passed
            // along so the permission manager can show the system dialog.
            AppData.ActivityContext = this;
            _permissionManager.AskPermission(EnumPermission.Storage, StoragePermissionEventHandler, this);
        }

        /// <summary>
        /// Storages the permission event handler.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="b">If set to <c>true</c> b.</param>
        private void StoragePermissionEventHandler(object sender, bool b)
        {
            // A true result means the storage permission was granted, which leads to the storage
            // availability check.
            if (b)
            {
                StorageCheck();
            }
            else
            {
                // On denial, the custom alert appears only when the system will not show a
                // rationale, which includes when the user chose not to be asked again. Otherwise
                // nothing else happens here.
                if (!ShouldShowRequestPermissionRationale(Android.Manifest.Permission.ReadExternalStorage))
                {
                    ShowCustomPermissionAlert();
                }
            }
        }

        /// <summary>
        /// Shows the custom permission alert.
        /// </summary>
        private void ShowCustomPermissionAlert()
        {
            var mTitle = Resources.GetString(Resource.String.Info_ImageImport_no_premmision_requested_title);
            var mMessage = Resources.GetString(Resource.String.Info_ImageImport_no_premmision_requested_content);
            var buttonLabel = Resources.GetString(Resource.String.ButtonOk);

            // One-button dialog: ShowAlert fills okButton[0]. Its click dismisses the dialog and
            // opens this app's system details page, built from a "package" URI of PackageName,
            // with request code 1001. Show is called after the handler is attached.
            Button[] okButton = new Button[1];
            var dialog = CommonAlertDialog.ShowAlert(this, mTitle, mMessage, new string[] { buttonLabel }, okButton);

            if (okButton[0] != null)
            {
                okButton[0].Click += ((sender, args) =>
                {
                    dialog.Dismiss();
                    var intent = new Intent();
                    intent.SetAction(Android.Provider.Settings.ActionApplicationDetailsSettings);
                    var uri = Android.Net.Uri.FromParts("package", PackageName, null);
                    intent.SetData(uri);
                    StartActivityForResult(intent, 1001);
                });
            }
            dialog.Show();
        }

        /// <summary>
        /// Storages the check.
        /// </summary>
        private void StorageCheck()
        {
            // A true result from DeviceStoragecheck.StorageCheck shows the alert built from the
            // no-external-storage title and message strings.
            if (DeviceStoragecheck.StorageCheck())
            {
                CommonAlertDialog.Show(this, Resources.GetString(Resource.String.lbl_no_external_storage_title), Resources.GetString(Resource.String.lbl_no_external_storage_msg));
            }
        }

        /// <summary>
        /// Called when [pause].
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            MFApplication.AppInstance.IsApplicationActive = false;

        }

        /// <summary>
        /// Refreshs the client list.
        /// </summary>
        private void RefreshClientList()
        {
            // Looks up the fragment registered under the "CustomerTab" tag. Only a CustomerTab
            // instance gets its dual-pane defaults reset; any other fragment or none is left
            // alone.
            FragmentTransactionManager ftm = new FragmentTransactionManager(this);
            Android.Support.V4.App.Fragment fragment = ftm.GetCurrentFragment("CustomerTab");
            if (fragment is CustomerTab)
            {
                ((CustomerTab)fragment).ClearAndSetDefaultsDualPane();
            }
        }

        #endregion

        #region implemented abstract members of BaseActivity

        /// <summary>
        /// Handles the action bar events.
        /// </summary>
        private void HandleActionBarEvents()
        {
            // This local is captured by whichever lambda is registered and holds the result of the
            // last reflective call.
            bool handled;

            if (_singlePane)
            {
                // Single pane: the click goes to the master container's fragment through its
                // HandleActionBarEvents method. A Left click that the call reports as unhandled
                // falls back to OnBackPressed.
                OnActionBarButtonClicked += actionBarButtonClicks =>
                {
                    Android.Support.V4.App.Fragment fragment = SupportFragmentManager.FindFragmentById(Resource.Id.trConsultMasterContainer);
                    handled = _applicationUtils.InvokeMethodByReflection(fragment, "HandleActionBarEvents", new object[] { actionBarButtonClicks });

                    if (actionBarButtonClicks == ActionBarButtonClicks.Left && !handled)
                    {
                        OnBackPressed();
                    }
                };
            }
            else
            {
                // Dual pane: the fragment is re-read from the detail container, so the detail
                // fragment receives the click. Left or LeftDetail falls back to OnBackPressed when
                // the call reports it unhandled, and Right clicks only go to the fragment.
                OnActionBarButtonClicked += actionBarButtonClicks =>
                {
                    Android.Support.V4.App.Fragment fragment =
                        SupportFragmentManager.FindFragmentById(Resource.Id.trConsultMasterContainer);
                    if (!_singlePane)
                    {
                        fragment = SupportFragmentManager.FindFragmentById(Resource.Id.trConsultationContainerDetail);
                    }

                    handled = _applicationUtils.InvokeMethodByReflection(fragment, "HandleActionBarEvents",
                        new object[] { actionBarButtonClicks });

                    switch (actionBarButtonClicks)
                    {
                        case ActionBarButtonClicks.Left:
                        case ActionBarButtonClicks.LeftDetail:
                            if (!handled)
                            {
                                OnBackPressed();
                            }
                            break;
                    }
                };
            }

            // Registration happens after the handler is attached, so the first clicks already
            // reach the lambda above.
            RegisterActionBarEvents();
        }

        /// <summary>
        /// Initializes the activity.
        /// </summary>
        public void Initialize()
        {
            // The stored language is applied before the customer fragment is created and
            // committed.
            _localizationManager.UpdateLanguage(_foundationConfigurationManager.Language, this);

            if (_singlePane)
            {
                // Both variants are added under the tag "CustomerTab", which RefreshClientList and
                // OnBackPressed rely on when looking fragments up.
                _customerFragment = new CustomerPhone();
            }
            else
            {
                _customerFragment = new CustomerTab();
            }

            FragmentTransactionManager ftm = new FragmentTransactionManager(this);
            ftm.AddFragmentToMaster(_customerFragment, null, "CustomerTab");
            ftm.CommitFragmentTransaction();
        }

        #endregion

        #region Info Fragment Handling

        /// <summary>
        /// Handles the click events of info fragment and navigates accordingly.
        /// </summary>
        /// <param name="infoDetailEnum">Info detail enum.</param>
        public void OnInfoClick(InfoDetailEnum infoDetailEnum)
        {
            FragmentTransactionManager ftm = new FragmentTransactionManager(this);
            Android.Support.V4.App.Fragment fragment;
            string fragmentTag;

            // An unrecognised value opens an empty Fragment with an empty tag rather than failing.
            switch (infoDetailEnum)
            {
                case InfoDetailEnum.MedicalInfo:
                    fragment = new MedicalInfoFragment();
                    fragmentTag = "MedicalInfo";
                    break;

                case InfoDetailEnum.SupportedHearingAids:
                    fragment = new SupportedHIFragment();
                    fragmentTag = "SupportedHI";
                    break;

                case InfoDetailEnum.FAQs:
                    fragment = new FaQsFragment();
                    fragmentTag = "FAQsQuestions";
                    break;

                case InfoDetailEnum.AppInfo:
                    fragment = new CustomerAppInfoFragment();
                    fragmentTag = "CustomerAppInfo";
                    break;

                // Statistics is the only info item whose fragment class depends on the pane mode.
                // Both classes share the tag "Statistics".
                case InfoDetailEnum.Statistics:
                    if (_singlePane)
                    {
                        fragment = new StatisticsScreenFragment();
                    }
                    else
                    {
                        fragment = new StatisticsFragmentTab();
                    }
                    fragmentTag = "Statistics";
                    break;

                default:
                    fragment = new Android.Support.V4.App.Fragment();
                    fragmentTag = string.Empty;
                    break;
            }

            // Single pane stacks the fragment on the master container. Dual pane calls
            // ClearBackStack before ReplaceFragment, so opening an info item drops any previously
            // stacked detail fragments.
            if (_singlePane)
            {
                ftm.AddFragmentToMaster(fragment, null, fragmentTag);
            }
            else
            {
                ftm.ClearBackStack();
                ftm.ReplaceFragment(fragment, null, fragmentTag);
            }

            ftm.CommitFragmentTransaction();
        }

        /// <summary>
        /// Launches the user guide.
        /// </summary>
        /// <param name="infoDetailEnum">Info detail enum.</param>
        /// <param name="bundle">Bundle.</param>
        public void OnUserGuideClick(InfoDetailEnum infoDetailEnum, Bundle bundle)
        {
            // A WebViewActivity instance is used here as a support fragment. The caller's bundle
            // is passed to it unchanged.
            Android.Support.V4.App.Fragment fragment = new WebViewActivity();
            string fragmentTag = "UserGuide";

            FragmentTransactionManager ftm = new FragmentTransactionManager(this);

            if (_singlePane)
            {
                ftm.AddFragmentToMaster(fragment, bundle, fragmentTag);
            }
            else
            {
                ftm.ClearBackStack();
                ftm.ReplaceFragment(fragment, bundle, fragmentTag);
            }

            ftm.CommitFragmentTransaction();
        }

		public void OnImprintClick(ImprintFragment.ImprintType imprintType)
		{
			Android.Support.V4.App.Fragment fragment = new ImprintFragment();
			var bundle = new Bundle();
			// The imprint type travels as its int value under the key "ImprintType".
			bundle.PutInt("ImprintType",(int)imprintType);
			FragmentTransactionManager ftm = new FragmentTransactionManager(this);

			if (_singlePane)
			{
				ftm.AddFragmentToMaster(fragment, bundle, "Imprint");
			}
			else
			{
				ftm.ClearBackStack();
				ftm.ReplaceFragment(fragment, bundle, "Imprint");
			}

			ftm.CommitFragmentTransaction();
		}

        #endregion

        #region FaQs Fragment Handling

        /// <summary>
        /// Launches FAQ Answer fragment when a question row click event is received.
        /// </summary>
        /// <param name="question">FAQ question.</param>
        /// <param name="answer">FAQ answer.</param>
        /// 
        public void OnFaQsClick(string question, string answer)
        {
            Android.Support.V4.App.Fragment fragment = new FAQsAnswerFragment();

            Bundle bundle = new Bundle();
            bundle.PutString("FAQquestion", question);
            bundle.PutString("FAQanswer", answer);

            FragmentTransactionManager ftm = new FragmentTransactionManager(this);

            // In both pane modes the answer is added on top and pushed to the back stack under its
            // tag, so back returns to the question list instead of clearing it.
            ftm.AddFragment(fragment, bundle, "FAQsAnswer");
            ftm.AddToFragmentBackStack("FAQsAnswer");

            ftm.CommitFragmentTransaction();
        }

        #endregion

        #region "SupportedHI Fragment Handling"

        /// <summary>
        /// Launches HI More Info Fragment when a row is clicked.
        /// </summary>
        /// <param name="clickedHI">Clicked hearing instrument.</param>
        public void OnSupportedHIClick(string clickedHI)
        {
            Android.Support.V4.App.Fragment fragment = new HIMoreInformationFragment();

            Bundle bundle = new Bundle();
            bundle.PutString("SupportedHI", clickedHI);

            FragmentTransactionManager ftm = new FragmentTransactionManager(this);
            ftm.AddFragment(fragment, bundle, "SupportedHIMoreDetail");
            ftm.AddToFragmentBackStack("SupportedHIMoreDetail");
            ftm.CommitFragmentTransaction();
        }

        #endregion

        #region Settings Fragment Handling

        /// <summary>
        /// Handles the settings fragment click.
        /// </summary>
        /// <param name="settingsDetailEnum">Settings detail enum.</param>
        public void OnSettingsClick(InfoDetailEnum settingsDetailEnum, Bundle bundle = null)
        {
            FragmentTransactionManager ftm = new FragmentTransactionManager(this);
            Android.Support.V4.App.Fragment fragment;
            string fragmentTag;

            switch (settingsDetailEnum)
            {
                case InfoDetailEnum.Language:
                    fragment = new LanguageFragment();
                    fragmentTag = "Language";
                    break;

                case InfoDetailEnum.Country:
                    fragment = new CountryFragment();
                    fragmentTag = "Country";
                    break;

                case InfoDetailEnum.SupportedDevices:
                    fragment = new SupportedDeviceFragment();
                    fragmentTag = "SupportedDevice";
                    break;

                case InfoDetailEnum.Brand:
                    fragment = new BrandSelectionActivity();
                    // Brand uses the enum name as its tag, while the other cases use fixed
                    // strings.
                    fragmentTag = settingsDetailEnum.ToString();
                    break;

                case InfoDetailEnum.HiTailoring:
                    fragment = new HiListTailoringFragment();
                    fragmentTag = "HiListTailoring";
                    break;

                // Any other value, including those handled by the three-argument overload, falls
                // back to the language screen.
                default:
                    fragment = new LanguageFragment();
                    fragmentTag = "Language";
                    break;
            }

            // Same pattern as the info screens: stack in single pane, clear the stack and replace
            // in dual pane.
            if (_singlePane)
            {
                ftm.AddFragmentToMaster(fragment, bundle, fragmentTag);
            }
            else {
                ftm.ClearBackStack();
                ftm.ReplaceFragment(fragment, bundle, fragmentTag);
            }

            ftm.CommitFragmentTransaction();
        }

        /// <summary>
        /// Handles the settings click event between backup and restore fragments.
        /// </summary>
        /// <param name="settingsDetailEnum">Settings detail enum.</param>
        /// <param name="bundle">Bundle.</param>
        /// <param name="add">to add.</param>
        public void OnSettingsClick(InfoDetailEnum settingsDetailEnum, Bundle bundle, bool add)
        {
            FragmentTransactionManager ftm = new FragmentTransactionManager(this);
            Android.Support.V4.App.Fragment fragment;
            string fragmentTag;

            switch (settingsDetailEnum)
            {
                // Every backup flow fragment is tagged with its enum name. SettingsPop depends on
                // this to find BackupRestore by InfoDetailEnum.BackupRestore.ToString().
                case InfoDetailEnum.BackupRestoreInfo:
                    fragment = new BackupRestoreInfoFragment();
                    fragmentTag = settingsDetailEnum.ToString();
                    break;

                case InfoDetailEnum.BackupRestore:
                    fragment = new BackupRestoreFragment();
                    fragmentTag = settingsDetailEnum.ToString();
                    break;

                case InfoDetailEnum.BackupList:
                    fragment = new BackupFilesFragment();
                    fragmentTag = settingsDetailEnum.ToString();
                    break;

                case InfoDetailEnum.BackupUserInput:
                    fragment = new BackupUserInputFrament();
                    fragmentTag = settingsDetailEnum.ToString();
                    break;

                case InfoDetailEnum.RestoreUserInput:
                    fragment = new RestoreUserInputFragment();
                    fragmentTag = settingsDetailEnum.ToString();
                    break;

                default:
                    fragment = new LanguageFragment();
                    fragmentTag = "Language";
                    break;
            }

            // Unlike OnSettingsClick without the flag, dual pane adds and pushes to the back stack
            // here, so the backup steps can be popped back to BackupRestore. The add parameter is
            // not read.
            if (_singlePane)
            {
                ftm.AddFragmentToMaster(fragment, bundle, fragmentTag);
            }
            else {
                ftm.AddFragment(fragment, bundle, fragmentTag);
                ftm.AddToFragmentBackStack(fragmentTag);
            }

            ftm.CommitFragmentTransaction();
        }

        #endregion

        #region IResultingFragment implementation

        /// <summary>
        /// Navigates from backup and restore page to fitting page after successful restore.
        /// </summary>
        /// <param name="customer">Customer.</param>
        public void NavigateToFittingPage(Customer customer)
        {
            // Builds the display name as "Last, First" when both are set, otherwise whichever one
            // is set, otherwise an empty string. For example, LastName "X" and FirstName "Y" give
            // "X, Y", and only FirstName "Y" gives "Y".
            Intent intent = new Intent(this, typeof(BaseFittingActivity));
            string customerName = "";

            if (!string.IsNullOrEmpty(customer.LastName) && !string.IsNullOrEmpty(customer.FirstName))
            {
                customerName = customer.LastName + ", " + customer.FirstName;
            }
            else if (!string.IsNullOrEmpty(customer.LastName))
            {
                customerName = customer.LastName;
            }
            else if (!string.IsNullOrEmpty(customer.FirstName))
            {
                customerName = customer.FirstName;
            }

            intent.PutExtra("CustomerName", customerName);
            intent.PutExtra("CustomerId", customer.CustomerId);
            // Started for a result with FromFittingPage, so OnActivityResult and OnResume can
            // recognise the return from fitting.
            StartActivityForResult(intent, FromFittingPage);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Every request code is stored, including 1001 from the settings page. OnResume acts
            // only when the stored code equals FromFittingPage.
            _fittingResult = requestCode;
            // Single pane: the customer fragment is reset on return from fitting. After a
            // successful restore, the back stack is cleared and Initialize adds a fresh customer
            // fragment, and the flag is reset so this happens once per restore.
            if (requestCode == FromFittingPage && _singlePane)
            {
                ((CustomerPhone)_customerFragment).ClearAndSetDefaultsSinglePane();
                if (OnSuccessRestore)
                {
                    FragmentTransactionManager ftm = new FragmentTransactionManager(this);
                    ftm.ClearBackStack();
                    Initialize();
                    OnSuccessRestore = false;
                }
            }
        }

        #endregion

        #region Navigation related Code

        /// <summary>
        /// Defines the OnBackPressed event for device BACK button.
        /// </summary>
        public override void OnBackPressed()
        {
            // Single pane with more than one back stack entry pops, then finds the fragment named
            // by the top remaining entry. Single pane with one entry or fewer pops and finishes
            // the activity. Dual pane pops and then uses the master container's fragment.
            Android.Support.V4.App.FragmentManager fragmentManager = SupportFragmentManager;

            if (fragmentManager != null)
            {
                Android.Support.V4.App.Fragment fragment;

                if (_singlePane && fragmentManager.BackStackEntryCount > 1)
                {
                    base.OnBackPressed();
                    fragment = SupportFragmentManager.FindFragmentByTag(fragmentManager.GetBackStackEntryAt(fragmentManager.BackStackEntryCount - 1).Name);
                }
                else if (_singlePane)
                {
                    base.OnBackPressed();
                    Finish();
                    return;
                }
                else
                {
                    base.OnBackPressed();
                    fragment = SupportFragmentManager.FindFragmentById(Resource.Id.trConsultMasterContainer);
                }

                // The revealed fragment's HandleActionBar is invoked so the action bar matches the
                // screen now shown.
                _applicationUtils.InvokeMethodByReflection(fragment, "HandleActionBar", new object[] { });
                if (IsLanguageChanged)
                {
                    // The language refresh is delivered only to the fragment tagged "CustomerTab".
                    // Until back reaches it, IsLanguageChanged stays true and is checked on every
                    // back press.
                    if (fragment.Tag.Equals("CustomerTab"))
                    {
                        _applicationUtils.InvokeMethodByReflection(fragment, "RefreshAfterLanguageChange", new object[] { });
                        IsLanguageChanged = false;
                    }
                }
            }
        }

        /// <summary>
        /// Called on language change.
        /// </summary>
        internal void OnRecreate()
        {
            // Rebuilds the UI after a language change in one transaction. Dual pane replaces the
            // master with a new CustomerTab and the detail with LanguageFragment, and sets the
            // application's LanguageChange flag. Single pane detaches and reattaches every back
            // stack fragment by entry name, which rebuilds their views.
            Android.Support.V4.App.FragmentManager fragmentManager = SupportFragmentManager;
            if (fragmentManager != null)
            {
                Android.Support.V4.App.FragmentTransaction ftm = fragmentManager.BeginTransaction();

                if (!_singlePane)
                {
                    Android.Support.V4.App.Fragment fragment = new CustomerTab();
                    ftm.Replace(Resource.Id.trConsultMasterContainer, fragment, "CustomerTab");
                    ftm.Replace(Resource.Id.trConsultationContainerDetail, new LanguageFragment(), "Language");
                    MFApplication.LanguageChange = true;
                }
                else
                {
                    for (int i = 0; i < fragmentManager.BackStackEntryCount; i++)
                    {
                        Android.Support.V4.App.Fragment fragment = fragmentManager.FindFragmentByTag(fragmentManager.GetBackStackEntryAt(i).Name);
                        ftm.Detach(fragment);
                        ftm.Attach(fragment);
                    }
                }

                ftm.Commit();
            }
        }

        /// <summary>
        /// Pops the settings fragments from back stack when backup and restore successful.
        /// </summary>
        /// <param name="infoDetailEnum"></param>
        /// <param name="param"></param>
        public void SettingsPop(InfoDetailEnum infoDetailEnum, string[] param)
        {
            // Pops back to the entry named after the enum and commits first. A second manager then
            // reads the fragment under the same tag, so the data goes to the fragment left on top
            // after the pop.
            FragmentTransactionManager ftm = new FragmentTransactionManager(this);
            ftm.PopFragmentsUptoFragmentId(infoDetailEnum.ToString());
            ftm.CommitFragmentTransaction();
            FragmentTransactionManager ftm1 = new FragmentTransactionManager(this);
            Android.Support.V4.App.Fragment fragment = ftm1.GetCurrentFragment(infoDetailEnum.ToString());

            // Only a BackupRestoreFragment receives the data. Param comes from
            // BackupUserInputFrament as password first, then file name.
            if (fragment is BackupRestoreFragment)
            {
                ((BackupRestoreFragment)fragment).HandleActionBar();
                ((BackupRestoreFragment)fragment).ReceiveData(param);
            }
        }

        /// <summary>
        /// To perform back navigation when back button is clicked in app.
        /// </summary>
        public void OnBackClick()
        {
            OnBackPressed();
        }

        #endregion

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // The grant results are copied into an object array because the permission manager
            // takes objects. Every result is reported as Storage whatever the request code.
            var grantResultsArray = new object[grantResults.Length];
            System.Array.Copy(grantResults, grantResultsArray, grantResults.Length);
            _permissionManager.OnRequestPermissionsResult(EnumPermission.Storage, permissions, grantResultsArray);
        }

        /// <summary>
        /// Refreshes the customer list by casting _customerFragment to CustomerPhone. Called from
        /// OnStart when CustomerModified is set.
        /// </summary>
        public void UpdateListOnDeleteEvent()
        {
            ((CustomerPhone)_customerFragment).UpdateList();
        }
    }
}
