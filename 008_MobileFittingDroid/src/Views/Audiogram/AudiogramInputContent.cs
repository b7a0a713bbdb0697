/*
 * Builds the audiogram entry panel for one ear. It shows six vertical sliders for 250 Hz to 8 kHz,
 * where each slider step is 5 dB from 0 to 120 dB; every change is written into Audiogram and
 * plotted on a canvas. GetContentView inflates the layout and resolves Utilities, then Initialize
 * finds and styles the views, wires the events and posts the sizing work: frame widths, Y-axis
 * labels and the grid. A later delayed post restores saved values, scrolls to 500 Hz and shrinks
 * the axis labels until they fit. All the input paths (drag, thumb tap, picker dialog and the
 * delete tooltip) share _dataPoints, indexed by slider Tag 0–5, where (-1,-1) means no value. Each
 * path goes through DrawPath and UpdateSeekBarValuesToTextViews.
 */
using System;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.Audiogram;
using MobileFitting.Droid.ApplicationLayer.Managers;
using MobileFitting.Droid.ApplicationLayer.Utilities;
using Resource = MobileFitting.Droid.Resource;

namespace MobileFitting.Droid.Views.Audiogram
{  
    public class AudiogramInputContent
    {
        /// <summary>
        /// Spacing of the Y-axis labels in dB: 120 / 10 gives 12 intervals, so 13 labels from 0 to
        /// 120.
        /// </summary>
        readonly int _step10 = 10;
        /// <summary>
        /// dB per slider step: a progress of 7 shows 35 dB, and 120 / 5 = 24 is used as each
        /// slider's Max.
        /// </summary>
        readonly int _step5 = 5;
        /// <summary>
        /// Stays 0 until the sizing post sets 120; ApplySliderStyle divides it by _step5, so it
        /// must be set before the sliders are styled or every slider's Max would be 0.
        /// </summary>
        private int _seekMaxValue;
        /// <summary>
        /// Axis label text size in sp; FitXAxisUnitToTextView lowers it one step at a time and then
        /// applies it to all head and tail labels.
        /// </summary>
        private float _actualtextSize;
        /// <summary>
        /// One canvas point per slider, at the index given by the slider's Tag (0 = 250 Hz … 5 = 8
        /// kHz); (-1,-1) marks a frequency with no value, and ClickThumb,
        /// UpdateSeekBarValuesToTextViews and the canvas path all test for it.
        /// </summary>
        private readonly Point[] _dataPoints = {new Point(-1, -1), new Point(-1, -1), new Point(-1, -1), new Point(-1, -1), new Point(-1, -1), new Point(-1, -1)};
        /// <summary>
        /// Overwritten by GetContentView before any view is looked up; drives icon, colour and
        /// content description choices.
        /// </summary>
        private EnumEarSide _earSide = EnumEarSide.Right;

        private AudiogramCanvasView _canvasView;
        private Context _context;
        private ImageButton _imgBtnDelete;
        private ImageButton _imgBtnPrev;
        private ImageButton _imgBtnNext;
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
        /// True on screens below 600 dp, where four sliders are visible and the arrow buttons
        /// scroll; otherwise all six fit and the arrows are hidden.
        /// </summary>
        private bool _singlePane;
        private Utilities _applicationUtils;
        /// <summary>
        /// Width of one slider frame including margins, used as the scroll step for the prev/next
        /// arrow buttons.
        /// </summary>
        private int _sliderFrameWidth;

