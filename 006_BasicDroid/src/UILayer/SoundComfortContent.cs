/*
 * Builds and drives the sound comfort panel for one ear. GetContentView inflates the layout,
 * resolves services from the Autofac container and runs Initialize, which styles the views, loads
 * the stored SoundComfort record into two seekbars and picks the sound profile image and equalizer
 * section. After that, button clicks and seekbar releases save the new values through the customer
 * data manager and send volume or sound balance commands to the device. Every send is blocked
 * while a headset is connected, and is held back until a volume dialog from VolumeManager is
 * dismissed. Navigation to other screens is delegated to the SoundComfortFragment found under the
 * "SpeechComfort" tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Acoustic.Core.BusinessLayer.DeviceAccess;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Autofac;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Utilities;
using Enum = System.Enum;
using Basic.Core.BusinessLayer;
using Basic.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Per-ear controller for the sound comfort layout. GetContentView must run before any other
    /// member, because every view, service and the context field are only set there.
    /// </summary>
    [Activity(Label = "SoundComfortContent")]
    public class SoundComfortContent
    {
        /// <summary>
        /// Seekbar position used when no stored record exists, on reset, and as the rollback value
        /// when a headset blocks a change.
        /// </summary>
        private readonly int _defaultSound = 8;
        /// <summary>
        /// Volume counterpart of _defaultSound, used in the same three cases.
        /// </summary>
        private readonly int _defaultVolume = 4;
        private IAcousticDeviceAccess _accousticDeviceAccess;
        private ApplicationUtils _applicationUtils;
        private AcousticMapper _acousticMapper;
        private TextView _btnEqualizerSettings;
        /// <summary>
        /// Cluster last shown by SetSoundProfile. It is passed on when the profile area is clicked
        /// and returned by GetSoundProfile.
        /// </summary>
        private EnumCluster _cluster;

        private Context _context;
        private ICustomerDataManager _customerDataManager;
        private string _customerId;
        /// <summary>
        /// Chooses the key of the saved cluster, the left or right drawables and colours, and the
        /// device side for every command.
        /// </summary>
        private EnumEarSide _earSide = EnumEarSide.Right;
        /// <summary>
        /// Kept so ShowHeadsetAlert can tell whether an alert is already on screen and avoid
        /// stacking a second one.
        /// </summary>
        private Dialog _headsetDialog;
        private IHiDataManager _hiDataManager;
        private ImageButton _imgBtnVolumeDecrease;
        private ImageButton _imgBtnVolumeIncrease;

        private ImageButton _imgBtnSharpDecrease;
        private ImageButton _imgBtnSharpIncrease;

        private ImageButton _imgBtnVolumeLow;
        private ImageButton _imgBtnVolumeHigh;
        
        private ImageButton _imgBtnSoundLow;
        private ImageButton _imgBtnSoundHigh;
        private ImageView _imgSoundProfile;
        private TextView _layoutEqualizer;
        private IHiBrandNameConverter _hiBrandNameConverter;
        private IConfigurationManager _configurationManager;

        /// <summary>
        /// Written by IsFunAndFastDevices from the application instance. It decides whether the
        /// extra sound rows are hidden as well.
        /// </summary>
        private bool _singlePane;
        private LinearLayout _layoutSound2;
        private LinearLayout _layoutSound1;
        private LinearLayout _layoutSound;
        private FrameLayout _layoutEqualizerMain;
        private FrameLayout _layoutSoundProfile;
        /// <summary>
        /// Fragment state bundle that holds the saved cluster name under "ClusterRight" or
        /// "ClusterLeft".
        /// </summary>
        private Bundle _savedFragmentInstance;
        /// <summary>
        /// Stored record for this customer and ear. It can be null until SaveSoundComfort creates
        /// one, and it is shared by the save, reset and equalizer logic.
        /// </summary>
        private SoundComfort _sComfort;
        private ScrollView _scrollViewSoundComfort;
        private SeekBar _seekbarVolume;
        private SeekBar _seekbarSound;
        /// <summary>
        /// Background task of the last reset send. ResetClicked awaits it.
        /// </summary>
        private Task _taskResetCommand;
        /// <summary>
        /// Last volume position that was actually sent. If the volume dialog is dismissed while the
        /// device volume is out of range, the seekbar falls back to this value.
        /// </summary>
        private int _volumeProgress = 4;
        /// <summary>
        /// Sound counterpart of _volumeProgress, restored the same way by SendSoundBalanceCommand.
        /// </summary>
        private int _soundProgress = 8;

        private TextView _txtComfortProfile;
        private TextView _txtHeadLine;
        private TextView _txtSharpL;
        private TextView _txtSharpR;
        private TextView _btnTestOk;
        private TextView _btnReset;
        private TextView _txtVolume;
        private TextView _txtSound;
        private VolumeManager _volumeManager;

        /// <summary>
        /// Fills the service fields from a short-lived Autofac scope. The scope is disposed when
        /// the block ends, but the resolved references stay in the fields for the life of this
        /// object.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (ILifetimeScope scope = Foundation.Core.BusinessLayer.Configuration.AutofacContainer
                .IoCContainer.BeginLifetimeScope())
            {
                _customerDataManager =
                    scope.Resolve<ICustomerDataManager>();
                _hiDataManager = scope.Resolve<IHiDataManager>();
                _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _volumeManager = scope.Resolve<VolumeManager>();
                _accousticDeviceAccess = scope.Resolve<IAcousticDeviceAccess>();
                _acousticMapper = scope.Resolve<AcousticMapper>();
            }
        }

        /// <summary>
        /// Entry point. It records the context, side and saved state, reads the customer id from
        /// the hosting activity's intent (empty string if absent), inflates the layout, resolves
        /// services and wires everything. It returns the ScrollView found inside the inflated
        /// layout. The context must be an Activity because of the cast.
        /// </summary>
        public ScrollView GetContentView(Context context, EnumEarSide side, Bundle savedFragmentInstance)
        {
            _context = context;
            _earSide = side;
            _customerId = ((Activity) _context).Intent.GetStringExtra("CustomerId") ?? "";
            _savedFragmentInstance = savedFragmentInstance;
            var inflater = (LayoutInflater) _context.GetSystemService(Context.LayoutInflaterService);
            var view = (ScrollView) inflater.Inflate(Resource.Layout.soundcomfort, null);
            // Services must be resolved before Initialize, because styling and data loading use
            // _applicationUtils and _customerDataManager.
            ResolveContainerObjects();
            Initialize(view);
            

            return _scrollViewSoundComfort;
        }

        /// <summary>
        /// Fixed setup order. The views are looked up first, because every later step reads the
        /// view fields.
        /// </summary>
        private void Initialize(ScrollView view)
        {
            FindViewReferences(view);
            StyleViews();
            UiManipulationsForTab();
            _btnEqualizerSettings.Clickable = true;
            // The maximum is set to 15 before SetDefaultSeekbar assigns stored values, so
            // positions up to 15 are kept. Both seekbars therefore range over 0 to 15.
            _seekbarVolume.Max = 15;
            _seekbarSound.Max = 15;
            SetDefaultSeekbar();
            RegisterEventsToView();
            // A missing bundle key becomes an empty string, which Enum.Parse rejects with an
            // exception, so the saved state must carry the cluster for this side. The parse
            // ignores case.
            string cluster = _earSide == EnumEarSide.Right
                ? _savedFragmentInstance.GetString("ClusterRight") ?? ""
                : _savedFragmentInstance.GetString("ClusterLeft") ?? "";
            var enumCluster = (EnumCluster) Enum.Parse(typeof(EnumCluster), cluster, true);
            SetSoundProfile(enumCluster);

            FragmentTransactionManager fragmentTransactionManager = new FragmentTransactionManager(_context);
            Android.Support.V4.App.Fragment speechComfortFragment =
                fragmentTransactionManager.GetCurrentFragment(EnumFittingOverviewClick.SpeechComfort.ToString());
            // The hosting fragment, if present, keeps the cluster as it was on entry. Nothing
            // happens when the tag resolves to another fragment type.
            if (speechComfortFragment is SoundComfortFragment)
            {
                ((SoundComfortFragment) speechComfortFragment).StoreUnchangedCluster(enumCluster);
            }

            // The equalizer section is only configured for devices outside categories 1 and 2. For
            // those categories IsFunAndFastDevices has already reshaped the layout.
            if (!IsFunAndFastDevices())
            {
                SetEqualizer();
            }
        }

        /// <summary>
        /// Besides answering, this has side effects. It sets _singlePane, and for hearing
        /// instruments of category 1 or 2 it hides the sound controls, widens the profile area and
        /// swaps the headline. If no HiData matches the recommended instrument name, it returns
        /// false and changes no views.
        /// </summary>
        private bool IsFunAndFastDevices()
        {
            _singlePane = MFApplication.AppInstance.SinglePane;
            Customer customer = _customerDataManager.GetCustomer(_customerId);
            Recommendation recommendation = _customerDataManager.GetRecommendation(customer.CustomerId, _earSide);
            HiData hiData = _hiDataManager.GetHiDataByName(recommendation.HiName);
            if (hiData != null)
            {
                if (hiData.Category.Equals(1) || hiData.Category.Equals(2))
                {
                    _txtSound.Visibility = ViewStates.Gone;
                    _layoutSound.Visibility = ViewStates.Gone;
                    // The extra sound rows are hidden only in the single-pane layout.
                    if (_singlePane)
                    {
                        _layoutSound1.Visibility = ViewStates.Gone;
                        _layoutSound2.Visibility = ViewStates.Gone;
                    }

                    // With the sound column gone, the profile frame is given the full width
                    // (MatchParent) and only the height it needs.
                    _layoutSoundProfile.LayoutParameters =
                        new LinearLayout.LayoutParams(
                            ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                    _txtHeadLine.Text = _context.GetString(Resource.String.soundcomfort_Feet_Text);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Encodes each seekbar as minimum, progress and maximum joined by underscores. For
        /// example, volume progress 4 with max 15 gives "0_4_15". It is called after each change so
        /// the description matches the bar.
        /// </summary>
        private void SetContentDiscription()
        {
            _seekbarSound.ContentDescription = "0_" + _seekbarSound.Progress + "_" +
                                               _seekbarSound.Max;
            _seekbarVolume.ContentDescription = "0_" + _seekbarVolume.Progress + "_" +
                                                _seekbarVolume.Max;
        }

        /// <summary>
        /// Shows one of three equalizer layouts. Without a stored record, the container and
        /// settings button are shown and the profile image and equalizer text are hidden.
        /// </summary>
        private void SetEqualizer()
        {
            if (_sComfort == null)
            {
                _layoutEqualizerMain.Visibility = ViewStates.Visible;
                _imgSoundProfile.Visibility = ViewStates.Gone;
                _layoutEqualizer.Visibility = ViewStates.Gone;
                _btnEqualizerSettings.Visibility = ViewStates.Visible;
                return;
            }
            Customer customer = _customerDataManager.GetCustomer(_customerId);
            Recommendation recommendation = _customerDataManager.GetRecommendation(customer.CustomerId, _earSide);
            // For instruments that support four bands, the state is forced to On in memory. It is
            // only persisted if a later SaveSoundComfort runs.
            if (_hiDataManager.GetDeviceSupportForFourBand(recommendation.HiName))
            {
                _sComfort.EqualizerSupportStatus = EnumEqualizerState.On;
            }
            switch (_sComfort.EqualizerSupportStatus)
            {
                // None shows the settings button to start the four-band test, Off hides the whole
                // section, and On shows the equalizer entry instead of the button.
                case EnumEqualizerState.None:
                    _layoutEqualizerMain.Visibility = ViewStates.Visible;
                    _layoutEqualizer.Visibility = ViewStates.Gone;
                    _btnEqualizerSettings.Visibility = ViewStates.Visible;
                    break;
                case EnumEqualizerState.Off:
                    _layoutEqualizerMain.Visibility = ViewStates.Gone;
                    break;
                case EnumEqualizerState.On:
                    _layoutEqualizerMain.Visibility = ViewStates.Visible;
                    _layoutEqualizer.Visibility = ViewStates.Visible;
                    _btnEqualizerSettings.Visibility = ViewStates.Gone;
                    break;
            }
        }

        /// <summary>
        /// Loads the stored record and puts its values on the seekbars, or the defaults 4 and 8
        /// when there is none. It then saves immediately, so a record exists for this customer and
        /// ear after the first opening.
        /// </summary>
        private void SetDefaultSeekbar()
        {
            _sComfort = _customerDataManager.GetSoundComfort(_customerId, _earSide);
            FragmentTransactionManager fragmentTransactionManager = new FragmentTransactionManager(_context);
            Android.Support.V4.App.Fragment speechComfortFragment =
                fragmentTransactionManager.GetCurrentFragment("SpeechComfort");
            // The fragment receives the record as loaded, before SaveSoundComfort writes the
            // seekbar values into it.
            if (speechComfortFragment is SoundComfortFragment)
            {
                ((SoundComfortFragment) speechComfortFragment).StoreUnchangedSoundcomfort(_sComfort);
            }
            if (_sComfort != null)
            {
                _seekbarVolume.Progress = _sComfort.Volume;
                _seekbarSound.Progress = _sComfort.Sound;
            }
            else
            {
                _seekbarVolume.Progress = _defaultVolume;
                _seekbarSound.Progress = _defaultSound;
            }
            SaveSoundComfort();

            SetContentDiscription();
        }

        /// <summary>
        /// Looks up every view this class touches by resource id. It must run before any other
        /// setup, since all later steps read these fields.
        /// </summary>
        private void FindViewReferences(View view)
        {
            _scrollViewSoundComfort = view.FindViewById<ScrollView>(Resource.Id.scrollViewSoundComfort);
            _txtHeadLine = view.FindViewById<TextView>(Resource.Id.txtHeadLine);

            //VOLUME AND SOUND
            _seekbarVolume = view.FindViewById<SeekBar>(Resource.Id.seekbar_volume);
            _seekbarSound = view.FindViewById<SeekBar>(Resource.Id.seekbar_sound);
            _imgBtnVolumeLow = view.FindViewById<ImageButton>(Resource.Id.img_btn_volume_low);
            _imgBtnVolumeHigh = view.FindViewById<ImageButton>(Resource.Id.img_btn_volume_high);
            _imgBtnSoundHigh = view.FindViewById<ImageButton>(Resource.Id.img_btn_sound_high);
            _imgBtnSoundLow = view.FindViewById<ImageButton>(Resource.Id.img_btn_sound_low);
            _txtSharpL = view.FindViewById<TextView>(Resource.Id.txtSharpL);
            _txtSharpR = view.FindViewById<TextView>(Resource.Id.txtSharpR);
            _txtVolume = view.FindViewById<TextView>(Resource.Id.txtVolume);
            _txtSound = view.FindViewById<TextView>(Resource.Id.txtSound);
            _imgBtnVolumeDecrease = view.FindViewById<ImageButton>(Resource.Id.imgBtnVolumeDecrease);
            _imgBtnVolumeIncrease = view.FindViewById<ImageButton>(Resource.Id.imgBtnVolumeIncrease);
            _imgBtnSharpDecrease = view.FindViewById<ImageButton>(Resource.Id.imgBtnSharpDecrease);
            _imgBtnSharpIncrease = view.FindViewById<ImageButton>(Resource.Id.imgBtnSharpIncrease);

            _btnTestOk = view.FindViewById<TextView>(Resource.Id.btnTestOk);
            _btnReset = view.FindViewById<TextView>(Resource.Id.btnReset);

            _imgSoundProfile = view.FindViewById<ImageView>(Resource.Id.img_sound_profile);
            _layoutSoundProfile = view.FindViewById<FrameLayout>(Resource.Id.layoutSoundProfile);
            _txtComfortProfile = view.FindViewById<TextView>(Resource.Id.txtComfortProfile);

            _layoutEqualizerMain = view.FindViewById<FrameLayout>(Resource.Id.layoutEqualizer);
            _layoutEqualizer = view.FindViewById<TextView>(Resource.Id.txtEqualizer);
            _btnEqualizerSettings = view.FindViewById<TextView>(Resource.Id.btnEqualizerSettings);

            _layoutSound = view.FindViewById<LinearLayout>(Resource.Id.layoutSound);
            _layoutSound1 = view.FindViewById<LinearLayout>(Resource.Id.layoutSoundContent1);
            _layoutSound2 = view.FindViewById<LinearLayout>(Resource.Id.layoutSoundContent2);
        }

        /// <summary>
        /// Applies the body font and the left or right variant of each drawable. The sharp buttons
        /// reuse the volume increase and decrease images, and the low/high buttons of both rows
        /// share the sound balance images.
        /// </summary>
        private void StyleViews()
        {
            _txtComfortProfile.Typeface = FontManager.Instance.Body;
            _txtHeadLine.Typeface = FontManager.Instance.Body;
            _txtVolume.Typeface = FontManager.Instance.Body;
            _txtSound.Typeface = FontManager.Instance.Body;
            _txtSharpL.Typeface = FontManager.Instance.Body;
            _txtSharpR.Typeface = FontManager.Instance.Body;
            _btnTestOk.Typeface = FontManager.Instance.Body;
            _btnReset.Typeface = FontManager.Instance.Body;
            _btnEqualizerSettings.Typeface = FontManager.Instance.Body;

            // The progress drawable is picked per ear so the bar colour matches the side.
            _seekbarVolume.ProgressDrawable = _earSide == EnumEarSide.Right
                ? ContextCompat.GetDrawable(_context, Resource.Drawable.rightseekbar)
                : ContextCompat.GetDrawable(_context, Resource.Drawable.leftseekbar);
            _seekbarSound.ProgressDrawable = _earSide == EnumEarSide.Right
                ? ContextCompat.GetDrawable(_context, Resource.Drawable.rightseekbar)
                : ContextCompat.GetDrawable(_context, Resource.Drawable.leftseekbar);
            
            _seekbarVolume.SetThumb(
                ContextCompat.GetDrawable(_context, Resource.Drawable.oval_white_border));
            _seekbarSound.SetThumb(
                ContextCompat.GetDrawable(_context, Resource.Drawable.oval_white_border));

            _imgBtnVolumeIncrease.SetImageDrawable(_earSide == EnumEarSide.Right
                ? _applicationUtils.GetPressedDrawable(Resource.Drawable.btn_volumerightincrease,
                    Resource.Drawable.btn_volumerightincrease_selected)
                : _applicationUtils.GetPressedDrawable(Resource.Drawable.btn_volumeleftincrease,
                    Resource.Drawable.btn_volumeleftincrease_selected));
            _imgBtnVolumeDecrease.SetImageDrawable(_earSide == EnumEarSide.Right
                ? _applicationUtils.GetPressedDrawable(Resource.Drawable.btn_volumerightdecrease,
                    Resource.Drawable.btn_volumerightdecrease_selected)
                : _applicationUtils.GetPressedDrawable(Resource.Drawable.btn_volumeleftdecrease,
                    Resource.Drawable.btn_volumeleftdecrease_selected));

            _imgBtnSharpIncrease.SetImageDrawable(_earSide == EnumEarSide.Right
                ? _applicationUtils.GetPressedDrawable(Resource.Drawable.btn_volumerightincrease,
                    Resource.Drawable.btn_volumerightincrease_selected)
                : _applicationUtils.GetPressedDrawable(Resource.Drawable.btn_volumeleftincrease,
                    Resource.Drawable.btn_volumeleftincrease_selected));
            _imgBtnSharpDecrease.SetImageDrawable(_earSide == EnumEarSide.Right
                ? _applicationUtils.GetPressedDrawable(Resource.Drawable.btn_volumerightdecrease,
                    Resource.Drawable.btn_volumerightdecrease_selected)
                : _applicationUtils.GetPressedDrawable(Resource.Drawable.btn_volumeleftdecrease,
                    Resource.Drawable.btn_volumeleftdecrease_selected));

            _imgBtnVolumeHigh.SetImageDrawable(_earSide == EnumEarSide.Right
                ? _applicationUtils.GetPressedDrawable(Resource.Drawable.btn_soundbalancerightup,
                    Resource.Drawable.btn_soundbalancerightup_selected)
                : _applicationUtils.GetPressedDrawable(Resource.Drawable.btn_soundbalanceleftup,
                    Resource.Drawable.btn_soundbalanceleftup_selected));
            _imgBtnVolumeLow.SetImageDrawable(_earSide == EnumEarSide.Right
                ? _applicationUtils.GetPressedDrawable(Resource.Drawable.btn_soundbalancerightdown,
                    Resource.Drawable.btn_soundbalancerightdown_selected)
                : _applicationUtils.GetPressedDrawable(Resource.Drawable.btn_soundbalanceleftdown,
                    Resource.Drawable.btn_soundbalanceleftdown_selected));

            _imgBtnSoundHigh.SetImageDrawable(_earSide == EnumEarSide.Right
                ? _applicationUtils.GetPressedDrawable(Resource.Drawable.btn_soundbalancerightup,
                    Resource.Drawable.btn_soundbalancerightup_selected)
                : _applicationUtils.GetPressedDrawable(Resource.Drawable.btn_soundbalanceleftup,
                    Resource.Drawable.btn_soundbalanceleftup_selected));
            _imgBtnSoundLow.SetImageDrawable(_earSide == EnumEarSide.Right
                ? _applicationUtils.GetPressedDrawable(Resource.Drawable.btn_soundbalancerightdown,
                    Resource.Drawable.btn_soundbalancerightdown_selected)
                : _applicationUtils.GetPressedDrawable(Resource.Drawable.btn_soundbalanceleftdown,
                    Resource.Drawable.btn_soundbalanceleftdown_selected));

            // StateListAnimator exists only from API 21 (Lollipop). Clearing it removes the
            // default press elevation animation from the three text buttons.
            if ((int) Build.VERSION.SdkInt >= Build.VERSION_CODES.Lollipop)
            {
                _btnTestOk.StateListAnimator = null;
                _btnReset.StateListAnimator = null;
                _btnEqualizerSettings.StateListAnimator = null;
            }

            // Keeps the button captions in the case used by the string resources instead of upper
            // case.
            _btnTestOk.SetAllCaps(false);
            _btnReset.SetAllCaps(false);
            _btnEqualizerSettings.SetAllCaps(false);
            // Delayed by 500 ms so layout has finished and _btnReset.Bottom holds its measured
            // position. Before layout it would be 0 and the scroll would do nothing.
            _scrollViewSoundComfort.PostDelayed(() =>
            {
                _scrollViewSoundComfort.ScrollTo(0, _btnReset.Bottom);
            },500);
        }

        /// <summary>
        /// Wires user input. The step buttons move a seekbar by 1, and SeekBar clamps the result to
        /// 0 to 15, so pressing increase at 15 resends 15. A dragged seekbar sends only when the
        /// touch is released, not on every intermediate value.
        /// </summary>
        private void RegisterEventsToView()
        {
            _imgBtnVolumeDecrease.Click += delegate
            {
                _seekbarVolume.Progress = _seekbarVolume.Progress - 1;
                SendVolumeCommand();
                SetContentDiscription();
            };
            _imgBtnVolumeIncrease.Click += delegate
            {
                _seekbarVolume.Progress = _seekbarVolume.Progress + 1;
                SendVolumeCommand();
                SetContentDiscription();
            };
            _imgBtnSharpDecrease.Click += delegate
            {
                _seekbarSound.Progress = _seekbarSound.Progress - 1;
                SendSoundBalanceCommand();
                SetContentDiscription();
            };
            _imgBtnSharpIncrease.Click += delegate
            {
                _seekbarSound.Progress = _seekbarSound.Progress + 1;
                SendSoundBalanceCommand();
                SetContentDiscription();
            };

            _seekbarVolume.StopTrackingTouch += delegate { SendVolumeCommand(); SetContentDiscription(); };
            _seekbarSound.StopTrackingTouch += delegate { SendSoundBalanceCommand(); SetContentDiscription(); };
            // Each navigation handler looks up the fragment by the "SpeechComfort" tag and does
            // nothing unless it is a SoundComfortFragment.
            _layoutSoundProfile.Click += delegate
            {
                FragmentTransactionManager fragmentTransactionManager = new FragmentTransactionManager(_context);
                Android.Support.V4.App.Fragment speechComfortFragment =
                    fragmentTransactionManager.GetCurrentFragment("SpeechComfort");
                if (speechComfortFragment is SoundComfortFragment)
                {
                    ((SoundComfortFragment) speechComfortFragment).NavigateToSoundProfile(_cluster);
                }
            };
            _btnTestOk.Click += delegate
            {
                FragmentTransactionManager fragmentTransactionManager = new FragmentTransactionManager(_context);
                Android.Support.V4.App.Fragment speechComfortFragment =
                    fragmentTransactionManager.GetCurrentFragment("SpeechComfort");
                if (speechComfortFragment is SoundComfortFragment)
                {
                    ((SoundComfortFragment) speechComfortFragment).NavigateToFeedback();
                }
            };
            // The returned task is not awaited, so the click handler returns before the reset send
            // finishes.
            _btnReset.Click += delegate { ResetClicked(); };
            // The equalizer entry opens extended settings in single-pane layouts and the four-band
            // equalizer directly in two-pane layouts.
            _layoutEqualizer.Click += delegate
            {
                FragmentTransactionManager fragmentTransactionManager = new FragmentTransactionManager(_context);
                Android.Support.V4.App.Fragment speechComfortFragment =
                    fragmentTransactionManager.GetCurrentFragment("SpeechComfort");
                if (speechComfortFragment is SoundComfortFragment)
                {
                    if (((SoundComfortFragment) speechComfortFragment).IsSinglePane())
                    {
                        ((SoundComfortFragment) speechComfortFragment).NavigateToExtendedSettings();
                    }
                    else
                    {
                        ((SoundComfortFragment)speechComfortFragment).NavigateToFourBandEqualizer();
                    }
                }
            };
            // Shown only while the equalizer state is None (or no record exists), so it leads to
            // the four-band test.
            _btnEqualizerSettings.Click += delegate
            {
                FragmentTransactionManager fragmentTransactionManager = new FragmentTransactionManager(_context);
                Android.Support.V4.App.Fragment speechComfortFragment =
                    fragmentTransactionManager.GetCurrentFragment("SpeechComfort");
                if (speechComfortFragment is SoundComfortFragment)
                {
                    ((SoundComfortFragment)speechComfortFragment).NavigateToFourBandTest();
                }
            };
        }

        /// <summary>
        /// Restores the default volume and sound positions, zeroes the four equalizer bands and
        /// sends one combined reset to the device. clusterChange defaults to -1 when the reset
        /// comes from the button; a caller changing cluster passes its own value, which also keeps
        /// the equalizer state for devices without four-band support.
        /// </summary>
        public async Task ResetClicked(int clusterChange=-1)
        {
            // While a headset is connected, nothing is reset or sent; only the alert is shown.
            if (_applicationUtils.IsHeadsetConnected())
            {
                ShowHeadsetAlert();
                return;
            }
            // A non-null dialog means the device volume must first be adjusted. The reset is then
            // retried from the dismiss listener, and only if the volume is in range by then.
            var volumeDialog = _volumeManager.ShowVolumeDialog(_context);
            if (volumeDialog == null)
            {
                _seekbarVolume.Progress = _defaultVolume;
                _seekbarSound.Progress = _defaultSound;
                _sComfort.EqualizerBand1 = 0;
                _sComfort.EqualizerBand2 = 0;
                _sComfort.EqualizerBand3 = 0;
                _sComfort.EqualizerBand4 = 0;
                // Stays null unless the equalizer state is On. In that case the reset carries no
                // band gains.
                IDictionary<EnumFourBandEqualizer, int> bandCommands = null;
                Customer customer = _customerDataManager.GetCustomer(_customerId);
                Recommendation recommendation = _customerDataManager.GetRecommendation(customer.CustomerId, _earSide);
                // Four-band instruments keep their equalizer state and get zero gains only when it
                // is On.
                if (_hiDataManager.GetDeviceSupportForFourBand(recommendation.HiName))
                {
                    if (_sComfort.EqualizerSupportStatus == EnumEqualizerState.On)
                    {
                        bandCommands = new Dictionary<EnumFourBandEqualizer, int>();
                        bandCommands.Add(EnumFourBandEqualizer.Band1Gain, 0);
                        bandCommands.Add(EnumFourBandEqualizer.Band2Gain, 0);
                        bandCommands.Add(EnumFourBandEqualizer.Band3Gain, 0);
                        bandCommands.Add(EnumFourBandEqualizer.Band4Gain, 0);
                    }
                }
                else
                {
                    // Other instruments also get zero gains only when the state is On. Afterwards
                    // the state drops to None unless a cluster change was requested, so the
                    // settings button reappears.
                    switch (_sComfort.EqualizerSupportStatus)
                    {
                        case EnumEqualizerState.On:
                            if (_sComfort.EqualizerSupportStatus == EnumEqualizerState.On)
                            {
                                bandCommands = new Dictionary<EnumFourBandEqualizer, int>();
                                bandCommands.Add(EnumFourBandEqualizer.Band1Gain, 0);
                                bandCommands.Add(EnumFourBandEqualizer.Band2Gain, 0);
                                bandCommands.Add(EnumFourBandEqualizer.Band3Gain, 0);
                                bandCommands.Add(EnumFourBandEqualizer.Band4Gain, 0);
                            }
                            break;
                        case EnumEqualizerState.None:
                        case EnumEqualizerState.Off:
                            break;
                    }
                    if (clusterChange <= -1)
                    {
                        _sComfort.EqualizerSupportStatus = EnumEqualizerState.None;
                    }
                }

                // The defaults are saved and the equalizer view refreshed before the device
                // command, so the screen already shows the reset state while the send runs on a
                // thread-pool thread.
                SaveSoundComfort();
                SetEqualizer();
                _taskResetCommand = Task.Run(() =>
                {
                    SendResetCommands(bandCommands, clusterChange);
                });
                await _taskResetCommand;
            }
            else
            {
                volumeDialog.SetOnDismissListener(new OnVolumeDismissListener(() =>
                {
                    if (_volumeManager.IsDeviceVolumeInRange())
                    {
                        // The retry passes the same clusterChange so a cluster-triggered reset
                        // keeps its meaning.
                        ResetClicked(clusterChange);
                    }
                }));
            }
        }

        /// <summary>
        /// Maps the current seekbar positions to device values through AcousticMapper and sends one
        /// reset command for this ear. The cluster argument is clusterChange minus one, so the
        /// default -1 is sent as -2 and a value of 3 as 2.
        /// </summary>
        private void SendResetCommands(IDictionary<EnumFourBandEqualizer, int> bandCommands, int clusterChange=-1)
        {
            _volumeProgress = _seekbarVolume.Progress;
            _soundProgress = _seekbarSound.Progress;
            _accousticDeviceAccess.SendBasicResetCommand(
                _acousticMapper.VolumeMapper(_volumeProgress), _acousticMapper.SoundBalanceMapper(_soundProgress), (clusterChange-1), bandCommands, _earSide);
        }

        /// <summary>
        /// Writes both seekbar positions into the record and persists it. If there is no record
        /// yet, a new one is created for the intent's customer id and this ear, so later calls
        /// update the same object.
        /// </summary>
        private void SaveSoundComfort()
        {
            if (_sComfort == null)
            {
                _sComfort = new SoundComfort();
                string customerId = ((Activity) _context).Intent.GetStringExtra("CustomerId") ?? "";
                _sComfort.CustomerId = customerId;
                _sComfort.EarSide = _earSide;
            }
            _sComfort.Volume = _seekbarVolume.Progress;
            _sComfort.Sound = _seekbarSound.Progress;
            SetContentDiscription();
            _customerDataManager.SaveSoundComfort(_sComfort);
        }

        /// <summary>
        /// Sends the volume seekbar value to the device. With a headset connected, the bar snaps
        /// back to the stored volume (or 4) and nothing is saved or sent. If a volume dialog
        /// appears, the send is retried when it closes with the device volume in range; otherwise
        /// the bar returns to the last sent value and that value is saved.
        /// </summary>
        private void SendVolumeCommand()
        {
            if (_applicationUtils.IsHeadsetConnected())
            {
                _seekbarVolume.Progress = _sComfort != null ? _sComfort.Volume : _defaultVolume;
                ShowHeadsetAlert();
                SetContentDiscription();
                return;
            }
            var volumeDialog = _volumeManager.ShowVolumeDialog(_context);
            if (volumeDialog == null)
            {
                // The value is recorded as last sent before saving, so a later cancelled dialog
                // rolls back to it.
                _volumeProgress = _seekbarVolume.Progress;
                SaveSoundComfort();
                _accousticDeviceAccess.SendVolumeCommand(_acousticMapper.VolumeMapper(_seekbarVolume.Progress), _earSide);
            }
            else
            {
                volumeDialog.SetOnDismissListener(new OnVolumeDismissListener(() =>
                {
                    if (_volumeManager.IsDeviceVolumeInRange())
                    {
                        // The retry repeats the headset and volume checks, so another dialog can
                        // appear before the command goes out.
                        SendVolumeCommand();
                    }
                    else
                    {
                        _seekbarVolume.Progress = _volumeProgress;
                        SaveSoundComfort();
                    }
                }));
            }
            SetContentDiscription();
        }

        /// <summary>
        /// Sound balance counterpart of SendVolumeCommand, with the same headset rollback, dialog
        /// retry and restore steps, using _soundProgress and the default 8.
        /// </summary>
        private void SendSoundBalanceCommand()
        {
            if (_applicationUtils.IsHeadsetConnected())
            {
                _seekbarSound.Progress = _sComfort != null ? _sComfort.Sound : _defaultSound;
                ShowHeadsetAlert();
                SetContentDiscription();
                return;
            }
            var volumeDialog = _volumeManager.ShowVolumeDialog(_context);
            if (volumeDialog == null)
            {
                _soundProgress = _seekbarSound.Progress;
                SaveSoundComfort();
                _accousticDeviceAccess.SendSoundBalanceCommand(_acousticMapper.SoundBalanceMapper(_seekbarSound.Progress), _earSide);
            }
            else
            {
                volumeDialog.SetOnDismissListener(new OnVolumeDismissListener(() =>
                {
                    if (_volumeManager.IsDeviceVolumeInRange())
                    {
                        SendSoundBalanceCommand();
                    }
                    else
                    {
                        _seekbarSound.Progress = _soundProgress;
                        SaveSoundComfort();
                    }
                }));
            }
            SetContentDiscription();
        }

        /// <summary>
        /// Shows the profile image, label and colour for a cluster and remembers it in _cluster.
        /// The drawable is found by reflection on Resource.Drawable, so the built name must match
        /// an existing field; otherwise GetField returns null and the cast fails.
        /// </summary>
        public void SetSoundProfile(EnumCluster cluster)
        {
            _cluster = cluster;
            string side = _earSide == EnumEarSide.Right ? "R" : "L";
            // Every "P" in the cluster name is replaced by R or L for the ear side. For example, a
            // name "P2" on the right ear resolves to Icon_Recommendation_Cluster_R2.
            string imgSource = "Icon_Recommendation_Cluster_" + cluster.ToString().Replace("P", side);
            int drawableResource =
                (int) typeof(Resource.Drawable).GetField(imgSource).GetValue(null);
            _imgSoundProfile.SetImageResource(drawableResource);
            _txtComfortProfile.SetTextColor(_earSide == EnumEarSide.Right
                ? new Color(ContextCompat.GetColor(_context,
                    Resource.Color.swan))
                : new Color(ContextCompat.GetColor(_context,
                    Resource.Color.charade)));
            _txtComfortProfile.Text = cluster.ToString();
            // Joins side, cluster and a string resource with underscores. For the right ear and
            // cluster P2 it starts with "Right_P2_".
            _txtComfortProfile.ContentDescription = _earSide + "_" + cluster + "_" +
                                                    _context.GetString(Resource.String.shortcuts_Tiptest_Text);
        }

        /// <summary>
        /// Shows a one-button alert telling the user a headset is connected. Returns at once if the
        /// previous alert is still showing.
        /// </summary>
        private void ShowHeadsetAlert(EnumCluster cluster = EnumCluster.None)
        {
            if (_headsetDialog != null && _headsetDialog.IsShowing)
            {
                return;
            }
            Button[] btnArray = new Button[1];
            _headsetDialog = CommonAlertDialog.ShowAlert(this._context, _context.Resources.GetString(Resource.String.et_headset_title),
                _context.Resources.GetString(Resource.String.et_headset_message),
                new[] {_context.Resources.GetString(Resource.String.headphonedetected_Back_Caption)}, btnArray);
            // The button array is checked before wiring, and the click only dismisses the alert.
            if (btnArray[0] != null)
            {
                btnArray[0].Click += delegate(object sender, EventArgs args) { _headsetDialog.Dismiss(); };
            }
        }

        /// <summary>
        /// Returns the cluster last passed to SetSoundProfile, read by the hosting fragment.
        /// </summary>
        internal EnumCluster GetSoundProfile()
        {
            return _cluster;
        }

        /// <summary>
        /// Reloads the stored record and redraws the equalizer section. Only the volume seekbar is
        /// updated from it. The record must exist, since its fields are read without a null check.
        /// </summary>
        internal void RefreshSoundComfort()
        {
            _sComfort = _customerDataManager.GetSoundComfort(_customerId, _earSide);
            _seekbarVolume.Progress = _sComfort.Volume;
            SetEqualizer();
            SetContentDiscription();
        }

        /// <summary>
        /// In two-pane layouts, asks the hosting fragment to resize the test and reset buttons.
        /// Single-pane layouts keep their sizes.
        /// </summary>
        private void UiManipulationsForTab()
        {
            FragmentTransactionManager fragmentTransactionManager = new FragmentTransactionManager(_context);
            Android.Support.V4.App.Fragment speechComfortFragment =
                fragmentTransactionManager.GetCurrentFragment(EnumFittingOverviewClick.SpeechComfort.ToString());
            if (speechComfortFragment is SoundComfortFragment)
            {
                if (!((SoundComfortFragment) speechComfortFragment).IsSinglePane())
                {
                    ((SoundComfortFragment) speechComfortFragment).SetButtonSizeForTab(_btnTestOk);
                    ((SoundComfortFragment) speechComfortFragment).SetButtonSizeForTab(_btnReset);
                }
            }
        }
    }
}
