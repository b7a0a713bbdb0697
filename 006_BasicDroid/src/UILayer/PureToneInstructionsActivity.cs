/*
 * Drives the pure tone test instructions: a fragment that pages through instruction pages in a
 * ViewPager and shows a live ambient noise meter while the microphone is allowed. After creation
 * the pager, dot indicators and Prev/Next buttons stay in step through the PageSelected handler.
 * Moving past the first page, and the Next button there, depend on a headphone name being set in
 * the configuration manager. The noise meter runs as a background task that is started after the
 * microphone permission is granted on start or on becoming visible again, and stopped on stop or
 * when hidden. Leaving the last page hands the ear side and test settings to the host activity.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Media;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Content;
using Autofac;
using Basic.Core.BusinessLayer.Analytics;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Permission;
using MobileFitting.Droid.ApplicationLayer.PureToneEstimation;
using IFragment = Android.Support.V4.App.Fragment;

namespace Basic.Droid.UILayer
{
    public class PureToneInstructionsActivity : BaseFragment
    {
        /// <summary>
        /// Number of instruction pages and of indicator dots; Next on the last index (4) leaves the
        /// pager instead of paging.
        /// </summary>
        private const int PageCount = 5;
        private PureToneInstructionsAdapter _adapter;
        private AmbienceNoiseRecorder _ambienceNoiseRecorder;
        /// <summary>
        /// Background loop that feeds the noise meter; null or completed means a new one may be
        /// started.
        /// </summary>
        private Task _ambientTask;
        private ApplicationUtils _applicationUtils;
        private AudioManager _audioManager;
        private CancellationToken _cancellationToken;
        private ClipDrawable _clipDrawableAmbNoise;
        private IConfigurationManager _configurationManager;
        private IFittingCommunication _dataPass;
        private EnumEarSide _earSide;
        private ImageView _imgAmbNoise;
        private ImageButton _imgBtnPrev, _imgBtnNext;
        private LinearLayout _layoutPagerIndicator;
        private GridLayout _layoutPureToneInstAmbNoise;
        /// <summary>
        /// Set by StopAmbientNoise and, together with the token, ends the RecordAmbienceNoise loop.
        /// </summary>
        private bool _paused;
        private IPermissionManager _permissionManager;
        /// <summary>
        /// Two-pane (tablet) layouts get different action bar icons and extra button margins.
        /// </summary>
        private bool _selectedHeadphone;
        private bool _singlePane;
        private CancellationTokenSource _tokenSource;
        private TextView _txtAmbNoise;
        private ViewPager _viewPager;

        private void ResolveContainerObjects()
        {
            // Dependencies are resolved once per view creation and kept in fields after the scope
            // is disposed.
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _ambienceNoiseRecorder = scope.Resolve<AmbienceNoiseRecorder>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _permissionManager = scope.Resolve<IPermissionManager>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Must run before Initialize, because the pager handlers and
            // EnableNavigationBasedOnHeadphoneSelected read the configuration manager.
            ResolveContainerObjects();
            var view = inflater.Inflate(Resource.Layout.pager_pure_tone_inst, container, false);
            Initialize(view);
            HandleActionBar();
            return view;
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            // The host activity must implement IFittingCommunication, or this cast throws when the
            // fragment attaches.
            _dataPass = (IFittingCommunication)Activity;
        }

        public override void OnStart()
        {
            base.OnStart();
            AskMicrophonePermissionAndResumenAmbientNoise();
        }

        public override void OnStop()
        {
            base.OnStop();
            StopAmbientNoise();
        }

        public void HandleActionBar()
        {
            // Any stored value other than Right, including a missing one, is treated as the left
            // ear.
            var intEarSide = Arguments.GetInt("EarSide", (int)EnumEarSide.Left);
            _earSide = intEarSide == (int)EnumEarSide.Right ? EnumEarSide.Right : EnumEarSide.Left;
            int src = _earSide == EnumEarSide.Left ? Resource.Drawable.hifit_instr_icon_pt_left : Resource.Drawable.hifit_instr_icon_pt_right;
            // Single-pane shows an up arrow on the left; two-pane passes -1 for no left icon.
            if (_singlePane)
            {
                (Activity as BaseFragmentActivity).InitializeActionBar(GetString(Resource.String.Text_PureToneTest), Resource.Drawable.ic_up_arrow, src, false, null, true);
            }
            else
            {
                (Activity as BaseFragmentActivity).InitializeActionBar(GetString(Resource.String.Text_PureToneTest), -1, src, true, null, true);
            }
            // Lets the page showing the instructions update its skip button to match whether a
            // headphone is chosen.
            var currentFragment = _adapter.GetPureToneInstructionsFragment();
            if (currentFragment is PureToneInstructionsFragment)
            {
                ((PureToneInstructionsFragment)currentFragment).HideUndideSkipInst();
            }
        }

        public void SupportedDevicesDataRecieve()
        {
            var currentItem = _viewPager.CurrentItem;
            // Only page 0 holds the supported device list, so other pages ignore the refresh; the
            // cast assumes page 0 is a PureToneInstructionsFragment.
            if (currentItem == 0)
            {
                var currentFragment = _adapter.GetPureToneInstructionsFragment();
                ((PureToneInstructionsFragment)currentFragment).RefreshSupportedList();
            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            if (actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.BackNav || actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.LeftDetail)
                _dataPass.OnBackClick();
        }

        public void ResumeAmbientNoise()
        {
            // Guards against starting a second meter loop while one is still running.
            if (_ambientTask == null || _ambientTask.IsCompleted)
            {
                // Unmutes the microphone and starts the recorder before the loop polls its
                // amplitude.
                _audioManager.MicrophoneMute = false;
                _ambienceNoiseRecorder.Start();
                _paused = false;
                // A fresh token source is needed each time because StopAmbientNoise cancels the
                // previous one.
                _tokenSource = new CancellationTokenSource();
                _cancellationToken = _tokenSource.Token;
                _ambientTask = new Task(RecordAmbienceNoise, _cancellationToken);
                _ambientTask.Start();
            }
        }

        public void StopAmbientNoise()
        {
            // Sets the flag before cancelling so the loop stops at its next check whichever it
            // sees first; clearing the task lets ResumeAmbientNoise start again.
            _paused = true;
            if (_tokenSource != null)
            {
                _tokenSource.Cancel();
            }
            _ambienceNoiseRecorder.Stop();
            _ambientTask = null;
        }

        private void RecordAmbienceNoise()
        {
            int ambNoiseToLevel = 0;
            // Maximum ClipDrawable level, at which the meter image is fully shown.
            var delta = 10000;
            while (!_paused && !_cancellationToken.IsCancellationRequested)
            {
                var amplitude = _ambienceNoiseRecorder.GetAmplitude(0);
                // Scales the amplitude by 10000 / 9 = 1111 in integer math: amplitude 9 gives 9999
                // and is shown, amplitude 10 gives 11110 and is ignored.
                int sampleNumber = amplitude * (delta / 9);
                if (ambNoiseToLevel != sampleNumber && sampleNumber <= delta)
                {
                    if (sampleNumber <= delta)
                    { 
                        ambNoiseToLevel = sampleNumber;
                    }
                    // Drawable changes must run on the UI thread; the level is captured from the
                    // loop variable.
                    Activity.RunOnUiThread(() => {
                         _clipDrawableAmbNoise.SetLevel(ambNoiseToLevel);
                    });
                    // Throttles meter updates to about two per second after each change.
                    Thread.Sleep(500);
                }
            }
        }

        public void OnFragmentNotVisible()
        {
            StopAmbientNoise();
        }

        public void OnFragmentVisibleAgain()
        {
            AskMicrophonePermissionAndResumenAmbientNoise();
            EnableNavigationBasedOnHeadphoneSelected();
        }

        private void Initialize(View view)
        {
            // Read before the views are wired, since the two-pane branch below depends on it.
            _singlePane = MFApplication.AppInstance.SinglePane;
            FindViewReferences(view);
            RegisterEventsToView();

            _txtAmbNoise.Typeface = FontManager.Instance.Body;

            _audioManager = (AudioManager)Activity.GetSystemService(Context.AudioService);

            // The child fragment manager gives the instruction pages this fragment's lifetime; the
            // arguments are forwarded to them.
            _adapter = new PureToneInstructionsAdapter(ChildFragmentManager, PageCount, Arguments);
            _viewPager.Adapter = _adapter;
            AddPageIndicatorViews();

            // The meter image's drawable must be a ClipDrawable; level 0 starts it fully clipped.
            _clipDrawableAmbNoise = (ClipDrawable)_imgAmbNoise.Drawable;
            _clipDrawableAmbNoise.SetLevel(0);

            // Runs after the adapter is set so CurrentItem is valid.
            EnableNavigationBasedOnHeadphoneSelected();

            if (!_singlePane)
            {
                UiManipulationForTabs();
            }
        }

        private void FindViewReferences(View view)
        {
            _layoutPureToneInstAmbNoise = view.FindViewById<GridLayout>(Resource.Id.layoutPureToneInstAmbNoise);
            _txtAmbNoise = view.FindViewById<TextView>(Resource.Id.txtAmbNoise);
            _imgAmbNoise = view.FindViewById<ImageView>(Resource.Id.imgAmbNoise);
            _viewPager = view.FindViewById<ViewPager>(Resource.Id.pager);
            _layoutPagerIndicator = view.FindViewById<LinearLayout>(Resource.Id.layoutPagerIndicator);
            _imgBtnPrev = view.FindViewById<ImageButton>(Resource.Id.imgBtnPrev);
            _imgBtnNext = view.FindViewById<ImageButton>(Resource.Id.imgBtnNext);
        }

        private void RegisterEventsToView()
        {
            _viewPager.PageSelected += (sender, e) =>
            {
                // A disabled dot marks the current page; its neighbours are re-enabled. For
                // example, going from page 1 to 2 enables dots 1 and 3 and disables dot 2.
                var currentPosition = _viewPager.CurrentItem;
                if (currentPosition > 0)
                    _layoutPagerIndicator.GetChildAt(currentPosition - 1).Enabled = true;
                if (currentPosition < _layoutPagerIndicator.ChildCount - 1)
                    _layoutPagerIndicator.GetChildAt(currentPosition + 1).Enabled = true;
                _layoutPagerIndicator.GetChildAt(currentPosition).Enabled = false;
                // The noise meter is hidden by default and shown again only on page 1.
                _layoutPureToneInstAmbNoise.Visibility = ViewStates.Gone;
                if (currentPosition == 0)
                { 
                    _imgBtnPrev.SetImageResource(Resource.Drawable.ic_arrow_left_btn_normal);
                }
                else if (currentPosition == 1)
                {
                    // Without a headphone, swiping to page 1 snaps back to page 0 and returns
                    // before the meter is shown.
                    if (string.IsNullOrEmpty(_configurationManager.GetHeadphoneName()))
                    {
                        _viewPager.SetCurrentItem(0, true);
                        return;
                    }
                    _layoutPureToneInstAmbNoise.Visibility = ViewStates.Visible;
                    _imgBtnPrev.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.ic_arrow_left_btn_normal, Resource.Drawable.ic_arrow_left_btn_pressed));
                }

                else if (currentPosition == _layoutPagerIndicator.ChildCount - 1)
                {
                    // The last page gets a different Next icon, since Next there starts the test.
                    _imgBtnNext.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.hifit_right_icon, Resource.Drawable.hifit_right_icon_pressed));
                }
                else if (currentPosition == _layoutPagerIndicator.ChildCount - 2)
                {
                    _imgBtnNext.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.ic_arrow_right_btn_normal, Resource.Drawable.ic_arrow_right_btn_pressed));
                }
            };
            _imgBtnPrev.Click += (sender, e) =>
            {
                var currentPosition = _viewPager.CurrentItem;
                if (currentPosition > 0)
                    _viewPager.SetCurrentItem(currentPosition - 1, true);
            };
            _imgBtnNext.Click += (sender, e) =>
            {
                var currentPosition = _viewPager.CurrentItem;
                // Next on page 0 does nothing while the headphone name is an empty string.
                if (currentPosition == 0 && _configurationManager.GetHeadphoneName() == "")
                    return;
                // Index 4 is the last page (PageCount - 1); the chosen headphone is tracked before
                // leaving.
                if (currentPosition == 4)
                {
                    var headphones = _configurationManager.GetHeadphoneName();
                    if (!string.IsNullOrEmpty(headphones))
                        AppCenterTracker.TrackHeadphone(headphones);
                    NavigateToPureToneTestActivity();
                }
                else
                {
                    _viewPager.SetCurrentItem(currentPosition + 1, true);
                }
            };
        }

        internal void NavigateToPureToneTestActivity()
        {
            Bundle pureToneTestBundle = new Bundle();
            // Keys and defaults here match the bundle built by the instruction fragment's skip
            // button.
            pureToneTestBundle.PutInt("EarSide", (int)_earSide); // 0-- Left, 1-- Right
            pureToneTestBundle.PutString("HiName", Arguments.GetString("HiName") ?? "");
            pureToneTestBundle.PutInt("MoldType", Arguments.GetInt("MoldType", (int)MoldType.Acuzon));
            pureToneTestBundle.PutBoolean("ShowInst", Arguments.GetBoolean("ShowInst", false));
            _dataPass.OnFittingClick(EnumFittingOverviewClick.PureToneTest, true, pureToneTestBundle);
        }

        private void AddPageIndicatorViews()
        {
            // One shared square LayoutParams, sized from the indicator dimension, serves every
            // dot, with 5 px side margins.
            var mParams = new LinearLayout.LayoutParams((int)Resources.GetDimension(Resource.Dimension.pureToneInstPagerIndicatorWidth), (int)Resources.GetDimension(Resource.Dimension.pureToneInstPagerIndicatorWidth));
            mParams.LeftMargin = 5;
            mParams.RightMargin = 5;
            for (var i = 0; i < PageCount; i++)
            {
                var view = new View(Activity);
                view.LayoutParameters = mParams;
                view.SetBackgroundDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.ic_tabs_inst_page_indictor_gray));
                if (i == 0)
                {
                    // The first dot starts disabled because the pager opens on page 0.
                    view.Enabled = false;
                }
                _layoutPagerIndicator.AddView(view);
            }
        }

        private void EnableNavigationBasedOnHeadphoneSelected()
        {
            var currentPosition = _viewPager.CurrentItem;
            // Only page 0 requires a headphone; other pages keep their current Next state.
            if (currentPosition == 0)
            {
                if (string.IsNullOrEmpty(_configurationManager.GetHeadphoneName()))
                {
                    _imgBtnNext.SetImageResource(Resource.Drawable.ic_arrow_right_btn_disabled);
                    // Makes Next non-clickable and shows the disabled arrow until a headphone is
                    // chosen.
                    _imgBtnNext.Clickable = false;
                }
                else
                {
                    _imgBtnNext.SetImageResource(Resource.Drawable.ic_arrow_right_btn_normal);
                    _imgBtnNext.Clickable = true;
                }
            }
        }

        internal void ShowMicrophoneAlert()
        {
            Button[] buttons = new Button[2];
            var dialog = CommonAlertDialog.ShowAlert(Activity, Resources.GetString(Resource.String.DialogTitle_MicrophoneAlert)
            , Resources.GetString(Resource.String.DialogMessage_MicrophoneAlert), new string[] {Resources.GetString(Resource.String.Yes)
                                                             , Resources.GetString(Resource.String.No)}, buttons);

            // Click handlers are attached only to the entries that ShowAlert filled in.
            if (buttons != null)
            {
                if (buttons[0] != null)
                {
                    buttons[0].Click += (object sender, EventArgs args) =>
                    {
                        dialog.Dismiss();
                        // Yes opens this app's system details screen, where the microphone
                        // permission can be changed.
                        Android.Net.Uri uri = Android.Net.Uri.Parse("package:" + Activity.PackageName);
                        Intent intent = new Intent("android.settings.APPLICATION_DETAILS_SETTINGS", uri);
                        StartActivity(intent);
                    };
                }
                if (buttons[1] != null)
                {
                    buttons[1].Click += (object sender, EventArgs args) =>
                    {
                        dialog.Dismiss();
                        // No closes the host activity.
                        Activity.Finish();
                    };
                }
            }
        }

        private void UiManipulationForTabs()
        {
            // In two-pane layouts the Prev and Next buttons get an outer side margin; reassigning
            // LayoutParameters applies the change.
            var padding = (int)Resources.GetDimension(Resource.Dimension.nav_btn_tab_padding);
            var paramsNavPageLeft = (RelativeLayout.LayoutParams)_imgBtnPrev.LayoutParameters;
            paramsNavPageLeft.SetMargins(padding,0, 0, 0);
            _imgBtnPrev.LayoutParameters = paramsNavPageLeft;
            var paramsNavPageRight = (RelativeLayout.LayoutParams)_imgBtnNext.LayoutParameters;
            paramsNavPageRight.SetMargins(0, 0, padding, 0);
            _imgBtnNext.LayoutParameters = paramsNavPageRight;
        }

        public override void OnDestroyView()
        {
            // Detaches the pager's adapter before the view goes away.
            _viewPager.Adapter = null;
            OnDestroy();
            GC.Collect();
        }

        private void AskMicrophonePermissionAndResumenAmbientNoise()
        {
            // Stores the activity in AppData before the permission request.
            AppData.ActivityContext = Activity;
            _permissionManager.AskPermission(EnumPermission.AudioRecord, (o, b) => MicrophonePermissionEventHandler(o, b), Activity);
        }

        private void MicrophonePermissionEventHandler(object o, bool isPermissionGranted)
        {
            // Only a granted permission starts the meter; a refusal leaves it stopped.
            if (isPermissionGranted)
            {
                ResumeAmbientNoise();
            }
        }
    }
}
