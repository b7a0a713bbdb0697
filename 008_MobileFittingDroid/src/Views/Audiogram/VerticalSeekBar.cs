using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MobileFitting.Droid.Views.Audiogram
{
    /// <summary>
    /// A seek bar turned upright. Angle 90: progress grows downwards (audiogram, 0 dB at the top);
    /// -90: progress grows upwards. A touch on the bar without sliding is a click on the thumb.
    /// </summary>
    public class VerticalSeekBar : SeekBar
    {
        #region Fields

        private float _downX;
        private float _downY;
        private bool _sliding;
        private bool _scrolling;

        #endregion

        #region Constructors

        public VerticalSeekBar(Context context) : base(context)
        {
            ProgressChanged += OnProgressChanged;
        }

        public VerticalSeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            ProgressChanged += OnProgressChanged;
        }

        public VerticalSeekBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            ProgressChanged += OnProgressChanged;
        }

        #endregion

        #region Events

        public delegate void ClickThumb(object sender);

        /// <summary>
        /// The thumb was touched without sliding.
        /// </summary>
        public event ClickThumb ClickThumbTouch;

        /// <summary>
        /// The user slides the thumb: the progress changed.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressTrackingTouch;

        #endregion

        #region Properties

        /// <summary>
        /// The turn of the bar: 90 (progress grows downwards) or -90 (upwards).
        /// </summary>
        public int Angle { get; set; } = 90;

        /// <summary>
        /// The bar lies in a horizontal scroller: a sideways slide is left to the scroller.
        /// </summary>
        public bool HorizontalScroll { get; set; }

        /// <summary>
        /// The width of the frame the bar stands in: touches outside it are not the bar's.
        /// </summary>
        public int FrameWidth { get; set; }

        #endregion

        #region Overridden Methods

        public override bool OnTouchEvent(MotionEvent e)
        {
            // A disabled bar, or a touch outside the frame when FrameWidth is set (0 sets no
            // limit), returns false so the parent handles the gesture.
            if (!Enabled || (FrameWidth > 0 && (e.GetX() < 0 || e.GetX() > FrameWidth)))
            {
                return false;
            }

            switch (e.Action)
            {
                case MotionEventActions.Down:
                    // The start point lets a later Move tell a sideways scroll from an upright
                    // slide. Returning true keeps the Move and Up of this gesture coming here.
                    _downX = e.GetX();
                    _downY = e.GetY();
                    _sliding = false;
                    _scrolling = false;
                    return true;
                case MotionEventActions.Move:
                    if (!_sliding)
                    {
                        // Until sliding starts, a mostly sideways motion in a horizontal scroller
                        // counts as scrolling, so Up raises no click. Once sliding starts, it
                        // lasts until the next Down.
                        if (HorizontalScroll && Math.Abs(e.GetX() - _downX) > Math.Abs(e.GetY() - _downY))
                        {
                            _scrolling = true;
                            return false;
                        }
                        _sliding = true;
                        OnStartTrackingTouch();
                    }
                    // Only Y counts, since the bar stands upright.
                    PerformSeekTo(e.GetY());
                    return true;
                // Other actions, such as Cancel, fall through to return false and end no tracking.
                case MotionEventActions.Up:
                    if (_sliding)
                    {
                        OnStopTrackingTouch();
                    }
                    else if (!_scrolling)
                    {
                        ClickThumbTouch?.Invoke(this);
                    }
                    return true;
            }

            return false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the progress for a touch at height y of the bar (thumb offset at both ends).
        /// </summary>
        private void PerformSeekTo(float y)
        {
            // The thumb offset is taken off both ends. For example, height 200 and offset 20 give
            // length 160, and y = 100 gives (100 - 20) / 160 = 0.5. With a length of 0 or less,
            // before layout, the progress is left as it is.
            var length = Height - 2 * ThumbOffset;
            if (length <= 0)
            {
                return;
            }

            // Clamping makes a finger beyond either end give 0 or Max.
            var fraction = Math.Max(0f, Math.Min(1f, (y - ThumbOffset) / length));
            if (Angle < 0)
            {
                fraction = 1 - fraction;
            }
            // For example, fraction 0.5 with Max 120 gives 60. Math.Round rounds halves to even,
            // so 2.5 gives 2.
            var progress = (int)Math.Round(fraction * Max);
            // Moves that stay within one step raise nothing.
            if (progress != Progress)
            {
                Progress = progress;
                ProgressTrackingTouch?.Invoke(this, new ProgressChangedEventArgs(this, Progress, true));
            }
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.FromUser)
            {
                ProgressTrackingTouch?.Invoke(this, e);
            }
        }

        #endregion
    }
}
