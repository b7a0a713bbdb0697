/*
 * A fragment that lets the user choose which ear, right or left, to fit next. On view creation it
 * reads the single-pane flag, resolves the recommendation engine and customer data manager from
 * the Autofac container, and sets up the action bar. It then reads the customer id and fitting
 * state from the host activity's intent and the fragment arguments. It shows the engine's
 * recommended side and the current side, and makes a side clickable only when that ear has an
 * audiogram. A click sends the chosen side and state in a Bundle to the host activity, which must
 * implement IFittingCommunication because OnAttach casts to it.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Basic.Droid.ApplicationLayer.Managers;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using Acoustic.Core;
using EnumEarSideRecommended = Foundation.Core.BusinessLayer.Configuration.EnumEarSide;

namespace Basic.Droid.UILayer
{
    public class SideSelectionActivity : BaseFragment
    {
        /// <summary>
        /// Current HI value from the arguments; it is forwarded only when the clicked side equals
        /// _currentEar, otherwise an empty string is sent.
        /// </summary>
        private string _currentHi;
        private string _currentMold;
        private ICustomerDataManager _customerDataManager;
        private bool _singlePane;
        private string _customerId;
        /// <summary>
        /// Holds an EnumEarSide value as an int, compared against (int)EnumEarSide.Right or Left in
        /// the click handlers.
        /// </summary>
        private int _currentEar;
        /// <summary>
        /// The host activity, set in OnAttach; used for back navigation and for forwarding the
        /// chosen side.
        /// </summary>
        private IFittingCommunication _dataPass;
        private View _horizontalBorder1;
        private View _horizontalBorder2;
        private View _horizontalBorder3;
        private View _horizontalBorder4;
        private ImageView _imgCurrentSideR;
        private ImageView _imgCurrentSideL;
        /// <summary>
        /// Read from the arguments; switches the headline to the missing-audiogram text and is
        /// passed on unchanged to the next screen.
        /// </summary>
        private bool _isAudiogramExists;

        private LinearLayout _layoutLeft;
        private LinearLayout _layoutRight;
        private IRecommendationEngine _recommendationEngine;

        private TextView _txtHeadLine1;
        private TextView _txtHeadLine2;
        private TextView _txtMsgL;
        private TextView _txtMsgR;
        private TextView _txtRecommendedSideR;
        private TextView _txtRecommendedSideL;

        /// <summary>
        /// Resolve container objects (customer data manager and RecommendationEngine)
        /// </summary>
        private void ResolveContainerObjects()
        {
            // Both services are resolved inside a short-lived lifetime scope and kept in fields
            // after the scope block ends.
            using (var scope = Foundation.Core.BusinessLayer.Configuration.AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _recommendationEngine = scope.Resolve<IRecommendationEngine>();
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.SideSelection, container, false);
             // Read first because HandleActionBar and Initialize both branch on it.
             _singlePane = MFApplication.AppInstance.SinglePane;

            // Must run before Initialize, which queries both services.
            ResolveContainerObjects();

            HandleActionBar();

            Initialize(view);

            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // Fragments are attached before OnCreateView runs, so _dataPass is set before any
            // click can use it; the cast throws if the host activity does not implement the
            // interface.
            _dataPass = (IFittingCommunication)Activity;
        }

        public void HandleActionBar()
        {
            // In single-pane mode the bar also gets a back icon and extra arguments; otherwise
            // only the title is set.
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.FittingTitle), Resource.Drawable.ic_back, -1, false, null);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.FittingTitle));
            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // Only the Left and LeftDetail buttons are handled, and both navigate back through the
            // host; other buttons are ignored.
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                case BaseFragmentActivity.ActionBarButtonClicks.LeftDetail:
                    _dataPass.OnBackClick();
                    break;
            }
        }

        private void Initialize(View view)
        {
            // Falls back to an empty string so the engine and audiogram lookups never receive null
            // when the intent has no extra.
            _customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
            // GetBoolean returns false when the key is absent, which leads to the
            // missing-audiogram headline.
            _isAudiogramExists = Arguments.GetBoolean("IsAudiogramExists");

            _currentHi = Arguments.GetString("CurrentHI", string.Empty);
            _currentMold = Arguments.GetString("CurrentMold", string.Empty);
            // GetInt returns 0 when the key is absent.
            _currentEar = Arguments.GetInt("CurrentEar");

            // Views must be found before they are styled, adjusted for tablets or wired to clicks.
            FindViewReferences(view);
            StyleViews();
            if (!_singlePane)
            {
                // Runs before RegisterEventsToView, so a side without an audiogram has its rounded
                // tablet background replaced with transparent.
                UiManipulationsForTab();
            }

            RegisterEventsToView();

            // The engine result is cast to the aliased enum: None shows no label, R shows the
            // right label, and any other value shows the left label.
            switch ((EnumEarSideRecommended)_recommendationEngine.RecommendationEarSide(_customerId))
            {
                case EnumEarSideRecommended.None:
                    break;
                case EnumEarSideRecommended.R:
                    _txtRecommendedSideR.Visibility = ViewStates.Visible;
                    break;
                default:
                    _txtRecommendedSideL.Visibility = ViewStates.Visible;
                    break;
            }

            // Picks the current-side marker: None shows neither, Right shows the right marker, and
            // any other value shows the left one.
            switch ((EnumEarSide)Arguments.GetInt("EarSideCurrent"))
            {
                case EnumEarSide.None:
                    break;
                case EnumEarSide.Right:
                    _imgCurrentSideR.Visibility = ViewStates.Visible;
                    break;
                default:
                    _imgCurrentSideL.Visibility = ViewStates.Visible;
                    break;
            }

            if (!_isAudiogramExists)
            {
                // Invisible rather than Gone, so the second headline keeps its space in the
                // layout.
                _txtHeadLine2.Visibility = ViewStates.Invisible;
                _txtHeadLine1.Text = GetString(Resource.String.SideSelection_MissingAudiogram);
            }
        }

        private void FindViewReferences(View view)
        {
            _txtHeadLine1 = view.FindViewById<TextView>(Resource.Id.textview_headline1);

            _txtHeadLine2 = view.FindViewById<TextView>(Resource.Id.textview_headline2);

            _layoutRight = view.FindViewById<LinearLayout>(Resource.Id.layout_right);
            _layoutLeft = view.FindViewById<LinearLayout>(Resource.Id.layout_left);

            _txtRecommendedSideR = view.FindViewById<TextView>(Resource.Id.textview_recommendedSide_right);
            _txtRecommendedSideL = view.FindViewById<TextView>(Resource.Id.textview_recommendedSide_left);

            _txtMsgR = view.FindViewById<TextView>(Resource.Id.textview_message_right);
            _txtMsgL = view.FindViewById<TextView>(Resource.Id.textview_message_left);

            _imgCurrentSideR = view.FindViewById<ImageView>(Resource.Id.imageview_currentside_right);
            _imgCurrentSideL = view.FindViewById<ImageView>(Resource.Id.imageview_currentside_left);

            // These four dividers are only hidden in tablet mode.
            _horizontalBorder1 = view.FindViewById<View>(Resource.Id.horizontal_line_right11);
            _horizontalBorder2 = view.FindViewById<View>(Resource.Id.horizontal_line_right12);
            _horizontalBorder3 = view.FindViewById<View>(Resource.Id.horizontal_line_left1);
            _horizontalBorder4 = view.FindViewById<View>(Resource.Id.horizontal_line_left2);
        }

        private void StyleViews()
        {
            _txtRecommendedSideR.Typeface = FontManager.Instance.Body;
            _txtRecommendedSideL.Typeface = FontManager.Instance.Body;
            _txtHeadLine1.Typeface = FontManager.Instance.Body;
            _txtHeadLine2.Typeface = FontManager.Instance.Body;
            _txtMsgR.Typeface = FontManager.Instance.Body;
            _txtMsgL.Typeface = FontManager.Instance.Body;

            // Bolds the ear name inside each message. For example, with the message "Fit the right
            // ear" and Global_RightEar "Right ear", the case-insensitive match starts at 8 and the
            // span covers 8 to 17.
            var recommendation = new SpannableStringBuilder(_txtMsgR.Text);
            var indexOfSubString = _txtMsgR.Text.ToString()
                .IndexOf(Resources.GetString(Resource.String.Global_RightEar), System.StringComparison.OrdinalIgnoreCase);
            // When the ear name is not found, the text is set back without a span.
            if (indexOfSubString > -1)
            {
                var endOfSubString = indexOfSubString + Resources.GetString(Resource.String.Global_RightEar).Length;
                // ExclusiveExclusive keeps text inserted at either edge of the span from becoming
                // bold.
                recommendation.SetSpan(new StyleSpan(FontManager.Instance.BodyBold.Style), indexOfSubString,
                    endOfSubString, SpanTypes.ExclusiveExclusive);
            }

            // The Editable buffer type keeps the spans on the displayed text.
            _txtMsgR.SetText(recommendation, TextView.BufferType.Editable);

            var recommendationL = new SpannableStringBuilder(_txtMsgL.Text);

            indexOfSubString = _txtMsgL.Text.ToString()
                .IndexOf(Resources.GetString(Resource.String.Global_LeftEar), System.StringComparison.OrdinalIgnoreCase);
            if (indexOfSubString > -1)
            {
                var endOfSubString = indexOfSubString + Resources.GetString(Resource.String.Global_LeftEar).Length;
                recommendationL.SetSpan(new StyleSpan(FontManager.Instance.BodyBold.Style), indexOfSubString,
                    endOfSubString, SpanTypes.ExclusiveExclusive);
            }

            _txtMsgL.SetText(recommendationL, TextView.BufferType.Editable);
        }

        private void RegisterEventsToView()
        {
            // A side without an audiogram is disabled, gets a transparent background and never
            // gets a click handler.
            var rightAudiogram = _customerDataManager.GetAudiogram(_customerId, EnumEarSide.Right);
            if (rightAudiogram == null)
            {
                _layoutRight.Enabled = false;
                _layoutRight.SetBackgroundResource(Resource.Color.transparent);
            }
            else
            {
                _layoutRight.Click += (object sender, System.EventArgs e) =>
                    {
                        _imgCurrentSideR.Visibility = ViewStates.Visible;
                        _imgCurrentSideL.Visibility = ViewStates.Invisible;
                        // For example, if _currentEar is (int)EnumEarSide.Right, a right click
                        // forwards _currentHi and a left click forwards an empty string.
                        NavigateToHISelection(EnumEarSide.Right,
                            _currentEar == (int)EnumEarSide.Right ? _currentHi : string.Empty);
                    };
            }

            Audiogram leftAudiogram = _customerDataManager.GetAudiogram(_customerId, EnumEarSide.Left);
            if (leftAudiogram == null)
            {
                _layoutLeft.Enabled = false;
                _layoutLeft.SetBackgroundResource(Resource.Color.transparent);
            }
            else
            {
                _layoutLeft.Click += (object sender, System.EventArgs e) =>
                    {
                        _imgCurrentSideL.Visibility = ViewStates.Visible;
                        _imgCurrentSideR.Visibility = ViewStates.Invisible;
                        NavigateToHISelection(EnumEarSide.Left,
                            _currentEar == (int)EnumEarSide.Left ? _currentHi : string.Empty);
                    };
            }
        }

        private void NavigateToHISelection(EnumEarSide enumEarSide, string currentHi)
        {
            // The next screen reads these keys; the side is stored under "EarSide", not
            // "EarSideCurrent".
            Bundle bundle = new Bundle();
            bundle.PutInt("EarSide", (int)enumEarSide);
            bundle.PutBoolean("IsAudiogramExists", _isAudiogramExists);
            bundle.PutString("CurrentHI", currentHi);
            bundle.PutString("CurrentMold", _currentMold);
            _dataPass.OnFittingClick(EnumFittingOverviewClick.HISelection, true, bundle);
        }

        private void UiManipulationsForTab()
        {
            // One LayoutParams object is shared by both layouts, so the left margin applies to
            // both.
            var layoutParams = (LinearLayout.LayoutParams)_layoutRight.LayoutParameters;
            layoutParams.LeftMargin = (int)Resources.GetDimension(Resource.Dimension.customer_recommendation);
            _layoutRight.LayoutParameters = layoutParams;
            _layoutLeft.LayoutParameters = layoutParams;
            _horizontalBorder1.Visibility = ViewStates.Gone;
            _horizontalBorder2.Visibility = ViewStates.Gone;
            _horizontalBorder3.Visibility = ViewStates.Gone;
            _horizontalBorder4.Visibility = ViewStates.Gone;
            // Rounded backgrounds replace the hidden dividers as the visual separation in tablet
            // mode.
            _layoutRight.SetBackgroundResource(Resource.Drawable.rounded_corner_auto_size_15);
            _layoutLeft.SetBackgroundResource(Resource.Drawable.rounded_corner_auto_size_15);
        }
    }
}
