/*
 * A fragment that runs one frequency page of a pure-tone hearing test for one ear. OnCreateView
 * reads the ear side from Arguments, resolves the tone player and utilities from the Autofac
 * container, and then calls Initialize. Initialize looks up the views, colours them for the ear,
 * maps the page position to a frequency and a seekbar range, and wires the handlers. Each seekbar
 * step is 5 dB above a 20 dB floor, so dB = step * 5 + 20. Before any change plays a tone, it
 * checks for a Bluetooth A2DP route and, if one is on, asks the host activity to show an alert.
 * _progress holds the current level in dB; at 90 dB a heard/unheard toggle appears that switches
 * the level between 90 and 95.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Droid.ApplicationLayer.PureTone;
using Basic.Droid.ApplicationLayer.Utilities;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;
using MobileFitting.Droid.Views.Audiogram;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Pure tone test sekanst!!!!!!
    /// </summary>
    /// <seealso cref="BaseFragment" />
    public class PureToneTestFragment : BaseFragment
    {
        #region DB values

        /// <summary>
        /// Maximum heared DB value.
        /// </summary>
        private readonly int _maxHeardDb = 90;

        /// <summary>
        /// The 5 step of DBs.
        /// </summary>
        private readonly int _step5 = 5;

        /// <summary>
        /// The unheard db.
        /// </summary>
        private readonly int _unHeardDb = 95;

        #endregion

        #region Variables

        private ApplicationUtils      _applicationUtils;
        private AudioManager          _audioManager;
        private AudiogramCanvasView   _canvasView;
        /// <summary>
        /// Only a default; OnCreateView always overwrites it from the "EarSide" argument.
        /// </summary>
        private EnumEarSide           _earSide = EnumEarSide.Right;
        private IPureToneCommunication _dataPass;

        private ViewFlipper       _flipperFreq;
        /// <summary>
        /// Frequency in Hz. It is set only for positions 0 to 3 and stays 0 otherwise;
        /// FrequencyConverter then falls back to 500 Hz.
        /// </summary>
        private int               _freq;
        private ImageButton       _imgBtnIncrease;
        private ImageButton       _imgBtnDecrease;
        private ImageButton       _imgSkip;
        /// <summary>
        /// Level in dB, not a seekbar step: step 4 gives 4 * 5 + 20 = 40 dB. The value 95 marks
        /// "unheard" and is reached only through the toggle.
        /// </summary>
        private int               _progress;
        private bool              _progressInitiated;
        private PureTonePlayer    _pureTonePlayer;
        private VerticalSeekBar   _seekbar;
        /// <summary>
        /// In two-pane mode SetCanvas narrows the grid by a sixth of the parent width.
        /// </summary>
        private bool              _singlePane;
        private TextView          _txtFreqWithBg;
        private TextView          _txtFreqWithoutBg;
        private TextView          _imgHeardUnHeard;

        /// <summary>
        /// The resolved objects stay in fields after the lifetime scope is disposed. This must run
        /// before Initialize, because StyleViews uses _applicationUtils and the handlers use
        /// _pureTonePlayer.
        /// </summary>
        public void ResolveContainerObjects()
        {
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _pureTonePlayer      = scope.Resolve<PureTonePlayer>();
                _applicationUtils    = scope.Resolve<ApplicationUtils>();
            }
        }

        #endregion

        #region Pure Tone fragment methods

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.new_puretone_main, container, false);

            // A missing argument defaults to Left, and any value other than the Right constant
            // also maps to Left.
            int side = Arguments.GetInt("EarSide", (int)EnumEarSide.Left);

            _earSide = side == (int)EnumEarSide.Right ? EnumEarSide.Right : EnumEarSide.Left;

            // The order matters here, since Initialize needs the resolved services.
            ResolveContainerObjects();
            Initialize(view);
            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The hosting activity must implement IPureToneCommunication, or this cast throws
            // InvalidCastException. Skip, navigation and the Bluetooth alert all go through it.
            _dataPass = (IPureToneCommunication)Activity;
        }

        /// <summary>
        /// Initializes the PureTone seekbar for the frequency of this page.
        /// <para>Initializes the AudioManger instance to get access to the phone's 
        /// hardware, so a connected bluetooth headset can be detected.</para>
        /// </summary>
        /// <param name="view">The view.</param>
        private void Initialize(View view)
        {
            // ShowBluetoothHeadsetConnected reads this later to see whether audio is routed to a
            // Bluetooth device.
            _audioManager = (AudioManager)Activity.GetSystemService(Context.AudioService);

            _singlePane = MFApplication.AppInstance.SinglePane;

            // The view fields must be found before styling and before the switch below touches
            // _imgSkip.
            FindViewReferences(view);
            StyleViews();

            // The page index picks the frequency. Only position 0 makes the skip button visible
            // here; other pages leave the visibility the layout gives it.
            int position = Arguments.GetInt("position", 0);

            string frequency = "";
            switch (position)
            {
                case 0:
                    _imgSkip.Visibility = ViewStates.Visible;
                    _freq               = 500;
                    frequency           = "500 Hz";
                    break;
                case 1:
                    _freq = 1000;
                    frequency = "1 kHz";
                    break;
                case 2:
                    _freq = 2000;
                    frequency = "2 kHz";
                    break;
                case 3:
                    _freq = 4000;
                    frequency = "4 kHz";
                    break;
            }

            // The position also indexes the per-frequency maximum table. Removing the 20 dB floor
            // and dividing by 5 gives the step count. For a maximum of 90 dB, Max = (90 - 20) / 5
            // = 14, and step 14 maps back to 90 dB.
            _seekbar.Max = (int)(PuretoneFreqMaxDbValues.AndroidValues[position] - 20 /*From DB*/) / _step5;

            // used so that progress is only set once in beginning of pure tone test and not again after orientation change
            if (_progressInitiated == false)
            {
                // Defaults to 20 dB, which is step 0. For a level of 45 dB, (45 - 20) / 5 = 5.
                _progress = Arguments.GetInt("progress", 20);
                _seekbar.Progress = (_progress - 20) / _step5;
                _progressInitiated = true;
            }

            // heard unheard handling
            if (_progress >= _maxHeardDb)
            {
                // At 90 dB or above (90, or 95 when unheard), the toggle is shown and
                // SetImageUnheard picks the matching icon.
                _imgHeardUnHeard.Visibility = ViewStates.Visible;
                SetImageUnheard(_progress);
            }
            else
                _imgHeardUnHeard.Visibility = ViewStates.Invisible;

            _txtFreqWithBg.Text    = frequency;
            _txtFreqWithoutBg.Text = frequency;

            // get height of parent in order to be able to draw the y axis
            _seekbar.Post(() => { SetCanvas(); }); // workaround because parameters are fixed in onCreateView

            // Handlers are added with anonymous delegates on the freshly inflated views, so they
            // cannot be removed individually.
            RegisterEventsToView();
        }

        private void FindViewReferences(View view)
        {
            _imgSkip          = view.FindViewById<ImageButton>(Resource.Id.img_btn_skip);
            _canvasView       = view.FindViewById<AudiogramCanvasView>(Resource.Id.puretone_testing_grid_canvasview);
            _seekbar          = view.FindViewById<VerticalSeekBar>(Resource.Id.puretone_testing_seekbar);
            _flipperFreq      = view.FindViewById<ViewFlipper>(Resource.Id.puretone_testing_flipper_freq);
            _txtFreqWithBg    = view.FindViewById<TextView>(Resource.Id.txt_freq_withbg);
            _txtFreqWithoutBg = view.FindViewById<TextView>(Resource.Id.txt_freq_withoutbg);
            _imgBtnIncrease   = view.FindViewById<ImageButton>(Resource.Id.img_btn_increase);
            _imgBtnDecrease   = view.FindViewById<ImageButton>(Resource.Id.img_btn_decrease);
            _imgHeardUnHeard  = view.FindViewById<TextView>(Resource.Id.img_heard_unheard);
        }

        private void StyleViews()
        {
            // Frequency view section
            var sideColor = _earSide == EnumEarSide.Right ? 
                new Color(ContextCompat.GetColor(Activity, Resource.Color.new_right_channel)) :
                new Color(ContextCompat.GetColor(Activity, Resource.Color.new_left_channel));

            // BG of frequency view with border to show where "ear end" is on progress bar
            var borderShape = new GradientDrawable();
            // The 1-pixel stroke in the ear colour outlines the frequency label; the transparent
            // fill keeps the background visible.
            borderShape.SetStroke(1, sideColor);
            borderShape.SetColor(Color.Transparent);
            _flipperFreq.SetBackgroundDrawable(borderShape);

            _txtFreqWithBg.Typeface    = ApplicationLayer.Managers.FontManager.Instance.Body;
            _txtFreqWithoutBg.Typeface = ApplicationLayer.Managers.FontManager.Instance.Body;

            // The two labels get opposite treatments (ear-coloured text versus an ear-coloured
            // fill) so the flipper can alternate between them.
            _txtFreqWithoutBg.SetTextColor(sideColor);

            _txtFreqWithBg.SetBackgroundColor(sideColor);

            // activate animations
            _flipperFreq.SetInAnimation(Activity, Android.Resource.Animation.FadeIn);
            _flipperFreq.SetOutAnimation(Activity, Android.Resource.Animation.FadeOut);

            // Seekbar view section
            _seekbar.Angle            = -90;
            _seekbar.HorizontalScroll = false;
            // Separate progress drawables colour the filled part of the track for each ear.
            _seekbar.ProgressDrawable = _earSide == EnumEarSide.Right
                                           ? ContextCompat.GetDrawable(Activity, Resource.Drawable.right_seekbar_progress_drawable)
                                           : ContextCompat.GetDrawable(Activity, Resource.Drawable.left_seekbar_progress_drawable);

            var thumbImg = _earSide == EnumEarSide.Right
                               ? ContextCompat.GetDrawable(Activity, Resource.Drawable.new_right_thumb)
                               : ContextCompat.GetDrawable(Activity, Resource.Drawable.new_left_thumb);

            // Explicit bounds are needed before SetThumb, because SetCanvas later reads
            // Thumb.Bounds to align the grid with the thumb centre.
            thumbImg.SetBounds(0, 0, thumbImg.IntrinsicWidth, thumbImg.IntrinsicHeight);
            thumbImg.Alpha = 255;
            _seekbar.SetThumb(thumbImg);

            // Button styling section
            _imgBtnIncrease.SetImageDrawable(_earSide == EnumEarSide.Right ? _applicationUtils.GetPressedDrawable(Resource.Drawable.new_puretone_right_plus_disabled, Resource.Drawable.new_puretone_right_plus_pressed) : _applicationUtils.GetPressedDrawable(Resource.Drawable.new_puretone_left_plus_disabled, Resource.Drawable.new_puretone_left_plus_pressed));
            _imgBtnDecrease.SetImageDrawable(_earSide == EnumEarSide.Right ? _applicationUtils.GetPressedDrawable(Resource.Drawable.new_puretone_right_minus_disabled, Resource.Drawable.new_puretone_right_minus_pressed) : _applicationUtils.GetPressedDrawable(Resource.Drawable.new_puretone_left_minus_disabled, Resource.Drawable.new_puretone_left_minus_pressed));
            _imgHeardUnHeard.SetTextColor(_earSide == EnumEarSide.Right ? new Color(ContextCompat.GetColor(Activity, Resource.Color.right_channel)) : new Color(ContextCompat.GetColor(Activity, Resource.Color.left_channel)));
            // The skip icon is the same for both ears.
            _imgSkip.SetImageDrawable(_applicationUtils.GetPressedDrawable(Resource.Drawable.new_puretone_skip_disabled, Resource.Drawable.new_puretone_skip_pressed));
        }

        /// <summary>
        /// Registers the events for the specific views.
        /// </summary>
        private void RegisterEventsToView()
        {
            // Each press moves the seekbar one step (5 dB) and plays the new level. When Bluetooth
            // audio is on, neither happens and only the alert is shown.
            _imgBtnIncrease.Click += delegate
                                     {
                                         if (ShowBluetoothHeadsetConnected())
                                         {
                                             _seekbar.Progress = _seekbar.Progress + 1;
                                             CreateAndPlayPureTone();
                                         }
                                     };

            _imgBtnDecrease.Click += delegate
                                     {
                                         if (ShowBluetoothHeadsetConnected())
                                         {
                                             _seekbar.Progress = _seekbar.Progress - 1;
                                             CreateAndPlayPureTone();
                                         }
                                     };

            // When a drag ends under Bluetooth, the thumb snaps back to the last played level. For
            // example, 40 dB returns to step 4.
            _seekbar.StopTrackingTouch += delegate
                                          {
                                              if (ShowBluetoothHeadsetConnected())
                                                  CreateAndPlayPureTone();
                                              else
                                                  _seekbar.Progress = (_progress - 20) / _step5;
                                          };

            // Tapping the thumb replays the current level without moving it.
            _seekbar.ClickThumbTouch += delegate
                                        {
                                            if (ShowBluetoothHeadsetConnected())
                                                CreateAndPlayPureTone();
                                        };

            _imgHeardUnHeard.Click += delegate
                                        {
                                            // Swaps the level between 90 and 95 and updates the
                                            // icon. No tone is played and the seekbar stays where
                                            // it is.
                                            _progress = _progress == _unHeardDb ? _progress = _maxHeardDb : _progress = _unHeardDb;
                                            
                                            SetImageUnheard(_progress);
                                        };

            _imgSkip.Click += delegate
                              {
                                  // The host records the skip first, then the "ShowInst" argument
                                  // chooses between the instruction page and the next ear or
                                  // overview.
                                  _dataPass.SetIsSkippedState();

                                  var showInst = Arguments.GetBoolean("ShowInst", false);

                                  if (showInst)
                                      _dataPass.GoToInstrustion();
                                  else
                                      _dataPass.NavigateToNextEarOrOverview();
                              };
        }

        /// <summary>
        /// Sets the right or left heard not heard images.
        /// </summary>
        private void SetImageUnheard(int progress)
        {
            Drawable headPressed;

            // Levels below 95 get the heard icon, and 95 gets the unheard icon. The icon is drawn
            // above the TextView's text.
            if (progress < _unHeardDb)
            {
                headPressed = _earSide == EnumEarSide.Left ? _applicationUtils.GetPressedDrawable(Resource.Drawable.new_puretone_left_heard, Resource.Drawable.new_puretone_left_heard_pressed) : _applicationUtils.GetPressedDrawable(Resource.Drawable.new_puretone_right_heard, Resource.Drawable.new_puretone_right_heard_pressed);
                _imgHeardUnHeard.SetCompoundDrawablesWithIntrinsicBounds(null, headPressed, null, null);
            }
            else
            {
                headPressed = _earSide == EnumEarSide.Left ? _applicationUtils.GetPressedDrawable(Resource.Drawable.new_puretone_left_unheard, Resource.Drawable.new_puretone_left_unheard_pressed) : _applicationUtils.GetPressedDrawable(Resource.Drawable.new_puretone_right_unheard, Resource.Drawable.new_puretone_right_unheard_pressed);
                _imgHeardUnHeard.SetCompoundDrawablesWithIntrinsicBounds(null, headPressed, null, null);
            }
        }

        /// <summary>
        /// Create the pure tone based on user progress of the seekbar and then play it.
        /// <para>Freq from view is passed from Frequency.</para>
        /// </summary>
        private void CreateAndPlayPureTone()
        {
            // all 5 db;s but start from start db 20 based on device tests
            var progress = _seekbar.Progress * _step5 + 20;
            // This stores the dB level, not the step, for GetSeekbarProgress and
            // OnSaveInstanceState. Any level other than exactly 90 hides the toggle. Reaching 90
            // again shows the heard icon, because 90 < 95.
            _progress = progress;

            // heard not heard handling
            if (progress == _maxHeardDb)
            {
                _imgHeardUnHeard.Visibility = ViewStates.Visible;
                SetImageUnheard(progress);
            }
            else
                _imgHeardUnHeard.Visibility = ViewStates.Invisible;

            // play the tone
            _pureTonePlayer.AddPureTone(_earSide, FrequencyConverter(_freq), progress);
        }

        /// <summary>
        /// Sets the canvas view that draws the vertical indeicator based om canvas/seekbar location
        /// </summary>
        private void SetCanvas()
        {
            // The seekbar must sit directly in a RelativeLayout, or the as-cast gives null. This
            // runs through Post so that measured sizes exist.
            var parent = _seekbar.Parent as RelativeLayout;

            float leftMargin  = parent.Left + parent.PaddingLeft;
            float topMargin   = parent.Top + parent.PaddingTop + _seekbar.Thumb.Bounds.ExactCenterY();
            float bottomSpace = _seekbar.MeasuredHeight - _seekbar.ThumbOffset;
            // Pixels per seekbar step. With topMargin 40, bottomSpace 600 and Max 14, the result
            // is (600 - 40) / 14 = 40 px per step.
            float multiplyer  = (bottomSpace - topMargin) / _seekbar.Max;

            // In two-pane mode, a sixth of the parent width is added to the left start and removed
            // from the drawn width.
            var widthOffset = 0;

            if (!_singlePane)
                widthOffset = (parent.Width / 6);
            
            _canvasView.DrawGridOnCanvas(_earSide, leftMargin + widthOffset, topMargin, multiplyer, parent.Width - widthOffset, bottomSpace, true);

            // Invalidate makes the canvas redraw with the new grid parameters.
            _canvasView.Invalidate();
        }

        /// <summary>
        /// Resets the pure tone values of the compoents in this view.
        /// Called when going back from Puretone or marking a ear a not test.
        /// </summary>
        internal void ResetPureTone()
        {
            // Goes back to 20 dB, which is step 0, stops the tone task and hides the toggle.
            _progress = 20;
            _seekbar.Progress = 0;
            _pureTonePlayer.StopPureToneTask();
            _imgHeardUnHeard.Visibility = ViewStates.Invisible;
        }

        internal void PureToneOnStop()
        {
            // Marshalled to the UI thread so callers on other threads can use it. Stopping also
            // returns the flipper to its first child.
            Activity.RunOnUiThread(() =>
                                   {
                                       if (_flipperFreq.IsFlipping)
                                       {
                                           _flipperFreq.StopFlipping();
                                           _flipperFreq.DisplayedChild = 0;
                                       }
                                   });
        }

        internal void PureToneOnStart()
        {
            Activity.RunOnUiThread(() =>
                                   {
                                       // The guard stops a second start from advancing the flipper
                                       // again. ShowNext switches the label immediately, and
                                       // StartFlipping keeps it alternating with fades.
                                       if (!_flipperFreq.IsFlipping)
                                       {
                                           _flipperFreq.ShowNext();
                                           _flipperFreq.StartFlipping();
                                       }
                                   });
        }

        internal int GetSeekbarProgress()
        {
            // Returns dB, not the seekbar step, and may be 95 when marked unheard.
            return _progress;
        }

        internal bool ShowBluetoothHeadsetConnected()
        {
            // With A2DP on, the test is blocked: the host shows the Bluetooth alert and callers
            // get false.
            if (_audioManager.BluetoothA2dpOn)
            {
                _dataPass.ShowPureToneBreakAlert(Resource.String.bluetooth_alert_text, DialogTypes.Bluetooth);
                return false;
            }

            return true;
        }

        #endregion

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Saved under the same "progress" key that Initialize reads, though Initialize reads
            // it from Arguments rather than from a saved bundle.
            outState.PutInt("progress", _progress);
        }

        private EnumFrequency FrequencyConverter(int frequency)
        {
            // Any frequency other than 500, 1000, 2000 or 4000 Hz, including the unset 0, falls
            // back to Freq500.
            switch (frequency)
            {
                case 500:
                    return EnumFrequency.Freq500;
                case 1000:
                    return EnumFrequency.Freq1000;
                case 2000:
                    return EnumFrequency.Freq2000;
                case 4000:
                    return EnumFrequency.Freq4000;
                default:
                    return EnumFrequency.Freq500;
            }
        }
    }
}
