/*
 * Shows a grid of sound profile clusters for one ear and acts on the user's pick. OnCreateView
 * resolves services from the Autofac container, reads the fragment arguments and a first
 * recommended cluster in HandleActionBar, then Initialize works out the product group, mold and
 * grid adapter. A tap is filtered by IsClusterSupported and, when the screen was opened from sound
 * comfort, a pick above the recommended cluster raises a warning first. A pick then either runs a
 * recommendation and hands the result to the host through IFittingCommunication, or sends the new
 * cluster after headset and volume checks. Those checks retry through dialog callbacks that call
 * SendSoundProfileCommand again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Basic.Core.BusinessLayer.Utilities;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using MobileFitting.Core.BusinessLayer.Utilities;
using Android.Content.Res;
using Autofac;
using HiCategory = MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiCategory;


namespace Basic.Droid.UILayer
{
    /// <summary>
    /// The hosting activity must be both a BaseFragmentActivity and an IFittingCommunication,
    /// because OnAttach and HandleActionBar cast Activity to these types and the casts throw
    /// otherwise.
    /// </summary>
    public class SoundProfileSelectionFragment : BaseFragment
    {
        /// <summary>
        /// Holds the EnumCluster names in declaration order without None and Universal. Grid
        /// positions index into this list, so the position checks in IsClusterSupported depend on
        /// that order.
        /// </summary>
        private List<string> _ClusterList;
        private string _customerId;
        private EnumEarSide _earSide;
        private SoundProfileGridView _gridClusterSelection;
        private string _hiName;
        /// <summary>
        /// Set twice: HandleActionBar first computes it with the default mold, and
        /// PopulateClusterList then overwrites it using the mold read from the arguments.
        /// </summary>
        private EnumCluster _recommededCluster;
        private EnumCluster _currentCluster;
        private string _selectedCluster;
        private int _previousCluster;
        private SoundProfileListAdapter _soundProfileListAdapter;
        private Dialog _headsetDialog;
        private byte _pairingAddress;
        private bool _isFromSoundComfort;
        private bool _singlePane;
        private IFittingCommunication _dataPass;
        private TextView _txtSoundProfile;
        private Recommendation _recommendation;
        /// <summary>
        /// Stays -1 unless the product group is Brio. It then marks the first grid position that
        /// counts as BTE: with a value of 3, ITE rejects positions 0 to 2 and BTE rejects positions
        /// 3 and up.
        /// </summary>
        private int _clusterInstant = -1;
        private IHiDataManager _hiDataManager;

        private IRecommendationEngine _recommendationEngine;
        private ICustomerDataManager _customerDataManager;
        private IConfigurationManager _configurationManager;
        private ApplicationUtils _applicationUtils;
        private VolumeManager _volumeManager;
        private IHiBrandNameConverter _hiBrandNameConverter;
        private Foundation.Core.BusinessLayer.DBManager.IFoundationConfigurationManager _foundationConfigurationManager;

        private EnumMold _moldType;
        private string _productGroup;
        private CoreUtils _coreUtils;
        private HiCategory _hiCategory;


        /// <summary>
        /// Must run before HandleActionBar, which already calls _hiDataManager and
        /// _recommendationEngine. The resolved instances are kept in fields after the scope is
        /// left.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = Foundation.Core.BusinessLayer.Configuration.AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _hiDataManager = scope.Resolve<IHiDataManager>();
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _recommendationEngine = scope.Resolve<IRecommendationEngine>();

                _configurationManager = scope.Resolve<IConfigurationManager>();
                _volumeManager = scope.Resolve<VolumeManager>();
                _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _foundationConfigurationManager = scope.Resolve<Foundation.Core.BusinessLayer.DBManager.IFoundationConfigurationManager>();
                _coreUtils = scope.Resolve<CoreUtils>();
            }
        }


        /// <summary>
        /// The call order matters: HandleActionBar sets _customerId, _hiName, _earSide and
        /// _currentCluster, and Initialize and the adapter depend on them.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,Bundle savedInstanceState)
        {

            View view = inflater.Inflate(Resource.Layout.SoundProfileSelection, container, false);
            _singlePane = MFApplication.AppInstance.SinglePane;

            ResolveContainerObjects();
            HandleActionBar();
            Initialize(view);

            return view;
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            // Throws InvalidCastException if the host activity does not implement
            // IFittingCommunication.
            _dataPass = (IFittingCommunication)Activity;
        }

        public void HandleActionBar()
        {
            _customerId = Activity.Intent.GetStringExtra("CustomerId");
            // Falls back to the default EnumCluster value when the argument is missing.
            _currentCluster= (EnumCluster)Arguments.GetInt("ClusterCurrent", (int)default(EnumCluster));
            _isFromSoundComfort = Arguments.GetBoolean("IsFromSoundComfort", false);
            _hiName = Arguments.GetString("HiName");
            HiData hiData = _hiDataManager.GetHiDataByName(_hiName);
            // An unknown instrument name leaves the category at its default, so the Fun-category
            // rule in IsClusterSupported never applies.
            _hiCategory = hiData != null ? (HiCategory)hiData.Category : default(HiCategory);
            _previousCluster = (int)_currentCluster;
            int ear = Arguments.GetInt("EarSide");
            // Any value other than Right, including a missing argument read as 0, is treated as
            // Left.
            _earSide = (ear == (int)EnumEarSide.Right) ? EnumEarSide.Right : EnumEarSide.Left;
            int resource = (_earSide == EnumEarSide.Right) ? (Resource.Drawable.earHeadRight) : (Resource.Drawable.earHeadLeft);
            // This first estimate uses the default mold because the real mold is only read in
            // Initialize.
            _recommededCluster = _recommendationEngine.RecommendationCluster(_customerId, _earSide, _hiName, default(EnumMold));
            // Single pane always shows a back icon. Two pane shows one only when opened from sound
            // comfort, and -1 passes no icon.
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.SoundProfile), Resource.Drawable.back, resource, false);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.SoundProfile), (_isFromSoundComfort ? Resource.Drawable.back : -1), resource, true);
            }
        }

        /// <summary>
        /// Only the two left-side buttons are handled; other buttons are ignored.
        /// </summary>
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                case BaseFragmentActivity.ActionBarButtonClicks.LeftDetail:
                    _dataPass.OnBackClick();
                    break;

            }
        }


        private void Initialize(View view)
        {
            // The product group comes from the configured brand and the instrument name. It
            // selects the Brio, Pure and Motion rules used later.
            _productGroup = _hiDataManager.GetProductGroup(_hiBrandNameConverter.ConvertEnumToString(_configurationManager.GetHiBrand()), _hiName);
            FindViewReferences(view);
            StyleViews();
            RegisterEventsToView();
            if (_singlePane == false)
            {
                UiManipulationsForTab();
            }
            // Read before PopulateClusterList, because the mold feeds the recommended cluster, the
            // adapter and IsClusterSupported.
            _moldType = (EnumMold)Arguments.GetInt("MoldType", (int)default(EnumMold));
            if (EnumProductGroup.Brio.ToString() == _productGroup)
            {
                // For Brio, RIC is mapped to BTE, so only the ITE and BTE branches of
                // IsClusterSupported can apply.
                if (_moldType == EnumMold.RIC)
                    _moldType = EnumMold.BTE;
                _clusterInstant = _hiDataManager.GetClusterInstant(_foundationConfigurationManager.AppBrand.ToString(),Arguments.GetString("HiName"), _moldType.ToString());
            }
            PopulateClusterList();
            // This reads the "FromSoundComfort" key, not "IsFromSoundComfort". When it is set, the
            // current ear's pairing address is loaded from the stored customer.
            bool fromSoundComfort = Arguments.GetBoolean("FromSoundComfort", false);
            if (fromSoundComfort)
            {
                var customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
                if (!string.IsNullOrEmpty(customerId))
                {
                    Customer customer = _customerDataManager.GetCustomer(customerId);
                    if (customer != null)
                    {
                        if (_earSide == EnumEarSide.Right)
                        {
                            _pairingAddress = customer.RightPairingAddress;
                        }
                        else
                        {
                            _pairingAddress = customer.LeftPairingAddress;
                        }
                    }
                }

            }


        }



        private void FindViewReferences(View view)
        {
            _gridClusterSelection = view.FindViewById<SoundProfileGridView>(Resource.Id.gridSoundProfile);
            _txtSoundProfile =view.FindViewById<TextView>(Resource.Id.txtSoundProfile);
        }

        private void StyleViews()
        {
            _txtSoundProfile.Typeface = FontManager.Instance.Body;
            // Two columns on phones and three on tablets.
            if (_singlePane)
            {
                _gridClusterSelection.NumColumns = 2;
            }
            else
            {
                _gridClusterSelection.NumColumns = 3;
            }
        }
        private void RegisterEventsToView()
        {
            // The picked name is stored before the support check so that the OK button in
            // ShowAlert can replay the same selection.
            _gridClusterSelection.ItemClick += (sender, e) =>
            {
                var selectedItem = _soundProfileListAdapter.GetItem(e.Position);
                _selectedCluster = selectedItem;
                // Taps on unsupported positions are ignored without any message.
                if (!IsClusterSupported(e.Position))
                {
                    return;
                }
                EnumCluster cluster = (EnumCluster)Enum.Parse(typeof(EnumCluster), _selectedCluster, true);
                // Compares the enum values as integers. For example, with a recommended value of
                // 2, tapping a cluster valued 3 shows the warning, and nothing is selected unless
                // OK is pressed.
                if (_isFromSoundComfort && (int)cluster > ((int)_recommededCluster))
                {
                    ShowAlert(Resources.GetString(Resource.String.idWarming), Resources.GetString(Resource.String.idAggressive));
                    return;

                }
                OnProfileSelected(_selectedCluster);
            };
        }

        /// <summary>
        /// Maps a grid position to allowed or not. Brio splits positions at _clusterInstant by
        /// mold. Fun-category BTE allows only position 3 for Pure and blocks position 0 for Motion.
        /// Every other case is allowed.
        /// </summary>
        private bool IsClusterSupported(int clusterPosition)
        {
            if (EnumProductGroup.Brio.ToString() == _productGroup)
            {
                if ((_moldType == EnumMold.ITE && clusterPosition < _clusterInstant)
                    || (_moldType == EnumMold.BTE && clusterPosition >= _clusterInstant))
                {
                    return false;
                }
            }
            if (HiCategory.Fun == _hiCategory && _moldType == EnumMold.BTE)
            {
                if ((EnumProductGroup.Pure.ToString() == _productGroup && clusterPosition != 3)
                    || (EnumProductGroup.Motion.ToString() == _productGroup && clusterPosition == 0))
                {
                    return false;
                }
            }
            return true;
        }

        private void UiManipulationsForTab()
        {
            _txtSoundProfile.Visibility = ViewStates.Visible;
            // The cast assumes the grid's parent is a LinearLayout; another parent type would
            // throw here.
            LinearLayout.LayoutParams param = (LinearLayout.LayoutParams)_gridClusterSelection.LayoutParameters;
            param.LeftMargin = (int)Resources.GetDimension(Resource.Dimension.padding_Medium);
            param.TopMargin = (int)Resources.GetDimension(Resource.Dimension.padding_Medium);
            _gridClusterSelection.LayoutParameters = param;
        }


        /// <summary>
        /// From sound comfort, a command is sent only when a stored recommendation exists and its
        /// cluster differs from the pick. With no stored recommendation or the same cluster, it
        /// simply goes back. Otherwise it moves on to the sound comfort flow.
        /// </summary>
        private void OnProfileSelected(string clusterString)
        {
            bool isFromSoundComfort = Arguments.GetBoolean("IsFromSoundComfort", false);
            if (isFromSoundComfort)
            {
                EnumCluster cluster = (EnumCluster)Enum.Parse(typeof(EnumCluster), clusterString, true);
                var customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
                _recommendation = _customerDataManager.GetRecommendation(customerId, _earSide);
                if (_recommendation != null && _recommendation.Cluster != cluster)
                {                    
                    SendSoundProfileCommand(_earSide, cluster);
                }
                else
                {
                    _dataPass.OnBackClick();
                }
            }
            else
            {
                NavigateToSoundComfortActivity(clusterString);
            }
        }

        /// <summary>
        /// Runs the engine with the flag false, shows a toast on failure, then passes the stored
        /// recommendation and a bundle for the chosen cluster to the host regardless of the status.
        /// </summary>
        private void NavigateToSoundComfortActivity(string clusterString)
        {
            EnumCluster cluster = (EnumCluster)Enum.Parse(typeof(EnumCluster), clusterString, true);

            RecommendationStatus result = _recommendationEngine.Recommend(_customerId, _earSide, cluster, false);
            var statusMessage = "";
            // GetIdentifier returns 0 when no string resource is named by the status code, which
            // leaves the message empty.
            var identifier = Resources.GetIdentifier(result.StatusCode, "string", Activity.PackageName);
            if (identifier != 0)
            {
                statusMessage = Resources.GetString(identifier);
            }
            if (result.Status != EnumAcknowledge.Success)
            {
                Toast.MakeText(Activity, statusMessage, ToastLength.Long).Show();
            }

            var customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
            _recommendation = _customerDataManager.GetRecommendation(customerId, _earSide);
            var bundle = new Bundle();
            bundle.PutInt("EarSide", (int)_earSide);
            bundle.PutBoolean("IsFromSoundComfort", false);
            bundle.PutInt("ClusterCurrent", (int)cluster);
            bundle.PutString("HiName", _recommendation.HiName);
            bundle.PutInt("MoldType", (int)_recommendation.Mold);
            _dataPass.OnFittingResult(EnumFittingOverviewClick.SoundProfileSelection, _recommendation.ToString(), bundle);
        }

        /// <summary>
        /// A connected headset first shows an alert. A null volume dialog is treated as the volume
        /// being acceptable, and the recommendation is sent at once. Otherwise the method runs
        /// again when the dialog closes, but only if the volume is then in range.
        /// </summary>
        public void SendSoundProfileCommand(EnumEarSide earSide, EnumCluster cluster)
        {
            if (_applicationUtils.IsHeadsetConnected())
            {
                ShowHeadsetAlert(earSide,cluster);
                return;
            }

           Dialog volumeDialog = _volumeManager.ShowVolumeDialog(Activity);

           if (volumeDialog == null)
            {
                Recommend(earSide, cluster);

                var customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
                _recommendation = _customerDataManager.GetRecommendation(customerId, _earSide);
                var bundle = new Bundle();
                bundle.PutInt("EarSide", (int)_earSide);
                bundle.PutBoolean("IsFromSoundComfort", true);
                bundle.PutInt("ClusterCurrent", (int)cluster);
                bundle.PutString("HiName", _recommendation.HiName);
                bundle.PutInt("MoldType", (int)_recommendation.Mold);
                // Passes the caller's AfterCloseSession flag on to the host unchanged.
                bundle.PutBoolean("AfterCloseSession", Arguments.GetBoolean("AfterCloseSession",false));
                _dataPass.OnFittingResult(EnumFittingOverviewClick.SoundProfileSelection, _recommendation.ToString(), bundle);
                // On single pane the fragment also leaves itself after reporting the result.
                if (_singlePane)
                {
                    _dataPass.OnBackClick();
                }
            }
            else
            {
                volumeDialog.SetOnDismissListener(new OnVolumeDismissListener(() =>
                {
                    if (_volumeManager.IsDeviceVolumeInRange())
                    {
                        SendSoundProfileCommand(earSide, cluster);
                    }
                }));
            }
        }

        private void ShowHeadsetAlert(EnumEarSide earSide, EnumCluster cluster)
        {
            // Keeps repeated calls from stacking a second headset dialog.
            if (_headsetDialog != null && _headsetDialog.IsShowing)
            {
                return;
            }
            // CommonAlertDialog.ShowAlert fills this array with the created buttons, so the slot
            // is checked for null before use.
            Button[] buttons = new Button[1];
            _headsetDialog = CommonAlertDialog.ShowAlert(Activity, Resources.GetString(Resource.String.idInformation),
               Resources.GetString(Resource.String.idHeadsetConnected),
               new string[] {Resources.GetString(Resource.String.idOk) }, buttons);
            if (buttons[0] != null)
            {
                buttons[0].Click += (sender, args) => {

                    // Retries only once the headset is unplugged; otherwise OK just closes the
                    // dialog and nothing is sent.
                    if (!_applicationUtils.IsHeadsetConnected())
                    {
                        SendSoundProfileCommand(earSide, cluster);
                    }
                    _headsetDialog.Dismiss();
                };
            }
        }

        /// <summary>
        /// Same status handling as NavigateToSoundComfortActivity, but passes true as the last
        /// argument to the engine.
        /// </summary>
        public void Recommend(EnumEarSide earSide, EnumCluster cluster)
        {
           

            RecommendationStatus result =
            _recommendationEngine.Recommend((Activity.Intent.GetStringExtra("CustomerId") ?? ""), earSide, cluster, true);
            var statusMessage = "";
            var identifier = Resources.GetIdentifier(result.StatusCode, "string", Activity.PackageName);
            if (identifier != 0)
            {
                statusMessage = Resources.GetString(identifier);
            }
            if (result.Status != EnumAcknowledge.Success)
            {
                Toast.MakeText(Activity, statusMessage, ToastLength.Long).Show();
            }
        }

        private void PopulateClusterList()
        {

            // Per-cluster values for this instrument name, passed straight to the adapter.
            var LomaxForClusters = _hiDataManager.GetLomaxForClusters(_hiName);
            // Recomputes the recommended cluster with the actual mold, replacing the estimate from
            // HandleActionBar.
            _recommededCluster = _recommendationEngine.RecommendationCluster(_customerId, _earSide, _hiName, _moldType);
            _ClusterList = Enum.GetNames(typeof(EnumCluster)).ToList();
            _ClusterList = _ClusterList.Where(x => x != EnumCluster.None.ToString() && x != EnumCluster.Universal.ToString()).ToList();
            // When the filtered list is empty, the grid gets a null adapter and shows no items.
            if (_ClusterList != null && _ClusterList.Count > 0)
            {
                _soundProfileListAdapter = new SoundProfileListAdapter(Activity
                                                                       , _ClusterList
                                                                       , _earSide
                                                                       , _clusterInstant
                                                                       , (int)_currentCluster
                                                                       , (int)_recommededCluster
                                                                       , LomaxForClusters
                                                                       , _hiCategory
                                                                       , _productGroup
                                                                       ,_moldType.ToString());
            }
            else
            {
                _soundProfileListAdapter = null;
            }
            _gridClusterSelection.Adapter = _soundProfileListAdapter;
        }

        /// <summary>
        /// Button 0 (OK) dismisses the alert and proceeds with the stored selection despite the
        /// warning. Button 1 (Try again) only dismisses it, so the user can pick again.
        /// </summary>
        private void ShowAlert(string title, string message)
        {
            Button[] buttons = new Button[2];
            var dialog = CommonAlertDialog.ShowAlert(Activity, title, message, new string[] { Resources.GetString(Resource.String.idOk), Resources.GetString(Resource.String.idTryAgain) }, buttons);
            if (buttons[0] != null)
            {
                buttons[0].Click += (sender, args) => {
                    dialog.Dismiss();
                    OnProfileSelected(_selectedCluster);
                };
            }
            if (buttons[1] != null)
            {
                buttons[1].Click += (sender, args) => {
                    dialog.Dismiss();
                };
            }
        }
    }
}
