/*
 * Shows the fitting setup steps for one customer and hands each step off to the host activity.
 * OnAttach casts the host to IFittingCommunication. OnCreateView then inflates the layout,
 * resolves the customer data manager and runs Initialize. Initialize loads the customer by the
 * intent's id and selects either the pure-tone step or the enter-audiogram step, depending on
 * whether an audiogram exists. In dual-pane mode it asks the host to open that step at once. The
 * host reports back through OnFittingResult, which records the audiogram recommendation on the
 * stored customer.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Foundation.Core.BusinessLayer.Configuration;
using Java.Lang;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using System;
using System.Threading.Tasks;
using EnumEarSide = Foundation.Core.BusinessLayer.Configuration.EnumEarSide;
using Object = Java.Lang.Object;
using Task = System.Threading.Tasks.Task;

namespace Basic.Droid.UILayer
{
    public class FittingFragment : BaseFragment
    {
        #region Variables

        /// <summary>
        /// Loaded in Initialize, then fetched again in OnFittingResult before it is changed and
        /// saved.
        /// </summary>
        private Customer _customer;
        private ICustomerDataManager _customerDataManager;
        /// <summary>
        /// Comes from the intent extra, or is empty when that extra is missing; OnFittingResult
        /// uses it again for its lookup.
        /// </summary>
        private string _customerId;
        private string _customerName;
        /// <summary>
        /// The host activity, set in OnAttach; every step click and customer-edit request goes
        /// through it.
        /// </summary>
        private IFittingCommunication _dataPass;
        private bool _isAudiogramExists;
        private LinearLayout _layoutEnterAudiogram;
        private LinearLayout _layoutPuretone;
        /// <summary>
        /// Copied from the application instance in Initialize; it decides the action bar icons and
        /// whether a step opens without a tap.
        /// </summary>
        private bool _singlePane;
        private TextView _txtEnterAudiogram;
        private TextView _txtSelectHearingSystem;
        private TextView _txtPureTone;
        private TextView _txtFitCoupling;
        private TextView _txtAssembleHearingSystem;
        private TextView _txtConnectHearingSystem;
        private TextView _txtSelectComfortProfile;
        private TextView _txtTestSpeechComfort;

        #endregion Variables

        #region Methods

        private void ResolveContainerObjects()
        {
            // The scope is disposed on leaving the block, but the resolved manager stays in the
            // field for the fragment's lifetime.
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
            }
        }

        #region Fragment Methods

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var fragment = inflater.Inflate(Resource.Layout.FittingSetupLayout, container, false);

            // Must run before Initialize, because Initialize calls GetCustomer on the resolved
            // manager.
            ResolveContainerObjects();

            Initialize(fragment);
            // Runs after Initialize so that _singlePane has been read; before that it would still
            // be false and pick the back-arrow icon.
            HandleActionBar();

            return fragment;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // The cast throws InvalidCastException if the host activity does not implement
            // IFittingCommunication.
            _dataPass = (IFittingCommunication)Activity;
        }

        #endregion Fragment Methods

        public void HandleActionBar()
        {
            _customerName = Activity.Intent.GetStringExtra("CustomerName");

            ((BaseFragmentActivity)Activity).ShowActionBar();

            // Single pane shows a home icon on the left and dual pane a back arrow; the right icon
            // is the edit-user icon in both.
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(_customerName, Resource.Drawable.ic_home_med, Resource.Drawable.ic_edit_user_med);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(_customerName, Resource.Drawable.ic_arrow_keyboard_left_med, Resource.Drawable.ic_edit_user_med);
            }
        }

        /// <summary>
        /// Called by the host for action bar taps: Left closes the whole activity, Right asks the
        /// host for customer editing, and other values do nothing.
        /// </summary>
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Left:

                    Activity.Finish();
                    break;

                case BaseFragmentActivity.ActionBarButtonClicks.Right:

                    _dataPass.OnFittingClick(EnumFittingOverviewClick.CustomerEdit, false);

                    break;
            }
        }

        private void Initialize(View view)
        {
            _customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";

            _customer = _customerDataManager.GetCustomer(_customerId);
            // This flag alone decides which step starts selected.
            _isAudiogramExists = _customer.IsAudiogramExists;

            _singlePane = MFApplication.AppInstance.SinglePane;

            FindViewReferences(view);
            StyleViews();
            RegisterEventsToView();

            // With no audiogram the pure-tone layout replaces the audiogram layout; in dual pane
            // the pure-tone instructions open straight away.
            if (!_isAudiogramExists)
            {
                _txtPureTone.Selected = true;

                ShowPureToneViews();

                if (!_singlePane)
                {
                    NavigateToPureTone();
                }
            }
            else
            {
                // With an audiogram the enter-audiogram step is selected, and in dual pane the
                // host is asked to open audiogram entry.
                _txtEnterAudiogram.Selected = true;

                if (!_singlePane)
                {
                    _dataPass.OnFittingClick(EnumFittingOverviewClick.AudiogramNew, false);
                }
            }
        }

        private void FindViewReferences(View view)
        {
            _layoutEnterAudiogram = view.FindViewById<LinearLayout>(Resource.Id.layoutEnterAudiogram);
            _layoutPuretone = view.FindViewById<LinearLayout>(Resource.Id.layoutPuretone);
            _txtEnterAudiogram = view.FindViewById<TextView>(Resource.Id.txtEnterAudiogram);
            _txtSelectHearingSystem = view.FindViewById<TextView>(Resource.Id.txtSelectHearingSystem);
            _txtPureTone = view.FindViewById<TextView>(Resource.Id.txtPureTone);
            _txtFitCoupling = view.FindViewById<TextView>(Resource.Id.txtFitCoupling);
            _txtAssembleHearingSystem = view.FindViewById<TextView>(Resource.Id.txtAssembleHearingSystem);
            _txtConnectHearingSystem = view.FindViewById<TextView>(Resource.Id.txtConnectHearingSystem);
            _txtSelectComfortProfile = view.FindViewById<TextView>(Resource.Id.txtSelectComfortProfile);
            _txtTestSpeechComfort = view.FindViewById<TextView>(Resource.Id.txtTestSpeechComfort);
        }

        private void StyleViews()
        {
            _txtEnterAudiogram.Typeface = FontManager.Instance.Body;
            _txtSelectHearingSystem.Typeface = FontManager.Instance.Body;
            _txtPureTone.Typeface = FontManager.Instance.Body;
            _txtFitCoupling.Typeface = FontManager.Instance.Body;
            _txtAssembleHearingSystem.Typeface = FontManager.Instance.Body;
            _txtConnectHearingSystem.Typeface = FontManager.Instance.Body;
            _txtSelectComfortProfile.Typeface = FontManager.Instance.Body;
            _txtTestSpeechComfort.Typeface = FontManager.Instance.Body;
        }

        /// <summary>
        /// Only the enter-audiogram and pure-tone labels get click handlers; the other step labels
        /// are styled but do not respond here.
        /// </summary>
        private void RegisterEventsToView()
        {
            _txtEnterAudiogram.Click += (sender, e) => { _dataPass.OnFittingClick(EnumFittingOverviewClick.AudiogramNew, false); };
            _txtPureTone.Click += (sender, e) => { NavigateToPureTone(); };
        }

        private void ShowPureToneViews()
        {
            _layoutEnterAudiogram.Visibility = ViewStates.Gone;

            _txtPureTone.Enabled = true;
            // Left padding comes from the spBtnPadding dimension and right padding is a fixed 10
            // pixels.
            _txtPureTone.SetPadding((int)Resources.GetDimension(Resource.Dimension.spBtnPadding), 0, 10, 0);

            _layoutPuretone.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Pure-tone instructions always start on the right ear; the "EarSide" int key is the one
        /// FittingInformationActivity reads from its arguments.
        /// </summary>
        private void NavigateToPureTone()
        {
            var validationBundle = new Bundle();
            validationBundle.PutInt("EarSide", (int)EnumEarSide.Right);
            _dataPass.OnFittingClick(EnumFittingOverviewClick.PureToneInst, false, validationBundle);
        }

        #endregion Methods

        #region Communicators

        /// <summary>
        /// Acts only on AudiogramNew; the message and bundle are ignored. The customer is loaded
        /// again before the status is set, so the save writes over the stored record rather than
        /// the copy from Initialize.
        /// </summary>
        public void OnFittingResult(EnumFittingOverviewClick enumFittingClick, string recommendtaionMessage = "", Bundle bundle = null)
        {
            if (enumFittingClick == EnumFittingOverviewClick.AudiogramNew)
            {
                _customer = _customerDataManager.GetCustomer(_customerId);

                _customer.RecommendationStatus = EnumRecommendation.Audiogram;
                _customerDataManager.SaveCustomer(_customer, false);
            }
        }

        #endregion Communicators
    }
}
