/*
 * Lets the user adjust the four-band equalizer of one ear's sound comfort settings with speech,
 * own-voice and feedback buttons, and pushes the result to the hearing device. OnAttach takes the
 * host activity as IFittingCommunication, and OnCreateView runs Initialize, which loads the
 * customer, the stored SoundComfort and any recommendations from ICustomerDataManager. Each button
 * click passes the current bands through ExtendedSettings, writes the result back into the
 * in-memory _sComfort, then redraws the canvas and updates which buttons are enabled. Apply (or
 * Save on back) sends the bands on a background task, saves them, and shows a timed progress
 * overlay. Back navigation compares _sComfort with the stored copy to decide whether to ask before
 * leaving.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer.Configuration;
using Java.Lang;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.Recommendation;
using MobileFitting.Core.BusinessLayer.Fitting;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using Acoustic.Core.BusinessLayer.DeviceAccess;
using System.Linq;
using System.Threading.Tasks;
using Timer = System.Timers.Timer;

namespace Basic.Droid.UILayer.Screens.Fitting
{
    /// <summary>
    /// Edits are kept only in _sComfort until SendFourBandCommands saves them, so the stored copy
    /// serves as the baseline for CheckForEqChange.
    /// </summary>
    public class ExtendedSettingsFragment : BaseFragment
    {
        #region Data members
        /// <summary>
        /// Working copy of the bands in the sign ExtendedSettings uses, which is the negation of
        /// the stored value; it is refilled from _sComfort before every adjustment.
        /// </summary>
        private readonly Dictionary<EnumFourBandEqualizer, int> _currentBandValues = new Dictionary<EnumFourBandEqualizer, int>();

        /// <summary>
        /// A separate copy that FourbandThumbnailProgressChange uses only to decide button states,
        /// so it never disturbs _currentBandValues.
        /// </summary>
        private readonly Dictionary<EnumFourBandEqualizer, int> _currentBandValuesCheck = new Dictionary<EnumFourBandEqualizer, int>();
        private readonly int _interval = 3;
        /// <summary>
        /// Serializes CheckProgress so the overlay is hidden and the timer disposed once per
        /// completion check.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Index 0 holds the right ear and index 1 the left ear. It is filled only when the status
        /// is WithCluster.
        /// </summary>
        private readonly Core.BusinessLayer.DataStructures.Recommendation[] _recommendationList = new Core.BusinessLayer.DataStructures.Recommendation[2];

        private IAcousticDeviceAccess _accousticDeviceAccess;
        /// <summary>
        /// Holds the most recently started device command task; nothing waits on it.
        /// </summary>
        private Task _acousticCommandTask;
        private ApplicationUtils _applicationUtils;
        private Button _btnApply;
        private Customer _customer;
        private ICustomerDataManager _customerDataManager;
        private string _customerId;
        private IFittingCommunication _dataPass;
        /// <summary>
        /// Result of the last ExtendedSettings call, in the same negated sign as
        /// _currentBandValues.
        /// </summary>
        private Dictionary<EnumFourBandEqualizer, int> _eqBandValue = new Dictionary<EnumFourBandEqualizer, int>();
        private EnumEarSide _earSide;
        private LinearLayout _eqLayout;
        private FourBandCanvasView _equalizerCanvasView;

        private ExtendedSettings _extendedSettings;
        /// <summary>
        /// True until the first speech increase; IncreaseSpeech receives it so the first step can
        /// differ from later ones.
        /// </summary>
        private bool _firstStep = true;
        /// <summary>
        /// Remembers whether the running progress overlay was started from the save-on-back dialog,
        /// so completion knows whether to navigate away.
        /// </summary>
        private bool _fromBack;
        /// <summary>
        /// Kept so that a second headset alert is not stacked over one already showing.
        /// </summary>
        private Dialog _headsetDialog;
        private ImageView _imgBtnSpeechDecrease;
        private ImageView _imgBtnSpeechIncrease;
        private ImageView _imgBtnVoiceIncrease;
        private ImageView _imgBtnVoiceDecrease;
        private LinearLayout _layoutReduceFeedBack;
        private byte _pairingAddress;
        private int _prevSpeechValue;
        private int _prevVoiceValue;
        private ProgressBar _progressBar;
        private View _progressOverlay;
        private int _radius;
        private RadioGroup _rdGrpEarSide;
        /// <summary>
        /// Filled only when the status is DefaultProgramWithoutCluster, for the customer's current
        /// ear side.
        /// </summary>
        private Core.BusinessLayer.DataStructures.Recommendation _recommendation;
        private EnumRecommendation _recommendationStatus;
        /// <summary>
        /// The sound comfort being edited. Button handlers change it in memory, and it is persisted
        /// only when commands are sent.
        /// </summary>
        private SoundComfort _sComfort;
        private bool _singlePane;
        private Timer _timer;
        private TextView _txtReduceFeedback;
        private VolumeManager _volumeManager;
        #endregion

        #region Private Methods
        /// <summary>
        /// Resolves the controller objects.
        /// </summary>
        private void ResolveContainerObjects()
        {
            //Resolve objects
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                // All services come from one lifetime scope. Initialize calls this before
                // StyleViews and SetEqualizer, which use _applicationUtils.
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _volumeManager = scope.Resolve<VolumeManager>();
                _extendedSettings = scope.Resolve<ExtendedSettings>();
                _accousticDeviceAccess = scope.Resolve<IAcousticDeviceAccess>();
            }
        }

        /// <summary>
        /// Called when [attach].
        /// </summary>
        /// <param name="context">The context.</param>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The cast throws InvalidCastException if the host activity does not implement
            // IFittingCommunication. Both navigation paths depend on _dataPass.
            _dataPass = (IFittingCommunication) Activity;
        }

        #endregion

        #region Event Handlers

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager attaches the returned view
            // itself.
            var view = inflater.Inflate(Resource.Layout.extended_settings, container, false);
            // Initialize reads Arguments and the inflated widgets, so it must run before the view
            // is returned.
            Initialize(view);
            HandleActionBar();
            return view;
        }

        public void HandleActionBar()
        {
            ((BaseFragmentActivity) Activity).ShowActionBar();

            // The two calls differ only in the fourth argument, which is false in single-pane mode
            // and true in two-pane mode.
            if (_singlePane)
            {
                ((BaseFragmentActivity) Activity).InitializeActionBar(GetString(Resource.String.ActionBar_Title_SoundComfort),
                    Resource.Drawable.ic_nav_arrow_left, -1,
                    false, null, false);
            }
            else
            {
                ((BaseFragmentActivity) Activity).InitializeActionBar(GetString(Resource.String.ActionBar_Title_SoundComfort),
                    Resource.Drawable.ic_nav_arrow_left, -1,
                    true, null, false);
            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // Both the plain left button and the detail-pane left button go through NavigateBack,
            // so both are checked for unsaved changes.
            if (actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.Left ||
                actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.LeftDetail)
            {
                NavigateBack();
            }
        }

        #region Navigators
        /// <summary>
        /// Navigates the to speech comfort.
        /// </summary>
        private void NavigateToSpeechComfort()
        {
            // In two-pane mode, the speech comfort screen is rebuilt from a bundle. In single-pane
            // mode, the back stack is popped back to it instead.
            if (!_singlePane)
            {
                var args = new Bundle();
                args.PutString("CustomerId", _customerId);
                args.PutInt("EarSide", (int) _earSide);
                args.PutInt("RecommendationStatus",
                    (int) _customer.RecommendationStatus);
                args.PutBoolean("IsAudiogramExists",_customer.IsAudiogramExists);
                // DefaultProgramWithoutCluster writes only the key for the customer's current ear.
                // WithCluster writes both keys from _recommendationList (0 is right, 1 is left).
                // Any other status adds no cluster key. This relies on Initialize having loaded
                // the recommendations under the same status.
                switch (_customer.RecommendationStatus)
                {
                    case EnumRecommendation.DefaultProgramWithoutCluster:

                        args.PutString(_customer.CurrentEarSide == EnumEarSide.Right ? "ClusterRight" : "ClusterLeft",
                            _recommendation.Cluster.ToString());
                        break;
                    case EnumRecommendation.WithCluster:
                        args.PutString("ClusterRight", _recommendationList[0].Cluster.ToString());
                        args.PutString("ClusterLeft", _recommendationList[1].Cluster.ToString());
                        break;
                }
                _dataPass.OnFittingClick(EnumFittingOverviewClick.SpeechComfort, false, args);
            }
            else
            {
                var fragmentManager = new FragmentTransactionManager(Activity);
                // Pops entries until it reaches the one tagged with the enum name of
                // SpeechComfort.
                fragmentManager.PopFragmentsUptoFragmentId(EnumFittingOverviewClick.SpeechComfort.ToString());
                fragmentManager.CommitFragmentTransaction();
            }
        }

        #endregion

        /// <summary>
        /// Initializes the widgets, events etc.
        /// </summary>
        private void Initialize(View view)
        {
            _singlePane = MFApplication.AppInstance.SinglePane;
            var numEarSide = Arguments.GetInt("EarSide", 0);
            // Any value other than Right's number, including the default of 0 used when the
            // argument is missing, is treated as Left.
            _earSide = numEarSide == (int)EnumEarSide.Right ? EnumEarSide.Right : EnumEarSide.Left;
            // The order matters: services are resolved before views are found, and views are found
            // before StyleViews and RegisterEventsToView touch them.
            ResolveContainerObjects();
            FindViewReferences(view);
            StyleViews();
            RegisterEventsToView();
            if (!_singlePane)
            {
                UiManipulationsForTab();
            }
            _customerId = Arguments.GetString("CustomerId");
            // Throws if the customer id is null and the data manager dereferences it. The null
            // check further down only guards the second lookup.
            _customer = _customerDataManager.GetCustomer(_customerId);
            _sComfort = _customerDataManager.GetSoundComfort(_customerId, _earSide);
            _prevVoiceValue = _sComfort.Speech;
            _prevVoiceValue = _sComfort.OwnVoice;
            // The recommendations loaded here must match the status switch in
            // NavigateToSpeechComfort, which reads them back.
            switch (_customer.RecommendationStatus)
            {
                case EnumRecommendation.DefaultProgramWithoutCluster:
                    _recommendation = _customerDataManager.GetRecommendation(_customer.CustomerId,
                        _customer.CurrentEarSide);
                    break;
                case EnumRecommendation.WithCluster:
                    _recommendationList[0] = _customerDataManager.GetRecommendation(_customer.CustomerId,
                        EnumEarSide.Right);
                    _recommendationList[1] = _customerDataManager.GetRecommendation(_customer.CustomerId,
                            EnumEarSide.Left);
                    break;
            }
            Customer customer = null;
            if (!System.String.IsNullOrEmpty(_customerId))
            {
                customer = _customerDataManager.GetCustomer(_customerId);
                if (customer != null)
                {
                    // The pairing address comes from the side chosen above, not from the
                    // customer's current ear side.
                    if (_earSide == EnumEarSide.Right)
                    {
                        _pairingAddress = customer.RightPairingAddress;
                    }
                    else
                    {
                        _pairingAddress = customer.LeftPairingAddress;
                    }
                    _recommendationStatus = customer.RecommendationStatus;
                }
            }
            // The canvas is drawn from the freshly loaded _sComfort, and the accessibility text is
            // built from the same values.
            SetEqualizer();
            SetContentDescriptionForEqualizerCanvas();
        }

        /// <summary>
        /// Finds the view references.
        /// </summary>
        private void FindViewReferences(View view)
        {
            // The ImageButton results are stored in ImageView fields. This works because
            // ImageButton derives from ImageView.
            _imgBtnSpeechIncrease = view.FindViewById<ImageButton>(Resource.Id.imgBtnSpeechIncrease);
            _imgBtnSpeechDecrease = view.FindViewById<ImageButton>(Resource.Id.imgBtnSpeechDecrease);
            _imgBtnVoiceIncrease = view.FindViewById<ImageButton>(Resource.Id.imgBtnVoiceIncrease);
            _imgBtnVoiceDecrease = view.FindViewById<ImageButton>(Resource.Id.imgBtnVoiceDecrease);
            _equalizerCanvasView = view.FindViewById<FourBandCanvasView>(Resource.Id.equalizerCanvasView);
            _eqLayout = view.FindViewById<LinearLayout>(Resource.Id.eqLayout);
            _txtReduceFeedback = view.FindViewById<TextView>(Resource.Id.txtReduceFeedback);
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
            _progressOverlay = view.FindViewById<View>(Resource.Id.progressOverlay);
            _btnApply = view.FindViewById<Button>(Resource.Id.btnApply);
            _layoutReduceFeedBack = view.FindViewById<LinearLayout>(Resource.Id.layoutReduceFeedBack);
        }

        /// <summary>
        /// Styles the views.
        /// </summary>
        private void StyleViews()
        {
            // The speech and voice buttons share the same plus and minus images, chosen per ear
            // side as normal/pressed pairs.
            _imgBtnSpeechIncrease.SetImageDrawable(_earSide == EnumEarSide.Right
                ? _applicationUtils.GetPressedDrawable(
                    Resource.Drawable.button_speech_comfort_plus_right_normal,
                    Resource.Drawable.button_speech_comfort_plus_right_pressed)
                : _applicationUtils.GetPressedDrawable(
                    Resource.Drawable.button_speech_comfort_plus_left_normal,
                    Resource.Drawable.button_speech_comfort_plus_left_pressed));

            _imgBtnSpeechDecrease.SetImageDrawable(_earSide == EnumEarSide.Right
                ? _applicationUtils.GetPressedDrawable(
                    Resource.Drawable.button_speech_comfort_minus_right_normal,
                    Resource.Drawable.button_speech_comfort_minus_right_pressed)
                : _applicationUtils.GetPressedDrawable(
                    Resource.Drawable.button_speech_comfort_minus_left_normal,
                    Resource.Drawable.button_speech_comfort_minus_left_pressed));

            _imgBtnVoiceIncrease.SetImageDrawable(_earSide == EnumEarSide.Right
                ? _applicationUtils.GetPressedDrawable(
                    Resource.Drawable.button_speech_comfort_plus_right_normal,
                    Resource.Drawable.button_speech_comfort_plus_right_pressed)
                : _applicationUtils.GetPressedDrawable(
                    Resource.Drawable.button_speech_comfort_plus_left_normal,
                    Resource.Drawable.button_speech_comfort_plus_left_pressed));

            _imgBtnVoiceDecrease.SetImageDrawable(_earSide == EnumEarSide.Right
                ? _applicationUtils.GetPressedDrawable(
                    Resource.Drawable.button_speech_comfort_minus_right_normal,
                    Resource.Drawable.button_speech_comfort_minus_right_pressed)
                : _applicationUtils.GetPressedDrawable(
                    Resource.Drawable.button_speech_comfort_minus_left_normal,
                    Resource.Drawable.button_speech_comfort_minus_left_pressed));

            _txtReduceFeedback.Enabled = true;
            // The feedback label takes the ear's accent color, the same color SetEqualizer uses
            // for the grid.
            var textColor = _earSide == EnumEarSide.Right
                ? new Color(ContextCompat.GetColor(Activity, Resource.Color.color_accent_right))
                : new Color(ContextCompat.GetColor(Activity, Resource.Color.color_accent_left));

            _txtReduceFeedback.SetTextColor(textColor);
            _btnApply.Typeface = FontManager.Instance.Body;
        }

        private void SetContentDescriptionForEqualizerCanvas()
        {
            // Pairs each label with the negated stored band. For example, bands -3, 0, 2 and -9
            // give "500,3;1000,0;2000,-2;4000,9;".
            _equalizerCanvasView.ContentDescription = "500," + (-_sComfort.EqualizerBand1) + ";1000," +
                                                      (-_sComfort.EqualizerBand2) + ";2000,"
                                                      + (-_sComfort.EqualizerBand3) + ";4000," +
                                                      (-_sComfort.EqualizerBand4) + ";";
        }

        /// <summary>
        /// Gets the current four band equalizer.
        /// </summary>
        private void GetCurrentFourBandValue()
        {
            //Get source Current values
            _currentBandValues[EnumFourBandEqualizer.Band1] = -_sComfort.EqualizerBand1;
            // Negation turns stored values into the sign ExtendedSettings works in. For example, a
            // stored EqualizerBand2 of -4 becomes 4.
            _currentBandValues[EnumFourBandEqualizer.Band2] = -_sComfort.EqualizerBand2;
            _currentBandValues[EnumFourBandEqualizer.Band3] = -_sComfort.EqualizerBand3;
            _currentBandValues[EnumFourBandEqualizer.Band4] = -_sComfort.EqualizerBand4;
        }

        /// <summary>
        /// Sets the current four band equalizer.
        /// </summary>
        private void SetFourBandValue()
        {
            //Set source with new values
            _sComfort.EqualizerBand1 = -_eqBandValue[EnumFourBandEqualizer.Band1];
            // This is the inverse of GetCurrentFourBandValue. The dictionary indexer throws
            // KeyNotFoundException if the returned dictionary lacks a band.
            _sComfort.EqualizerBand2 = -_eqBandValue[EnumFourBandEqualizer.Band2];
            _sComfort.EqualizerBand3 = -_eqBandValue[EnumFourBandEqualizer.Band3];
            _sComfort.EqualizerBand4 = -_eqBandValue[EnumFourBandEqualizer.Band4];
        }

        /// <summary>
        /// Registers the events to be subscribed.
        /// </summary>
        private void RegisterEventsToView()
        {
            // Opening the four-band screen passes along any unsaved edits (see
            // NavigateToFourBand).
            _eqLayout.Click += (sender, args) => { NavigateToFourBand(); };

            // Every adjust handler follows the same order. It reads current bands from _sComfort,
            // applies the rule, writes back into _sComfort, and then redraws and re-evaluates
            // limits from that updated state.
            _imgBtnSpeechDecrease.Click += (sender, args) =>
            {
                //Get current values 
                GetCurrentFourBandValue();
                _eqBandValue = _extendedSettings.DecreaseSpeech(_currentBandValues);
                SetFourBandValue();

                SetEqualizer();

                FourbandThumbnailProgressChange();
                ((BaseFittingActivity) Activity).FourbandChangeApplied = false;
                SetContentDescriptionForEqualizerCanvas();
            };

            _imgBtnSpeechIncrease.Click += (sender, args) =>
            {
                GetCurrentFourBandValue();
                // _firstStep is true only on the first speech increase since this fragment was
                // created.
                _eqBandValue = _extendedSettings.IncreaseSpeech(_currentBandValues, _firstStep);
                SetFourBandValue();

                _firstStep = false;
                SetEqualizer();

                FourbandThumbnailProgressChange();
                ((BaseFittingActivity) Activity).FourbandChangeApplied = false;
                SetContentDescriptionForEqualizerCanvas();
            };

            _imgBtnVoiceDecrease.Click += (sender, args) =>
            {
                GetCurrentFourBandValue();
                _eqBandValue = _extendedSettings.DecreaseVoice(_currentBandValues);
                SetFourBandValue();

                SetEqualizer();

                FourbandThumbnailProgressChange();
                ((BaseFittingActivity) Activity).FourbandChangeApplied = false;
                SetContentDescriptionForEqualizerCanvas();
            };

            _imgBtnVoiceIncrease.Click += (sender, args) =>
            {
                GetCurrentFourBandValue();
                _eqBandValue = _extendedSettings.IncreaseVoice(_currentBandValues);
                SetFourBandValue();

                SetEqualizer();

                FourbandThumbnailProgressChange();
                ((BaseFittingActivity) Activity).FourbandChangeApplied = false;
                SetContentDescriptionForEqualizerCanvas();
            };

            // The feedback layout is disabled through Clickable rather than Enabled (see
            // FourbandThumbnailProgressChange).
            _layoutReduceFeedBack.Click += (sender, args) =>
            {
                GetCurrentFourBandValue();
                _eqBandValue = _extendedSettings.ReduceFeedback(_currentBandValues);
                SetFourBandValue();

                SetEqualizer();

                FourbandThumbnailProgressChange();
                ((BaseFittingActivity) Activity).FourbandChangeApplied = false;
                SetContentDescriptionForEqualizerCanvas();
            };

            // Apply sends with fromBack false, so the screen stays open after the overlay
            // finishes.
            _btnApply.Click += (sender, args) => { SendCommandAndShowOverlay(); };
        }

        private void FourbandThumbnailProgressChange()
        {
            //Get source Current values
            _currentBandValuesCheck[EnumFourBandEqualizer.Band1] = -_sComfort.EqualizerBand1;
            _currentBandValuesCheck[EnumFourBandEqualizer.Band2] = -_sComfort.EqualizerBand2;
            _currentBandValuesCheck[EnumFourBandEqualizer.Band3] = -_sComfort.EqualizerBand3;
            _currentBandValuesCheck[EnumFourBandEqualizer.Band4] = -_sComfort.EqualizerBand4;

            // ±9 is the limit in the negated sign. Speech depends on bands 2 and 3, and voice on
            // bands 1 and 2, and a button is disabled only when both of its bands sit at the
            // limit. For example, stored Band2 = -9 and Band3 = -9 give check values 9 and 9, so
            // speech increase is disabled.
            if ((_currentBandValuesCheck[EnumFourBandEqualizer.Band2] == 9) &&
                (_currentBandValuesCheck[EnumFourBandEqualizer.Band3] == 9))
                _imgBtnSpeechIncrease.Enabled = false;
            else
                _imgBtnSpeechIncrease.Enabled = true;

            if ((_currentBandValuesCheck[EnumFourBandEqualizer.Band2] == -9) &&
                (_currentBandValuesCheck[EnumFourBandEqualizer.Band3] == -9))
                _imgBtnSpeechDecrease.Enabled = false;
            else
                _imgBtnSpeechDecrease.Enabled = true;

            if ((_currentBandValuesCheck[EnumFourBandEqualizer.Band1] == 9) &&
                (_currentBandValuesCheck[EnumFourBandEqualizer.Band2] == 9))
                _imgBtnVoiceIncrease.Enabled = false;
            else
                _imgBtnVoiceIncrease.Enabled = true;

            if ((_currentBandValuesCheck[EnumFourBandEqualizer.Band1] == -9) &&
                (_currentBandValuesCheck[EnumFourBandEqualizer.Band2] == -9))
                _imgBtnVoiceDecrease.Enabled = false;
            else
                _imgBtnVoiceDecrease.Enabled = true;

            // Reduce feedback is blocked once band 3 reaches -9, whatever the other bands are.
            if (_currentBandValuesCheck[EnumFourBandEqualizer.Band3] == -9)
                _layoutReduceFeedBack.Clickable = false;
            else
                _layoutReduceFeedBack.Clickable = true;

        }

        /// <summary>
        /// UIs the manipulations for tab.
        /// </summary>
        private void UiManipulationsForTab()
        {
            // Only the two-pane layout adjusts the Apply button's width.
            var setStyle = new SetViewStyle(Activity);
            setStyle.SetButtonWidth(_btnApply);
        }

        private void SetEqualizer()
        {
            // Post defers drawing until the canvas view processes its queue, for instance after
            // layout. The lambda reads _sComfort when it runs, not when it is posted.
            _equalizerCanvasView.Post(() =>
            {
                var profileImageDrawable = ContextCompat.GetDrawable(Activity, Resource.Drawable.thumb);
                // Integer division gives the radius. For example, a 50 px thumb yields 12.
                _radius = profileImageDrawable.IntrinsicWidth / 4;
                var gridColor = _earSide == EnumEarSide.Right
                    ? new Color(ContextCompat.GetColor(Activity, Resource.Color.color_accent_right))
                    : new Color(ContextCompat.GetColor(Activity, Resource.Color.color_accent_left));
                _equalizerCanvasView.SetColor(gridColor);
                _equalizerCanvasView.DrawGridOnCanvas(_radius, true);
                _equalizerCanvasView.DrawPointsOnCanvas(_sComfort);
                _equalizerCanvasView.Invalidate();
            });
        }

        private void SendCommandAndShowOverlay(bool fromBack = false)
        {
            // With a headset plugged in, nothing is sent or saved, and only the alert appears.
            if (_applicationUtils.IsHeadsetConnected())
            {
                ShowHeadsetAlert();
                return;
            }
            // A null dialog means no volume prompt is needed, so sending starts at once. Otherwise
            // sending waits for dismissal, and nothing is sent if the volume is still out of
            // range.
            var dialog = _volumeManager.ShowVolumeDialog(Activity);
            if (dialog == null)
            {
                showProgressBar(fromBack);
                SendFourBandCommands();
            }
            else dialog.SetOnDismissListener(new OnVolumeDismissListener(() =>
            {
                if (_volumeManager.IsDeviceVolumeInRange())
                {
                    showProgressBar(fromBack);
                    SendFourBandCommands();
                }
            }));
        }

        private void ShowHeadsetAlert(EnumCluster cluster = EnumCluster.None)
        {
            // Returning early keeps repeated Apply taps from opening several alerts.
            if (_headsetDialog != null && _headsetDialog.IsShowing)
            {
                return;
            }
            // ShowAlert fills this array with the buttons it creates, so the click handler can be
            // attached afterwards.
            var btnArr = new Button[1];
            _headsetDialog = CommonAlertDialog.ShowAlert(Activity,
                Resources.GetString(Resource.String.common_plugged_in_headphones_title),
                Resources.GetString(Resource.String.common_plugged_in_headphones_info),
                new[] {Resources.GetString(Resource.String.common_ok_button_title)}, btnArr);
            if (btnArr[0] != null)
            {
                btnArr[0].Click += (sender, args) => { _headsetDialog.Dismiss(); };
            }
        }

        private void SendFourBandCommands()
        {
            // The device commands run on a started task while the save runs on the calling thread
            // right away, without waiting for the device.
            _acousticCommandTask = new Task(PlayAcousticCommands);
            _acousticCommandTask.Start();
            _customerDataManager.SaveSoundComfort(_sComfort);
        }

        private void PlayAcousticCommands()
        {
            // The keys use the Foundation command enum, a different type from the
            // EnumFourBandEqualizer used for the screen dictionaries. The values are negated as in
            // GetCurrentFourBandValue.
            IDictionary<Foundation.Core.BusinessLayer.Commands.EnumFourBandEqualizer, int> bandValues = new Dictionary<Foundation.Core.BusinessLayer.Commands.EnumFourBandEqualizer, int>();
            bandValues.Add(Foundation.Core.BusinessLayer.Commands.EnumFourBandEqualizer.Band1,
                -_sComfort.EqualizerBand1);
            bandValues.Add(Foundation.Core.BusinessLayer.Commands.EnumFourBandEqualizer.Band2,
                -_sComfort.EqualizerBand2);
            bandValues.Add(Foundation.Core.BusinessLayer.Commands.EnumFourBandEqualizer.Band3,
                -_sComfort.EqualizerBand3);
            bandValues.Add(Foundation.Core.BusinessLayer.Commands.EnumFourBandEqualizer.Band4,
                -_sComfort.EqualizerBand4);
            
            _accousticDeviceAccess.SendFourBandEqualizerCommand(bandValues, _earSide);
        }

        private void showProgressBar(bool fromBack = false)
        {
            _fromBack = fromBack;
            _progressOverlay.Visibility = ViewStates.Visible;
            // Starting at 26 and adding 26 per tick, progress reaches 364 after 13 ticks of 260
            // ms, about 3.4 seconds. The duration is fixed regardless of when the device command
            // finishes.
            _progressBar.Max = 364;
            _progressBar.Progress = 26;
            // A new timer is created each time. System.Timers raises Elapsed on a pool thread,
            // which is why OnTimeEvent marshals to the UI thread.
            _timer = new Timer();
            _timer.Enabled = true;
            _timer.Interval = 260;
            _timer.Elapsed += OnTimeEvent;
        }

        private void OnTimeEvent(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Activity is null once the fragment is detached. In that case the timer is disposed
            // and no UI is touched.
            var activity = Activity;
            if (activity == null)
            {
                _timer.Dispose();
                return;
            }
            // Progress bar changes must happen on the UI thread, so both the increment and the
            // completion check run there.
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
                // Completion hides the overlay and stops the timer. If the send came from the
                // save-on-back dialog, the screen then returns to speech comfort.
                if (progress >= _progressBar.Max)
                {
                    _progressOverlay.Visibility = ViewStates.Gone;
                    _timer.Dispose();
                    if (_fromBack)
                        ReturnToSoundComfort();
                }
            }
        }
        #endregion
        #region Public Methods

        internal void RefreshSoundComfort()
        {
            // Replaces in-memory edits with the stored settings. The canvas is redrawn only in
            // single-pane mode.
            _sComfort = _customerDataManager.GetSoundComfort(_customerId, _earSide);
            if (_singlePane)
                SetEqualizer();
        }

        public void PoppedFragmentVisible()
        {
            // Reloads only when the four-band screen has applied changes. The adjust handlers
            // clear this flag.
            if (((BaseFittingActivity) Activity).FourbandChangeApplied)
                RefreshSoundComfort();
        }
        #endregion

        #region OnBackPressed
        private bool CheckForEqChange()
        {
            // The stored copy acts as the baseline, so this returns true whenever any of the four
            // bands in _sComfort has unsaved edits.
            var sComfort = _customerDataManager.GetSoundComfort(_customerId, _earSide);

            if ((!_sComfort.EqualizerBand1.Equals(sComfort.EqualizerBand1)) ||
                (!_sComfort.EqualizerBand2.Equals(sComfort.EqualizerBand2)) ||
                (!_sComfort.EqualizerBand3.Equals(sComfort.EqualizerBand3)) ||
                (!_sComfort.EqualizerBand4.Equals(sComfort.EqualizerBand4)))
            {
                return true;
            }
            return false;
        }

        private void NavigateBack()
        {
            Dialog dialog;

            // With unsaved edits, the user chooses between save and discard. Without them,
            // navigation happens at once.
            if (CheckForEqChange())
            {
                var btnArr = new Button[2];
                dialog = CommonAlertDialog.ShowAlert(Activity,
                            Resources.GetString(Resource.String.dialog_save_changes), Resources.GetString(Resource.String.dialog_save_changes_message),
                            new[] { Resources.GetString(Resource.String.dialog_save_changes_button_title), Resources.GetString(Resource.String.dialog_save_changes_button_title_discard) }, btnArr);
                if (btnArr != null)
                {
                    if (btnArr[0] != null)
                    {
                        // Save sends the bands with fromBack true, so navigation waits until
                        // CheckProgress sees the overlay finish.
                        btnArr[0].Click += (sender, args) =>
                        {
                            dialog.Dismiss();
                            SendCommandAndShowOverlay(true);

                        };
                    }
                    if (btnArr[1] != null)
                    {
                        // Discard leaves immediately. _sComfort is not reloaded here, so the
                        // stored values stay as they were.
                        btnArr[1].Click += (sender, args) =>
                        {
                            dialog.Dismiss();
                            ReturnToSoundComfort();
                        };
                    }
                }
            }
            else
            {
                ReturnToSoundComfort();

            }
        }

        private void NavigateToFourBand()
        {
            // With unsaved edits, the in-memory bands are passed on so the four-band screen starts
            // from them. Otherwise only the customer id and ear side are passed.
            if (CheckForEqChange())
            {
                var args = new Bundle();
                // The customer id comes from the activity's intent (empty when absent), not from
                // _customerId.
                args.PutString("CustomerId", Activity.Intent.GetStringExtra("CustomerId") ?? "");
                args.PutInt("EarSide", (int)_earSide);
                args.PutInt("SoundComfort_EQ1", _sComfort.EqualizerBand1);
                args.PutInt("SoundComfort_EQ2", _sComfort.EqualizerBand2);
                args.PutInt("SoundComfort_EQ3", _sComfort.EqualizerBand3);
                args.PutInt("SoundComfort_EQ4", _sComfort.EqualizerBand4);

                _dataPass.OnFittingClick(EnumFittingOverviewClick.FourBandEqualizer, true, args);
            }
            else
            {
                var args = new Bundle();
                args.PutString("CustomerId", Activity.Intent.GetStringExtra("CustomerId") ?? "");
                args.PutInt("EarSide", (int)_earSide);
                _dataPass.OnFittingClick(EnumFittingOverviewClick.FourBandEqualizer, true, args);
            }
        }

        private void ReturnToSoundComfort()
        {
            // Navigation runs first, and the host is then told that speech comfort is visible
            // again.
            NavigateToSpeechComfort();
            _dataPass.HandlePoppedSpeechComfortFragment();
        }

        #endregion

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // The bands are stored under the same keys NavigateToFourBand uses. This class does
            // not read them back.
            outState.PutInt("SoundComfort_EQ1", _sComfort.EqualizerBand1);
            outState.PutInt("SoundComfort_EQ2", _sComfort.EqualizerBand2);
            outState.PutInt("SoundComfort_EQ3", _sComfort.EqualizerBand3);
            outState.PutInt("SoundComfort_EQ4", _sComfort.EqualizerBand4);
        }
    }
}
