/*
 * Shows a single Test button for one ear. After headset and volume checks, it sends a four-band
 * equalizer command with all bands at zero on a background task, while a timer animates a progress
 * overlay. When the bar fills, the customer id and ear side go to the hosting activity through
 * OnFittingClick with SpeechComfortExtendedSettings. OnCreateView sets _singlePane and resolves
 * services before HandleActionBar and Initialize, both of which read the ear side from Arguments.
 * OnDestroyView disposes the timer so that ticks stop with the view.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acoustic.Core.BusinessLayer.DeviceAccess;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using Timer = System.Timers.Timer;
using System.Timers;

namespace Basic.Droid.UILayer
{
    public class SoundComfortExtendedTest:BaseFragment
    {
        /// <summary>
        /// Serializes the completion check in CheckProgress, which disposes the timer and
        /// navigates.
        /// </summary>
        private readonly object _lock = new object();
        private IAcousticDeviceAccess _accousticDeviceAccess;
        private Task _acousticCommandTask;

        private ApplicationUtils _applicationUtils;
        private Button _btnTest;
        private ICustomerDataManager _customerDataManager;
        private string _customerId;
        private IFittingCommunication _dataPass;

        private EnumEarSide _earSide;
        private Dialog _headsetDialog;
        private ProgressBar _progressBar;
        private View _progressOverlay;
        private SoundComfort _sComfort;
        private bool _singlePane;
        private Timer _timer;
        private TextView _txtTestMsg;
        private View _viewHorizontalLineAboveTest;
        private View _viewHorizontalLineBelowTest;
        private VolumeManager _volumeManager;

        private void ResolveContainerObjects()
        {
            using (var scope = Foundation.Core.BusinessLayer.Configuration.AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _volumeManager = scope.Resolve<VolumeManager>();
                _accousticDeviceAccess = scope.Resolve<IAcousticDeviceAccess>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_soundcomfort_extended_test, container, false);
            // Set here, before HandleActionBar and Initialize, because both branch on it.
            _singlePane = MFApplication.AppInstance.SinglePane;
            // Services must exist before Initialize queries the customer data manager.
            ResolveContainerObjects();
            HandleActionBar();
            Initialize(view);
            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // The hosting activity must implement IFittingCommunication, or the cast throws. Back
            // and completion navigation both go through _dataPass.
            _dataPass = (IFittingCommunication) Activity;
        }

        public override void OnDestroyView()
        {
            // The timer is null if Test was never pressed. Disposing it here stops ticks that
            // would otherwise reach a destroyed view.
            _timer?.Dispose();
            base.OnDestroyView();
        }

        public void HandleActionBar()
        {
            // The intent id read here is replaced in Initialize by the Arguments value.
            _customerId = Activity.Intent.GetStringExtra("CustomerId")??"";
            var passedEarSide = Arguments.GetInt("EarSide", (int) EnumEarSide.Left);
            // Any value other than Left's maps to Right, and a missing argument defaults to Left.
            _earSide = passedEarSide == (int) EnumEarSide.Left ? EnumEarSide.Left : EnumEarSide.Right;
            var earIcon = _earSide == EnumEarSide.Left ? Resource.Drawable.ic_left_ear_uselected : Resource.Drawable.ic_right_ear_uselected;
            if(_singlePane)
            {
                ((BaseFragmentActivity) Activity).ShowActionBar();
                ((BaseFragmentActivity) Activity).InitializeActionBar (GetString(Resource.String.btnBackWithRightArrow), Resource.Drawable.btn_custom_back, earIcon, false);
            }
            else
            {
                ((BaseFragmentActivity) Activity).InitializeActionBar(GetString(Resource.String.btnBackWithRightArrow), Resource.Drawable.btn_custom_back, earIcon, true);
            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            if (actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.Left ||
                actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.LeftDetail)
            {
                _dataPass.OnBackClick();
            }
        }


        private void Initialize(View view)
        {
            FindViewReferences(view);
            RegisterEventsToView();
            ApplyStyles();
            if (!_singlePane)
            {
                UiManipulationsForTab();
            }
            // The ear side is read again from Arguments with the same Left default, so Initialize
            // sets it itself.
            var passedEarSide = Arguments.GetInt("EarSide", (int) EnumEarSide.Left);
            _earSide = passedEarSide == (int) EnumEarSide.Left ? EnumEarSide.Left : EnumEarSide.Right;
            _customerId = Arguments.GetString("CustomerId")??"";
            // No sound comfort record is loaded for an empty customer id.
            if (!string.IsNullOrEmpty(_customerId))
            {
                _sComfort = _customerDataManager.GetSoundComfort(_customerId, _earSide);
            }
        }

        private void FindViewReferences(View view)
        {
            _btnTest = view.FindViewById<Button>(Resource.Id.buttonTest);
            _txtTestMsg = view.FindViewById<TextView>(Resource.Id.textViewTestMsg);
            _viewHorizontalLineAboveTest = view.FindViewById<View>(Resource.Id.viewHorizontalLineAboveTest);
            _viewHorizontalLineBelowTest = view.FindViewById<View>(Resource.Id.viewHorizontalLineBelowTest);
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.DevicesPlayProgress);
            _progressOverlay = view.FindViewById<View>(Resource.Id.ProgressOverlayTest);

        }

        private void RegisterEventsToView()
        {
            // Each press reruns the headset and volume checks before sending.
            _btnTest.Click += delegate
            {
                SendFourBandCommands();
            };
        }

        private void ShowProgressBar()
        {
            _progressOverlay.Visibility = ViewStates.Visible;
            // Progress runs from 26 to 364 in steps of 26, one step every 260 ms. That is 13
            // ticks, about 3.4 seconds, set by the timer and not by the device command.
            _progressBar.Max = 364;
            _progressBar.Progress = 26;

            // Elapsed fires on a pool thread, so OnTimeEvent moves to the UI thread before
            // touching views.
            _timer = new Timer {Enabled = true, Interval = 260};
            _timer.Elapsed += OnTimeEvent;
        }

        private void OnTimeEvent(object sender, ElapsedEventArgs e)
        {
            var activity = Activity;
            // When the fragment is detached, the tick is dropped without disposing the timer,
            // which OnDestroyView disposes.
            if (activity == null)
                return;
            activity.RunOnUiThread(() =>
            {
                // Skips ticks that were queued before the view was destroyed, since the progress
                // views belong to it.
                if (View == null)
                    return;
                _progressBar.IncrementProgressBy(26);
                CheckProgress(_progressBar.Progress);
            });
        }

        public void CheckProgress(int progress)
        {
            lock (_lock)
            {
                // On reaching Max, hides the overlay, stops the timer and moves on. The forwarded
                // customer id is read from Arguments, or is empty if absent.
                if (progress >= _progressBar.Max)
                {
                    _progressOverlay.Visibility = ViewStates.Gone;
                    _timer.Dispose();
                    var bundle = new Bundle();
                    bundle.PutString("CustomerId", Arguments.GetString("CustomerId")??"");
                    bundle.PutInt("EarSide", (int)_earSide);
                    _dataPass.OnFittingClick(EnumFittingOverviewClick.SpeechComfortExtendedSettings, true, bundle);
                }
            }
        }

        private void ApplyStyles()
        {
            _btnTest.Typeface = FontManager.Instance.Body;
            _txtTestMsg.Typeface = FontManager.Instance.Body;

            // StateListAnimator exists from Lollipop on, and null removes the default press
            // elevation animation.
            if ((int) Build.VERSION.SdkInt >= Build.VERSION_CODES.Lollipop)
                _btnTest.StateListAnimator = null;
            _btnTest.SetAllCaps(false);
        }

        private void SendFourBandCommands()
        {
            if (_applicationUtils.IsHeadsetConnected())
            {
                ShowHeadsetAlert();
                return;
            }

            // When ShowVolumeDialog returns null, the command is sent at once. Otherwise this
            // method runs again on dismissal, and only if the volume is then in range.
            var volumeDialog = _volumeManager.ShowVolumeDialog(Activity);
            if (volumeDialog == null)
            {
                ShowProgressBar();
                // The command runs off the UI thread so that the progress timer can keep updating
                // the bar.
                _acousticCommandTask = new Task(PlayAcousticCommands);
                _acousticCommandTask.Start();
            }
            else
            {
                volumeDialog.SetOnDismissListener(new OnVolumeDismissListener(() =>
                {
                    if (_volumeManager.IsDeviceVolumeInRange())
                        SendFourBandCommands();
                }));
            }
        }

        private void PlayAcousticCommands()
        {
            // All four bands are set to 0 for the selected ear.
            IDictionary<EnumFourBandEqualizer, int> fbeValues = new Dictionary<EnumFourBandEqualizer, int>();
            fbeValues.Add(EnumFourBandEqualizer.BandOne, 0);
            fbeValues.Add(EnumFourBandEqualizer.BandTwo, 0);
            fbeValues.Add(EnumFourBandEqualizer.BandThree, 0);
            fbeValues.Add(EnumFourBandEqualizer.BandFour, 0);

            _accousticDeviceAccess.SendFourBandEqualizerCommand(fbeValues, _earSide);
        }

        private void ShowHeadsetAlert(EnumCluster cluster = EnumCluster.P1)
        {
            // Avoids stacking a second alert while one is still showing.
            if (_headsetDialog != null && _headsetDialog.IsShowing)
                return;

            // A one-element array is passed to ShowAlert so that the OK button can be placed in
            // it. If slot 0 stays null, no click handler is attached.
            Button[] btnOk = {null};
            _headsetDialog = CommonAlertDialog.ShowAlert(Activity, Resources.GetString(Resource.String.textHeadsetConnected),
                Resources.GetString(Resource.String.textRemoveHeadsetAndPlay), new[] {Resources.GetString(Resource.String.textOk)},
                btnOk);
            if (btnOk[0] != null)
            {
                btnOk[0].Click += delegate { _headsetDialog.Dismiss(); };
            }
        }

        private void UiManipulationsForTab()
        {
            var setViewStyle = new SetViewStyle(Activity);
            setViewStyle.SetButtonWidth(_btnTest);
            // The tablet layout sizes the button through SetViewStyle and hides the divider lines
            // around it.
            _viewHorizontalLineAboveTest.Visibility = ViewStates.Gone;
            _viewHorizontalLineBelowTest.Visibility = ViewStates.Gone;
        }
    }
}
