/*
 * Shows a yes/no/retry screen for one ear. Retry sends the device a four-band equalizer command
 * with every band at zero, and Yes or No stores the answer in the sound comfort record before
 * navigating on. OnCreateView resolves services, sets up the action bar (which fixes _singlePane
 * and _earSide) and then runs Initialize, which wires the views and loads the customer, the
 * recommendations and the sound comfort record that the button handlers use. Retry checks for a
 * headset and shows the volume dialog first, then runs the command on a background task while a
 * timer drives a progress overlay.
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
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using Timer = System.Timers.Timer;
using System.Timers;

namespace Basic.Droid.UILayer
{
    public class SoundComfortExtendedSettings:BaseFragment
    {
        /// <summary>
        /// Serializes the end-of-progress check in CheckProgress, which hides the overlay and
        /// disposes the timer.
        /// </summary>
        private readonly object _lock = new object();
        private IAcousticDeviceAccess _accousticDeviceAccess;
        private Task _acousticCommandTask;

        private ApplicationUtils _applicationUtils;
        private Button _btnNo;
        private Button _btnRetry;
        private Button _btnYes;
        private Customer _customer;
        private ICustomerDataManager _customerDataManager;
        private string _customerId;
        private IFittingCommunication _dataPass;
        private EnumEarSide _earSide;
        private Dialog _headsetDialog;
        /// <summary>
        /// Filled only for the HNM recommendation status: slot 0 holds the right-ear recommendation
        /// and slot 1 the left, and NavigateToSpeechComfort reads them in that order.
        /// </summary>
        private readonly Recommendation[] _recommendationList = new Recommendation[2];
        private ProgressBar _progressBar;
        private View _progressOverlay;
        private Recommendation _recommendation;
        private SoundComfort _sComfort;
        private bool _singlePane;
        private Timer _timer;
        private View _viewHorizontalLineAboveYes;
        private View _viewHorizontalLineBelowYes;
        private VolumeManager _volumeManager;

        private void ResolveContainerObjects()
        {
            // Each service is resolved once and stored in a field, and later calls use those
            // fields rather than the container.
            using (var scope = Foundation.Core.BusinessLayer.Configuration.AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _volumeManager = scope.Resolve<VolumeManager>();
                _accousticDeviceAccess= scope.Resolve<IAcousticDeviceAccess>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_soundcomfort_extended_settings, container, false);
            // Services must be resolved before Initialize, which calls the customer data manager.
            ResolveContainerObjects();
            // Runs before Initialize because it sets _singlePane and _earSide, which Initialize
            // and the button handlers read.
            HandleActionBar();
            Initialize(view);
            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // The hosting activity must implement IFittingCommunication, or the cast throws. All
            // navigation out of this screen goes through _dataPass.
            _dataPass = (IFittingCommunication) Activity;
        }

        public void HandleActionBar()
        {
            _singlePane = MFApplication.AppInstance.SinglePane;
            _customerId = Activity.Intent.GetStringExtra("CustomerId")??"";
            var passedEarSide = Arguments.GetInt("EarSide", (int) EnumEarSide.Left);
            // Any stored value other than Left's is treated as Right. A missing EarSide argument
            // defaults to Left.
            _earSide = passedEarSide == (int) EnumEarSide.Left ? EnumEarSide.Left : EnumEarSide.Right;
            var earIcon = _earSide == EnumEarSide.Left ? Resource.Drawable.ic_left_ear_uselected : Resource.Drawable.ic_right_ear_uselected;
            // Single pane also shows the action bar and passes false as the last argument, while
            // the tablet layout passes true.
            if(_singlePane)
            {
                ((BaseFragmentActivity) Activity).ShowActionBar();
                ((BaseFragmentActivity) Activity).InitializeActionBar (GetString(Resource.String.btnBackWithRightArrow), Resource.Drawable.btn_custom_back, earIcon, false);
            }
            else
            {
                ((BaseFragmentActivity) Activity).InitializeActionBar(GetString(Resource.String.btnBackWithRightArrow),Resource.Drawable.btn_custom_back,earIcon,true);
            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // Both the Left and LeftDetail buttons go back, and other buttons are ignored.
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
            // Replaces the intent value read in HandleActionBar with the one from Arguments,
            // falling back to an empty string.
            _customerId = Arguments.GetString("CustomerId")??"";
            _customer = _customerDataManager.GetCustomer(_customerId);
            _recommendation = _customerDataManager.GetRecommendation(_customer.CustomerId, _customer.CurrentEarSide);
            // Normal loads one recommendation for the customer's current ear side, and HNM loads
            // both ears into _recommendationList. Any other status leaves the list empty, and
            // NavigateToSpeechComfort then adds no cluster values.
            switch (_customer.RecommendationStatus)
            {
                case EnumRecommendation.Normal:
                    _recommendation = _customerDataManager.GetRecommendation(_customer.CustomerId, _customer.CurrentEarSide);
                    break;

                case EnumRecommendation.HNM:
                    _recommendationList[0] = _customerDataManager.GetRecommendation(_customer.CustomerId, EnumEarSide.Right);
                    _recommendationList[1] = _customerDataManager.GetRecommendation(_customer.CustomerId, EnumEarSide.Left);
                    break;
            }
            // The sound comfort record is loaded only for a non-empty customer id, and the Yes and
            // No handlers write to it.
            if (!string.IsNullOrEmpty(_customerId))
            {
                _sComfort = _customerDataManager.GetSoundComfort(_customerId, _earSide);
            }
        }

        private void FindViewReferences(View view)
        {
            _btnYes = view.FindViewById<Button>(Resource.Id.buttonYes);
            _btnNo = view.FindViewById<Button>(Resource.Id.buttonNo);
            _btnRetry = view.FindViewById<Button>(Resource.Id.buttonRetry);
            _viewHorizontalLineAboveYes = view.FindViewById<View>(Resource.Id.viewHorizontalLineAboveYes);
            _viewHorizontalLineBelowYes = view.FindViewById<View>(Resource.Id.viewHorizontalLineBelowYes);
            _progressOverlay = view.FindViewById<View>(Resource.Id.ProgressOverlay);
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.DevicesPlayProgress);
        }

        private void RegisterEventsToView()
        {
            // Each press goes through the headset and volume checks again before anything is sent.
            _btnRetry.Click += delegate 
            { 
                SendFourBandCommands(); 
            };

            _btnYes.Click += delegate
            {
                // The Yes state is saved before navigating. The forwarded customer id comes from
                // the activity intent, not from Arguments.
                _sComfort.EqualizerSupportStatus = EnumEqualizerState.Yes;
                _customerDataManager.SaveSoundComfort(_sComfort);
                var bundle = new Bundle();
                bundle.PutString("CustomerId", Activity.Intent.GetStringExtra("CustomerId")??"");
                bundle.PutInt("EarSide",(int)_earSide);
                // Single pane routes to ExtendedSettingsFragment and the tablet layout to
                // FourBandEqualizer, both with the same bundle.
                if(_singlePane)
                {
                    _dataPass.OnFittingClick(EnumFittingOverviewClick.ExtendedSettingsFragment,true,bundle);
                }
                else
                {
                    _dataPass.OnFittingClick(EnumFittingOverviewClick.FourBandEqualizer,true,bundle);
                }
            };

            _btnNo.Click += delegate
            {
                // Saves the No state, returns to the speech comfort step and then tells the
                // activity that the speech comfort fragment was popped.
                _sComfort.EqualizerSupportStatus = EnumEqualizerState.No;
                _customerDataManager.SaveSoundComfort(_sComfort);
                NavigateToSpeechComfort();
                _dataPass.HandlePoppedSpeechComfortFragment();
            };
        }

        private void NavigateToSpeechComfort()
        {
            // Single pane pops the back stack down to the fragment tagged with the SpeechComfort
            // name. The tablet layout instead opens SpeechComfort anew, with a bundle that carries
            // its inputs.
            if (_singlePane)
            {
                var ftManager = new FragmentTransactionManager(Activity);
                ftManager.PopFragmentsUptoFragmentId(EnumFittingOverviewClick.SpeechComfort.ToString());
                ftManager.CommitFragmentTransaction();
            }
            else
            {
                var args = new Bundle();
                args.PutString("CustomerId", _customerId);
                args.PutInt("EarSide", (int)_earSide);
                args.PutInt("RecommendationStatus", (int)_customer.RecommendationStatus);
                args.PutBoolean("IsAudiogramExists", _customer.IsAudiogramExists);
                // Normal puts one cluster under the key for the current ear side, and HNM puts
                // both: right from slot 0 and left from slot 1. Example: a Normal customer whose
                // current side is Right gets only ClusterRight.
                switch (_customer.RecommendationStatus)
                {
                    case EnumRecommendation.Normal:
                        args.PutString(_customer.CurrentEarSide == EnumEarSide.Right ? "ClusterRight" : "ClusterLeft", _recommendation.Cluster.ToString());
                        break;
                    case EnumRecommendation.HNM:
                        args.PutString("ClusterRight", _recommendationList[0].Cluster.ToString());
                        args.PutString("ClusterLeft", _recommendationList[1].Cluster.ToString());
                        break;
                    default:
                        break;
                }

                _dataPass.OnFittingClick(EnumFittingOverviewClick.SpeechComfort, false, args);
            }
        }

        private void ApplyStyles()
        {
            _btnYes.Typeface = FontManager.Instance.Body;
            _btnNo.Typeface = FontManager.Instance.Body;
            _btnRetry.Typeface = FontManager.Instance.Body;
            // StateListAnimator exists from Lollipop on, and setting it to null removes the
            // default press elevation animation.
            if ((int) Build.VERSION.SdkInt >= Build.VERSION_CODES.Lollipop)
            {
                _btnYes.StateListAnimator = null;
                _btnNo.StateListAnimator = null;
                _btnRetry.StateListAnimator = null;
            }
            _btnYes.SetAllCaps(false);
            _btnNo.SetAllCaps(false);
            _btnRetry.SetAllCaps(false);
        }

        private void SendFourBandCommands()
        {
            // A connected headset blocks playback: an alert is shown and nothing is sent.
            if (_applicationUtils.IsHeadsetConnected())
            {
                ShowHeadsetAlert();
                return;
            }

            // When ShowVolumeDialog returns null, the command is sent at once. Otherwise this
            // method runs again when the dialog is dismissed, and only if the volume is then in
            // range.
            var volumeDialog = _volumeManager.ShowVolumeDialog(Activity);
            if (volumeDialog == null)
            {
                ShowProgressBar();
                // The device command runs on a background task so that the UI thread stays free to
                // advance the progress bar.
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
            // it. When slot 0 is still null, no click handler is attached.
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
            setViewStyle.SetButtonWidth(_btnYes);
            setViewStyle.SetButtonWidth(_btnNo);
            setViewStyle.SetButtonWidth(_btnRetry);
            // The tablet layout sizes the three buttons through SetViewStyle and hides the divider
            // lines around Yes.
            _viewHorizontalLineAboveYes.Visibility = ViewStates.Gone;
            _viewHorizontalLineBelowYes.Visibility = ViewStates.Gone;
        }

        private void ShowProgressBar()
        {
            _progressOverlay.Visibility = ViewStates.Visible;
            // Progress runs from 26 to 364 in steps of 26, one step every 260 ms. That is (364 −
            // 26) / 26 = 13 ticks, about 3.4 seconds, set by the timer alone and not by when the
            // device command finishes.
            _progressBar.Max = 364;
            _progressBar.Progress = 26;

            // System.Timers.Timer raises Elapsed on a pool thread, so OnTimeEvent moves to the UI
            // thread before touching views.
            _timer = new Timer {Enabled = true, Interval = 260};
            _timer.Elapsed += OnTimeEvent;
        }

        private void OnTimeEvent(object sender, ElapsedEventArgs e)
        {
            // Activity is read once into a local. If the fragment is no longer attached, the timer
            // is disposed and no further ticks update the views.
            var activity = Activity;
            if (activity == null)
            {
                _timer.Dispose();
                return;
            }
            activity.RunOnUiThread(() =>
            {
                _progressBar.IncrementProgressBy(26);
                CheckProgress(_progressBar.Progress);
            });
        }

        public void CheckProgress(int progress)
        {
            lock (_lock)
            {
                // Once progress reaches Max, the overlay is hidden and disposing the timer ends
                // the ticks.
                if (progress >= _progressBar.Max)
                {
                    _progressOverlay.Visibility = ViewStates.Gone;
                    _timer.Dispose();
                }
            }
        }
    }
}