        /// <summary>
        /// The resolved Utilities instance is kept after the lifetime scope ends; StyleViews and
        /// the scroll handler call GetPressedDrawable on it, so this must run before Initialize.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _applicationUtils =scope.Resolve<Utilities>();
            }
        }

        /// <summary>
        /// Read once when restoring slider positions and written on every slider change with a dB
        /// value, or -1 when the frequency has no value.
        /// </summary>
        public Core.BusinessLayer.DataStructures.Audiogram.Audiogram Audiogram { get; set; }

        /// <summary>
        /// Side and context must be stored first because FindViewReferences and StyleViews read
        /// them; the returned view is the container found inside the inflated layout, not the
        /// inflated root itself.
        /// </summary>
        public View GetContentView(Context context, EnumEarSide side)
        {
            _context = context;
            _earSide = side;

            var inflater = (LayoutInflater) _context.GetSystemService(Context.LayoutInflaterService);
            // Inflated without a parent, so the caller is responsible for attaching the returned
            // container.
            var view = inflater.Inflate(Resource.Layout.AudiogramInputContent, null);

            // Resolved before Initialize because StyleViews needs _applicationUtils for the
            // arrow-button drawables.
            ResolveContainerObjects();

            Initialize(view);

            return _layoutContainer;
        }

        private void Initialize(View view)
        {
            // Order matters: views must be found before they are styled and before handlers are
            // attached to them.
            FindViewReferences(view);

            StyleViews();

            RegisterEventsToView();

            // Read before the posted sizing runs, which decides between four and six visible
            // sliders.
            _singlePane = _context.Resources.GetBoolean(Resource.Boolean.screenSizeLesserThan600dp);

            // It is taking the live values of results
            _seek250Hz.Post(() =>
            {
                // Because 250 Hz slider frame also include margin, so we have to calculate it.
                if (_seek250Hz.Parent is RelativeLayout parentRelativeLayout)
                {
                    // Left plus right margin of one slider frame, doubled; for example margins of
                    // 10 and 10 give 40.
                    var totalMargin = (((ViewGroup.MarginLayoutParams) parentRelativeLayout.LayoutParameters).LeftMargin +
                                       ((ViewGroup.MarginLayoutParams) parentRelativeLayout.LayoutParameters).RightMargin) *
                                      2;

                    // Four sliders fill the visible width on small screens; the rest are reached
                    // by scrolling.
                    var visibleSliders = 4;
                    if (!_singlePane)
                    {
                        visibleSliders = 6;
                        _imgBtnNext.Visibility = ViewStates.Invisible;
                        _imgBtnPrev.Visibility = ViewStates.Invisible;
                    }

                    // Two widths are derived from the same numbers: with a container width of 1000
                    // and totalMargin 40 on a small screen, _sliderFrameWidth = 960 / 4 = 240 (the
                    // arrow scroll step), while sliderFrameWidth = 250 − 40 = 210 (the width given
                    // to each slider's views). Both use integer division.
                    _sliderFrameWidth = (_layoutScrollContainer.Width - totalMargin) / visibleSliders;
                    var sliderFrameWidth = _layoutScrollContainer.Width / visibleSliders - totalMargin;

                    // Must be set before SetFrameWidthToChild, whose ApplySliderStyle call derives
                    // each slider's Max (24) from it.
                    _seekMaxValue = 120;

                    // Runs before SetYAxis and SetCanvas, which read the slider heights and thumb
                    // offsets that this styling and resizing affect.
                    SetFrameWidthToChild(sliderFrameWidth);

                    SetYAxis();

                    // Receives the narrower per-slider width; SetCanvas adds the margins back to
                    // size the canvas across all six frames.
                    SetCanvas(sliderFrameWidth);
                }
            });

            // Delayed 500 ms so the layout queued by the sizing post above has time to run first;
            // DrawPath reads measured positions to place the points.
            _inputScroller.PostDelayed(() =>
            {
                // Re-drawing audiogram points (When user edit audiogram/click on audiogram from the thumbnail)
                if (Audiogram != null)
                {
                    // Indexes 0–5 follow the same Tag order as FindSeekbarFromTag; a stored -1
                    // clears that slider.
                    SetFrequencyToSeekbar(0, Audiogram.Frequency250Hz);
                    SetFrequencyToSeekbar(1, Audiogram.Frequency500Hz);
                    SetFrequencyToSeekbar(2, Audiogram.Frequency1KHz);
                    SetFrequencyToSeekbar(3, Audiogram.Frequency2KHz);
                    SetFrequencyToSeekbar(4, Audiogram.Frequency4KHz);
                    SetFrequencyToSeekbar(5, Audiogram.Frequency8KHz);
                }

                // Scroll the focus to 500 Hz Slider because Data screen starts from 500 Hz 
                var animationMover = ObjectAnimator.OfInt(_inputScroller, "ScrollX", (int) _layout500HzSlider.GetX());
                // The scroll animation runs for 500 ms.
                animationMover.SetDuration(500);
                animationMover.Start();

                // The head row's current height is captured now and reapplied to the head and tail
                // rows once the label size has been fitted.
                FitXAxisUnitToTextView(((LinearLayout) _txt250HzHead.Parent).Height);
            }, 500);
        }

        private void FindViewReferences(View view)
        {
            _layoutContainer = view.FindViewById<RelativeLayout>(Resource.Id.Layout_Audi_Container);

            _imgBtnPrev = view.FindViewById<ImageButton>(Resource.Id.ImgBtn_Audi_Prev);
            _imgBtnNext = view.FindViewById<ImageButton>(Resource.Id.ImgBtn_Audi_Next);

            _layoutYAxis = view.FindViewById<LinearLayout>(Resource.Id.Layout_Audi_YAxis);

            _txtYAxisUnit = view.FindViewById<TextView>(Resource.Id.Txt_Audi_YAxisUnit);

            _layoutScrollContainer = view.FindViewById<LinearLayout>(Resource.Id.Layout_Audi_ScrollContainer);
            _inputScroller = view.FindViewById<AudiogramInputScroller>(Resource.Id.Audi_InputScroller);
            _canvasView = view.FindViewById<AudiogramCanvasView>(Resource.Id.Audi_CanvasView);

            _txt250HzHead = view.FindViewById<TextView>(Resource.Id.Txt_Audi_250HzHead);
            _txt500HzHead = view.FindViewById<TextView>(Resource.Id.Txt_Audi_500HzHead);
            _txt1KHzHead = view.FindViewById<TextView>(Resource.Id.Txt_Audi_1KHzHead);
            _txt2KHzHead = view.FindViewById<TextView>(Resource.Id.Txt_Audi_2KHzHead);
            _txt4KHzHead = view.FindViewById<TextView>(Resource.Id.Txt_Audi_4KHzHead);
            _txt8KHzHead = view.FindViewById<TextView>(Resource.Id.Txt_Audi_8KHzHead);

            _txt250HzVal = view.FindViewById<TextView>(Resource.Id.Txt_Audi_250HzVal);
            _txt500HzVal = view.FindViewById<TextView>(Resource.Id.Txt_Audi_500HzVal);
            _txt1KHzVal = view.FindViewById<TextView>(Resource.Id.Txt_Audi_1KHzVal);
            _txt2KHzVal = view.FindViewById<TextView>(Resource.Id.Txt_Audi_2KHzVal);
            _txt4KHzVal = view.FindViewById<TextView>(Resource.Id.Txt_Audi_4KHzVal);
            _txt8KHzVal = view.FindViewById<TextView>(Resource.Id.Txt_Audi_8KHzVal);

            _txt250HzTail = view.FindViewById<TextView>(Resource.Id.Txt_Audi_250HzTail);
            _txt500HzTail = view.FindViewById<TextView>(Resource.Id.Txt_Audi_500HzTail);
            _txt1KHzTail = view.FindViewById<TextView>(Resource.Id.Txt_Audi_1KHzTail);
            _txt2KHzTail = view.FindViewById<TextView>(Resource.Id.Txt_Audi_2KHzTail);
            _txt4KHzTail = view.FindViewById<TextView>(Resource.Id.Txt_Audi_4KHzTail);
            _txt8KHzTail = view.FindViewById<TextView>(Resource.Id.Txt_Audi_8KHzTail);

            _layout250HzSlider = view.FindViewById<RelativeLayout>(Resource.Id.Layout_Audi_250HzSlider);
            _layout500HzSlider = view.FindViewById<RelativeLayout>(Resource.Id.Layout_Audi_500HzSlider);
            _layout1KHzSlider = view.FindViewById<RelativeLayout>(Resource.Id.Layout_Audi_1KHzSlider);
            _layout2KHzSlider = view.FindViewById<RelativeLayout>(Resource.Id.Layout_Audi_2KHzSlider);
            _layout4KHzSlider = view.FindViewById<RelativeLayout>(Resource.Id.Layout_Audi_4KHzSlider);
            _layout8KHzSlider = view.FindViewById<RelativeLayout>(Resource.Id.Layout_Audi_8KHzSlider);

            _seek250Hz = view.FindViewById<VerticalSeekBar>(Resource.Id.Seek_Audi_250Hz);
            _seek500Hz = view.FindViewById<VerticalSeekBar>(Resource.Id.Seek_Audi_500Hz);
            _seek1KHz = view.FindViewById<VerticalSeekBar>(Resource.Id.Seek_Audi_1KHz);
            _seek2KHz = view.FindViewById<VerticalSeekBar>(Resource.Id.Seek_Audi_2KHz);
            _seek4KHz = view.FindViewById<VerticalSeekBar>(Resource.Id.Seek_Audi_4KHz);
            _seek8KHz = view.FindViewById<VerticalSeekBar>(Resource.Id.Seek_Audi_8KHz);

            _layoutValFreq = view.FindViewById<LinearLayout>(Resource.Id.Layout_Audi_ValFreq);
            _layoutDelete = view.FindViewById<RelativeLayout>(Resource.Id.Layout_Audi_Delete);
            _imgBtnDelete = view.FindViewById<ImageButton>(Resource.Id.ImgBtn_Audi_Delete);
            // Gives each ear's delete button a distinct description by appending the ear side.
            _imgBtnDelete.ContentDescription = "TrashCan_" + _earSide.ToString();
        }

        private void StyleViews()
        {
            // The prev arrow starts in its disabled image and the next arrow starts active;
            // InputScrollerOnScrollStopped swaps them later. Right-ear panels use the ScrollRight
            // images and left-ear panels use the ScrollLeft images.
            _imgBtnPrev.SetImageResource(_earSide == EnumEarSide.Right
                ? Resource.Drawable.Icon_Audiogram_ScrollRight_L_Disabled : Resource.Drawable.Icon_Audiogram_ScrollLeft_L_Disabled);
            _imgBtnNext.SetImageDrawable(_earSide == EnumEarSide.Right
                ? _applicationUtils.GetPressedDrawable(Resource.Drawable.Icon_Audiogram_ScrollRight_R, Resource.Drawable.Icon_Audiogram_ScrollRight_R_Pressed)
                : _applicationUtils.GetPressedDrawable(Resource.Drawable.Icon_Audiogram_ScrollLeft_R, Resource.Drawable.Icon_Audiogram_ScrollLeft_R_Pressed));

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

            ApplyTextViewTextColor(_txt250HzVal);
            ApplyTextViewTextColor(_txt500HzVal);
            ApplyTextViewTextColor(_txt1KHzVal);
            ApplyTextViewTextColor(_txt2KHzVal);
            ApplyTextViewTextColor(_txt4KHzVal);
            ApplyTextViewTextColor(_txt8KHzVal);

            // The dimension resource is in pixels; it is converted to sp because the TextSize
            // setter used in FitXAxisUnitToTextView takes sp.
            _actualtextSize = PixelsToSp(_txt250HzHead.Context.Resources.GetDimension(Resource.Dimension.AudiogramInput_TextSize));
        }

        private void RegisterEventsToView()
        {
            //Scrollbar use buttons
            _imgBtnPrev.Click += (e, h) =>
            {
                // Steps one slider frame at a time; _sliderFrameWidth is 0 until the sizing post
                // has run.
                _inputScroller.ScrollTo(_inputScroller.ScrollX - _sliderFrameWidth, 0);
            };

            _imgBtnNext.Click += (e, h) =>
            {
                _inputScroller.ScrollTo(_inputScroller.ScrollX + _sliderFrameWidth, 0);
            };

            // Updates the arrow images when scrolling ends at either end or in between.
            _inputScroller.OnScrollStopped += InputScrollerOnScrollStopped;

            // All six sliders share the handlers below; each handler finds its frequency through
            // the sender's Tag.
            _seek250Hz.StopTrackingTouch += SeekBarStopTrackingTouch;
            _seek500Hz.StopTrackingTouch += SeekBarStopTrackingTouch;
            _seek1KHz.StopTrackingTouch += SeekBarStopTrackingTouch;
            _seek2KHz.StopTrackingTouch += SeekBarStopTrackingTouch;
            _seek4KHz.StopTrackingTouch += SeekBarStopTrackingTouch;
            _seek8KHz.StopTrackingTouch += SeekBarStopTrackingTouch;

            // Called continuously while dragging, so the plotted point and dB label follow the
            // thumb.
            _seek250Hz.ProgressTrackingTouch += SeekBarProgressTrackingTouch;
            _seek500Hz.ProgressTrackingTouch += SeekBarProgressTrackingTouch;
            _seek1KHz.ProgressTrackingTouch += SeekBarProgressTrackingTouch;
            _seek2KHz.ProgressTrackingTouch += SeekBarProgressTrackingTouch;
            _seek4KHz.ProgressTrackingTouch += SeekBarProgressTrackingTouch;
            _seek8KHz.ProgressTrackingTouch += SeekBarProgressTrackingTouch;

            // A thumb tap either hides an open delete tooltip, sets a first value, or opens the
            // tooltip for an existing value.
            _seek250Hz.ClickThumbTouch += ClickThumb;
            _seek500Hz.ClickThumbTouch += ClickThumb;
            _seek1KHz.ClickThumbTouch += ClickThumb;
            _seek2KHz.ClickThumbTouch += ClickThumb;
            _seek4KHz.ClickThumbTouch += ClickThumb;
            _seek8KHz.ClickThumbTouch += ClickThumb;

            // Tapping a value label opens the number picker for the slider with the same Tag.
            _txt250HzVal.Click += TextViewSliderValueEntryClick;
            _txt500HzVal.Click += TextViewSliderValueEntryClick;
            _txt1KHzVal.Click += TextViewSliderValueEntryClick;
            _txt2KHzVal.Click += TextViewSliderValueEntryClick;
            _txt4KHzVal.Click += TextViewSliderValueEntryClick;
            _txt8KHzVal.Click += TextViewSliderValueEntryClick;
            
            // The delete button reads its own Tag, which ClickThumb copies from the tapped slider.
            _imgBtnDelete.Click += ImgBtnDeleteClick;
        }

        private void SetFrameWidthToChild(int sliderFrameWidth)
        {
            // Styling here sets Max from _seekMaxValue, so it must follow the assignment of 120 in
            // the sizing post.
            ApplySliderStyle(_seek250Hz);
            ApplySliderStyle(_seek500Hz);
            ApplySliderStyle(_seek1KHz);
            ApplySliderStyle(_seek2KHz);
            ApplySliderStyle(_seek4KHz);
            ApplySliderStyle(_seek8KHz);

            // Labels, slider frames and seek bars all get the same width, so the columns line up
            // with the grid drawn by SetCanvas.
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

            // The seek bars also keep the frame width in FrameWidth.
            _seek250Hz.FrameWidth = sliderFrameWidth;
            _seek500Hz.FrameWidth = sliderFrameWidth;
            _seek1KHz.FrameWidth = sliderFrameWidth;
            _seek2KHz.FrameWidth = sliderFrameWidth;
            _seek4KHz.FrameWidth = sliderFrameWidth;
            _seek8KHz.FrameWidth = sliderFrameWidth;
        }

        private void SetYAxis()
        {
            // Calculate the top margin of Y Axis unit in dp => Sum of (top of parent layout and child padding) + Sum of (top of value frequency layout and child padding)
            // Set top margin for Y Axis unit layout
            if (_layoutValFreq.Parent is LinearLayout linearLayout)
            {
                // Sums the tops and paddings of the value/frequency row and its parent, so the
                // unit label lines up with the row.
                var topPadding = linearLayout.Top + linearLayout.PaddingTop + _layoutValFreq.Top + _layoutValFreq.PaddingTop;
                if (_txtYAxisUnit.LayoutParameters is RelativeLayout.LayoutParams parms)
                {
                    parms.TopMargin = topPadding;
                }
            }

            // Calculate thumb start and end 
            // Set the height on 120 dB of Y Axis for the frequency values
            var topMargin = _seek250Hz.ThumbOffset;
            // Offsetting the axis by the thumb offset puts the 0 label level with the thumb centre
            // at the top of the slider.
            if (_layoutYAxis.LayoutParameters is RelativeLayout.LayoutParams layoutParams)
            {
                layoutParams.TopMargin = topMargin;
            }

            // Usable track height divided into 12 bands: for example a measured height of 600 and
            // a thumb height of 60 give (600 − 60) / 12 = 45 px per label.
            var heightForWithoutThumbOnYAxis = (_seek250Hz.MeasuredHeight - _seek250Hz.Thumb.Bounds.Height()) / (_seekMaxValue / _step10);

            // One LayoutParams instance is shared by every label, giving each label the same
            // height of one band.
            var lparams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, heightForWithoutThumbOnYAxis);
            lparams.Gravity = GravityFlags.Right;
            // Inclusive bound: i runs 0..12, producing 13 labels from 0 to 120 dB.
            for (var i = 0; i <= _seekMaxValue / _step10; i++)
            {
                var yAxisValue = new TextView(_context);
                yAxisValue.LayoutParameters = lparams;
                yAxisValue.SetIncludeFontPadding(false);
                // A negative top padding together with the font padding turned off moves each
                // number closer to its grid line.
                yAxisValue.SetPadding(0, -2, 0, 0);
                yAxisValue.Paint.TextSize = _context.Resources.GetDimensionPixelSize(Resource.Dimension.Audiogram_YAxisUnit);
                yAxisValue.SetTextColor(new Color(ContextCompat.GetColor(_context, Resource.Color.Main_TextColor)));
                ApplyTextViewTypeface(yAxisValue);
                // Labels increase down the axis because they are added top to bottom.
                yAxisValue.Text = Convert.ToString(i * _step10);
                _layoutYAxis.AddView(yAxisValue);
            }
        }

        private void SetCanvas(int sliderFrameWidth)
        {
            // Calculate the padding for each and every slider (padding of each slider to draw a line from centre of the thumb)
            // paddingTop = centre point of the thumb at the top of the slider
            // paddingLeft and paddingRight are same for all sliders

            // Because of the weight layout, paddingTop and paddingBottom are not same for all sliders
            //      So, find the paddingTop from 250 Hz slider and use it in all sliders
            //      And subtract the thumb offset from total slider height for paddingBottom
            //  That's why consider 250 Hz as root

            if (_seek250Hz.Parent is RelativeLayout seek250HzParent)
            {
                // Only the 250 Hz frame is measured; its offsets are reused for all six columns,
                // as the note above explains.
                var paddingLeft = seek250HzParent.Left + seek250HzParent.PaddingLeft;
                var paddingTop = seek250HzParent.Top + seek250HzParent.PaddingTop + _seek250Hz.ThumbOffset;
                // For example, with a parent Top of 100, PaddingTop of 10, ThumbOffset of 30 and
                // MeasuredHeight of 600: paddingTop = 140 and paddingBottom = 570.
                var paddingBottom = _seek250Hz.MeasuredHeight - _seek250Hz.ThumbOffset;

                //(maximum value / step of Y axis)
                var spaceBetweenTwoFrequency = (float) (paddingBottom - paddingTop) / (_seekMaxValue / _step5);

                // With those numbers the 24 slider steps give (570 − 140) / 24 ≈ 17.9 px between
                // grid lines, one line per 5 dB.
                var sliderLayoutParams = (RelativeLayout.LayoutParams) seek250HzParent.LayoutParameters;
                // Six frames, each with its margins added back, set the canvas width across the
                // whole scroll content.
                var canvasWidth = (sliderFrameWidth + sliderLayoutParams.LeftMargin + sliderLayoutParams.RightMargin) * 6;

                _canvasView.DrawGridOnCanvas(_earSide, paddingLeft, paddingTop, spaceBetweenTwoFrequency, canvasWidth, paddingBottom, false);
            }
            // Invalidated even when the parent check fails, so a redraw is always requested.
            _canvasView.Invalidate();
        }

        private void InputScrollerOnScrollStopped(AudiogramInputScroller.ScrollStopStates scrollStopStates)
        {
            // Prev disables the prev arrow and enables next; Next does the opposite; Both enables
            // both arrows. Any other state leaves the images unchanged.
            switch (scrollStopStates)
            {
                case AudiogramInputScroller.ScrollStopStates.Prev:
                    _imgBtnPrev.SetImageResource(_earSide == EnumEarSide.Right
                        ? Resource.Drawable.Icon_Audiogram_ScrollRight_L_Disabled : Resource.Drawable.Icon_Audiogram_ScrollLeft_L_Disabled);
                    _imgBtnNext.SetImageDrawable(_earSide == EnumEarSide.Right
                        ? _applicationUtils.GetPressedDrawable(Resource.Drawable.Icon_Audiogram_ScrollRight_R, Resource.Drawable.Icon_Audiogram_ScrollRight_R_Pressed)
                        : _applicationUtils.GetPressedDrawable(Resource.Drawable.Icon_Audiogram_ScrollLeft_R, Resource.Drawable.Icon_Audiogram_ScrollLeft_R_Pressed));
                    break;
                case AudiogramInputScroller.ScrollStopStates.Next:
                    _imgBtnNext.SetImageResource(_earSide == EnumEarSide.Right
                        ? Resource.Drawable.Icon_Audiogram_ScrollRight_R_Disabled : Resource.Drawable.Icon_Audiogram_ScrollLeft_R_Disabled);
                    _imgBtnPrev.SetImageDrawable(_earSide == EnumEarSide.Right
                        ? _applicationUtils.GetPressedDrawable(Resource.Drawable.Icon_Audiogram_ScrollRight_L, Resource.Drawable.Icon_Audiogram_ScrollRight_L_Pressed)
                        : _applicationUtils.GetPressedDrawable(Resource.Drawable.Icon_Audiogram_ScrollLeft_L, Resource.Drawable.Icon_Audiogram_ScrollLeft_L_Pressed));
                    break;
                case AudiogramInputScroller.ScrollStopStates.Both:
                    _imgBtnPrev.SetImageDrawable(_earSide == EnumEarSide.Right
                        ? _applicationUtils.GetPressedDrawable(Resource.Drawable.Icon_Audiogram_ScrollRight_L, Resource.Drawable.Icon_Audiogram_ScrollRight_L_Pressed)
                        : _applicationUtils.GetPressedDrawable(Resource.Drawable.Icon_Audiogram_ScrollLeft_L, Resource.Drawable.Icon_Audiogram_ScrollLeft_L_Pressed));
                    _imgBtnNext.SetImageDrawable(_earSide == EnumEarSide.Right
                        ? _applicationUtils.GetPressedDrawable(Resource.Drawable.Icon_Audiogram_ScrollRight_R, Resource.Drawable.Icon_Audiogram_ScrollRight_R_Pressed)
                        : _applicationUtils.GetPressedDrawable(Resource.Drawable.Icon_Audiogram_ScrollLeft_R, Resource.Drawable.Icon_Audiogram_ScrollLeft_R_Pressed));
                    break;
            }
        }

        private void SeekBarProgressTrackingTouch(object sender, SeekBar.ProgressChangedEventArgs args)
        {
            //Remove Tooltip If It's Visible
            _layoutDelete.Visibility = ViewStates.Invisible;
            // DrawPath runs before the label update because it records the point, which makes
            // UpdateSeekBarValuesToTextViews treat the frequency as having a value.
            var seekBar = sender as VerticalSeekBar;
            DrawPath(seekBar);
            UpdateSeekBarValuesToTextViews(seekBar);
        }

        private void SeekBarStopTrackingTouch(object sender, SeekBar.StopTrackingTouchEventArgs e)
        {
            //Remove Tooltip If It's Visible
            _layoutDelete.Visibility = ViewStates.Invisible;
            // Same steps as while dragging, so the final point and label match where the thumb was
            // released.
            var seekBar = sender as VerticalSeekBar;
            DrawPath(seekBar);
            UpdateSeekBarValuesToTextViews(seekBar);
        }

        private void ClickThumb(object sender)
        {
            // User clicked Thumb and then Dismiss the toolbar if toolbar is open
            if (_layoutDelete.Visibility == ViewStates.Visible)
            {
                // A tap while the tooltip is open only closes it and changes no value.
                _layoutDelete.Visibility = ViewStates.Invisible;
            }
            else
            {
                var seekBar = sender as VerticalSeekBar;
                if (seekBar != null)
                {
                    // The slider's Tag is its index into _dataPoints and into the tag lookups, 0
                    // for 250 Hz up to 5 for 8 kHz.
                    var editTag = int.Parse(seekBar.Tag.ToString());

                    // The first tap on a slider with no value fixes its current position as the
                    // value and shows no tooltip.
                    if (_dataPoints[editTag].X == -1 && _dataPoints[editTag].Y == -1) //Unconfigured Mode
                    {
                        DrawPath(seekBar);
                        UpdateSeekBarValuesToTextViews(seekBar);
                        return;
                    }

                    var layout = (RelativeLayout) seekBar.Parent;
                    // The difference between the tooltip's width and height is used as padding to
                    // shift the icon inside it, on the side chosen below.
                    var padding = Math.Abs(_layoutDelete.Width - _layoutDelete.Height);

                    float paddingLeft = layout.Left + layout.PaddingLeft;
                    float paddingTop = layout.Top + layout.PaddingTop;

                    // Rotations and padding are reset because the previous tap may have rotated
                    // the tooltip.
                    _layoutDelete.RotationX = 0f;
                    _layoutDelete.Rotation = 0f;
                    _imgBtnDelete.Rotation = 0f;

                    _imgBtnDelete.SetPadding(0, 0, 0, 0);

                    // With Max 24 the cut-off is 24 / 3 = 8, so values of 0–35 dB put the tooltip
                    // sideways next to the thumb; higher values put it above the thumb.
                    if (seekBar.Progress < seekBar.Max / 3)
                    {
                        // The leftmost slider places the tooltip to the right of the thumb,
                        // rotated 90°; the other sliders place it to the left, mirrored and
                        // rotated −90°.
                        if (editTag == 0) //250Hz
                        {
                            // Thumb bounds are read with their axes swapped (Top used for
                            // horizontal position, Left for vertical), matching the 90° Angle set
                            // in ApplySliderStyle.
                            paddingLeft = paddingLeft + seekBar.Thumb.Bounds.Top + _layoutDelete.Width + seekBar.ThumbOffset / 2;
                            _layoutDelete.Rotation = 90f;
                        }
                        else
                        {
                            paddingLeft = paddingLeft + seekBar.Thumb.Bounds.Top - _layoutDelete.Width;
                            _layoutDelete.RotationX = 180f;
                            _layoutDelete.Rotation = -90f;
                        }
                        _imgBtnDelete.SetPadding(padding, 0, 0, 0);

                        paddingTop = paddingTop + seekBar.Thumb.Bounds.Left - (seekBar.ThumbOffset / 6);
                        _imgBtnDelete.Rotation = -90f;
                    }
                    else
                    {
                        // Centres the tooltip horizontally over the thumb and lifts it by its own
                        // height plus half the thumb offset.
                        paddingLeft = paddingLeft + seekBar.Thumb.Bounds.ExactCenterY() - (_layoutDelete.Width / 4);
                        paddingTop = paddingTop + seekBar.Thumb.Bounds.Left - _layoutDelete.Height - seekBar.ThumbOffset / 2;
                        _imgBtnDelete.SetPadding(0, 0, 0, padding);
                    }

                    // Coordinates are relative to the slider frame's position in the scroll
                    // content.
                    _layoutDelete.SetX(paddingLeft);
                    _layoutDelete.SetY(paddingTop);
                }
                _layoutDelete.Visibility = ViewStates.Visible;
                _imgBtnDelete.SetImageResource(_earSide == EnumEarSide.Right
                    ? Resource.Drawable.Icon_Tooltip_Delete_R : Resource.Drawable.Icon_Tooltip_Delete_L);
                // The slider's Tag is passed to the delete button so ImgBtnDeleteClick knows which
                // frequency to clear.
                _imgBtnDelete.Tag = seekBar?.Tag;
            }
        }

        private void TextViewSliderValueEntryClick(object sender, EventArgs e)
        {
            //Remove Tooltip If It's Visible
            _layoutDelete.Visibility = ViewStates.Invisible;
            
            var textView = sender as TextView;
            // Value labels carry the same 0–5 Tags as their sliders.
            var tag = int.Parse(textView.Tag.ToString());
            var slider = FindSeekbarFromTag(tag);

            if (slider != null)
            {
                ShowNumberPicker(slider, textView);
            }
        }

        private void ImgBtnDeleteClick(object sender, EventArgs e)
        {
            _layoutDelete.Visibility = ViewStates.Invisible;
            // The Tag was set by the last ClickThumb that opened the tooltip.
            var tag = int.Parse(_imgBtnDelete.Tag.ToString());
            var slider = FindSeekbarFromTag(tag);
            if (slider != null)
            {
                // The point is cleared before the label update so UpdateSeekBarValuesToTextViews
                // takes the no-value branch, which hides the thumb, empties the text and writes -1
                // to Audiogram.
                slider.Progress = 0;
                _dataPoints[tag] = new Point(-1, -1);
                _canvasView.DrawPathOnCanvas(_dataPoints);
                _canvasView.Invalidate();
                UpdateSeekBarValuesToTextViews(slider);
            }
        }

        private void UpdateSeekBarValuesToTextViews(VerticalSeekBar seekBar)
        {
            // A Tag outside 0–5 finds no label and leaves everything unchanged.
            var seekBarTag = int.Parse(seekBar.Tag.ToString());
            var textView = FindTextviewFromTag(seekBarTag);
            if (textView == null)
            {
                return;
            }
            // A slider without a recorded point counts as empty even though its Progress is 0,
            // which separates "no value" from a real 0 dB.
            if (_dataPoints[seekBarTag].X == -1 && _dataPoints[seekBarTag].Y == -1)
            {
                // An alpha of 0 hides the thumb while keeping it touchable, so a tap can still set
                // a value.
                seekBar.Thumb.Alpha = 0;
                textView.Text = "";
                UpdateFrequencyToAudiogram(seekBarTag, -1);
            }
            else
            {
                seekBar.Thumb.Alpha = 255;
                // For example, progress 7 gives 35, shown as "35 dB" and stored in Audiogram.
                var percentage = seekBar.Progress * _step5;
                textView.Text = Convert.ToString(percentage + " dB");
                UpdateFrequencyToAudiogram(seekBarTag, percentage);
            }
        }

        /// <summary>
        /// Records the thumb centre of one slider in _dataPoints and redraws the whole path from
        /// all six points.
        /// </summary>
        private void DrawPath(VerticalSeekBar seekBar)
        {
            var tag = int.Parse(seekBar.Tag.ToString());
            var relLayout = (RelativeLayout) seekBar.Parent;
            // x = frame left + frame padding + the offset that centres the bar in its frame + the
            // thumb's vertical centre (axes swapped by the 90° rotation); for example 240 + 10 +
            // (210 − 50) / 2 + 25 = 355.
            var paddingLeft = relLayout.Left + relLayout.PaddingLeft + ((relLayout.MeasuredWidth - seekBar.MeasuredWidth) / 2) +
                              seekBar.Thumb.Bounds.ExactCenterY();

            // y comes from the thumb's horizontal centre, for the same reason.
            var paddingTop = relLayout.Top + relLayout.PaddingTop + seekBar.Thumb.Bounds.ExactCenterX();
            // The coordinates are truncated to int when stored.
            _dataPoints[tag] = new Point((int) paddingLeft, (int) paddingTop);
            _canvasView.DrawPathOnCanvas(_dataPoints);
            _canvasView.Invalidate();
        }

        private void ShowNumberPicker(VerticalSeekBar seekBar, TextView textViewVal)
        {
            // The value label gets a thin border in the ear colour while the dialog is open; both
            // buttons restore the normal border.
            var shape = new Android.Graphics.Drawables.GradientDrawable();
            shape.SetCornerRadius(1f);
            shape.SetStroke(2, _earSide == EnumEarSide.Right ? new Color(ContextCompat.GetColor(_context, Resource.Color.RightEar_Color)) :
                new Color(ContextCompat.GetColor(_context, Resource.Color.LeftEar_Color)));
            textViewVal.SetBackgroundDrawable(shape);

            var numberDialog = new Dialog(_context);
            numberDialog.RequestWindowFeature((int) WindowFeatures.NoTitle);
            numberDialog.SetContentView(Resource.Layout.NumberPickerDialog);

            var window = numberDialog.Window;
            var windowParams = window.Attributes;
            // Sizes the dialog window to its content.
            window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            window.Attributes = windowParams;

            var numberPicker = numberDialog.FindViewById<NumberPicker>(Resource.Id.NumberPicker);
            var txtCancel = numberDialog.FindViewById<TextView>(Resource.Id.Btn_NumberPicker_Cancel);
            var txtDone = numberDialog.FindViewById<TextView>(Resource.Id.Btn_NumberPicker_Done);

            txtCancel.Typeface = FontManager.Instance.Body;
            txtDone.Typeface = FontManager.Instance.Body;

            // The picker's indices match slider progress steps one for one, 0..24.
            numberPicker.MaxValue = seekBar.Max;
            numberPicker.MinValue = 0;
            numberPicker.Tag = seekBar.Tag;

            // Max − Min + 1 labels are needed: 25 entries from "0 dB" to "120 dB" in 5 dB steps.
            var noOfDisplayedValues = numberPicker.MaxValue - numberPicker.MinValue;
            var displayedValues = new string[noOfDisplayedValues + 1];
            var index = 0;
            var progress = 0;

            while (index <= noOfDisplayedValues)
            {
                displayedValues[index] = Convert.ToString(progress * _step5) + " dB";
                index++;
                progress++;
            }

            numberPicker.SetDisplayedValues(displayedValues);
            // Opens on the slider's current step, even when the frequency has no value yet.
            numberPicker.Value = seekBar.Progress;

            // Cancel leaves the slider and Audiogram unchanged.
            txtCancel.Click += (e, h) =>
            {
                numberDialog.Dismiss();
                textViewVal.SetBackgroundResource(Resource.Drawable.Btn_AudiInput_Border);
            };

            // Done follows the same order as the slider handlers: set progress, record the point,
            // then update the label and Audiogram.
            txtDone.Click += (e, h) =>
            {
                seekBar.Progress = numberPicker.Value;
                DrawPath(seekBar);
                UpdateSeekBarValuesToTextViews(seekBar);
                numberDialog.Dismiss();
                textViewVal.SetBackgroundResource(Resource.Drawable.Btn_AudiInput_Border);
            };

            numberDialog.Show();
        }

        /// <summary>
        /// Maps a Tag to its slider in frequency order and returns null for any other value;
        /// callers skip work on null.
        /// </summary>
        private VerticalSeekBar FindSeekbarFromTag(int tag)
        {
            VerticalSeekBar retSeekBar;
            switch (tag)
            {
                case 0:
                    retSeekBar = _seek250Hz;
                    break;
                case 1:
                    retSeekBar = _seek500Hz;
                    break;
                case 2:
                    retSeekBar = _seek1KHz;
                    break;
                case 3:
                    retSeekBar = _seek2KHz;
                    break;
                case 4:
                    retSeekBar = _seek4KHz;
                    break;
                case 5:
                    retSeekBar = _seek8KHz;
                    break;
                default:
                    return null;
            }
            return retSeekBar;
        }

        /// <summary>
        /// Same Tag mapping as FindSeekbarFromTag, returning the value label instead.
        /// </summary>
        private TextView FindTextviewFromTag(int tag)
        {
            TextView retTextView;
            switch (tag)
            {
                case 0:
                    retTextView = _txt250HzVal;
                    break;
                case 1:
                    retTextView = _txt500HzVal;
                    break;
                case 2:
                    retTextView = _txt1KHzVal;
                    break;
                case 3:
                    retTextView = _txt2KHzVal;
                    break;
                case 4:
                    retTextView = _txt4KHzVal;
                    break;
                case 5:
                    retTextView = _txt8KHzVal;
                    break;
                default:
                    return null;
            }
            return retTextView;
        }

        public void ApplyTextViewTypeface(TextView tView)
        {
            tView.Typeface = FontManager.Instance.Body;
        }

        public void ApplyTextViewTextColor(TextView tView)
        {
            // The ear side picks the colour; it is read at call time, so _earSide must already be
            // set.
            tView.SetTextColor(_earSide == EnumEarSide.Right ? new Color(ContextCompat.GetColor(_context, Resource.Color.RightEar_Color)) :
                new Color(ContextCompat.GetColor(_context, Resource.Color.LeftEar_Color)));
        }

        /// <summary>
        /// The 90° Angle makes the bar vertical, which is why thumb bounds are read with swapped
        /// axes elsewhere in this class.
        /// </summary>
        internal void ApplySliderStyle(VerticalSeekBar seekbar)
        {
            seekbar.Angle = 90;
            seekbar.HorizontalScroll = true;
            seekbar.ProgressDrawable = ContextCompat.GetDrawable(_context, Resource.Drawable.AppTheme_Scrubber_Progress);

            var thumb = _earSide == EnumEarSide.Right ? ContextCompat.GetDrawable(_context, Resource.Drawable.Icon_Audiogram_Handle_R) :
                ContextCompat.GetDrawable(_context, Resource.Drawable.Icon_Audiogram_Handle_L);

            // Explicit bounds give the thumb a usable size before the first draw; ClickThumb and
            // DrawPath read them.
            thumb.SetBounds(0, 0, thumb.IntrinsicWidth, thumb.IntrinsicHeight);
            // Thumbs start hidden; a value becomes visible only after a tap, a drag, the picker or
            // a restore.
            thumb.Alpha = 0;
            seekbar.SetThumb(thumb);

            // 120 / 5 = 24 steps, so progress × 5 covers 0–120 dB.
            seekbar.Max = _seekMaxValue / _step5;
        }

        /// <summary>
        /// Writes one frequency of Audiogram by Tag; -1 marks no value, and any Tag outside 0–5 is
        /// ignored.
        /// </summary>
        private void UpdateFrequencyToAudiogram(int tag, int value)
        {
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
        /// Restores one slider from a stored dB value without writing back to Audiogram.
        /// </summary>
        private void SetFrequencyToSeekbar(int tag, int progressValue)
        {
            var seekBar = FindSeekbarFromTag(tag);
            var textView = FindTextviewFromTag(tag);
            if (progressValue == -1)
            {
                // -1 clears the slider: progress 0, hidden thumb, empty text and an unset point.
                seekBar.Progress = 0;
                // Mutate is called before changing alpha so the change does not spread to other
                // users of the same drawable resource.
                seekBar.Thumb.Mutate().Alpha = 0;
                textView.Text = "";
                _dataPoints[tag] = new Point(-1, -1);
                _canvasView.DrawPathOnCanvas(_dataPoints);
                _canvasView.Invalidate();
            }
            else
            {
                // Integer division rounds down to a 5 dB step: a stored 37 puts the thumb at step
                // 7 (35 dB) while the label shows "37 dB", and Audiogram keeps 37 until the slider
                // is changed.
                seekBar.Progress = progressValue / _step5;
                seekBar.Thumb.Mutate().Alpha = 255;
                textView.Text = Convert.ToString(progressValue + " dB");
                DrawPath(seekBar);
            }
            // Forces the thumb to repaint with its new alpha.
            seekBar.InvalidateDrawable(seekBar.Thumb);
        }

        /// <summary>
        /// Divides by the scaled density, so for example 42 px at a density of 3.0 gives 14 sp.
        /// </summary>
        public float PixelsToSp(float px)
        {
            var scaledDensity = _context.Resources.DisplayMetrics.ScaledDensity;
            return px / scaledDensity;
        }

        /// <summary>
        /// Shrinks the 250 Hz head label one sp at a time until its first line is no longer
        /// ellipsized, then gives that size to every head and tail label. The height passed in is
        /// reapplied to both label rows.
        /// </summary>
        public void FitXAxisUnitToTextView(int height)
        {
            // Each attempt is posted so the label is laid out again at its new size before the
            // ellipsis is checked; if the label has no layout yet, nothing is applied.
            _txt250HzHead.Post(() =>
            {
                if (_txt250HzHead.Layout != null)
                {
                    if (_txt250HzHead.Layout.GetEllipsisStart(0) > 0)
                    {
                        // For example 14 sp becomes 13; the shared field is lowered too, so the
                        // next attempt continues from there.
                        _txt250HzHead.TextSize = _actualtextSize = _actualtextSize - 1;
                        FitXAxisUnitToTextView(height);
                    }
                    else
                    {
                        // Only the 250 Hz head label is measured; the same size is copied to the
                        // other labels so all columns match.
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

                        // The parent layouts are reassigned with the captured height so the rows
                        // keep their size after the text shrinks.
                        var lp = ((LinearLayout) _txt250HzHead.Parent).LayoutParameters;
                        lp.Height = height;
                        ((LinearLayout) _txt250HzHead.Parent).LayoutParameters = lp;

                        lp = ((LinearLayout) _txt250HzTail.Parent).LayoutParameters;
                        lp.Height = height;
                        ((LinearLayout) _txt250HzTail.Parent).LayoutParameters = lp;
                    }
                }
            });
        }
    }
}
