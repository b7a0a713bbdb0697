/*
 * Shows a four-band equalizer screen for one ear, with four vertical seek bars for 500 Hz, 1 kHz,
 * 2 kHz and 4 kHz, and sends the chosen levels to the hearing device. OnCreateView resolves
 * services from the Autofac container, reads the pane mode and customer, then loads the starting
 * levels either from thumbnail values in the fragment arguments or from the saved SoundComfort
 * record. Each seek bar runs from 0 to 6, and each step maps to 3 dB, so the stored range is +9 to
 * -9 dB. Applying the levels, from the Apply button or the leave prompt, checks for a headset and
 * the device volume first. It then stores the levels, sends them on a background task and shows a
 * timed progress overlay. On tablets, extra buttons nudge groups of bands through
 * ExtendedSettings.
 */
using Autofac;
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Acoustic.Core.BusinessLayer.DeviceAccess;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Utilities;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Fitting;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using MobileFitting.Droid.ApplicationLayer.Utilities;
using System.Collections.Generic;
using Android.Support.V4.Content;
using Android.Util;
using Basic.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Commands;
using Java.Lang;
using MobileFitting.Core.BusinessLayer.DataStructures.Recommendation;
using Basic.Droid.ApplicationLayer.Managers;
using Enum = System.Enum;
using Math = System.Math;
using Point = Android.Graphics.Point;
using Color = Android.Graphics.Color;
using EnumEarSide = Foundation.Core.BusinessLayer.Configuration.EnumEarSide;
using EnumFourBandEqualizer = MobileFitting.Core.BusinessLayer.Fitting.EnumFourBandEqualizer;
using Recommendation = Basic.Core.BusinessLayer.DataStructures.Recommendation;
using Basic.Droid.ApplicationLayer.Utilities;
using System.Threading.Tasks;
using System.Timers;
using System.Threading;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Hosts the equalizer UI as a fragment inside a BaseFragmentActivity that also implements
    /// IFittingCommunication and can be cast to BaseFittingActivity.
    /// </summary>
    [Activity(Label = "FourBandScreen", Theme = "@android:style/Theme.Holo.Light", ScreenOrientation = ScreenOrientation.Portrait)]
    public class FourBandEqualizerFragment : BaseFragment
    {

        #region PrivateVariables
        /// <summary>
        /// Serialises CheckProgress, which runs from progress-timer callbacks posted to the UI
        /// thread.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Holds the Binaural recommendations: index 0 is the right ear and index 1 is the left
        /// ear, as filled in Initialize and read in NavigateToSpeechComfort.
        /// </summary>
        private readonly Recommendation[] _recommendationList = new Recommendation[2];
        private IAcousticDeviceAccess _accousticDeviceAccess;
        private Task _acousticCommandTask;
        private ApplicationUtils _applicationUtils;
        private Button _btnApply;
        private FourBandCanvasView _canvasView;
        private Customer _customer;
        private ICustomerDataManager _customerDataManager;
        /// <summary>
        /// Holds band values in negated form (3 × progress − 9) as input for the ExtendedSettings
        /// adjust methods; GetCurrentFourBandValue refills it before each tablet button press.
        /// </summary>
        private readonly Dictionary<EnumFourBandEqualizer, int> _currentBandValues = new Dictionary<EnumFourBandEqualizer, int>();
        /// <summary>
        /// Holds the same negated band values as _currentBandValues, but is rebuilt on every seek
        /// bar change to decide which tablet buttons to enable.
        /// </summary>
        private readonly Dictionary<EnumFourBandEqualizer, int> _currentBandValuesCheck = new Dictionary<EnumFourBandEqualizer, int>();
        private string _customerId;
        private int _defaultVolume = 4;
        private IFittingCommunication _dataPass;
        private Foundation.Core.BusinessLayer.Configuration.EnumEarSide _earSide;
        /// <summary>
        /// These four thumbnail values are in stored dB form (3 × (3 − progress)), as read from the
        /// SoundComfort_EQ arguments.
        /// </summary>
        private int _exSettingsThumbnailValue1KHz;
        private int _exSettingsThumbnailValue2KHz;
        private int _exSettingsThumbnailValue4KHz;
        private int _exSettingsThumbnailValue500Hz;
        /// <summary>
        /// True while the screen starts from thumbnail arguments rather than from the saved record;
        /// IsEqChanged compares against the thumbnail values while it is set, and
        /// SendFourBandCommands clears it after the levels are saved.
        /// </summary>
        private bool _exSettingsThumbnailValueChnage;
        private ExtendedSettings _extendedSettings;
        /// <summary>
        /// Holds the last result returned by an ExtendedSettings adjust method, in the negated form
        /// that SetFourBandValue expects.
        /// </summary>
        private Dictionary<EnumFourBandEqualizer, int> _eqBandValue = new Dictionary<EnumFourBandEqualizer, int>();
        private Dialog _headsetDialog;
        private ImageButton _imgBtnVoiceDecrease;
        private ImageButton _imgBtnVoiceIncrease;
        private ImageButton _imgBtnSpeechDecrease;
        private ImageButton _imgBtnSpeechIncrease;
        private LinearLayout _layoutYAxis;
        /// <summary>
        /// Holds the pairing address of the current ear, copied from the customer record in
        /// Initialize.
        /// </summary>
        private byte _pairingAddress;
        private ProgressBar _progressBar;
        private View _progressOverlay;
        private int _radius;
        private Recommendation _recommendation;
        private LinearLayout _reduceFeedback;
        private TextView _reduceFeedbackTxt;
        private SoundComfort _sComfort;
        private FourBandVerticalSeekBar _seek500Hz;
        private FourBandVerticalSeekBar _seek1KHz;
        private FourBandVerticalSeekBar _seek2KHz;
        private FourBandVerticalSeekBar _seek4KHz;
        /// <summary>
        /// Single-pane mode comes from the application instance; when it is false the tablet
        /// controls are bound and back navigation goes to Speech Comfort instead of Extended
        /// Settings.
        /// </summary>
        private bool _singlePane;
        private View _viewHorizontalLineAboveApply;
        private View _viewHorizontalLineBelowApply;
        private VolumeManager _volumeManager;
        private int _volumeProgress;
        /// <summary>
        /// Passed to IncreaseSpeech as true only on the first speech-increase press of this
        /// fragment's life, then set to false.
        /// </summary>
        private bool _firstStep = true;
        /// <summary>
        /// Remembers whether the running progress overlay was started from the leave prompt, so
        /// CheckProgress knows to navigate back once it completes.
        /// </summary>
        private bool _fromBack;
        /// <summary>
        /// A System.Timers.Timer fires on a thread-pool thread, which is why OnTimeEvent hands its
        /// work to the UI thread.
        /// </summary>
        private System.Timers.Timer _timer;

        #endregion

        #region Ui Binding

        /// <summary>
        /// The call order matters: services must be resolved before HandleActionBar and Initialize
        /// use them, and HandleActionBar sets _singlePane and _customerId, which Initialize reads.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.FourBandScreen, container, false);
            // Fills _customerDataManager, _volumeManager, _applicationUtils, _extendedSettings and
            // the device access object.
            ResolveContainerObjects();
            HandleActionBar();
            // Initialize binds the views, loads the customer and seek bar positions, and wires the
            // click handlers.
            Initialize(view);
            return view;
        }
        #endregion

        #region OnAttach

        /// <summary>
        /// Captures the host activity as the fitting communication channel, used later to switch
        /// fragments and update the action bar.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The cast throws InvalidCastException if the host activity does not implement
            // IFittingCommunication.
            _dataPass = (IFittingCommunication)Activity;
        }

        #endregion

        #region Events
        /// <summary>
        /// Reads the pane mode, customer id and ear side, then sets up the action bar with a back
        /// button; the last argument is true only in the multi-pane layout.
        /// </summary>
        public void HandleActionBar()
        {
            _singlePane = MFApplication.AppInstance.SinglePane;
            // Takes the customer id from the activity intent, using an empty string if it is
            // missing; Initialize later replaces it with the value from the fragment arguments.
            _customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
            // Any stored ear side other than Right is treated as Left, and Left is also the
            // default when the argument is absent.
            int earSide = Arguments.GetInt("EarSide", (int)EnumEarSide.Left);
            _earSide = earSide == (int)EnumEarSide.Right ? EnumEarSide.Right : EnumEarSide.Left;
            int icon = _earSide == EnumEarSide.Right
                ? Resource.Drawable.icon_ear_right
                : Resource.Drawable.icon_ear_left;

            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.txt_back), Resource.Drawable.ic_back_button, -1, false);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.txt_back), Resource.Drawable.ic_back_button, -1, true);
            }
        }

        /// <summary>
        /// Routes both left action bar buttons through NavigateBack, so the unsaved-changes prompt
        /// applies to each of them; other buttons are ignored.
        /// </summary>
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                case BaseFragmentActivity.ActionBarButtonClicks.LeftDetail:
                    NavigateBack();
                    break;
            }
        }

        /// <summary>
        /// Compares each seek bar, converted to stored dB, against a reference: the thumbnail
        /// arguments while the thumbnail flag is set, otherwise the saved SoundComfort record. For
        /// example, a thumbnail value of 3 and a 500 Hz progress of 2 give 3 × (3 − 2) = 3, so that
        /// band counts as unchanged.
        /// </summary>
        private bool IsEqChanged()
        {
            // Returns on the first band that differs; if all four match, the result is false.
            if (_exSettingsThumbnailValueChnage)
            {
                if (_exSettingsThumbnailValue500Hz != GetActuaProgressForDB(_seek500Hz.Progress))
                {
                    return true;
                }
                if (_exSettingsThumbnailValue1KHz != GetActuaProgressForDB(_seek1KHz.Progress))
                {
                    return true;
                }
                if (_exSettingsThumbnailValue2KHz != GetActuaProgressForDB(_seek2KHz.Progress))
                {
                    return true;
                }
                if (_exSettingsThumbnailValue4KHz != GetActuaProgressForDB(_seek4KHz.Progress))
                {
                    return true;
                }
                return false;
            }
            // Reads the saved record again on each call, so a save made by SendFourBandCommands is
            // taken into account.
            SoundComfort value = _customerDataManager.GetSoundComfort(_customerId, _earSide);
            if (value.EqualizerBand1 != GetActuaProgressForDB(_seek500Hz.Progress))
            {
                return true;
            }
            if (value.EqualizerBand2 != GetActuaProgressForDB(_seek1KHz.Progress))
            {
                return true;
            }
            if (value.EqualizerBand3 != GetActuaProgressForDB(_seek2KHz.Progress))
            {
                return true;
            }
            if (value.EqualizerBand4 != GetActuaProgressForDB(_seek4KHz.Progress))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Leaves the screen directly when nothing changed; otherwise it asks whether to apply the
        /// changes before leaving.
        /// </summary>
        private void NavigateBack()
        {
            if (IsEqChanged())
            {
                // CommonAlertDialog fills this array with the dialog's buttons in the same order
                // as the labels: yes first, then no.
                Button[] arrayResult = new Button[2];
                var dialog = CommonAlertDialog.ShowAlert(Activity, Resources.GetString(Resource.String.txt_backscreen_popup_title),
                    Resources.GetString(Resource.String.txt_backscreen_popup_text),
                    new[] { Resources.GetString(Resource.String.txt_backscreen_popup_yes_button), Resources.GetString(Resource.String.txt_backscreen_popup_no_button) }, arrayResult);
                if (arrayResult != null)
                {
                    if (arrayResult[0] != null)
                    {
                        // Yes applies the levels with fromBack set, so navigation happens only
                        // after the progress overlay finishes in CheckProgress.
                        arrayResult[0].Click += (sender, args) =>
                        {
                            dialog.Dismiss();
                            SendCommandAndShowOverlay(true);

                        };
                    }
                    if (arrayResult[1] != null)
                    {
                        // No marks the four-band change as not applied on the host activity and
                        // leaves without sending anything.
                        arrayResult[1].Click += (sender, args) =>
                        {
                            ((BaseFittingActivity)Activity).FourbandChangeApplied = false;
                            dialog.Dismiss();
                            ReturnToPrevScreen();
                        };
                    }
                }
            }
            else
            {
                ReturnToPrevScreen();
            }
        }
        /// <summary>
        /// In single pane it pops back to Extended Settings; in the multi-pane layout it shows
        /// Speech Comfort. Either way it then tells the host to update the action bar for that
        /// fragment.
        /// </summary>
        private void ReturnToPrevScreen()
        {
            if (_singlePane)
            {
                NavigateToExtendedSettings();
                _dataPass.HandleActionBarExtendedSettingsFragment();
            }
            else
            {
                NavigateToSpeechComfort();
                _dataPass.HandlePoppedSpeechComfortFragment();
            }
        }


        /// <summary>
        /// Pops the back stack down to the fragment tagged with the ExtendedSettingsFragment name,
        /// then commits the transaction.
        /// </summary>
        private void NavigateToExtendedSettings()
        {
            FragmentTransactionManager fragmentTransactionManager = new FragmentTransactionManager(Activity);
            fragmentTransactionManager.PopFragmentsUptoFragmentId(
                EnumFittingOverviewClick.ExtendedSettingsFragment.ToString());
            fragmentTransactionManager.CommitFragmentTransaction();
        }

        /// <summary>
        /// In the multi-pane layout it opens Speech Comfort through the host with a bundle holding
        /// the customer, ear, recommendation status and cluster values; in single pane it pops the
        /// back stack to Speech Comfort.
        /// </summary>
        private void NavigateToSpeechComfort()
        {
            if (!_singlePane)
            {
                var bundle = new Bundle();
                bundle.PutString("CustomerId", _customerId);
                bundle.PutInt("EarSide", (int)_earSide);
                // The recommendation status and the audiogram flag come from the customer record
                // loaded in Initialize.
                bundle.PutInt("RecommendationStatus", (int)_customer.RecommendationStatus);
                bundle.PutBoolean("IsAudiogramExists", _customer.IsAudiogramExists);
                // BasicAndMF passes one cluster under the key for the customer's current ear;
                // Binaural passes both clusters; other statuses add no cluster key.
                switch (_customer.RecommendationStatus)
                {
                    case EnumRecommendation.BasicAndMF:
                        bundle.PutString((_customer.CurrentEarSide == EnumEarSide.Right) ? "ClusterRight" : "ClusterLeft", _recommendation.Cluster.ToString());
                        break;
                    case EnumRecommendation.Binaural:
                        // This relies on Initialize having filled both array slots for the
                        // Binaural case, with right at index 0 and left at index 1.
                        bundle.PutString("ClusterRight", _recommendationList[0].Cluster.ToString());
                        bundle.PutString("ClusterLeft", _recommendationList[1].Cluster.ToString());
                        break;
                }

                _dataPass.OnFittingClick(EnumFittingOverviewClick.SpeechComfort, false, bundle);
            }
            else
            {
                FragmentTransactionManager fragmentTransactionManagerForSpeechComfort = new FragmentTransactionManager(Activity);
                fragmentTransactionManagerForSpeechComfort.PopFragmentsUptoFragmentId(
                    EnumFittingOverviewClick.SpeechComfort.ToString());
                fragmentTransactionManagerForSpeechComfort.CommitFragmentTransaction();
            }

        }

        /// <summary>
        /// Finds the fragment tagged as Speech Comfort and refreshes it in a single committed
        /// transaction.
        /// </summary>
        private void RefreshSpeechComfort()
        {
            FragmentTransactionManager fragmentTransactionManager = new FragmentTransactionManager(Activity);
            BaseFragment baseFragment = (BaseFragment)fragmentTransactionManager.GetCurrentFragment(
                EnumFittingOverviewClick.SpeechComfort.ToString());

            fragmentTransactionManager.RefreshFragment(baseFragment);
            fragmentTransactionManager.CommitFragmentTransaction();
        }

        /// <summary>
        /// The order of steps matters: views must be bound before styling and wiring; tablet views
        /// exist only after UiManipulationsForTab; and seek bar positions are set only after the
        /// ear side and the customer id are known.
        /// </summary>
        private void Initialize(View view)
        {

            FindViewReferences(view);
            int earSide = Arguments.GetInt("EarSide", (int)EnumEarSide.Left);
            _earSide = earSide == (int)EnumEarSide.Right ? EnumEarSide.Right : EnumEarSide.Left;
            // At this point _customerId still holds the value taken from the activity intent in
            // HandleActionBar.
            _customer = _customerDataManager.GetCustomer(_customerId);
            // Loads one recommendation for BasicAndMF or both ears for Binaural; other statuses
            // leave both recommendation fields empty.
            switch (_customer.RecommendationStatus)
            {
                case EnumRecommendation.BasicAndMF:
                    _recommendation = _customerDataManager.GetRecommendation(
                        _customer.CustomerId,
                        _customer.CurrentEarSide);
                    break;
                case EnumRecommendation.Binaural:
                    _recommendationList[0] = _customerDataManager.GetRecommendation(
                        _customer.CustomerId,
                        EnumEarSide.Right);
                    _recommendationList[1] = _customerDataManager.GetRecommendation(
                        _customer.CustomerId,
                        EnumEarSide.Left);
                    break;
            }
            // Styling sets each seek bar's Max to 6 before any Progress is assigned below, so
            // progress values up to 6 are accepted.
            StyleViews();
            SetIncreaseButtons(true);
            SetIncreaseButtons(false);
            RegisterEventsToView();
            // Tablet-only controls and the seek bar change handlers are set up only in the
            // multi-pane layout.
            if (!_singlePane)
            {
                UiManipulationsForTab(view);
            }
            // The presence of the first key switches to thumbnail mode; any missing EQ2 to EQ4 key
            // reads as 0 through Bundle.GetInt.
            if (Arguments.ContainsKey("SoundComfort_EQ1"))
            {
                _exSettingsThumbnailValueChnage = true;
                _exSettingsThumbnailValue500Hz = Arguments.GetInt("SoundComfort_EQ1");
                _exSettingsThumbnailValue1KHz = Arguments.GetInt("SoundComfort_EQ2");
                _exSettingsThumbnailValue2KHz = Arguments.GetInt("SoundComfort_EQ3");
                _exSettingsThumbnailValue4KHz = Arguments.GetInt("SoundComfort_EQ4");
            }
            // Replaces the intent-derived id with the fragment argument, or an empty string if
            // that is missing.
            _customerId = Arguments.GetString("CustomerId") ?? "";

            // With an empty id, _sComfort stays unset and the seek bars keep their layout
            // defaults; SendFourBandCommands and PlayAcousticCommands need _sComfort to be set.
            if (!string.IsNullOrEmpty(_customerId))
            {
                _sComfort = _customerDataManager.GetSoundComfort(_customerId, _earSide);
                if (_exSettingsThumbnailValueChnage)
                {
                    _seek500Hz.Progress = GetActualValueForProgressBar(_exSettingsThumbnailValue500Hz);
                    _seek1KHz.Progress = GetActualValueForProgressBar(_exSettingsThumbnailValue1KHz);
                    _seek2KHz.Progress = GetActualValueForProgressBar(_exSettingsThumbnailValue2KHz);
                    _seek4KHz.Progress = GetActualValueForProgressBar(_exSettingsThumbnailValue4KHz);
                }
                else
                {
                    _seek500Hz.Progress = GetActualValueForProgressBar(_sComfort.EqualizerBand1);
                    _seek1KHz.Progress = GetActualValueForProgressBar(_sComfort.EqualizerBand2);
                    _seek2KHz.Progress = GetActualValueForProgressBar(_sComfort.EqualizerBand3);
                    _seek4KHz.Progress = GetActualValueForProgressBar(_sComfort.EqualizerBand4);
                }
                // Loads the customer a second time, now with the argument-derived id, to pick the
                // pairing address for the current ear.
                var fromDb = _customerDataManager.GetCustomer(_customerId);
                if (fromDb != null)
                {
                    if (_earSide == EnumEarSide.Right)
                        _pairingAddress = fromDb.RightPairingAddress;
                    else
                        _pairingAddress = fromDb.LeftPairingAddress;
                }
            }

            // Posted so that it runs after layout, when the seek bar's measured height and thumb
            // offset are known.
            _seek500Hz.Post(() => SetYAxis());

            // The right ear uses the prime blue color and the left ear the main green color, both
            // for the seek bars and for the canvas grid.
            Color earColor = _earSide == EnumEarSide.Right ? new Color(ContextCompat.GetColor(Activity, Resource.Color.mf_color_prime_blue)) : new Color(ContextCompat.GetColor(Activity, Resource.Color.mf_color_main_green));

            _seek500Hz.SetColor(earColor);
            _seek1KHz.SetColor(earColor);
            _seek2KHz.SetColor(earColor);
            _seek4KHz.SetColor(earColor);

            // Posted so that the canvas has its size before the grid is drawn; _radius was set
            // from the thumb width during StyleViews.
            _canvasView.Post(() =>
            {
                _canvasView.SetColor(earColor);
                _canvasView.DrawGridOnCanvas(_radius, false, GetDensity());
            });
            SetContentdescriptionFourBand();
        }

        /// <summary>
        /// Apply starts the same check-and-send flow as the leave prompt, but without fromBack, so
        /// the screen stays open afterwards.
        /// </summary>
        private void RegisterEventsToView()
        {
            _btnApply.Click += (b, c) =>
            {
                SendCommandAndShowOverlay();
            };
        }
        /// <summary>
        /// Stores each band as the negated stored value, for example progress 5 gives −(3 × (3 −
        /// 5)) = 6, which is the form the ExtendedSettings methods take.
        /// </summary>
        private void GetCurrentFourBandValue()
        {
            _currentBandValues[EnumFourBandEqualizer.Band1] = -GetActuaProgressForDB(_seek500Hz.Progress);
            _currentBandValues[EnumFourBandEqualizer.Band2] = -GetActuaProgressForDB(_seek1KHz.Progress);
            _currentBandValues[EnumFourBandEqualizer.Band3] = -GetActuaProgressForDB(_seek2KHz.Progress);
            _currentBandValues[EnumFourBandEqualizer.Band4] = -GetActuaProgressForDB(_seek4KHz.Progress);
        }
        /// <summary>
        /// Reverses the negation and maps dB back to progress, for example an entry of 6 gives
        /// GetActualValueForProgressBar(−6) = 3 − (−2) = 5. The dictionary must contain all four
        /// bands, or the indexer throws.
        /// </summary>
        private void SetFourBandValue(Dictionary<EnumFourBandEqualizer, int> eqBandValue)
        {
            _seek500Hz.Progress = GetActualValueForProgressBar(-eqBandValue[EnumFourBandEqualizer.Band1]);
            _seek1KHz.Progress = GetActualValueForProgressBar(-eqBandValue[EnumFourBandEqualizer.Band2]);
            _seek2KHz.Progress = GetActualValueForProgressBar(-eqBandValue[EnumFourBandEqualizer.Band3]);
            _seek4KHz.Progress = GetActualValueForProgressBar(-eqBandValue[EnumFourBandEqualizer.Band4]);
            SetContentdescriptionFourBand();
        }
        /// <summary>
        /// Each tablet button reads the current bands, lets ExtendedSettings compute new values,
        /// and writes them back to the seek bars.
        /// </summary>
        private void RegisterEventsToViewForTablet()
        {
            _imgBtnSpeechDecrease.Click += (b, c) =>
            {
                GetCurrentFourBandValue();
                // Setting Progress in SetFourBandValue raises ProgressChanged, which then
                // refreshes the enabled state of the buttons.
                _eqBandValue = _extendedSettings.DecreaseSpeech(_currentBandValues);
                SetFourBandValue(_eqBandValue);
            };
            _imgBtnSpeechIncrease.Click += (b, c) =>
            {
                GetCurrentFourBandValue();
                // Only the first speech increase passes true, because _firstStep is cleared right
                // after.
                _eqBandValue = _extendedSettings.IncreaseSpeech(_currentBandValues, _firstStep);
                SetFourBandValue(_eqBandValue);
                // Cleared after the values are applied, so every later press passes false.
                _firstStep = false;
            };
            _imgBtnVoiceDecrease.Click += (b, c) =>
            {
                GetCurrentFourBandValue();
                _eqBandValue = _extendedSettings.DecreaseVoice(_currentBandValues);
                SetFourBandValue(_eqBandValue);
            };
            _imgBtnVoiceIncrease.Click += (b, c) =>
            {
                GetCurrentFourBandValue();
                _eqBandValue = _extendedSettings.IncreaseVoice(_currentBandValues);
                SetFourBandValue(_eqBandValue);
            };
            _reduceFeedback.Click += (b, c) =>
            {
                GetCurrentFourBandValue();
                _eqBandValue = _extendedSettings.ReduceFeedback(_currentBandValues);
                SetFourBandValue(_eqBandValue);
            };
            // All four seek bars share one handler, so a change on any band re-evaluates every
            // button.
            _seek500Hz.ProgressChanged += SeekBarProgressChanged1;
            _seek1KHz.ProgressChanged += SeekBarProgressChanged2;
            _seek2KHz.ProgressChanged += SeekBarProgressChanged3;
            _seek4KHz.ProgressChanged += SeekBarProgressChanged4;
        }

        void SeekBarProgressChanged4(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            SeekBarProgressChanged();
        }

        void SeekBarProgressChanged3(object sender, SeekBar.ProgressChangedEventArgs e)
        {

            SeekBarProgressChanged();
        }

        void SeekBarProgressChanged2(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            SeekBarProgressChanged();
        }

        void SeekBarProgressChanged1(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            SeekBarProgressChanged();
        }

        /// <summary>
        /// Recomputes the negated band values and enables or disables the tablet buttons at the
        /// range limits: 9 means progress 6 and −9 means progress 0. Speech uses the 1 kHz and 2
        /// kHz bands, voice uses the 500 Hz and 1 kHz bands, and reduce feedback uses the 2 kHz
        /// band.
        /// </summary>
        void SeekBarProgressChanged()
        {
            _currentBandValuesCheck[EnumFourBandEqualizer.Band1] = -GetActuaProgressForDB(_seek500Hz.Progress);
            _currentBandValuesCheck[EnumFourBandEqualizer.Band2] = -GetActuaProgressForDB(_seek1KHz.Progress);
            _currentBandValuesCheck[EnumFourBandEqualizer.Band3] = -GetActuaProgressForDB(_seek2KHz.Progress);
            _currentBandValuesCheck[EnumFourBandEqualizer.Band4] = -GetActuaProgressForDB(_seek4KHz.Progress);

            //Speech Increase
            if (_currentBandValuesCheck[EnumFourBandEqualizer.Band2] ==
                9 && _currentBandValuesCheck[EnumFourBandEqualizer.Band3] ==
                9)
            {
                // Speech increase is disabled only when both the 1 kHz and 2 kHz bars are at
                // progress 6; if just one of them is at the top, the button stays enabled.
                _imgBtnSpeechIncrease.Enabled = false;
                _imgBtnSpeechIncrease.SetImageResource(Resource.Drawable.Speech_Increase_Disable);
            }
            else
            {
                _imgBtnSpeechIncrease.Enabled = true;
                if (_earSide == EnumEarSide.Right)
                {
                    _imgBtnSpeechIncrease.SetImageResource(Resource.Drawable.FourBand_Speech_Increase_pressed_Right);
                }
                else
                {
                    _imgBtnSpeechIncrease.SetImageResource(Resource.Drawable.FourBand_Speech_Increase_pressed_Left);
                }
            }
            //Speech Decrease
            if (_currentBandValuesCheck[EnumFourBandEqualizer.Band2] ==
                -9 && _currentBandValuesCheck[EnumFourBandEqualizer.Band3] ==
                -9)
            {
                // Speech decrease is disabled only when both the 1 kHz and 2 kHz bars are at
                // progress 0.
                _imgBtnSpeechDecrease.Enabled = false;
                _imgBtnSpeechDecrease.SetImageResource(Resource.Drawable.Speech_Decrease_Disable);
            }
            else
            {
                _imgBtnSpeechDecrease.Enabled = true;

                if (_earSide == EnumEarSide.Right)
                {
                    _imgBtnSpeechDecrease.SetImageResource(Resource.Drawable.FourBand_Speech_Decrease_Press_Right);
                }
                else
                {
                    _imgBtnSpeechDecrease.SetImageResource(Resource.Drawable.FourBand_Speech_Decrease_Press_Left);
                }
            }
            //VoiceIncrease
            if (_currentBandValuesCheck[EnumFourBandEqualizer.Band1] ==
                9 && _currentBandValuesCheck[EnumFourBandEqualizer.Band2] ==
                    9)
            {
                // Voice increase is disabled only when both the 500 Hz and 1 kHz bars are at
                // progress 6.
                _imgBtnVoiceIncrease.Enabled = false;
                _imgBtnVoiceIncrease.SetImageResource(Resource.Drawable.Speech_Increase_Disable);
            }
            else
            {
                _imgBtnVoiceIncrease.Enabled = true;
                if (_earSide == EnumEarSide.Right)
                {
                    _imgBtnVoiceIncrease.SetImageResource(Resource.Drawable.FourBand_Speech_Increase_pressed_Right);
                }
                else
                {
                    _imgBtnVoiceIncrease.SetImageResource(Resource.Drawable.FourBand_Speech_Increase_pressed_Left);
                }
            }
            //VoiceDecrease
            if (_currentBandValuesCheck[EnumFourBandEqualizer.Band1] ==
                -9 && _currentBandValuesCheck[EnumFourBandEqualizer.Band2] ==
                    -9)
            {
                // Voice decrease is disabled only when both the 500 Hz and 1 kHz bars are at
                // progress 0.
                _imgBtnVoiceDecrease.Enabled = false;
                _imgBtnVoiceDecrease.SetImageResource(Resource.Drawable.Speech_Decrease_Disable);
            }
            else
            {
                _imgBtnVoiceDecrease.Enabled = true;
                if (_earSide == EnumEarSide.Right)
                {
                    _imgBtnVoiceDecrease.SetImageResource(Resource.Drawable.FourBand_Speech_Decrease_Press_Right);
                }
                else
                {
                    _imgBtnVoiceDecrease.SetImageResource(Resource.Drawable.FourBand_Speech_Decrease_Press_Left);
                }
            }
            // Reduce feedback stops accepting clicks once the 2 kHz band reaches −9, that is
            // progress 0.
            if (_currentBandValuesCheck[EnumFourBandEqualizer.Band3] ==
                -9)
            {
                _reduceFeedback.Clickable = false;
            }
            else
            {
                _reduceFeedback.Clickable = true;
            }
            // Keeps the accessibility text in step with the new positions.
            SetContentdescriptionFourBand();
        }

        /// <summary>
        /// A connected headset stops the flow with an alert. Otherwise, if the volume manager shows
        /// no dialog, the levels are sent at once. If it does show a dialog, they are sent only
        /// after it is dismissed with the device volume in range; an out-of-range dismissal sends
        /// nothing.
        /// </summary>
        private void SendCommandAndShowOverlay(bool fromBack=false)
        {
            if (_applicationUtils.IsHeadsetConnected())
            {
                ShowHeadsetAlert();
                return;
            }
            // A null dialog from the volume manager is the case where sending proceeds
            // immediately.
            Dialog dialog = _volumeManager.ShowVolumeDialog(Activity);

            if (dialog == null)
            {
                ShowProgressBar(fromBack);
                SendFourBandCommands();
            }
            else
            {
                // The overlay and the send run inside the dismiss callback, so nothing shows while
                // the volume dialog is open.
                dialog.SetOnDismissListener(new OnVolumeDismissListener(
                       () =>
                       {
                           if (_volumeManager.IsDeviceVolumeInRange())
                           {
                               ShowProgressBar(fromBack);
                               SendFourBandCommands();
                           }
                       }));
            }

        }

        /// <summary>
        /// Builds four image buttons, tagged 0 to 3, whose clicks move the matching seek bar up by
        /// one step (increase) or down by one step (decrease).
        /// </summary>
        private void SetIncreaseButtons(bool increase)
        {

            // A width of 0 with weight 1 makes the buttons share the row width equally; all four
            // use the same layout params object.
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1);

            // The loop covers 0 to 3, one button per band, matching the cases in
            // FindSeekbarFromTag.
            for (int i = 0; i <= 3; i++)
            {
                ImageButton btnDecrease;
                if (increase)
                {
                    btnDecrease = new ImageButton(Activity);
                    btnDecrease.LayoutParameters = layoutParams;
                    btnDecrease.SetBackgroundDrawable(null);

                    if (_earSide == EnumEarSide.Right)
                    {
                        btnDecrease.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.FourBand_Speech_Increase_pressed_Right,
                                                                                         Resource.Drawable.FourBand_Speech_Increase_disabled_Right));
                    }
                    else
                    {
                        btnDecrease.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.FourBand_Speech_Increase_pressed_Left,
                                                                                         Resource.Drawable.FourBand_Speech_Increase_disabled_Left));
                    }
                    // The tag stores the band index, which the click handler reads back to find
                    // its seek bar.
                    btnDecrease.Tag = i;
                    btnDecrease.Click += (sender, args) =>
                    {
                        // Parses the tag back to an int; the tag was set to 0 to 3 in the loop.
                        int tag = Int32.Parse((sender as ImageButton).Tag.ToString());
                        var selectedSeek = FindSeekbarFromTag(tag);
                        selectedSeek.Progress = selectedSeek.Progress + 1;
                    };
                }
                else
                {
                    btnDecrease = new ImageButton(Activity);
                    btnDecrease.LayoutParameters = layoutParams;
                    btnDecrease.SetBackgroundDrawable(null);

                    if (_earSide == EnumEarSide.Right)
                    {
                        btnDecrease.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.FourBand_Speech_Decrease_Press_Right,
                                                                                         Resource.Drawable.FourBand_Speech_Decrease_disabled_Right));
                    }
                    else
                    {
                        btnDecrease.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.FourBand_Speech_Decrease_Press_Left,
                                                                                         Resource.Drawable.FourBand_Speech_Decrease_disabled_Left));
                    }
                    btnDecrease.Tag = i;
                    btnDecrease.Click += (sender, args) =>
                    {
                        int tag = Int32.Parse((sender as ImageButton).Tag.ToString());
                        var selectedSeek = FindSeekbarFromTag(tag);
                        selectedSeek.Progress = selectedSeek.Progress - 1;
                    };
                }

            }
        }

        /// <summary>
        /// Binds the views that exist in every layout; the tablet-only views are bound separately
        /// in FindViewReferencesForTablet.
        /// </summary>
        private void FindViewReferences(View view)
        {
            _canvasView = view.FindViewById<FourBandCanvasView>(Resource.Id.canvasViewFourBand);
            _layoutYAxis = view.FindViewById<LinearLayout>(Resource.Id.layoutYAxis);
            _seek500Hz = view.FindViewById<FourBandVerticalSeekBar>(Resource.Id.seek500hz);
            _seek1KHz = view.FindViewById<FourBandVerticalSeekBar>(Resource.Id.seek1khz);
            _seek2KHz = view.FindViewById<FourBandVerticalSeekBar>(Resource.Id.seek2khz);
            _seek4KHz = view.FindViewById<FourBandVerticalSeekBar>(Resource.Id.seek4khz);
            _btnApply = view.FindViewById<Button>(Resource.Id.btnApply);
            _viewHorizontalLineAboveApply = view.FindViewById<View>(Resource.Id.viewHorizontalLineAboveApply);
            _viewHorizontalLineBelowApply = view.FindViewById<View>(Resource.Id.viewHorizontalLineBelowApply);
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar1);
            _progressOverlay = view.FindViewById<View>(Resource.Id.progress_overlay);
        }
        /// <summary>
        /// The voice buttons are bound to the ids ending in Right and the speech buttons to the ids
        /// ending in Left.
        /// </summary>
        private void FindViewReferencesForTablet(View view)
        {
            _imgBtnVoiceIncrease = view.FindViewById<ImageButton>(Resource.Id.imgSpeechIncreaseRight);
            _imgBtnVoiceDecrease = view.FindViewById<ImageButton>(Resource.Id.imgSpeechDecreaseRight);
            _imgBtnSpeechIncrease = view.FindViewById<ImageButton>(Resource.Id.imgSpeechIncreaseLeft);
            _imgBtnSpeechDecrease = view.FindViewById<ImageButton>(Resource.Id.imgSpeechDecreaseLeft);
            _reduceFeedbackTxt = view.FindViewById<TextView>(Resource.Id.tv_reduce_feedback);
            _reduceFeedback = view.FindViewById<LinearLayout>(Resource.Id.layoutReduceFeedback);

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Styles all four seek bars the same way and makes the Apply button flat, mixed-case and
        /// in the body font.
        /// </summary>
        private void StyleViews()
        {

            ApplySliderStyle(_seek500Hz);
            ApplySliderStyle(_seek1KHz);
            ApplySliderStyle(_seek2KHz);
            ApplySliderStyle(_seek4KHz);

            // StateListAnimator exists only from Lollipop on; clearing it removes the raised press
            // animation.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                _btnApply.StateListAnimator = null;
            }
            _btnApply.SetAllCaps(false);
            _btnApply.Typeface = FontManager.Instance.Body;
        }
        /// <summary>
        /// Gives the four tablet buttons pressed and disabled drawables for the current ear, and
        /// colors the reduce feedback label to match the ear.
        /// </summary>
        private void StyleViewsForTablet()
        {
            _imgBtnVoiceIncrease.SetImageDrawable(_earSide == EnumEarSide.Right
                                                     ? _applicationUtils.GetPressedDrawable(Resource.Drawable.FourBand_Speech_Increase_pressed_Right,
                                                                                            Resource.Drawable.FourBand_Speech_Increase_disabled_Right)
                                                     : _applicationUtils.GetPressedDrawable(Resource.Drawable.FourBand_Speech_Increase_pressed_Left,
                                                                                            Resource.Drawable.FourBand_Speech_Increase_disabled_Left));

            _imgBtnVoiceDecrease.SetImageDrawable(_earSide == EnumEarSide.Right
                                                     ? _applicationUtils.GetPressedDrawable(Resource.Drawable.FourBand_Speech_Decrease_Press_Right,
                                                                                            Resource.Drawable.FourBand_Speech_Decrease_disabled_Right)
                                                     : _applicationUtils.GetPressedDrawable(Resource.Drawable.FourBand_Speech_Decrease_Press_Left,
                                                                                            Resource.Drawable.FourBand_Speech_Decrease_disabled_Left));
            _imgBtnSpeechIncrease.SetImageDrawable(_earSide == EnumEarSide.Right
                                                    ? _applicationUtils.GetPressedDrawable(Resource.Drawable.FourBand_Speech_Increase_pressed_Right,
                                                                                           Resource.Drawable.FourBand_Speech_Increase_disabled_Right)
                                                    : _applicationUtils.GetPressedDrawable(Resource.Drawable.FourBand_Speech_Increase_pressed_Left,
                                                                                           Resource.Drawable.FourBand_Speech_Increase_disabled_Left));

            _imgBtnSpeechDecrease.SetImageDrawable(_earSide == EnumEarSide.Right
                                                   ? _applicationUtils.GetPressedDrawable(Resource.Drawable.FourBand_Speech_Decrease_Press_Right,
                                                                                          Resource.Drawable.FourBand_Speech_Decrease_disabled_Right)
                                                   : _applicationUtils.GetPressedDrawable(Resource.Drawable.FourBand_Speech_Decrease_Press_Left,
                                                                                          Resource.Drawable.FourBand_Speech_Decrease_disabled_Left));
            _reduceFeedbackTxt.Enabled = true;


            Color color = _earSide == EnumEarSide.Right
                        ? new Color(ContextCompat.GetColor(Activity, Resource.Color.mf_color_prime_blue))
                        : new Color(ContextCompat.GetColor(Activity, Resource.Color.mf_color_main_green));
            _reduceFeedbackTxt.SetTextColor(color);


        }
        /// <summary>
        /// Turns the seek bar vertical, hides its progress track, sets the ear-specific thumb, and
        /// fixes the range at 0 to 6.
        /// </summary>
        internal void ApplySliderStyle(FourBandVerticalSeekBar seekbar)
        {
            // The angle of −90 is what makes the bar vertical.
            seekbar.Angle = -90;
            seekbar.HorizontalScroll = false;

            Drawable drawable = _earSide == EnumEarSide.Right
                ? ContextCompat.GetDrawable(Activity, Resource.Drawable.FourBand_Slider_Right)
                : ContextCompat.GetDrawable(Activity, Resource.Drawable.FourBand_Slider_Left);
            // A transparent progress drawable leaves only the thumb visible, while the grid itself
            // is drawn by the canvas view.
            seekbar.ProgressDrawable = new ColorDrawable(Color.Transparent);
            drawable.SetBounds(0, 0,
                drawable.IntrinsicWidth,
                drawable.IntrinsicHeight);
            drawable.Alpha = 255;
            seekbar.SetThumb(drawable);

            // The thumb width is kept as the grid radius for DrawGridOnCanvas; each call
            // overwrites it, and all four bars use the same drawable resource.
            _radius = drawable.IntrinsicWidth;
            // Seven positions, 0 to 6, in 3 dB steps, cover +9 to −9 dB.
            seekbar.Max = 6;
        }



        /// <summary>
        /// Builds seven dB labels beside the bars, lined up with the thumb positions.
        /// </summary>
        private void SetYAxis()
        {
            // The top margin is shifted by the thumb offset in single pane and by half of it on
            // tablets, so the first label lines up with the top thumb position.
            int thumbOffset = _seek500Hz.ThumbOffset;
            if (_singlePane)
            {
                var layoutParams =
                    (RelativeLayout.LayoutParams)_layoutYAxis.LayoutParameters;
                layoutParams.TopMargin = thumbOffset;
            }
            else
            {
                var layoutParams = (RelativeLayout.LayoutParams)_layoutYAxis.LayoutParameters;
                layoutParams.TopMargin = thumbOffset / 2;
            }
            // Splits the travel height, minus the thumb height, into Max steps; for example a
            // measured height of 640 and a thumb height of 40 give (640 − 40) / 6 = 100 pixels per
            // label.
            int height = (_seek500Hz.MeasuredHeight - _seek500Hz.Thumb.Bounds.Height()) / _seek500Hz.Max;
            LinearLayout.LayoutParams textParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent,
                                                                                  height);
            textParams.Gravity = GravityFlags.Right;
            // Uses <= to get Max + 1 labels, one for each position from 0 to 6.
            for (int i = 0; i <= _seek500Hz.Max; i++)
            {

                TextView axis = new TextView(Activity);
                axis.LayoutParameters = textParams;
                axis.SetIncludeFontPadding(false);
                axis.SetPadding(0, -2, 0, 0);
                axis.Paint.TextSize = Resources.GetDimensionPixelSize(Resource.Dimension.text_size_mini);
                axis.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.mf_color_dark_gray)));
                axis.Typeface = FontManager.Instance.Body;

                // Label i shows 3 × (3 − i), so i = 0 is +9 dB, i = 3 is 0 dB and i = 6 is −9 dB;
                // positive values get a plus sign.
                int graphValue = 3 * (3 - i);
                if (graphValue > 0)
                {
                    axis.Text = "+" + graphValue + " dB";
                }
                else
                {
                    axis.Text = graphValue + " dB";
                }

                _layoutYAxis.AddView(axis);
            }
        }
        /// <summary>
        /// Maps the band index 0 to 3 to the 500 Hz, 1 kHz, 2 kHz and 4 kHz bars; any other tag
        /// returns null.
        /// </summary>
        private FourBandVerticalSeekBar FindSeekbarFromTag(int tag)
        {
            FourBandVerticalSeekBar selectedSeek = null;
            switch (tag)
            {
                case 0:
                    selectedSeek = _seek500Hz;
                    break;
                case 1:
                    selectedSeek = _seek1KHz;
                    break;
                case 2:
                    selectedSeek = _seek2KHz;
                    break;
                case 3:
                    selectedSeek = _seek4KHz;
                    break;
                default:

                    return null;
            }
            return selectedSeek;
        }
        /// <summary>
        /// Like the send flow, it checks for a headset and then the volume dialog. It saves
        /// SoundComfort immediately if there is no dialog. After a dismissal with the volume in
        /// range it runs again, which can show the dialog again; otherwise it saves.
        /// </summary>
        private void SendVolumeCommand()
        {
            if (_applicationUtils.IsHeadsetConnected())
            {
                ShowHeadsetAlert();
                return;
            }
            Dialog dialog = _volumeManager.ShowVolumeDialog(Activity);

            // With no volume dialog, _sComfort is saved directly.
            if (dialog == null)
            {
                _customerDataManager.SaveSoundComfort(_sComfort);
            }
            else
            {
                // When the volume is in range, the retry calls this method again rather than
                // saving straight away.
                dialog.SetOnDismissListener(new OnVolumeDismissListener(
                       () =>
                       {
                           if (_volumeManager.IsDeviceVolumeInRange())
                           {
                               SendVolumeCommand();

                           }
                           else
                           {
                               _customerDataManager.SaveSoundComfort(_sComfort);
                           }
                       }));
            }
        }
        /// <summary>
        /// Copies the seek bars into _sComfort in stored dB form, sends them on a background task,
        /// saves the record, and marks the change as applied on the host activity.
        /// </summary>
        private void SendFourBandCommands()
        {

            // These assignments must happen before the task starts, because PlayAcousticCommands
            // reads them from _sComfort.
            _sComfort.EqualizerBand1 = GetActuaProgressForDB(_seek500Hz.Progress);
            _sComfort.EqualizerBand2 = GetActuaProgressForDB(_seek1KHz.Progress);
            _sComfort.EqualizerBand3 = GetActuaProgressForDB(_seek2KHz.Progress);
            _sComfort.EqualizerBand4 = GetActuaProgressForDB(_seek4KHz.Progress);

            // The device command runs on a thread-pool task so the UI thread is not blocked; the
            // save below does not wait for it.
            _acousticCommandTask = new Task(PlayAcousticCommands);
            _acousticCommandTask.Start();

            // After this save, IsEqChanged compares against these values once the thumbnail flag
            // is cleared.
            _customerDataManager.SaveSoundComfort(_sComfort);
            ((BaseFittingActivity)Activity).FourbandChangeApplied = true;
            // Clearing the flag makes later change checks use the saved record instead of the
            // starting thumbnail values.
            _exSettingsThumbnailValueChnage = false;
            SetContentdescriptionFourBand();
        }

        /// <summary>
        /// Sets each bar's accessibility text to the negated stored value, for example progress 4
        /// gives −(3 × (3 − 4)) = 3, shown as "3".
        /// </summary>
        private void SetContentdescriptionFourBand()
        {
            _seek500Hz.ContentDescription = (-GetActuaProgressForDB(_seek500Hz.Progress)).ToString();
            _seek1KHz.ContentDescription = (-GetActuaProgressForDB(_seek1KHz.Progress)).ToString();
            _seek2KHz.ContentDescription = (-GetActuaProgressForDB(_seek2KHz.Progress)).ToString();
            _seek4KHz.ContentDescription = (-GetActuaProgressForDB(_seek4KHz.Progress)).ToString();
        }

        /// <summary>
        /// Maps progress to stored dB with 3 × (3 − p): 0 gives 9, 3 gives 0 and 6 gives −9.
        /// </summary>
        private int GetActuaProgressForDB(int value)
        {
            return 3 * (3 - value);
        }
        /// <summary>
        /// This is the inverse of GetActuaProgressForDB. Integer division truncates toward zero, so
        /// 9 gives 0, −9 gives 6, and a value that is not a multiple of 3, such as 4, gives 3 − 1 =
        /// 2.
        /// </summary>
        private int GetActualValueForProgressBar(int value)
        {
            return 3 - (value / 3);
        }
        /// <summary>
        /// Runs on the background task; it negates the stored bands again, so progress p is sent as
        /// 3p − 9, and passes them with the ear side to the device access layer.
        /// </summary>
        private void PlayAcousticCommands()
        {
            IDictionary<Foundation.Core.BusinessLayer.Commands.EnumFourBandEqualizer, int> values = new Dictionary<Foundation.Core.BusinessLayer.Commands.EnumFourBandEqualizer, int>();
            // This uses the equalizer enum from the Commands namespace, which is a separate type
            // from the Fitting enum used by the UI dictionaries.
            values.Add(Foundation.Core.BusinessLayer.Commands.EnumFourBandEqualizer.Band1, -_sComfort.EqualizerBand1);
            values.Add(Foundation.Core.BusinessLayer.Commands.EnumFourBandEqualizer.Band2, -_sComfort.EqualizerBand2);
            values.Add(Foundation.Core.BusinessLayer.Commands.EnumFourBandEqualizer.Band3, -_sComfort.EqualizerBand3);
            values.Add(Foundation.Core.BusinessLayer.Commands.EnumFourBandEqualizer.Band4, -_sComfort.EqualizerBand4);

            // The call runs off the UI thread, so it must not touch any views.
            _accousticDeviceAccess.SendFourBandEqualizerCommand(values, _earSide);
        }


        /// <summary>
        /// Shows a one-button headset alert, but does nothing if one from this fragment is already
        /// showing, so repeated taps do not stack dialogs.
        /// </summary>
        private void ShowHeadsetAlert(EnumCluster cluster = EnumCluster.None)
        {
            // Reusing the stored dialog reference is what lets a second request detect the first
            // alert.
            if (_headsetDialog != null && _headsetDialog.IsShowing)
            {
                return;
            }
            Button[] arrayResult = new Button[1];
            _headsetDialog = CommonAlertDialog.ShowAlert(Activity, Resources.GetString(Resource.String.txt_headset_popup_title),
                Resources.GetString(Resource.String.txt_headset_popup_text),
                new[] { Resources.GetString(Resource.String.txt_headset_popup_close) }, arrayResult);
            if (arrayResult[0] != null)
            {
                arrayResult[0].Click += (sender, args) =>
                {
                    _headsetDialog.Dismiss();
                };
            }
        }
        /// <summary>
        /// Adjusts the Apply button width and hides its divider lines for the multi-pane layout,
        /// then binds, styles and wires the tablet-only controls, in that order.
        /// </summary>
        private void UiManipulationsForTab(View view)
        {
            SetViewStyle setViewStyle = new SetViewStyle(Activity);
            setViewStyle.SetButtonWidth(_btnApply);
            _viewHorizontalLineAboveApply.Visibility = ViewStates.Gone;
            _viewHorizontalLineBelowApply.Visibility = ViewStates.Gone;
            FindViewReferencesForTablet(view);
            StyleViewsForTablet();
            RegisterEventsToViewForTablet();
        }
        /// <summary>
        /// Shows the overlay and starts a 260 ms timer. Progress starts at 26 and grows by 26 per
        /// tick up to 364, so it takes 13 ticks, about 3.4 seconds, before CheckProgress hides it.
        /// </summary>
        private void ShowProgressBar(bool fromBack=false)
        {
            _fromBack = fromBack;
            _progressOverlay.Visibility = ViewStates.Visible;
            // 364 is 14 steps of 26; the initial 26 counts as the first step.
            _progressBar.Max = 364;
            _progressBar.Progress = 26;
            // A new timer is created on each call and replaces any earlier reference.
            _timer = new System.Timers.Timer();
            _timer.Enabled = true;
            _timer.Interval = 260;
            _timer.Elapsed += OnTimeEvent;
        }

        /// <summary>
        /// Called on a timer thread; if the fragment is no longer attached to an activity, it
        /// disposes the timer and stops.
        /// </summary>
        void OnTimeEvent(object sender, ElapsedEventArgs e)
        {
            // Reads Activity once into a local, so the null check and the RunOnUiThread call use
            // the same instance.
            var activity = Activity;
            if (activity == null)
            {
                _timer.Dispose();
                return;
            }
            // Views may only be changed on the UI thread, so the increment and the completion
            // check are posted there.
            activity.RunOnUiThread(() =>
            {
                _progressBar.IncrementProgressBy(26);
                CheckProgress(_progressBar.Progress);
            });
        }

        /// <summary>
        /// When progress reaches Max, it hides the overlay, stops the timer and, if the flow began
        /// from the leave prompt, returns to the previous screen.
        /// </summary>
        public void CheckProgress(int progress)
        {
            // The lock keeps two completion checks from hiding the overlay and navigating at the
            // same time.
            lock (_lock)
            {
                if (progress >= _progressBar.Max)
                {
                    _progressOverlay.Visibility = ViewStates.Gone;
                    _timer.Dispose();
                    // Only the leave-prompt path navigates away; Apply keeps the screen open.
                    if (_fromBack)
                    {
                        ReturnToPrevScreen();
                    }
                }
            }
        }
        /// <summary>
        /// Fills a DisplayMetrics object with the real display metrics, but returns the density
        /// from the resources' display metrics.
        /// </summary>
        public float GetDensity()
        {
            var metrics = new DisplayMetrics();
            Activity.WindowManager.DefaultDisplay.GetRealMetrics(metrics);
            // The result is used as the scale factor passed to DrawGridOnCanvas.
            return Resources.DisplayMetrics.Density;
        }
        #region DI
        /// <summary>
        /// Resolves the five services from a child lifetime scope of the shared Autofac container
        /// and keeps them in fields for the fragment's lifetime.
        /// </summary>
        private void ResolveContainerObjects()
        {
            // The scope is disposed when the using block ends, after all resolutions have been
            // stored in fields.
            using (var container = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _extendedSettings = container.Resolve<ExtendedSettings>();
                _customerDataManager = container.Resolve<ICustomerDataManager>();
                _volumeManager = container.Resolve<VolumeManager>();
                _applicationUtils = container.Resolve<ApplicationUtils>();
                _accousticDeviceAccess = container.Resolve<IAcousticDeviceAccess>();
            }
        }
        #endregion

        #endregion
    }
}
