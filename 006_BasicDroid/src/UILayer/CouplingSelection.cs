/*
 * Shows the ear-mold (coupling) choices for one ear and hearing instrument, and turns a tap on one
 * of them into a recommendation. OnAttach stores the host activity as the IFittingCommunication
 * callback. OnCreateView then resolves services from the Autofac container, sets the action bar
 * and ear side, and builds the list. The adapter gets the coupling types the data manager returns
 * for the configured brand and the instrument named in the fragment arguments, along with the
 * current and recommended mold. Tapping an item parses its text as an EnumMold, runs the
 * recommendation engine and reports the resulting status to the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Autofac;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Foundation.Core.BusinessLayer.Configuration;
using Java.Lang;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Basic.Droid.ApplicationLayer.Managers;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using Math = Java.Lang.Math;
using Exception = System.Exception;
using Enum = System.Enum;

namespace Basic.Droid.UILayer
{
    public class CouplingSelectionActivity : BaseFragment
    {
        private IConfigurationManager _configurationManager;
        private List<string> _couplingList;
        private CouplingSelectionListAdapter _couplingSelectionListAdapter;
        private string _customerId;
        private IFittingCommunication _dataPass;
        private EnumEarSide _earSide;
        private IHiDataManager _hiDataManager;
        private bool _isAudiogramExists;
        private ListView _listCouplingSelection;
        private IRecommendationEngine _recommendationEngine;
        private bool _singlePane;
        private TextView _txtCouplingSelectionHeadLine;
        private IHiBrandNameConverter _hiBrandNameConverter;

        private void ResolveContainerObjects()
        {
            // Services are resolved each time the view is created and kept in fields after the
            // scope ends.
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _recommendationEngine = scope.Resolve<IRecommendationEngine>();
                _hiDataManager = scope.Resolve<IHiDataManager>();
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.CouplingSelectionLayout, container, false);
            // This is read before HandleActionBar and Initialize, because both branch on pane
            // mode.
            _singlePane = MFApplication.AppInstance.SinglePane;

            // Order matters: services must exist before Initialize uses them, and HandleActionBar
            // sets _earSide, which list population and the recommendation calls read.
            ResolveContainerObjects();
            HandleActionBar();
            Initialize(view);

            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // This runs before OnCreateView in the fragment lifecycle. The cast throws
            // InvalidCastException if the host activity does not implement IFittingCommunication.
            _dataPass = (IFittingCommunication) Activity;
        }

        public void HandleActionBar()
        {
            // Only the integer value of EnumEarSide.Right selects the right ear; a missing
            // argument or any other value falls back to the left ear.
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

            // Title, back icon and ear icon are the same in both modes; only the final flag passed
            // to InitializeActionBar differs.
            if (_singlePane)
            {
                ((BaseFragmentActivity) Activity).InitializeActionBar(GetString(Resource.String.FittingSummaryMold),
                    Resource.Drawable.iconBackButton, iconId, false);
            }
            else
            {
                ((BaseFragmentActivity) Activity).InitializeActionBar(GetString(Resource.String.FittingSummaryMold),
                    Resource.Drawable.iconBackButton, iconId, true);
            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // Both the right button and the left-detail button act as back navigation; any other
            // button is ignored.
            if (actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.Right ||
                actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.LeftDetail)
            {
                _dataPass.OnBackClick();
            }
        }

        private void Initialize(View view)
        {
            // A missing customer id becomes an empty string rather than null before it is passed
            // to the recommendation engine.
            _customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
            _isAudiogramExists = Arguments.GetBoolean("IsAudiogramExists", false);
            FindViewReferences(view);
            RegisterEventsToView();
            StyleViews();
            PopulateCouplingList();

            if (!_isAudiogramExists)
            {
                _txtCouplingSelectionHeadLine.Visibility = ViewStates.Gone;
            }

            if (!_singlePane)
            {
                UiManipulationsForTab();
            }
        }

        private void FindViewReferences(View view)
        {
            _listCouplingSelection = view.FindViewById<ListView>(Resource.Id.listCouplingSelection);
            _txtCouplingSelectionHeadLine = view.FindViewById<TextView>(Resource.Id.txtCouplingSelectionHeadLine);
        }

        private void RegisterEventsToView()
        {
            // Item click
            _listCouplingSelection.ItemClick += (sender, e) =>
            {
                var couplingName = _couplingSelectionListAdapter.GetItem(e.Position);
                // Item text must be an EnumMold name, because Enum.Parse throws for anything else.
                // The adapter's strings and the enum therefore have to stay in step.
                var mold = (EnumMold) Enum.Parse(typeof (EnumMold), couplingName);
                // The instrument name is read from the arguments again at click time, and defaults
                // to empty.
                var recStatus = _recommendationEngine.Recommend(_customerId, _earSide,
                    Arguments.GetString("HiName") ?? "", mold);
                _dataPass.OnFittingResult(EnumFittingOverviewClick.HISelection, recStatus.Status.ToString());
            };
        }

        private void StyleViews()
        {
            _txtCouplingSelectionHeadLine.Typeface = FontManager.Instance.Body;
        }

        private void PopulateCouplingList()
        {
            _couplingList = Enum.GetNames(typeof (EnumMold)).ToList();
            var hiName = Arguments.GetString("HiName") ?? "";
            var uiCouplingTypes = _hiDataManager.GetUiCouplingTypes(_hiBrandNameConverter.ConvertEnumToString(_configurationManager.GetHiBrand()),
                    hiName);

            // With null or empty coupling types the adapter is set to null, so the list shows no
            // items and the click handler has nothing to fire on.
            if (uiCouplingTypes != null && uiCouplingTypes.Count > 0)
            {
                // also the recommended mold has to be "sorted" in order to set "recommended" indicator
                var recommendedMold = _recommendationEngine.RecommendationMold(_customerId, _earSide,
                    hiName);

                // CouplingCurrent is stored as an int, and a missing value casts 0 to EnumMold.
                // Both current and recommended molds are passed as enum names, the same form as
                // the item strings the click handler parses.
                _couplingSelectionListAdapter = new CouplingSelectionListAdapter(Activity, _earSide, uiCouplingTypes,
                    ((EnumMold) Arguments.GetInt("CouplingCurrent", 0)).ToString(), recommendedMold.ToString(),
                    _isAudiogramExists);
            }
            else
            {
                _couplingSelectionListAdapter = null;
            }
            _listCouplingSelection.Adapter = _couplingSelectionListAdapter;
        }

        private void UiManipulationsForTab()
        {
            var layoutParamsCouplingList = (LinearLayout.LayoutParams) _listCouplingSelection.LayoutParameters;
            // On tablets the list gets the full left margin. GetDimension returns pixels as a
            // float, which is truncated here to int.
            layoutParamsCouplingList.LeftMargin = (int) Resources.GetDimension(Resource.Dimension.MarginFullLeft);
            _listCouplingSelection.LayoutParameters = layoutParamsCouplingList;
        }
    }
}
