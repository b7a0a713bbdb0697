/*
 * Hosts the speech-comfort step of a fitting flow. It shows one sound-comfort panel for a single
 * ear, or two stacked panels with a left/right toggle when the customer's status is FitFunAndFast.
 * OnCreateView resolves the data services, then Initialize loads the customer, settles the working
 * status, builds the argument bundle and creates the panels. The panels report their starting
 * sound, volume and cluster through StoreUnchangedSoundcomfort and StoreUnchangedCluster.
 * CompareSoundComfort checks the stored values against those snapshots to decide whether leaving
 * counts as a completed session. The Navigate methods pass the current ear to the host activity
 * through IFittingCommunication.
 */
using System;
using Autofac;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Basic.Core.BusinessLayer.Analytics;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Core.BusinessLayer.DBManager;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using Android.Content;
using Android.Support.V4.Content;
using Environment = System.Environment;

namespace Basic.Droid.UILayer
{
    public class SoundComfortFragment : BaseFragment
    {
        private Customer _customer;
        private ICustomerDataManager _customerDataManager;
        private IHiDataManager _hiDataManager;
        private IFittingCommunication _dataPass;
        /// <summary>
        /// Starting clusters per panel: slot 0 holds the single-ear panel or the right panel, and
        /// slot 1 holds the left panel in FitFunAndFast mode.
        /// </summary>
        readonly EnumCluster[] _clusterUnchanged = new EnumCluster[2];
        private EnumEarSide _earSide;
        private SoundComfortContent _firstSoundcomfortContent;
        private SoundComfortContent _secondSoundcomfortContent;
        /// <summary>
        /// Starting sound and volume per panel, indexed the same way as _clusterUnchanged. They
        /// keep SoundComfort's default values until StoreUnchangedSoundcomfort copies real ones in.
        /// </summary>
        private readonly SoundComfort[] _soundComfortUnchanged = { new SoundComfort(), new SoundComfort() };
        private ScrollView _firstView;
        private ScrollView _secondView;
        private RelativeLayout _layoutMain;
        private RadioButton _rdBtnRight;
        private RadioButton _rdBtnLeft;
        private RadioGroup _rdGrpEarSide;
        /// <summary>
        /// Working mode for this screen. Only Recommendation (one ear) and FitFunAndFast (both
        /// ears) change behaviour; any other value leaves panels, action bar and navigation
        /// branches untouched.
        /// </summary>
        private EnumRecommendation _recommendationStatus;
        /// <summary>
        /// Bundle built in Initialize and handed to every panel's GetContentView.
        /// </summary>
        private Bundle _savedInstance;
        private bool _singlePane;
        private IHiBrandNameConverter _hiBrandNameConverter;

        private enum RequestCodes
        {
            SoundProfileL = 0,
            SoundProfileR,
            TestOk,
            FourBandL,
            FourBandR
        }

