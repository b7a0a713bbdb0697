/*
 * Shows the retry screen after a failed hearing-instrument pairing: it inflates the layout, sets
 * the action bar for the ear side taken from the fragment arguments, colours the three instruction
 * lines and wires the Retry button. OnAttach must run before any click, because the click and
 * action-bar handlers call back into the host activity through _dataPass. OnCreateView resolves
 * _applicationUtils before Initialize, because SetStyles needs it for text sizing. On Retry,
 * single-pane layouts pop back to the retry state, and two-pane layouts reopen the connection step
 * with the ear side, cluster and pairing address taken from the arguments.
 */
using Acoustic.Droid;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Droid;

using System;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Support.V4.Content;
using Autofac;
using Foundation.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Utilities;
using EnumEarSide = Foundation.Core.BusinessLayer.Configuration.EnumEarSide;
using Managers = Basic.Droid.ApplicationLayer.Managers;

namespace Basic.Droid.UILayer
{
    public class HiPairingNotSuccessfulActivity : BaseFragment
    {
        #region private members
        /// <summary>
        /// Holds the normalized ear side from HandleActionBar; only Left or Right is ever stored
        /// here, and the Retry click reuses it.
        /// </summary>
        private EnumEarSide _earSide;
        private Button _btnRetry;
        private TextView _textViewInstruction1, _textViewInstruction2, _textViewInstruction3, _textViewFooter;
        private bool _singlePane;
        private IFittingCommunication _dataPass;
        ApplicationUtils _applicationUtils;
        #endregion
		
		/// <summary>
		/// Resolves ApplicationUtils from the Autofac container inside a lifetime scope that is
		/// disposed when the using block ends; the instance is kept in the field.
		/// </summary>
		private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _applicationUtils = scope.Resolve<ApplicationUtils>();
               }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Test_Layout_HiPairingNotSuccessful, container, false);
            _singlePane = MFApplication.AppInstance.SinglePane;
            ResolveContainerObjects();
            HandleActionBar();
            Initialize(view);
            return view;
        }

        #region Internal Methods
        public void HandleActionBar()
        {
            // A missing "EarSide" argument defaults to Left, and any stored value other than Right
            // is also treated as Left.
            var earSide = Arguments.GetInt("EarSide", (int)EnumEarSide.Left);
            _earSide = earSide == (int)EnumEarSide.Right ? EnumEarSide.Right : EnumEarSide.Left;
            var sideImageId = _earSide == EnumEarSide.Left ? Resource.Drawable.Default_Header_Image_Left_Ear : Resource.Drawable.Default_Header_Image_Right_Ear;
            // Single-pane layouts show the action bar explicitly and pass false for the fourth
            // flag, while two-pane layouts pass true; both use the same title and logo.
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.HiConnectionTitle), Resource.Drawable.Home_Of_Sound_Logo, sideImageId, false, null, true);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.HiConnectionTitle), Resource.Drawable.Home_Of_Sound_Logo, sideImageId, true, null, true);
            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // Only the Left and LeftDetail buttons go back; other action-bar buttons are ignored
            // here.
            if (actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.Left || actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.LeftDetail)
            {
                _dataPass.OnBackClick();
            }
        }
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The host activity must implement IFittingCommunication, or this cast throws
            // InvalidCastException when the fragment attaches.
            _dataPass = (IFittingCommunication)Activity;
        }
        #endregion

        #region private methods

        private void Initialize(View view)
        {
            FindViewReferences(view);
            RegisterEventsToView();
            ApplyStyles();
            // Button width is adjusted only in two-pane layouts; single-pane layouts keep the
            // width from the layout file.
            if (!_singlePane)
            {
                SetViewStyle setViewStyle = new SetViewStyle(Activity);
                setViewStyle.SetButtonWidth(_btnRetry);
            }
        }

        private void FindViewReferences(View view)
        {
            _textViewInstruction1 = view.FindViewById<TextView>(Resource.Id.textViewInstruction1); ;
            _textViewInstruction2 = view.FindViewById<TextView>(Resource.Id.textViewInstruction2); ;
            _textViewInstruction3 = view.FindViewById<TextView>(Resource.Id.textViewInstruction3); ;
            _textViewFooter = view.FindViewById<TextView>(Resource.Id.textViewFooter);
            _btnRetry = view.FindViewById<Button>(Resource.Id.buttonRetry);

        }

        private void RegisterEventsToView()
        {
            _btnRetry.Click += (sender, e) =>
            {
                // In single-pane layouts this screen asks the host to pop with the retry code;
                // otherwise it rebuilds the arguments for the connection step.
                if (_singlePane)
                {
                    _dataPass.OnPopRequest(EnumFittingOverviewClick.HIConnectionRetry);
                }
                else
                {
                    Bundle b = new Bundle();
                    b.PutInt("EarSide", (int)_earSide);
                    b.PutInt("ClusterCurrent", Arguments.GetInt("ClusterCurrent"));
                    // The pairing address travels as the signed byte that Bundle stores, so it is
                    // passed through unchanged from the incoming arguments.
                    b.PutByte("PairingAddress", Arguments.GetByte("PairingAddress"));

                    _dataPass.OnFittingClick(EnumFittingOverviewClick.HIConnection,false, b);
                }
            };
        }

        private void ApplyStyles()
        {
            SetStyles(_textViewInstruction1, Resources.GetString(Resource.String.HiNotSuccessful_Instruction_Line1), 2);
            SetStyles(_textViewInstruction2, Resources.GetString(Resource.String.HiNotSuccessful_Instruction_Line2), 2);
            SetStyles(_textViewInstruction3, Resources.GetString(Resource.String.HiNotSuccessful_Instruction_Line3), 2);
            _textViewFooter.Typeface = Managers.FontManager.Instance.BodyBold;
            _btnRetry.Typeface = Managers.FontManager.Instance.Body;


            // StateListAnimator exists only from API 21, so it is cleared only there; this removes
            // the button's default press and elevation animation.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                _btnRetry.StateListAnimator = null;
            }
            _btnRetry.SetAllCaps(false);
        }

        /// <summary>
        /// Colours the first highLightLength characters black and the rest light gray. For example,
        /// with 2, indexes 0 and 1 are black and index 2 onward is gray. The content must be at
        /// least highLightLength characters long, or SetSpan rejects the range.
        /// </summary>
        void SetStyles(TextView tvInstance, string content, int highLightLength)
        {
            SpannableStringBuilder builder = new SpannableStringBuilder(content);
            ForegroundColorSpan foregroundColorSpan = new ForegroundColorSpan(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.Black)));
            ForegroundColorSpan foregroundColorSpanGray = new ForegroundColorSpan(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.LightGray)));
            // GetDimension returns pixels, but the TextSize setter expects sp, so the value is
            // converted first.
            tvInstance.TextSize = _applicationUtils.PixelsToSp(Activity, Resources.GetDimension(Resource.Dimension.instructiointTextSize));
            tvInstance.Typeface = Managers.FontManager.Instance.Body;
           
            builder.SetSpan(foregroundColorSpan, 0, highLightLength, SpanTypes.ExclusiveExclusive);
            builder.SetSpan(foregroundColorSpanGray, highLightLength, content.Length, SpanTypes.ExclusiveExclusive);

            tvInstance.SetText(builder, TextView.BufferType.Editable);
        }

        #endregion
    }
}
