/*
 * Drives the binaural fitting overview screen, where the right and left ears of one customer move
 * through hearing test results, hearing system and mold choice, sound profile, pairing and a
 * speech comfort test. OnCreateView resolves services, finds and styles views, wires click
 * handlers and loads the customer. It then calls PopulateRecommendation, which fills the per-ear
 * recommendation array and sets up the graph, hearing system, sound profile, connectivity and
 * speech comfort steps in turn. Every step reads the shared _recommendationList (slot 0 right,
 * slot 1 left), the audiogram array and the cached _customer, so the graphs must load before the
 * step methods run. Navigation goes out through the host activity's IFittingCommunication with a
 * Bundle, and results come back through OnFittingResult, which reloads the customer and refreshes
 * only the affected steps.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.UILayer.Screens.Fitting.Instructions;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;

namespace Basic.Droid.UILayer
{
    public class BinauralFittingFragment : BaseFragment
    {
        const string LogTag = "BinauralFittingFragment";
        /// <summary>
        /// Per-ear recommendations, indexed by EarSideMapper: slot 0 is the right ear and slot 1
        /// the left. Both slots stay null until PopulateRecommendation gets a non-null result.
        /// After that, an ear with no stored recommendation holds an empty placeholder, which
        /// IsRecommendationExist still counts as existing, so callers also check HiName or Cluster.
        /// </summary>
        private readonly Recommendation[] _recommendationList = new Recommendation[2];
        /// <summary>
        /// Suffix for ContentDescription strings. For example, a left recommendation with HiName
        /// "Model X" yields "Left_Model X_Customer".
        /// </summary>
        readonly string CustomerAutomationId = "Customer";
        /// <summary>
        /// Right (0) and left (1) audiograms, refilled by SetAudiogramGraph or SetPureToneGraph.
        /// SetHearingSystem reads them to decide whether the select step is active, so they must be
        /// loaded first. With PopulateRecommendation(false) they keep the values from the last
        /// graph load.
        /// </summary>
        readonly Audiogram[] audiogram = new Audiogram[2];
        private ActiveStepCustomView _activeStepHearingSystemRight;
        private ActiveStepCustomView _activeStepHearingSystemLeft;
        private ActiveStepCustomView _activeStepConnectHearingSystemRight;
        private ActiveStepCustomView _activeStepConnectHearingSystemLeft;
        private ActiveStepCustomView _activeStepTestSpeechComfort;
        /// <summary>
        /// Passed in bundles to the audiogram retry, pure tone test and speech comfort screens. It
        /// is read from Arguments, or forced to true in SetSpeechComfort once both ears are fitted
        /// in dual pane.
        /// </summary>
        private bool _afterCloseSession;
        private IConfigurationManager _configurationManager;
        /// <summary>
        /// Countdown for the overlay timer: 2 hides the hearing system overlay, 1 hides the sound
        /// profile overlay, and any lower value stops the timer.
        /// </summary>
        private int _countSeconds;
        /// <summary>
        /// Ear that the fit coupling, assemble and instruction steps refer to. Several setup
        /// methods overwrite it, so its final value depends on which of them ran last.
        /// </summary>
        private EnumEarSide _currentEarSide;
        private EnumEarSide _currentEarSideTemp;
        private Customer _customer;
        private ICustomerDataManager _customerDataManager;
        private string _customerId;
        private string _customerName;
        private IFittingCommunication _dataPass;
        private FrameLayout _frameSelectHearingSystemRight;
        private FrameLayout _frameSelectHearingSystemLeft;
        private FrameLayout _frameConnectHearingSystemRight;
        private FrameLayout _frameConnectHearingSystemLeft;
        private FrameLayout _frameTestSpeechComfort;
        private IHiBrandNameConverter _hiBrandNameConverter;
        private IHiDataManager _hiDataManager;
        private IFoundationConfigurationManager _foundationConfigurationManager;
        private ImageView _imgSoundProfileRight;
        private ImageView _imgSoundProfileLeft;
        private ImageView _imgHISelectedRight;
        private ImageView _imgMoldSelectedRight;
        private ImageView _imgMoldSelectedLeft;
        private ImageView _imgHISelectedLeft;
        private LinearLayout _layoutAudiogramSection;
        private LinearLayout _layoutAudiogram;
        private LinearLayout _layoutHearingSystemRight;
        private LinearLayout _layoutHearingSystemLeft;
        private LinearLayout _layoutPuretoneSection;
        private LinearLayout _layoutPureTone;
        private LinearLayout _layoutSoundProfileRight;
        private LinearLayout _layoutSoundProfileLeft;
        private LinearLayout _layoutBinauralHearingSystem;
        private ILogger _logger;
        private bool _newAudioGram;
        private RelativeLayout _overlayHearingSystem;
        private RelativeLayout _overlaySoundProfile;
        private IRecommendationEngine _recommendationEngine;
        private ScrollView _scrollView;
        /// <summary>
        /// Copied from the application instance in Initialize. It switches the left action bar icon
        /// and decides whether setup methods open the next step on their own (dual pane) or wait
        /// for a tap (single pane).
        /// </summary>
        private bool _singlePane;
        private System.Timers.Timer _timer;
        private TextView _txtFitCoupling;
        private TextView _txtAssembleHearingSystem;
        private TextView _txtTestSpeechComfort;
        private TextView _txtHISelectedRight;
        private TextView _txtMoldSelectedRight;
        private TextView _txtSelectHearingSystemRight;
        private TextView _txtHISelectedLeft;
        private TextView _txtMoldSelectedLeft;
        private TextView _txtSelectHearingSystemLeft;
        private TextView _txtSelectSoundProfileRight;
        private TextView _txtSelectSoundProfileLeft;
        private TextView _txtConnectHearingSystemRight;
        private TextView _txtConnectHearingSystemLeft;
        private TextView _txtSoundProfileRight;
        private TextView _txtSoundProfileLeft;

        /// <summary>
        /// Resolves the services this fragment uses from a new Autofac lifetime scope and keeps
        /// them in fields. It must run before Initialize, which loads the customer through
        /// _customerDataManager.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _hiDataManager = scope.Resolve<IHiDataManager>();
                _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
                _recommendationEngine = scope.Resolve<IRecommendationEngine>();
                _logger = scope.Resolve<ILogger>();
                _foundationConfigurationManager = scope.Resolve<IFoundationConfigurationManager>();
            }
        }

        /// <summary>
        /// The Arguments flag is read before Initialize because Initialize uses it to choose
        /// between timed and immediate overlay hiding. HandleActionBar runs last because it depends
        /// on _singlePane, which Initialize sets.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.BinauralFitting, container, false);
            if (Arguments != null)
            {
                _newAudioGram = Arguments.GetBoolean("NewAudioGram", false);
            }

            ResolveContainerObjects();
            Initialize(view);
            HandleActionBar();
            return view;
        }

        /// <summary>
        /// The host activity must implement IFittingCommunication, or the cast throws
        /// InvalidCastException. Every navigation in this fragment goes through _dataPass.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            _dataPass = (IFittingCommunication)Activity;
        }

        /// <summary>
        /// Single pane shows a back icon on the left and dual pane a close icon. Both map to the
        /// Left click in HandleActionBarEvents, which finishes the activity.
        /// </summary>
        public void HandleActionBar()
        {
            _customerName = Activity.Intent.GetStringExtra("CustomerName");
            ((BaseFragmentActivity)Activity).ShowActionBar();
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(_customerName, Resource.Drawable.back_btn, Resource.Drawable.info, "", "");
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(_customerName, Resource.Drawable.close_btn, Resource.Drawable.info, "", "");
            }
        }

        /// <summary>
        /// Left finishes the host activity and Right asks the host to open customer editing; other
        /// button values are ignored.
        /// </summary>
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                    Activity.Finish();
                    break;
                case BaseFragmentActivity.ActionBarButtonClicks.Right:
                    _dataPass.OnFittingClick(EnumFittingOverviewClick.CustomerEdit);
                    break;
            }
        }

        /// <summary>
        /// Order matters: views must be found before they are styled and wired, and the customer
        /// must be loaded before GetCurrentEarSide and PopulateRecommendation read it. A missing
        /// CustomerId extra becomes an empty string, which is passed to GetCustomer as is.
        /// </summary>
        private void Initialize(View view)
        {
            _singlePane = MFApplication.AppInstance.SinglePane;
            _afterCloseSession = false;

            FindViewReferences(view);
            StyleViews();
            RegisterEventsToView();

            _customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
            _customer = _customerDataManager.GetCustomer(_customerId);
            // With initial set to true, a customer whose ears are both paired and both fitted
            // starts on the right ear instead of the stored current ear.
            _currentEarSide = GetCurrentEarSide(true);

            PopulateRecommendation();
            SetFitCouplingText();
            // For a new audiogram the timer removes the two overlays one after another; otherwise
            // both are removed at once.
            if (_newAudioGram)
            {
                HideOverlay();
            }
            else
            {
                _overlayHearingSystem.Visibility = ViewStates.Gone;
                _overlaySoundProfile.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Decides from the hearing system name currently shown for that ear. It returns false
        /// until SetHearingSystem has filled that text, and also when _hiDataManager knows no
        /// device by that name. A device counts when its category is FunAndFast or ComfortAndEasy
        /// and its brand string differs from the converted AudioService brand.
        /// </summary>
        private bool IsFunAndFastDevice(EnumEarSide earSide)
        {
            string hiSelected = earSide == EnumEarSide.Left ? _txtHISelectedLeft.Text : _txtHISelectedRight.Text;
            var hiData = _hiDataManager.GetHiDataByName(hiSelected);
            if (hiData != null && (hiData.Category == (int)EnumHiDeviceCategory.FunAndFast || hiData.Category == (int)EnumHiDeviceCategory.ComfortAndEasy))
            {
                return hiData.HIBrand != _hiBrandNameConverter.ConvertEnumToString(EnumHiBrand.AudioService);
            }
            return false;
        }

        #region Find and Style Views

        /// <summary>
        /// Each id here must be present in the BinauralFitting layout, since the rest of the
        /// fragment uses these fields directly.
        /// </summary>
        private void FindViewReferences(View view)
        {
            _scrollView = view.FindViewById<ScrollView>(Resource.Id.scrollView);

            //Audiogram
            _layoutAudiogramSection = view.FindViewById<LinearLayout>(Resource.Id.layout_audiogram_section);
            _layoutAudiogram = view.FindViewById<LinearLayout>(Resource.Id.layout_audiogram);

            //HearingSystem
            _layoutHearingSystemRight = view.FindViewById<LinearLayout>(Resource.Id.layout_hearing_system_right);
            _txtHISelectedRight = view.FindViewById<TextView>(Resource.Id.txt_hi_recommended_name_right);
            _imgHISelectedRight = view.FindViewById<ImageView>(Resource.Id.img_hi_recommended_right);
            _txtMoldSelectedRight = view.FindViewById<TextView>(Resource.Id.txt_mold_recommended_right);
            _imgMoldSelectedRight = view.FindViewById<ImageView>(Resource.Id.img_mold_recommended_right);
            _txtSelectHearingSystemRight = view.FindViewById<TextView>(Resource.Id.txt_selecthearingsystem_right);

            _layoutHearingSystemLeft = view.FindViewById<LinearLayout>(Resource.Id.layout_hearing_system_left);
            _txtHISelectedLeft = view.FindViewById<TextView>(Resource.Id.txt_hi_recommended_name_left);
            _imgHISelectedLeft = view.FindViewById<ImageView>(Resource.Id.img_hi_recommended_left);
            _txtMoldSelectedLeft = view.FindViewById<TextView>(Resource.Id.txt_mold_recommended_left);
            _imgMoldSelectedLeft = view.FindViewById<ImageView>(Resource.Id.img_mold_recommended_left);
            _txtSelectHearingSystemLeft = view.FindViewById<TextView>(Resource.Id.txt_selecthearingsystem_left);
            //PureTone
            _layoutPuretoneSection = view.FindViewById<LinearLayout>(Resource.Id.layout_puretone_section);
            _layoutPureTone = view.FindViewById<LinearLayout>(Resource.Id.layout_puretone);
            _imgSoundProfileRight = view.FindViewById<ImageView>(Resource.Id.img_sound_profile_right);
            _txtSelectSoundProfileRight = view.FindViewById<TextView>(Resource.Id.txt_select_sound_profile_right);
            _layoutSoundProfileRight = view.FindViewById<LinearLayout>(Resource.Id.layout_sound_profile_right);
            _txtSoundProfileRight = view.FindViewById<TextView>(Resource.Id.lbl_sound_profile_right);

            _imgSoundProfileLeft = view.FindViewById<ImageView>(Resource.Id.img_sound_profile_left);
            _txtSelectSoundProfileLeft = view.FindViewById<TextView>(Resource.Id.txt_select_sound_profile_left);
            _layoutSoundProfileLeft = view.FindViewById<LinearLayout>(Resource.Id.layout_sound_profile_left);
            _txtSoundProfileLeft = view.FindViewById<TextView>(Resource.Id.lbl_sound_profile_left);

            _txtFitCoupling = view.FindViewById<TextView>(Resource.Id.txt_fitcoupling);
            _txtAssembleHearingSystem = view.FindViewById<TextView>(Resource.Id.txt_assemblehearingsystem);
            _layoutBinauralHearingSystem = view.FindViewById<LinearLayout>(Resource.Id.layout_fitting_binaural_hearingsystem);

            //HASetup
            _txtConnectHearingSystemRight = view.FindViewById<TextView>(Resource.Id.txt_connecthearingsystem_right);
            _txtConnectHearingSystemLeft = view.FindViewById<TextView>(Resource.Id.txt_connecthearingsystem_left);

            //Speech Comfort
            _txtTestSpeechComfort = view.FindViewById<TextView>(Resource.Id.txt_testspeechcomfort);

            //ActiveStep
            _activeStepHearingSystemRight = view.FindViewById<ActiveStepCustomView>(Resource.Id.activeStep_hearingsystem_right);
            _activeStepHearingSystemLeft = view.FindViewById<ActiveStepCustomView>(Resource.Id.activeStep_hearingsystem_left);
            _activeStepConnectHearingSystemRight = view.FindViewById<ActiveStepCustomView>(Resource.Id.activeStep_hearingsetup_right);
            _activeStepConnectHearingSystemLeft = view.FindViewById<ActiveStepCustomView>(Resource.Id.activeStep_hearingsetup_left);
            _activeStepTestSpeechComfort = view.FindViewById<ActiveStepCustomView>(Resource.Id.activeStep_testspeechcomfort);

            //ActiveStepFrame
            _frameSelectHearingSystemRight = view.FindViewById<FrameLayout>(Resource.Id.frame_selecthearingsystem_right);
            _frameSelectHearingSystemLeft = view.FindViewById<FrameLayout>(Resource.Id.frame_selecthearingsystem_left);
            _frameConnectHearingSystemRight = view.FindViewById<FrameLayout>(Resource.Id.frame_hearingsetup_right);
            _frameConnectHearingSystemLeft = view.FindViewById<FrameLayout>(Resource.Id.frame_hearingsetup_left);
            _frameTestSpeechComfort = view.FindViewById<FrameLayout>(Resource.Id.frame_testspeechcomfort);

            //overlay
            _overlayHearingSystem = view.FindViewById<RelativeLayout>(Resource.Id.overlay_hearingsystem);
            _overlaySoundProfile = view.FindViewById<RelativeLayout>(Resource.Id.overlay_soundprofile);
        }

        /// <summary>
        /// Gives every step and label text the shared body typeface from FontManager; image views
        /// and layouts are not touched.
        /// </summary>
        private void StyleViews()
        {
            _txtHISelectedRight.Typeface = FontManager.Instance.Body;
            _txtMoldSelectedRight.Typeface = FontManager.Instance.Body;
            _txtSelectHearingSystemRight.Typeface = FontManager.Instance.Body;

            _txtHISelectedLeft.Typeface = FontManager.Instance.Body;
            _txtMoldSelectedLeft.Typeface = FontManager.Instance.Body;
            _txtSelectHearingSystemLeft.Typeface = FontManager.Instance.Body;

            _txtSelectSoundProfileRight.Typeface = FontManager.Instance.Body;
            _txtSelectSoundProfileLeft.Typeface = FontManager.Instance.Body;

            _txtFitCoupling.Typeface = FontManager.Instance.Body;
            _txtAssembleHearingSystem.Typeface = FontManager.Instance.Body;

            _txtConnectHearingSystemRight.Typeface = FontManager.Instance.Body;
            _txtConnectHearingSystemLeft.Typeface = FontManager.Instance.Body;
            _txtTestSpeechComfort.Typeface = FontManager.Instance.Body;

            _txtSoundProfileLeft.Typeface = FontManager.Instance.Body;
            _txtSoundProfileRight.Typeface = FontManager.Instance.Body;
        }

        /// <summary>
        /// This function resets the overlay of hearing system and sound profile
        /// after a certain period of time for good user experience.
        /// </summary>
        private void HideOverlay()
        {
            _countSeconds = 2;
            _timer = new System.Timers.Timer();
            _timer.Interval = 1000; // interval in milliseconds, i.e 1 seconds
            _timer.Elapsed += OnTimeEvent;
            _timer.Enabled = true;
        }

        /// <summary>
        /// Runs on a System.Timers pool thread, so view changes are posted with RunOnUiThread. With
        /// the 1000 ms interval, the count is 2 at about 1 s and the hearing system overlay goes;
        /// at 2 s the sound profile overlay goes; at 3 s the timer is stopped and disposed. If the
        /// fragment has no Activity, the timer stops at once.
        /// </summary>
        private void OnTimeEvent(object sender, ElapsedEventArgs e)
        {
            var activity = Activity;
            if (activity == null)
            {
                _timer.Enabled = false;
                _timer.Dispose();
                return;
            }
            if (_countSeconds == 2)
            {
                activity.RunOnUiThread(() =>
                {
                    _overlayHearingSystem.Visibility = ViewStates.Gone;
                });
            }
            else if (_countSeconds == 1)
            {
                activity.RunOnUiThread(() =>
                {
                    _overlaySoundProfile.Visibility = ViewStates.Gone;
                });
            }
            else
            {
                _timer.Enabled = false;
                _timer.Dispose();
            }
            _countSeconds--;
        }

        /// <summary>
        /// A tap on a hearing system block or its select text makes that ear current only when its
        /// recommendation slot exists, but it always opens HI selection for that ear. Sound profile
        /// taps pass the ear's recommendation when one exists, so the selection screen starts from
        /// its cluster, HI and mold. Connect taps do nothing without a recommendation slot.
        /// </summary>
        private void RegisterEventsToView()
        {
            _layoutHearingSystemRight.Click += (b, c) => {
                if (IsRecommendationExist(EnumEarSide.Right))
                {
                    _currentEarSide = EnumEarSide.Right;
                    SetFitCouplingText();
                }
                NavigateToHiSelection(EnumEarSide.Right);
            };

            _layoutHearingSystemLeft.Click += (b, c) => {
                if (IsRecommendationExist(EnumEarSide.Left))
                {
                    _currentEarSide = EnumEarSide.Left;
                    SetFitCouplingText();
                }
                NavigateToHiSelection(EnumEarSide.Left);
            };

            _txtSelectHearingSystemRight.Click += (b, c) => {
                if (IsRecommendationExist(EnumEarSide.Right))
                {
                    _currentEarSide = EnumEarSide.Right;
                    SetFitCouplingText();
                }
                NavigateToHiSelection(EnumEarSide.Right);
            };

            _txtSelectHearingSystemLeft.Click += (b, c) => {
                if (IsRecommendationExist(EnumEarSide.Left))
                {
                    _currentEarSide = EnumEarSide.Left;
                    SetFitCouplingText();
                }
                NavigateToHiSelection(EnumEarSide.Left);
            };

            _layoutSoundProfileRight.Click += (b, c) => {
                if (IsRecommendationExist(EnumEarSide.Right))
                {
                    _currentEarSide = EnumEarSide.Right;
                    SetFitCouplingText();
                    NavigateToClusterSelection(EnumEarSide.Right, _recommendationList[0]);
                }
                else
                {
                    NavigateToClusterSelection(EnumEarSide.Right);
                }
            };

            _layoutSoundProfileLeft.Click += (b, c) => {
                if (IsRecommendationExist(EnumEarSide.Left))
                {
                    _currentEarSide = EnumEarSide.Left;
                    SetFitCouplingText();
                    NavigateToClusterSelection(EnumEarSide.Left, _recommendationList[1]);
                }
                else
                {
                    NavigateToClusterSelection(EnumEarSide.Left);
                }
            };

            // Fit coupling and assemble both report FitCoupling as the click type; they differ
            // only in the InstructionType put in the bundle.
            _txtFitCoupling.Click += (b, c) => {
                if (IsRecommendationExist(_currentEarSide))
                {
                    NavigateToInstruction(InstructionType.FitCoupling, EnumFittingOverviewClick.FitCoupling);
                }
            };

            _txtAssembleHearingSystem.Click += (b, c) => {
                if (IsRecommendationExist(_currentEarSide))
                {
                    NavigateToInstruction(InstructionType.AssembleHI, EnumFittingOverviewClick.FitCoupling);
                }
            };

            _txtConnectHearingSystemRight.Click += (b, c) =>
            {
                if (IsRecommendationExist(EnumEarSide.Right))
                {
                    _currentEarSide = EnumEarSide.Right;
                    SetFitCouplingText();
                    ShowUserSelectionValidationBeforeHiPairing(_currentEarSide, _recommendationList[0]);
                }
            };

            _txtConnectHearingSystemLeft.Click += (b, c) =>
            {
                if (IsRecommendationExist(EnumEarSide.Left))
                {
                    _currentEarSide = EnumEarSide.Left;
                    SetFitCouplingText();
                    ShowUserSelectionValidationBeforeHiPairing(_currentEarSide, _recommendationList[1]);
                }
            };

            _txtTestSpeechComfort.Click += (b, c) => { NavigateToSpeechComfort(); };
        }
        #endregion
        #region Populate UI

        /// <summary>
        /// Takes the first stored recommendation for each ear. An ear with none gets an empty
        /// Recommendation whose EarSide is the customer's current ear, and when GetRecommendations
        /// returns null the slots keep their previous values. Graphs are rebuilt before the step
        /// methods because SetHearingSystem reads the audiogram array they fill. Pass false to
        /// refresh the steps while keeping the last loaded audiograms.
        /// </summary>
        private void PopulateRecommendation(bool recreateGraphs = true)
        {
            var recommendations = _customerDataManager.GetRecommendations(_customer.CustomerId);

            if (recommendations != null)
            {
                var leftRecommendations = recommendations.Where(u => u.EarSide == EnumEarSide.Left);
                if (leftRecommendations != null && leftRecommendations.Count() > 0)
                {
                    _recommendationList[1] = leftRecommendations.First<Recommendation>();
                    _currentEarSideTemp = EnumEarSide.Left;
                }
                else
                {
                    _recommendationList[1] = new Recommendation();
                    _recommendationList[1].EarSide = _customer.CurrentEarSide;
                }

                var rightRecommendations = recommendations.Where(u => u.EarSide == EnumEarSide.Right);
                if (rightRecommendations != null && rightRecommendations.Count() > 0)
                {
                    _recommendationList[0] = rightRecommendations.First<Recommendation>();
                    _currentEarSideTemp = EnumEarSide.Right;
                }
                else
                {
                    _recommendationList[0] = new Recommendation();
                    _recommendationList[0].EarSide = _customer.CurrentEarSide;
                }
            }

            if (recreateGraphs)
            {
                // A customer without an audiogram gets the pure tone section, and
                // ShowPureToneViews hides the audiogram section.
                if (!_customer.IsAudiogramExists)
                {
                    ShowPureToneViews();
                    SetPureToneGraph();
                }
                else
                {
                    SetAudiogramGraph();
                }
            }

            SetHearingSystem();
            SetSoundProfile();
            SetHearingAidConnectivity();
            SetSpeechComfort();
        }

        private void ShowPureToneViews()
        {
            _layoutAudiogramSection.Visibility = ViewStates.Gone;
            _layoutPuretoneSection.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Loads both audiograms and builds the per-ear HI names and molds, using an empty name and
        /// the Universal mold for a null slot. AudiogramGraphContent is then created by type name
        /// with Activator.CreateInstance, where a null assembly name means the executing assembly.
        /// If Type.GetType finds no such type, the layout stays empty after RemoveAllViews.
        /// Exceptions are caught here, so the layout keeps whatever was added before the failure.
        /// </summary>
        private void SetAudiogramGraph()
        {
            _layoutAudiogram.RemoveAllViews();
            EnumMold[] Molds = new EnumMold[2];
            string[] hiNames = new string[2];
            try
            {
                EnumEarSide audiogramEnumEarSide = EnumEarSide.Right;
                audiogram[0] = _customerDataManager.GetAudiogram(_customer.CustomerId, audiogramEnumEarSide);
                audiogramEnumEarSide = EnumEarSide.Left;
                audiogram[1] = _customerDataManager.GetAudiogram(_customer.CustomerId, audiogramEnumEarSide);

                hiNames[0] = IsRecommendationExist(EnumEarSide.Right) ? _recommendationList[0].HiName : "";
                hiNames[1] = IsRecommendationExist(EnumEarSide.Left) ? _recommendationList[1].HiName : "";

                Molds[0] = IsRecommendationExist(EnumEarSide.Right) ? _recommendationList[0].Mold : EnumMold.Universal;
                Molds[1] = IsRecommendationExist(EnumEarSide.Left) ? _recommendationList[1].Mold : EnumMold.Universal;

                //Load the graph content
                Type audiogramGraphContentType = Type.GetType("Basic.Droid.UILayer.AudiogramGraphContent");

                if (audiogramGraphContentType != null)
                {
                    ObjectHandle obj = Activator.CreateInstance(null, "Basic.Droid.UILayer.AudiogramGraphContent");

                    AudiogramGraphContent content = (AudiogramGraphContent)obj.Unwrap();

                    var graph = content.GetContentView(Activity, audiogram, 0, hiNames, Molds);
                    _layoutAudiogram.AddView(graph);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads the audiograms, HI names and molds in the same way as SetAudiogramGraph, but for
        /// the pure tone section, and passes the customer's recommendation status to the graph.
        /// </summary>
        private void SetPureToneGraph()
        {
            _layoutPureTone.RemoveAllViews();
            var hiNames = new string[2];
            var Molds = new EnumMold[2];
            try
            {
                EnumEarSide enumAudiogramEarSide = EnumEarSide.Right;

                //PureTone Right
                audiogram[0] = _customerDataManager.GetAudiogram(_customer.CustomerId, enumAudiogramEarSide);
                hiNames[0] = IsRecommendationExist(enumAudiogramEarSide) ? _recommendationList[0].HiName : "";
                Molds[0] = IsRecommendationExist(enumAudiogramEarSide) ? _recommendationList[0].Mold : EnumMold.Universal;

                //PureTone Left
                enumAudiogramEarSide = EnumEarSide.Left;
                audiogram[1] = _customerDataManager.GetAudiogram(_customer.CustomerId, enumAudiogramEarSide);
                hiNames[1] = IsRecommendationExist(enumAudiogramEarSide) ? _recommendationList[1].HiName : "";
                Molds[1] = IsRecommendationExist(enumAudiogramEarSide) ? _recommendationList[1].Mold : EnumMold.Universal;

                //Load the graph content
                Type pureToneGraphContentType = Type.GetType("Basic.Droid.UILayer.PureToneGraphContent");

                if (pureToneGraphContentType != null)
                {
                    ObjectHandle obj = Activator.CreateInstance(null, "Basic.Droid.UILayer.PureToneGraphContent");

                    PureToneGraphContent content = (PureToneGraphContent)obj.Unwrap();

                    var graph = content.GetContentView(Activity, audiogram, hiNames, Molds, _customer.RecommendationStatus, 0);
                    _layoutPureTone.AddView(graph);
                }

                // In dual pane, the next step depends on which audiograms exist. With both, the
                // hearing system steps are refreshed. With only the right audiogram and a right
                // slot, pure tone instructions open for the left ear with ShowInst true, and the
                // reverse applies for the left. With one audiogram and no slot for that ear, the
                // same ear opens with ShowInst false. With neither audiogram, nothing happens.
                if (!_singlePane)
                {
                    if (audiogram[0] != null && audiogram[1] != null)
                    {
                        SetHearingSystem();
                    }
                    else if (audiogram[0] != null && IsRecommendationExist(EnumEarSide.Right))
                    {
                        var bundle = new Bundle();
                        bundle.PutInt("EarSide", (int)EnumEarSide.Left);
                        bundle.PutString("HiName", hiNames[1]);
                        bundle.PutInt("MoldType", (int)Molds[1]);
                        bundle.PutBoolean("ShowInst", true);
                        _dataPass.OnFittingClick(EnumFittingOverviewClick.PureToneInst, true, bundle);
                    }
                    else if (audiogram[1] != null && IsRecommendationExist(EnumEarSide.Left))
                    {
                        var bundle2 = new Bundle();
                        bundle2.PutInt("EarSide", (int)EnumEarSide.Right);
                        bundle2.PutString("HiName", hiNames[0]);
                        bundle2.PutInt("MoldType", (int)Molds[0]);
                        bundle2.PutBoolean("ShowInst", true);
                        _dataPass.OnFittingClick(EnumFittingOverviewClick.PureToneInst, true, bundle2);
                    }
                    else if (audiogram[0] != null)
                    {
                        var bundle3 = new Bundle();
                        bundle3.PutInt("EarSide", (int)EnumEarSide.Right);
                        bundle3.PutString("HiName", hiNames[0]);
                        bundle3.PutInt("MoldType", (int)Molds[0]);
                        bundle3.PutBoolean("ShowInst", false);
                        _dataPass.OnFittingClick(EnumFittingOverviewClick.PureToneInst, true, bundle3);
                    }
                    else if (audiogram[1] != null)
                    {
                        var bundle4 = new Bundle();
                        bundle4.PutInt("EarSide", (int)EnumEarSide.Left);
                        bundle4.PutString("HiName", hiNames[1]);
                        bundle4.PutInt("MoldType", (int)Molds[1]);
                        bundle4.PutBoolean("ShowInst", false);
                        _dataPass.OnFittingClick(EnumFittingOverviewClick.PureToneInst, true, bundle4);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Starts from the generic label and replaces it with a mold-specific one. The right ear's
        /// mold is used only when the right ear is current and its mold is not Universal; otherwise
        /// a non-Universal left mold wins even while the right ear is current. Example: current
        /// Right, right mold Universal, left mold Open → the open label.
        /// </summary>
        private void SetFitCouplingText()
        {
            _txtFitCoupling.Text = Resources.GetString(Resource.String.lbl_fit_coupling);
            EnumMold enumMoldType;
            if (_currentEarSide == EnumEarSide.Right && _recommendationList[0] != null &&
                    _recommendationList[0].Mold != EnumMold.Universal)
            {
                enumMoldType = _recommendationList[0].Mold;

                switch (enumMoldType)
                {
                    case EnumMold.Small:
                        _txtFitCoupling.Text = Resources.GetString(Resource.String.lbl_fit_coupling_small);
                        break;
                    case EnumMold.Open:
                        _txtFitCoupling.Text = Resources.GetString(Resource.String.lbl_fit_coupling_open);
                        break;
                    case EnumMold.Custom:
                        _txtFitCoupling.Text = Resources.GetString(Resource.String.lbl_fit_coupling_custom);
                        break;
                    case EnumMold.OpenThinTube:
                        _txtFitCoupling.Text = Resources.GetString(Resource.String.lbl_fit_coupling_open_thintube);
                        break;
                }
            }
            else if (_recommendationList[1] != null && _recommendationList[1].Mold != EnumMold.Universal)
            {
                enumMoldType = _recommendationList[1].Mold;

                switch (enumMoldType)
                {
                    case EnumMold.Small:
                        _txtFitCoupling.Text = Resources.GetString(Resource.String.lbl_fit_coupling_small);
                        break;
                    case EnumMold.Open:
                        _txtFitCoupling.Text = Resources.GetString(Resource.String.lbl_fit_coupling_open);
                        break;
                    case EnumMold.Custom:
                        _txtFitCoupling.Text = Resources.GetString(Resource.String.lbl_fit_coupling_custom);
                        break;
                    case EnumMold.OpenThinTube:
                        _txtFitCoupling.Text = Resources.GetString(Resource.String.lbl_fit_coupling_open_thintube);
                        break;
                }
            }
            else //Universal FIt coupling
            {
                // Reached when neither check above matched. It indexes the array by the integer
                // value of _currentEarSide, and a null slot falls back to Universal, which keeps
                // the generic label.
                enumMoldType = _recommendationList[(int)_currentEarSide]?.Mold ?? EnumMold.Universal;

                switch (enumMoldType)
                {
                    case EnumMold.Small:
                        _txtFitCoupling.Text = Resources.GetString(Resource.String.lbl_fit_coupling_small);
                        break;
                    case EnumMold.Open:
                        _txtFitCoupling.Text = Resources.GetString(Resource.String.lbl_fit_coupling_open);
                        break;
                    case EnumMold.Custom:
                        _txtFitCoupling.Text = Resources.GetString(Resource.String.lbl_fit_coupling_custom);
                        break;
                    case EnumMold.OpenThinTube:
                        _txtFitCoupling.Text = Resources.GetString(Resource.String.lbl_fit_coupling_open_thintube);
                        break;
                }
            }
        }

        #region Methods for binaural fitting

        /// <summary>
        /// Maps the side to its slot and reports whether that slot is non-null, so an empty
        /// placeholder from PopulateRecommendation counts. Any side other than Left maps to slot 0.
        /// </summary>
        private bool IsRecommendationExist(EnumEarSide earSide)
        {
            var _earSide = EarSideMapper(earSide);
            if (_recommendationList == null || _recommendationList.Count() <= 0)
            {
                return false;
            }

            if (_recommendationList[_earSide] != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the slot for that ear has a non-null HiName; the slot itself must already be
        /// non-null when this is called.
        /// </summary>
        private bool IsHiExist(EnumEarSide earSide)
        {
            var _earSide = EarSideMapper(earSide);
            if (_recommendationList == null || _recommendationList.Count() <= 0)
            {
                return false;
            }

            if (_recommendationList[_earSide].HiName != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handles the right ear, then the left. An ear counts as chosen when its slot has a
        /// non-empty HiName and a non-Universal cluster. A chosen ear shows its summary with image
        /// and mold, and its select step is neither active nor enabled. An unchosen ear gets an
        /// enabled select step that is active only if that ear has an audiogram, and in dual pane
        /// it opens HI selection. When both ears are unchosen the left block runs last, so
        /// _currentEarSide ends as Left.
        /// </summary>
        private void SetHearingSystem()
        {
            if (IsRecommendationExist(EnumEarSide.Right) && !string.IsNullOrEmpty(_recommendationList[0].HiName)
                && _recommendationList[0].Cluster != EnumCluster.Universal)
            {
                _layoutHearingSystemRight.Visibility = ViewStates.Visible;
                EnableDisableActiveStep(_txtSelectHearingSystemRight, false, false, _frameSelectHearingSystemRight);
                // Finds the drawable by name through reflection over Resource.Drawable. Spaces and
                // '@' are removed, "ThinTube" is appended for thin tube molds, then '-' becomes
                // '_'. Example: "Model X-1" with OpenThinTube → "ModelX-1" → "ModelX-1ThinTube" →
                // "ModelX_1ThinTube". A name with no matching field falls back to sample_hi.
                string resourceID = _recommendationList[0].HiName.Replace(" ", "").Replace("@", "");
                if (_recommendationList[0].Mold == EnumMold.OpenThinTube)
                {
                    resourceID = resourceID + "ThinTube";
                }
                resourceID = resourceID.Replace("-", "_");
                FieldInfo fieldInfoRight = typeof(Resource.Drawable).GetField(resourceID);
                if (fieldInfoRight != null)
                {
                    var resIDRight = (int)fieldInfoRight.GetValue(null);
                    _imgHISelectedRight.SetImageResource(resIDRight);
                }
                else
                {
                    _imgHISelectedRight.SetImageResource(Resource.Drawable.sample_hi);
                }

                _txtHISelectedRight.Text = _recommendationList[0].HiName;
                _txtHISelectedRight.ContentDescription = _recommendationList[0].EarSide + "_" + _recommendationList[0].HiName + "_" + CustomerAutomationId;

                // A Universal mold has no label, so the mold text is made invisible, still taking
                // its layout space, and its automation id is cleared.
                if (_recommendationList[0].Mold == EnumMold.Universal)
                {
                    _txtMoldSelectedRight.Visibility = ViewStates.Invisible;
                    _txtMoldSelectedRight.ContentDescription = "";
                }
                else
                {
                    _txtMoldSelectedRight.Visibility = ViewStates.Visible;
                    _txtMoldSelectedRight.ContentDescription = _recommendationList[0].EarSide + "_" + GetMoldTextForAutomation(_recommendationList[0].Mold) + "_" + CustomerAutomationId;
                    SetHearingMold(_recommendationList[0].Mold, _txtMoldSelectedRight, _imgMoldSelectedRight);
                }
            }
            else
            {
                if (audiogram[0] != null)
                {
                    EnableDisableActiveStep(_txtSelectHearingSystemRight, true, true, _activeStepHearingSystemRight);
                }
                else
                {
                    EnableDisableActiveStep(_txtSelectHearingSystemRight, true, false, _activeStepHearingSystemRight);
                    // The line below overrides the enabled flag just passed, leaving an inactive,
                    // disabled select step until the right ear has an audiogram.
                    _txtSelectHearingSystemRight.Enabled = false;
                }
                _layoutHearingSystemRight.Visibility = ViewStates.Gone;
                _txtMoldSelectedRight.ContentDescription = "";
                _txtHISelectedRight.ContentDescription = "";
                _currentEarSide = EnumEarSide.Right;
                // In dual pane only, HI selection for the right ear opens by itself when that ear
                // has an audiogram but no chosen hearing system.
                if (_currentEarSide == EnumEarSide.Right && !_singlePane && audiogram[0] != null)
                {
                    NavigateToHiSelection(EnumEarSide.Right);
                }
            }

            if (IsRecommendationExist(EnumEarSide.Left) && !string.IsNullOrEmpty(_recommendationList[1].HiName)
                && _recommendationList[1].Cluster != EnumCluster.Universal)
            {
                _layoutHearingSystemLeft.Visibility = ViewStates.Visible;
                EnableDisableActiveStep(_txtSelectHearingSystemLeft, false, false, _frameSelectHearingSystemLeft);
                string resourceID = _recommendationList[1].HiName.Replace(" ", "").Replace("@", "");
                if (_recommendationList[1].Mold == EnumMold.OpenThinTube)
                {
                    resourceID = resourceID + "ThinTube";
                }
                resourceID = resourceID.Replace("-", "_");
                FieldInfo fieldInfoLeft = typeof(Resource.Drawable).GetField(resourceID);
                if (fieldInfoLeft != null)
                {
                    var resIDLeft = (int)fieldInfoLeft.GetValue(null);
                    _imgHISelectedLeft.SetImageResource(resIDLeft);
                }
                else
                {
                    _imgHISelectedLeft.SetImageResource(Resource.Drawable.sample_hi);
                }

                _txtHISelectedLeft.Text = _recommendationList[1].HiName;
                _txtHISelectedLeft.ContentDescription = _recommendationList[1].EarSide + "_" + _recommendationList[1].HiName + "_" + CustomerAutomationId;

                if (_recommendationList[1].Mold == EnumMold.Universal)
                {
                    _txtMoldSelectedLeft.Visibility = ViewStates.Invisible;
                    _txtMoldSelectedLeft.ContentDescription = "";
                }
                else
                {
                    _txtMoldSelectedLeft.Visibility = ViewStates.Visible;
                    _txtMoldSelectedLeft.ContentDescription = _recommendationList[1].EarSide + "_" + GetMoldTextForAutomation(_recommendationList[1].Mold) + "_" + CustomerAutomationId;
                    SetHearingMold(_recommendationList[1].Mold, _txtMoldSelectedLeft, _imgMoldSelectedLeft);
                }
            }
            else
            {
                if (audiogram[1] != null)
                {
                    EnableDisableActiveStep(_txtSelectHearingSystemLeft, true, true, _activeStepHearingSystemLeft);
                }
                else
                {
                    EnableDisableActiveStep(_txtSelectHearingSystemLeft, true, false, _activeStepHearingSystemLeft);
                    // As for the right ear, the select step stays disabled and inactive until the
                    // left ear has an audiogram.
                    _txtSelectHearingSystemLeft.Enabled = false;
                }
                _layoutHearingSystemLeft.Visibility = ViewStates.Gone;
                _txtMoldSelectedLeft.ContentDescription = "";
                _txtHISelectedLeft.ContentDescription = "";
                _currentEarSide = EnumEarSide.Left;
                // In dual pane only, HI selection for the left ear opens by itself. Because this
                // runs after the right block, its navigation is the last one issued.
                if (_currentEarSide == EnumEarSide.Left && !_singlePane && audiogram[1] != null)
                {
                    NavigateToHiSelection(EnumEarSide.Left);
                }
            }

            // Called last because the blocks above may have changed _currentEarSide.
            SetFitCouplingText();
        }

        /// <summary>
        /// Sets the mold image and label for the four named molds. Universal and any other value
        /// leave both views untouched, so they keep what they showed before.
        /// </summary>
        private void SetHearingMold(EnumMold enumMold, TextView txtMoldSelected, ImageView _imgMoldSelected)
        {
            switch (enumMold)
            {
                case EnumMold.Open:
                    _imgMoldSelected.SetImageResource(Resource.Drawable.mold_open);
                    txtMoldSelected.Text = Resources.GetString(Resource.String.lbl_mold_open);
                    break;
                case EnumMold.OpenThinTube:
                    _imgMoldSelected.SetImageResource(Resource.Drawable.mold_thin_tube);
                    txtMoldSelected.Text = Resources.GetString(Resource.String.lbl_mold_open_thintube);
                    break;
                case EnumMold.Small:
                    _imgMoldSelected.SetImageResource(Resource.Drawable.mold_small);
                    txtMoldSelected.Text = Resources.GetString(Resource.String.lbl_mold_small);
                    break;
                case EnumMold.Custom:
                    _imgMoldSelected.SetImageResource(Resource.Drawable.mold_custom);
                    txtMoldSelected.Text = Resources.GetString(Resource.String.lbl_mold_custom);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fit coupling and assemble are disabled first and re-enabled when at least one ear has a
        /// non-Universal cluster.
        /// </summary>
        private void SetSoundProfile()
        {
            _txtFitCoupling.Enabled = false;
            _txtAssembleHearingSystem.Enabled = false;

            if (IsRecommendationExist(EnumEarSide.Right) && _recommendationList[0].Cluster != EnumCluster.Universal)
            {
                // The icon name comes from the cluster's enum name with every 'P' replaced by 'R'
                // for the right ear ('L' for the left). A cluster named "P2" would map to
                // "Icon_Recommendation_Cluster_R2". The matching Resource.Drawable field must
                // exist, since its value is read directly.
                string fieldName = "Icon_Recommendation_Cluster_" + _recommendationList[0].Cluster.ToString().Replace("P", "R");
                FieldInfo fieldInfoRight = typeof(Resource.Drawable).GetField(fieldName);
                var resIDRight = (int)fieldInfoRight.GetValue(null);
                _imgSoundProfileRight.SetImageResource(resIDRight);
                _txtSoundProfileRight.Text = _recommendationList[0].Cluster.ToString();
                _layoutSoundProfileRight.Visibility = ViewStates.Visible;
                _txtSelectSoundProfileRight.Visibility = ViewStates.Gone;
                _txtFitCoupling.Enabled = true;
                _txtAssembleHearingSystem.Enabled = true;

                _txtSoundProfileRight.ContentDescription = _recommendationList[0].EarSide + "_" + _recommendationList[0].Cluster.ToString() + "_" + CustomerAutomationId;
            }
            else
            {
                _layoutSoundProfileRight.Visibility = ViewStates.Gone;
                _txtSelectSoundProfileRight.Visibility = ViewStates.Visible;
                _txtSoundProfileRight.ContentDescription = "";
            }

            if (IsRecommendationExist(EnumEarSide.Left) && _recommendationList[1].Cluster != EnumCluster.Universal)
            {
                string fieldName = "Icon_Recommendation_Cluster_" + _recommendationList[1].Cluster.ToString().Replace("P", "L");
                FieldInfo fieldInfoLeft = typeof(Resource.Drawable).GetField(fieldName);
                var resIDLeft = (int)fieldInfoLeft.GetValue(null);
                _imgSoundProfileLeft.SetImageResource(resIDLeft);
                _txtSoundProfileLeft.Text = _recommendationList[1].Cluster.ToString();
                _layoutSoundProfileLeft.Visibility = ViewStates.Visible;
                _txtSelectSoundProfileLeft.Visibility = ViewStates.Gone;
                _txtFitCoupling.Enabled = true;
                _txtAssembleHearingSystem.Enabled = true;

                _txtSoundProfileLeft.ContentDescription = _recommendationList[1].EarSide + "_" + _recommendationList[1].Cluster.ToString() + "_" + CustomerAutomationId;
            }
            else
            {
                _layoutSoundProfileLeft.Visibility = ViewStates.Gone;
                _txtSelectSoundProfileLeft.Visibility = ViewStates.Visible;
                _txtSoundProfileLeft.ContentDescription = "";
            }
        }

        /// <summary>
        /// Selected mirrors active, and the active-step frame is shown only when active. Active
        /// steps get left padding from list_recommended_icon_padding and 10 on the right. The
        /// padding is not reset when a step becomes inactive.
        /// </summary>
        private void EnableDisableActiveStep(TextView textView, bool enabled, bool active, FrameLayout activeStepFrame)
        {
            textView.Selected = active;
            textView.Enabled = enabled;
            activeStepFrame.Visibility = (active) ? ViewStates.Visible : ViewStates.Gone;
            if (active)
            {
                textView.SetPadding((int)Resources.GetDimension(Resource.Dimension.list_recommended_icon_padding), 0, 10, 0);
            }
        }

        /// <summary>
        /// Same rules as the FrameLayout overload, but it toggles an ActiveStepCustomView
        /// indicator.
        /// </summary>
        private void EnableDisableActiveStep(TextView textView, bool enabled, bool active, ActiveStepCustomView activeStep)
        {
            textView.Selected = active;
            textView.Enabled = enabled;
            activeStep.Visibility = (active) ? ViewStates.Visible : ViewStates.Gone;
            if (active)
            {
                textView.SetPadding((int)Resources.GetDimension(Resource.Dimension.list_recommended_icon_padding), 0, 10, 0);
            }
        }

        /// <summary>
        /// Each ear is first reset to the default color state list and made disabled and inactive.
        /// A paired ear gets its connected color and becomes enabled but not active. An unpaired
        /// ear with a non-Universal cluster becomes the active step and the current ear, and the
        /// view scrolls to the hearing system block 500 ms later. In dual pane it also starts
        /// pairing at once. When both ears qualify, the left is handled last and ends as current.
        /// </summary>
        private void SetHearingAidConnectivity()
        {
            _txtConnectHearingSystemRight.SetTextColor(Resources.GetColorStateList(Resource.Drawable.textview_enabled_state));
            EnableDisableActiveStep(_txtConnectHearingSystemRight, false, false, _activeStepConnectHearingSystemRight);
            if (_customer.IsRightEarPairingDone)
            {
                _txtConnectHearingSystemRight.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.hearing_system_connected_right)));
                EnableDisableActiveStep(_txtConnectHearingSystemRight, true, false, _activeStepConnectHearingSystemRight);
            }
            else if (IsRecommendationExist(EnumEarSide.Right) && _recommendationList[0].Cluster != EnumCluster.Universal)
            {
                _txtConnectHearingSystemRight.PostDelayed(() => { _scrollView.ScrollTo(0, _layoutBinauralHearingSystem.Bottom); }, 500);
                EnableDisableActiveStep(_txtConnectHearingSystemRight, true, true, _activeStepConnectHearingSystemRight);
                _currentEarSide = EnumEarSide.Right;
                SetFitCouplingText();
                if (!_singlePane)
                {
                    ShowUserSelectionValidationBeforeHiPairing(_currentEarSide, _recommendationList[0]);
                }
            }

            _txtConnectHearingSystemLeft.SetTextColor(Resources.GetColorStateList(Resource.Drawable.textview_enabled_state));
            EnableDisableActiveStep(_txtConnectHearingSystemLeft, false, false, _activeStepConnectHearingSystemLeft);
            if (_customer.IsLeftEarPairingDone)
            {
                _txtConnectHearingSystemLeft.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.hearing_system_connected_left)));
                EnableDisableActiveStep(_txtConnectHearingSystemLeft, true, false, _activeStepConnectHearingSystemLeft);
            }
            else if (IsRecommendationExist(EnumEarSide.Left) && _recommendationList[1].Cluster != EnumCluster.Universal)
            {
                _txtConnectHearingSystemLeft.PostDelayed(() => { _scrollView.ScrollTo(0, _layoutBinauralHearingSystem.Bottom); }, 500);
                EnableDisableActiveStep(_txtConnectHearingSystemLeft, true, true, _activeStepConnectHearingSystemLeft);
                _currentEarSide = EnumEarSide.Left;
                SetFitCouplingText();
                if (!_singlePane)
                {
                    ShowUserSelectionValidationBeforeHiPairing(_currentEarSide, _recommendationList[1]);
                }
            }
        }

        /// <summary>
        /// Sets the test step from three states. If both ears are fitted, it is enabled but
        /// inactive. If both are paired but not both fitted, it becomes active, is scrolled to and,
        /// in dual pane, opened. Anything else disables it. The FunAndFast checks below run
        /// afterwards, so they override this result.
        /// </summary>
        private void SetSpeechComfort(Bundle resultBundle=null)
        {
            if (_customer.IsRightEarFittingDone && _customer.IsLeftEarFittingDone)
            {
                EnableDisableActiveStep(_txtTestSpeechComfort, true, false, _activeStepTestSpeechComfort);
                // In dual pane, once both ears are fitted, the screen moves on. It returns to
                // speech comfort when the flow came from there. Otherwise it goes to the audiogram
                // retry or the pure tone test for the right ear, with AfterCloseSession true.
                // Arguments take precedence over resultBundle when IsFromSoundComfort is read.
                if (!_singlePane)
                {
                    bool isFromSoundComfort = false;
                    if (Arguments != null)
                    {
                        _afterCloseSession = Arguments.GetBoolean("AfterCloseSession", false);
                        isFromSoundComfort = Arguments.GetBoolean("IsFromSoundComfort", false);
                    }
                    else if (resultBundle != null)
                    {
                        isFromSoundComfort = resultBundle.GetBoolean("IsFromSoundComfort", false);
                    }

                    if (isFromSoundComfort)
                    {
                        NavigateToSpeechComfort();
                    }
                    else
                    {
                        _afterCloseSession = true;
                        if (_customer.IsAudiogramExists)
                        {
                            var bundle = new Bundle();
                            bundle.PutInt("EarSide", (int)EnumEarSide.Right);
                            bundle.PutBoolean("AfterCloseSession", _afterCloseSession);
                            _dataPass.OnFittingClick(EnumFittingOverviewClick.AudiogramRetry, false, bundle);
                        }
                        else
                        {
                            var bundle = new Bundle();
                            bundle.PutInt("EarSide", (int)EnumEarSide.Right);
                            bundle.PutBoolean("ShowInst", true);
                            bundle.PutBoolean("FromPureTone", false);
                            bundle.PutBoolean("AfterCloseSession", _afterCloseSession);
                            _dataPass.OnFittingClick(EnumFittingOverviewClick.PureToneTest, false, bundle);
                        }
                    }
                }

            }
            else if (_customer.IsRightEarPairingDone && _customer.IsLeftEarPairingDone)
            {
                // The scroll target is the speech comfort frame, posted to the scroll view 500 ms
                // later.
                _scrollView.PostDelayed(() => { _scrollView.ScrollTo(0, _frameTestSpeechComfort.Bottom); }, 500);
                EnableDisableActiveStep(_txtTestSpeechComfort, true, true, _activeStepTestSpeechComfort);
                if (!_singlePane)
                {
                    NavigateToSpeechComfort();
                }
            }
            else
            {
                EnableDisableActiveStep(_txtTestSpeechComfort, false, false, _activeStepTestSpeechComfort);
            }

            // When both ears have FunAndFast devices, the test step is disabled whatever the
            // fitting state.
            if (IsFunAndFastDevice(EnumEarSide.Left) && IsFunAndFastDevice(EnumEarSide.Right))
            {
                EnableDisableActiveStep(_txtTestSpeechComfort, false, false, _activeStepTestSpeechComfort);
            }

            // With one FunAndFast ear and one regular ear, the test is enabled in two cases.
            // Either the regular ear is paired and neither ear is fitted, or the regular ear is
            // fitted and the FunAndFast ear is not. Example: left FunAndFast and unfitted, right
            // regular, paired and unfitted → enabled, not active.
            if ((IsFunAndFastDevice(EnumEarSide.Left) && !_customer.IsLeftEarFittingDone && !IsFunAndFastDevice(EnumEarSide.Right) && _customer.IsRightEarPairingDone &&
                !_customer.IsRightEarFittingDone))
            {
                EnableDisableActiveStep(_txtTestSpeechComfort, true, false, _activeStepTestSpeechComfort);                
            }
            else if ((IsFunAndFastDevice(EnumEarSide.Right) && !_customer.IsRightEarFittingDone && !IsFunAndFastDevice(EnumEarSide.Left) && _customer.IsLeftEarPairingDone &&
                     !_customer.IsLeftEarFittingDone))
            {
                EnableDisableActiveStep(_txtTestSpeechComfort, true, false, _activeStepTestSpeechComfort);                
            }

            if ((IsFunAndFastDevice(EnumEarSide.Left) && !IsFunAndFastDevice(EnumEarSide.Right) &&
                     _customer.IsRightEarFittingDone && !_customer.IsLeftEarFittingDone))
            {
                EnableDisableActiveStep(_txtTestSpeechComfort, true, false, _activeStepTestSpeechComfort);                
            }
            else if ((IsFunAndFastDevice(EnumEarSide.Right) && !IsFunAndFastDevice(EnumEarSide.Left) &&
                     _customer.IsLeftEarFittingDone && !_customer.IsRightEarFittingDone))
            {
                EnableDisableActiveStep(_txtTestSpeechComfort, true, false, _activeStepTestSpeechComfort);                
            }

        }

        /// <summary>
        /// Builds the same bundles as the dual-pane branch of SetSpeechComfort, both for the right
        /// ear. An existing audiogram leads to the audiogram retry; otherwise the pure tone test
        /// opens with instructions shown.
        /// </summary>
        private void NavigateToDefaultScreen()
        {
            if (_customer.IsAudiogramExists)
            {
                var bundle = new Bundle();
                bundle.PutInt("EarSide", (int)EnumEarSide.Right);
                bundle.PutBoolean("AfterCloseSession", _afterCloseSession);
                _dataPass.OnFittingClick(EnumFittingOverviewClick.AudiogramRetry, false, bundle);
            }
            else
            {
                var bundle = new Bundle();
                bundle.PutInt("EarSide", (int)EnumEarSide.Right);
                bundle.PutBoolean("ShowInst", true);
                bundle.PutBoolean("FromPureTone", false);
                bundle.PutBoolean("AfterCloseSession", _afterCloseSession);
                _dataPass.OnFittingClick(EnumFittingOverviewClick.PureToneTest, false, bundle);
            }
        }

        /// <summary>
        /// Sends the HI and mold texts the views currently show. For an ear without a chosen system
        /// these are whatever the views last held.
        /// </summary>
        private void NavigateToHiSelection(EnumEarSide earSide)
        {
            var bundle = new Bundle();
            bundle.PutBoolean("IsAudiogramExists", _customer.IsAudiogramExists);
            bundle.PutInt("EarSide", (int)earSide);
            if (earSide == EnumEarSide.Left)
            {
                bundle.PutString("CurrentHI", _txtHISelectedLeft.Text);
                bundle.PutString("CurrentMold", _txtMoldSelectedLeft.Text);
            }
            else
            {
                bundle.PutString("CurrentHI", _txtHISelectedRight.Text);
                bundle.PutString("CurrentMold", _txtMoldSelectedRight.Text);
            }
            _dataPass.OnFittingClick(EnumFittingOverviewClick.HISelection, false, bundle);
        }

        /// <summary>
        /// Without a recommendation, only the ear and IsFromSoundComfort false are sent, so the
        /// selection screen gets no current cluster, HI or mold.
        /// </summary>
        private void NavigateToClusterSelection(EnumEarSide earSide, Recommendation recommendation = null)
        {
            var bundle = new Bundle();
            bundle.PutInt("EarSide", (int)earSide);
            bundle.PutBoolean("IsFromSoundComfort", false);
            if (recommendation != null)
            {
                bundle.PutInt("ClusterCurrent", (int)recommendation.Cluster);
                bundle.PutString("HiName", recommendation.HiName);
                bundle.PutInt("MoldType", (int)recommendation.Mold);
            }

            _dataPass.OnFittingClick(EnumFittingOverviewClick.SoundProfileSelection, false, bundle);
        }

        /// <summary>
        /// FunAndFast devices go to the monaural connection instructions and all others to the
        /// regular HI connection. Both receive the customer id, HI name and cluster.
        /// </summary>
        private void NavigateToHiConnection(EnumEarSide earSide, EnumCluster clusterCurrent, string hiName)
        {
            var bundle = new Bundle();
            bundle.PutString("CustomerId", _customerId);
            bundle.PutInt("EarSide", (int)earSide);
            bundle.PutString("HiName", hiName);
            bundle.PutInt("ClusterCurrent", (int)clusterCurrent);
            _dataPass.OnFittingClick(IsFunAndFastDevice(earSide) ? EnumFittingOverviewClick.HIMonauralConnectionInstructionFunAndFast : EnumFittingOverviewClick.HIConnection, false, bundle);
        }

        /// <summary>
        /// Uses the current ear when it has an HI name; otherwise it uses Left if the current ear
        /// is Right, and Right for any other value. That ear's mold and device type go into the
        /// bundle. The device type is upper-cased and parsed as a FittingType name; Enum.Parse
        /// throws ArgumentException when no member matches. An empty device type leaves FittingType
        /// out.
        /// </summary>
        private void NavigateToInstruction(InstructionType instructionType, EnumFittingOverviewClick fittingType = EnumFittingOverviewClick.FitCoupling)
        {

            var bundle = new Bundle();
            _logger.Log(LogTag, "Navigate to instructions");
            var availableEarSide = IsHiExist(_currentEarSide) ? _currentEarSide : _currentEarSide == EnumEarSide.Right ? EnumEarSide.Left : EnumEarSide.Right;

            var earSideNumber = EarSideMapper(availableEarSide);

            bundle.PutInt("EarSide", (int)availableEarSide);
            bundle.PutInt("InstructionType", (int)instructionType);
            bundle.PutInt("MoldType", (int)_recommendationList[earSideNumber].Mold);

            string deviceType = _hiDataManager.GetDeviceType(_recommendationList[earSideNumber].HiName);
            if (!string.IsNullOrEmpty(deviceType))
            {
                int val = (int)(FittingType)Enum.Parse(typeof(FittingType), deviceType.ToUpper());
                bundle.PutInt("FittingType", val);
            }

            _dataPass.OnFittingClick(fittingType, false, bundle);
        }

        /// <summary>
        /// Right gives 0 and Left gives 1; any other value, such as Both, also gives 0.
        /// </summary>
        private int EarSideMapper(EnumEarSide earside)
        {
            int _earSide = 0;

            switch (earside)
            {
                case EnumEarSide.Right:
                    _earSide = 0;
                    break;
                case EnumEarSide.Left:
                    _earSide = 1;
                    break;
            }
            return _earSide;
        }

        /// <summary>
        /// Detects the monaural case where one ear has a FunAndFast device and the other ear is
        /// paired; Item2 is the paired ear. The left device is checked first, so when both
        /// conditions hold the right ear is returned. With no match, the result is false with Both.
        /// </summary>
        private Tuple<bool, EnumEarSide> CheckMonauralWorkflowForFunAndFast()
        {
            if (IsFunAndFastDevice(EnumEarSide.Left) && _customer.IsRightEarPairingDone)
            {
                return new Tuple<bool, EnumEarSide>(true, EnumEarSide.Right);
            }
            else if (IsFunAndFastDevice(EnumEarSide.Right) && _customer.IsLeftEarPairingDone)
            {
                return new Tuple<bool, EnumEarSide>(true, EnumEarSide.Left);
            }
            return new Tuple<bool, EnumEarSide>(false, EnumEarSide.Both);
        }

        /// <summary>
        /// The ear sent starts from GetCurrentEarSide(false). When Arguments exist, it is replaced
        /// by their EarSide, which defaults to _currentEarSide. In the FunAndFast monaural case it
        /// is finally replaced by the paired ear, and IsFunAndFast is set. Cluster names are added
        /// only for ears with a non-Universal cluster.
        /// </summary>
        private void NavigateToSpeechComfort(bool defaultSpeechComfort = false)
        {
            var bundle = new Bundle();
            int nextSelectedEarSide = (int)GetCurrentEarSide(false);
            if (Arguments != null)
            {
                nextSelectedEarSide = Arguments.GetInt("EarSide", (int)_currentEarSide);
            }

            var popResult = CheckMonauralWorkflowForFunAndFast();
            if (popResult.Item1)
            {
                nextSelectedEarSide = (int)popResult.Item2;
                bundle.PutBoolean("IsFunAndFast", true);
            }
            bundle.PutInt("EarSide", nextSelectedEarSide);
            bundle.PutInt("RecommendationStatus", (int)_customer.RecommendationStatus);
            bundle.PutBoolean("AfterCloseSession", _afterCloseSession);
            if (IsRecommendationExist(EnumEarSide.Right) && _recommendationList[0].Cluster != EnumCluster.Universal)
            {
                bundle.PutString("ClusterRight", _recommendationList[0].Cluster.ToString());
            }
            if (IsRecommendationExist(EnumEarSide.Left) && _recommendationList[1].Cluster != EnumCluster.Universal)
            {
                bundle.PutString("ClusterLeft", _recommendationList[1].Cluster.ToString());
            }
            if (IsRecommendationExist(EnumEarSide.Right) && _recommendationList[0].Cluster != EnumCluster.Universal &&
               IsRecommendationExist(EnumEarSide.Left) && _recommendationList[1].Cluster != EnumCluster.Universal)
            {
                bundle.PutString("ClusterRight", _recommendationList[0].Cluster.ToString());
                bundle.PutString("ClusterLeft", _recommendationList[1].Cluster.ToString());
            }

            bundle.PutBoolean("IsAudiogramExists", _customer.IsAudiogramExists);
            _dataPass.OnFittingClick(EnumFittingOverviewClick.SpeechComfort, false, bundle);
        }

        #endregion

        #endregion

        #region EventHandlers

        /// <summary>
        /// In single pane, CommonAlertDialog checks the recommendation and returns a message. An
        /// empty message connects at once. Otherwise a note dialog offers go back, which only
        /// dismisses, and continue, which dismisses and then connects. Dual pane connects without
        /// this check. The button array is read after ShowAlert returns, and handlers go only on
        /// slots that hold a button.
        /// </summary>
        private void ShowUserSelectionValidationBeforeHiPairing(EnumEarSide earSide, Recommendation recommendation)
        {
            if (_singlePane)
            {
                string message = CommonAlertDialog.ShowUserSelectionValidationDialog(Activity, recommendation);
                if (message == string.Empty)
                {
                    NavigateToHiConnection(earSide, recommendation.Cluster, recommendation.HiName);
                }
                else
                {
                    Button[] buttons = new Button[2];
                    var _dialog = CommonAlertDialog.ShowAlert(Activity,
                    Resources.GetString(Resource.String.dialog_alert_title_note),
                    message,
                    new string[] { Resources.GetString(Resource.String.fitting_guide_goback), Resources.GetString(Resource.String.fitting_guide_continue) },
                    buttons);
                    if (buttons != null)
                    {
                        if (buttons[0] != null)
                        {
                            buttons[0].Click += (sender, args) => { _dialog.Dismiss(); };
                        }

                        if (buttons[1] != null)
                        {
                            buttons[1].Click += (sender, args) =>
                            {
                                _dialog.Dismiss();
                                NavigateToHiConnection(earSide, recommendation.Cluster, recommendation.HiName);
                            };
                        }
                    }
                }
            }
            else
            {
                NavigateToHiConnection(earSide, recommendation.Cluster, recommendation.HiName);
            }
        }

        /// <summary>
        /// The customer is reloaded first, so every branch sees the saved pairing and fitting
        /// flags. HISelection refreshes the steps without rebuilding graphs. A new audiogram is
        /// processed only when the customer's recommendation status is not None, while a pure tone
        /// result is always processed.
        /// </summary>
        public void OnFittingResult(EnumFittingOverviewClick enumFittingClick, string recommendtaionMessage = "", Bundle bundle = null)
        {
            _customer = _customerDataManager.GetCustomer(_customer.CustomerId);

            switch (enumFittingClick)
            {
                case EnumFittingOverviewClick.HISelection:
                    PopulateRecommendation(false);
                    break;
                case EnumFittingOverviewClick.AudiogramNew:
                    {
                        if (_customer.RecommendationStatus != EnumRecommendation.None)
                        {
                            OnResultOfAudiogramOrPureTone();
                        }
                    }
                    break;
                case EnumFittingOverviewClick.PureToneTest:
                    OnResultOfAudiogramOrPureTone();
                    break;
                case EnumFittingOverviewClick.HIConnectionConfirmation:
                    _customer = _customerDataManager.GetCustomer(_customer.CustomerId);
                    break;
                case EnumFittingOverviewClick.SoundProfileSelection:
                    _customer = _customerDataManager.GetCustomer(_customer.CustomerId);
                    // For SoundProfileSelection the bundle must be non-null. Its EarSide, which
                    // defaults to Left, picks the slot that receives the stored recommendation,
                    // and only sound profile, connectivity and speech comfort are refreshed.
                    var earSide = (EnumEarSide)bundle.GetInt("EarSide", (int)EnumEarSide.Left);
                    var recommendation = _customerDataManager.GetRecommendation(_customer.CustomerId, earSide);
                    if (earSide == EnumEarSide.Right)
                    {
                        _recommendationList[0] = recommendation;
                    }
                    else
                    {
                        _recommendationList[1] = recommendation;
                    }
                    SetSoundProfile();
                    SetHearingAidConnectivity();
                    SetSpeechComfort(bundle); 
                    break;
                case EnumFittingOverviewClick.CustomerEdit:
                    break;
            }
        }

        /// <summary>
        /// Both, or any other side value, returns false.
        /// </summary>
        private bool IsFittingDone(EnumEarSide earSide)
        {
            if (earSide == EnumEarSide.Right && _customer.IsRightEarFittingDone)
            {
                return true;
            }
            else if (earSide == EnumEarSide.Left && _customer.IsLeftEarFittingDone)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks the ear opposite the customer's current one; for example, CurrentEarSide Right
        /// means the left ear is checked. If that ear is fitted and both audiograms are stored,
        /// recommendations are saved and the flow moves on. If it is fitted but an audiogram is
        /// missing, nothing happens. If it is not fitted, the whole screen is repopulated with
        /// graphs.
        /// </summary>
        private void OnResultOfAudiogramOrPureTone()
        {
            var earSide = _customer.CurrentEarSide == EnumEarSide.Right ? EnumEarSide.Left : EnumEarSide.Right;
            if (IsFittingDone(earSide))
            {
                var audiogram = new Audiogram[2];
                audiogram[(int)EnumEarSide.Right] = _customerDataManager.GetAudiogram(_customer.CustomerId, EnumEarSide.Right);
                audiogram[(int)EnumEarSide.Left] = _customerDataManager.GetAudiogram(_customer.CustomerId, EnumEarSide.Left);
                if (audiogram[(int)EnumEarSide.Right] != null && audiogram[(int)EnumEarSide.Left] != null)
                {
                    SaveCustomerAndNavigate(earSide);
                }
            }
            else
            {
                PopulateRecommendation();
            }
        }
        /// <summary>
        /// When the customer has an audiogram, the recommendation engine runs first for the next
        /// ear. CouldNotSaveData stops here without saving the customer. Any other non-OK status
        /// looks up a string resource named by StatusCode; an id of 0 leaves the message empty, and
        /// the alert is shown either way.
        /// </summary>
        private void SaveCustomerAndNavigate(EnumEarSide nextEarSide)
        {
            string message = "";
            if (_customer.IsAudiogramExists)
            {
                RecommendationStatus recommendationStatus = _recommendationEngine.Recommend(_customer.CustomerId, nextEarSide);
                if (recommendationStatus.Status == EnumAcknowledge.CouldNotSaveData)
                { 
                    return;
                } 
                else if (recommendationStatus.Status != EnumAcknowledge.OK)
                {
                    var messageID = Resources.GetIdentifier(recommendationStatus.StatusCode, "string", this.Activity.PackageName);
                    if (messageID != 0)
                    {
                        message = Resources.GetString(messageID);
                    }

                    ShowNoRecommendationAlert(message);
                }
            }
            // Reached after OK, or after a non-OK status once the alert is shown, since the alert
            // does not wait for a tap. The customer is marked Continue and saved, and the host is
            // told about speech comfort feedback along with any message.
            _customer.RecommendationStatus = EnumRecommendation.Continue;
            _customerDataManager.SaveCustomer(_customer, false);

            _dataPass.OnFittingResult(EnumFittingOverviewClick.SpeechComfortFeedback, message);
        }

        /// <summary>
        /// Shows the message under the no-HI-found title; its only button dismisses the dialog.
        /// </summary>
        private void ShowNoRecommendationAlert(string message)
        {
            Button[] buttons = new Button[1];
            var alertDialog = CommonAlertDialog.ShowAlert(Activity,
                       Resources.GetString(Resource.String.dialog_alert_no_hi_found_title),
                       message,
                       new string[] { Resources.GetString(Resource.String.fitting_guide_continue) },
                           buttons);

            if (buttons[0] != null)
            {
                buttons[0].Click += (sender, args) => { alertDialog.Dismiss(); };
            }
        }

        /// <summary>
        /// When both ears are paired: neither fitted → Right; only the right fitted → Left; only
        /// the left fitted → Right. When both are fitted, it gives Right if initial is true and the
        /// stored current ear otherwise. If either ear is unpaired, the stored current ear is
        /// returned.
        /// </summary>
        EnumEarSide GetCurrentEarSide(bool initial = false)
        {
            EnumEarSide _enumCurrentEarSide = EnumEarSide.Right;

            if (_customer.IsRightEarPairingDone && _customer.IsLeftEarPairingDone)
            {
                if (!_customer.IsRightEarFittingDone && !_customer.IsLeftEarFittingDone)
                {
                    _enumCurrentEarSide = EnumEarSide.Right;
                }
                else if (_customer.IsRightEarFittingDone && !_customer.IsLeftEarFittingDone)
                {
                    _enumCurrentEarSide = EnumEarSide.Left;
                }
                else if (!_customer.IsRightEarFittingDone && _customer.IsLeftEarFittingDone)
                {
                    _enumCurrentEarSide = EnumEarSide.Right;
                }
                else
                {
                    _enumCurrentEarSide = initial ? EnumEarSide.Right : _customer.CurrentEarSide;
                }
            }
            else
            {
                _enumCurrentEarSide = _customer.CurrentEarSide;
            }

            return _enumCurrentEarSide;
        }

        /// <summary>
        /// Returns the mold label used in automation ids; Universal and any other value give an
        /// empty string.
        /// </summary>
        string GetMoldTextForAutomation(EnumMold mold)
        {
            string result = string.Empty;
            switch (mold)
            {
                case EnumMold.Small:
                    result = Resources.GetString(Resource.String.lbl_mold_small);
                    break;
                case EnumMold.Open:
                    result = Resources.GetString(Resource.String.lbl_mold_open);
                    break;
                case EnumMold.Custom:
                    result = Resources.GetString(Resource.String.lbl_mold_custom);
                    break;
                case EnumMold.OpenThinTube:
                    result = Resources.GetString(Resource.String.lbl_mold_open_thintube);
                    break;
                default:
                    break;
            }

            return result;
        }
        #endregion
    }
}