        /// <summary>
        /// Resolves the data services inside a short lifetime scope. It must run before Initialize,
        /// which reads the customer through _customerDataManager.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (ILifetimeScope scope = Foundation.Core.BusinessLayer.Configuration.AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _hiDataManager = scope.Resolve<IHiDataManager>();
                _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
            }
        }

        /// <summary>
        /// The order is required: services first, then Initialize (which sets _singlePane and
        /// _recommendationStatus), then HandleActionBar, which reads both.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstance)
        {
            View view = inflater.Inflate(Resource.Layout.SoundcomfortLayout, container, false);

            ResolveContainerObjects();
            Initialize(view);
            HandleActionBar();
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // _customer is loaded in Initialize during OnCreateView, which the fragment lifecycle
            // runs before OnResume.
            ShowHiSwitchOnAlert();
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The host activity must implement IFittingCommunication, or this cast throws; every
            // navigation and result call goes through _dataPass.
            _dataPass = (IFittingCommunication)Activity;
        }

        /// <summary>
        /// Set true only by SetDataForFunAndFast and never cleared during the fragment's life.
        /// </summary>
        private bool IsOtherHiFunAndFast;

        private void Initialize(View view)
        {
            _singlePane = MFApplication.AppInstance.SinglePane;
            int earSideValue = Arguments.GetInt("EarSide");
            // Any stored value other than Right's integer, including a missing key read as 0,
            // becomes Left.
            _earSide = earSideValue == (int)EnumEarSide.Right ? EnumEarSide.Right : EnumEarSide.Left;

            FindViewReferences(view);
            StyleViews();
            RegisterEventsToView();

            if (!_singlePane)
            {
                UiManipulationsForTab();
            }

            // A missing CustomerId extra is replaced with an empty string before the lookup.
            string customerId = Activity.Intent.GetStringExtra("CustomerId") ?? string.Empty;
            _customer = _customerDataManager.GetCustomer(customerId);
            _recommendationStatus = _customer.RecommendationStatus;
            if (_recommendationStatus == EnumRecommendation.Recommended || _recommendationStatus == EnumRecommendation.Edited)
            {
                // the next ear's overview (after the feedback or the overview's next ear) is a one-ear session
                _recommendationStatus = EnumRecommendation.Recommendation;
            }
            // Must run after _customer is loaded, because IsFunAndFastDevice reads
            // _customer.CustomerId.
            SetDataForFunAndFast();
            Bundle savedInstance = new Bundle();
            savedInstance.PutInt("EarSide", Arguments.GetInt("EarSide"));
            savedInstance.PutBoolean("IsFunAndFast", IsOtherHiFunAndFast);
            savedInstance.PutInt("RecommendationStatus", Arguments.GetInt("RecommendationStatus"));
            // Overwrites the value written on the line above under the same key, so the panels
            // receive the adjusted status.
            savedInstance.PutInt("RecommendationStatus", (int)_recommendationStatus);
            // The bundle already holds FitFunAndFast at this point. Only the fragment's own mode
            // drops to single-ear, while both cluster strings are still passed to the panels.
            if (IsOtherHiFunAndFast && _recommendationStatus == EnumRecommendation.FitFunAndFast)
            {
                _recommendationStatus = EnumRecommendation.Recommendation;
                savedInstance.PutString("ClusterLeft", Arguments.GetString("ClusterLeft"));
                savedInstance.PutString("ClusterRight", Arguments.GetString("ClusterRight"));
            }

            if (_customer.CurrentEarSide == EnumEarSide.Left)
            {
                savedInstance.PutString("ClusterLeft", Arguments.GetString("ClusterLeft"));
            }
            else if (_customer.CurrentEarSide == EnumEarSide.Right)
            {
                savedInstance.PutString("ClusterRight", Arguments.GetString("ClusterRight"));
            }

            // With both ears paired, both cluster strings are copied, whatever CurrentEarSide is.
            if (_customer.IsLeftEarPairingDone && _customer.IsRightEarPairingDone)
            {
                savedInstance.PutString("ClusterRight", Arguments.GetString("ClusterRight"));
                savedInstance.PutString("ClusterLeft", Arguments.GetString("ClusterLeft"));
            }

            savedInstance.PutBoolean("IsAudiogramExists", Arguments.GetBoolean("IsAudiogramExists"));

            _savedInstance = savedInstance;

            // Needs _layoutMain from FindViewReferences and the bundle stored just above.
            CreateSoundComfortInstances();
            // Reads the caller's original status, not the adjusted _recommendationStatus.
            int status = Arguments.GetInt("RecommendationStatus", 0);
            EnumRecommendation recommendationStatus = (EnumRecommendation)status;

            if (recommendationStatus == EnumRecommendation.FitFunAndFast && IsOtherHiFunAndFast == false)
            {
                // Check raises CheckedChange, which calls SetLeftEarView or SetRightEarView. Those
                // methods toggle the two panels created in the FitFunAndFast branch.
                _rdGrpEarSide.Check(_earSide == EnumEarSide.Left ? Resource.Id.rdBtnLeft : Resource.Id.rdBtnRight);
            }
        }

        /// <summary>
        /// On tablets, restyles the width of the ear-side radio group.
        /// </summary>
        private void UiManipulationsForTab()
        {
            Basic.Droid.ApplicationLayer.Utilities.SetViewStyle style = new Basic.Droid.ApplicationLayer.Utilities.SetViewStyle(Activity);

            style.SetRadioGroupWidth(_rdGrpEarSide);
        }

        public void HandleActionBar()
        {
            // Both branches give the sliding-menu icon, so the ear side does not change it.
            int leftIcon = _earSide == EnumEarSide.Right ? Resource.Drawable.slidingmenu : Resource.Drawable.slidingmenu;

            switch (_recommendationStatus)
            {
                case EnumRecommendation.Recommendation:
                    // Phones get a back icon plus the menu icon. Tablets pass -1 for the first
                    // icon and true for the fourth argument.
                    if (_singlePane)
                    {
                        ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.speech_comfort_header), Resource.Drawable.back, leftIcon, false, null, true);
                    }
                    else
                    {
                        ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.speech_comfort_header), -1, leftIcon, true, null, true);
                    }
                    break;

                case EnumRecommendation.FitFunAndFast:

                    // In FitFunAndFast, phones get only the back icon; tablets use the shorter
                    // InitializeActionBar overload.
                    if (_singlePane)
                    {
                        ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.speech_comfort_header), Resource.Drawable.back, -1, false, null, false);
                    }
                    else
                    {
                        ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.speech_comfort_header), true, true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reloads the visible panels when this fragment returns to the top of the back stack: one
        /// panel in single-ear mode, both in FitFunAndFast.
        /// </summary>
        public void PoppedFragmentVisible()
        {
            switch (_recommendationStatus)
            {
                case EnumRecommendation.Recommendation:
                    _firstSoundcomfortContent.RefreshSoundComfort();
                    break;
                case EnumRecommendation.FitFunAndFast:
                    _firstSoundcomfortContent.RefreshSoundComfort();
                    _secondSoundcomfortContent.RefreshSoundComfort();
                    break;
            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // Left and LeftDetail are handled the same way; other buttons are ignored here.
            if (actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.Left || actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.LeftDetail)
            {
                // If anything changed since the snapshots, the ears are marked fitted, the session
                // is tracked with the customer id and its MD5 hash, and a SpeechComfort result is
                // reported. Otherwise this is a plain back navigation.
                if (CompareSoundComfort())
                {
                    SetFlags();
                    AppCenterTracker.SessionCompleted(_customer.CustomerId, ApplicationUtils.MD5Hash(_customer.CustomerId));
                    _dataPass.OnFittingResult(EnumFittingOverviewClick.SpeechComfort, string.Empty, null);
                }
                else
                {
                    _dataPass.OnBackClick();
                }
            }
        }

        private void FindViewReferences(View view)
        {
            _rdGrpEarSide = view.FindViewById<RadioGroup>(Resource.Id.rdGrpEarSideOptions);
            _rdBtnRight = view.FindViewById<RadioButton>(Resource.Id.rdBtnRight);
            _rdBtnLeft = view.FindViewById<RadioButton>(Resource.Id.rdBtnLeft);
            _layoutMain = view.FindViewById<RelativeLayout>(Resource.Id.layoutMain);
        }

        private void StyleViews()
        {
            _rdBtnRight.Typeface = FontManager.Instance.Body;
            _rdBtnLeft.Typeface = FontManager.Instance.Body;
        }

        private void RegisterEventsToView()
        {
            // Any ear change in the group swaps which panel is shown and updates _earSide.
            _rdGrpEarSide.CheckedChange += (sender, args) =>
            {
                int index = _rdGrpEarSide.CheckedRadioButtonId;
                switch (index)
                {
                    case Resource.Id.rdBtnLeft:
                        SetLeftEarView();
                        break;

                    case Resource.Id.rdBtnRight:
                        SetRightEarView();
                        break;
                }
            };
        }

        private void ShowHiSwitchOnAlert()
        {
            // Shows an OK alert for the ear recorded as last switched off. Left gets the left
            // message, and any other value except None gets the right one.
            if (_customer.LastSwitchedOffEarSide != EnumEarSide.None)
            {
                Button[] buttons = new Button[1];
                string message = (_customer.LastSwitchedOffEarSide == EnumEarSide.Left) ? Resources.GetString(Resource.String.LeftHeadphoneSwitchMessage) : Resources.GetString(Resource.String.RightLeftHeadphoneSwitchMessage);
                Dialog dialog = Views.CommonAlertDialog.ShowAlert(Activity, string.Empty, message, new string[] { Resources.GetString(Resource.String.message_ok) }, buttons);
                // ShowAlert is expected to fill the array with the created button; if it leaves
                // the slot empty, no handler is attached.
                if (buttons[0] != null)
                {
                    buttons[0].Click += (object sender, EventArgs args) =>
                    {
                        dialog.Dismiss();
                        // Clearing and saving the flag keeps the alert from showing again on the
                        // next OnResume.
                        _customer.LastSwitchedOffEarSide = EnumEarSide.None;
                        _customerDataManager.SaveCustomer(_customer, false);
                    };
                }
            }
        }

        private void CreateSoundComfortInstances()
        {
            // Panels are built by type name through reflection. A null assembly name makes
            // Activator.CreateInstance look in the executing assembly and return an ObjectHandle
            // that Unwrap opens.
            if (Type.GetType("Basic.Droid.UILayer.SoundComfortContent") != null)
            {
                switch (_recommendationStatus)
                {
                    case EnumRecommendation.Recommendation:

                        var contentHandle = Activator.CreateInstance(null, "Basic.Droid.UILayer.SoundComfortContent");
                        if (contentHandle != null)
                        {
                            _firstSoundcomfortContent = (SoundComfortContent)contentHandle.Unwrap();
                        }
                        // Single-ear mode builds one panel for _earSide.
                        _firstView = _firstSoundcomfortContent.GetContentView(Activity, _earSide, _savedInstance);
                        _layoutMain.AddView(_firstView);

                        break;

                    case EnumRecommendation.FitFunAndFast:

                        // Both-ear mode shows the ear toggle and adds two panels to the
                        // RelativeLayout. The first is always Right and the second always Left,
                        // matching slots 0 and 1 of the snapshot arrays.
                        _rdGrpEarSide.Visibility = ViewStates.Visible;

                        var firstContentHandle = Activator.CreateInstance(null, "Basic.Droid.UILayer.SoundComfortContent");
                        if (firstContentHandle != null)
                        {
                            _firstSoundcomfortContent = (SoundComfortContent)firstContentHandle.Unwrap();
                        }
                        _firstView = _firstSoundcomfortContent.GetContentView(Activity, EnumEarSide.Right, _savedInstance);
                        _layoutMain.AddView(_firstView);

                        var secondContentHandle = Activator.CreateInstance(null, "Basic.Droid.UILayer.SoundComfortContent");
                        if (secondContentHandle != null)
                        {
                            _secondSoundcomfortContent = (SoundComfortContent)secondContentHandle.Unwrap();
                        }
                        _secondView = _secondSoundcomfortContent.GetContentView(Activity, EnumEarSide.Left, _savedInstance);
                        _layoutMain.AddView(_secondView);

                        // Shows the panel for the incoming ear; the other one stays in the layout
                        // but is made invisible.
                        if (_earSide == EnumEarSide.Right)
                        {
                            SetRightEarView();
                        }
                        else
                        {
                            SetLeftEarView();
                        }

                        break;
                }
            }
        }

        private void SetRightEarView()
        {
            // Used only in both-ear mode, since it touches both panels. The hidden left panel is
            // scrolled to the top so it starts there when shown again.
            _earSide = EnumEarSide.Right;
            _firstView.Visibility = ViewStates.Visible;
            _secondView.Visibility = ViewStates.Invisible;
            _secondView.FullScroll(FocusSearchDirection.Up);
        }

        /// <summary>
        /// Mirror of SetRightEarView: shows the left panel and scrolls the hidden right panel to
        /// the top.
        /// </summary>
        private void SetLeftEarView()
        {
            _earSide = EnumEarSide.Left;
            _firstView.Visibility = ViewStates.Invisible;
            _secondView.Visibility = ViewStates.Visible;
            _firstView.FullScroll(FocusSearchDirection.Up);
        }

        internal void NavigateToFeedback()
        {
            // The session is tracked only when something changed; navigation to feedback happens
            // either way.
            if (CompareSoundComfort())
            {
                AppCenterTracker.SessionCompleted(_customer.CustomerId, ApplicationUtils.MD5Hash(_customer.CustomerId));
            }

            Bundle arguments = new Bundle();
            arguments.PutString("CustomerId", Activity.Intent.GetStringExtra("CustomerId") ?? string.Empty);
            // Single-ear mode sends _earSide; both-ear mode sends the toggle's current choice.
            arguments.PutInt("EarSide", (int)(_recommendationStatus == EnumRecommendation.Recommendation ? _earSide : GetEarSideBasedOn()));
            arguments.PutBoolean("IsAudiogramExists", Arguments.GetBoolean("IsAudiogramExists", false));
            // Passes the caller's original status, not the adjusted one.
            arguments.PutInt("RecommendationStatus", Arguments.GetInt("RecommendationStatus", 0));
            _dataPass.OnFittingClick(EnumFittingOverviewClick.SpeechComfortFeedback, true, arguments);
        }

        private void SetDataForFunAndFast()
        {
            // The status check binds only to the left-only case. For example, status
            // Recommendation with only the right device qualifying still sets the flag.
            if ((_recommendationStatus == EnumRecommendation.FitFunAndFast && IsFunAndFastDevice(EnumEarSide.Left) && !IsFunAndFastDevice(EnumEarSide.Right)) || (IsFunAndFastDevice(EnumEarSide.Right) && !IsFunAndFastDevice(EnumEarSide.Left)))
            {
                IsOtherHiFunAndFast = true;
            }
        }

        /// <summary>
        /// Returns true only when the ear's recommended device is in category 1 or 2 and its brand
        /// string differs from the converted CallioS name. It returns false when there is no
        /// recommendation or no matching device data.
        /// </summary>
        private bool IsFunAndFastDevice(EnumEarSide earSide)
        {
            // Reloads the customer from the store by id before reading that ear's recommendation.
            Customer customer = _customerDataManager.GetCustomer(_customer.CustomerId);
            Recommendation recommendation = _customerDataManager.GetRecommendation(customer.CustomerId, earSide);
            // With no recommendation, the null-conditional passes a null name to the lookup.
            HiData hiData = _hiDataManager.GetHiDataByName(recommendation?.HiName);

            if (hiData != null)
            {
                if (((hiData.Category == 1) || (hiData.Category == 2)))
                {
                    return hiData.HIBrand != _hiBrandNameConverter.ConvertEnumToString(Basic.Core.BusinessLayer.Configuration.EnumHiBrand.CallioS);
                }
            }
            return false;
        }

        internal void NavigateToSoundProfile(EnumCluster cluster)
        {
            Bundle arguments = new Bundle();
            arguments.PutInt("ClusterCurrent", (int)cluster);
            // Both flag keys are set to true.
            arguments.PutBoolean("IsFromSoundComfort", true);
            arguments.PutBoolean("FromSoundComfort", true);
            arguments.PutBoolean("AfterCloseSession", Arguments.GetBoolean("AfterCloseSession", false));

            int command;

            switch (_recommendationStatus)
            {
                // Single-ear mode takes the recommendation for _earSide; both-ear mode takes it
                // for the ear selected in the toggle. Other statuses send no EarSide, HiName or
                // MoldType.
                case EnumRecommendation.Recommendation:
                    Recommendation recommendation = _customerDataManager.GetRecommendation(Activity.Intent.GetStringExtra("CustomerId") ?? string.Empty, _earSide);
                    command = (_earSide == EnumEarSide.Right) ? 1 : 0;   //right - 1, left - 0
                    arguments.PutInt("EarSide", (int)_earSide);
                    // HiName and MoldType are added only when a stored recommendation exists.
                    if (recommendation != null)
                    {
                        arguments.PutString("HiName", recommendation.HiName);
                        arguments.PutInt("MoldType", (int)recommendation.Mold);
                    }
                    break;
                case EnumRecommendation.FitFunAndFast:
                    EnumEarSide earSide = GetEarSideBasedOn();
                    recommendation = _customerDataManager.GetRecommendation(Activity.Intent.GetStringExtra("CustomerId") ?? string.Empty, earSide);
                    arguments.PutInt("EarSide", (int)earSide);
                    if (recommendation != null)
                    {
                        arguments.PutString("HiName", recommendation.HiName);
                        arguments.PutInt("MoldType", (int)recommendation.Mold);
                    }
                    break;
            }

            _dataPass.OnFittingClick(EnumFittingOverviewClick.SoundProfileSelection, true, arguments);
        }

        /// <summary>
        /// Returns Right only when the right button is checked. Left, or no selection at all, gives
        /// Left.
        /// </summary>
        private EnumEarSide GetEarSideBasedOn()
        {
            if (_rdGrpEarSide.CheckedRadioButtonId == Resource.Id.rdBtnRight)
            {
                return EnumEarSide.Right;
            }

            return EnumEarSide.Left;
        }

        /// <summary>
        /// Returns true when the stored values differ from the snapshots. For example, if the
        /// snapshot volume was 5 and the store now holds 6, the sound and cluster are not checked
        /// and the result is true.
        /// </summary>
        private bool CompareSoundComfort()
        {
            if (_recommendationStatus == EnumRecommendation.Recommendation)
            {
                SoundComfort soundComfort = _customerDataManager.GetSoundComfort(_customer.CustomerId, _earSide);
                // Single-ear mode compares the store for _earSide against slot 0 and the first
                // panel's current cluster.
                if (soundComfort.Sound == _soundComfortUnchanged[0].Sound
                    && soundComfort.Volume == _soundComfortUnchanged[0].Volume
                    && _clusterUnchanged[0] == _firstSoundcomfortContent.GetSoundProfile())
                {
                    return false;
                }
            }
            else if (_recommendationStatus == EnumRecommendation.FitFunAndFast)
            {
                SoundComfort soundComfort = _customerDataManager.GetSoundComfort(_customer.CustomerId, EnumEarSide.Right);

                SoundComfort soundComfortLeft = _customerDataManager.GetSoundComfort(_customer.CustomerId, EnumEarSide.Left);

                // Both ears must match their own slots (right against 0, left against 1) for the
                // result to be false.
                if (soundComfort.Sound == _soundComfortUnchanged[0].Sound
                    && soundComfort.Volume == _soundComfortUnchanged[0].Volume
                    && _clusterUnchanged[0] == _firstSoundcomfortContent.GetSoundProfile()
                    && soundComfortLeft.Sound == _soundComfortUnchanged[1].Sound
                    && soundComfortLeft.Volume == _soundComfortUnchanged[1].Volume
                    && _clusterUnchanged[1] == _secondSoundcomfortContent.GetSoundProfile())
                {
                    return false;
                }
            }
            // Statuses other than the two handled ones always count as changed.
            return true;
        }

        /// <summary>
        /// Marks the fitted ears as done and saves only when a flag actually changes.
        /// </summary>
        private void SetFlags()
        {
            if (_recommendationStatus == EnumRecommendation.Recommendation)
            {
                if (_earSide == EnumEarSide.Right && !_customer.IsRightEarFittingDone)
                {
                    _customer.IsRightEarFittingDone = true;
                    _customerDataManager.SaveCustomer(_customer, false);
                }
                if (_earSide == EnumEarSide.Left && !_customer.IsLeftEarFittingDone)
                {
                    _customer.IsLeftEarFittingDone = true;
                    _customerDataManager.SaveCustomer(_customer, false);
                }
            }
            else if (_recommendationStatus == EnumRecommendation.FitFunAndFast)
            {
                // In both-ear mode, both flags are set together if either one was still unset.
                if (!_customer.IsRightEarFittingDone || !_customer.IsLeftEarFittingDone)
                {
                    _customer.IsRightEarFittingDone = true;
                    _customer.IsLeftEarFittingDone = true;
                    _customerDataManager.SaveCustomer(_customer, false);
                }
            }
        }

        internal void StoreUnchangedSoundcomfort(SoundComfort sComfort)
        {
            // Null input is ignored.
            if (sComfort != null)
            {
                if (_recommendationStatus == EnumRecommendation.Recommendation)
                {
                    _soundComfortUnchanged[0].Volume = sComfort.Volume;
                    _soundComfortUnchanged[0].Sound = sComfort.Sound;
                }
                else if (_recommendationStatus == EnumRecommendation.FitFunAndFast)
                {
                    // In both-ear mode, a Right snapshot goes to slot 0 and every other ear side
                    // goes to slot 1.
                    if (sComfort.EarSide == EnumEarSide.Right)
                    {
                        _soundComfortUnchanged[0].Volume = sComfort.Volume;
                        _soundComfortUnchanged[0].Sound = sComfort.Sound;
                    }
                    else
                    {
                        _soundComfortUnchanged[1].Volume = sComfort.Volume;
                        _soundComfortUnchanged[1].Sound = sComfort.Sound;
                    }
                }
            }
        }

        /// <summary>
        /// Single-ear mode always overwrites slot 0.
        /// </summary>
        public void StoreUnchangedCluster(EnumCluster cluster)
        {
            if (_recommendationStatus == EnumRecommendation.Recommendation)
            {
                _clusterUnchanged[0] = cluster;
            }
            else if (_recommendationStatus == EnumRecommendation.FitFunAndFast)
            {
                // In both-ear mode, slot 0 is filled only while it still equals None; after that,
                // every call overwrites slot 1, so the order of calls decides which ear each slot
                // gets.
                if (_clusterUnchanged[0] == EnumCluster.None)
                {
                    _clusterUnchanged[0] = cluster;
                }
                else
                {
                    _clusterUnchanged[1] = cluster;
                }
            }
        }

        internal void NavigateToExtendedSettings()
        {
            Bundle arguments = new Bundle();
            arguments.PutString("CustomerId", Activity.Intent.GetStringExtra("CustomerId") ?? string.Empty);
            // Same ear rule as NavigateToFeedback: _earSide in single-ear mode, the toggle
            // otherwise.
            arguments.PutInt("EarSide", (int)(_recommendationStatus == EnumRecommendation.Recommendation ? _earSide : GetEarSideBasedOn()));
            _dataPass.OnFittingClick(EnumFittingOverviewClick.ExtendedSettingsFragment, true, arguments);
        }

        internal void NavigateToFourBandEqualizer()
        {
            Bundle arguments = new Bundle();
            arguments.PutString("CustomerId", Activity.Intent.GetStringExtra("CustomerId") ?? string.Empty);
            // Same ear rule as the other navigation methods, sent with the four-band equalizer
            // target.
            arguments.PutInt("EarSide", (int)(_recommendationStatus == EnumRecommendation.Recommendation ? _earSide : GetEarSideBasedOn()));
            _dataPass.OnFittingClick(EnumFittingOverviewClick.FourBandEqualizer, true, arguments);
        }

        internal void NavigateToFourBandTest()
        {
            Bundle arguments = new Bundle();
            arguments.PutString("CustomerId", Activity.Intent.GetStringExtra("CustomerId") ?? string.Empty);
            // Same ear rule, sent with the extended speech-comfort test target.
            arguments.PutInt("EarSide", (int)(_recommendationStatus == EnumRecommendation.Recommendation ? _earSide : GetEarSideBasedOn()));
            _dataPass.OnFittingClick(EnumFittingOverviewClick.SpeechComfortExtendedTest, true, arguments);
        }

        /// <summary>
        /// Pulls the stored recommendation for _earSide and pushes its cluster into the matching
        /// panel, but only when the panel shows a different one. ResetClicked receives the cluster
        /// as an integer.
        /// </summary>
        public void HandleClusterChange()
        {
            Recommendation recommendation = _customerDataManager.GetRecommendation(_customer.CustomerId, _earSide);
            EnumCluster cluster = recommendation.Cluster;
            switch (_recommendationStatus)
            {
                case EnumRecommendation.Recommendation:
                    if (cluster != _firstSoundcomfortContent.GetSoundProfile())
                    {
                        _firstSoundcomfortContent.SetSoundProfile(cluster);
                        _firstSoundcomfortContent.ResetClicked((int)cluster);
                    }
                    break;
                case EnumRecommendation.FitFunAndFast:
                    // Right updates the first panel and Left the second. Any other ear side falls
                    // back to the first panel.
                    if (_earSide == EnumEarSide.Right)
                    {
                        if (cluster != _firstSoundcomfortContent.GetSoundProfile())
                        {
                            _firstSoundcomfortContent.SetSoundProfile(cluster);
                            _firstSoundcomfortContent.ResetClicked((int)cluster);

                        }
                    }
                    else if (_earSide == EnumEarSide.Left)
                    {
                        if (cluster != _secondSoundcomfortContent.GetSoundProfile())
                        {
                            _secondSoundcomfortContent.SetSoundProfile(cluster);
                            _secondSoundcomfortContent.ResetClicked((int)cluster);

                        }
                    }
                    else
                    {
                        if (cluster != _firstSoundcomfortContent.GetSoundProfile())
                        {
                            _firstSoundcomfortContent.SetSoundProfile(cluster);
                            _firstSoundcomfortContent.ResetClicked((int)cluster);

                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Lets the panels query whether the layout is the phone single-pane variant.
        /// </summary>
        public bool IsSinglePane() {
            return _singlePane;
        }

        /// <summary>
        /// Applies the tablet button width to a view supplied by a panel.
        /// </summary>
        public void SetButtonSizeForTab(TextView textView)
        {
            Basic.Droid.ApplicationLayer.Utilities.SetViewStyle style = new Basic.Droid.ApplicationLayer.Utilities.SetViewStyle(Activity);
            style.SetButtonWidth(textView);
        }

        public void SetLayoutBorder(LinearLayout layout)
        {
            // Replaces the layout's background with the thin border drawable.
            layout.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.thinbackground);
        }
    }
}
