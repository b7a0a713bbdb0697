/*
 * Runs a hearing test for one ear as a fragment: a pager of four or five pages, one per test tone,
 * with an optional fifth page, while a background task samples the microphone to drive an
 * ambient-noise meter and raise alerts. The media volume is pushed to a fixed test level on resume
 * and put back on stop. A priority rule makes sure only one break alert is shown at a time. The
 * user's choices drive the flow: pressing Next on the last page saves each page's seekbar value
 * into the ear's audiogram. It then asks the host activity to open the other ear's test or to show
 * the result.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.PureTone;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Permission;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using MobileFitting.Droid.ApplicationLayer.PureToneEstimation;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using PureTonePlayer = Basic.Droid.ApplicationLayer.PureTone.PureTonePlayer;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// State is spread across lifecycle callbacks, pager events, a background recording task and a
    /// timer thread, so most fields are read and written from more than one of these paths.
    /// </summary>
    public class PureToneTestActivity : AudioManagerFragment
    {
        /// <summary>
        /// Tag passed to the logger for every entry this fragment writes.
        /// </summary>
        private const string LogTag = "PureToneTestActivity";

        /// <summary>
        /// The break alert currently on screen, if any; together with _dialogtype it decides
        /// whether a new alert may replace it.
        /// </summary>
        private Dialog _alertDialog;
        private AmbienceNoiseRecorder _ambienceNoiseRecorder;
        /// <summary>
        /// Set by StopAmbientNoise and read by the recording loop as one of its two exit
        /// conditions.
        /// </summary>
        private bool _paused;
        private Task _ambientTask;
        private ApplicationUtils _applicationUtils;
        private AudioManager _audioManager;
        private CancellationTokenSource _tokenSource;
        private CancellationToken _cancellationToken;
        private ClipDrawable _clipDrawableAmbNoise;
        private IConfigurationManager _configurationManager;
        /// <summary>
        /// Number of positive microphone samples since the last timer tick; paired with _avgSum to
        /// compute the running average.
        /// </summary>
        private int _count;
        private Customer _customer;
        private ICustomerDataManager _customerDataManager;
        private string _customerId;
        private IFittingCommunication _dataPass;
        private IDeviceAudioManager _deviceAudioManager;
        /// <summary>
        /// Type of the alert last shown; compared with a new type to decide which alert wins.
        /// </summary>
        private DialogTypes _dialogtype;
        /// <summary>
        /// Set when the user jumps to the last page through GoToInstrustion; makes Next finish
        /// without saving. It is cleared again when the page before the last is selected in
        /// five-page mode.
        /// </summary>
        private bool _doNotSavePte;
        private EnumEarSide _earSide;
        private bool _fromPureToneTest;
        private ImageView _imgAmbNoise;
        private ImageButton _imgBtnPrev, _imgBtnNext;
        /// <summary>
        /// Despite the name, this is the test volume: the stream maximum, one step lower for one
        /// configured device. It is set in OnResume.
        /// </summary>
        private int _initialmediaVolume;
        private IPureTonePlayer _iPureTonePlayer;
        /// <summary>
        /// Set through SetIsSkippedState; makes Next on the last page navigate without saving.
        /// Cleared when page 0 is selected.
        /// </summary>
        private bool _isSkipped;
        private LinearLayout _layoutPagerIndicator;
        private GridLayout _layoutPureToneInstAmbNoise;
        private ILogger _logger;
        private IPermissionManager _permissionManager;
        private PureTonePlayer _pureTonePlayer;
        private bool _singlePane;
        private TextView _txtAmbNoise;
        private ViewPager _viewPager;
        /// <summary>
        /// Volume to restore when the test ends; -1 means none was captured and suppresses
        /// ResetDeviceMediaVolume.
        /// </summary>
        private int _resetMediaVolume = -1;
        /// <summary>
        /// Five when instructions are shown, otherwise four; set in Initialize from the "ShowInst"
        /// argument.
        /// </summary>
        private int _pageCount = 5;
        /// <summary>
        /// Sum of positive raw amplitudes since the last timer tick, shared between the recording
        /// task and timer_Elapsed.
        /// </summary>
        private int _avgSum;

        /// <summary>
        /// The scope is disposed on exit, so the resolved objects must not depend on it staying
        /// alive; all of them are stored in fields for the fragment's lifetime.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _deviceAudioManager = scope.Resolve<IDeviceAudioManager>();
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _pureTonePlayer = scope.Resolve<PureTonePlayer>();
                _ambienceNoiseRecorder = scope.Resolve<AmbienceNoiseRecorder>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _logger = scope.Resolve<ILogger>();
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _iPureTonePlayer = scope.Resolve<IPureTonePlayer>();
                _permissionManager = scope.Resolve<IPermissionManager>();
            }
        }

        /// <summary>
        /// The order matters: services are resolved before Initialize uses them, and Initialize
        /// sets _earSide before HandleActionBar picks the left or right tab image.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.activity_puretoneTest, container, false);

            _fromPureToneTest = Arguments.GetBoolean("FromPureTone", false);
            ResolveContainerObjects();
            Initialize(view);
            HandleActionBar();

            _audioManager.RequestAudioFocus(this, Stream.Music, AudioFocus.Gain);

            // On a first run, the volume the user had is captured so it can be restored later.
            // When this test follows an earlier one, the value passed in the arguments is used
            // instead, so the volume from before the first test is carried forward.
            if (!_fromPureToneTest)
            {
                _resetMediaVolume = (int)(_deviceAudioManager.GetDeviceCurrentVolume() * 1.0f);
            }
            else
            {
                _resetMediaVolume = Arguments.GetInt("ResetMediaVolume");
            }

            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The host activity must implement IFittingCommunication; otherwise this cast throws
            // when the fragment is attached.
            _dataPass = (IFittingCommunication)Activity;
        }

        /// <summary>
        /// The two action-bar setups differ only in the fourth argument, which depends on whether
        /// the app runs single-pane or with tabs.
        /// </summary>
        public void HandleActionBar()
        {
            int imgRes = _earSide == EnumEarSide.Right ? Resource.Drawable.Tab_Right : Resource.Drawable.Tab_Left;
            String imgDes = _earSide.ToString();

            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.productname_Pte), Resource.Drawable.Back_Unpressed, imgRes, false, imgDes, true);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.productname_Pte), Resource.Drawable.Back_Unpressed, imgRes, true, imgDes, true);
            }
        }

        /// <summary>
        /// Stops the microphone task and detaches from the volume and headset events while another
        /// fragment is in front.
        /// </summary>
        public void OnFragmentNotVisible()
        {
            StopAmbientNoise();
            VolumeContentObserver.OnMediaVolumeChanged -= MediaVolumeChangeListener;
            AudioInOutBroadCastReceiver.OnHeadSetStateChangedChanged -= HeadsetStateChangedListener;
        }

        public void OnFragmentVisibleAgain()
        {
            AskForMicrophonePermission();
            SetDeviceMediaVolume();
            // Removing before adding keeps the handler from being subscribed twice if this is
            // called repeatedly.
            VolumeContentObserver.OnMediaVolumeChanged -= MediaVolumeChangeListener;
            VolumeContentObserver.OnMediaVolumeChanged += MediaVolumeChangeListener;
            AudioInOutBroadCastReceiver.OnHeadSetStateChangedChanged -= HeadsetStateChangedListener;
            AudioInOutBroadCastReceiver.OnHeadSetStateChangedChanged += HeadsetStateChangedListener;
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // Only the two left-side action-bar buttons are handled, and both go back; any other
            // button is ignored.
            if (actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.LeftCustomer || actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.LeftDetail)
            {
                _dataPass.OnBackClick();
            }
        }

        public override void OnStart()
        {
            base.OnStart();

            // Ambient-noise recording starts only from the permission callback, so asking here is
            // what starts the meter each time the fragment starts.
            AskForMicrophonePermission();
        }

        public override void OnResume()
        {
            base.OnResume();
            _audioManager.RequestAudioFocus(this, Stream.Music, AudioFocus.Gain);
            ShowWiredHeadsetNotConnected(_audioManager.WiredHeadsetOn);
            // The test level is the stream maximum. For example, a maximum of 15 gives 15, or 14
            // for the device named below.
            _initialmediaVolume = (int)(_audioManager.GetStreamMaxVolume(Stream.Music) * 1.0f);

            //Media volume is reduced by 1 for this device before initiating pure tone test
            if (_configurationManager.GetDeviceName() == "Medtronic")
            {
                _initialmediaVolume -= 1;
            }

            SetDeviceMediaVolume();

            // These pure-tone player events are forwarded to the pager's page fragments through
            // PureToneOnStop and PureToneOnStart.
            _iPureTonePlayer.OnStop += PureToneOnStop;
            _iPureTonePlayer.OnStart += PureToneOnStart;
        }

        /// <summary>
        /// The guard stops a second recording task from starting while one is still running. A
        /// fresh token source is created each time because the previous one may already have been
        /// cancelled.
        /// </summary>
        public void ResumeAmbientNoise()
        {
            if (_ambientTask == null || _ambientTask.IsCompleted)
            {
                _audioManager.MicrophoneMute = false;
                _ambienceNoiseRecorder.Start();
                _paused = false;
                _tokenSource = new CancellationTokenSource();
                _cancellationToken = _tokenSource.Token;
                _ambientTask = new Task(RecordAmbienceNoise, _cancellationToken);
                _ambientTask.Start();
            }
        }

        /// <summary>
        /// The task reference is cleared right away rather than awaited, so ResumeAmbientNoise can
        /// start a new task even if the old loop has not yet seen the pause flag.
        /// </summary>
        public void StopAmbientNoise()
        {
            _paused = true;

            if (_tokenSource != null)
            {
                _tokenSource.Cancel();
            }

            _ambienceNoiseRecorder.Stop();
            _ambientTask = null;
        }

        /// <summary>
        /// Does nothing unless a headset is connected and the current volume differs from the test
        /// level. Because &amp;&amp; binds tighter than ||, the condition reads as five pages and
        /// not on the last page, or any page with four pages. If the volume still differs after the
        /// attempt, for example because the system refused the change, a VolumeMax alert asks the
        /// user to adjust it.
        /// </summary>
        private void SetDeviceMediaVolume()
        {
            if (_deviceAudioManager.IsHeadsetConnected() && _initialmediaVolume != _deviceAudioManager.GetDeviceCurrentVolume())
            {
                if (_pageCount == 5 && (_viewPager.CurrentItem != _pageCount - 1) || _pageCount == 4)
                {
                    try
                    {
                        // Exceptions are discarded here; the re-read below decides whether the
                        // change took effect.
                        _audioManager.SetStreamVolume(Stream.Music, _initialmediaVolume, VolumeNotificationFlags.ShowUi);
                    }
                    catch (Exception)
                    {
                    }

                    if (_initialmediaVolume != _deviceAudioManager.GetDeviceCurrentVolume())
                         ShowPureToneBreakAlert(Resource.String.dialog_withvolume, DialogTypes.VolumeMax);
                }
            }
        }

        /// <summary>
        /// Restores the volume captured in OnCreateView, but only with a headset connected, a
        /// captured value present and the volume not already equal to it.
        /// </summary>
        private void ResetDeviceMediaVolume()
        {
            if (_deviceAudioManager.IsHeadsetConnected() && _resetMediaVolume != -1 && _resetMediaVolume != _deviceAudioManager.GetDeviceCurrentVolume())
            {
                try
                {
                    _audioManager.SetStreamVolume(Stream.Music, _resetMediaVolume, VolumeNotificationFlags.ShowUi);
                }
                catch (Exception)
                {
                }

            }
        }

        public override void OnStop()
        {
            base.OnStop();
            // When this test follows an earlier one, the volume is left at the test level; only
            // the first run in the chain restores it.
            if (!_fromPureToneTest)
            {
                ResetDeviceMediaVolume();
            }

            StopAmbientNoise();
            _pureTonePlayer.StopPureToneTask();
            // Only the stop handler is removed here; OnResume adds both handlers again.
            _iPureTonePlayer.OnStop -= PureToneOnStop;
        }

        private void Initialize(View view)
        {
            Initialize();
            _singlePane = MFApplication.AppInstance.SinglePane;
            // A missing extra becomes an empty id rather than null before the customer and
            // audiogram lookups.
            _customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
            _customer = _customerDataManager.GetCustomer(_customerId);
            _iPureTonePlayer.InitializePlayer(_configurationManager.GetDeviceName(), _configurationManager.GetHeadphoneName());
            _deviceAudioManager.InitializeDeviceAudioManager(Activity);

            int earSide = Arguments.GetInt("EarSide", 0);
            // Any value other than Right, including the default 0, selects the left ear.
            _earSide = earSide == (int)EnumEarSide.Right ? EnumEarSide.Right : EnumEarSide.Left;

            FindViewReferences(view);
            StyleViews();

            bool showInst = Arguments.GetBoolean("ShowInst", false);

            if (!showInst)
            {
                _pageCount = 4;
            }

            // Looked up here, so _audioManager is null until Initialize runs; OnCreateView
            // requests audio focus only after this.
            _audioManager = (AudioManager)Activity.GetSystemService("audio");
            RegisterEventsToView();

            Audiogram audiogram = _customerDataManager.GetAudiogram(_customerId, _earSide);
            // The ear's stored audiogram, which may be null, is handed to the adapter together
            // with the page count and the fragment arguments.
            _viewPager.Adapter = new PureToneTestAdapter(Activity, ChildFragmentManager, _pageCount, audiogram, Arguments);
            AddPageIndicatorViews();
            _clipDrawableAmbNoise = (ClipDrawable)_imgAmbNoise.Drawable;
            // The meter starts empty; RecordAmbienceNoise raises its level from 0 up to 10000.
            _clipDrawableAmbNoise.SetLevel(0);

            if (!_singlePane)
            {
                UiManipulationForTabs();
            }
        }

        private void FindViewReferences(View view)
        {
            _layoutPureToneInstAmbNoise = view.FindViewById<GridLayout>(Resource.Id.layoutPureToneInstAmbNoise);
            _txtAmbNoise = view.FindViewById<TextView>(Resource.Id.textAmbNoise);
            _imgAmbNoise = view.FindViewById<ImageView>(Resource.Id.imgAmbNoise);
            _viewPager = view.FindViewById<ViewPager>(Resource.Id.pager);
            _layoutPagerIndicator = view.FindViewById<LinearLayout>(Resource.Id.layoutPagerIndicator);
            _imgBtnPrev = view.FindViewById<ImageButton>(Resource.Id.imgBtnPrev);
            _imgBtnNext = view.FindViewById<ImageButton>(Resource.Id.imgBtnNext);
        }

        private void StyleViews()
        {
            _txtAmbNoise.Typeface = FontManager.Instance.Body;
        }

        private void RegisterEventsToView()
        {
            // On every page change, any playing tone is stopped, the indicator dots are updated
            // and the buttons are restyled. The volume is then set or restored depending on which
            // page is now showing.
            _viewPager.PageSelected += (object sender, ViewPager.PageSelectedEventArgs e) =>
            {
                _pureTonePlayer.StopPureToneTask();

                int selectedIndex = _viewPager.CurrentItem;
                if (selectedIndex > 0)
                {
                    // The selected dot is shown by being disabled; its neighbours are enabled
                    // again so that only the current page's dot is disabled after a move of one
                    // page.
                    _layoutPagerIndicator.GetChildAt(selectedIndex - 1).Enabled = true;
                }
                if (selectedIndex < _layoutPagerIndicator.ChildCount - 1)
                {
                    _layoutPagerIndicator.GetChildAt(selectedIndex + 1).Enabled = true;
                }
                _layoutPagerIndicator.GetChildAt(selectedIndex).Enabled = false;

                if (selectedIndex == 0)
                {
                    _isSkipped = false;
                    _imgBtnPrev.SetImageResource(Resource.Drawable.Back_Unpressed);
                }
                else if (selectedIndex == 1)
                {
                    _imgBtnPrev.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.back_enabled, Resource.Drawable.back_pressed));
                }
                else if (_pageCount == 5 && selectedIndex == _layoutPagerIndicator.ChildCount - 1)
                {
                    _imgBtnNext.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.Forward_Unpressed, Resource.Drawable.Forward_Pressed));
                    _layoutPureToneInstAmbNoise.Visibility = ViewStates.Gone;
                }
                else if (selectedIndex == _layoutPagerIndicator.ChildCount - 2)
                {
                    _imgBtnNext.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.next_enabled, Resource.Drawable.next_pressed));
                    _layoutPureToneInstAmbNoise.Visibility = ViewStates.Visible;
                }
                else if (_pageCount == 4 && selectedIndex == _layoutPagerIndicator.ChildCount - 1)
                {
                    _imgBtnNext.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.Forward_Unpressed, Resource.Drawable.Forward_Pressed));
                }

                if (_pageCount == 5)
                {
                    // In five-page mode, reaching the last page restores the user's volume, and
                    // stepping back to the page before it reapplies the test volume.
                    if (selectedIndex == _pageCount - 1)
                    {
                        ResetDeviceMediaVolume();
                    }
                    else if (selectedIndex == _pageCount - 2)
                    {
                        SetDeviceMediaVolume();
                        _doNotSavePte = false;
                    }
                }

                // In four-page mode the last page is a test page, so the test volume is enforced
                // on it.
                if (_pageCount == 4 && selectedIndex == _pageCount - 1)
                {
                    SetDeviceMediaVolume();
                }
            };

            _imgBtnPrev.Click += (object sender, EventArgs e) =>
            {
                int selectedIndex = _viewPager.CurrentItem;
                if (selectedIndex > 0)
                {
                    _viewPager.SetCurrentItem(selectedIndex - 1, true);
                }
            };

            _imgBtnNext.Click += (object sender, EventArgs e) =>
            {
                int selectedIndex = _viewPager.CurrentItem;
                // Next on the last page finishes the test. With _doNotSavePte it reports the
                // result without saving. Otherwise it saves unless the test was skipped, in which
                // case it only navigates.
                if (selectedIndex == _pageCount - 1)
                {
                    if (_doNotSavePte)
                    {
                        _dataPass.OnFittingResult(EnumFittingOverviewClick.PureToneTest, "", null);
                    }
                    else if (!_isSkipped)
                    {
                        SavePureToneAndNavigate();
                    }
                    else
                    {
                        NavigateToNextEarOrOverview();
                    }
                    // Runs after navigation has already been requested, so no tone keeps playing
                    // once the test is left.
                    _pureTonePlayer.StopPureToneTask();
                }
                else
                {
                    _viewPager.SetCurrentItem(selectedIndex + 1, true);
                }
            };


            // Remove-then-add keeps the static events from holding two subscriptions when the view
            // is created again.
            VolumeContentObserver.OnMediaVolumeChanged -= MediaVolumeChangeListener;
            VolumeContentObserver.OnMediaVolumeChanged += MediaVolumeChangeListener;
            AudioInOutBroadCastReceiver.OnHeadSetStateChangedChanged -= HeadsetStateChangedListener;
            AudioInOutBroadCastReceiver.OnHeadSetStateChangedChanged += HeadsetStateChangedListener;
        }

        /// <summary>
        /// Any volume change that leaves the device off the test level stops the tone and raises a
        /// VolumeChange alert; a change back to the test level is ignored.
        /// </summary>
        private void MediaVolumeChangeListener()
        {
            if (_initialmediaVolume != _deviceAudioManager.GetDeviceCurrentVolume())
            {
                _pureTonePlayer.StopPureToneTask();
                ShowPureToneBreakAlert(Resource.String.dialog_withvolume_change, DialogTypes.VolumeChange);
            }
        }

        private void HeadsetStateChangedListener(bool headsetPlugged)
        {
            ShowWiredHeadsetNotConnected(headsetPlugged);
        }

        /// <summary>
        /// One dot per page is added; they share one layout-params object. The first dot starts
        /// disabled because page 0 is selected at first.
        /// </summary>
        private void AddPageIndicatorViews()
        {
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams((int)Resources.GetDimension(Resource.Dimension.puretone_indicator_size), (int)Resources.GetDimension(Resource.Dimension.puretone_indicator_size));
            layoutParams.LeftMargin = 5;
            layoutParams.RightMargin = 5;

            for (int i = 0; i < _pageCount; i++)
            {
                View indicatorView = new View(Activity);
                indicatorView.LayoutParameters = layoutParams;
                indicatorView.SetBackgroundDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.scroll_indicator_state));

                if (i == 0)
                {
                    indicatorView.Enabled = false;
                }
                _layoutPagerIndicator.AddView(indicatorView);
            }
        }

        /// <summary>
        /// Runs on the background task: it reads microphone amplitudes in a loop until paused or
        /// cancelled. It accumulates positive samples for the 9-second timer and drives the meter's
        /// clip level.
        /// </summary>
        private void RecordAmbienceNoise()
        {
            System.Timers.Timer timer = null;
            try
            {
                int ambNoiseToLevel = 0;
                int level = 10000;
                _logger.Log(LogTag, "Record ambience noise start");

                // Every 9 seconds timer_Elapsed checks the average collected since its previous
                // tick.
                timer = new System.Timers.Timer(9000);
                timer.AutoReset = true;
                timer.Elapsed += timer_Elapsed;
                timer.Start();
                while (!_paused && !_cancellationToken.IsCancellationRequested)
                {
                    int rawAmplitude = _ambienceNoiseRecorder.GetRawAmplitude();
                    if (rawAmplitude > 0)
                    {
                        _avgSum += rawAmplitude;
                        _count++;
                    }
                    int amplitude = _ambienceNoiseRecorder.GetAmplitude(rawAmplitude);
                    // Integer division makes each amplitude step 1111. For example, amplitude 9
                    // gives 9999 and is drawn. Amplitude 10 gives 11110, which is above 10000, so
                    // the meter is not updated.
                    int ambNoiseLevel = amplitude * (level / 9);

                    // The meter is updated only when the level changes and stays within range. The
                    // 200 ms sleep happens only after an update, so an unchanged level makes the
                    // loop read again at once.
                    if (ambNoiseToLevel != ambNoiseLevel && ambNoiseLevel <= level)
                    {
                        if (ambNoiseLevel <= level)
                        {
                            ambNoiseToLevel = ambNoiseLevel;
                        }

                        Activity.RunOnUiThread(() => _clipDrawableAmbNoise.SetLevel(ambNoiseToLevel));
                        System.Threading.Thread.Sleep(200);
                    }
                }
                _logger.Log(LogTag, "Record ambient noise");
            }
            catch (Exception)
            {
            }
            finally
            {
                // The timer is stopped and disposed whether the loop ends normally or throws, so
                // no further ticks occur after recording ends.
                timer?.Stop();
                timer?.Dispose();
            }
        }

        /// <summary>
        /// An alert needs more than 10 positive samples in the window and an average of at least
        /// 5000. For example, 20 samples summing to 120000 average 6000 and raise it. The counters
        /// are reset on every tick, whether or not an alert is shown.
        /// </summary>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_count > 10 && _avgSum / _count >= 5000)
            {
                Activity.RunOnUiThread(() => ShowPureToneBreakAlert(Resource.String.dialog_takingContructive, DialogTypes.AmbienceBreak));
            }
            _avgSum = 0;
            _count = 0;
        }

        /// <summary>
        /// Plugging the headset back in closes only a HeadSet alert and then reapplies the test
        /// volume. Unplugging it always tries to show the HeadSet alert.
        /// </summary>
        private void ShowWiredHeadsetNotConnected(bool headsetPlugged)
        {
            if (headsetPlugged)
            {
                if (_alertDialog != null && _alertDialog.IsShowing && _dialogtype == DialogTypes.HeadSet)
                {
                    _alertDialog.Dismiss();
                    _alertDialog = null;
                    SetDeviceMediaVolume();
                }
            }
            else
            {
                ShowPureToneBreakAlert(Resource.String.dialog_nowiredheadset, DialogTypes.HeadSet);
            }
        }

        /// <summary>
        /// Returns false after showing an alert when Bluetooth A2DP audio is on, and true
        /// otherwise.
        /// </summary>
        internal bool ShowBluetoothHeadsetConnected()
        {
            if (_audioManager.BluetoothA2dpOn)
            {
                ShowPureToneBreakAlert(Resource.String.dialog_paired_bt, DialogTypes.Bluetooth);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only one alert is kept. If one is showing, a new type that compares lower than the
        /// current one replaces it, and an equal or higher type is dropped. A VolumeChange alert
        /// being replaced also resets the current page's tone first. On the last page in five-page
        /// mode, HeadSet, VolumeChange and AmbienceBreak alerts are suppressed.
        /// </summary>
        public void ShowPureToneBreakAlert(int alertMessage, DialogTypes newDialogType)
        {
            if (_alertDialog != null && _alertDialog.IsShowing)
            {
                if (newDialogType < _dialogtype)
                {
                    if (_dialogtype == DialogTypes.VolumeChange)
                    {
                        ResetPureTone();
                    }
                    _alertDialog.Dismiss();
                    _alertDialog = null;
                }
                else
                {
                    return;
                }
            }

            if (_pageCount == 5 && _viewPager.CurrentItem == _pageCount - 1)
            {
                if (newDialogType == DialogTypes.HeadSet || newDialogType == DialogTypes.VolumeChange || newDialogType == DialogTypes.AmbienceBreak)
                {
                    return;
                }
            }

            // Any tone is stopped, and the new type is recorded before the dialog is built, so the
            // priority check sees it.
            _pureTonePlayer.StopPureToneTask();
            _dialogtype = newDialogType;
            _logger.Log(LogTag, "Show PureTone break alert");
            if (_dialogtype == DialogTypes.VolumeMax)
            {
                // ShowAlert fills the passed array with the dialog's buttons; a slot left null
                // simply gets no click handler.
                Button[] button = new Button[2];
                _alertDialog = CommonAlertDialog.ShowAlert(Activity, "", Resources.GetString(alertMessage), new string[] { Resources.GetString(Resource.String.global_cancel), Resources.GetString(Resource.String.dialog_adjustlater) }, button);
                _alertDialog.SetCanceledOnTouchOutside(false);

                if (button[0] != null)
                {
                    button[0].Click += (object sender, EventArgs args) => {
                        _alertDialog.Dismiss();
                        _alertDialog = null;
                        _dataPass.OnBackClick();
                    };
                }
                if (button[1] != null)
                {
                    // Adjust later tries the test volume again, and SetDeviceMediaVolume may
                    // immediately show this alert again if the volume still differs.
                    button[1].Click += (object sender, EventArgs args) => {
                        _alertDialog.Dismiss();
                        _alertDialog = null;
                        try
                        {
                            _audioManager.SetStreamVolume(Stream.Music, _initialmediaVolume, VolumeNotificationFlags.ShowUi);
                        }
                        catch (Exception)
                        {
                        }
                        SetDeviceMediaVolume();
                    };
                }
            }
            else
            {
                Button[] largeButton = new Button[1];
                // The single button reads End for a HeadSet alert, which goes back, and Adjust
                // later for any other type.
                _alertDialog = CommonAlertDialog.ShowAlert(Activity, "", Resources.GetString(alertMessage), new string[] { newDialogType == DialogTypes.HeadSet ? Resources.GetString(Resource.String.global_end) : Resources.GetString(Resource.String.dialog_adjustlater) }, largeButton);

                if (largeButton[0] != null)
                {
                    largeButton[0].Click += (object sender, EventArgs args) => {
                        _alertDialog.Dismiss();
                        _alertDialog = null;
                        if (newDialogType == DialogTypes.HeadSet)
                        {
                            _dataPass.OnBackClick();
                        }
                        else if (_dialogtype == DialogTypes.VolumeChange)
                        {
                            ResetPureTone();
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Reapplies the test volume and then asks the page now showing, if it is a test fragment,
        /// to start its tone over.
        /// </summary>
        private void ResetPureTone()
        {
            SetDeviceMediaVolume();
            PureToneTestFragment pureToneTestFragment = GetFragmentByIndex(_viewPager.CurrentItem);
            pureToneTestFragment?.ResetPureTone();
        }

        /// <summary>
        /// Finds a page through the "android:switcher:&lt;pager id&gt;:&lt;position&gt;" tag. A
        /// page that has not been created, an out-of-range index such as -1, or a fragment of
        /// another type gives null.
        /// </summary>
        private PureToneTestFragment GetFragmentByIndex(int index)
        {
            Android.Support.V4.App.Fragment fragmentByIndex = ChildFragmentManager.FindFragmentByTag("android:switcher:" + Resource.Id.pager + ":" + index);
            if (fragmentByIndex != null)
            {
                if (!(fragmentByIndex is PureToneTestFragment))
                    return null;

                return (PureToneTestFragment)fragmentByIndex;
            }
            return null;
        }

        /// <summary>
        /// The current page and both of its neighbours are told, since the pager may keep
        /// neighbouring pages alive. Missing neighbours resolve to null and are skipped.
        /// </summary>
        private void PureToneOnStop()
        {
            PureToneTestFragment currentfragment = GetFragmentByIndex(_viewPager.CurrentItem);
            currentfragment?.PureToneOnStop();

            PureToneTestFragment fragment = GetFragmentByIndex(_viewPager.CurrentItem - 1);
            fragment?.PureToneOnStop();

            fragment = GetFragmentByIndex(_viewPager.CurrentItem + 1);
            fragment?.PureToneOnStop();
        }

        private void PureToneOnStart()
        {
            // The player event can fire after the fragment is detached; in that case
            // ChildFragmentManager is not usable, so the event is ignored.
            if (!IsAdded)
                return;

            PureToneTestFragment currentfragment = GetFragmentByIndex(_viewPager.CurrentItem);
            currentfragment?.PureToneOnStart();
        }

        /// <summary>
        /// Copies each test page's seekbar value into the ear's audiogram and saves only if
        /// something changed. Page 0 maps to 500 Hz, 1 to 1 kHz, 2 to 2 kHz and 3 to 4 kHz, and any
        /// fifth page is ignored. A page that cannot be found keeps its stored value.
        /// </summary>
        private void SavePureToneAndNavigate()
        {
            Audiogram audiogram = _customerDataManager.GetAudiogram(_customerId, _earSide);

            bool isChanged = false;

            // A new audiogram marks 250 Hz and 8 kHz as -1, since no page measures them here. It
            // counts as changed, so it is always saved.
            if (audiogram == null)
            {
                audiogram = new Audiogram();
                audiogram.CustomerId = _customerId;
                audiogram.Frequency250Hz = -1;
                audiogram.Frequency8KHz = -1;
                audiogram.EarSide = _earSide;
                isChanged = true;
            }

            for (int i = 0; i < _pageCount; i++)
            {
                PureToneTestFragment currentfragment = GetFragmentByIndex(i);

                if (currentfragment == null)
                    continue;

                int progress = currentfragment.GetSeekbarProgress();
                switch (i)
                {
                    case 0:
                        if (audiogram.Frequency500Hz != progress)
                        {
                            audiogram.Frequency500Hz = progress;
                            isChanged = true;
                        }
                        break;
                    case 1:
                        if (audiogram.Frequency1KHz != progress)
                        {
                            audiogram.Frequency1KHz = progress;
                            isChanged = true;
                        }
                        break;
                    case 2:
                        if (audiogram.Frequency2KHz != progress)
                        {
                            audiogram.Frequency2KHz = progress;
                            isChanged = true;
                        }
                        break;
                    case 3:
                        if (audiogram.Frequency4KHz != progress)
                        {
                            audiogram.Frequency4KHz = progress;
                            isChanged = true;
                        }
                        break;
                }
            }

            if (isChanged)
            {
                _customerDataManager.SaveAudiogram(audiogram);

                // A changed audiogram clears that ear's pairing-done and fitting-done flags, so
                // the customer record is saved as well.
                if (audiogram.EarSide == EnumEarSide.Right)
                {
                    _customer.IsRightEarPairingDone = false;
                    _customer.IsRightEarFittingDone = false;
                }
                else if (audiogram.EarSide == EnumEarSide.Left)
                {
                    _customer.IsLeftEarPairingDone = false;
                    _customer.IsLeftEarFittingDone = false;
                }

                _customerDataManager.SaveCustomer(_customer, false);
            }
            NavigateToNextEarOrOverview();
        }

        /// <summary>
        /// Decides the next step from which ears have audiograms. With neither, the left ear is
        /// tested. With one, the other ear is tested, unless this run already followed a test, in
        /// which case the result is reported. With both, the result is reported. The bundle always
        /// carries the flag marking a follow-on test and the volume to restore.
        /// </summary>
        public void NavigateToNextEarOrOverview()
        {
            EnumEarSide rightEarSide = EnumEarSide.Right;
            EnumEarSide leftEarSide = EnumEarSide.Left;
            Audiogram audiogramRight = _customerDataManager.GetAudiogram(_customerId, rightEarSide);
            Audiogram audiogramLeft = _customerDataManager.GetAudiogram(_customerId, leftEarSide);
            Customer customer = _customerDataManager.GetCustomer(_customerId);
            EnumRecommendation recommendationStatus = customer.RecommendationStatus;

            Bundle bundle = new Bundle();
            bundle.PutBoolean("FromPureTone", true);
            bundle.PutInt("ResetMediaVolume", _resetMediaVolume);

            // Neither audiogram exists, for example when the test was skipped without saving, so
            // testing starts on the left ear.
            if (audiogramRight == null && audiogramLeft == null)
            {
                bundle.PutInt("EarSide", (int)leftEarSide);
                bundle.PutBoolean("ShowInst", true);
                _dataPass.OnFittingClick(EnumFittingOverviewClick.PureToneTest, true, bundle);
            }
            else if (audiogramRight == null && audiogramLeft != null)
            {
                if (_fromPureToneTest)
                    _dataPass.OnFittingResult(EnumFittingOverviewClick.PureToneTest, "", bundle);
                else
                {
                    bundle.PutInt("EarSide", (int)rightEarSide);
                    bundle.PutBoolean("ShowInst", true);
                    _dataPass.OnFittingClick(EnumFittingOverviewClick.PureToneTest, true, bundle);
                }
            }
            else if (audiogramLeft == null && audiogramRight != null)
            {
                if (_fromPureToneTest)
                    _dataPass.OnFittingResult(EnumFittingOverviewClick.PureToneTest, "", bundle);
                else
                {
                    bundle.PutInt("EarSide", (int)leftEarSide);
                    bundle.PutBoolean("ShowInst", true);
                    _dataPass.OnFittingClick(EnumFittingOverviewClick.PureToneTest, true, bundle);
                }
            }
            else
            {
                // Both ears are done, so the result is reported, with the bundle naming the right
                // ear.
                bundle.PutInt("EarSide", (int)rightEarSide);
                bundle.PutBoolean("ShowInst", true);
                _dataPass.OnFittingResult(EnumFittingOverviewClick.PureToneTest, "", bundle);
            }
        }

        public void OnAudioFocusChange([GeneratedEnum] AudioFocus focusChange)
        {
        }

        public void RequestAudioFocus()
        {
            _audioManager.RequestAudioFocus(this, Stream.Music, AudioFocus.Gain);
        }

        /// <summary>
        /// Re-enables the first dot and jumps to the last page, marking the test as not to be saved
        /// so Next there finishes without touching the audiogram.
        /// </summary>
        public void GoToInstrustion()
        {
            _layoutPagerIndicator.GetChildAt(0).Enabled = true;
            _doNotSavePte = true;
            _viewPager.SetCurrentItem(_pageCount - 1, true);
        }

        public void SetIsSkippedState()
        {
            _isSkipped = true;
        }

        /// <summary>
        /// Only used with tabs: it adds side margins to the previous and next buttons. It assumes
        /// both buttons sit in a RelativeLayout.
        /// </summary>
        private void UiManipulationForTabs()
        {
            int defaultMargin = (int)Resources.GetDimension(Resource.Dimension.largebtn_padding);
            RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)_imgBtnPrev.LayoutParameters;
            layoutParams.SetMargins(defaultMargin, 0, 0, 0);
            _imgBtnPrev.LayoutParameters = layoutParams;
            RelativeLayout.LayoutParams layoutParams1 = (RelativeLayout.LayoutParams)_imgBtnNext.LayoutParameters;
            layoutParams1.SetMargins(0, 0, defaultMargin, 0);
            _imgBtnNext.LayoutParameters = layoutParams1;
        }

        private void AskForMicrophonePermission()
        {
            // The activity is stored in the shared AppData before asking, alongside being passed
            // to the permission manager.
            AppData.ActivityContext = Activity;
            _permissionManager.AskPermission(EnumPermission.Microphone, MicrophonePermissionEventHandler, Activity);
        }

        /// <summary>
        /// Ambient-noise recording starts only when permission is granted; a refusal leaves the
        /// meter at zero and no noise alerts are raised.
        /// </summary>
        private void MicrophonePermissionEventHandler(object o, bool isPermissionGranted)
        {
            if (isPermissionGranted)
            {
                ResumeAmbientNoise();
            }
        }
    }
}
