/*
 * Runs the first-run setup flow as a series of fragments in one container, choosing a tablet or
 * phone layout at creation. OnCreate resolves services, wires the shared action bar and shows the
 * screen named by the "InitialState" intent extra. Later screens call GoToNextInitialScreen and
 * OnBackClick through IInitialStartupCommunication to move forward or back. Action bar clicks and
 * the back key are first offered to the current fragment's HandleActionBarEvents method by name,
 * and otherwise pop the back stack. Reaching the Customer step starts the customer activity and
 * closes this one.
 */
using Android;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Autofac;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Screens.InitialStartup;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Permission;
using MobileFitting.Droid.ApplicationLayer.Managers;
using System;
using System.Linq;
using static Basic.Droid.UILayer.BaseFragmentActivity;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Handling orientation, screen size and font scale changes itself keeps the activity and its
    /// fragment back stack from being recreated on rotation; SingleTask keeps a single instance in
    /// its task.
    /// </summary>
    [Activity(Theme = "@style/ActionBarTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.FontScale, LaunchMode = LaunchMode.SingleTask)]
    public class BaseInitialStartupActivity : BaseFragmentActivity, IInitialStartupCommunication
    {
        #region Variable declarations

        /// <summary>
        /// Copied from the application at creation; true picks the phone layout, false the tablet
        /// layout.
        /// </summary>
        bool _singlePane;
        ApplicationUtils _applicationUtils;
        IPermissionManager _permissionManager;
        View _toolbarView;
        #endregion

        #region Helper methods

        void ResolveContainerObjects()
        {
            // The services are resolved inside a lifetime scope that is disposed right away, and
            // the resolved instances are kept in fields for the activity's lifetime.
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _permissionManager = scope.Resolve<IPermissionManager>();
            }
        }
        #endregion

        #region Activity life cycle methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            _singlePane = MFApplication.AppInstance.SinglePane;

            base.OnCreate(savedInstanceState);

            // Both layouts use the same toolbar id and the same fragment container id; only the
            // flag passed to SetActionBar differs.
            if (!_singlePane)
            {
                SetContentView(Resource.Layout.activity_initialstartup_tab);
                _toolbarView = FindViewById<View>(Resource.Id.customerbar_layout_including);
                SetActionBar(_toolbarView, false);
            }
            else
            {
                SetContentView(Resource.Layout.activity_initialstartup);
                _toolbarView = FindViewById<View>(Resource.Id.customerbar_layout_including);
                SetActionBar(_toolbarView, true);
            }

            // Services are resolved before the click handler and the first screen are set up,
            // because the handler and OnBackPressed both read _applicationUtils.
            ResolveContainerObjects();
            HandleActionBarEvents();
            PopulateFragments();
        }

        void PopulateFragments()
        {
            // A missing extra yields 0, which is cast to whatever enum member has that value.
            EnumInitialStartup initialState = (EnumInitialStartup)Intent.GetIntExtra("InitialState", 0);

            GoToNextInitialScreen(initialState, true);
        }

        /// <summary>
        /// Each case decides whether the new screen is added on top of the back stack or replaces
        /// the container after clearing it. The incoming add argument is overwritten before the
        /// switch and does not affect the outcome. Example: AppInfo replaces everything with tag
        /// "AppInfo", and a following MoreInfo is added with tag "MoreInfo", so Back pops it and
        /// returns to AppInfo.
        /// </summary>
        public void GoToNextInitialScreen(EnumInitialStartup initialStartup, bool add = false, Bundle bundle = null)
        {
            FragmentTransactionManager fragmentTransactionManager = new FragmentTransactionManager(this, Resource.Id.initialstartup_fragment_container);
            Android.Support.V4.App.Fragment fragment = new Android.Support.V4.App.Fragment();
            // The enum member name serves as both the fragment tag and the back stack entry name.
            string backStackTag = initialStartup.ToString();
            add = true;
            switch (initialStartup)
            {
                case EnumInitialStartup.AppInfo:
                    add = false;
                    fragment = new AppInfoActivity();
                    break;
                case EnumInitialStartup.MoreInfo:
                    add = true;
                    fragment = new ImportantInfoActivity();
                    break;
                case EnumInitialStartup.TermsAndConditions:
                    add = true;
                    // The caller's bundle is only marked when one is passed; with null the
                    // fragment gets no arguments.
                    if (bundle != null)
                        bundle.PutBoolean("FromInitial", true);
                    fragment = new ImprintFragment();
                    break;
                case EnumInitialStartup.Country:
                    add = false;
                    // Like HiList and SingleSignOn below, this screen always gets a fresh bundle
                    // flagged as opened from the initial flow, replacing any bundle the caller
                    // passed.
                    bundle = new Bundle();
                    bundle.PutBoolean("FromInitial", true);
                    fragment = new CountryFragment();
                    break;
                case EnumInitialStartup.Legitimation:
                    add = false;
                    fragment = new LegitimationActivity();
                    break;
                case EnumInitialStartup.NeedAccessCode:
                    add = true;
                    fragment = new LegitimationMailClientActivity();
                    break;
                case EnumInitialStartup.LegitimationFeedbackPositive:
                    add = false;
                    fragment = new LegitimationFeedbackPositiveActivity();
                    break;
                case EnumInitialStartup.LegitimationFeedbackNegative:
                    add = false;
                    fragment = new LegitimationFeedbackNegativeActivity();
                    break;
                case EnumInitialStartup.CustomMolds:
                    add = false;
                    fragment = new CustomMoldsActivity();
                    break;
                case EnumInitialStartup.Brand:
                    add = false;
                    fragment = new BrandSelectionActivity();
                    break;
                case EnumInitialStartup.HiList:
                    add = false;
                    bundle = new Bundle();
                    bundle.PutBoolean("FromInitial", true);
                    fragment = new HiListTailoringFragment();                    
                    break;
                case EnumInitialStartup.SingleSignOn:
                    add = false;
                    bundle = new Bundle();
                    bundle.PutBoolean("FromInitial", true);
                    fragment = new SingleSignOnFragment();
                    break;
                case EnumInitialStartup.CloudOptIn:
                    add = false;
                    fragment = new CloudOptInScreen();
                    break;
                case EnumInitialStartup.ConsultantLoginPinSetup:
                    add = false;
                    fragment = new ConsultantLoginPinSetupFragment();
                    break;
                case EnumInitialStartup.ConsultantLogin:
                    add = false;
                    fragment = new ConsultantLoginFragment();
                    break;
                case EnumInitialStartup.Customer:
                    // Starts the customer activity and finishes this one; no fragment is created
                    // for this case.
                    StartCustomerActivity();
                    break;
            }

            if (add)
            {
                fragmentTransactionManager.AddFragmentToMaster(fragment, bundle, backStackTag, false);
                fragmentTransactionManager.AddToFragmentBackStack(backStackTag);
            }
            else
            {
                // Clearing first makes the replaced screen the root, so Back from it leaves the
                // activity instead of returning to earlier setup steps.
                fragmentTransactionManager.ClearBackStack();
                fragmentTransactionManager.ReplaceFragmentToMaster(fragment, bundle, backStackTag);
            }

            fragmentTransactionManager.CommitFragmentTransaction();
        }

        /// <summary>
        /// Called from fragments' Left-button handling. The base back handling pops the top back
        /// stack entry, or closes the activity when none remain. The fragment now in the container
        /// then gets its HandleActionBar method called by name so it restores its own title and
        /// buttons.
        /// </summary>
        public void OnBackClick()
        {
            base.OnBackPressed();
            if (SupportFragmentManager.BackStackEntryCount >= 0)
            {
                Android.Support.V4.App.Fragment fragment = SupportFragmentManager.FindFragmentById(Resource.Id.initialstartup_fragment_container);
                _applicationUtils.InvokeMethodByReflection(fragment, "HandleActionBar");
            }            
        }

        /// <summary>
        /// The current fragment gets the first chance to consume Back through its
        /// HandleActionBarEvents method with the Left button. Only an unhandled result falls
        /// through to OnBackClick; with no fragment in the container, Back does nothing.
        /// </summary>
        public override void OnBackPressed()
        {
            Android.Support.V4.App.Fragment fragment = SupportFragmentManager.FindFragmentById(Resource.Id.initialstartup_fragment_container);
            if (fragment != null)
            {
                bool isClickHandled = _applicationUtils.InvokeMethodByReflection(fragment, "HandleActionBarEvents", ActionBarButtonClicks.Left);
                if (!isClickHandled)
                {
                    OnBackClick();
                }
            }                
        }

        void HandleActionBarEvents()
        {
            // Every action bar button is forwarded to the current fragment. An unhandled Left
            // click is treated as the back key, which offers Left to the fragment once more before
            // popping.
            OnActionBarButtonClicked += (ActionBarButtonClicks actionBarButtonClicks) => {
                Android.Support.V4.App.Fragment fragment = SupportFragmentManager.FindFragmentById(Resource.Id.initialstartup_fragment_container);
                bool isClickHandled = _applicationUtils.InvokeMethodByReflection(fragment, "HandleActionBarEvents", actionBarButtonClicks);
                if (actionBarButtonClicks == ActionBarButtonClicks.Left && !isClickHandled)
                {
                    OnBackPressed();
                }
            };
            RegisterActionBarEvents();
        }
        #endregion

        #region Navigation Flow

        public void StartCustomerActivity()
        {
            // Finishing removes the setup flow, so Back from the customer screen does not return
            // to it.
            StartActivity(typeof(BaseCustomerActivity));
            Finish();
        }

        #endregion

        #region Permission methods

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // The permission manager takes object[], so the Permission enum values are copied into
            // a boxed array first.
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            object[] grantResultsObject = new object[grantResults.Length];
            Array.Copy(grantResults, grantResultsObject, grantResults.Length);
            // Only the first requested permission selects the route. An empty array gives null and
            // matches neither branch, so the result is dropped.
            if (permissions.FirstOrDefault() == Manifest.Permission.ReadPhoneState)
            {
                _permissionManager.OnRequestPermissionsResult(EnumPermission.ReadPhonestate, permissions, grantResultsObject);
            }
            else if (permissions.FirstOrDefault() == Manifest.Permission.GetAccounts)
            {
                _permissionManager.OnRequestPermissionsResult(EnumPermission.AccountManager, permissions, grantResultsObject);
            }
        }
        #endregion
    }
}
