/*
 * Shows the closing screen of a fitting for one ear and, where allowed, offers a button that goes
 * on to the other ear. On creation it reads the ear side and customer id from its arguments, loads
 * the customer and decides whether the next-ear button is shown and whether it is enabled. Either
 * button first marks the current ear as fitted and saves the customer. The next-ear button then
 * picks the ear still to fit, may ask the recommendation engine for it, and reports the outcome to
 * the host activity. The close button may raise a fitting counter and then finishes the activity.
 */
using Android.App;
using Android.Content;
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
using Basic.Droid.ApplicationLayer.Utilities;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Sound comfort feedback UI
    /// </summary>
    public class SoundComfortFeedbackFragment : BaseFragment
    {
        #region Widgets

        //Global variables
        private TextView _btnClose;
        private TextView _btnNextEar;
        private TextView _txtMsg;
        private LinearLayout _layoutNextEar;

        #endregion

        /// <summary>
        /// These services are set in ResolveContainerObjects, and the fields keep them after that
        /// lifetime scope is disposed.
        /// </summary>
        private IConfigurationManager _configurationManager;
        private Customer _customer;
        private ICustomerDataManager _customerDataManager;
        private string _customerId;
        /// <summary>
        /// Set in OnAttach by casting the host activity, so the cast throws InvalidCastException if
        /// the activity does not implement IFittingCommunication.
        /// </summary>
        private IFittingCommunication _dataPass;
        private EnumEarSide _earSide;
        private IRecommendationEngine _recommendationEngine;
        /// <summary>
        /// Copied from the application in OnCreateView. It chooses which action bar call is made
        /// and whether button widths are adjusted.
        /// </summary>
        private bool _singlePane;

        /// <summary>
        /// Resolve container objects.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _recommendationEngine = scope.Resolve<IRecommendationEngine>();
            }
        }

        #region IFragment Members

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.FittingSoundComfortFeedback, container, false);

            _singlePane = MFApplication.AppInstance.SinglePane;

            // The order matters: services must be resolved and _earSide set by HandleActionBar
            // before Initialize, which reads both.
            ResolveContainerObjects();

            HandleActionBar();

            Initialize(view);

            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            _dataPass = (IFittingCommunication) Activity;
        }

        public void HandleActionBar()
        {
            // A missing argument defaults to Left, and any value other than Right's number also
            // maps to Left, so _earSide is always one of the two sides.
            var earSide = Arguments.GetInt("EarSide", (int) EnumEarSide.Left);
            _earSide = earSide == (int) EnumEarSide.Right ? EnumEarSide.Right : EnumEarSide.Left;

            var imageId = _earSide == EnumEarSide.Left
                ? Resource.Drawable.lefticon_wh
                : Resource.Drawable.righticon_wh;

            // Single-pane shows the action bar and passes false as the last argument. Two-pane
            // uses the call without that argument.
            if (_singlePane)
            {
                ((BaseFragmentActivity) Activity).ShowActionBar();
                ((BaseFragmentActivity) Activity)
                    .InitializeActionBar(GetString(Resource.String.label_fitting_feedback_sound_title),
                        Resource.Drawable.arrow_back, imageId, false);
            }
            else
            {
                ((BaseFragmentActivity) Activity)
                    .InitializeActionBar(GetString(Resource.String.label_fitting_feedback_sound_title),
                        Resource.Drawable.arrow_back, imageId);
            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // Only the left and left-detail buttons are handled, and both mean back. Other action
            // bar clicks are ignored.
            if (actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.Left ||
                actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.LeftDetail)
            {
                _dataPass.OnBackClick();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Initializes UI widgets - Called from OnCreateView
        /// </summary>
        private void Initialize(View view)
        {
            FindViewReferences(view);

            StyleViews();

            RegisterEventsToView();

            if (!_singlePane)
            {
                var viewStyle = new SetViewStyle(Activity);
                viewStyle.SetButtonWidth(_btnClose);
                viewStyle.SetButtonWidth(_btnNextEar);
            }

            // A missing CustomerId becomes an empty string, and the customer returned by
            // GetCustomer is used without a null check.
            _customerId = Arguments.GetString("CustomerId") ?? "";

            _customer = _customerDataManager.GetCustomer(_customerId);
            // The next-ear option is set up only while the customer is not yet Recommended.
            // Otherwise the layout stays as inflated.
            if (_customer.RecommendationStatus != EnumRecommendation.Recommended)
            {
                var nextEarSide = _earSide == EnumEarSide.Left ? EnumEarSide.Right : EnumEarSide.Left;
                var isAudiogramExists = Arguments.GetBoolean("IsAudiogramExists");
                // With the audiogram flag set, the other ear is offered only if an audiogram
                // exists for it. If not, the button is shown and labelled but disabled. Without
                // the flag, it is always enabled.
                if (isAudiogramExists)
                {
                    var audiogram = _customerDataManager.GetAudiogram(_customerId, nextEarSide);

                    if (audiogram != null)
                    {
                        EnableNextEarFitting(nextEarSide);
                    }
                    else
                    {
                        _layoutNextEar.Visibility = ViewStates.Visible;
                        _btnNextEar.Text = nextEarSide == EnumEarSide.Left
                            ? Resources.GetString(Resource.String.label_left)
                            : Resources.GetString(Resource.String.label_right);
                        _btnNextEar.Enabled = false;
                    }
                }
                else
                {
                    EnableNextEarFitting(nextEarSide);
                }
            }
        }

        private void EnableNextEarFitting(EnumEarSide nextEarSide)
        {
            _layoutNextEar.Visibility = ViewStates.Visible;
            _btnNextEar.Text = nextEarSide == EnumEarSide.Left
                ? Resources.GetString(Resource.String.label_left)
                : Resources.GetString(Resource.String.label_right);
            // ContextCompat returns a packed int, which is wrapped into a Color for SetTextColor.
            _btnNextEar.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity,
                Resource.Color.ButtonBlueTextColor)));
            _btnNextEar.SetBackgroundResource(nextEarSide == EnumEarSide.Left
                ? Resource.Drawable.buttonleft_blue
                : Resource.Drawable.buttonright_blue);
        }

        /// <summary>
        /// Finds the view references.
        /// </summary>
        private void FindViewReferences(View view)
        {
            _txtMsg = view.FindViewById<TextView>(Resource.Id.txtMsg);
            _btnClose = view.FindViewById<TextView>(Resource.Id.btnClose);
            _btnNextEar = view.FindViewById<TextView>(Resource.Id.btnNextEar);
            _layoutNextEar = view.FindViewById<LinearLayout>(Resource.Id.layoutNextEar);
        }

        /// <summary>
        /// Styles the views.
        /// </summary>
        private void StyleViews()
        {
            _btnClose.Typeface = FontManager.Instance.Body;
            _btnNextEar.Typeface = FontManager.Instance.Body;
            _txtMsg.Typeface = FontManager.Instance.Body;

            // StateListAnimator exists only from API 21, so it is cleared only on those versions.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Lollipop)
            {
                _btnNextEar.StateListAnimator = null;
                _btnClose.StateListAnimator = null;
            }

            _btnNextEar.SetAllCaps(false);
            _btnClose.SetAllCaps(false);
        }

        /// <summary>
        /// Registers the events to view.
        /// </summary>
        private void RegisterEventsToView()
        {
            // SaveFittingFlags must run first, because SaveCustomerAndNavigate picks the next ear
            // from the done flags it sets.
            _btnNextEar.Click += (sender, e) =>
            {
                SaveFittingFlags();

                SaveCustomerAndNavigate();
            };

            _btnClose.Click += (sender, e) =>
            {
                SaveFittingFlags();

                // The counter is raised only while the rating state is not AlreadyRated. For
                // example, a stored value of 3 is saved as 4.
                if (_configurationManager.GetAppRating() != EnumRate.AlreadyRated)
                {
                    var counterValue = _configurationManager.GetFittingCounter();

                    _configurationManager.SetFittingCounter(++counterValue);
                }

                Activity.Finish();
            };
        }

        /// <summary>
        /// Marks the ear shown on this screen as fitted and saves the customer. Both buttons call
        /// it, so closing also counts the ear as done.
        /// </summary>
        private void SaveFittingFlags()
        {
            if (_earSide == EnumEarSide.Right)
            {
                _customer.IsRightEarFittingDone = true;
            }
            else
            {
                _customer.IsLeftEarFittingDone = true;
            }

            _customerDataManager.SaveCustomer(_customer);
        }

        private void SaveCustomerAndNavigate()
        {
            var message = string.Empty;

            // Starts from the stored current ear and switches it only when exactly one ear is
            // done. For example, if right is done and left is not, the next ear becomes Left. If
            // both or neither are done, it stays unchanged.
            var nextEarSide = _customer.CurrentEarSide;

            if (_customer.IsRightEarFittingDone && !_customer.IsLeftEarFittingDone)
            {
                nextEarSide = EnumEarSide.Left;
                _customer.CurrentEarSide = nextEarSide;
            }

            if (!_customer.IsRightEarFittingDone && _customer.IsLeftEarFittingDone)
            {
                nextEarSide = EnumEarSide.Right;
                _customer.CurrentEarSide = nextEarSide;
            }

            if (_customer.IsAudiogramExists)
            {
                var status = _recommendationEngine.Recommend(_customer.CustomerId, nextEarSide);

                // Awaiting leaves early, so the status is not set to Recommended, nothing is saved
                // here and the activity is not notified.
                if (status.Status == EnumAcknowledge.Awaiting)
                {
                    return;
                }

                if (status.Status != EnumAcknowledge.Success)
                {
                    // The engine's status code is looked up as the name of a string resource. A
                    // result of 0 means no match, and the message stays empty.
                    var resourceId = Resources.GetIdentifier(status.StatusCode, "string", Activity.PackageName);

                    if (resourceId != 0)
                    {
                        message = Resources.GetString(resourceId);
                    }
                }
            }

            // Every outcome that is not Awaiting, including a failure, marks the customer
            // Recommended and saves them. That stops Initialize from offering the next ear again.
            _customer.RecommendationStatus = EnumRecommendation.Recommended;
            _customerDataManager.SaveCustomer(_customer);

            // Hands control back to the host activity. The message is empty on success, when there
            // is no audiogram, or when no matching resource was found.
            _dataPass.OnFittingResult(EnumFittingOverviewClick.SpeechComfortFeedback, message);
        }

        #endregion
    }
}
