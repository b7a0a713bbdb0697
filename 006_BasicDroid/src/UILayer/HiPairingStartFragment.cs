/*
 * Shows the start screen for pairing a hearing instrument to one ear and runs the connect flow
 * behind its button. Connect can first show a settings validation dialog in two-pane layouts. It
 * then blocks while a wired headset is plugged in, and asks for a reset confirmation if the other
 * ear was paired less than 3 minutes ago. Next it makes sure the device volume is acceptable,
 * sends the pairing request and shows a two-second spinner. When the spinner is dismissed,
 * OnDismiss passes customer id, ear side, cluster and the returned pairing address to the
 * confirmation step. State flows through fields: HandleActionBar sets _earSide before Initialize
 * derives the argument fields from it, and SendPairingRequestAndShowSpinner stores _pairingAddress
 * for OnDismiss to read.
 */
using System;
using Acoustic.Core;
using Acoustic.Core.BusinessLayer.DeviceAccess;
using Acoustic.Droid;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.Utilities;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer.CommandProcessor;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Droid;
using Basic.Core.BusinessLayer.DBManager;
using Tuple = System.Tuple;
using EnumEarSide = Foundation.Core.BusinessLayer.Configuration.EnumEarSide;
using Managers = Basic.Droid.ApplicationLayer.Managers;
using Android.Graphics;
using Android.Text.Style;
using Android.Text;

namespace Basic.Droid.UILayer
{
    public class HiPairingStartFragment : BaseFragment, IDialogInterfaceOnDismissListener
    {
        #region private members
        private EnumEarSide _earSide;
        private Button _btnConnect;
        private ImageView _imgHiPairingStartIllustration;
        private byte _pairingAddress;
        private TextView _textViewInstruction1, _textViewInstruction2;
        private bool _singlePane;
        private IFittingCommunication _dataPass;
        private string _argsCustomerId;

        private int _argsEarSide;

        /// <summary>
        /// Written by CheckPairingDuration and read by SendPairingRequest to pick which reset
        /// message to show.
        /// </summary>
        private EnumEarSide _lastPairedEarSide;

        private int _argsClusterCurrent;

        private PairingController _pairingController;

        private ICustomerDataManager _customerDataManager;

        private VolumeManager _volumeManager;

        private ApplicationUtils _applicationUtils;

        private IAcousticDeviceAccess _accousticDeviceAccess;

