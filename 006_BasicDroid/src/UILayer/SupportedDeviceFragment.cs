/*
 * Lets the user pick a device and a headphone from two lists supplied by SupportedDevices, both
 * stretched to full height inside one scroll view. The stored device name uses underscores where
 * the list shows spaces, so OnCreateView converts on read and ApplySupportedDevice converts back
 * on write. In two-pane layout each click is saved at once; in single-pane layout the choices stay
 * in fields until the Apply button saves both and the host closes the page. The host is reached
 * through ISettingsFragmentCommunication or IFittingCommunication depending on its base activity
 * type, and the headphone list is rebuilt when the device choice moves onto or off one
 * special-cased device.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Core.BusinessLayer.DBManager;
using System;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;
using Basic.Core.BusinessLayer.Configuration;
using Java.Lang;
using static Android.Widget.AdapterView;

namespace Basic.Droid.UILayer
{
    public class SupportedDeviceFragment : BaseFragment
    {
        private ListView _listViewDevices;
        private ListView _listViewHeadphones;
        private string _selectedDevice;
        private string _selectedHeadphone;
        private TextView _txtHeadLine, _txtFooter;
        private LinearLayout _listLayoutDevices, _listLayoutHeadphones;
        /// <summary>
        /// OnAttach sets at most one of these two, chosen by the activity's base type; the other
        /// stays null.
        /// </summary>
        private ISettingsFragmentCommunication _dataPassCustomer;
        private IFittingCommunication _dataPassFitting;
        private bool _singlePane;
        private TextView _selectHeadphoneHeader;
        private TextView _selectDeviceHeader;
        private ScrollView _scrollView;
        private IConfigurationManager _configurationManager;
        private SupportedDevices _supportedDevices;
        private ApplicationUtils _applicationUtils;
        /// <summary>
        /// Backs the headphone adapter and is replaced on each PopulateHeadphoneList call, so click
        /// positions index the list currently shown.
        /// </summary>
        private List<string> _headphoneList;

        private void ResolveContainerObjects()
        {
            using (var scope = Foundation.Core.BusinessLayer.Configuration.AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _supportedDevices = scope.Resolve<SupportedDevices>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
            }
        }

        /// <summary>
        /// Container objects are resolved first because the stored names are read here. A stored
        /// device name such as A_B is shown as A B; an empty or missing name becomes an empty
        /// string, while the headphone name is kept as stored.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            ResolveContainerObjects();
            var view = inflater.Inflate(Resource.Layout.SupportedDevices, container, false);

            _selectedDevice = _configurationManager.GetDeviceName();
            _selectedHeadphone = _configurationManager.GetHeadphoneName();
            _selectedDevice = !string.IsNullOrEmpty(_selectedDevice) ? _selectedDevice.Replace("_", " ") : string.Empty;

            Initialize(view);
            HandleActionBar();
            SetViewStyles();
            return view;
        }
        /// <summary>
        /// If the activity has neither base type, both communication fields remain null.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            if (Activity is BaseCustomerActivity)
                _dataPassCustomer = (ISettingsFragmentCommunication)Activity;
            else if (Activity is BaseFittingActivity)
                _dataPassFitting = (IFittingCommunication)Activity;
        }
        /// <summary>
        /// _singlePane is set here and is read by UiManipulationsForTab, the click handlers and
        /// HandleActionBar, which OnCreateView calls afterwards. The headphone list is built for
        /// the stored device.
        /// </summary>
        private void Initialize(View view)
        {
            FindViewByReferences(view);
            _singlePane = MFApplication.AppInstance.SinglePane;
            PopulateDeviceList();
            PopulateHeadphoneList(_selectedDevice);

            SetDynamicHeight(_listViewDevices);
            SetDynamicHeight(_listViewHeadphones);

            if (!_singlePane)
            {
                UiManipulationsForTab();
            }
            // The ShowList argument defaults to Devices. For Headphones, the scroll is delayed 500
            // ms so the lists have been laid out and the headphone layout's Bottom has a value.
            if (Arguments != null && Arguments.GetString("ShowList", "Devices") == "Headphones")
            {
                _scrollView.PostDelayed(() =>
                {
                    _scrollView.ScrollTo(0, _listLayoutHeadphones.Bottom);
                }, 500);
            }
        }
        private void FindViewByReferences(View view)
        {
            _txtHeadLine = view.FindViewById<TextView>(Resource.Id.frag_SuportedDevice_txt_headline);
            _txtFooter = view.FindViewById<TextView>(Resource.Id.frag_SuportedDevice_txt_footer);
            _listLayoutDevices = view.FindViewById<LinearLayout>(Resource.Id.frag_SuportedDevice_linearlayout_Devices);
            _listViewDevices = view.FindViewById<ListView>(Resource.Id.frag_SuportedDevice_listview_SupportedDevices);
            _listViewHeadphones = view.FindViewById<ListView>(Resource.Id.frag_SuportedDevice_listview_SupportedHeadphones);
            _listLayoutHeadphones = view.FindViewById<LinearLayout>(Resource.Id.frag_SuportedDevice_linearlayout_Headphones);
            _selectDeviceHeader = view.FindViewById<TextView>(Resource.Id.frag_SuportedDevice_txt_sd_selectDevice);
            _selectHeadphoneHeader = view.FindViewById<TextView>(Resource.Id.frag_SuportedDevice_txt_sd_selectHeadphone);
            _scrollView = view.FindViewById<ScrollView>(Resource.Id.frag_SuportedDevice_Scrollview_Scroll);
        }

        private void SetViewStyles()
        {
            _txtHeadLine.Typeface = FontManager.Instance.Body;
            _txtFooter.Typeface = FontManager.Instance.Body;
            _selectDeviceHeader.Typeface = FontManager.Instance.Body;
            _selectHeadphoneHeader.Typeface = FontManager.Instance.Body;
        }

        /// <summary>
        /// Asks for the Android device list for this form factor (phone or not) and the neutral
        /// brand; the click handler captures this local list, so positions index it.
        /// </summary>
        private void PopulateDeviceList()
        {
            var devices = _supportedDevices.DevicesList(Foundation.Core.BusinessLayer.Configuration.EnumPlatform.Android, _applicationUtils.IsPhone(), Foundation.Core.BusinessLayer.Configuration.EnumBrand.Neutral);
            _listViewDevices.Adapter = new SupportedDeviceListAdapter(Activity, devices, _selectedDevice);
            _listViewDevices.ItemClick += (sender, e) =>
            {
                var clickedDevice = devices[e.Position];

                // Moving onto the special-cased device from another one clears the headphone
                // choice, unless it is the one specific headphone constant that is kept.
                if (!_selectedDevice.Equals(SupportedDevices.Medtronic) && clickedDevice.Equals(SupportedDevices.Medtronic))
                {
                    if (!_selectedHeadphone.Equals(SupportedDevices.HVirFirth2))
                        _selectedHeadphone = "";
                }
                // The headphone list is rebuilt only when the special-cased device is on either
                // side of the change; moves between other devices keep the current list and
                // choice.
                if (_selectedDevice.Equals(SupportedDevices.Medtronic) || clickedDevice.Equals(SupportedDevices.Medtronic))
                {
                    PopulateHeadphoneList(clickedDevice);
                    SetDynamicHeight(_listViewHeadphones);
                }

                // The adapter is told the new selection so it can mark that row; two-pane layout
                // saves it immediately.
                _selectedDevice = clickedDevice;
                ((SupportedDeviceListAdapter)_listViewDevices.Adapter).UpdateCurrentSelection(_selectedDevice);
                if (!_singlePane)
                    ApplySupportedDevice();
            };
        }
        /// <summary>
        /// Removing the handler before adding it keeps exactly one subscription, even though this
        /// runs on every rebuild. The adapter marks _selectedHeadphone, which may have just been
        /// cleared, in which case no row is marked.
        /// </summary>
        private void PopulateHeadphoneList(string selectedDevice)
        {
            _headphoneList = _supportedDevices.HeadphoneList(selectedDevice);
            _listViewHeadphones.Adapter = new SupportedDeviceListAdapter(Activity, _headphoneList, _selectedHeadphone);
            _listViewHeadphones.ItemClick -= HeadphoneListItemClicked;
            _listViewHeadphones.ItemClick += HeadphoneListItemClicked;
        }

        /// <summary>
        /// Reads from _headphoneList, the list the current adapter was built from.
        /// </summary>
        void HeadphoneListItemClicked(object sender, ItemClickEventArgs e)
        {
            _selectedHeadphone = _headphoneList[e.Position];
            ((SupportedDeviceListAdapter)_listViewHeadphones.Adapter).UpdateCurrentSelection(_selectedHeadphone);
            if (!_singlePane)
                ApplySupportedHeadphone();
        }
        /// <summary>
        /// Two-pane layout gives both list blocks left and right margins of padding_20, a rounded
        /// border and tab-style dividers.
        /// </summary>
        private void UiManipulationsForTab()
        {
            var param = (LinearLayout.LayoutParams)_listLayoutDevices.LayoutParameters;
            var dp = (int)Resources.GetDimension(Resource.Dimension.padding_20);
            param.SetMargins(dp, 0, dp, 0);
            _listLayoutDevices.LayoutParameters = param;

            var param2 = (LinearLayout.LayoutParams)_listLayoutHeadphones.LayoutParameters;
            param2.SetMargins(dp, 0, dp, 0);
            _listLayoutHeadphones.LayoutParameters = param2;

            _listViewDevices.SetBackgroundResource(Resource.Drawable.supported_device_rounded_corner_border);
            _listViewHeadphones.SetBackgroundResource(Resource.Drawable.supported_device_rounded_corner_border);
            _listViewDevices.Divider = ContextCompat.GetDrawable(Context, Resource.Drawable.color_tab_list_dividers);
            _listViewDevices.DividerHeight = (int)Resources.GetDimension(Resource.Dimension.divider_Height);
            _listViewHeadphones.Divider = ContextCompat.GetDrawable(Context, Resource.Drawable.color_tab_list_dividers);
            _listViewHeadphones.DividerHeight = (int)Resources.GetDimension(Resource.Dimension.divider_Height);
        }

        /// <summary>
        /// Spaces become underscores, the reverse of the conversion in OnCreateView, so the stored
        /// form matches what was read.
        /// </summary>
        internal void ApplySupportedDevice()
        {
            var selectedDeviceAndroid = _selectedDevice;
            selectedDeviceAndroid = selectedDeviceAndroid.Replace(" ", "_");
            _configurationManager.SetDeviceName(selectedDeviceAndroid);
        }

        internal void ApplySupportedHeadphone()
        {
            _configurationManager.SetHeadphoneName(_selectedHeadphone);
        }

        /// <summary>
        /// Single-pane shows Cancel and Apply buttons; two-pane sets the title differently for
        /// customer and fitting activities.
        /// </summary>
        void HandleActionBar()
        {
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.txt_supported_devices), GetString(Resource.String.txt_cancel), GetString(Resource.String.txt_apply), false, false);
            }
            else if (Activity is BaseCustomerActivity)
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.txt_supported_devices), true, false);
            else if (Activity is BaseFittingActivity)
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.txt_supported_devices), Resource.Drawable.ic_settings_gear, null, true, false);
        }

        /// <summary>
        /// Right is Apply: it saves both choices, then asks the host to go back. Left and
        /// LeftDetail only go back, so unsaved single-pane choices are dropped; in two-pane layout
        /// clicks were already saved.
        /// </summary>
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Right:
                    ApplySupportedDevice();
                    ApplySupportedHeadphone();
                    if (Activity is BaseCustomerActivity)
                    {
                        _dataPassCustomer.OnBackClick();
                    }
                    else if (Activity is BaseFittingActivity)
                    {
                        _dataPassFitting.OnBackClick();
                    }
                    break;
                case BaseFragmentActivity.ActionBarButtonClicks.LeftDetail:
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                    if (Activity is BaseCustomerActivity)
                    {
                        _dataPassCustomer.OnBackClick();
                    }
                    else if (Activity is BaseFittingActivity)
                    {
                        _dataPassFitting.OnBackClick();
                    }
                    break;
            }
        }

        /// <summary>
        /// Measures each row with no height limit and sets the list's height to the row total plus
        /// the dividers between rows, so the list shows every row inside the outer scroll view.
        /// Example: 3 rows of 48 px with a 2 px divider give 144 + 2 * 2 = 148 px.
        /// </summary>
        public void SetDynamicHeight(ListView mListView)
        {
            SupportedDeviceListAdapter listAdapter = (SupportedDeviceListAdapter)mListView.Adapter;
            if (listAdapter == null)
                return;

            int totalHeight = 0;
            int desiredWidth = View.MeasureSpec.MakeMeasureSpec(mListView.Width, MeasureSpecMode.Unspecified);
            for (int i = 0; i < listAdapter.Count; i++)
            {
                // Passing null as the reused view makes the adapter build a fresh row view for
                // each measurement.
                View listItem = listAdapter.GetView(i, null, mListView);
                listItem.Measure(desiredWidth, View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
                totalHeight += listItem.MeasuredHeight;
            }

            ViewGroup.LayoutParams layoutParams = mListView.LayoutParameters;
            layoutParams.Height = totalHeight + (mListView.DividerHeight * (listAdapter.Count - 1));
            mListView.LayoutParameters = layoutParams;
            mListView.RequestLayout();
        }
    }
}
