/*
 * Runs one ear's fitting checklist for a customer. It loads the customer and the saved
 * recommendation for the current ear, then draws a hearing graph and the hearing-system,
 * sound-profile, connect and speech-comfort steps. Each tap becomes a request to the host
 * activity, which is cast to IFittingCommunication in OnAttach. Every navigation goes out as
 * OnFittingClick with a Bundle of keys, and results come back through OnFittingResult, which
 * reloads the customer and re-runs the affected setup methods. OnCreateView resolves the services
 * before Initialize, because Initialize's PopulateRecommendation reads data through them. Outside
 * single-pane mode, several setup methods also open the next pending step in the detail pane
 * without a tap.
 */
using System;
using System.Timers;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.UILayer.Screens.Fitting.Instructions;
using Basic.Droid.UILayer.Views;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures;
using Audiogram = Basic.Core.BusinessLayer.DataStructures.Audiogram;
using BaseBundle = Android.OS.BaseBundle;
using Boolean = Java.Lang.Boolean;
using Debug = System.Diagnostics.Debug;
using EnumAcknowledge = MobileFitting.Core.BusinessLayer.RecommendationEngine.EnumAcknowledge;
using EnumHiBrand = Basic.Core.BusinessLayer.Configuration.EnumHiBrand;
using EnumRecommendation = MobileFitting.Core.BusinessLayer.RecommendationEngine.EnumRecommendation;
using String = System.String;
using Type = System.Type;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// The host activity has to do two jobs here: HandleActionBar casts it to BaseFragmentActivity,
    /// and OnAttach casts it to IFittingCommunication. A host that lacks either one throws
    /// InvalidCastException.
    /// </summary>
    public class MonauralFittingFragment : BaseFragment
    {
        #region Data Members
        /// <summary>
        /// Slot 0 holds the right ear and slot 1 the left. SetAudiogramGraph or SetPureToneGraph
        /// fills it, and NavigateToDefaultDetailView later reads it to decide "ShowInst". The
        /// locals named audiogram in CheckForOtherEarsideFunAndFast, EnableOtherEarFitting and
        /// OnResultOfAudiogramOrPureTone hide this field and leave it untouched.
        /// </summary>
        private readonly Audiogram[] audiogram = new Audiogram[2];

        /// <summary>
        /// The Instance of active step custom view
        /// </summary>
        private ActiveStepCustomView _activeStepSelectHearingSystem;

        /// <summary>
        /// Marker shown beside the connect step while that step is the current one;
        /// EnableDisableActiveStep toggles it between Visible and Invisible.
        /// </summary>
        private ActiveStepCustomView _activeStepConnectHearingSystem;

        /// <summary>
        /// Marker for the speech-comfort step, toggled the same way as the connect-step marker.
        /// </summary>
        private ActiveStepCustomView _activeStepTestSpeechComfort;

        /// <summary>
        /// Reset in Initialize, reloaded from Arguments in SetSpeechComfort, and set to true by
        /// NavigateToDefaultDetailView. Its current value goes out with the speech-comfort bundle.
        /// </summary>
        private bool _afterCloseSession;

        private IConfigurationManager _configurationManager;

        /// <summary>
        /// Countdown shared between HideOverlay and OnTimeEvent. A value of 2 hides the
        /// hearing-system overlay and 1 hides the sound-profile overlay; anything lower stops the
        /// timer.
        /// </summary>
        private int _countSeconds;

        private Customer _customer;

        private ICustomerDataManager _customerDataManager;

        /// <summary>
        /// Comes from the "CustomerId" intent extra, and becomes an empty string when the extra is
        /// missing.
        /// </summary>
        private String _customerId;

        private String _customerName;

        /// <summary>
        /// Sets the data to parent activity result reference.
        /// </summary>
        private IFittingCommunication _dataPass;

        private FrameLayout _frameMonauralConnectHearingSystem;

        private FrameLayout _frameMonauralTestSpeechComfort;

        private IHiBrandNameConverter _hiBrandNameConverter;

        private IHiDataManager _hiDataManager;

        private ImageView _imgSoundProfile;

        /// <summary>
        /// Copy of the customer's IsAudiogramExists, taken in PopulateRecommendation.
        /// NavigateToSideSelection sends this copy as the bundle value.
        /// </summary>
        private bool _isAudiogramExists;

        private LinearLayout _layoutAudiogram, _layoutPureTone, _layoutNextEar, _layoutAudiogramSection, _layoutPuretoneSection;

        private FrameLayout _layoutHearingSystem;

        private FrameLayout _layoutSoundProfile;

        /// <summary>
        /// Read from the "NewAudioGram" argument. When true, the two overlays fade out one per
        /// second; when false, they are hidden at once.
        /// </summary>
        private bool _newAudioGram;

        private RelativeLayout _overlayHearingSystem, _overlaySoundProfile;

        /// <summary>
        /// EnumCluster to be used
        /// </summary>
        private EnumCluster _recCluster;

        /// <summary>
        /// After PopulateRecommendation this is never null, because a placeholder holding only the
        /// ear side replaces a missing record. The SoundProfileSelection result path reloads it
        /// without that placeholder.
        /// </summary>
        private Recommendation _recommendation;

        private IRecommendationEngine _recommendationEngine;

        private ScrollView _scrollView;

        /// <summary>
        /// Copied from the application instance in Initialize. When false (two-pane), the setup
        /// methods call the Navigate methods themselves so the detail pane follows progress.
        /// </summary>
        private bool _singlePane;

        /// <summary>
        /// Drives the overlay countdown. It fires on a System.Timers thread, so UI changes are
        /// posted back with RunOnUiThread.
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// Suffix for ContentDescription strings, which take the form
        /// "&lt;EarSide&gt;_&lt;value&gt;_Customer", for example "Left_&lt;HiName&gt;_Customer".
        /// </summary>
        private readonly String CustomerAutomationId = "Customer";

        /// <summary>
        /// The _nextEar text view
        /// </summary>
        private TextView _txtNextEar, _txtHISelected, _txtSelectHearingSystem, _txtMoldSelected,
                           _txtComfortProfile, _txtSelectComfortProfile, _txtFitCoupling,
                           _txtAssembleHearingSystem, _txtConnectHearingSystem, _txtTestSpeechComfort;

        /// <summary>
        /// Fills the five service fields from a child lifetime scope of the shared container. It
        /// has to run before Initialize, since PopulateRecommendation and the IsFunAndFastDevice
        /// check call these services straight away.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = Foundation.Core.BusinessLayer.Configuration.AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _hiDataManager = scope.Resolve<IHiDataManager>();
                _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
                _recommendationEngine = scope.Resolve<IRecommendationEngine>();
            }
        }

        #endregion Data Members

        #region Base Fragment Methods. It handles the UI shown in various layouts

        /// <summary>
        /// Inflates the entry layout, then reads the one argument that changes setup. After that it
        /// resolves services, builds the view state, and finally configures the action bar, which
        /// needs the pane mode that Initialize sets.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.belmerex_monaural_fitting_entry_screen, container, false);

            if (Arguments != null)
            {
                // GetBoolean returns false when the key is absent, so without this argument the
                // overlays are hidden immediately rather than faded.
                _newAudioGram = Arguments.GetBoolean("NewAudioGram");
            }

            ResolveContainerObjects();
            Initialize(view);
            HandleActionBar();

            return view;
        }

        /// <summary>
        /// The host activity is stored as the navigation target. Every later OnFittingClick or
        /// OnFittingResult goes through this reference, so clicks rely on OnAttach having run.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            _dataPass = (IFittingCommunication)Activity;
        }

        /// <summary>
        /// The title comes from the "CustomerName" intent extra. Single-pane mode uses the
        /// customer-detail icon on the left; two-pane mode uses the manage-customer icon. Both
        /// modes use the home icon on the right.
        /// </summary>
        public void HandleActionBar()
        {
            _customerName = Activity.Intent.GetStringExtra("CustomerName");

            ((BaseFragmentActivity)Activity).ShowActionBar();

            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(_customerName, Resource.Drawable.Icon_CustomerDetail, Resource.Drawable.Icon_Home, "", "");
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(_customerName, Resource.Drawable.Icon_ManageCustomer, Resource.Drawable.Icon_Home, "", "");
            }
        }

        /// <summary>
        /// The left button closes the whole activity. The right button asks the host to open
        /// customer editing, and its outcome returns as the CustomerEdit case of OnFittingResult.
        /// Any other button value does nothing.
        /// </summary>
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                    {
                        Activity.Finish();
                        return;
                    }

                case BaseFragmentActivity.ActionBarButtonClicks.Right:
                    {
                        _dataPass.OnFittingClick(EnumFittingOverviewClick.CustomerEdit, false);
                        return;
                    }
            }
        }

        #endregion Base Fragment Methods. It handles the UI shown in various layouts

        #region Initial Setup

        /// <summary>
        /// Initializes the view.
        /// </summary>
        /// <param name="view">The view.</param>
        private void Initialize(View view)
        {
            // The pane mode is read here, before any of the setup below, because several Set
            // methods branch on it to auto-navigate.
            _singlePane = MFApplication.AppInstance.SinglePane;
            _customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
            _afterCloseSession = false;

            // Every later step dereferences the view fields, so lookup must come before styling,
            // wiring and populating.
            FindViewReferences(view);

            StyleViews();
            RegisterEventsToView();
            PopulateRecommendation();
            // A fresh audiogram starts the timed fade of both overlays; otherwise both overlays
            // disappear right away.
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
        /// Registers the events to view.
        /// </summary>
        private void RegisterEventsToView()
        {
            // The framed summary of the chosen system and the plain "select" prompt lead to the
            // same side-selection request. SetHearingSystem shows only one of the two at a time.
            _layoutHearingSystem.Click += (sender, e) => NavigateToSideSelection();

            _txtSelectHearingSystem.Click += (sender, e) => NavigateToSideSelection();

            // Opens sound-profile selection for the current ear. It sends the ear, the current
            // cluster, HiName and mold as integers or strings, and marks that the request did not
            // come from sound comfort. It reads _customer and _recommendation, so it relies on
            // PopulateRecommendation having run.
            _layoutSoundProfile.Click += (sender, e) =>
            {
                var bundle = new Bundle();
                bundle.PutString("CustomerId", _customerId);
                bundle.PutInt("EarSide", (int)_customer.CurrentEarSide);
                bundle.PutInt("ClusterCurrent", (int)_recommendation.Cluster);
                bundle.PutString("HiName", _recommendation.HiName);
                bundle.PutInt("MoldType", (int)_recommendation.Mold);
                bundle.PutBoolean("IsFromSoundComfort", false);

                _dataPass.OnFittingClick(EnumFittingOverviewClick.SoundProfileSelection, false, bundle);
            };

            // Both instruction taps report FitCoupling as the click kind. Only the InstructionType
            // packed into the bundle tells them apart.
            _txtFitCoupling.Click += (sender, e) =>
                {
                    NavigateToInstruction(InstructionType.FitCoupling, EnumFittingOverviewClick.FitCoupling);
                };

            _txtAssembleHearingSystem.Click += (sender, e) =>
                {
                    NavigateToInstruction(InstructionType.AssembleHI, EnumFittingOverviewClick.FitCoupling);
                };

            // In single-pane mode the user's choices are checked first. An empty validation
            // message goes straight to pairing; otherwise a two-button dialog appears, where Back
            // just closes it and Confirm closes it and still goes on to pairing. In two-pane mode
            // no check is made.
            _txtConnectHearingSystem.Click += (clickSender, e) =>
                {
                    if (_singlePane)
                    {
                        string validationMessage = CommonAlertDialog.ShowUserSelectionValidationDialog(Activity, _recommendation);

                        if (validationMessage == string.Empty)
                        {
                            NavigateToHIPairing();
                        }
                        else
                        {
                            // ShowAlert receives this two-slot array, and a click handler is
                            // attached only to each slot that comes back non-null.
                            Button[] btn = new Button[2];
                            Dialog _dialog = CommonAlertDialog.ShowAlert(Activity, Resources.GetString(Resource.String.ValidationErrorTitle), validationMessage,
                                new string[] { Resources.GetString(Resource.String.BackButtonText), Resources.GetString(Resource.String.FittingConfirmButtonTitle) }, btn);
                            if (btn != null)
                            {
                                if (btn[0] != null)
                                {
                                    btn[0].Click += (object sender, EventArgs args) =>
                                    {
                                        _dialog.Dismiss();
                                    };
                                }
                                if (btn[1] != null)
                                {
                                    btn[1].Click += (object sender, EventArgs args) =>
                                    {
                                        _dialog.Dismiss();
                                        NavigateToHIPairing();
                                    };
                                }
                            }
                        }
                    }
                    else
                    {
                        NavigateToHIPairing();
                    }
                };

            _txtTestSpeechComfort.Click += (sender, e) =>
                {
                    NavigateToSpeechComfort();
                };

            // Switches to the opposite ear: Right becomes Left, and any other side becomes Right.
            // SaveCustomerAndNavigate then stores that choice.
            _txtNextEar.Click += (sender, e) =>
                {
                    var earSide = _customer.CurrentEarSide == EnumEarSide.Right ? EnumEarSide.Left : EnumEarSide.Right;
                    SaveCustomerAndNavigate(earSide);
                };
        }

        /// <summary>
        /// Packs the current state for the speech-comfort screen. The cluster key depends on the
        /// ear, "ClusterRight" or "ClusterLeft", and its value is the enum's name as text rather
        /// than its number.
        /// </summary>
        private void NavigateToSpeechComfort()
        {
            var bundle = new Bundle();
            bundle.PutString("CustomerId", _customerId);
            bundle.PutInt("EarSide", (int)_customer.CurrentEarSide);
            bundle.PutInt("RecommendationStatus", (int)_customer.RecommendationStatus);
            bundle.PutString(_customer.CurrentEarSide == EnumEarSide.Right ? "ClusterRight" : "ClusterLeft", _recommendation.Cluster.ToString());
            bundle.PutBoolean("IsAudiogramExists", _customer.IsAudiogramExists);
            bundle.PutBoolean("AfterCloseSession", _afterCloseSession);

            _dataPass.OnFittingClick(EnumFittingOverviewClick.SpeechComfort, false, bundle);
        }

        /// <summary>
        /// Caches every widget the fragment touches. An id missing from the inflated layout leaves
        /// its field null, and the later styling or visibility calls would then fail.
        /// </summary>
        private void FindViewReferences(View view)
        {
            _scrollView = view.FindViewById<ScrollView>(Resource.Id.sCrollViewMonauralFitting);

            _layoutAudiogramSection = view.FindViewById<LinearLayout>(Resource.Id.lyt_AudiogramSection);
            _layoutAudiogram = view.FindViewById<LinearLayout>(Resource.Id.layoutAudiogram);
            _layoutHearingSystem = view.FindViewById<FrameLayout>(Resource.Id.frame_SelectHearingSystem);
            _txtHISelected = view.FindViewById<TextView>(Resource.Id.txt_hiSelected);
            _txtMoldSelected = view.FindViewById<TextView>(Resource.Id.txt_moldSelected);
            _txtSelectHearingSystem = view.FindViewById<TextView>(Resource.Id.txt_SelectHearingSystem);

            _layoutPuretoneSection = view.FindViewById<LinearLayout>(Resource.Id.lyt_Puretoneunavailable);
            _layoutPureTone = view.FindViewById<LinearLayout>(Resource.Id.layoutPureTone);
            _imgSoundProfile = view.FindViewById<ImageView>(Resource.Id.img_SoundProfileSelected);
            _txtSelectComfortProfile = view.FindViewById<TextView>(Resource.Id.txt_SelectComfortProfile);
            _layoutSoundProfile = view.FindViewById<FrameLayout>(Resource.Id.frme_SelectComfortProfile);
            _txtComfortProfile = view.FindViewById<TextView>(Resource.Id.txt_comfortProfile);

            _txtFitCoupling = view.FindViewById<TextView>(Resource.Id.txt_fitCoupling);
            _txtAssembleHearingSystem = view.FindViewById<TextView>(Resource.Id.txt_assembleHearingSystem);
            _txtConnectHearingSystem = view.FindViewById<TextView>(Resource.Id.txt_connectHearingSystem);
            _txtTestSpeechComfort = view.FindViewById<TextView>(Resource.Id.txt_testSpeechComfort);
            _layoutNextEar = view.FindViewById<LinearLayout>(Resource.Id.LytNextear);
            _txtNextEar = view.FindViewById<TextView>(Resource.Id.btn_nextear);
            _activeStepConnectHearingSystem = view.FindViewById<ActiveStepCustomView>(Resource.Id.activeStepConnectHearingSystem);
            _activeStepTestSpeechComfort = view.FindViewById<ActiveStepCustomView>(Resource.Id.activeStepTestSpeechComfort);
            _activeStepSelectHearingSystem = view.FindViewById<ActiveStepCustomView>(Resource.Id.activeStepSelectHearingSystem);

            _frameMonauralConnectHearingSystem = view.FindViewById<FrameLayout>(Resource.Id.frameMonauralConnectHearingSystem);
            _frameMonauralTestSpeechComfort = view.FindViewById<FrameLayout>(Resource.Id.frameMonauralTestSpeechComfort);

            _overlayHearingSystem = view.FindViewById<RelativeLayout>(Resource.Id.OverlayHearingSystem);
            _overlaySoundProfile = view.FindViewById<RelativeLayout>(Resource.Id.OverlaySoundProfile);
        }

        /// <summary>
        /// Styles the views.
        /// </summary>
        private void StyleViews()
        {
            // Every text view that shows fitting text uses the shared body typeface.
            _txtHISelected.Typeface = FontManager.Instance.Body;
            _txtMoldSelected.Typeface = FontManager.Instance.Body;
            _txtSelectComfortProfile.Typeface = FontManager.Instance.Body;
            _txtComfortProfile.Typeface = FontManager.Instance.Body;
            _txtSelectHearingSystem.Typeface = FontManager.Instance.Body;
            _txtFitCoupling.Typeface = FontManager.Instance.Body;
            _txtAssembleHearingSystem.Typeface = FontManager.Instance.Body;
            _txtConnectHearingSystem.Typeface = FontManager.Instance.Body;
            _txtTestSpeechComfort.Typeface = FontManager.Instance.Body;
            _txtNextEar.Typeface = FontManager.Instance.Body;
        }
        /// <summary>
        /// Restarts the countdown at 2 with a one-second interval. Trace: about 1 s in the count is
        /// 2, so the hearing-system overlay goes and the count drops to 1; at about 2 s the
        /// sound-profile overlay goes and the count reaches 0; at about 3 s the timer is disabled
        /// and disposed.
        /// </summary>
        private void HideOverlay()
        {
            _countSeconds = 2;
            _timer = new Timer();
            _timer.Interval = 1000;
            _timer.Elapsed += OnTimeEvent;
            _timer.Enabled = true;
        }
        private void OnTimeEvent(object sender, ElapsedEventArgs e)
        {
            // The fragment may be detached while ticks are still arriving. In that case Activity
            // is null, so the timer is stopped and disposed instead of posting to a missing
            // activity.
            var activity = Activity;
            if (activity == null)
            {
                _timer.Enabled = false;
                _timer.Dispose();
                return;
            }
            // Both hide steps are posted to the UI thread because the Elapsed handler runs on a
            // worker thread. The decrement below happens on the timer thread right after posting,
            // so each branch handles exactly one tick.
            if (_countSeconds == 2)
            {
                activity.RunOnUiThread(new Action(() =>
                {
                    _overlayHearingSystem.Visibility = ViewStates.Gone;
                }));
            }
            else if (_countSeconds == 1)
            {
                activity.RunOnUiThread(new Action(() =>
                {
                    _overlaySoundProfile.Visibility = ViewStates.Gone;
                }));
            }
            else
            {
                _timer.Enabled = false;
                _timer.Dispose();
            }
            _countSeconds--;
        }

        /// <summary>
        /// Populates the recommendation.
        /// </summary>
        private void PopulateRecommendation()
        {
            // Reloads the customer and the saved recommendation for the customer's current ear,
            // then rebuilds every step from them. The graph choice follows IsAudiogramExists:
            // without an audiogram the pure-tone section and graph are shown, and with one the
            // audiogram graph is shown. The step setters then run in checklist order, so each can
            // rely on the state the earlier ones left, ending with the next-ear button.
            _customer = _customerDataManager.GetCustomer(_customerId);
            _isAudiogramExists = _customer.IsAudiogramExists;

            _recommendation = _customerDataManager.GetRecommendation(_customer.CustomerId, _customer.CurrentEarSide);

            if (_recommendation == null)
            {
                // A placeholder with no HiName and only the ear side lets the setters below read
                // the recommendation's fields without null checks. Since Cluster is not set here,
                // it holds whatever default the Recommendation type gives it.
                _recommendation = new Recommendation { EarSide = _customer.CurrentEarSide };
            }

            if (!_customer.IsAudiogramExists)
            {
                ShowPureToneViews();
                SetPureToneGraph();
            }
            else
            {
                SetAudiogramGraph();
            }
            SetHearingSystem();
            SetSoundProfile();
            SetHearingAidConnectivity();
            SetSpeechComfort(null);
            EnableOtherEarFitting();
        }

        /// <summary>
        /// Check  for fun and fast devide
        /// </summary>
        private bool IsFunAndFastDevice()
        {
            // Looks up the device data by the recommendation's HiName; the null-conditional passes
            // null when there is no recommendation. The result is true only for category 1 or 2
            // whose brand string differs from the one named EnumHiBrand value. For example,
            // category 2 with another brand gives true, while category 3 or no matching data gives
            // false.
            var hidata = _hiDataManager.GetHiDataByName(_recommendation?.HiName);
            if (hidata != null && ((1 == hidata.Category || 2 == hidata.Category) && hidata.HIBrand != _hiBrandNameConverter.ConvertEnumToString(EnumHiBrand.Audeo_Pro_IX)))
            {
                return true;
            }

            return false;
        }

        #endregion Initial Setup

        #region Set values to views from Customer and recommendation engine

        /// <summary>
        /// Sets the audiogram graph.
        /// </summary>
        private void SetAudiogramGraph()
        {
            // The hi and mold arrays use the same slots as the audiogram field, 0 for right and 1
            // for left. Only the slot of the recommendation's ear is filled, so the other keeps
            // null and the default EnumMold.
            var hi = new string[2];
            var mold = new EnumMold[2];

            _layoutAudiogram.RemoveAllViews();
            try
            {
                audiogram[0] = _customerDataManager.GetAudiogram(_customer.CustomerId, EnumEarSide.Right);
                audiogram[1] = _customerDataManager.GetAudiogram(_customer.CustomerId, EnumEarSide.Left);

                //Get Hi and Mold type to realign audiogram, if any of the ear audiogram does not exist
                if (_recommendation != null && _recommendation.EarSide == EnumEarSide.Right)
                {
                    hi[0] = _recommendation.HiName;
                    mold[0] = _recommendation.Mold;
                }

                if (_recommendation != null && _recommendation.EarSide == EnumEarSide.Left)
                {
                    hi[1] = _recommendation.HiName;
                    mold[1] = _recommendation.Mold;
                }
                // The graph type is found by its full name and created through Activator with a
                // null assembly name, which searches the calling assembly. When the name does not
                // resolve, no graph is added and the layout stays empty after RemoveAllViews.
                if (System.Type.GetType("Basic.Droid.UILayer.AudiogramGraphContent") != null)
                {
                    System.Runtime.Remoting.ObjectHandle handle = Activator.CreateInstance(null, "Basic.Droid.UILayer.AudiogramGraphContent");
                    AudiogramGraphContent unwrapped = (AudiogramGraphContent)handle.Unwrap();
                    View graph = unwrapped.GetContentView(Activity, audiogram, 0, hi, mold);

                    _layoutAudiogram.AddView(graph);
                }

                // If either ear has an audiogram, the select-hearing-system step becomes active,
                // and in two-pane mode pairing opens as well. With neither, the audiogram section
                // is shown and the step is switched off.
                if (audiogram[0] != null || audiogram[1] != null)
                {
                    EnableDisableActiveStep(_txtSelectHearingSystem, true, _activeStepSelectHearingSystem);
                    if (!_singlePane)
                    {
                        NavigateToHIPairing();
                    }
                }
                else
                {
                    _layoutAudiogramSection.Visibility = ViewStates.Visible;
                    EnableDisableActiveStep(_txtSelectHearingSystem, false, _activeStepSelectHearingSystem);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Shows the pure tone views.
        /// </summary>
        private void ShowPureToneViews()
        {
            // Switches the screen from the audiogram section to the pure-tone section.
            // SetPureToneGraph does not reset these visibilities itself.
            _layoutAudiogramSection.Visibility = ViewStates.Gone;
            _layoutPuretoneSection.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Sets the pure tone graph.
        /// </summary>
        private void SetPureToneGraph()
        {
            // Follows the same flow as SetAudiogramGraph but draws the pure-tone graph, which also
            // receives the customer's recommendation status. When no audiogram exists for either
            // ear, only the step is disabled; the audiogram section stays hidden as
            // ShowPureToneViews left it.
            _layoutPureTone.RemoveAllViews();
            try
            {
                var hi = new string[2];
                var mold = new EnumMold[2];

                audiogram[0] = _customerDataManager.GetAudiogram(_customer.CustomerId, EnumEarSide.Right);
                audiogram[1] = _customerDataManager.GetAudiogram(_customer.CustomerId, EnumEarSide.Left);

                //Get Hi and Mold type to realign audiogram, if any of the ear audiogram does not exist
                if (_recommendation != null && _recommendation.EarSide == EnumEarSide.Right)
                {
                    hi[0] = _recommendation.HiName;
                    mold[0] = _recommendation.Mold;
                }

                if (_recommendation != null && _recommendation.EarSide == EnumEarSide.Left)
                {
                    hi[1] = _recommendation.HiName;
                    mold[1] = _recommendation.Mold;
                }
                if (System.Type.GetType("Basic.Droid.UILayer.PureToneGraphContent") != null)
                {
                    System.Runtime.Remoting.ObjectHandle handle = Activator.CreateInstance(null, "Basic.Droid.UILayer.PureToneGraphContent");
                    PureToneGraphContent unwrapped = (PureToneGraphContent)handle.Unwrap();
                    View graph = unwrapped.GetContentView(Activity, audiogram, hi, mold,_customer.RecommendationStatus, 0);

                    _layoutPureTone.AddView(graph);
                }

                if (audiogram[0] != null || audiogram[1] != null)
                {
                    EnableDisableActiveStep(_txtSelectHearingSystem, true, _activeStepSelectHearingSystem);
                    if (!_singlePane)
                    {
                        NavigateToHIPairing();
                    }
                }
                else
                {
                    EnableDisableActiveStep(_txtSelectHearingSystem, false, _activeStepSelectHearingSystem);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets the hearing system.
        /// </summary>
        private void SetHearingSystem()
        {
            // A chosen system needs both a non-empty HiName and a cluster other than None.
            // Otherwise the else branch shows the selection prompt.
            if (_recommendation != null && !String.IsNullOrEmpty(_recommendation.HiName) && _recommendation.Cluster != EnumCluster.None)
            {
                _layoutHearingSystem.Visibility = ViewStates.Visible;
                _txtSelectHearingSystem.Visibility = ViewStates.Gone;
                // The drawable name is derived from HiName. Spaces and '@' are removed, "ThinTube"
                // is appended for SlimTube, and '-' becomes '_'. For example, "Ab C-1" with
                // SlimTube becomes "AbC-1", then "AbC-1ThinTube", then "AbC_1ThinTube". That name
                // is then looked up as a static field of Resource.Drawable, and the generic icon
                // is used when no such field exists.
                string folderName = _recommendation.HiName.Replace(" ", "").Replace("@", "");
                if (_recommendation.Mold == EnumMold.SlimTube)
                {
                    folderName += "ThinTube";
                }
                folderName = folderName.Replace("-", "_");
                System.Reflection.FieldInfo resourceFound = typeof(Resource.Drawable).GetField(folderName);
                if (resourceFound != null)
                {
                    var id = (int)resourceFound.GetValue(null);

                    _txtHISelected.SetCompoundDrawablesWithIntrinsicBounds(ContextCompat.GetDrawable(Context, id), null, null, null);
                }
                else
                {
                    _txtHISelected.SetCompoundDrawablesWithIntrinsicBounds(ContextCompat.GetDrawable(Context, Resource.Drawable.Icon_HI_Generic), null, null, null);
                }

                _txtHISelected.Text = _recommendation.HiName;
                // Gives automation an id such as "Right_<HiName>_Customer". It is cleared in the
                // else branch, so stale ids do not outlive the selection.
                _txtHISelected.ContentDescription = _recommendation.EarSide + "_" + _recommendation.HiName + "_" + CustomerAutomationId;
                // Right-ear text uses one colour resource; left or any other side uses the other.
                // The same choice is repeated in SetSoundProfile and SetHearingAidConnectivity.
                var color = _recommendation.EarSide == EnumEarSide.Right ? new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color._1260a8)) : new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color._008c99));
                _txtHISelected.SetTextColor(color);
                _txtMoldSelected.SetTextColor(color);

                //set Fit coupling text
                if (_recommendation.Mold == EnumMold.NONE)
                {
                    _txtMoldSelected.Visibility = ViewStates.Invisible;
                    _txtMoldSelected.ContentDescription = "";
                    _txtFitCoupling.Text = Resources.GetString(Resource.String.FitCouplingBodyTextNoMolds);
                }
                else
                {
                    _txtMoldSelected.Visibility = ViewStates.Visible;
                    switch (_recommendation.Mold)
                    {
                        case EnumMold.PermanentDome:
                            _txtMoldSelected.SetCompoundDrawablesWithIntrinsicBounds(ContextCompat.GetDrawable(Context, Resource.Drawable.Icon_ComfortFit), null, null, null);
                            _txtMoldSelected.Text = Resources.GetString(Resource.String.ComfortFitBodyText);
                            _txtFitCoupling.Text = Resources.GetString(Resource.String.FitCouplingBodyTextPermanentDome);
                            break;
                        case EnumMold.ConventionalDome:
                            _txtMoldSelected.SetCompoundDrawablesWithIntrinsicBounds(ContextCompat.GetDrawable(Context, Resource.Drawable.Icon_PowerFit), null, null, null);
                            _txtMoldSelected.Text = Resources.GetString(Resource.String.PowerfitTxt);
                            _txtFitCoupling.Text = Resources.GetString(Resource.String.FitCouplingBodyTextConventionalDome);
                            break;
                        case EnumMold.Occluding:
                            _txtMoldSelected.SetCompoundDrawablesWithIntrinsicBounds(ContextCompat.GetDrawable(Context, Resource.Drawable.Icon_OccludingMold), null, null, null);
                            _txtMoldSelected.Text = Resources.GetString(Resource.String.OccludingBodyText);
                            _txtFitCoupling.Text = Resources.GetString(Resource.String.FitCouplingBodyTextOccludingMold);
                            break;
                        case EnumMold.SlimTube:
                            _txtMoldSelected.SetCompoundDrawablesWithIntrinsicBounds(ContextCompat.GetDrawable(Context, Resource.Drawable.Icon_SlimTube), null, null, null);
                            _txtMoldSelected.Text = Resources.GetString(Resource.String.SlimTubeBodyText);
                            _txtFitCoupling.Text = Resources.GetString(Resource.String.FitCouplingBodyTextSlimTube);
                            break;
                    }
                    // The automation id uses the same string resource as the visible mold label,
                    // and is empty for molds the switch does not list.
                    _txtMoldSelected.ContentDescription = _recommendation.EarSide + "_" + GetMoldTextForAutomation(_recommendation.Mold) + "_" + CustomerAutomationId;
                }
            }
            else
            {
                // When nothing is chosen, the summary frame is hidden and the prompt shown. In
                // two-pane mode side selection opens at once, since that is the first pending
                // step.
                _layoutHearingSystem.Visibility = ViewStates.Gone;
                _txtSelectHearingSystem.Visibility = ViewStates.Visible;
                _txtMoldSelected.ContentDescription = "";
                _txtHISelected.ContentDescription = "";
                if (!_singlePane)
                {
                    NavigateToSideSelection();
                }
            }
        }

        /// <summary>
        /// Sets the sound profile.
        /// </summary>
        private void SetSoundProfile()
        {
            // The icon name is "Icon_Recommendation_Cluster_" followed by the cluster's name with
            // every 'P' replaced by "R" for the right ear or "L" otherwise. For example, a name
            // "XP" on the left ear looks up "Icon_Recommendation_Cluster_XL". Unlike
            // SetHearingSystem there is no generic fallback, so a drawable field must exist for
            // each cluster and ear combination.
            if (_recommendation != null && _recommendation.Cluster != EnumCluster.None)
            {
                var clusterStr = _recommendation.EarSide == EnumEarSide.Right ? "R" : "L";
                string image = "Icon_Recommendation_Cluster_" + _recommendation.Cluster.ToString().Replace("P", clusterStr);
                var id = (int)typeof(Resource.Drawable).GetField(image).GetValue(null);
                _imgSoundProfile.SetImageResource(id);
                _txtComfortProfile.SetTextColor(_recommendation.EarSide == EnumEarSide.Right ? new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color._1260a8)) : new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color._008c99)));
                _txtComfortProfile.Text = _recommendation.Cluster.ToString();
                _txtComfortProfile.ContentDescription = _recommendation.EarSide + "_" + _recommendation.Cluster + "_" + CustomerAutomationId;
                _layoutSoundProfile.Visibility = ViewStates.Visible;
                _txtSelectComfortProfile.Visibility = ViewStates.Gone;

                // The fit-coupling and assembly instructions can be tapped only once a sound
                // profile (cluster) is chosen; the else branch switches them off.
                _txtFitCoupling.Enabled = true;
                _txtAssembleHearingSystem.Enabled = true;
            }
            else
            {
                _layoutSoundProfile.Visibility = ViewStates.Gone;
                _txtSelectComfortProfile.Visibility = ViewStates.Visible;

                _txtFitCoupling.Enabled = false;
                _txtAssembleHearingSystem.Enabled = false;
                _txtComfortProfile.ContentDescription = "";
            }
        }

        /// <summary>
        /// Sets the hearing aid connectivity.
        /// </summary>
        private void SetHearingAidConnectivity()
        {
            // Starts by resetting the connect step to disabled, grey and unmarked. Then, if
            // pairing is done for the current ear, the text is re-enabled in the ear's colour
            // while the marker stays hidden. If pairing is not done but a cluster is chosen, the
            // step becomes the active one, the view scrolls to it, and in two-pane mode pairing
            // opens.
            _txtConnectHearingSystem.Enabled = false;
            _txtConnectHearingSystem.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Drawable.black_4d));
            EnableDisableActiveStep(_txtConnectHearingSystem, false, _activeStepConnectHearingSystem);

            if (_recommendation != null && IsPairingDone())
            {
                _txtConnectHearingSystem.Enabled = true;

                //Set Active state for step 4 of fitting
                var color = _recommendation.EarSide == EnumEarSide.Right ? new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color._1260a8)) : new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color._008c99));
                _txtConnectHearingSystem.SetTextColor(color);
            }
            else if (_recommendation != null && _recommendation.Cluster != EnumCluster.None)
            {
                EnableDisableActiveStep(_txtConnectHearingSystem, true, _activeStepConnectHearingSystem);

                // The scroll is posted 500 ms later, and the frame's Y is read only when it runs.
                // It then animates ScrollY to that position over 200 ms.
                _scrollView.PostDelayed(() =>
                {
                    var animator = ObjectAnimator.OfInt(_scrollView, "ScrollY", (int)_frameMonauralConnectHearingSystem.GetY());
                    animator.SetDuration(200);
                    animator.Start();
                }, 500);

                if (!_singlePane)
                {
                    NavigateToHIPairing();
                }
            }
        }

        /// <summary>
        /// Sets the speech comfort.
        /// </summary>
        private void SetSpeechComfort(Bundle bundle = null)
        {
            // A bundle whose "IsFromSoundComfort" is true stops the pairing-done branch from
            // scrolling and auto-opening speech comfort; the step is still marked active.
            var fromSoundComfort = false;
            if (bundle != null)
            {
                fromSoundComfort = bundle.GetBoolean("IsFromSoundComfort");
            }

            // _afterCloseSession is refreshed from the fragment arguments on every call, which
            // overwrites any true value NavigateToDefaultDetailView set earlier when the arguments
            // say false or lack the key.
            if (Arguments != null)
            {
                _afterCloseSession = Arguments.GetBoolean("AfterCloseSession");
            }
            // When this ear's fitting is finished, the step loses its active marker but stays
            // tappable so it can be repeated. In two-pane mode speech comfort reopens only when
            // both the after-close-session flag and the "IsFromSoundComfort" argument are true;
            // otherwise the default detail view opens.
            if (IsFittingDone(_customer.CurrentEarSide))
            {
                //Disable own fitting
                EnableDisableActiveStep(_txtTestSpeechComfort, false, _activeStepTestSpeechComfort);
                _txtTestSpeechComfort.Enabled = true;

                var fromSoundBtn = false;
                if (Arguments != null)
                {
                    fromSoundBtn = Arguments.GetBoolean("IsFromSoundComfort");
                }

                if (!_singlePane)
                {
                    if (_afterCloseSession && fromSoundBtn)
                    {
                        NavigateToSpeechComfort();
                    }
                    else
                    {
                        NavigateToDefaultDetailView();
                    }
                }
            }
            else if (IsPairingDone())
            {
                EnableDisableActiveStep(_txtTestSpeechComfort, true, _activeStepTestSpeechComfort);
                if (fromSoundComfort)
                {
                    return;
                }

                _scrollView.PostDelayed(() =>
                {
                    var animator = ObjectAnimator.OfInt(_scrollView, "ScrollY", (int)_frameMonauralTestSpeechComfort.GetY());
                    animator.SetDuration(200);
                    animator.Start();
                }, 500);
                if (!_singlePane)
                {
                    NavigateToSpeechComfort();
                }
            }
            else
            {
                EnableDisableActiveStep(_txtTestSpeechComfort, false, _activeStepTestSpeechComfort);
            }
            // This check runs after every branch above, so for such devices the speech-comfort
            // step ends up disabled and unmarked whatever those branches set.
            if (IsFunAndFastDevice())
            {
                EnableDisableActiveStep(_txtTestSpeechComfort, false, _activeStepTestSpeechComfort);
                _txtTestSpeechComfort.Enabled = false;
            }
        }

        /// <summary>
        /// Navigates to default detail view.
        /// </summary>
        private void NavigateToDefaultDetailView()
        {
            // The flag is set before the bundle is built, so the "AfterCloseSession" value sent is
            // true. That key is included only when the fragment has arguments.
            _afterCloseSession = true;
            var bundle = new Bundle();
            bundle.PutInt("EarSide", (int)_recommendation.EarSide);

            // Customers with an audiogram go to AudiogramRetry with just the ear side. Others go
            // to PureToneTest with HiName and mold added.
            if (_customer.IsAudiogramExists)
            {
                if (Arguments != null)
                {
                    bundle.PutBoolean("AfterCloseSession", _afterCloseSession);
                }
                _dataPass.OnFittingClick(EnumFittingOverviewClick.AudiogramRetry, false, bundle);
            }
            else
            {
                bundle.PutString("HiName", _recommendation.HiName);
                bundle.PutInt("MoldType", (int)_recommendation.Mold);
                if (Arguments != null)
                {
                    bundle.PutBoolean("AfterCloseSession", _afterCloseSession);
                }
                // "ShowInst" is true only when neither slot of the audiogram field holds data.
                // That field is whatever the last graph load stored, which in the
                // PopulateRecommendation pass is SetPureToneGraph's result.
                if (audiogram[0] != null || audiogram[1] != null)
                {
                    bundle.PutBoolean("ShowInst", false);
                }
                else
                {
                    bundle.PutBoolean("ShowInst", true);
                }

                _dataPass.OnFittingClick(EnumFittingOverviewClick.PureToneTest, false, bundle);
            }
        }

        /// <summary>
        /// Check other ear side for fun&fast
        /// </summary>
        private bool CheckForOtherEarsideFunAndFast()
        {
            // True only when the current device passes IsFunAndFastDevice and the opposite ear
            // already has an audiogram. The opposite of Left is Right, and of anything else is
            // Left.
            if (IsFunAndFastDevice())
            {
                EnumEarSide otherEar = _customer.CurrentEarSide == EnumEarSide.Left ? EnumEarSide.Right : EnumEarSide.Left;

                var audiogram = _customerDataManager.GetAudiogram(_customer.CustomerId, otherEar);
                if (audiogram != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Enables the other ear fitting.
        /// </summary>
        private void EnableOtherEarFitting()
        {
            // The next-ear button appears only once the current ear's fitting is done. When the
            // customer has an audiogram, the opposite ear also needs one of its own, or the button
            // stays hidden; customers without an audiogram skip that check.
            if (_customer == null)
            {
                return;
            }

            if (IsFittingDone(_customer.CurrentEarSide))
            {
                if (_customer.IsAudiogramExists)
                {
                    var audiogram = _customerDataManager.GetAudiogram(_customer.CustomerId, _customer.CurrentEarSide == EnumEarSide.Left ? EnumEarSide.Right : EnumEarSide.Left);
                    if (audiogram == null)
                    {
                        _layoutNextEar.Visibility = ViewStates.Gone;
                        return;
                    }
                }

                _layoutNextEar.Visibility = ViewStates.Visible;
                // The label, background and colour all point at the opposite ear: a Left current
                // ear shows the right-ear text and right-hand button, and any other side shows the
                // left ones. The view then scrolls to the bottom after 500 ms so the button is in
                // view.
                _txtNextEar.Text = _customer.CurrentEarSide == EnumEarSide.Left ? Resources.GetString(Resource.String.rightEar) : Resources.GetString(Resource.String.leftEar);
                _txtNextEar.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color._0070ba)));
                _txtNextEar.SetBackgroundResource(_customer.CurrentEarSide == EnumEarSide.Left ? Resource.Drawable.rightRoundButton : Resource.Drawable.leftRoundButton);

                _scrollView.PostDelayed(() =>
                {
                    _scrollView.FullScroll(FocusSearchDirection.Down);
                }, 500);
            }
            else
            {
                _layoutNextEar.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Determines whether pairing or hi selection is done
        /// </summary>
        private bool IsPairingDone()
        {
            // Reads the pairing flag for the current ear only. A null customer, or a side that is
            // neither Right nor Left, gives false.
            if (_customer == null)
            {
                return false;
            }

            if (_customer.CurrentEarSide == EnumEarSide.Right && _customer.IsRightEarPairingDone)
            {
                return true;
            }

            if (_customer.CurrentEarSide == EnumEarSide.Left && _customer.IsLeftEarPairingDone)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether fitting is done
        /// </summary>
        private bool IsFittingDone(EnumEarSide earSide)
        {
            // Same per-ear logic as IsPairingDone but for fitting flags. There is no null check
            // here, so _customer must be loaded before any call.
            if (earSide == EnumEarSide.Right && _customer.IsRightEarFittingDone)
            {
                return true;
            }

            if (earSide == EnumEarSide.Left && _customer.IsLeftEarFittingDone)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Enables the disable active step.
        /// </summary>
        /// <param name="textView">The text view.</param>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        /// <param name="activeStep">The active step.</param>
        private void EnableDisableActiveStep(TextView textView, bool enable, ActiveStepCustomView activeStep)
        {
            // Selected and Enabled follow the same flag, so styling and tappability match. The
            // marker uses Invisible rather than Gone, so the layout does not shift as steps
            // change.
            textView.Selected = enable;
            textView.Enabled = enable;
            activeStep.Visibility = enable ? ViewStates.Visible : ViewStates.Invisible;
        }

        /// <summary>
        /// The current ear, HiName, cluster and customer id go to the host. Devices that pass
        /// IsFunAndFastDevice are sent to FALConnection, and all others to HIConnection.
        /// </summary>
        private void NavigateToHIPairing()
        {
            var bundle = new Bundle();
            bundle.PutInt("EarSide", (int)_customer.CurrentEarSide);
            bundle.PutString("HiName", _recommendation.HiName);
            bundle.PutInt("ClusterCurrent", (int)_recommendation.Cluster);
            bundle.PutString("CustomerId", _customer.CustomerId);
            _dataPass.OnFittingClick(IsFunAndFastDevice() ? EnumFittingOverviewClick.FALConnection : EnumFittingOverviewClick.HIConnection, false, bundle);
        }

        /// <summary>
        /// The device type string for HiName is upper-cased and parsed as a FittingType name; for
        /// example "abc" must match a member named "ABC". Enum.Parse throws ArgumentException when
        /// no member matches. A null or empty type leaves the "FittingType" key out of the bundle.
        /// </summary>
        private void NavigateToInstruction(InstructionType instructionType, EnumFittingOverviewClick fittingClick)
        {
            var bundle = new Bundle();
            bundle.PutInt("EarSide", (int)_customer.CurrentEarSide);
            bundle.PutInt("InstructionType", (int)instructionType);
            bundle.PutInt("MoldType", (int)_recommendation.Mold);
            string deviceType = _hiDataManager.GetDeviceType(_recommendation.HiName);
            if (!string.IsNullOrEmpty(deviceType))
            {
                bundle.PutInt("FittingType", (int)Enum.Parse(typeof(FittingType), deviceType.ToUpper()));
            }
            _dataPass.OnFittingClick(fittingClick, false, bundle);
        }

        /// <summary>
        /// "IsAudiogramExists" is added only when the live customer has an audiogram, and its value
        /// is the copy taken in PopulateRecommendation. "CurrentHI" and "CurrentMold" are read from
        /// the text views, so they carry whatever SetHearingSystem last displayed.
        /// </summary>
        private void NavigateToSideSelection()
        {
            var bundle = new Bundle();
            if (_customer.IsAudiogramExists)
            {
                bundle.PutBoolean("IsAudiogramExists", _isAudiogramExists);
            }

            if (_recommendation == null)
            {
                // A missing recommendation is reported as EnumEarSide.None so the receiver can
                // tell there is no selection for any ear.
                bundle.PutInt("EarSideCurrent", (int)EnumEarSide.None);
            }
            else
            {
                bundle.PutInt("EarSideCurrent", (int)_recommendation.EarSide);
            }
            bundle.PutInt("CurrentEar", (int)_customer.CurrentEarSide);
            bundle.PutString("CurrentHI", _txtHISelected.Text);
            bundle.PutString("CurrentMold", _txtMoldSelected.Text);
            _dataPass.OnFittingClick(EnumFittingOverviewClick.SideSelection, false, bundle);
        }

        #endregion Set values to views from Customer and recommendation engine

        #region Handle User Events on Views (Tap events, validations etc)

        /// <summary>
        /// Called when [fitting result].
        /// </summary>
        /// <param name="enumFittingClick">The enum fitting click.</param>
        /// <param name="recommendtaionMessage">The recommendation message.</param>
        /// <param name="bundle">The bundle.</param>
        public void OnFittingResult(EnumFittingOverviewClick enumFittingClick, string recommendtaionMessage = "", Bundle bundle = null)
        {
            // The customer is reloaded before branching, so every case sees the flags the finished
            // screen saved. Click kinds not listed below are ignored after this reload. Only the
            // CustomerEdit case uses the bundle argument.
            _customer = _customerDataManager.GetCustomer(_customer.CustomerId);

            switch (enumFittingClick)
            {
                case EnumFittingOverviewClick.CustomerEdit:
                    {
                        OnCustomerEditResult(bundle);
                        break;
                    }

                // A new hearing-system choice can affect every step, so the whole checklist is
                // rebuilt.
                case EnumFittingOverviewClick.HISelection:
                    {
                        PopulateRecommendation();
                        break;
                    }
                // A new audiogram is processed only when the customer's recommendation status is
                // not Red; with Red the screen is left as it was.
                case EnumFittingOverviewClick.AudiogramNew:
                    {
                        if (_customer.RecommendationStatus != EnumRecommendation.Red)
                        {
                            OnResultOfAudiogramOrPureTone();
                        }

                        break;
                    }

                case EnumFittingOverviewClick.PureToneTest:
                    {
                        OnResultOfAudiogramOrPureTone();
                        break;
                    }

                // Only the connect and speech-comfort steps depend on pairing, so just those two
                // are refreshed after another reload.
                case EnumFittingOverviewClick.HIConnectionConfirmation:
                    {
                        _customer = _customerDataManager.GetCustomer(_customer.CustomerId);
                        SetHearingAidConnectivity();
                        SetSpeechComfort();
                        break;
                    }

                case EnumFittingOverviewClick.SoundProfileSelection:
                    {
                        // No placeholder is created here, so _recommendation may become null.
                        // SetSoundProfile and SetHearingAidConnectivity both test for null before
                        // reading it.
                        _recommendation = _customerDataManager.GetRecommendation(_customer.CustomerId, _customer.CurrentEarSide);
                        SetSoundProfile();
                        SetHearingAidConnectivity();

                        break;
                    }
            }
        }

        /// <summary>
        /// Called when [customer edit result].
        /// </summary>
        /// <param name="bundle">The bundle.</param>
        private void OnCustomerEditResult(Bundle bundle)
        {
            // Acts only when the intent carries a non-empty customer name, and then reloads the
            // customer so later steps see the edited record.
            var customerName = Activity.Intent.GetStringExtra("CustomerName");
            if (!string.IsNullOrEmpty(customerName))
            {
                _customer = _customerDataManager.GetCustomer(_customer.CustomerId);
                if (_customer.RecommendationStatus == EnumRecommendation.Red)
                {
                    var bnd = new Bundle();
                    bnd.PutString("CustomerName", customerName);
                    bnd.PutString("CustomerId", _customer.CustomerId);
                    bnd.PutBoolean("IsAudiogramExists", _customer.IsAudiogramExists);
                }
            }
        }

        /// <summary>
        /// Called when [result of audiogram or pure tone].
        /// </summary>
        private void OnResultOfAudiogramOrPureTone()
        {
            // Looks at the opposite ear, where Right gives Left and anything else gives Right. If
            // that ear's fitting is finished and both ears now have audiograms, the customer
            // switches to it. If it is finished but an audiogram is missing, nothing changes. If
            // it is not finished, the current ear's checklist is rebuilt.
            var earSide = _customer.CurrentEarSide == EnumEarSide.Right ? EnumEarSide.Left : EnumEarSide.Right;

            if (IsFittingDone(earSide))
            {
                var audiogram = new Audiogram[2];
                audiogram[0] = _customerDataManager.GetAudiogram(_customer.CustomerId, EnumEarSide.Right);
                audiogram[1] = _customerDataManager.GetAudiogram(_customer.CustomerId, EnumEarSide.Left);
                if (audiogram[0] != null && audiogram[1] != null)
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
        /// With an audiogram, the recommendation engine runs for the next ear first. TryAgain
        /// leaves the method without saving. Any other non-success status looks up a string
        /// resource named by its StatusCode, where an id of 0 means none was found and the message
        /// stays empty; an alert is shown and the method continues. Then the status becomes Edited,
        /// the ear switches, and the customer is saved before the host is told. Without an
        /// audiogram the engine is not run and the message stays empty.
        /// </summary>
        private void SaveCustomerAndNavigate(EnumEarSide nextEarSide)
        {
            var message = "";
            if (_customer.IsAudiogramExists)
            {
                var recommendationStatus = _recommendationEngine.Recommend(_customer.CustomerId, nextEarSide);
                if (recommendationStatus.Status == EnumAcknowledge.TryAgain)
                {
                    return;
                }
                else if (recommendationStatus.Status != EnumAcknowledge.Success)
                {
                    int resId = Resources.GetIdentifier(recommendationStatus.StatusCode, "string", Activity.PackageName);
                    if (resId != 0)
                    {
                        message = Resources.GetString(resId);
                    }
                    ShowNoRecommendationAlert(message);
                }
            }
            _customer.RecommendationStatus = EnumRecommendation.Edited;
            _customer.CurrentEarSide = nextEarSide;
            _customerDataManager.SaveCustomer(_customer);
            _dataPass.OnFittingResult(EnumFittingOverviewClick.SpeechComfortFeedback, message);
        }


        /// <summary>
        /// A one-button alert whose only button closes it. The handler is attached only if
        /// ShowAlert filled the single slot.
        /// </summary>
        private void ShowNoRecommendationAlert(string message)
        {
            Button[] btn = new Button[1];
            Dialog dialog = CommonAlertDialog.ShowAlert(Activity, Resources.GetString(Resource.String.NoRecommendationsAlertTitle), message,
                new string[] { Resources.GetString(Resource.String.FittingConfirmButtonTitle) }, btn);
            if (btn != null && btn[0] != null)
            {
                btn[0].Click += (object sender, EventArgs args) =>
                {
                    dialog.Dismiss();
                };
            }
        }

        /// <summary>
        /// Gets the mold text for automation.
        /// </summary>
        /// <param name="mold">The mold.</param>
        private string GetMoldTextForAutomation(EnumMold mold)
        {
            // Returns the same string resources used for the visible mold label. NONE and any
            // value the switch does not list give an empty string.
            String moldText = String.Empty;
            switch (mold)
            {
                case EnumMold.PermanentDome:
                    {
                        moldText = Resources.GetString(Resource.String.ComfortFitBodyText);
                        break;
                    }

                case EnumMold.ConventionalDome:
                    {
                        moldText = Resources.GetString(Resource.String.PowerfitTxt);
                        break;
                    }

                case EnumMold.Occluding:
                    {
                        moldText = Resources.GetString(Resource.String.OccludingBodyText);
                        break;
                    }

                case EnumMold.SlimTube:
                    {
                        moldText = Resources.GetString(Resource.String.SlimTubeBodyText);
                        break;
                    }
            }
            return moldText;
        }

        #endregion Handle User Events on Views (Tap events, validations etc)
    }
}
