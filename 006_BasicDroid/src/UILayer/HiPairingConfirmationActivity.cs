/*
 * Runs the confirmation step after pairing one ear. "Yes" stores the pairing address from the
 * arguments on the customer for that ear, sends default volume and sound values to the device, and
 * shows a completion dialog whose OK button marks pairing as done and reports to the host. "No"
 * hands the ear side, cluster and address back to the host as HIConnectionNotSuccessful.
 * HandleActionBar reads the customer id and ear side, and OnCreateView calls it before Initialize,
 * so both are set before any button handler runs. The host activity must implement
 * IFittingCommunication, because OnAttach casts to it unchecked.
 */
using System;
using Acoustic.Core.BusinessLayer.Configuration;
using Acoustic.Core.BusinessLayer.DeviceAccess;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Analytics;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.Utilities;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Utilities;

namespace Basic.Droid.UILayer
{
    public class HiPairingConfirmationActivity : BaseFragment
    {
        private IAcousticDeviceAccess _accousticDeviceAccess;
        private ApplicationUtils _applicationUtils;
        private Button _btnNo;
        private Button _btnYes;
        private ICustomerDataManager _customerDataManager;
        private string _customerId;
        private IFittingCommunication _dataPass;
        private EnumEarSide _earSide;
        /// <summary>
        /// Default sound value; it is sent through the mapper and also written to the stored sound
        /// comfort record.
        /// </summary>
        private readonly int _defaultSound = 8;
        /// <summary>
        /// Default volume value; like the sound default, it is both sent to the device and saved
        /// locally.
        /// </summary>
        private readonly int _defaultVol = 4;
        private PairingController _pairingController;
        private bool _singlePane;
        private TextView _txtMsg;
        private VolumeManager _volumeManager;
        private AcousticMapper _acousticMapper;
        /// <summary>
        /// Holds the signed byte read from the bundle; it is cast to byte when saved or sent,
        /// keeping the bit pattern in unchecked context, so -1 becomes 255.
        /// </summary>
        private sbyte PairingAddress { get; set; }

        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _pairingController = scope.Resolve<PairingController>();
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _volumeManager = scope.Resolve<VolumeManager>();
                _accousticDeviceAccess = scope.Resolve<IAcousticDeviceAccess>();
                _acousticMapper = scope.Resolve<AcousticMapper>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.hi_pairing_confirmation, container, false);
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

