/*
 * Builds and runs the audiogram entry panel for one ear. The panel has six vertical seek bars,
 * from 250 Hz to 8 kHz, in 5 dB steps; each thumb is plotted as a point on a canvas, and each
 * value is written back into the Audiogram property. GetContentView inflates the layout, resolves
 * the configuration and utility services, finds and styles the views and wires their events.
 * Sizing, y-axis labels and the grid wait for a Post after the first layout pass, and loading
 * stored values plus the opening scroll wait a further 500 ms. The shared state is _dataPoints,
 * indexed by each seek bar's integer Tag, where (-1,-1) means no value; every handler updates it,
 * redraws the canvas path and refreshes the value text. Audiogram must be set before the user
 * changes any value, because UpdateFrequencyToAudiogram writes into it directly.
 */
using System;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Droid.Views.Audiogram;
using Convert = System.Convert;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// One instance serves one panel. GetContentView stores the context and ear side in fields that
    /// every later handler, colour choice and drawable choice reads.
    /// </summary>
    public class AudiogramInputContent
    {
        #region VARIABLE

        /// <summary>
        /// Header and tail label size in sp. It starts from the xaxis_frame_textsize dimension and
        /// drops by 1 each time FitXAxisUnitToTextView finds the 250 Hz header cut off.
        /// </summary>
        private float _actualtextSize;
        private ApplicationUtils _applicationUtils;
        private AudiogramCanvasView _canvasView;
        private IConfigurationManager _configurationManager;
        private Context _context;
        private ImageButton _imgBtnDelete;
        private ImageButton _imgBtnNextFrequencyChange;
        private ImageButton _imgBtnPrevFrequencyChange;
        private AudiogramInputScroller _inputScroller;
        private RelativeLayout _layout250HzSlider;
        private RelativeLayout _layout500HzSlider;
        private RelativeLayout _layout1KHzSlider;
        private RelativeLayout _layout2KHzSlider;
        private RelativeLayout _layout4KHzSlider;
        private RelativeLayout _layout8KHzSlider;
        private RelativeLayout _layoutContainer;
        private RelativeLayout _layoutDelete;
        private LinearLayout _layoutScrollContainer;
        private LinearLayout _layoutValFreq;
        private LinearLayout _layoutYAxis;
        private VerticalSeekBar _seek250Hz;
        private VerticalSeekBar _seek500Hz;
        private VerticalSeekBar _seek1KHz;
        private VerticalSeekBar _seek2KHz;
        private VerticalSeekBar _seek4KHz;
        private VerticalSeekBar _seek8KHz;
        /// <summary>
        /// Top of the dB scale. Initialize forces it to 120, so each seek bar gets Max 24 (120 / 5)
        /// and the y axis gets 13 labels from 0 to 120.
        /// </summary>
        private int _seekMaxValue;
        /// <summary>
        /// Read from the application instance before the sizing Post. When false, the panel fits
        /// six frames and hides both navigation buttons; when true, it fits four.
        /// </summary>
        private bool _singlePane;
        /// <summary>
        /// Scroll distance for one tap on the previous or next button. It stays 0 until the sizing
        /// Post has run, so an earlier tap does not move the scroller.
        /// </summary>
        private int _sliderFrameWidth;
        private TextView _txt250HzHead;
        private TextView _txt500HzHead;
        private TextView _txt1KHzHead;
        private TextView _txt2KHzHead;
        private TextView _txt4KHzHead;
        private TextView _txt8KHzHead;
        private TextView _txt250HzTail;
        private TextView _txt500HzTail;
        private TextView _txt1KHzTail;
        private TextView _txt2KHzTail;
        private TextView _txt4KHzTail;
        private TextView _txt8KHzTail;
        private TextView _txt250HzVal;
        private TextView _txt500HzVal;
        private TextView _txt1KHzVal;
        private TextView _txt2KHzVal;
        private TextView _txt4KHzVal;
        private TextView _txt8KHzVal;
        private TextView _txtYAxisUnit;

        /// <summary>
        /// Canvas coordinates of each thumb, indexed by seek bar tag (0 = 250 Hz through 5 = 8
        /// kHz). (-1,-1) marks a frequency with no value, and the whole array goes to the canvas on
        /// every redraw.
        /// </summary>
        private readonly Point[] _dataPoints = new Point[6]
        {
            new Point(-1, -1),
            new Point(-1, -1),
            new Point(-1, -1),
            new Point(-1, -1),
            new Point(-1, -1),
            new Point(-1, -1)
        };

        /// <summary>
        /// dB spacing of y-axis labels: 120 / 10 gives 12 steps and 13 labels.
        /// </summary>
        private readonly int _step10 = 10;

        /// <summary>
        /// dB per seek bar unit. Progress 7 shows and stores 35 dB, and 120 / 5 = 24 is both the
        /// seek bar Max and the number of grid rows.
        /// </summary>
        private readonly int _step5 = 5;

        private EnumEarSide _earSide = EnumEarSide.Left;

        /// <summary>
        /// Holds each frequency's value in dB, or -1 for none. The delayed load reads it once, and
        /// every value change writes one field of it.
        /// </summary>
        public Audiogram Audiogram { get; set; }

        #endregion VARIABLE

        #region GetContentView

        /// <summary>
        /// Resolves both services inside a lifetime scope that is disposed as soon as the block
        /// ends; only the resolved instances are kept in fields.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (ILifetimeScope lifetimeScope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = lifetimeScope.Resolve<IConfigurationManager>();
                _applicationUtils = lifetimeScope.Resolve<ApplicationUtils>();
            }
        }

        /// <summary>
        /// Returns the rlContainer view found inside the inflated layout, not the inflated root.
        /// The ear side must be stored first because FindViewReferences and StyleViews read it.
        /// ResolveContainerObjects must run before Initialize because StyleViews needs
        /// _applicationUtils.
        /// </summary>
        public View GetContentView(Context context, EnumEarSide side)
        {
            _context = context;
            _earSide = side;

            var inflater = (LayoutInflater) _context.GetSystemService(Context.LayoutInflaterService);
            var contentView = inflater.Inflate(Resource.Layout.inputcontent_audiogram, null);

            ResolveContainerObjects();

            Initialize(contentView);

            return _layoutContainer;
        }

        #endregion GetContentView

        #region Initialize

        /// <summary>
        /// FindViewReferences has to come first because every later step uses the view fields.
        /// Sizes are still zero at this point, so all measuring is done inside the Post below.
        /// </summary>
        private void Initialize(View view)
        {
            // find view references
            FindViewReferences(view);

            // apply styles to views
            StyleViews();

            // register events to views
            RegisterEventsToView();

            // Must be read here, before the Post below, which decides the slide count from it.
            _singlePane = MFApplication.AppInstance.SinglePane;

            // Post runs after the first layout, so Width, Left, margins, MeasuredHeight and thumb
            // offsets hold real values; before layout they would be zero.
            _seek250Hz.Post(() =>
            {
                var frameSlider = _seek250Hz.Parent as RelativeLayout;
                if (frameSlider != null)
                {
                    // gap = slider frame margin left + slider frame margin right
                    // double for parent because scroll can have prev and next button.
                    var gapFrameWidth = ((RelativeLayout.LayoutParams) frameSlider.LayoutParameters).LeftMargin +
                                        ((RelativeLayout.LayoutParams) frameSlider.LayoutParameters).RightMargin;
                    gapFrameWidth = gapFrameWidth*2;

                    // default inputContentFrame contains 4 slides.
                    var countSlide = 4;
                    if (!_singlePane)
                    {
                        // tablet size inputContentFrame contains 6 slides.
                        countSlide = 6;

                        _imgBtnNextFrequencyChange.Visibility = ViewStates.Invisible;
                        _imgBtnPrevFrequencyChange.Visibility = ViewStates.Invisible;
                    }

                    // Example: a container 1000 px wide with frame margins of 10 + 10 gives a gap
                    // of 40. On a phone this is (1000 - 40) / 4 = 240 px, the step the navigation
                    // buttons scroll by.
                    _sliderFrameWidth = (_layoutScrollContainer.Width - gapFrameWidth)/countSlide;

                    // read the previous seek value from config file
                    _seekMaxValue = _configurationManager.GetAudiogramGridMaxValue();

                    // Whatever value was stored, the scale is reset to 120 and saved back, so the
                    // configuration also returns 120 from then on.
                    if (_seekMaxValue != 120)
                    {
                        _seekMaxValue = 120;
                        _configurationManager.SetAudiogramGridMaxValue(_seekMaxValue);
                    }

                    // Here the gap is subtracted after dividing. With the same numbers, 1000 / 4 -
                    // 40 = 210 px, which becomes the width of every slider frame and label and the
                    // column width given to SetCanvas.
                    var slideWidth = _layoutScrollContainer.Width/countSlide - gapFrameWidth;

                    // Must follow the _seekMaxValue assignment, because ApplySliderStyle sets each
                    // Max from it and also assigns the thumb drawables that SetYAxis and SetCanvas
                    // measure.
                    SetFrameWidthToChild(slideWidth);

                    // SetYAxis and SetCanvas both measure the 250 Hz seek bar and take it as
                    // representative of all six.
                    SetYAxis();

                    SetCanvas(slideWidth);
                }
            });

            // The 500 ms delay gives the sizing Post above time to run first, since DrawPath and
            // the scroll target both read laid-out positions.
            _inputScroller.PostDelayed(() =>
            {
                // With no Audiogram, nothing is loaded and every thumb stays hidden, as set by
                // ApplySliderStyle.
                if (Audiogram != null)
                {
                    // Indices 0 to 5 follow the same frequency order as FindSeekbarFromTag,
                    // FindTextviewFromTag and _dataPoints.
                    SetFrequencyToSeekbar(0, Audiogram.Frequency250Hz);
                    SetFrequencyToSeekbar(1, Audiogram.Frequency500Hz);
                    SetFrequencyToSeekbar(2, Audiogram.Frequency1KHz);
                    SetFrequencyToSeekbar(3, Audiogram.Frequency2KHz);
                    SetFrequencyToSeekbar(4, Audiogram.Frequency4KHz);
                    SetFrequencyToSeekbar(5, Audiogram.Frequency8KHz);
                }

                // Animates ScrollX to the 500 Hz frame's x position over 500 ms, so the panel
                // opens with the 500 Hz column at the left edge.
                var animator = ObjectAnimator.OfInt(_inputScroller, "ScrollX", (int) _layout500HzSlider.GetX());
                animator.SetDuration(500);
                animator.Start();

                // Passes the header row's current height so that FitXAxisUnitToTextView can pin
                // both the header and tail rows to it after it shrinks the text.
                FitXAxisUnitToTextView(((LinearLayout) _txt250HzHead.Parent).Height);
            }, 500);
        }

        #endregion Initialize

        #region UI

        /// <summary>
        /// Only collects references; no view has a size yet.
        /// </summary>
        private void FindViewReferences(View view)
        {
            _layoutContainer = view.FindViewById<RelativeLayout>(Resource.Id.rlContainer);
            _imgBtnPrevFrequencyChange = view.FindViewById<ImageButton>(Resource.Id.imgBtnPrevFrequencyChange);
            _imgBtnNextFrequencyChange = view.FindViewById<ImageButton>(Resource.Id.imgBtnNextFrequencyChange);
            _layoutYAxis = view.FindViewById<LinearLayout>(Resource.Id.ll_yAxis);
            _txtYAxisUnit = view.FindViewById<TextView>(Resource.Id.txt_yAxisUnit);
            _layoutScrollContainer = view.FindViewById<LinearLayout>(Resource.Id.llScrollContainer);
            _inputScroller = view.FindViewById<AudiogramInputScroller>(Resource.Id.inputScroller);
            _canvasView = view.FindViewById<AudiogramCanvasView>(Resource.Id.canvasview);

            _txt250HzHead = view.FindViewById<TextView>(Resource.Id.txt_250Hz_head);
            _txt500HzHead = view.FindViewById<TextView>(Resource.Id.txt_500Hz_head);
            _txt1KHzHead = view.FindViewById<TextView>(Resource.Id.txt_1KHz_head);
            _txt2KHzHead = view.FindViewById<TextView>(Resource.Id.txt_2KHz_head);
            _txt4KHzHead = view.FindViewById<TextView>(Resource.Id.txt_4KHz_head);
            _txt8KHzHead = view.FindViewById<TextView>(Resource.Id.txt_8KHz_head);

            _txt250HzVal = view.FindViewById<TextView>(Resource.Id.txt_250Hz_val);
            _txt500HzVal = view.FindViewById<TextView>(Resource.Id.txt_500Hz_val);
            _txt1KHzVal = view.FindViewById<TextView>(Resource.Id.txt_1KHz_val);
            _txt2KHzVal = view.FindViewById<TextView>(Resource.Id.txt_2KHz_val);
            _txt4KHzVal = view.FindViewById<TextView>(Resource.Id.txt_4KHz_val);
            _txt8KHzVal = view.FindViewById<TextView>(Resource.Id.txt_8KHz_val);

            _txt250HzTail = view.FindViewById<TextView>(Resource.Id.txt_250Hz_tail);
            _txt500HzTail = view.FindViewById<TextView>(Resource.Id.txt_500Hz_tail);
            _txt1KHzTail = view.FindViewById<TextView>(Resource.Id.txt_1KHz_tail);
            _txt2KHzTail = view.FindViewById<TextView>(Resource.Id.txt_2KHz_tail);
            _txt4KHzTail = view.FindViewById<TextView>(Resource.Id.txt_4KHz_tail);
            _txt8KHzTail = view.FindViewById<TextView>(Resource.Id.txt_8KHz_tail);

            _layout250HzSlider = view.FindViewById<RelativeLayout>(Resource.Id.rlayout_250Hz_slider);
            _layout500HzSlider = view.FindViewById<RelativeLayout>(Resource.Id.rlayout_500Hz_slider);
            _layout1KHzSlider = view.FindViewById<RelativeLayout>(Resource.Id.rlayout_1KHz_slider);
            _layout2KHzSlider = view.FindViewById<RelativeLayout>(Resource.Id.rlayout_2KHz_slider);
            _layout4KHzSlider = view.FindViewById<RelativeLayout>(Resource.Id.rlayout_4KHz_slider);
            _layout8KHzSlider = view.FindViewById<RelativeLayout>(Resource.Id.rlayout_8KHz_slider);

            _seek250Hz = view.FindViewById<VerticalSeekBar>(Resource.Id.seek_250Hz);
            _seek500Hz = view.FindViewById<VerticalSeekBar>(Resource.Id.seek_500Hz);
            _seek1KHz = view.FindViewById<VerticalSeekBar>(Resource.Id.seek_1KHz);
            _seek2KHz = view.FindViewById<VerticalSeekBar>(Resource.Id.seek_2KHz);
            _seek4KHz = view.FindViewById<VerticalSeekBar>(Resource.Id.seek_4KHz);
            _seek8KHz = view.FindViewById<VerticalSeekBar>(Resource.Id.seek_8KHz);

            _layoutValFreq = view.FindViewById<LinearLayout>(Resource.Id.llayout_val_freq);

            _layoutDelete = view.FindViewById<RelativeLayout>(Resource.Id.rlayout_delete_button);
            _imgBtnDelete = view.FindViewById<ImageButton>(Resource.Id.imgbutton_delete_button);
            // Gives the delete button an ear-specific description, for example "TrashCan_Left",
            // which is why _earSide must be set before this runs.
            _imgBtnDelete.ContentDescription = "TrashCan_" + _earSide;
        }

        /// <summary>
        /// The previous button starts in its static off image and the next button in a
        /// pressed-state drawable, which matches the scroller resting at its start.
        /// InputScrollerOnScrollStopped swaps these images later.
        /// </summary>
        private void StyleViews()
        {
            _imgBtnPrevFrequencyChange.SetImageResource(_earSide == EnumEarSide.Left
                ? Resource.Drawable.ic_nav_previous_freq_left_off
                : Resource.Drawable.ic_nav_previous_freq_right_off);
            _imgBtnNextFrequencyChange.SetImageDrawable(_earSide == EnumEarSide.Left
                ? _applicationUtils.GetPressedDrawable(Resource.Drawable.ic_nav_next_freq_left, Resource.Drawable.ic_nav_next_freq_left_on)
                : _applicationUtils.GetPressedDrawable(Resource.Drawable.ic_nav_next_freq_right, Resource.Drawable.ic_nav_next_freq_right_on));

            ApplyTextViewTypeface(_txtYAxisUnit);
            ApplyTextViewTypeface(_txt250HzHead);
            ApplyTextViewTypeface(_txt500HzHead);
            ApplyTextViewTypeface(_txt1KHzHead);
            ApplyTextViewTypeface(_txt2KHzHead);
            ApplyTextViewTypeface(_txt4KHzHead);
            ApplyTextViewTypeface(_txt8KHzHead);
            ApplyTextViewTypeface(_txt250HzVal);
            ApplyTextViewTypeface(_txt500HzVal);
            ApplyTextViewTypeface(_txt1KHzVal);
            ApplyTextViewTypeface(_txt2KHzVal);
            ApplyTextViewTypeface(_txt4KHzVal);
            ApplyTextViewTypeface(_txt8KHzVal);
            ApplyTextViewTypeface(_txt250HzTail);
            ApplyTextViewTypeface(_txt500HzTail);
            ApplyTextViewTypeface(_txt1KHzTail);
            ApplyTextViewTypeface(_txt2KHzTail);
            ApplyTextViewTypeface(_txt4KHzTail);
            ApplyTextViewTypeface(_txt8KHzTail);

            // Only the six value texts take the ear's colour; headers and tails keep the colour
            // set in the layout.
            ApplyTextViewTextColor(_txt250HzVal);
            ApplyTextViewTextColor(_txt500HzVal);
            ApplyTextViewTextColor(_txt1KHzVal);
            ApplyTextViewTextColor(_txt2KHzVal);
            ApplyTextViewTextColor(_txt4KHzVal);
            ApplyTextViewTextColor(_txt8KHzVal);

            // GetDimension returns pixels, but the TextSize setter used later takes sp. At a
            // scaled density of 3.0, for example, 36 px becomes 12 sp.
            _actualtextSize = PixelsToSp(_txt250HzHead.Context.Resources.GetDimension(Resource.Dimension.xaxis_frame_textsize));
        }

        /// <summary>
        /// The six seek bars and six value texts share their handlers, and each handler tells which
        /// frequency fired by parsing the sender's Tag.
        /// </summary>
        private void RegisterEventsToView()
        {
            // when click "<" image button
            _imgBtnPrevFrequencyChange.Click += delegate { _inputScroller.ScrollTo(_inputScroller.ScrollX - _sliderFrameWidth, 0); };

            // when click ">" image button
            _imgBtnNextFrequencyChange.Click += delegate { _inputScroller.ScrollTo(_inputScroller.ScrollX + _sliderFrameWidth, 0); };

            // receive the scrollerStopped state
            _inputScroller.OnScrollStopped += InputScrollerOnScrollStopped;

            // when seek bar value changed by hand touch
            _seek250Hz.StopTrackingTouch += SeekBarStopTrackingTouch;
            _seek500Hz.StopTrackingTouch += SeekBarStopTrackingTouch;
            _seek1KHz.StopTrackingTouch += SeekBarStopTrackingTouch;
            _seek2KHz.StopTrackingTouch += SeekBarStopTrackingTouch;
            _seek4KHz.StopTrackingTouch += SeekBarStopTrackingTouch;
            _seek8KHz.StopTrackingTouch += SeekBarStopTrackingTouch;

            // Fires on every progress change during a drag, so the curve follows the thumb live;
            // StopTrackingTouch above replots at the final position.
            _seek250Hz.ProgressTrackingTouch += SeekBarProgressTrackingTouch;
            _seek500Hz.ProgressTrackingTouch += SeekBarProgressTrackingTouch;
            _seek1KHz.ProgressTrackingTouch += SeekBarProgressTrackingTouch;
            _seek2KHz.ProgressTrackingTouch += SeekBarProgressTrackingTouch;
            _seek4KHz.ProgressTrackingTouch += SeekBarProgressTrackingTouch;
            _seek8KHz.ProgressTrackingTouch += SeekBarProgressTrackingTouch;

            // Raised for a tap on the thumb without a drag; ClickThumb uses it either to show a
            // value or to toggle the delete button.
            _seek250Hz.ClickThumbTouch += ClickThumb;
            _seek500Hz.ClickThumbTouch += ClickThumb;
            _seek1KHz.ClickThumbTouch += ClickThumb;
            _seek2KHz.ClickThumbTouch += ClickThumb;
            _seek4KHz.ClickThumbTouch += ClickThumb;
            _seek8KHz.ClickThumbTouch += ClickThumb;

            // Tapping a value text opens the number picker for the matching seek bar instead of
            // dragging.
            _txt250HzVal.Click += TextViewSliderValueEntryClick;
            _txt500HzVal.Click += TextViewSliderValueEntryClick;
            _txt1KHzVal.Click += TextViewSliderValueEntryClick;
            _txt2KHzVal.Click += TextViewSliderValueEntryClick;
            _txt4KHzVal.Click += TextViewSliderValueEntryClick;
            _txt8KHzVal.Click += TextViewSliderValueEntryClick;

            // when click "delete button"
            _imgBtnDelete.Click += ImgBtnDeleteClick;
        }

        /// <summary>
        /// Gives every slider frame and its header, value and tail labels the same width so the
        /// columns line up, and passes that width to each seek bar as FrameWidth. It is called
        /// once, inside the sizing Post.
        /// </summary>
        private void SetFrameWidthToChild(int sliderFrameWidth)
        {
            ApplySliderStyle(_seek250Hz);
            ApplySliderStyle(_seek500Hz);
            ApplySliderStyle(_seek1KHz);
            ApplySliderStyle(_seek2KHz);
            ApplySliderStyle(_seek4KHz);
            ApplySliderStyle(_seek8KHz);

            _txt250HzVal.LayoutParameters.Width = sliderFrameWidth;
            _txt500HzVal.LayoutParameters.Width = sliderFrameWidth;
            _txt1KHzVal.LayoutParameters.Width = sliderFrameWidth;
            _txt2KHzVal.LayoutParameters.Width = sliderFrameWidth;
            _txt4KHzVal.LayoutParameters.Width = sliderFrameWidth;
            _txt8KHzVal.LayoutParameters.Width = sliderFrameWidth;

            _txt250HzHead.LayoutParameters.Width = sliderFrameWidth;
            _txt500HzHead.LayoutParameters.Width = sliderFrameWidth;
            _txt1KHzHead.LayoutParameters.Width = sliderFrameWidth;
            _txt2KHzHead.LayoutParameters.Width = sliderFrameWidth;
            _txt4KHzHead.LayoutParameters.Width = sliderFrameWidth;
            _txt8KHzHead.LayoutParameters.Width = sliderFrameWidth;

            _txt250HzTail.LayoutParameters.Width = sliderFrameWidth;
            _txt500HzTail.LayoutParameters.Width = sliderFrameWidth;
            _txt1KHzTail.LayoutParameters.Width = sliderFrameWidth;
            _txt2KHzTail.LayoutParameters.Width = sliderFrameWidth;
            _txt4KHzTail.LayoutParameters.Width = sliderFrameWidth;
            _txt8KHzTail.LayoutParameters.Width = sliderFrameWidth;

            _layout250HzSlider.LayoutParameters.Width = sliderFrameWidth;
            _layout500HzSlider.LayoutParameters.Width = sliderFrameWidth;
            _layout1KHzSlider.LayoutParameters.Width = sliderFrameWidth;
            _layout2KHzSlider.LayoutParameters.Width = sliderFrameWidth;
            _layout4KHzSlider.LayoutParameters.Width = sliderFrameWidth;
            _layout8KHzSlider.LayoutParameters.Width = sliderFrameWidth;

            _seek250Hz.FrameWidth = sliderFrameWidth;
            _seek500Hz.FrameWidth = sliderFrameWidth;
            _seek1KHz.FrameWidth = sliderFrameWidth;
            _seek2KHz.FrameWidth = sliderFrameWidth;
            _seek4KHz.FrameWidth = sliderFrameWidth;
            _seek8KHz.FrameWidth = sliderFrameWidth;
        }

        /// <summary>
        /// Adds the dB labels beside the sliders and aligns the axis unit text with the row of
        /// value texts.
        /// </summary>
        private void SetYAxis()
        {
            // align the xAxis unit position to seek value text "120" start position
            var titleLayout = _layoutValFreq.Parent as LinearLayout;
            if (titleLayout != null)
            {
                // Adds the title layout's top and padding to the value row's top and padding to
                // get the y position where the value texts begin; this becomes the unit label's
                // top margin.
                var yAxisTop = titleLayout.Top + titleLayout.PaddingTop + _layoutValFreq.Top + _layoutValFreq.PaddingTop;
                var valFreqParams = _txtYAxisUnit.LayoutParameters as RelativeLayout.LayoutParams;
                if (valFreqParams != null) valFreqParams.TopMargin = yAxisTop;
            }

            // set yAxis labels
            var offset = _seek250Hz.ThumbOffset;
            var yAxisLayout = _layoutYAxis.LayoutParameters as RelativeLayout.LayoutParams;
            if (yAxisLayout != null) yAxisLayout.TopMargin = offset;
            // Integer division. Example: a measured height of 660 with a 60 px thumb gives (660 -
            // 60) / (120 / 10) = 50 px per label.
            var yAxisStepHeight = (_seek250Hz.MeasuredHeight - _seek250Hz.Thumb.Bounds.Height())/(_seekMaxValue / _step10);
            // One LayoutParams instance is shared by all labels, so they all get the same height
            // and right gravity.
            var yAxisParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, yAxisStepHeight);
            yAxisParams.Gravity = GravityFlags.Right;
            // Runs i from 0 through 12 inclusive, adding 13 labels "0" to "120" from top to
            // bottom, so 0 dB appears at the top.
            for (var i = 0; i <= _seekMaxValue/_step10; i++)
            {
                var yAxisText = new TextView(_context);
                yAxisText.LayoutParameters = yAxisParams;
                yAxisText.SetIncludeFontPadding(false);
                // The negative top padding, together with no font padding, pulls each label's text
                // up against its row.
                yAxisText.SetPadding(0, -2, 0, 0);
                yAxisText.Paint.TextSize = _context.Resources.GetDimensionPixelSize(Resource.Dimension.yaxis_text_size);
                yAxisText.SetTextColor(new Color(ContextCompat.GetColor(_context, Resource.Color.gray_geyser)));
                ApplyTextViewTypeface(yAxisText);
                yAxisText.Text = Convert.ToString(i*_step10);
                _layoutYAxis.AddView(yAxisText);
            }
        }

        /// <summary>
        /// Draws the background grid sized from the 250 Hz frame. Row height is the usable vertical
        /// range split into 120 / 5 = 24 rows, and width spans all six frames including their
        /// margins.
        /// </summary>
        private void SetCanvas(int sliderFrameWidth)
        {
            // add grid line on canvas

            var frameParent = _seek250Hz.Parent as RelativeLayout;
            if (frameParent != null)
            {
                var frameStartX = frameParent.Left + frameParent.PaddingLeft;
                var frameStartY = frameParent.Top + frameParent.PaddingTop + _seek250Hz.ThumbOffset;
                var frameEndY = _seek250Hz.MeasuredHeight - _seek250Hz.ThumbOffset;

                // Float division. For example, a start y of 40 and an end y of 640 give 600 / 24 =
                // 25 px per grid row.
                var canvasHeight = (float) (frameEndY - frameStartY)/(_seekMaxValue/_step5);

                // canvasLayout is used for getting the margins of the layout
                var canvasLayout = (RelativeLayout.LayoutParams) frameParent.LayoutParameters;

                // Example: a 210 px frame with 10 px margins on each side gives (210 + 10 + 10) *
                // 6 = 1380 px, covering all six columns even when only four are visible.
                var canvasWidth = (sliderFrameWidth + canvasLayout.LeftMargin + canvasLayout.RightMargin)*6;

                _canvasView.DrawGridOnCanvas(_earSide, frameStartX, frameStartY, canvasHeight, canvasWidth, frameEndY, false);
            }
            // Invalidate is called even when the frame parent is not a RelativeLayout and no grid
            // was drawn.
            _canvasView.Invalidate();
        }

        /// <summary>
        /// Swaps the navigation images for the end the scroller stopped at. A button at its end
        /// gets a static off image; any other button gets a pressed-state drawable.
        /// </summary>
        private void InputScrollerOnScrollStopped(AudiogramInputScroller.ScrollStopStates scrollStopStates)
        {
            switch (scrollStopStates)
            {
                // Prev: the scroller is at its start, so previous shows off and next stays active.
                case AudiogramInputScroller.ScrollStopStates.Prev:
                    // set previous image to left state
                    _imgBtnPrevFrequencyChange.SetImageResource(_earSide == EnumEarSide.Left
                        ? Resource.Drawable.ic_nav_previous_freq_left_off
                        : Resource.Drawable.ic_nav_previous_freq_right_off);
                    // set next image to right state
                    _imgBtnNextFrequencyChange.SetImageDrawable(_earSide == EnumEarSide.Left
                        ? _applicationUtils.GetPressedDrawable(Resource.Drawable.ic_nav_next_freq_left, Resource.Drawable.ic_nav_next_freq_left_on)
                        : _applicationUtils.GetPressedDrawable(Resource.Drawable.ic_nav_next_freq_right, Resource.Drawable.ic_nav_next_freq_right_on));
                    break;
                // Next: the scroller is at its end, so next shows off and previous becomes active.
                case AudiogramInputScroller.ScrollStopStates.Next:
                    // set next image to left state
                    _imgBtnNextFrequencyChange.SetImageResource(_earSide == EnumEarSide.Left
                        ? Resource.Drawable.ic_nav_next_freq_left_off
                        : Resource.Drawable.ic_nav_next_freq_right_off);
                    // set previous image to right state
                    _imgBtnPrevFrequencyChange.SetImageDrawable(_earSide == EnumEarSide.Left
                        ? _applicationUtils.GetPressedDrawable(Resource.Drawable.ic_nav_previous_freq_left, Resource.Drawable.ic_nav_previous_freq_left_on)
                        : _applicationUtils.GetPressedDrawable(Resource.Drawable.ic_nav_previous_freq_right, Resource.Drawable.ic_nav_previous_freq_right_on));
                    break;
                // Both leaves both buttons in their pressed-state drawables.
                case AudiogramInputScroller.ScrollStopStates.Both:
                    // set previous image to right state
                    _imgBtnPrevFrequencyChange.SetImageDrawable(_earSide == EnumEarSide.Left
                        ? _applicationUtils.GetPressedDrawable(Resource.Drawable.ic_nav_previous_freq_left, Resource.Drawable.ic_nav_previous_freq_left_on)
                        : _applicationUtils.GetPressedDrawable(Resource.Drawable.ic_nav_previous_freq_right, Resource.Drawable.ic_nav_previous_freq_right_on));
                    // set next image to right state
                    _imgBtnNextFrequencyChange.SetImageDrawable(_earSide == EnumEarSide.Left
                        ? _applicationUtils.GetPressedDrawable(Resource.Drawable.ic_nav_next_freq_left, Resource.Drawable.ic_nav_next_freq_left_on)
                        : _applicationUtils.GetPressedDrawable(Resource.Drawable.ic_nav_next_freq_right, Resource.Drawable.ic_nav_next_freq_right_on));
                    break;
            }
        }

        // when value changed by hand touch
        private void SeekBarProgressTrackingTouch(object sender, SeekBar.ProgressChangedEventArgs args)
        {
            // Any drag hides an open delete button, so it cannot stay over a thumb that has moved.
            _layoutDelete.Visibility = ViewStates.Invisible;

            var seekbar = sender as VerticalSeekBar;
            // DrawPath must run before UpdateSeekBarValuesToTextViews. It replaces the (-1,-1)
            // marker with a real point, so an empty frequency that the user drags shows and stores
            // a value instead of being cleared.
            DrawPath(seekbar);
            UpdateSeekBarValuesToTextViews(seekbar);
        }

        // when finish touch the seekbar thumb
        private void SeekBarStopTrackingTouch(object sender, SeekBar.StopTrackingTouchEventArgs e)
        {
            // Same steps as the progress handler, run once more at the final thumb position.
            _layoutDelete.Visibility = ViewStates.Invisible;

            var seekbar = sender as VerticalSeekBar;
            DrawPath(seekbar);
            UpdateSeekBarValuesToTextViews(seekbar);
        }

        // single tab click the thumb
        private void ClickThumb(object sender)
        {
            // A tap while the delete button is showing only hides it, whichever thumb was tapped.
            if (_layoutDelete.Visibility == ViewStates.Visible)
            {
                _layoutDelete.Visibility = ViewStates.Invisible;
            }
            else
            {
                var seekbar = sender as VerticalSeekBar;
                if (seekbar != null)
                {
                    // The Tag must parse as an integer from 0 to 5, since it indexes _dataPoints
                    // directly.
                    var tag = int.Parse(seekbar.Tag.ToString());

                    // when thumb not active, draw it and update the value
                    if (_dataPoints[tag].X == -1 && _dataPoints[tag].Y == -1)
                    {
                        // An empty frequency is activated at its current progress, which is 0
                        // after a delete, instead of showing the delete button.
                        DrawPath(seekbar);
                        UpdateSeekBarValuesToTextViews(seekbar);
                        return;
                    }

                    // position the delete button over the thumb
                    var rlframeSlider = seekbar.Parent as RelativeLayout;
                    // The size difference between the delete layout's width and height, used as
                    // padding to push the icon toward one side of the rotated layout.
                    var gap = Math.Abs(_layoutDelete.Width - _layoutDelete.Height);
                    // Starts from the frame's content origin. The thumb bounds are added below
                    // with their axes swapped, because the seek bar is drawn rotated by 90
                    // degrees.
                    float buttonX = rlframeSlider.Left + rlframeSlider.PaddingLeft;
                    float buttonY = rlframeSlider.Top + rlframeSlider.PaddingTop;

                    // Resets all rotations and padding so each tap starts from a neutral state,
                    // whatever placement the previous tap chose.
                    _layoutDelete.RotationX = 0;
                    _layoutDelete.Rotation = 0;
                    _imgBtnDelete.Rotation = 0;
                    _imgBtnDelete.SetPadding(0, 0, 0, 0);

                    // delete button has two different position (left, right) against seekbar.
                    // calculate that position from progress.
                    if (seekbar.Progress < seekbar.Max/3)
                    {
                        // the first frequency is exceptional because of lack of horizontal space
                        if (tag == 0)
                        {
                            // The 250 Hz frame has no room on its left, so the button is placed to
                            // the right of the thumb and rotated 90 degrees.
                            buttonX = buttonX + seekbar.Thumb.Bounds.Top + _layoutDelete.Width + (seekbar.ThumbOffset/2);
                            _layoutDelete.Rotation = 90;
                        }
                        else
                        {
                            // The other frequencies put the button to the left of the thumb,
                            // mirrored by RotationX 180 and turned by -90.
                            buttonX = buttonX + seekbar.Thumb.Bounds.Top - _layoutDelete.Width;
                            _layoutDelete.RotationX = 180;
                            _layoutDelete.Rotation = -90;
                        }
                        _imgBtnDelete.SetPadding(gap, 0, 0, 0);
                        buttonY = buttonY + seekbar.Thumb.Bounds.Left - (seekbar.ThumbOffset/6);
                        _imgBtnDelete.Rotation = -90;
                    }
                    else
                    {
                        // Centres the button horizontally on the thumb (minus a quarter of its
                        // width) and lifts it above the thumb by its own height plus half the
                        // thumb offset.
                        buttonX = buttonX + seekbar.Thumb.Bounds.ExactCenterY() - (_layoutDelete.Width/4);
                        buttonY = buttonY + seekbar.Thumb.Bounds.Left - _layoutDelete.Height - (seekbar.ThumbOffset/2);
                        _imgBtnDelete.SetPadding(0, 0, 0, gap);
                    }

                    _layoutDelete.SetX(buttonX);
                    _layoutDelete.SetY(buttonY);
                }
                _layoutDelete.Visibility = ViewStates.Visible;
                _imgBtnDelete.SetImageResource(_earSide == EnumEarSide.Left ? Resource.Drawable.ic_trashcan_left : Resource.Drawable.ic_trashcan_right);
                // Copies the seek bar's Tag onto the delete button so ImgBtnDeleteClick knows
                // which frequency to clear.
                if (seekbar != null) _imgBtnDelete.Tag = seekbar.Tag;
            }
        }

        // when value text clicked
        private void TextViewSliderValueEntryClick(object sender, EventArgs e)
        {
            _layoutDelete.Visibility = ViewStates.Invisible;

            var freqTextView = (TextView) sender;
            // Value texts carry the same 0 to 5 tags as the seek bars, so this finds the matching
            // bar.
            var tag = int.Parse(freqTextView.Tag.ToString());
            var curSeekBar = FindSeekbarFromTag(tag);

            if (curSeekBar != null)
            {
                ShowNumberPicker(curSeekBar, freqTextView);
            }
        }

        private void ImgBtnDeleteClick(object sender, EventArgs e)
        {
            _layoutDelete.Visibility = ViewStates.Invisible;

            // Reads the tag that ClickThumb copied from the tapped seek bar.
            var tag = int.Parse(_imgBtnDelete.Tag.ToString());
            var seekbar = FindSeekbarFromTag(tag);

            if (seekbar != null)
            {
                seekbar.Progress = 0;
                // The marker must be set before UpdateSeekBarValuesToTextViews, which then hides
                // the thumb, clears the text and writes -1 into the Audiogram.
                _dataPoints[tag] = new Point(-1, -1);
                _canvasView.DrawPathOnCanvas(_dataPoints);
                _canvasView.Invalidate();
                UpdateSeekBarValuesToTextViews(seekbar);
            }
        }

        /// <summary>
        /// Drives visibility, text and the Audiogram from _dataPoints rather than from progress,
        /// because progress 0 is a real 0 dB value while (-1,-1) means no value.
        /// </summary>
        private void UpdateSeekBarValuesToTextViews(VerticalSeekBar seekBar)
        {
            var tag = int.Parse(seekBar.Tag.ToString());

            var freqValTextView = FindTextviewFromTag(tag);

            if (freqValTextView == null)
            {
                return;
            }

            if (_dataPoints[tag].X == -1 && _dataPoints[tag].Y == -1) // when _pointX -1, _pointY -1 
            {
                seekBar.Thumb.Alpha = 0;
                freqValTextView.Text = "";
                UpdateFrequencyToAudiogram(tag, -1);
            }
            else
            {
                seekBar.Thumb.Alpha = 255;
                // Example: progress 9 gives 45, shown as "45 dB" and stored as 45 for that
                // frequency.
                var value = seekBar.Progress*_step5;
                freqValTextView.Text = Convert.ToString(value + " dB");
                UpdateFrequencyToAudiogram(tag, value);
            }
        }

        /// <summary>
        /// Stores the tagged thumb's canvas position in _dataPoints and redraws the whole curve
        /// from all six entries.
        /// </summary>
        private void DrawPath(VerticalSeekBar seekBar)
        {
            // coordinate x = class margin + thumb margin + half of thumb
            //  : seekbarParent.getLeft() + seekbarParent.getPaddingLeft() + (seekbarParent.getMeasuredWidth() - seekBar.getMeasuredWidth()) / 2\
            // + seekBar.getThumb().getBounds().exactCenterY()
            // coordinate y = class margin + thumb margin + height of thumb
            //  =  seekbarParent.getTop() + seekbarParent.getPaddingTop() + seekBar.getThumb().getBounds().exactCenterX()
            var tag = int.Parse(seekBar.Tag.ToString());
            var seekbarParent = seekBar.Parent as RelativeLayout;
            // Centres the seek bar inside its frame horizontally, then adds the thumb centre. The
            // thumb's Y bounds serve as the horizontal offset because the bar is rotated by 90
            // degrees.
            var x = seekbarParent.Left + seekbarParent.PaddingLeft + (seekbarParent.MeasuredWidth - seekBar.MeasuredWidth)/2 +
                    seekBar.Thumb.Bounds.ExactCenterY();
            var y = seekbarParent.Top + seekbarParent.PaddingTop + seekBar.Thumb.Bounds.ExactCenterX();
            // Truncates to whole pixels. This replaces any (-1,-1) marker, which marks the
            // frequency as having a value.
            _dataPoints[tag] = new Point((int) x, (int) y);
            _canvasView.DrawPathOnCanvas(_dataPoints);
            _canvasView.Invalidate();
        }

        /// <summary>
        /// Shows a dialog in which the value can be picked directly. The value text gets an
        /// ear-coloured outline, which Cancel and Done reset to the white background.
        /// </summary>
        private void ShowNumberPicker(VerticalSeekBar seekBar, TextView textViewVal)
        {
            //show dialog when touch check or textview
            var gd = new GradientDrawable();
            gd.SetCornerRadius(1);
            gd.SetStroke(2,
                _earSide == EnumEarSide.Left ? new Color(ContextCompat.GetColor(_context, Resource.Color.blue_ribbon)) : new Color(ContextCompat.GetColor(_context, Resource.Color.orange_flamenco)));
            textViewVal.SetBackgroundDrawable(gd);

            // dialog setting
            var numberDialog = new Dialog(_context);
            numberDialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            numberDialog.SetContentView(Resource.Layout.dialog_audiogram_numberpicker);
            var window = numberDialog.Window;
            var wlp = window.Attributes;
            window.SetLayout(WindowManagerLayoutParams.WrapContent, WindowManagerLayoutParams.WrapContent);
            window.Attributes = wlp;
            // number dialog setting
            var numberPicker = numberDialog.FindViewById<NumberPicker>(Resource.Id.number_pickier);
            var btnCancel = numberDialog.FindViewById<TextView>(Resource.Id.dialog_btn_2);
            var btnDone = numberDialog.FindViewById<TextView>(Resource.Id.dialog_btn_1);
            btnCancel.Typeface = FontManager.Instance.Body;
            btnDone.Typeface = FontManager.Instance.Body;
            // The picker works in seek bar units from 0 to Max (24), so its value maps one to one
            // onto Progress.
            numberPicker.MaxValue = seekBar.Max;
            numberPicker.MinValue = 0;
            numberPicker.Tag = seekBar.Tag;
            var temp = numberPicker.MaxValue - numberPicker.MinValue;
            var displayedValues = new string[temp + 1];
            // i runs over the picker range while j indexes the array, labelling entries "0 dB", "5
            // dB" and so on up to "120 dB".
            for (int i = numberPicker.MinValue, j = 0; i <= numberPicker.MaxValue; i++, j++)
                displayedValues[j] = Convert.ToString(j*_step5) + " dB";
            numberPicker.SetDisplayedValues(displayedValues);
            // Opens the picker at the seek bar's current progress, which is 0 for an empty
            // frequency.
            numberPicker.Value = seekBar.Progress;

            // when cancelButton clicked
            btnCancel.Click += delegate
            {
                numberDialog.Dismiss();
                textViewVal.SetBackgroundResource(Resource.Color.white_background);
            };

            // when okButton clicked
            btnDone.Click += delegate
            {
                // The number picker's value is the seekbar progress, so the progress must be changed by the number picker's value.
                seekBar.Progress = numberPicker.Value;
                // Same order as the drag handlers: plot first, so confirming a value on an empty
                // frequency activates it.
                DrawPath(seekBar);
                UpdateSeekBarValuesToTextViews(seekBar);
                numberDialog.Dismiss();
                textViewVal.SetBackgroundResource(Resource.Color.white_background);
            };

            numberDialog.Show();
        }
        #endregion UI

        #region HELPER
        /// <summary>
        /// Maps tags 0 to 5 to the seek bars from 250 Hz to 8 kHz. Any other tag returns null,
        /// which the click and delete handlers check for.
        /// </summary>
        private VerticalSeekBar FindSeekbarFromTag(int tag)
        {
            VerticalSeekBar curSeekbar;
            switch (tag)
            {
                case 0:
                    curSeekbar = _seek250Hz;
                    break;
                case 1:
                    curSeekbar = _seek500Hz;
                    break;
                case 2:
                    curSeekbar = _seek1KHz;
                    break;
                case 3:
                    curSeekbar = _seek2KHz;
                    break;
                case 4:
                    curSeekbar = _seek4KHz;
                    break;
                case 5:
                    curSeekbar = _seek8KHz;
                    break;
                default:
                    return null;
            }

            return curSeekbar;
        }

        /// <summary>
        /// Same tag mapping as FindSeekbarFromTag, returning the value text for the frequency or
        /// null.
        /// </summary>
        private TextView FindTextviewFromTag(int tag)
        {
            TextView valueTextView;

            switch (tag)
            {
                case 0:
                    valueTextView = _txt250HzVal;
                    break;
                case 1:
                    valueTextView = _txt500HzVal;
                    break;
                case 2:
                    valueTextView = _txt1KHzVal;
                    break;
                case 3:
                    valueTextView = _txt2KHzVal;
                    break;
                case 4:
                    valueTextView = _txt4KHzVal;
                    break;
                case 5:
                    valueTextView = _txt8KHzVal;
                    break;
                default:
                    return null;
            }

            return valueTextView;
        }

        public void ApplyTextViewTypeface(TextView tView)
        {
            tView.Typeface = FontManager.Instance.Body;
        }

        public void ApplyTextViewTextColor(TextView tView)
        {
            // Left ear uses the blue_ribbon colour and right ear orange_flamenco, the same pair
            // ShowNumberPicker uses for the outline.
            tView.SetTextColor(_earSide == EnumEarSide.Left
                ? new Color(ContextCompat.GetColor(_context, Resource.Color.blue_ribbon))
                : new Color(ContextCompat.GetColor(_context, Resource.Color.orange_flamenco)));
        }

        /// <summary>
        /// Sets up a seek bar for vertical use and hides its thumb until a value exists. Max must
        /// be set after _seekMaxValue is known, giving 120 / 5 = 24.
        /// </summary>
        internal void ApplySliderStyle(VerticalSeekBar seekbar)
        {
            seekbar.Angle = 90;
            seekbar.HorizontalScroll = true;
            seekbar.ProgressDrawable = ContextCompat.GetDrawable(_context, Resource.Drawable.seekbar_progress);
            var thumb = _earSide == EnumEarSide.Left
                ? ContextCompat.GetDrawable(_context, Resource.Drawable.ic_audiogram_thumb_left)
                : ContextCompat.GetDrawable(_context, Resource.Drawable.ic_audiogram_thumb_right);
            // Explicit bounds at the drawable's natural size give the thumb a real size, which
            // ClickThumb, DrawPath and SetYAxis read.
            thumb.SetBounds(0, 0, thumb.IntrinsicWidth, thumb.IntrinsicHeight);
            thumb.Alpha = 0;
            seekbar.SetThumb(thumb);
            seekbar.Max = _seekMaxValue/_step5;
        }

        /// <summary>
        ///     Set values to audiogram
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="value"></param>
        private void UpdateFrequencyToAudiogram(int tag, int value)
        {
            // Tags outside 0 to 5 change nothing. The value is in dB, or -1 for none.
            switch (tag)
            {
                case 0:
                    Audiogram.Frequency250Hz = value;
                    break;
                case 1:
                    Audiogram.Frequency500Hz = value;
                    break;
                case 2:
                    Audiogram.Frequency1KHz = value;
                    break;
                case 3:
                    Audiogram.Frequency2KHz = value;
                    break;
                case 4:
                    Audiogram.Frequency4KHz = value;
                    break;
                case 5:
                    Audiogram.Frequency8KHz = value;
                    break;
            }
        }

        /// <summary>
        ///     Set frost data values to seek bar
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="progressValue"></param>
        private void SetFrequencyToSeekbar(int tag, int progressValue)
        {
            // Loads one stored value: -1 clears the frequency, anything else sets progress to the
            // value divided by 5 and plots the point.
            var seekbar = FindSeekbarFromTag(tag);
            var freqValTextView = FindTextviewFromTag(tag);
            if (progressValue == -1)
            {
                // set values to seekbar
                seekbar.Progress = 0;
                // Mutate gives this seek bar its own drawable state, so the alpha change applies
                // to this thumb alone.
                seekbar.Thumb.Mutate().Alpha = 0;
                freqValTextView.Text = "";
                _dataPoints[tag] = new Point(-1, -1);
                _canvasView.DrawPathOnCanvas(_dataPoints);
                _canvasView.Invalidate();
            }
            else
            {
                // set values to seekbar
                seekbar.Progress = progressValue/_step5;
                seekbar.Thumb.Mutate().Alpha = 255;
                freqValTextView.Text = Convert.ToString(progressValue + " dB");
                DrawPath(seekbar);
            }
            // Redraws the thumb so the alpha change shows immediately.
            seekbar.InvalidateDrawable(seekbar.Thumb);
        }
        #endregion HELPER

        #region  Static Method
        /// <summary>
        ///     convert pixels to sp
        /// </summary>
        /// <param name="px"></param>
        /// <returns></returns>
        public float PixelsToSp(float px)
        {
            // Scaled density includes the user's font scale, so the result matches the sp unit
            // that TextSize expects.
            var scaledDensity = _context.Resources.DisplayMetrics.ScaledDensity;
            return px/scaledDensity;
        }

        /// <summary>
        ///     check textViews Layouts and set xAxis Unit Height same with xAxis Label.
        /// </summary>
        /// <param name="height"></param>
        public void FitXAxisUnitToTextView(int height)
        {
            // Posting lets the text layout exist first. If Layout is still null, nothing changes
            // and no retry is scheduled.
            _txt250HzHead.Post(() =>
            {
                if (_txt250HzHead.Layout != null)
                {
                    // if xAxis Label exceeds a line, then readjusts the size of text and calls re-verification.
                    if (_txt250HzHead.Layout.GetEllipsisStart(0) > 0)
                    {
                        // Lowers the shared size by 1 sp and applies it, then checks again on the
                        // next Post; for example 14 sp becomes 13, and repeats until no ellipsis
                        // remains.
                        _txt250HzHead.TextSize = _actualtextSize -= 1f;

                        FitXAxisUnitToTextView(height);
                        return;
                    }

                    _txt250HzHead.TextSize = _actualtextSize;
                    _txt500HzHead.TextSize = _actualtextSize;
                    _txt1KHzHead.TextSize = _actualtextSize;
                    _txt2KHzHead.TextSize = _actualtextSize;
                    _txt4KHzHead.TextSize = _actualtextSize;
                    _txt8KHzHead.TextSize = _actualtextSize;
                    _txt250HzTail.TextSize = _actualtextSize;
                    _txt500HzTail.TextSize = _actualtextSize;
                    _txt1KHzTail.TextSize = _actualtextSize;
                    _txt2KHzTail.TextSize = _actualtextSize;
                    _txt4KHzTail.TextSize = _actualtextSize;
                    _txt8KHzTail.TextSize = _actualtextSize;

                    // Pins both the header and tail rows to the given height so that shrinking the
                    // text does not change row heights. Reassigning LayoutParameters requests a
                    // new layout.
                    var lpHead = ((LinearLayout) _txt250HzHead.Parent).LayoutParameters;
                    lpHead.Height = height;
                    ((LinearLayout) _txt250HzHead.Parent).LayoutParameters = lpHead;

                    var lpTail = ((LinearLayout) _txt250HzTail.Parent).LayoutParameters;
                    lpTail.Height = height;
                    ((LinearLayout) _txt250HzTail.Parent).LayoutParameters = lpTail;
                }
            });
        }
        #endregion Static Method
    }
}
