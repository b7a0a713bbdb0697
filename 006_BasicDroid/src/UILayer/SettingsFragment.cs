/*
 * Shows the settings screen: a set of clickable rows that each ask the hosting activity, through
 * ISettingsFragmentCommunication, to open a detail page, plus two switches whose state is written
 * straight to the configuration manager. OnCreateView resolves the managers from the Autofac
 * container first, because the action bar, the brand check and the switch refresh all read them.
 * In two-pane layout the clicked row is highlighted by moving the selected style from the previous
 * row to the new one; in single-pane layout no highlighting is done. Switch values seen in
 * OnResume are kept so that leaving through the back button reports a settings change only when a
 * switch actually moved.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer;
using Basic.Core.BusinessLayer.Analytics;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Foundation.Core.BusinessLayer.DBManager;

namespace Basic.Droid.UILayer
{
    public class SettingsFragment : BaseFragment
    {
        /// <summary>
        /// Each switch has a CheckedChange handler that persists its new value at once, so there is
        /// no separate save step for them.
        /// </summary>
        private Switch _switchUseMolds , _swithOmniture;
        private TextView _txtLanguage, _txtUseMolds, _textUseMoldsDetail, _txtBrand, _txtOmniture, _textOmnitureDetail;
        private View _txtMsg3Border;
        /// <summary>
        /// Snapshot of both switch states taken in OnResume; TrackSettingsChange compares the live
        /// switches against it.
        /// </summary>
        private bool _prevMoldsEnabled, _prevTrackingEnabled;
        private TextView _txtBackupAndRestore, _txtbackupAndRestoreDetail, _txtSupportedDevices,_txtSettingsCountry,_txtSettingsHITailoring, _rateTheApp;
        private ScrollView _scrollView;
        private bool _singlePane;
        private ISettingsFragmentCommunication _dataPass;
        /// <summary>
        /// Highlight pair: before each selection change the old current row moves into
        /// _previouslySelectedTextView so SetTextViewBackground can reset its style.
        /// _selectedTextView starts null, so the first call only highlights.
        /// </summary>
        private TextView _selectedTextView, _previouslySelectedTextView;
        private Space _topSpace;
        private View _horizontalBorder;
        /// <summary>
        /// True between OnAttach and OnDetach; the callback posted in Initialize checks it so it
        /// does nothing once the fragment has left its activity.
        /// </summary>
        private bool _attached;
        /// <summary>
        /// Public property assigned in FindViewReferences; no handler is attached to it in this
        /// class.
        /// </summary>
        public Switch SwitchCloud { get; set; }


        private Activity _activity;
        private IConfigurationManager _configurationManager;
        private IFoundationConfigurationManager _foundationConfigurationManager;

        /// <summary>
        /// Must run before anything reads _configurationManager; OnCreateView calls it ahead of
        /// HandleActionBar and Initialize.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = Foundation.Core.BusinessLayer.Configuration.AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _foundationConfigurationManager = scope.Resolve<IFoundationConfigurationManager>();
            }
        }

        /// <summary>
        /// Initialize must come before RefreshOnRestore, since the switches are found there. The
        /// CheckedChange handlers are already attached at that point, so setting a switch to its
        /// stored value fires the handler only if the value differs, and it then writes that same
        /// stored value back.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _singlePane = MFApplication.AppInstance.SinglePane;
            var view = inflater.Inflate(Resource.Layout.Settings, container, false);
            ResolveContainerObjects();
            HandleActionBar();
            Initialize(view);
            RefreshOnRestore();
            return view;
        }
        /// <summary>
        /// Single-pane shows the action bar with the gear icon; two-pane only sets the title on an
        /// already visible bar.
        /// </summary>
        public void HandleActionBar()
        {
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.txt_settings), Resource.Drawable.ic_settings_gear, -1, false);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.txt_settings), false);
            }
            
        }
        public void RefreshOnRestore()
        {
            _swithOmniture.Checked = _configurationManager.GetOmnitureState();
            _switchUseMolds.Checked = _configurationManager.GetIsMoldsUsed();
        }
        private void OnSwitchMoldChanged(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            _configurationManager.SetIsMoldsUsed(_switchUseMolds.Checked);
        }
        private void OnSwitchOminitureChanged(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            _configurationManager.SetOmnitureState(_swithOmniture.Checked);
        }

        /// <summary>
        /// Only the Left button is handled; other buttons are ignored. Tracking runs before
        /// OnBackClick so the switch values are read while this fragment is still the one shown.
        /// </summary>
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                    TrackSettingsChange();
                    _dataPass.OnBackClick();
                    break;
            }
        }

        /// <summary>
        /// The host activity must implement ISettingsFragmentCommunication; otherwise the cast
        /// throws InvalidCastException.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            _activity = Activity;
            _attached = true;
            _dataPass = (ISettingsFragmentCommunication)_activity;
        }
        /// <summary>
        /// Re-reads the stored values and takes the snapshot from them. Example: molds off at
        /// resume, user turns it on and then off again; the values match at back press and nothing
        /// is tracked.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            _switchUseMolds.Checked = _configurationManager.GetIsMoldsUsed();
            _swithOmniture.Checked = _configurationManager.GetOmnitureState();
            _prevMoldsEnabled = _switchUseMolds.Checked;
            _prevTrackingEnabled = _swithOmniture.Checked;
        }

        /// <summary>
        /// Row lookup, styling and click wiring must happen in this order, because SetStyles and
        /// the handlers use the fields FindViewReferences fills.
        /// </summary>
        private void Initialize(View view)
        {
            FindViewReferences(view);
            SetStyles();
            RegisterEventsToView();

            //Hi Brand DK personalization 
            if (_configurationManager.GetHiBrand() == Core.BusinessLayer.Configuration.EnumHiBrand.Alralin)
            {
                // For the Alralin brand the brand row and its separator are hidden, so that row
                // cannot be opened.
                _txtBrand.Visibility = ViewStates.Gone;
                _txtMsg3Border.Visibility = ViewStates.Gone;
            }

            // On first creation _selectedTextView is null, so SetTextViewBackground only applies
            // the selected style to the language row.
            _previouslySelectedTextView = _selectedTextView;
            _selectedTextView = _txtLanguage;
            SetTextViewBackground(_previouslySelectedTextView, _selectedTextView);
            // Posting to the scroll view defers this until the queued UI work has run. When
            // MFApplication.RestoreRefresh is set, the highlight then moves from the language row
            // to the backup and restore row.
            _scrollView.Post(() =>
            {
                if (!_attached)
                    return;
                if (MFApplication.RestoreRefresh)
                {
                    _previouslySelectedTextView = _selectedTextView;
                    _selectedTextView = _txtBackupAndRestore;
                    SetTextViewBackground(_previouslySelectedTextView, _selectedTextView);
                }
            });
        }

        private void FindViewReferences(View view)
        {
            _txtLanguage = view.FindViewById<TextView>(Resource.Id.frag_Settings_txt_Language);
            _txtUseMolds = view.FindViewById<TextView>(Resource.Id.frag_Settings_txt_UseMolds);
            _txtBrand = view.FindViewById<TextView>(Resource.Id.frag_Settings_txt_Brand);
            _txtMsg3Border = view.FindViewById<View>(Resource.Id.frag_Settings_brand_Border);
            _txtOmniture = view.FindViewById<TextView>(Resource.Id.frag_Settings_txt_Omniture);
            _txtBackupAndRestore = view.FindViewById<TextView>(Resource.Id.frag_Settings_txt_BackupAndRestore);
            _swithOmniture = view.FindViewById<Switch>(Resource.Id.frag_Settings_switch_Omniture);
            _textUseMoldsDetail = view.FindViewById<TextView>(Resource.Id.frag_Settings_txt_UseMoldsDetail);
            _textOmnitureDetail = view.FindViewById<TextView>(Resource.Id.frag_Settings_txt_OmnitureDetail);
            _txtbackupAndRestoreDetail = view.FindViewById<TextView>(Resource.Id.frag_Settings_txt_BackupAndRestoreDetail);
            _switchUseMolds = view.FindViewById<Switch>(Resource.Id.frag_Settings_switch_UseMolds);
            _txtSettingsCountry = view.FindViewById<TextView>(Resource.Id.frag_Settings_txt_Country);
            _txtSupportedDevices = view.FindViewById<TextView>(Resource.Id.frag_Settings_Txt_SupportedDevices);
            _topSpace = view.FindViewById<Space>(Resource.Id.frag_Settings_spc_Top);
            _horizontalBorder = view.FindViewById<View>(Resource.Id.frag_Settings_horizontalBorder);
            _rateTheApp = view.FindViewById<TextView>(Resource.Id.frag_Settings_txt_RateTheApp);
            _txtSettingsHITailoring = view.FindViewById<TextView>(Resource.Id.frag_Settings_txt_HITailoring);
            _scrollView = view.FindViewById<ScrollView>(Resource.Id.scroll_settings);
            SwitchCloud = view.FindViewById<Switch>(Resource.Id.frag_Settings_switch_Cloud);
        }

        /// <summary>
        /// Every row and detail text gets the same body typeface. The rating row's text is the
        /// rate_the_app string, a space, and the app's label from the package manager.
        /// </summary>
        private void SetStyles()
        {
            _txtLanguage.Typeface = FontManager.Instance.Body;
            _txtSettingsCountry.Typeface = FontManager.Instance.Body;
            _txtBrand.Typeface = FontManager.Instance.Body;
            _txtOmniture.Typeface = FontManager.Instance.Body;
            _txtBackupAndRestore.Typeface = FontManager.Instance.Body;
            _txtUseMolds.Typeface = FontManager.Instance.Body;
            _textUseMoldsDetail.Typeface = FontManager.Instance.Body;
            _textOmnitureDetail.Typeface = FontManager.Instance.Body;
            _txtbackupAndRestoreDetail.Typeface = FontManager.Instance.Body;
            _txtSupportedDevices.Typeface = FontManager.Instance.Body;
            _txtSettingsHITailoring.Typeface = FontManager.Instance.Body;
            _rateTheApp.Typeface = FontManager.Instance.Body;

            if (!_singlePane)
            {
                UiManipulationsForTab();
            }

            _rateTheApp.Text = Resources.GetString(Resource.String.rate_the_app) + " " + Activity.ApplicationInfo.LoadLabel(Activity.PackageManager);
        }

        /// <summary>
        /// Two-pane layout drops the top spacer and horizontal border.
        /// </summary>
        private void UiManipulationsForTab()
        {
            _horizontalBorder.Visibility = ViewStates.Gone;
            _topSpace.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Every row click follows the same pattern: move the highlight, then ask the host to show
        /// the matching detail. Country and HI tailoring pass FromInitial as false; backup and
        /// restore passes both storage values as the int of their Others member and true as the
        /// third argument.
        /// </summary>
        private void RegisterEventsToView()
        {
            _txtLanguage.Click += (b, c) =>
            {
                _previouslySelectedTextView = _selectedTextView;
                _selectedTextView = _txtLanguage;
                SetTextViewBackground(_previouslySelectedTextView, _selectedTextView);
                _dataPass.OnSettingsClick(InfoDetailEnum.Language);
            };
            _txtSettingsCountry.Click += (b, c) =>
            {
                _previouslySelectedTextView = _selectedTextView;
                _selectedTextView = _txtSettingsCountry;
                SetTextViewBackground(_previouslySelectedTextView, _selectedTextView);
                var args = new Bundle();
                args.PutBoolean("FromInitial", false);
                _dataPass.OnSettingsClick(InfoDetailEnum.Country, args);
            };
            _txtBrand.Click += (b, c) =>
            {
                _previouslySelectedTextView = _selectedTextView;
                _selectedTextView = _txtBrand;
                SetTextViewBackground(_previouslySelectedTextView, _selectedTextView);
                _dataPass.OnSettingsClick(InfoDetailEnum.Brand);
            };
            _txtSettingsHITailoring.Click += (b, c) =>
            {
                _previouslySelectedTextView = _selectedTextView;
                _selectedTextView = _txtSettingsHITailoring;
                SetTextViewBackground(_previouslySelectedTextView, _selectedTextView);
                var args = new Bundle();
                args.PutBoolean("FromInitial", false);
                _dataPass.OnSettingsClick(InfoDetailEnum.HiTailoring, args);
            };
            _txtBackupAndRestore.Click += (b, c) =>
            {
                _previouslySelectedTextView = _selectedTextView;
                _selectedTextView = _txtBackupAndRestore;
                SetTextViewBackground(_previouslySelectedTextView, _selectedTextView);
                var args = new Bundle();
                args.PutInt("StorageName", (int)ApplicationLayer.BackupRestore.Storage.Others);
                args.PutInt("StorageType", (int)ApplicationLayer.BackupRestore.StorageAction.Others);
                _dataPass.OnSettingsClick(InfoDetailEnum.BackupRestoreInfo, args, true);
            };
            // Attached here, before RefreshOnRestore sets the switches from stored values.
            _switchUseMolds.CheckedChange += OnSwitchMoldChanged;
            _swithOmniture.CheckedChange += OnSwitchOminitureChanged;
            _txtSupportedDevices.Click += (b, c) =>
            {
                _previouslySelectedTextView = _selectedTextView;
                _selectedTextView = _txtSupportedDevices;
                SetTextViewBackground(_previouslySelectedTextView, _selectedTextView);
                _dataPass.OnSettingsClick(InfoDetailEnum.SupportedDevices);
            };
            _rateTheApp.Click += (b, c) =>
            {
                _previouslySelectedTextView = _selectedTextView;
                _selectedTextView = _rateTheApp;
                SetTextViewBackground(_previouslySelectedTextView, _selectedTextView);
                // Tries the store app's market URI first; if starting that activity throws, it
                // retries with the store's web address for the same package name.
                try
                {
                    _activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + Application.Context.PackageName)));
                }
                catch (Exception)
                {
                    _activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + Application.Context.PackageName)));
                }
                // Runs after either launch succeeds. If the fallback launch also throws, the
                // exception leaves the handler before this line.
                _configurationManager.SetAppRating(Core.BusinessLayer.Configuration.EnumRate.Yes);
            };
        }

        /// <summary>
        /// Reports both current values only when at least one differs from the OnResume snapshot.
        /// </summary>
        internal void TrackSettingsChange()
        {
            if (_prevMoldsEnabled != _switchUseMolds.Checked || _prevTrackingEnabled != _swithOmniture.Checked)
                AppCenterTracker.TrackSettingsChange(_switchUseMolds.Checked, _swithOmniture.Checked);
        }

        /// <summary>
        /// Does nothing in single-pane layout. When the same row is clicked twice, prev and curr
        /// are the same view; curr's selected style is applied after prev's reset, so the row stays
        /// highlighted.
        /// </summary>
        private void SetTextViewBackground(TextView prev, TextView curr)
        {
            if (!_singlePane)
            {
                if (prev != null)
                {
                    prev.SetBackgroundResource(Resource.Drawable.toggle_button_background);
                    curr.SetBackgroundResource(Resource.Drawable.toggle_button_background_selected);
                    prev.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.colorEndGradient)));
                    curr.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.tab_option_colour_selected)));
                }
                else
                {
                    curr.SetBackgroundResource(Resource.Drawable.toggle_button_background_selected);
                    curr.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.tab_option_colour_selected)));
                }
            }
        }
        /// <summary>
        /// Moves the highlight back to the language row, the same row Initialize selects first.
        /// </summary>
        public void SetTextViewBackGroungDefault()
        {
            _previouslySelectedTextView = _selectedTextView;
            _selectedTextView = _txtLanguage;
            SetTextViewBackground(_previouslySelectedTextView, _selectedTextView);
        }
        /// <summary>
        /// Clearing the flag stops the posted callback in Initialize from changing the highlight
        /// after detach.
        /// </summary>
        public override void OnDetach()
        {
            base.OnDetach();
            _attached = false;
        }
    }
}
