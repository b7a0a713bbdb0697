/*
 * Lets the user enter or edit a customer's audiogram for each ear and, on confirmation, stores it
 * and asks the recommendation engine for a fitting. OnCreateView resolves the data manager,
 * recommendation engine and logger, then builds two AudiogramInputContent instances, one per ear.
 * It adds both of their views to the main layout and loads each ear's stored audiogram, or a
 * placeholder whose fields are all -1. The ear-side radio group toggles which of the two views is
 * visible. The OK action validates both ears, saves changed records, deletes cleared ones, updates
 * the customer's recommendation state and reports the outcome to the hosting activity through
 * IFittingCommunication, while Cancel warns about unsaved changes before going back.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer;
using Basic.Core.BusinessLayer.Analytics;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Needs a host activity that is a BaseFragmentActivity, as HandleActionBar casts it, and
    /// implements IFittingCommunication, as OnAttach casts it. HandleActionBarEvents is public, and
    /// the fragment's own action bar buttons also call it.
    /// </summary>
    public class AudiogramInputFragment : BaseFragment
    {
        #region Constants

        /// <summary>
        /// Tag passed to the logger for the start and end entries written by PopulateAudiogramData.
        /// </summary>
        private const string LogTag = "AudiogramInputFragment";
        #endregion

        #region Private Variables
        private TextView _btnActionBarLeft;
        private TextView _btnActionBarRight;
        private ICustomerDataManager _customerDataManager;
        /// <summary>
        /// Read from the activity intent's "CustomerId" extra in Initialize, and an empty string
        /// when the extra is absent. It is the key for every audiogram and customer lookup in this
        /// class.
        /// </summary>
        private string _customerId;
        /// <summary>
        /// The host activity, cast in OnAttach; every navigation result (back, fitting result,
        /// fitting click) goes through it.
        /// </summary>
        private IFittingCommunication _dataPass;
        private RelativeLayout _layoutActionBar;
        private RelativeLayout _layoutMain;
        private ILogger _logger;
        private RadioButton _rdBtnLeft;
        private RadioButton _rdBtnRight;
        private RadioGroup _rdGrpEarSide;
        private IRecommendationEngine _recommendationEngine;
        private View _rightView;
        private View _leftView;
        private View _separatorAudi;
        /// <summary>
        /// Copied from MFApplication in OnCreateView; decides the action bar flags, whether the
        /// two-pane radio group tweak runs, and where back navigation goes.
        /// </summary>
        private bool _singlePane;
        private TextView _txtActionBarTitle;
        #endregion

        #region Instantiating Fragments

        /// <summary>
        /// Per-ear editors created in CreateAudiogramInstances; their Audiogram objects hold the
        /// values being edited, and validation, change checks and saving all read them.
        /// </summary>
        public AudiogramInputContent AudiogramContentR { get; set; }

        public AudiogramInputContent AudiogramContentL { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        ///  Creates a child Autofac lifetime scope and resolves container objects, which will automatically dispose at the end of the scope
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _recommendationEngine = scope.Resolve<IRecommendationEngine>();
                _logger = scope.Resolve<ILogger>();
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        ///     Called to do initial creation of a fragment.
        /// </summary>
        /// <param name='inflater'>
        ///     Inflater
        /// </param>
        /// <param name='container'>
        ///     Container
        /// </param>
        /// <param name='savedInstanceState'>
        ///     Saved instance state
        /// </param>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.AudiogramInputLayoutTab, container, false);
            // Must be set before HandleActionBar and Initialize, which both branch on it.
            _singlePane = MFApplication.AppInstance.SinglePane;
            // Resolved before Initialize because PopulateAudiogramData, which runs at the end of
            // Initialize, uses the data manager and the logger.
            ResolveContainerObjects();
            HandleActionBar();
            Initialize(view);
            return view;
        }

        /// <summary>
        ///      Called when the fragment is visible to the user and actively running.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            // Selected is separate state from Checked; this brings the buttons' selected state
            // back in line with whichever one is checked, as SetLeftEarView and SetRightEarView do
            // when the selection changes.
            if (_rdBtnLeft.Checked)
            {
                _rdBtnRight.Selected = false;
                _rdBtnLeft.Selected = true;
            }

            if (_rdBtnRight.Checked)
            {
                _rdBtnRight.Selected = true;
                _rdBtnLeft.Selected = false;
            }
        }

        /// <summary>
        ///     Called when the Fragment is attached to the Activity.
        /// </summary>
        /// <param name='context'>
        ///     Context
        /// </param>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The activity must implement IFittingCommunication; otherwise this cast throws
            // InvalidCastException during attach.
            _dataPass = (IFittingCommunication)Activity;
        }
        #endregion

        #region Public Methods

        /// <summary>
        ///     Initializes the Action Bar.
        /// </summary>
        public void HandleActionBar()
        {
            // Both layouts get the same title and button texts; only the fourth argument differs,
            // false in single-pane and true in two-pane.
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.audiogram),
                    GetString(Resource.String.cancel), GetString(Resource.String.ok), false, false);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.audiogram),
                    GetString(Resource.String.cancel), GetString(Resource.String.ok), true, false);
            }
        }

        /// <summary>
        ///     Handle Action Bar click events
        /// </summary>
        /// <param name='actionBarButtonClicks'>
        ///     Action bar button clicks.
        /// </param>
        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // The Detail variants are handled exactly like the plain buttons; any other value does
            // nothing.
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.LeftDetail:
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                    ShowBackWarning();
                    break;
                case BaseFragmentActivity.ActionBarButtonClicks.RightDetail:
                case BaseFragmentActivity.ActionBarButtonClicks.Right:
                    OnDoneClicked();
                    break;
            }
        }
        #endregion

        #region View Initialization

        /// <summary>
        ///     Initializes objects and create blank records in database.
        /// </summary>
        /// <param name='view'>
        ///     View.
        /// </param>
        private void Initialize(View view)
        {
            _customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
            FindViewReferences(view);
            StyleViews();
            RegisterEventsToView();
            // Only the two-pane layout gets the radio group width adjustment.
            if (!_singlePane)
            {
                UiManipulationsForTab();
            }
            // The layout's own action bar is hidden, so the texts set below are not shown unless
            // it is made visible again; the click handlers from RegisterEventsToView stay
            // attached.
            _layoutActionBar.Visibility = ViewStates.Gone;
            _separatorAudi.Visibility = ViewStates.Gone;
            _txtActionBarTitle.Text = GetString(Resource.String.audiogram);
            _btnActionBarLeft.Text = GetString(Resource.String.cancel);
            _btnActionBarRight.Text = GetString(Resource.String.ok);
            // Must run before the Check call below. Checking a new button fires CheckedChange,
            // whose handler sets visibility on _rightView and _leftView, and PopulateAudiogramData
            // writes to AudiogramContentR and AudiogramContentL.
            CreateAudiogramInstances();

            // With no arguments the right ear is chosen; arguments without an EarSide entry fall
            // back to the left ear.
            var earSide = Arguments == null ? (int)EnumEarSide.Right : Arguments.GetInt("EarSide", (int)EnumEarSide.Left);
            _rdGrpEarSide.Check(earSide == (int)EnumEarSide.Left ? Resource.Id.radioButtonLeft : Resource.Id.radioButtonRight);
            _rdGrpEarSide.ContentDescription = GetString(Resource.String.audiogram) + "_Input";
            PopulateAudiogramData();
        }

        /// <summary>
        ///     Finds the View references.
        /// </summary>
        /// <param name='view'>
        ///     View.
        /// </param>
        private void FindViewReferences(View view)
        {
            _layoutActionBar = view.FindViewById<RelativeLayout>(Resource.Id.layoutActionBar);
            _txtActionBarTitle = view.FindViewById<TextView>(Resource.Id.textViewTitle);
            _btnActionBarLeft = view.FindViewById<TextView>(Resource.Id.buttonActionBarLeft);
            _btnActionBarRight = view.FindViewById<TextView>(Resource.Id.buttonActionBarRight);
            _rdGrpEarSide = view.FindViewById<RadioGroup>(Resource.Id.radioGroupEarSide);
            _rdBtnRight = view.FindViewById<RadioButton>(Resource.Id.radioButtonRight);
            _rdBtnLeft = view.FindViewById<RadioButton>(Resource.Id.radioButtonLeft);
            _separatorAudi = view.FindViewById<View>(Resource.Id.Seperatordotted);
            _layoutMain = view.FindViewById<RelativeLayout>(Resource.Id.layoutMain);
        }

        /// <summary>
        ///     Sets the view attributes.
        /// </summary>
        private void StyleViews()
        {
            _txtActionBarTitle.Typeface = Droid.ApplicationLayer.Managers.FontManager.Instance.Headline;
            _btnActionBarLeft.Typeface = Droid.ApplicationLayer.Managers.FontManager.Instance.Body;
            _btnActionBarRight.Typeface = Droid.ApplicationLayer.Managers.FontManager.Instance.BodyBold;
            _rdBtnRight.Typeface = Droid.ApplicationLayer.Managers.FontManager.Instance.Body;
            _rdBtnLeft.Typeface = Droid.ApplicationLayer.Managers.FontManager.Instance.Body;
        }

        /// <summary>
        ///     Registers the events to view.
        /// </summary>
        private void RegisterEventsToView()
        {
            _btnActionBarLeft.Click += (sender, args) => HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks.Left);
            _btnActionBarRight.Click += (sender, args) => HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks.Right);
            _rdGrpEarSide.CheckedChange += (sender, args) =>
            {
                // Reads the group's checked id rather than the event args; any other id, such as
                // none after a clear, leaves both views as they are.
                switch (_rdGrpEarSide.CheckedRadioButtonId)
                {
                    case Resource.Id.radioButtonLeft:
                        SetLeftEarView();
                        break;
                    case Resource.Id.radioButtonRight:
                        SetRightEarView();
                        break;
                }
            };
        }

        /// <summary>
        ///     Populate audiogram data
        /// </summary>
        private void PopulateAudiogramData()
        {
            _logger.Log(LogTag, "Populate audiogram data start");
            try
            {
                var audiogramDataR = _customerDataManager.GetAudiogram(_customerId, EnumEarSide.Right);
                // A null result means nothing is stored for that ear. The placeholder from
                // InitializeAudiogram has Id -1 and all frequencies -1, so IsAudiogramEntered
                // reports it as not entered until the user types values.
                AudiogramContentR.Audiogram = audiogramDataR ?? InitializeAudiogram(EnumEarSide.Right);
                var audiogramDataL = _customerDataManager.GetAudiogram(_customerId, EnumEarSide.Left);
                AudiogramContentL.Audiogram = audiogramDataL ?? InitializeAudiogram(EnumEarSide.Left);
            }
            catch (Exception)
            {
            }
            _logger.Log(LogTag, "Populate audiogram data end");
        }

        /// <summary>
        ///     Initializes the audiogram.
        /// </summary>
        /// <returns>The audiogram.</returns>
        /// <param name="earSideEnum">Ear side enum.</param>
        private Audiogram InitializeAudiogram(EnumEarSide earSideEnum)
        {
            // -1 marks an empty frequency. As the Id, -1 is how SaveAudiogramAndNavigate tells
            // this placeholder apart from a record loaded by PopulateAudiogramData.
            return new Audiogram
            {
                Id = -1,
                CustomerId = _customerId,
                EarSide = earSideEnum,
                Frequency250Hz = -1,
                Frequency500Hz = -1,
                Frequency1KHz = -1,
                Frequency2KHz = -1,
                Frequency4KHz = -1,
                Frequency8KHz = -1
            };
        }

        private void CreateAudiogramInstances()
        {
            // Type.GetType returns null when the name cannot be resolved; then no content is
            // created and neither view is added.
            var audiogramInputContentType = Type.GetType("Basic.Droid.UILayer.AudiogramInputContent");
            if (audiogramInputContentType != null)
            {
                // CreateInstance with a null assembly name looks the type up in the executing
                // assembly and returns an ObjectHandle; Unwrap yields the AudiogramInputContent
                // instance.
                var handleRight = Activator.CreateInstance(null, "Basic.Droid.UILayer.AudiogramInputContent");
                if (handleRight != null)
                {
                    AudiogramContentR = (AudiogramInputContent)handleRight.Unwrap();
                }
                _rightView = AudiogramContentR.GetContentView(Activity, EnumEarSide.Right);
                var handleLeft = Activator.CreateInstance(null, "Basic.Droid.UILayer.AudiogramInputContent");
                if (handleLeft != null)
                {
                    AudiogramContentL = (AudiogramInputContent)handleLeft.Unwrap();
                }
                _leftView = AudiogramContentL.GetContentView(Activity, EnumEarSide.Left);
                // Both ear views stay in the layout for the fragment's lifetime; switching ears
                // only changes their visibility.
                _layoutMain.AddView(_rightView);
                _layoutMain.AddView(_leftView);
            }
        }

        private void SetRightEarView()
        {
            _rdBtnRight.Selected = true;
            _rdBtnLeft.Selected = false;
            _rightView.Visibility = ViewStates.Visible;
            // Invisible, unlike Gone, keeps the hidden view's layout space, so both ear views
            // occupy the same area.
            _leftView.Visibility = ViewStates.Invisible;
        }

        private void SetLeftEarView()
        {

            _rdBtnRight.Selected = false;
            _rdBtnLeft.Selected = true;
            _rightView.Visibility = ViewStates.Invisible;
            _leftView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Checks the right ear and then the left, so when both are invalid only the right-ear
        /// error shows and the right view is selected. An ear with nothing entered passes.
        /// </summary>
        private bool Validate()
        {
            if (IsAudiogramEntered(AudiogramContentR.Audiogram) && !IsAudiogramValid(AudiogramContentR.Audiogram))
            {
                CommonAlertDialog.Show(Activity, "", Resources.GetString(Resource.String.audiogram_error_description));
                // Switching the radio group fires CheckedChange if the selection changes, which
                // brings the failing ear's view forward.
                _rdGrpEarSide.Check(Resource.Id.radioButtonRight);
                return false;
            }
            if (IsAudiogramEntered(AudiogramContentL.Audiogram) && !IsAudiogramValid(AudiogramContentL.Audiogram))
            {
                CommonAlertDialog.Show(Activity, "", Resources.GetString(Resource.String.audiogram_error_description));
                _rdGrpEarSide.Check(Resource.Id.radioButtonLeft);
                return false;
            }
            return true;
        }

        /// <summary>
        /// An ear counts as entered when any of the six frequencies differs from -1. For example,
        /// only Frequency250Hz = 20 gives true.
        /// </summary>
        private bool IsAudiogramEntered(Audiogram audiogram)
        {
            if (audiogram.Frequency250Hz == -1 && audiogram.Frequency500Hz == -1 && audiogram.Frequency1KHz == -1 &&
                audiogram.Frequency2KHz == -1 && audiogram.Frequency4KHz == -1 && audiogram.Frequency8KHz == -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires 500 Hz, 1 kHz, 2 kHz and 4 kHz, while 250 Hz and 8 kHz may stay -1. In the
        /// example above, an entry at 250 Hz alone is entered but not valid, so Validate rejects
        /// it.
        /// </summary>
        private bool IsAudiogramValid(Audiogram audiogram)
        {
            if (audiogram.Frequency500Hz == -1 || audiogram.Frequency1KHz == -1 || audiogram.Frequency2KHz == -1 ||
                audiogram.Frequency4KHz == -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A null stored audiogram counts as changed, so a first entry is saved. Only the six
        /// frequencies are compared; Id, customer and ear side are ignored.
        /// </summary>
        private bool IsAudiogramChanged(Audiogram audiogram, Audiogram audiogramNew)
        {
            if (audiogram == null)
            {
                return true;
            }
            if ((audiogram.Frequency250Hz != audiogramNew.Frequency250Hz) ||
                (audiogram.Frequency500Hz != audiogramNew.Frequency500Hz) ||
                (audiogram.Frequency1KHz != audiogramNew.Frequency1KHz) ||
                (audiogram.Frequency2KHz != audiogramNew.Frequency2KHz) ||
                (audiogram.Frequency4KHz != audiogramNew.Frequency4KHz) ||
                (audiogram.Frequency8KHz != audiogramNew.Frequency8KHz))
            {
                return true;
            }
            return false;
        }

        private void OnDoneClicked()
        {
            // Validate already shows its own error dialog, so a failure just returns.
            if (!Validate())
            {
                return;
            }

            // If both ears are entered, or both are empty, the data is saved without asking; only
            // a one-sided entry reaches the dialog below.
            if ((IsAudiogramEntered(AudiogramContentR.Audiogram) && IsAudiogramEntered(AudiogramContentL.Audiogram)) ||
                (!IsAudiogramEntered(AudiogramContentR.Audiogram) && !IsAudiogramEntered(AudiogramContentL.Audiogram)))
            {
                SaveAudiogramAndNavigate();
                return;
            }

            var earside = EnumEarSide.NotSet;
            string errorMessage;
            // Exactly one ear is entered at this point, so the empty one is the ear named in the
            // message and selected on "correct input".
            if (!IsAudiogramEntered(AudiogramContentR.Audiogram))
            {
                earside = EnumEarSide.Right;
                errorMessage = Resources.GetString(Resource.String.right_empty);
            }
            else
            {
                earside = EnumEarSide.Left;
                errorMessage = Resources.GetString(Resource.String.Left_Empty);

            }
            // ShowAlert receives this array for its two buttons, and handlers are attached only to
            // the entries it filled. The first entry matches the correct-input label and the
            // second the save-anyway label, in the order of the label array.
            var buttons = new Button[2];
            var dialog = CommonAlertDialog.ShowAlert(MFApplication.ActivityContext, "", errorMessage, new[] { MFApplication.ActivityContext.Resources.GetString(Resource.String.correct_input), MFApplication.ActivityContext.Resources.GetString(Resource.String.save_anyway) }, buttons);
            if (buttons[0] != null)
            {
                buttons[0].Click += (sender, args) =>
                {
                    dialog.Dismiss();
                    _rdGrpEarSide.Check(earside == EnumEarSide.Right ? Resource.Id.radioButtonRight : Resource.Id.radioButtonLeft);
                };
            }
            if (buttons[1] != null)
            {
                buttons[1].Click += (sender, args) =>
                {
                    dialog.Dismiss();
                    SaveAudiogramAndNavigate();
                };
            }
        }

        /// <summary>
        /// Handles the right ear and then the left. An entered audiogram is saved only if it
        /// differs from what is stored, and an emptied one is deleted if it was loaded from
        /// storage. When neither ear has values and neither was loaded, the method returns without
        /// recommending. Otherwise it tracks new saves and recalculates the recommendation.
        /// </summary>
        private void SaveAudiogramAndNavigate()
        {
            var newRightAudiogram = false;
            var newLeftAudiogram = false;
            var statusValue = 0;

            // Read once before any save; the NoReco checks for both ears read RecommendationStatus
            // from this object, not from a fresh lookup.
            var customer = _customerDataManager.GetCustomer(_customerId);
            var blankRecord = false;
            var blankRecord1 = false;

            if (IsAudiogramEntered(AudiogramContentR.Audiogram))
            {
                var existingAudiogram = _customerDataManager.GetAudiogram(_customerId, EnumEarSide.Right);
                var isChanged = IsAudiogramChanged(existingAudiogram, AudiogramContentR.Audiogram);
                if (isChanged)
                {
                    statusValue = _customerDataManager.SaveAudiogram(AudiogramContentR.Audiogram);
                    newRightAudiogram = true;
                }

                // Customers in NoReco get an ear-specific recommendation; a warning from it is
                // stored on RecommendationEngine, and ResetCustomerAndRecommend passes that
                // message on.
                if (customer.RecommendationStatus == EnumRecommendation.NoReco)
                {
                    RecommendBasedOnEarSide(EnumEarSide.Right);
                }
            }
            else
            {
                // An emptied editor whose Id is not the placeholder's -1 was loaded from storage,
                // so clearing every field deletes the stored record.
                if (AudiogramContentR.Audiogram.Id != -1)
                {
                    statusValue = _customerDataManager.DeleteAudiogram(_customerId, EnumEarSide.Right);
                }
                else
                {
                    blankRecord = true;
                }
            }

            if (IsAudiogramEntered(AudiogramContentL.Audiogram))
            {
                var existingAudiogram = _customerDataManager.GetAudiogram(_customerId, EnumEarSide.Left);
                var isChanged = IsAudiogramChanged(existingAudiogram, AudiogramContentL.Audiogram);
                if (isChanged)
                {
                    statusValue = _customerDataManager.SaveAudiogram(AudiogramContentL.Audiogram);
                    newLeftAudiogram = true;
                }

                if (customer.RecommendationStatus == EnumRecommendation.NoReco)
                {
                    RecommendBasedOnEarSide(EnumEarSide.Left);
                }
            }
            else
            {
                if (AudiogramContentL.Audiogram.Id != -1)
                {
                    statusValue = _customerDataManager.DeleteAudiogram(_customerId, EnumEarSide.Left);
                }
                else
                {
                    blankRecord1 = true;
                }
            }

            // Both ears are empty and neither was loaded, so nothing was written: single-pane goes
            // back and two-pane stays where it is.
            if (blankRecord && blankRecord1)
            {
                if (_singlePane)
                {
                    _dataPass.OnBackClick();
                }
                return;
            }

            // Tracking fires only when at least one side was written by SaveAudiogram, not for
            // deletes or unchanged entries.
            if (newRightAudiogram || newLeftAudiogram)
            {
                AppCenterTracker.TrackAudiogram(_customerId, ApplicationUtils.MD5Hash(_customerId));
            }

            ResetCustomerAndRecommend();
        }

        /// <summary>
        /// Called only for NoReco customers. On a Warning, the StatusCode is used as a string
        /// resource name, and GetIdentifier returns 0 when no such resource exists, which leaves an
        /// empty message. OK and other statuses change nothing here.
        /// </summary>
        private void RecommendBasedOnEarSide(EnumEarSide enumEarSide)
        {
            var status = _recommendationEngine.Recommend(_customerId, enumEarSide);
            if (status.Status == EnumAcknowledge.Warning)
            {
                RecommendationEngine.IsNoRecommendation = true;
                var statusString = "";
                var id = Resources.GetIdentifier(status.StatusCode, "string", Activity.PackageName);
                if (0 != id)
                {
                    statusString = Resources.GetString(id);
                }
                RecommendationEngine.NoRecommendationMessage = statusString;
            }
        }

        /// <summary>
        /// Re-reads the customer and both stored audiograms after the saves and deletes, then
        /// branches on how many ears are stored: two, none, or one.
        /// </summary>
        private void ResetCustomerAndRecommend()
        {
            var customer = _customerDataManager.GetCustomer(_customerId);
            Audiogram[] list =
            {
                _customerDataManager.GetAudiogram(customer.CustomerId, EnumEarSide.Right),
                _customerDataManager.GetAudiogram(customer.CustomerId, EnumEarSide.Left)
            };
            // Both ears are stored. A customer not in NoReco gets a full recommendation, and a
            // NoReco customer is reported straight to the host with whatever message
            // RecommendBasedOnEarSide last stored.
            if ((list[0] != null) && (list[1] != null))
            {
                if (customer.RecommendationStatus != EnumRecommendation.NoReco)
                {
                    RecommendBasedOnCustomer(customer.CustomerId);
                }
                else
                {
                    var bundle = new Bundle();
                    // Passes on the caller's AfterCloseSession argument, which is false when there
                    // are no arguments.
                    bundle.PutBoolean("AfterCloseSession", Arguments != null && Arguments.GetBoolean("AfterCloseSession"));
                    _dataPass.OnFittingResult(EnumFittingOverviewClick.AudiogramNew, RecommendationEngine.NoRecommendationMessage, bundle);
                }
                return;
            }
            // No audiogram is left, so the customer returns to Pending with no current ear and
            // both pairing addresses zeroed, and no recommendation is requested.
            if ((list[0] == null) && (list[1] == null))
            {
                customer.RecommendationStatus = EnumRecommendation.Pending;
                customer.CurrentEarSide = EnumEarSide.NotSet;
                customer.RightPairingAddress = 0x00;
                customer.LeftPairingAddress = 0x00;
                _customerDataManager.SaveCustomer(customer, false);
                _dataPass.OnFittingResult(EnumFittingOverviewClick.AudiogramNew, "", null);
                return;
            }
            // Exactly one ear is stored here. NoReco becomes Recommended, and the current ear
            // becomes the stored one; for example, when only the right audiogram exists,
            // CurrentEarSide becomes Right. The customer is saved before RecommendBasedOnCustomer
            // runs.
            if ((list[0] != null) || (list[1] != null))
            {
                if (customer.RecommendationStatus == EnumRecommendation.NoReco)
                {
                    customer.RecommendationStatus = EnumRecommendation.Recommended;
                }
                if (list[0] != null)
                {
                    customer.CurrentEarSide = EnumEarSide.Right;
                }
                else
                {
                    customer.CurrentEarSide = EnumEarSide.Left;
                }
                _customerDataManager.SaveCustomer(customer, false);
                RecommendBasedOnCustomer(customer.CustomerId);
            }
        }

        /// <summary>
        /// Only OK and Warning reach the host: OK passes a bundle with NewAudioGram set, and
        /// Warning passes the status code resolved as a string resource, or an empty string if none
        /// exists. Any other status returns without notifying _dataPass.
        /// </summary>
        private void RecommendBasedOnCustomer(string customerId)
        {
            var status = _recommendationEngine.Recommend(customerId);
            if ((status.Status == EnumAcknowledge.OK) || (status.Status == EnumAcknowledge.Warning))
            {
                if (status.Status == EnumAcknowledge.OK)
                {
                    var bundle = new Bundle();
                    bundle.PutBoolean("NewAudioGram", true);
                    _dataPass.OnFittingResult(EnumFittingOverviewClick.AudiogramNew, "", bundle);
                }
                else
                {
                    var statusString = "";
                    var identifier = Resources.GetIdentifier(status.StatusCode, "string", Activity.PackageName);
                    if (0 != identifier)
                    {
                        statusString = Resources.GetString(identifier);
                    }
                    _dataPass.OnFittingResult(EnumFittingOverviewClick.AudiogramNew, statusString, null);
                }
            }
        }

        /// <summary>
        /// Compares each editor with what is stored, and the dialog appears only if an entered ear
        /// differs. An ear that was cleared counts as not entered, so clearing fields alone goes
        /// straight back without a warning.
        /// </summary>
        private void ShowBackWarning()
        {
            var audiogramDataR = _customerDataManager.GetAudiogram(_customerId, EnumEarSide.Right);
            var audiogramDataL = _customerDataManager.GetAudiogram(_customerId, EnumEarSide.Left);

            if ((IsAudiogramEntered(AudiogramContentR.Audiogram) &&
                 IsAudiogramChanged(audiogramDataR, AudiogramContentR.Audiogram)) ||
                (IsAudiogramEntered(AudiogramContentL.Audiogram) &&
                 IsAudiogramChanged(audiogramDataL, AudiogramContentL.Audiogram)))
            {
                var buttons = new Button[2];
                var dialog = CommonAlertDialog.ShowAlert(Activity, "", Resources.GetString(Resource.String.close_warning),
                    new[]
                    {Resources.GetString(Resource.String.cancel), Resources.GetString(Resource.String.close)},
                    buttons);
                if (buttons[0] != null)
                {
                    buttons[0].Click += (sender, args) => dialog.Dismiss();
                }
                if (buttons[1] != null)
                {
                    buttons[1].Click += (sender, args) =>
                    {
                        dialog.Dismiss();
                        // Choosing close discards the edits: single-pane goes back, and two-pane
                        // reports AudiogramNew as a fitting click with false.
                        if (_singlePane)
                        {
                            _dataPass.OnBackClick();
                        }
                        else
                        {
                            _dataPass.OnFittingClick(EnumFittingOverviewClick.AudiogramNew, false, null);
                        }
                    };
                }
                return;
            }
            // There are no unsaved entries, so the fragment goes back directly in either layout.
            _dataPass.OnBackClick();
        }

        /// <summary>
        /// Called from Initialize only in two-pane mode.
        /// </summary>
        private void UiManipulationsForTab()
        {
            SetViewStyle setViewStyle = new SetViewStyle(Activity);
            setViewStyle.SetRadioGroupWidth(_rdGrpEarSide);
        }

        #endregion
    }
}
