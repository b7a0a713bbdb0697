/*
 * Hosts the hearing-aid fitting workflow: picks the first fragment from the stored customer's
 * recommendation status, swaps fragments as fitting steps are clicked or finish, and routes back
 * presses and action bar clicks to the fragment currently on screen. In single-pane mode the
 * active fragment lives in trConsultMasterContainer, otherwise in trConsultationContainerDetail.
 * Most calls into fragments go by method name through ApplicationUtils.InvokeMethodByReflection.
 * OnCreate must run ResolveContainerObjects before HandleActionBarEvents and InitializeFragments,
 * because both use the resolved managers. InitializeFragments sets _customerId, which OnStart then
 * passes to the configuration manager.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using MobileFitting.Core.BusinessLayer.DataStructures;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using System;
using Autofac;
using MobileFitting.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Configuration;
using Acoustic.Core.BusinessLayer.DeviceAccess;
using Android.Widget;
using MobileFitting.Core.BusinessLayer.Permission;
using Fragment = Android.Support.V4.App.Fragment;


namespace Basic.Droid.UILayer
{
    /// <summary>
    /// SingleTask keeps one instance in its task, and the listed configuration changes are handled
    /// without recreating the activity, so rotation or font scaling does not run OnCreate again.
    /// </summary>
    [Activity(Theme = "@style/ActionBarTheme", LaunchMode = LaunchMode.SingleTask, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.FontScale)]
    public class BaseFittingActivity : BaseFragmentActivity, IFittingCommunication, IPureToneCommunication
    {
        /// <summary>
        /// Set by InitializeFragments from the "CustomerId" intent extra, with null turned into an
        /// empty string.
        /// </summary>
        private string _customerId;
        #region Data Members
        /// <summary>
        /// The fragment chosen by InitializeFragments for the master container; OnFittingResult
        /// forwards each result to it.
        /// </summary>
        Fragment _masterFragment;
        ICustomerDataManager _customerDataManager;
        ApplicationUtils _applicationUtils;
        IAcousticDeviceAccess _accousticDeviceAccess;
        IConfigurationManager _configurationManager;

        IPermissionManager _permissionManager;
        #endregion

        public bool FourbandChangeApplied { get; set; }

        /// <summary>
        /// Copied from MFApplication in OnCreate and read by nearly every method to choose a
        /// container and a navigation style.
        /// </summary>
        bool _singlePane;
        View _toolbarView;

        #region IFittingCommunication Methods

        /// <summary>
        /// Runs the base back behaviour first, so a back-stack entry is popped or the activity
        /// finishes, and then refreshes whichever fragment is left on screen.
        /// </summary>
        public void OnBackClick()
        {
            base.OnBackPressed();
            if (SupportFragmentManager.BackStackEntryCount >= 0 || _singlePane)
            {
                // The fragment read here is the one left after the pop above.
                var currentFragment = SupportFragmentManager.FindFragmentById(_singlePane ? Resource.Id.trConsultMasterContainer : Resource.Id.trConsultationContainerDetail);
                if (currentFragment != null)
                {
                    // Each call asks the fragment to redraw its action bar, pick up cluster
                    // changes, reload supported devices and react to becoming visible again, in
                    // that order.
                    _applicationUtils.InvokeMethodByReflection(currentFragment, "HandleActionBar");
                    _applicationUtils.InvokeMethodByReflection(currentFragment, "HandleClusterChange");
                    _applicationUtils.InvokeMethodByReflection(currentFragment, "SupportedDevicesDataRecieve");
                    _applicationUtils.InvokeMethodByReflection(currentFragment, "OnFragmentVisibleAgain");
                }
            }

        }

        /// <summary>
        /// Refreshes the Speech Comfort fragment, found by its tag, after something stacked on top
        /// of it has been popped; it does nothing if that fragment is not in the manager.
        /// </summary>
        public void HandlePoppedSpeechComfortFragment()
        {
            var currentFragment = SupportFragmentManager.FindFragmentByTag(EnumFittingOverviewClick.SpeechComfort.ToString());
            if (currentFragment != null)
            {
                _applicationUtils.InvokeMethodByReflection(currentFragment, "HandleActionBar");
                _applicationUtils.InvokeMethodByReflection(currentFragment, "PoppedFragmentVisible");
                _applicationUtils.InvokeMethodByReflection(currentFragment, "HandleClusterChange");
            }
        }

        /// <summary>
        /// Same as the Speech Comfort handler but for the Extended Settings fragment, and without
        /// the cluster refresh.
        /// </summary>
        public void HandleActionBarExtendedSettingsFragment()
        {
            var currentFragment = SupportFragmentManager.FindFragmentByTag(EnumFittingOverviewClick.ExtendedSettingsFragment.ToString());
            if(currentFragment != null)
            {
                _applicationUtils.InvokeMethodByReflection(currentFragment, "HandleActionBar");
                _applicationUtils.InvokeMethodByReflection(currentFragment, "PoppedFragmentVisible");
            }
        }

        /// <summary>
        /// The scope is disposed at the end of the using block, but the resolved objects stay in
        /// the fields for the rest of the activity's life.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _accousticDeviceAccess = scope.Resolve<IAcousticDeviceAccess>();
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _permissionManager = scope.Resolve<IPermissionManager>();
            }
        }

        /// <summary>
        /// Sets up the layout, toolbar, dependencies, action bar handlers and first fragment, in
        /// that order.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Finishes at once if this is not the task root yet was started from the launcher with
            // the MAIN action, or if the intent carries the BroughtToFront flag.
            if (!IsTaskRoot
                && Intent.HasCategory(Intent.CategoryLauncher)
                && !string.IsNullOrEmpty(Intent.Action)
                && Intent.Action == Intent.ActionMain
                || ((Intent.Flags & ActivityFlags.BroughtToFront) != 0
                && Intent.Extras?.Get("RootData") == null
                || (Intent.Flags & ActivityFlags.BroughtToFront) != 0))
            {
                Finish();
                // Returns so no layout or fragment is set up for an activity that is finishing.
                return;
            }
            _singlePane = MFApplication.AppInstance.SinglePane;

            SetContentView(Resource.Layout.FittingMainLayout);
            _toolbarView = FindViewById<View>(Resource.Id.Toolbar);
            SetActionBar(_toolbarView);
            ResolveContainerObjects();
            HandleActionBarEvents();
            InitializeFragments();
        }

        protected override void OnStart()
        {
            base.OnStart();
            // _customerId is set by InitializeFragments during OnCreate, so this runs after it has
            // a value.
            _configurationManager.SetActiveCustomerId(_customerId);
        }

        
        protected override void OnResume()
        {
            base.OnResume();
            // Together with OnPause, this keeps the application-wide active flag true only while
            // this activity is in the foreground.
            MFApplication.AppInstance.IsApplicationActive = true;
        }
        protected override void OnPause()
        {
            base.OnPause();
            MFApplication.AppInstance.IsApplicationActive = false;
        }

        /// <summary>
        /// Adds one handler to OnActionBarButtonClicked, chosen by layout mode, then registers the
        /// action bar events.
        /// </summary>
        private void HandleActionBarEvents()
        {
            if (_singlePane)
            {
                // Single pane: every button goes to the fragment in the master container.
                OnActionBarButtonClicked += actionBarButtonClicks =>
                {
                    var currentFragment = SupportFragmentManager.FindFragmentById(Resource.Id.trConsultMasterContainer);
                    _applicationUtils.InvokeMethodByReflection(currentFragment, "HandleActionBarEvents", actionBarButtonClicks);
                };
            }
            else {
                OnActionBarButtonClicked += actionBarButtonClicks =>
                {
                    // Two-pane: Left and Right belong to the master fragment, MiddleLeft and
                    // MiddleRight to the detail fragment; any other value is ignored.
                    switch (actionBarButtonClicks)
                    {
                        case ActionBarButtonClicks.Left:
                        case ActionBarButtonClicks.Right:
                            var masterFragment = SupportFragmentManager.FindFragmentById(Resource.Id.trConsultMasterContainer);
                            _applicationUtils.InvokeMethodByReflection(masterFragment, "HandleActionBarEvents", actionBarButtonClicks);
                            break;
                        case ActionBarButtonClicks.MiddleLeft:
                        case ActionBarButtonClicks.MiddleRight:
                            var detailsFragment = SupportFragmentManager.FindFragmentById(Resource.Id.trConsultationContainerDetail);
                            _applicationUtils.InvokeMethodByReflection(detailsFragment, "HandleActionBarEvents", actionBarButtonClicks);
                            break;
                    }
                };
            }

            RegisterActionBarEvents();
        }

        /// <summary>
        /// Loads the customer, saves its right and left pairing addresses, chooses the master
        /// fragment from RecommendationStatus, then clears the back stack and puts that fragment in
        /// the master container under the tag "Fitting".
        /// </summary>
        private void InitializeFragments(Bundle bundle = null)
        {
            _customerId = Intent.GetStringExtra("CustomerId");
			_customerId = _customerId ?? "";

            var fragmentTransactionManager = new FragmentTransactionManager(this);
            // A plain Fragment stays as the master if RecommendationStatus matches none of the
            // cases below.
            _masterFragment = new Fragment();
            var customer = _customerDataManager.GetCustomer(_customerId);
            _accousticDeviceAccess.SaveAcousticPairingAddress(customer.RightPairingAddress, customer.LeftPairingAddress);
            switch (customer.RecommendationStatus)
            {
                case EnumRecommendation.NoRecommendation:
                    // With no audiogram flag set, the stored right and left audiograms are checked
                    // directly: if both are null it shows FittingFragment, and if either exists it
                    // shows StandAloneFittingActivity.
                    if (!customer.IsAudiogramExists)
                    {
                        var audiogram = new Audiogram[2];
                        audiogram[0] = _customerDataManager.GetAudiogram(customer.CustomerId, EnumEarSide.Right);
                        audiogram[1] = _customerDataManager.GetAudiogram(customer.CustomerId, EnumEarSide.Left);

                        if (audiogram[0] == null && audiogram[1] == null)
                            _masterFragment = new FittingFragment();
                        else
                            _masterFragment = new StandAloneFittingActivity();
                    }
                    else
                    {
                        _masterFragment = new FittingFragment();
                    }
                    break;
                case EnumRecommendation.Recommended:
                case EnumRecommendation.Edited:
                case EnumRecommendation.Monaural:
                    // For Recommended, Edited or Monaural, the status is rolled back only when the
                    // active ear has no audiogram but has a recommendation whose cluster is None.
                    // In that case the customer is saved as NoRecommendation and FittingFragment
                    // is shown.
                    if (customer.CurrentEarSide != EnumEarSide.Inactive)
                    {
                        var currentAudiogram = _customerDataManager.GetAudiogram(_customerId, customer.CurrentEarSide);

                        if (currentAudiogram == null)
                        {
                            var currentRecommendation = _customerDataManager.GetRecommendation(_customerId, customer.CurrentEarSide);

                            if (currentRecommendation != null && currentRecommendation.Cluster == EnumCluster.None)
                            {
                                customer.RecommendationStatus = EnumRecommendation.NoRecommendation;
                                _customerDataManager.SaveCustomer(customer);
                                _masterFragment = new FittingFragment();
                                // Leaves the switch, so the MonauralFittingFragment assignment
                                // below is skipped on this path.
                                break;
                            }
                        }
                    }
                    // Reached when the ear is Inactive, an audiogram exists, or the recommendation
                    // is null or has a real cluster.
                    _masterFragment = new MonauralFittingFragment();
                    break;
                case EnumRecommendation.Binaural:
                    _masterFragment = new BinauralFittingFragment();
                    break;
                default:
                    break;
            }
            // Clearing the back stack first means the new master starts with no detail fragments
            // stacked behind it.
            fragmentTransactionManager.ClearBackStack();
            fragmentTransactionManager.ReplaceFragmentToMaster(_masterFragment, bundle, "Fitting");
            fragmentTransactionManager.CommitFragmentTransaction();
        }

        /// <summary>
        /// The active fragment gets the first chance to treat back as a Left action bar click;
        /// OnBackClick runs only if InvokeMethodByReflection returns false. With no fragment in the
        /// container, pressing back does nothing.
        /// </summary>
        public override void OnBackPressed()
        {
            var currentFragment = SupportFragmentManager.FindFragmentById(_singlePane ? Resource.Id.trConsultMasterContainer : Resource.Id.trConsultationContainerDetail);
            if (currentFragment != null)
            {
                var isClickHandled = _applicationUtils.InvokeMethodByReflection(currentFragment,
                    "HandleActionBarEvents", ActionBarButtonClicks.Left);

                if (!isClickHandled)
                    OnBackClick();
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            
        }

        /// <summary>
        /// Shows a one-button info dialog; ShowAlert fills the array with the button it creates,
        /// and a click on that button dismisses the dialog.
        /// </summary>
        void ShowNoRecommendationAlert(string message)
        {
            Button[] button = new Button[1];
            var alertDialog = CommonAlertDialog.ShowAlert(this, Resources.GetString(Resource.String.alert_info), message, new[] { Resources.GetString(Resource.String.ok_message) }, button);
            
            if (button[0] != null)
                button[0].Click += (sender, args) => alertDialog.Dismiss();
        }

        /// <summary>
        /// After Sound Comfort it refreshes the fragment already shown and keeps the back stack.
        /// Otherwise it clears the back stack and replaces the current fragment with a new
        /// SoundProfileSelectionFragment tagged with the enum name.
        /// </summary>
        public void RefreshSoundProfileSelection(EnumFittingOverviewClick enumFittingClick, Bundle bundle = null)
        {
            var fragmentTransactionManager = new FragmentTransactionManager(this);
            Fragment fragmentToShow = new SoundProfileSelectionFragment();
            var fragmentTag = enumFittingClick.ToString();
            var isFromSoundComfort = bundle != null && bundle.GetBoolean("IsFromSoundComfort", false);
            
            if (isFromSoundComfort)
            {
                var currentFragment = fragmentTransactionManager.GetCurrentFragmentById(true);
                fragmentTransactionManager.RefreshFragment(currentFragment);
            }   
            else
            {
                fragmentTransactionManager.ClearBackStack();
                fragmentTransactionManager.ReplaceFragment(fragmentToShow, bundle, fragmentTag);
            }
            fragmentTransactionManager.CommitFragmentTransaction();
        }
        #endregion

        /// <summary>
        /// The fragment for the step comes from FittingObjectFactory, and the current fragment is
        /// told it is no longer visible before the change.
        /// </summary>
        public void OnFittingClick(EnumFittingOverviewClick enumFittingClick, bool add = false, Bundle bundle = null)
        {
            var fragmentTransactionManager = new FragmentTransactionManager(this);
            var fragmentToShow = FittingObjectFactory.FittingObjectFactoryInstance().FittingFragment(enumFittingClick);
            var fragmentTag = enumFittingClick.ToString();

            if (fragmentToShow != null)
            {
                var currentFragment = fragmentTransactionManager.GetCurrentFragmentById();
                if (currentFragment != null)
                {
                    _applicationUtils.InvokeMethodByReflection(currentFragment, "OnFragmentNotVisible");
                }
            }
            // In single pane the add flag has no effect: the step is always added to the master
            // container.
            if (_singlePane)
            {
                fragmentTransactionManager.AddFragmentToMaster(fragmentToShow, bundle, fragmentTag);
            }
            else
            {
                // Two-pane with add: the step is stacked over the current detail and put on the
                // back stack under its tag, so back returns to the earlier fragment. Without add,
                // the back stack is cleared and the detail is replaced.
                if (add)
                {
                    fragmentTransactionManager.AddFragment(fragmentToShow, bundle, fragmentTag);
                    fragmentTransactionManager.AddToFragmentBackStack(fragmentTag);
                }
                else
                {
                    fragmentTransactionManager.ClearBackStack();
                    fragmentTransactionManager.ReplaceFragment(fragmentToShow, bundle, fragmentTag);
                }
            }
            fragmentTransactionManager.CommitFragmentTransaction();
        }

        /// <summary>
        /// Only HIConnectionRetry is handled: the back stack is popped back to the fragment tagged
        /// HIConnection. Every other value is ignored.
        /// </summary>
        public void OnPopRequest(EnumFittingOverviewClick enumFittingClick)
        {
            if (enumFittingClick == EnumFittingOverviewClick.HIConnectionRetry)
            {
                var fragmentTransactionManager = new FragmentTransactionManager(this);
                fragmentTransactionManager.PopFragmentsUptoFragmentId(EnumFittingOverviewClick.HIConnection.ToString());
            }
        }


        /// <summary>
        /// Forwards the result to the master fragment, then rebuilds the fragments for results that
        /// change the customer's fitting state. The bundle flags IsFromSoundComfort and
        /// AfterCloseSession count as false when no bundle is given.
        /// </summary>
        public void OnFittingResult(EnumFittingOverviewClick enumFittingClick, string recommendationMessage = "", Bundle bundle = null)
        {
            var isFromSoundComfort = bundle != null && bundle.GetBoolean("IsFromSoundComfort", false);
            var afterCloseSession = bundle != null && bundle.GetBoolean("AfterCloseSession", false);

            // In single pane the back stack is cleared, unless the result comes from Sound
            // Comfort, so the master container shows its root fragment again.
            if (_singlePane && !isFromSoundComfort)
            {
                var fragmentTransactionManager = new FragmentTransactionManager(this);
                fragmentTransactionManager.ClearBackStack();
                fragmentTransactionManager.CommitFragmentTransaction();
            }


            if (_masterFragment != null)
                _applicationUtils.InvokeMethodByReflection(_masterFragment, "OnFittingResult",
                    enumFittingClick,
                    recommendationMessage,
                    bundle
                    );


            switch (enumFittingClick)
            {
                // A new audiogram rebuilds the master and shows any recommendation message, but
                // both are skipped after the session has been closed.
                case EnumFittingOverviewClick.AudiogramNew:
                    if(!afterCloseSession)
                    {
                        InitializeFragments(bundle);
                        if (!string.IsNullOrEmpty(recommendationMessage))
                            ShowNoRecommendationAlert(recommendationMessage);
                    }
                    break;
                case EnumFittingOverviewClick.SoundProfileSelection:
                    // Worked cases: single pane from Sound Comfort with no close does not rebuild;
                    // two-pane after close rebuilds through the else branch; single pane after
                    // close does not rebuild.
                    if (!(_singlePane && isFromSoundComfort) && !afterCloseSession)
                    {
                        InitializeFragments(bundle);
                    }
                    else if(!_singlePane && afterCloseSession)
                    {
                        InitializeFragments(bundle);
                    }

                    // In two-pane mode a Speech Comfort fragment still in the manager is told to
                    // reload its cluster.
                    if (!_singlePane)
                    {
                        var fragmentTransactionManager = new FragmentTransactionManager(this);
                        var currentFragment = fragmentTransactionManager.GetCurrentFragment(EnumFittingOverviewClick.SpeechComfort.ToString());
                        if(currentFragment != null)
                            _applicationUtils.InvokeMethodByReflection(currentFragment, "HandleClusterChange");
                    }

                    break;
                // Each of these results rebuilds the master fragment from the stored customer. Any
                // result not listed in this switch rebuilds nothing.
                case EnumFittingOverviewClick.PureToneTest:
                case EnumFittingOverviewClick.PuretoneStandAlone:
                case EnumFittingOverviewClick.HIConnectionRetry:
                case EnumFittingOverviewClick.HISelection:
                case EnumFittingOverviewClick.HIConnectionConfirmation:
                case EnumFittingOverviewClick.CustomerEdit:
                case EnumFittingOverviewClick.SpeechComfortFeedback:
                    InitializeFragments(bundle);
                    break;
            }
        }

        /// <summary>
        /// This and the four methods after it pass the call to the active fragment only when it is
        /// a PureToneTestActivity. Any other fragment, or an empty container, makes the call do
        /// nothing.
        /// </summary>
        public void NavigateToNextEarOrOverview()
        {
            var fragment = SupportFragmentManager.FindFragmentById(_singlePane ? Resource.Id.trConsultMasterContainer : Resource.Id.trConsultationContainerDetail);
            if (fragment != null && fragment is PureToneTestActivity)
            {
                (fragment as PureToneTestActivity).NavigateToNextEarOrOverview();
            }
        }

        public void GoToInstrustion()
        {
            var fragment = SupportFragmentManager.FindFragmentById(_singlePane ? Resource.Id.trConsultMasterContainer : Resource.Id.trConsultationContainerDetail);
            if (fragment != null && fragment is PureToneTestActivity)
            {
                (fragment as PureToneTestActivity).GoToInstrustion();
            }
        }

        public void RequestAudioFocus()
        {
            var fragment = SupportFragmentManager.FindFragmentById(_singlePane ? Resource.Id.trConsultMasterContainer : Resource.Id.trConsultationContainerDetail);
            if (fragment != null && fragment is PureToneTestActivity)
            {
                (fragment as PureToneTestActivity).RequestAudioFocus();
            }
        }


        public void ShowPureToneBreakAlert(int msg,  DialogTypes dialogTypes)
        {
            var fragment = SupportFragmentManager.FindFragmentById(_singlePane ? Resource.Id.trConsultMasterContainer : Resource.Id.trConsultationContainerDetail);
            if (fragment != null && fragment is PureToneTestActivity)
            {
                (fragment as PureToneTestActivity).ShowPureToneBreakAlert(msg, dialogTypes);
            }
        }

        public void SetIsSkippedState()
        {
            var fragment = SupportFragmentManager.FindFragmentById(_singlePane ? Resource.Id.trConsultMasterContainer : Resource.Id.trConsultationContainerDetail);
            if (fragment != null && fragment is PureToneTestActivity)
            {
                (fragment as PureToneTestActivity).SetIsSkippedState();
            }
        }

        /// <summary>
        /// The grant results are copied into an object array for the permission manager. They are
        /// always reported as RECORD_AUDIO, whatever the requestCode was.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            var permission = new object[grantResults.Length];
            Array.Copy(grantResults, permission, grantResults.Length);
            _permissionManager.OnRequestPermissionsResult(EnumPermission.RECORD_AUDIO, permissions, permission);
        }
    }
}
