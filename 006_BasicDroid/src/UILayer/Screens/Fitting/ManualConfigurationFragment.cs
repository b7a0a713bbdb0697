/*
 * Shows the manual configuration instructions and image for one ear. It offers a button for the
 * opposite ear and a close button. The hosting activity is stored as IFittingCommunication in
 * OnAttach. OnCreateView then runs HandleActionBar, which sets _singlePane and _earSide, before
 * Initialize, which reads them, loads the customer and decides whether the next-ear button is
 * enabled, disabled or hidden. Both buttons first mark the current ear's fitting and pairing as
 * done and save the customer. Next-ear then flips the customer's current side, asks the
 * recommendation engine for a result and reports to the activity; close just finishes the
 * activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MobileFitting.Core.BusinessLayer.Configuration;
using Autofac;
using MobileFitting.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Android.Graphics;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using EnumHiCategory = MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiCategory;

namespace Basic.Droid.UILayer.Screens.Fitting
{
	public class ManualConfigurationFragment : BaseFragment
	{
        #region Private data members

        private Button _btnClose;
        private Button _btnNextEar;
        /// <summary>
        /// Loaded in Initialize and changed in place by SaveFittingFlags and
        /// SaveCustomerAndNavigate, so both button handlers work on the same instance.
        /// </summary>
        private Basic.Core.BusinessLayer.DataStructures.Customer _customer;
        private ICustomerDataManager _customerDataManager;
        private string _customerId;
        /// <summary>
        /// Set in OnAttach by casting the hosting activity, so any activity hosting this fragment
        /// must implement IFittingCommunication or the cast throws.
        /// </summary>
        private IFittingCommunication _dataPass;
        /// <summary>
        /// Set in HandleActionBar from the "EarSide" argument; every value other than Right's
        /// integer value becomes Left.
        /// </summary>
        private EnumEarSide _earSide;
        private IHiDataManager _hiDataManager;
        private ImageView _imgManualConfiguration;
        private IRecommendationEngine _recommendationEngine;
        private bool _singlePane;
        private TextView _txtInstruction1;
        private TextView _txtInstruction2;
        private TextView _txtInstruction3;
        private TextView _txtInstruction4;

        #endregion

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment framework adds the returned view to the
            // container itself.
            View v = inflater.Inflate(Resource.Layout.fitting_manual_configuration_fragment, container, false);
            // Must run before Initialize: it fills _singlePane and _earSide, which Initialize and
            // the next-ear logic read.
            HandleActionBar();
            Initialize(v);
            return v;
        }

        #region Private methods

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		private void Initialize(View view)
		{
            // Services are resolved first because the customer and audiogram lookups below use
            // them.
            ResolveContainerObjects();
            FindViewReferences(view);
            StyleViews();
            RegisterEventsToView();

		    if (!_singlePane)
		    {
		        var setViewStyle = new SetViewStyle(Activity);
                setViewStyle.SetButtonWidth(_btnClose);
                setViewStyle.SetButtonWidth(_btnNextEar);
		    }

            // Replaces the id read from the activity intent in HandleActionBar with the fragment
            // argument; a missing argument becomes an empty string.
            _customerId = Arguments.GetString("CustomerId") ?? "";
		    _customer = _customerDataManager.GetCustomer(_customerId);

            // The "next" ear is always the side opposite the one just configured.
            var nextEarSide = _earSide == EnumEarSide.Right ? EnumEarSide.Left : EnumEarSide.Right;
		    // Once the customer has reached the speech comfort feedback step, the next-ear button
		    // is disabled and hidden. Before that, it is enabled only when an audiogram exists for
		    // the other ear.
		    if (_customer.RecommendationStatus != MobileFitting.Core.BusinessLayer.RecommendationEngine.EnumRecommendation.OnSpeechComfortFeedbackScreen)
		    {
                var nextEarAudiogram = _customerDataManager.GetAudiogram(_customerId, nextEarSide);
                if (nextEarAudiogram != null)
                {
                    EnableNextEarFitting(nextEarSide);
                }
                else
                {
                    DisableNextEar(nextEarSide);
                }
            }
		    else
		    {
		        DisableNextEar(nextEarSide);
                // Gone overrides the Visible that DisableNextEar has just set, so the button takes
                // no layout space.
                _btnNextEar.Visibility = ViewStates.Gone;
            }

            SetImageBasedOnCategory();
		}

        private void SetImageBasedOnCategory()
        {
            // A missing "HiName" argument is looked up as an empty name.
            var hiName = Arguments.GetString("HiName") ?? "";
            var hiData = _hiDataManager.GetHiDataByName(hiName);
            // Category is stored as an int and compared with the enum's value; a null lookup
            // result falls through to the hat image.
            if (hiData != null && ((int) EnumHiCategory.Humanitarian == hiData.Category))
                _imgManualConfiguration.SetImageResource(Resource.Drawable.maunal_no_hat_config);
            else
                _imgManualConfiguration.SetImageResource(Resource.Drawable.maunal_hat_config);
        }

        /// <summary>
        /// Keeps the button visible and labelled with the other ear, but it cannot be clicked;
        /// colours and background are left as they are.
        /// </summary>
        private void DisableNextEar(EnumEarSide nextEarSide)
        {
            _btnNextEar.Visibility = ViewStates.Visible;
            _btnNextEar.Text = nextEarSide == EnumEarSide.Right
                ? Resources.GetString(Resource.String.button_title_right_ear)
                : Resources.GetString(Resource.String.button_title_left_ear);
            _btnNextEar.Enabled = false;
        }

        /// <summary>
        /// Labels and colours the button for the other ear, using a right- or left-shaped blue
        /// rounded background. Enabled is not set here, so the button keeps the state from the
        /// freshly inflated layout.
        /// </summary>
        private void EnableNextEarFitting(EnumEarSide nextEarSide)
        {
            _btnNextEar.Visibility = ViewStates.Visible;
            _btnNextEar.Text = nextEarSide == EnumEarSide.Right
                ? Resources.GetString(Resource.String.button_title_right_ear)
                : Resources.GetString(Resource.String.button_title_left_ear);
            _btnNextEar.SetTextColor(new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.colorWhite_FFFFFF)));
            _btnNextEar.SetBackgroundResource(nextEarSide == EnumEarSide.Right ? Resource.Drawable.blue_rounded_cornered_right: Resource.Drawable.blue_rounded_cornered) ;
         
        }

        /// <summary>
        /// Resolves the container objects.
        /// </summary>
        private void ResolveContainerObjects()
        {
            // The scope is disposed right after resolving, but the resolved instances stay
            // referenced in fields for the fragment's lifetime.
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _recommendationEngine = scope.Resolve<IRecommendationEngine>();
                _hiDataManager = scope.Resolve<IHiDataManager>();
            }
        }

        /// <summary>
        /// Finds the view references.
        /// </summary>
        /// <param name="view">The view.</param>
        private void FindViewReferences(View view)
        {
            _btnClose = view.FindViewById<Button>(Resource.Id.btnClose);
            _btnNextEar = view.FindViewById<Button>(Resource.Id.btnNextEar);
            _txtInstruction1= view.FindViewById<TextView>(Resource.Id.txtInstruction1);
            _txtInstruction2 = view.FindViewById<TextView>(Resource.Id.txtInstruction2);
            _txtInstruction3 = view.FindViewById<TextView>(Resource.Id.txtInstruction3);
            _txtInstruction4 = view.FindViewById<TextView>(Resource.Id.txtInstruction4);
            _imgManualConfiguration = view.FindViewById<ImageView>(Resource.Id.imgManualConfiguration);
          
            
        }

        /// <summary>
        /// Styles the views.
        /// </summary>
        private void StyleViews()
        {
            _btnNextEar.Typeface = FontManager.Instance.Body;
            _btnClose.Typeface = FontManager.Instance.Body;
            _txtInstruction1.Typeface = FontManager.Instance.Body;
            _txtInstruction2.Typeface = FontManager.Instance.Body;
            _txtInstruction3.Typeface = FontManager.Instance.Body;
            _txtInstruction4.Typeface = FontManager.Instance.Body;
           
            // StateListAnimator exists only from API 21; clearing it removes the pressed elevation
            // animation on the buttons.
            if ((int)Android.OS.Build.VERSION.SdkInt >= Android.OS.Build.VERSION_CODES.Lollipop)
            {
                _btnNextEar.StateListAnimator = null;
                _btnClose.StateListAnimator = null;
            }

            // Shows the button text exactly as in the string resources instead of upper-cased.
            _btnNextEar.SetAllCaps(false);
            _btnClose.SetAllCaps(false);


        }

        /// <summary>
        /// Registers the events to view.
        /// </summary>
        private void RegisterEventsToView()
        {
            _btnNextEar.Click += (sender, e) =>
            {
                // Flags are saved before navigating, so they persist even when
                // SaveCustomerAndNavigate returns early on an Awaiting status.
                SaveFittingFlags();
                SaveCustomerAndNavigate();
            };

            _btnClose.Click += (sender, e) =>
            {
                SaveFittingFlags();
                Activity.Finish();
            };
        }

        /// <summary>
        /// Marks fitting and pairing done together for the ear this screen was opened for
        /// (_earSide), then saves the customer.
        /// </summary>
        private void SaveFittingFlags()
        {
            if (_earSide == EnumEarSide.Right)
            {
              _customer.IsRightEarFittingDone = true;
              _customer.IsRightEarPairingDone = true;
            }
            else
            {
                _customer.IsLeftEarFittingDone = true;
                _customer.IsLeftEarPairingDone = true;
            }
            _customerDataManager.SaveCustomer(_customer, false);
        }

        private void SaveCustomerAndNavigate()
        {
          

            var recommendationMessage = "";
            // Flips the customer's stored current side, not _earSide, so the recommendation below
            // runs for the other ear.
            _customer.CurrentEarSide = _customer.CurrentEarSide == EnumEarSide.Left ? EnumEarSide.Right : EnumEarSide.Left;

            if (_customer.IsAudiogramExists)
            {
                var status = _recommendationEngine.Recommend(_customer.CustomerId, _customer.CurrentEarSide);

                // Awaiting undoes the flip and returns without saving the status or calling the
                // activity, so the user stays on this screen.
                if (status.Status == MobileFitting.Core.BusinessLayer.RecommendationEngine.EnumAcknowledge.Awaiting)
                {
                    _customer.CurrentEarSide = _customer.CurrentEarSide == EnumEarSide.Left ? EnumEarSide.Right : EnumEarSide.Left;
                    return;
                }
                if (status.Status != MobileFitting.Core.BusinessLayer.RecommendationEngine.EnumAcknowledge.Success)
                {
                    // The status code is used as a string resource name. GetIdentifier returns 0
                    // when no such resource exists, and then the message stays empty.
                    var stringId = Resources.GetIdentifier(status.StatusCode, "string", Activity.PackageName);
                    if (stringId != 0)
                        recommendationMessage = Resources.GetString(stringId);
                }
            }
          // Saving this status makes a later Initialize for this customer hide the next-ear
          // button.
          _customer.RecommendationStatus = MobileFitting.Core.BusinessLayer.RecommendationEngine.EnumRecommendation.OnSpeechComfortFeedbackScreen;
          _customerDataManager.SaveCustomer(_customer, false);
          // The message may be empty, for a success or for an unknown status code.
          _dataPass.OnFittingResult(EnumFittingOverviewClick.SpeechComfortFeedback, recommendationMessage, null);

         
        }

        #endregion

        #region Class overridden methods

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            _dataPass = (IFittingCommunication)Activity;
        }

        #endregion

      
        public void HandleActionBar()
        {
            _singlePane = MFApplication.AppInstance.SinglePane;
            // Initialize later overwrites this with the "CustomerId" fragment argument.
            _customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
            // A missing argument reads as 0 and is mapped by the same comparison.
            int earSideValue = Arguments.GetInt("EarSide", 0);
            _earSide = earSideValue == (int)EnumEarSide.Right ? EnumEarSide.Right : EnumEarSide.Left;
            int imageResource = _earSide == EnumEarSide.Right
                ? Resource.Drawable.right_small
                : Resource.Drawable.left_small;
            var title = "";
            title = GetString(Resource.String.warning1_view_title);

            // Single pane shows a back icon on the left; two-pane passes -1 and true for the left
            // icon and the following flag.
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity) Activity).InitializeActionBar(title,
                    Resource.Drawable.icon_back, imageResource, false, null, true);
            }
            else
            {
                ((BaseFragmentActivity) Activity)
                    .InitializeActionBar(title, -1,
                        imageResource, true, null, true);

            }

        }
        /// <summary>
        /// Handles the action bar events.
        /// </summary>
        /// <param name="actionBarButtonClicks">The action bar button clicks.</param>
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // Both the Left and LeftDetail action bar buttons lead back through the hosting
            // activity.
            if (actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.Left || actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.LeftDetail)
                _dataPass.OnBackClick();
        }
	}
}