        /// <summary>
        /// Resolves every collaborator in one Autofac lifetime scope and keeps them in fields; it
        /// runs in OnCreateView before any handler or styling code uses them.
        /// </summary>
        void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _pairingController = scope.Resolve<PairingController>();
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _volumeManager = scope.Resolve<VolumeManager>();
                _accousticDeviceAccess = scope.Resolve<IAcousticDeviceAccess>();
            }
        }

        #endregion

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Test_Layout_HiPairingStart, container, false);
            _singlePane = MFApplication.AppInstance.SinglePane;
            ResolveContainerObjects();
            HandleActionBar();
            Initialize(view);
            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            _dataPass = (IFittingCommunication)Activity;
        }
        #region Internal Methods
        public void HandleActionBar()
        {
            // A missing "EarSide" argument defaults to Left, and any value other than Right is
            // treated as Left.
            var earSide = Arguments.GetInt("EarSide", (int)EnumEarSide.Left);
            _earSide = earSide == (int)EnumEarSide.Right ? EnumEarSide.Right : EnumEarSide.Left;
            var sideImageId = _earSide == EnumEarSide.Left ? Resource.Drawable.Default_Header_Image_Left_Ear : Resource.Drawable.Default_Header_Image_Right_Ear;
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.HiConnectionTitle), Resource.Drawable.Home_Of_Sound_Logo, sideImageId, false, null, true);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.HiConnectionTitle), -1, sideImageId, true, null, true);

            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            if (actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.Left || actionBarButtonClicks == BaseFragmentActivity.ActionBarButtonClicks.LeftDetail)
            {
                _dataPass.OnBackClick();
            }

        }
        #endregion

        #region private methods

        private void Initialize(View view)
        {
            FindViewReferences(view);
            RegisterEventsToView();
            ApplyStyles();
            // The illustration follows the normalized ear side, so it always matches the side
            // shown in the action bar.
            var hiConnectImageId = _earSide == EnumEarSide.Left ? Resource.Drawable.HC_88_l : Resource.Drawable.HC_88_r;
            _imgHiPairingStartIllustration.SetImageDrawable(ContextCompat.GetDrawable(Context, hiConnectImageId));

            _argsEarSide = (int)_earSide;
            // The customer id comes from the hosting activity's intent, not from the fragment
            // arguments; a missing extra becomes an empty string, so later lookups and the
            // outgoing bundle never get null.
            _argsCustomerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
            _argsClusterCurrent = Arguments.GetInt("ClusterCurrent", 0);



            if (!_singlePane)
            {
                SetViewStyle setViewStyle = new SetViewStyle(Activity);
                setViewStyle.SetButtonWidth(_btnConnect);
            }
        }

        void FindViewReferences(View view)
        {
            _textViewInstruction1 = view.FindViewById<TextView>(Resource.Id.textViewInstruction1); ;
            _textViewInstruction2 = view.FindViewById<TextView>(Resource.Id.textViewInstruction2); ;
            _imgHiPairingStartIllustration = view.FindViewById<ImageView>(Resource.Id.imgHiPairingStartIllustration);
            _btnConnect = view.FindViewById<Button>(Resource.Id.buttonConnect);
        }

        void RegisterEventsToView()
        {
            _btnConnect.Click += (sender, e) =>
            {
                // Only two-pane layouts validate the customer's recommendation first; single-pane
                // layouts go straight to SendPairingRequest.
                if (!_singlePane)
                {
                    Recommendation recommendations = _customerDataManager.GetRecommendation(_argsCustomerId, (EnumEarSide)_argsEarSide);

                    string userSelectionValidationDialogContent = CommonAlertDialog.ShowUserSelectionValidationDialog(Activity, recommendations);
                    // An empty validation text means nothing needs confirming. Otherwise the text
                    // is shown in a Cancel/Confirm alert, and only Confirm continues the pairing.
                    if (userSelectionValidationDialogContent == string.Empty)
                    {
                        SendPairingRequest();
                    }
                    else
                    {
                        Button[] buttons = new Button[2];
                        Dialog _dialog = CommonAlertDialog.ShowAlert(Activity, Resources.GetString(Resource.String.settings), userSelectionValidationDialogContent, new string[] { Resources.GetString(Resource.String.Cancel), Resources.GetString(Resource.String.Confirmed) }, buttons);
                        // The alert helper may leave an entry of the buttons array null, so each
                        // handler is attached only when its button exists.
                        if (buttons[0] != null)
                        {
                            buttons[0].Click += (object s, EventArgs args) =>
                            {
                                _dialog.Dismiss();
                            };
                        }
                        if (buttons[1] != null)
                        {
                            buttons[1].Click += (object s, EventArgs args) =>
                            {
                                _dialog.Dismiss();
                                SendPairingRequest();
                            };
                        }
                    }

                }
                else
                {
                    SendPairingRequest();
                }

            };
        }


        void SendPairingRequest()
        {
            // While a wired headset is plugged in, only a warning is shown and no pairing is
            // attempted; the user must press Connect again.
            if (_applicationUtils.IsHeadsetConnected())
            {
                CommonAlertDialog.Show(Activity, Resources.GetString(Resource.String.UnplugNormalHeadest_Title), Resources.GetString(Resource.String.UnplugNormalHeadest_Message));
            }
            else
            {

                // Reset to DEFAULT before the check, so an unknown customer or a side that was
                // never paired leaves no stale side from an earlier click.
                _lastPairedEarSide = EnumEarSide.DEFAULT;
                bool isResetClickRequired = CheckPairingDuration();

                // if HI was paired for the other ear before pressing reset, show dialog "press reset button and confirm again".
                if (isResetClickRequired)
                {
                    Button[] buttons = new Button[1];
                    // The message names the side opposite to the last paired one: last paired
                    // Right gives the "again for left" text, and any other value gives the "again
                    // for right" text.
                    string message = _lastPairedEarSide == EnumEarSide.Right ? Resources.GetString(Resource.String.resetController_again_for_left) : Resources.GetString(Resource.String.resetController_again_for_right);
                    Dialog dialog = CommonAlertDialog.ShowAlert(Activity, "", message, new string[] { Resources.GetString(Resource.String.Confirmed) }, buttons);
                    if (buttons[0] != null)
                    {
                        buttons[0].Click += (object sender, EventArgs args) =>
                        {
                            dialog.Dismiss();
                            SendPairingRequestAndShowSpinner();
                        };
                    }
                }
                // if HI was not paired with this customer, show connection spinner and send pairing request.
                else
                {
                    SendPairingRequestAndShowSpinner();
                }
            }
        }

        /// <summary>
        /// Check paring duration limit and last paring ear side.
        /// </summary>
        /// <returns>true means popup appears.</returns>
        bool CheckPairingDuration()
        {
            // Returns true only when the customer exists, a different ear than _earSide was paired
            // last, the timestamp is non-empty and parses to a year other than 1, and fewer than 3
            // minutes have passed. For example, Right paired 2 minutes ago and Left now gives
            // true, while 3 minutes gives false because the comparison is strict.
            bool isResetClickRequired = false;

            Customer customer = _customerDataManager.GetCustomer(_argsCustomerId);

            if (customer != null)
            {
                string lastPairingTimeStamp = customer.LastPairingTimeStamp;
                _lastPairedEarSide = customer.LastPairedEarSide;


                if (_lastPairedEarSide != EnumEarSide.DEFAULT && _lastPairedEarSide != _earSide &&
                    !string.IsNullOrEmpty(lastPairingTimeStamp))
                {
                    DateTime dateTime = _pairingController.StringToDateTime(customer.LastPairingTimeStamp);

                    // A year of 1 matches default(DateTime), so it is treated as an unusable
                    // timestamp and no reset is demanded.
                    if (dateTime.Year != 1)
                    {
                        int timeDuration = _pairingController.CalculateDifferenceInMinutesFromNow(dateTime);
                        if (timeDuration < 3)
                        {
                            // Side effect: when a reset is required, the previously paired side is
                            // saved as the switched-off side before the method returns true.
                            customer.LastSwitchedOffEarSide = _lastPairedEarSide;
                            _customerDataManager.SaveCustomer(customer, false);

                            isResetClickRequired = true;
                        }
                    }
                }
            }
            return isResetClickRequired;
        }

        void ApplyStyles()
        {
            _btnConnect.Typeface = Managers.FontManager.Instance.Body;
            SetStyles(_textViewInstruction1, Resources.GetString(Resource.String.HiConnectivity_Instructions_Line1), 2);
            SetStyles(_textViewInstruction2, Resources.GetString(Resource.String.HiConnectivity_Instructions_Line2), 2);

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                _btnConnect.StateListAnimator = null;
            }
            _btnConnect.SetAllCaps(false);
        }

        void SendPairingRequestAndShowSpinner()
        {
            // A non-null dialog means the volume must be adjusted first, so the pairing request is
            // sent only when no volume dialog is needed.
            Dialog dialog = _volumeManager.ShowVolumeDialog(Activity);

            if (dialog == null)
            {
                Tuple<byte, CommandProcessingStatus> tuple = _accousticDeviceAccess.SendPairingRequest(_earSide);
                // Only the pairing address from the result tuple is kept; OnDismiss later puts it
                // into the bundle for the confirmation step.
                _pairingAddress = tuple.Item1;

                Dialog spinerDialog = new Dialog(Activity);

                spinerDialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                RelativeLayout rlLayout = new RelativeLayout(Activity);

                ProgressBar progressBar = new ProgressBar(Activity, null, Android.Resource.Attribute.ProgressBarStyle);
                RelativeLayout.LayoutParams progressBarLayoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                progressBarLayoutParams.AddRule(LayoutRules.CenterHorizontal);
                progressBarLayoutParams.AddRule(LayoutRules.AlignParentTop);
                progressBar.LayoutParameters = progressBarLayoutParams;
                progressBar.IndeterminateDrawable.SetColorFilter(Color.Gray, PorterDuff.Mode.SrcIn);
                // The progress bar gets an explicit id so that the label's Below rule can refer to
                // it; RelativeLayout rules position views by id.
                progressBar.Id = 1;

                rlLayout.AddView(progressBar);

                TextView tvLable = new TextView(Activity);
                RelativeLayout.LayoutParams tvLableLayoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                tvLableLayoutParams.AddRule(LayoutRules.Below, progressBar.Id);
                tvLableLayoutParams.AddRule(LayoutRules.CenterHorizontal);
                tvLable.LayoutParameters = tvLableLayoutParams;
                tvLable.Text = GetString(Resource.String.Connecting);

                tvLable.SetPadding(10, 30, 10, 10);
                tvLable.Gravity = GravityFlags.Center;
                tvLable.SetTextAppearance(Activity, Resource.Style.SubheadLabelTextView);
                tvLable.Typeface = Managers.FontManager.Instance.Body;

                rlLayout.AddView(tvLable);

                spinerDialog.SetContentView(rlLayout);

                spinerDialog.Show();

                Handler handler = new Handler();
                // The spinner closes itself after 2000 ms. The dismiss listener is registered
                // later in this same UI-thread call, so it is in place before the delayed
                // dismissal runs.
                handler.PostDelayed(() =>
                {
                    spinerDialog.Dismiss();
                }, 2000);

                // Every dismissal of the spinner, whether timed or by the user, runs OnDismiss and
                // moves to the confirmation step.
                spinerDialog.SetOnDismissListener(this);
            }
            else
            {
                // After the volume dialog closes, the whole method runs again only if the volume
                // is now in range; otherwise nothing happens until Connect is pressed again.
                dialog.SetOnDismissListener(new OnVolumeDismissListener(() =>
                {
                    if (_volumeManager.IsDeviceVolumeInRange())
                    {
                        SendPairingRequestAndShowSpinner();
                    }
                }));
            }
        }



        /// <summary>
        /// Colours the first highLightLength characters black and the remainder light gray, using
        /// an sp size converted from the dimension's pixels. The content must be at least
        /// highLightLength characters long for SetSpan to accept the ranges.
        /// </summary>
        void SetStyles(TextView tvInstance, string content, int highLightLength)
        {
            SpannableStringBuilder builder = new SpannableStringBuilder(content);
            ForegroundColorSpan foregroundColorSpan = new ForegroundColorSpan(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.Black)));
            ForegroundColorSpan foregroundColorSpanGray = new ForegroundColorSpan(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.LightGray)));
            tvInstance.TextSize = _applicationUtils.PixelsToSp(Activity, Resources.GetDimension(Resource.Dimension.instructiointTextSize));
            tvInstance.Typeface = Managers.FontManager.Instance.Body;
            

            builder.SetSpan(foregroundColorSpan, 0, highLightLength, SpanTypes.ExclusiveExclusive);
            builder.SetSpan(foregroundColorSpanGray, highLightLength, content.Length, SpanTypes.ExclusiveExclusive);

            tvInstance.SetText(builder, TextView.BufferType.Editable);
        }

        #endregion

        #region IDialogInterfaceOnDismissListener implimentation
        /// <summary>
        /// Builds the arguments for the confirmation step from the values captured in Initialize
        /// and the address stored when the pairing request was sent.
        /// </summary>
        public void OnDismiss(IDialogInterface dialog)
        {
            Bundle b = new Bundle();
            b.PutString("CustomerId", _argsCustomerId ?? "");
            b.PutInt("EarSide", _argsEarSide);
            b.PutInt("ClusterCurrent", _argsClusterCurrent);

            // Bundle stores signed bytes, so the unchecked cast keeps the bit pattern; for
            // example, address 200 is stored as -56.
            b.PutByte("PairingAddress", (sbyte)_pairingAddress);

            _dataPass.OnFittingClick(EnumFittingOverviewClick.HIConnectionConfirmation, true, b);
        }

        void ShowAlert(string title, string message)
        {
            Button[] buttons = new Button[2];
            Dialog dialog = CommonAlertDialog.ShowAlert(Activity, title, message, new string[] { Resources.GetString(Resource.String.Cancel), Resources.GetString(Resource.String.Confirmed) }, buttons);
            if (buttons[0] != null)
            {
                buttons[0].Click += (object sender, EventArgs args) =>
                {
                    dialog.Dismiss();
                };
            }
            if (buttons[1] != null)
            {
                buttons[1].Click += (object sender, EventArgs args) =>
                {
                    dialog.Dismiss();
                    SendPairingRequestAndShowSpinner();
                };
            }
        }

        #endregion
        public override void OnDestroy()
        {
            // Clears the illustration so the image view no longer holds its drawable after the
            // fragment is destroyed.
            _imgHiPairingStartIllustration.SetImageDrawable(null);
            base.OnDestroy();
        }
    }
}
