/*
 * Lists hearing instruments for one ear and sends the choice either to coupling selection or
 * straight to a recommendation. After OnAttach stores the host as IFittingCommunication,
 * OnCreateView resolves services, sets the ear side from the arguments, loads the customer's
 * audiogram and fills the list. The list shows the engine's recommended instruments. It shows
 * every enabled tailored instrument of the configured brand instead when the show-all switch is on
 * or no audiogram exists, and toggling the switch rebuilds it. A tap opens mold selection only
 * when configuration and device type call for one, passing ear side and current coupling in a
 * bundle; otherwise it recommends with an undefined mold and reports the status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AActivity = Android.App.Activity;
using Autofac;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Foundation.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Basic.Droid.ApplicationLayer.Managers;
using MobileFitting.Core.BusinessLayer.Configuration;
using String = Java.Lang.String;
using MobileFitting.Core.BusinessLayer.DataStructures.Recommendation;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;

namespace Basic.Droid.UILayer
{
    public class HISelectionActivity : BaseFragment
    {
        private Audiogram _audiogram;
        private IConfigurationManager _configurationManager;
        private string _currentMold;
        private ICustomerDataManager _customerDataManager;
        private string _customerId;
        private IFittingCommunication _dataPass;
        private EnumEarSide _earSide;
        private IHiBrandNameConverter _hiBrandNameConverter;
        private IHiDataManager _hiDataManager;
        private List<string> _hiList;
        private HISelectionListAdapter _hiSelectionListAdapter;
        private LinearLayout _layoutHISelection;
        private ListView _listHISelection;
        private IRecommendationEngine _recommendationEngine;
        private bool _singlePane;
        private bool _isAudiogramExists;
        private TextView _txtHISelectionHeadLine, _txtShowAllHiSwitch;
        private Switch _showAllHiSwitch;
        /// <summary>
        /// Instrument name taken from the CurrentHI argument and handed to the adapter as the
        /// current one.
        /// </summary>
        private string _hiCurrent = string.Empty;
        /// <summary>
        /// Set by PopulateHIList from the engine, and returned as the same object by
        /// GetDisplayedHiList in recommended-only mode.
        /// </summary>
        private IList<string> _hiRecommended = new List<string>();
        private string _hiSelected = string.Empty;

        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _hiDataManager = scope.Resolve<IHiDataManager>();
                _recommendationEngine = scope.Resolve<IRecommendationEngine>();
                _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.HISelectionLayout, container, false);
            _singlePane = MFApplication.AppInstance.SinglePane;

            // HandleActionBar must run before Initialize, because it sets _earSide, which the
            // audiogram lookup, the list and the click handling all read.
            ResolveContainerObjects();
            HandleActionBar();
            Initialize(view);

            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // This runs before OnCreateView. The cast throws InvalidCastException if the host
            // activity does not implement IFittingCommunication.
            _dataPass = (IFittingCommunication) Activity;
        }

        public void HandleActionBar()
        {
            // Only the integer value of EnumEarSide.Right selects the right ear; a missing
            // argument or any other value gives the left ear.
            var momentaneousEarSide = Arguments.GetInt("EarSide", (int)EnumEarSide.Left);
            
            if (momentaneousEarSide == (int)EnumEarSide.Right)
            {
                _earSide = EnumEarSide.RightEar;
            }
            else
            {
                _earSide = EnumEarSide.LeftEar;
            }

            var iconId = _earSide == EnumEarSide.RightEar
                ? Resource.Drawable.Action_bar_icon_right
                : Resource.Drawable.Action_bar_icon_left;

            if (_singlePane)
            {
                ((BaseFragmentActivity) Activity).InitializeActionBar(GetString(Resource.String.HiSelection),
                    Resource.Drawable.iconBackButton, iconId, false);
            }
            else
            {
                ((BaseFragmentActivity) Activity).InitializeActionBar(GetString(Resource.String.HiSelection),
                    Resource.Drawable.iconBackButton, iconId, true);
            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // The right button and the left-detail button both navigate back; other buttons are
            // ignored.
            if (actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.Right ||
                actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.LeftDetail)
            {
                _dataPass.OnBackClick();
            }
        }

        private void Initialize(View view)
        {
            // A missing customer id becomes an empty string, which later makes OnHiItemClicked
            // return early.
            _customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
            _isAudiogramExists = Arguments.GetBoolean("IsAudiogramExists", false);
            _hiCurrent = Arguments.GetString("CurrentHI", "");
            _currentMold = Arguments.GetString("CurrentMold", "");
            
            FindViewReferences(view);
            StyleViews();
            RegisterEventsToView();

            // Without an audiogram the headline and the show-all controls are hidden, and
            // GetDisplayedHiList then takes the full tailored list regardless of the switch.
            if (!_isAudiogramExists)
            {
                _txtHISelectionHeadLine.Visibility = ViewStates.Gone;
                _txtShowAllHiSwitch.Visibility = ViewStates.Gone;
                _showAllHiSwitch.Visibility = ViewStates.Gone;
            }

            // The audiogram is fetched after _earSide is set and before PopulateHIList, which
            // hands it to the adapter.
            _audiogram = _customerDataManager.GetAudiogram(_customerId, _earSide);
            
            PopulateHIList();

            if (!_singlePane)
            {
                UiManipulationsForTab();
            }
        }

        private void FindViewReferences(View view)
        {
            _listHISelection = view.FindViewById<ListView>(Resource.Id.listHISelection);
            _txtHISelectionHeadLine = view.FindViewById<TextView>(Resource.Id.txtHISelectionHeadLine);
            _layoutHISelection = view.FindViewById<LinearLayout>(Resource.Id.layoutHISelection);
            _txtShowAllHiSwitch = view.FindViewById<TextView>(Resource.Id.txtShowAllHiSwitch);
            _showAllHiSwitch = view.FindViewById<Switch>(Resource.Id.showAllHiSwitch);
            // Each click rebuilds the list from the switch's current Checked state.
            _showAllHiSwitch.Click += _showAllHiSwitch_Click;
        }

        private void _showAllHiSwitch_Click(object sender, EventArgs e)
        {
            PopulateHIList();
        }

        private void StyleViews()
        {
            _txtHISelectionHeadLine.Typeface = FontManager.Instance.Body;
            _showAllHiSwitch.Typeface = FontManager.Instance.Body;
            _txtShowAllHiSwitch.Typeface = FontManager.Instance.Body;
        }


        private void RegisterEventsToView()
        {
            // Item click 
            _listHISelection.ItemClick += (sender, e) =>
            {
                var hiName = _hiSelectionListAdapter.GetItem(e.Position);
                _hiSelected = hiName;
                OnHiItemClicked(hiName);
            };

          
        }

        private void OnHiItemClicked(string hiName)
        {
            // Without a customer id a tap does nothing: the adapter is not updated and no
            // navigation or recommendation happens.
            if (string.IsNullOrEmpty(_customerId))
                return;

            // Marks the tapped instrument in the adapter before either branch below runs.
            _hiSelectionListAdapter.UpdateCurrenthiName(hiName);

            var type = _hiDataManager.GetDeviceType(_hiBrandNameConverter.ConvertEnumToString(_configurationManager.GetHiBrand()), hiName);

            var productGroup = _hiDataManager.GetProductGroup(_hiBrandNameConverter.ConvertEnumToString(_configurationManager.GetHiBrand()), hiName);

            // && binds tighter than ||, so mold selection opens in two cases. One is when molds
            // are used and the type is neither ITC nor CIC, compared case-insensitively. The other
            // is when molds are not used and the product group is VarioSwift. Example: with molds
            // used and type CIC, both halves are false, so the else branch recommends directly
            // with EnumMold.Undefined.
            if (_configurationManager.GetIsMoldsUsed()
                && !type.ToLower().Equals(RecommendationEngine.TypeITC.ToLower())
                && !type.ToLower().Equals(RecommendationEngine.TypeCIC.ToLower()) 
                || !_configurationManager.GetIsMoldsUsed()
                && productGroup == EnumProductGroup.VarioSwift.ToString())
            {
                var bundle = new Bundle();
                bundle.PutString("HiName", hiName);
                bundle.PutInt("EarSide", (int) _earSide);
                bundle.PutBoolean("IsAudiogramExists", _isAudiogramExists);

                // The saved mold becomes the current coupling only when the saved recommendation
                // is for this same instrument; otherwise, or when none is saved, EnumMold.None is
                // passed.
                var recommendation = _customerDataManager.GetRecommendation(_customerId, _earSide);

                if (recommendation == null || !recommendation.HiName.Equals(hiName))
                {
                    bundle.PutInt("CouplingCurrent", (int) EnumMold.None);
                }
                else
                {
                    bundle.PutInt("CouplingCurrent", (int) recommendation.Mold);
                }

                _dataPass.OnFittingClick(EnumFittingOverviewClick.CouplingSelection, true, bundle);
            }
            else
            {
                var recStatus = _recommendationEngine.Recommend(_customerId, _earSide, hiName, EnumMold.Undefined);
                _dataPass.OnFittingResult(EnumFittingOverviewClick.HISelection, recStatus.Status.ToString());
            }
        }

        private void PopulateHIList()
        {
            var recommendation = _customerDataManager.GetRecommendation(_customerId, _earSide);

            // Any exception while building the list is caught and ignored. The list then keeps
            // whatever adapter it had before, or none.
            try
            {
                // get the recommendedHiName
                _hiRecommended = _recommendationEngine.RecommendationHiName(_customerId, _earSide);
                // clone the to-be displayed-hi list

                var displayedHiList = GetDisplayedHiList();

                // An empty result sets the adapter to null instead of showing an empty adapter.
                if (displayedHiList.Count > 0)
                {
                    // ToList makes a copy, so the adapter does not hold the same list object as
                    // _hiRecommended.
                    _hiList = displayedHiList.ToList();
                    _hiSelectionListAdapter = new HISelectionListAdapter(Activity, _hiList, _earSide, _hiCurrent, _hiRecommended, _isAudiogramExists, _audiogram);
                }
                else
                {
                    _hiSelectionListAdapter = null;
                }

                _listHISelection.Adapter = _hiSelectionListAdapter;
            }
            catch (Exception)
            {
            }
        }

        private IList<string> GetDisplayedHiList()
        {
            IList<string> displayedHiList = new List<string>();

            // Show-all mode, or any case without an audiogram, takes the brand's tailored names.
            // It keeps only those whose dictionary value is true, in the dictionary's enumeration
            // order.
            if (_showAllHiSwitch.Checked || !_isAudiogramExists)
            {
                var tailoredHiDictionary =
                    _hiDataManager.GetTailoredHiNames(
                        _hiBrandNameConverter.ConvertEnumToString(_configurationManager.GetHiBrand()));
                foreach (var item in tailoredHiDictionary)
                {
                    if (item.Value)
                        displayedHiList.Add(item.Key);
                }
            }
            else
                displayedHiList = _hiRecommended;

            return displayedHiList;
        }

        /// <summary>
        /// Opens the more-information screen for one instrument, passing its name under
        /// SupportedHI.
        /// </summary>
        public void ShowHIMoreInformation(string hiName)
        {
            var bundle = new Bundle();
            bundle.PutString("SupportedHI", hiName);

            _dataPass.OnFittingClick(EnumFittingOverviewClick.HIMoreInformation, true, bundle);
        }

        private void UiManipulationsForTab()
        {
            // The list's params object, with the full left margin set, is assigned to
            // _layoutHISelection, so both views then refer to that same params instance.
            var layoutParamsHisList = (LinearLayout.LayoutParams) _listHISelection.LayoutParameters;
            layoutParamsHisList.LeftMargin = (int) Resources.GetDimension(Resource.Dimension.MarginFullLeft);
            _layoutHISelection.LayoutParameters = layoutParamsHisList;
        }
    }
}