        public void HandleActionBar()
        {
            // Besides the title bar, this reads the customer id and ear side; a stored side other
            // than Right is treated as Left.
            _customerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";
            var earSide = Arguments.GetInt("EarSide", (int)EnumEarSide.Left);
            _earSide = earSide == (int)EnumEarSide.Right ? EnumEarSide.Right : EnumEarSide.Left;

            // The action bar icon matches the ear being paired.
            var id = _earSide == EnumEarSide.Right ? Resource.Drawable.rightEar : Resource.Drawable.leftEar;
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.txt_hi_actionbar), Resource.Drawable.icon_back,
                    id, false, null, true);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.txt_hi_actionbar), Resource.Drawable.icon_back,
                    id, true, null, true);
            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // Only Left and LeftDetail clicks go back; other buttons are ignored.
            if (actionBarButtonClicks != BaseFragmentActivity.ActionBarButtonClicks.Left &&
                actionBarButtonClicks != BaseFragmentActivity.ActionBarButtonClicks.LeftDetail)
                return;
            _dataPass.OnBackClick();
        }

        private void Initialize(View view)
        {
            // The address defaults to 0 when the argument is absent.
            PairingAddress = Arguments.GetByte("PairingAddress", 0);
            FindViewReferences(view);
            StyleViews();
            RegisterEventsToView();
            // In two-pane mode the buttons are resized by SetViewStyle.
            if (!_singlePane)
            {
                SetViewStyle setViewStyle = new SetViewStyle(Activity);
                setViewStyle.SetButtonWidth(_btnYes);
                setViewStyle.SetButtonWidth(_btnNo);
            }
        }

        private void FindViewReferences(View view)
        {
            _txtMsg = view.FindViewById<TextView>(Resource.Id.txtMsg);
            _btnYes = view.FindViewById<Button>(Resource.Id.btnYes);
            _btnNo = view.FindViewById<Button>(Resource.Id.btnNo);
        }

        private void StyleViews()
        {
            _txtMsg.Typeface = FontManager.Instance.Body;
            _btnYes.Typeface = FontManager.Instance.Body;
            _btnNo.Typeface = FontManager.Instance.Body;
            // StateListAnimator exists from Lollipop on; clearing it removes the raised press
            // animation on both buttons.
            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                _btnYes.StateListAnimator = null;
                _btnNo.StateListAnimator = null;
            }
            _btnYes.SetAllCaps(false);
            _btnNo.SetAllCaps(false);
        }

        private void RegisterEventsToView()
        {
            _btnYes.Click += (sender, args) =>
            {
                // A connected headset blocks the step, showing an alert and saving or sending
                // nothing.
                if (_applicationUtils.IsHeadsetConnected())
                {
                    CommonAlertDialog.Show(Activity, Resources.GetString(Resource.String.txt_hi_unplug_headphone),
                        Resources.GetString(Resource.String.txt_hi_plug_hearing_instrument));
                    return;
                }
                // With no customer id nothing is saved and no command is sent; with an id but no
                // stored customer, the command below is still sent.
                if (string.IsNullOrEmpty(_customerId)) return;
                Customer customer = _customerDataManager.GetCustomer(_customerId);
                if (customer != null)
                {
                    if (_earSide == EnumEarSide.Right)
                    {
                        customer.RightPairingAddress = (byte)PairingAddress;
                    }
                    else
                    {
                        customer.LeftPairingAddress = (byte)PairingAddress;
                    }
                    customer.LastPairingTimeStamp = _pairingController.DateTimeToString(DateTime.Now);
                    customer.LastPairedEarSide = _earSide;
                    _customerDataManager.SaveCustomer(customer, false);
                    // Both ears' addresses are passed, so the other ear's stored value is re-sent
                    // together with the one just set.
                    _accousticDeviceAccess.SaveAcousticPairingAddress(customer.RightPairingAddress, customer.LeftPairingAddress);
                }

                SendClusterCommandAndShowConfirmation((byte)PairingAddress);
            };

            _btnNo.Click += (sender, args) =>
            {
                var bundle = new Bundle();
                bundle.PutInt("EarSide", (int)_earSide);
                // ClusterCurrent is forwarded as given, defaulting to 0 when absent.
                bundle.PutInt("ClusterCurrent", Arguments.GetInt("ClusterCurrent"));
                bundle.PutByte("PairingAddress", PairingAddress);
                _dataPass.OnFittingClick(EnumFittingOverviewClick.HIConnectionNotSuccessful, true, bundle);
            };

        }

        /// <summary>
        /// A null result from ShowVolumeDialog means the flow goes ahead at once. Otherwise the
        /// method runs again when that dialog is dismissed, but only if the device volume is then
        /// in range, so dismissing it while out of range ends the flow.
        /// </summary>
        private void SendClusterCommandAndShowConfirmation(byte pairingAddress)
        {
            Dialog dialog = _volumeManager.ShowVolumeDialog(Activity);

            if (dialog == null)
            {
                // The cluster argument is 1-based and is converted to a 0-based index, so
                // ClusterCurrent 2 sends 1; when it is absent, Cluster_one minus one is used.
                _accousticDeviceAccess.SendBasicFittingCommand(_acousticMapper.VolumeMapper(_defaultVol),
                    _acousticMapper.SoundBalanceMapper(_defaultSound),
                    Arguments.GetInt("ClusterCurrent", (int)DeviceCluster.Cluster_one) - 1, _earSide);

                switch (_earSide)
                {
                    case EnumEarSide.Left:
                        // The tracking event receives the customer id together with its MD5 hash.
                        AppCenterTracker.LeftEarConfigured(_customerId, ApplicationUtils.MD5Hash(_customerId));
                        break;
                    case EnumEarSide.Right:
                        AppCenterTracker.RightEarConfigured(_customerId, ApplicationUtils.MD5Hash(_customerId));
                        break;
                }

                // The stored sound comfort is reset to the same defaults just sent, so saved
                // settings match the device.
                ResetSeekbar();

                // The confirmation dialog is built in code: a rounded background with a
                // secondary-colour border, an icon, a header and a message, a 1-pixel divider and
                // a full-width OK button.
                Dialog spinerDialog = new Dialog(Activity);
                spinerDialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                LinearLayout layoutOuter = new LinearLayout(Activity) { Orientation = Orientation.Vertical };
                GradientDrawable shape = new GradientDrawable();
                shape.SetCornerRadius(3f);
                shape.SetStroke(2, new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.secondaryColor)));
                shape.SetColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.backgroundColor)));
                layoutOuter.SetBackgroundDrawable(shape);

                ImageView icon = new ImageView(Activity);
                icon.SetPadding(10, 10, 10, 10);
                icon.SetImageResource(Resource.Drawable.connected);

                TextView tvHeader = new TextView(Activity)
                {
                    Text = GetString(Resource.String.txt_fitting_configuration_complete)
                };
                tvHeader.SetPadding(10, 10, 10, 10);
                tvHeader.Gravity = GravityFlags.Center;
                tvHeader.SetTextAppearance(Activity, Resource.Style.HeaderDialogBoxStyle);
                tvHeader.Typeface = FontManager.Instance.Body;

                TextView tvSub = new TextView(Activity)
                {
                    Text = GetString(Resource.String.txt_fitting_configuration_msg)
                };
                tvSub.SetPadding(10, 10, 10, 10);
                tvSub.Gravity = GravityFlags.Center;
                tvSub.SetTextAppearance(Activity, Resource.Style.HeaderDialogBoxStyle);
                tvSub.Typeface = FontManager.Instance.Body;

                View v1 = new View(Activity)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 1)
                };
                v1.SetBackgroundResource(Resource.Color.secondaryColor);

                Button btnOk = new Button(Activity)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                };
                btnOk.SetTextAppearance(Activity, Resource.Style.DialogBoxButtonStyle);
                btnOk.SetBackgroundResource(Resource.Drawable.btn_dialog_selector);
                btnOk.SetTextColor(ContextCompat.GetColorStateList(Activity, Resource.Drawable.primary_textcolor_selector));
                btnOk.Gravity = GravityFlags.Center;
                btnOk.Typeface = FontManager.Instance.Body;
                btnOk.Text = GetString(Resource.String.txt_ok);
                btnOk.Click += (object sender, EventArgs e) =>
                {
                    // The customer is saved and the host notified before the dialog is dismissed.
                    SaveCustomerAndNavigate();
                    spinerDialog.Dismiss();
                };

                layoutOuter.AddView(icon);
                layoutOuter.AddView(tvHeader);
                layoutOuter.AddView(tvSub);
                layoutOuter.AddView(v1);
                layoutOuter.AddView(btnOk);

                // Touches outside the dialog do not close it, so the OK button is the intended way
                // out.
                spinerDialog.SetCanceledOnTouchOutside(false);
                spinerDialog.SetContentView(layoutOuter);//Finally displaying spinerdialog.
                spinerDialog.Show();
                return;
            }

            dialog.SetOnDismissListener(new OnVolumeDismissListener(() =>
            {
                if (_volumeManager.IsDeviceVolumeInRange())
                {
                    SendClusterCommandAndShowConfirmation(pairingAddress);
                }
            }
            ));
        }

        /// <summary>
        /// Marks the paired ear as done and saves the customer. AfterCloseSession is set only when
        /// that same ear's fitting is already done. If the customer is not found, nothing is saved
        /// and the host is not notified.
        /// </summary>
        private void SaveCustomerAndNavigate()
        {
            Customer customer = _customerDataManager.GetCustomer(_customerId);
            if (customer != null)
            {
                if (_earSide == EnumEarSide.Right)
                {
                    customer.IsRightEarPairingDone = true;
                }
                else
                {
                    customer.IsLeftEarPairingDone = true;
                }

                var result = _customerDataManager.SaveCustomer(customer, false);

                var bundle = new Bundle();
                if (_earSide == EnumEarSide.Right)
                {
                    if (customer.IsRightEarFittingDone)
                    {
                        bundle.PutBoolean("AfterCloseSession", true);
                    }
                }
                else if (_earSide == EnumEarSide.Left && customer.IsLeftEarFittingDone)
                {
                    bundle.PutBoolean("AfterCloseSession", true);
                }

                _dataPass.OnFittingResult(EnumFittingOverviewClick.HIConnectionConfirmation, "", bundle);
            }
        }

        private void ResetSeekbar()
        {
            // An existing record for this customer and ear is reset in place, including all four
            // equalizer bands and the equalizer state.
            var result = _customerDataManager.GetSoundComfort(_customerId, _earSide);
            if (result != null)
            {
                result.Volume = _defaultVol;
                result.Sound = _defaultSound;
                result.EqualizerBand1 = 0;
                result.EqualizerBand2 = 0;
                result.EqualizerBand3 = 0;
                result.EqualizerBand4 = 0;
                result.EqualizerSupportStatus = EnumEqualizerState.UserNotActive;
            }
            else
            {
                // When no record exists, a new one is created with only the id, side, volume and
                // sound set.
                result = new SoundComfort
                {
                    CustomerId = _customerId,
                    EarSide = _earSide,
                    Volume = _defaultVol,
                    Sound = _defaultSound
                };
            }
            _customerDataManager.SaveSoundComfort(result);
        }
    }
}
