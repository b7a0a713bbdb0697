// Stands in for Android (Mono.Android): progress bars, seek bars and the number picker.
// Android is a host that is not rebuilt: values are kept and the change events raised.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ProgressBar : View
    {
        private int _progress;

        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        /// <summary>
        /// Lowering Max leaves a larger Progress as it is in this stub, unlike Android, whose
        /// setMax pulls the progress down to the new maximum.
        /// </summary>
        public virtual int Max { get; set; } = 100;
        public int Min { get; set; }
        public bool Indeterminate { get; set; }
        public int SecondaryProgress { get; set; }
        public Drawable ProgressDrawable { get; set; }
        /// <summary>The spinner a progress bar's style gives it (blank: nothing is drawn).</summary>
        public Drawable IndeterminateDrawable { get; set; } = new ShapeDrawable();

        /// <summary>The progress, held between Min and Max.</summary>
        public virtual int Progress
        {
            get => _progress;
            set => SetProgress(value, false);
        }

        public void SetProgress(int progress, bool animate) => ChangeProgress(progress, false);

        internal virtual void ChangeProgress(int progress, bool fromUser)
        {
            _progress = Math.Max(Min, Math.Min(Max, progress));
        }

        internal override void ApplyAttributes(AttributeSet attrs)
        {
            base.ApplyAttributes(attrs);
            Max = attrs.GetAttributeIntValue(AttributeSet.AndroidNamespace, "max", Max);
            // The progress attribute is taken here without clamping to Min and Max, unlike
            // Android, which clamps it.
            _progress = attrs.GetAttributeIntValue(AttributeSet.AndroidNamespace, "progress", 0);
        }

        public void IncrementProgressBy(int diff) => Progress = Progress + diff;
    }

    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context)
        {
        }

        protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AbsSeekBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        public Drawable Thumb { get; private set; } = new ShapeDrawable();
        public int ThumbOffset { get; set; }
        public int KeyProgressIncrement { get; set; } = 1;

        public void SetThumb(Drawable thumb) => Thumb = thumb;
    }

    /// <summary>A slider. Setting Progress raises ProgressChanged (FromUser false); PerformSeek is a user's slide.</summary>
    public class SeekBar : AbsSeekBar
    {
        private IOnSeekBarChangeListener _listener;

        public SeekBar(Context context) : base(context)
        {
        }

        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SeekBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        public event EventHandler<StartTrackingTouchEventArgs> StartTrackingTouch;
        public event EventHandler<StopTrackingTouchEventArgs> StopTrackingTouch;

        public void SetOnSeekBarChangeListener(IOnSeekBarChangeListener listener) => _listener = listener;

        /// <summary>A user slides the thumb to the given progress: start tracking, progress (from user), stop tracking.</summary>
        public void PerformSeek(int progress)
        {
            lock (App.AndroidHost.UiLock)
            {
                OnStartTrackingTouch();
                ChangeProgress(progress, true);
                OnStopTrackingTouch();
            }
        }

        protected virtual void OnStartTrackingTouch()
        {
            _listener?.OnStartTrackingTouch(this);
            StartTrackingTouch?.Invoke(this, new StartTrackingTouchEventArgs(this));
        }

        protected virtual void OnStopTrackingTouch()
        {
            _listener?.OnStopTrackingTouch(this);
            StopTrackingTouch?.Invoke(this, new StopTrackingTouchEventArgs(this));
        }

        internal override void ChangeProgress(int progress, bool fromUser)
        {
            var old = Progress;
            base.ChangeProgress(progress, fromUser);
            // With fromUser the listeners hear the progress even when it did not change in this
            // stub, unlike Android, which reports a user's seek only when the value moves.
            if (old != Progress || fromUser)
            {
                _listener?.OnProgressChanged(this, Progress, fromUser);
                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, Progress, fromUser));
            }
        }

        public interface IOnSeekBarChangeListener
        {
            void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);
            void OnStartTrackingTouch(SeekBar seekBar);
            void OnStopTrackingTouch(SeekBar seekBar);
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }

        public class StartTrackingTouchEventArgs : EventArgs
        {
            public StartTrackingTouchEventArgs(SeekBar seekBar)
            {
                SeekBar = seekBar;
            }

            public SeekBar SeekBar { get; }
        }

        public class StopTrackingTouchEventArgs : EventArgs
        {
            public StopTrackingTouchEventArgs(SeekBar seekBar)
            {
                SeekBar = seekBar;
            }

            public SeekBar SeekBar { get; }
        }
    }

    public class NumberPicker : LinearLayout
    {
        private int _value;

        public NumberPicker(Context context) : base(context)
        {
        }

        public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ValueChangeEventArgs> ValueChanged;

        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        public bool WrapSelectorWheel { get; set; } = true;
        public DescendantFocusability DescendantFocusability { get; set; }

        /// <summary>The value, held between MinValue and MaxValue; a change raises ValueChanged.</summary>
        public int Value
        {
            get => _value;
            set
            {
                var old = _value;
                // Out-of-range values are clamped whatever WrapSelectorWheel says, and a change
                // raises ValueChanged, unlike Android, where setValue wraps when the wheel wraps
                // and does not notify the listener.
                _value = Math.Max(MinValue, Math.Min(MaxValue, value));
                if (old != _value)
                {
                    ValueChanged?.Invoke(this, new ValueChangeEventArgs(this, old, _value));
                }
            }
        }

        private string[] _displayedValues;

        public void SetDisplayedValues(string[] displayedValues) => _displayedValues = displayedValues;

        public string[] GetDisplayedValues() => _displayedValues;

        public class ValueChangeEventArgs : EventArgs
        {
            public ValueChangeEventArgs(NumberPicker picker, int oldVal, int newVal)
            {
                Picker = picker;
                OldVal = oldVal;
                NewVal = newVal;
            }

            public NumberPicker Picker { get; }
            public int OldVal { get; }
            public int NewVal { get; }
        }
    }

    public enum DescendantFocusability
    {
        BeforeDescendants = 0,
        AfterDescendants = 1,
        BlockDescendants = 2
    }
}
