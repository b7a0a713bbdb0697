// Stands in for Android (Mono.Android): check boxes, switches, radio buttons and image views.
// Android is a host that is not rebuilt: Checked is kept and CheckedChange raised; images are not drawn.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract class CompoundButton : Button
    {
        private bool _checked;

        protected CompoundButton(Context context) : base(context)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>Checked; a change raises CheckedChange.</summary>
        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                {
                    return;
                }
                _checked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                OnCheckedChanged(value);
            }
        }

        public virtual void Toggle() => Checked = !Checked;

        internal virtual void OnCheckedChanged(bool isChecked)
        {
        }

        internal override void OnClickInternal() => Toggle();

        internal override void ApplyAttributes(AttributeSet attrs)
        {
            base.ApplyAttributes(attrs);
            _checked = attrs.GetAttributeBooleanValue(AttributeSet.AndroidNamespace, "checked", false);
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }

        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string TextOn { get; set; }
        public string TextOff { get; set; }
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context)
        {
        }

        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>Checking one unchecks the others of its RadioGroup; a tap only checks.</summary>
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override void Toggle()
        {
            if (!Checked)
            {
                Checked = true;
            }
        }

        internal override void OnCheckedChanged(bool isChecked)
        {
            if (isChecked)
            {
                (Parent as RadioGroup)?.ChildChecked(this);
            }
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context)
        {
        }

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public new event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public int CheckedRadioButtonId { get; private set; } = -1;

        /// <summary>
        /// Check(-1) does nothing in this stub, unlike Android, where checking -1 clears the group.
        /// </summary>
        public void Check(int id)
        {
            if (FindViewById(id) is RadioButton button)
            {
                button.Checked = true;
            }
        }

        /// <summary>
        /// This stub unchecks the buttons but raises no CheckedChange, unlike Android, whose
        /// clearCheck reports a checked id of -1 to the listener.
        /// </summary>
        public void ClearCheck()
        {
            for (var i = 0; i < ChildCount; i++)
            {
                if (GetChildAt(i) is RadioButton button)
                {
                    button.Checked = false;
                }
            }
            CheckedRadioButtonId = -1;
        }

        internal void ChildChecked(RadioButton checkedButton)
        {
            for (var i = 0; i < ChildCount; i++)
            {
                if (GetChildAt(i) is RadioButton button && button != checkedButton)
                {
                    button.Checked = false;
                }
            }
            CheckedRadioButtonId = checkedButton.Id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(checkedButton.Id));
        }

        public override void AddView(View child, int index)
        {
            base.AddView(child, index);
            if (child is RadioButton button && button.Checked)
            {
                ChildChecked(button);
            }
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId)
            {
                CheckedId = checkedId;
            }

            public int CheckedId { get; }
        }
    }

    public enum ImageViewScaleType
    {
        Matrix = 0,
        FitXy = 1,
        FitStart = 2,
        FitCenter = 3,
        FitEnd = 4,
        Center = 5,
        CenterCrop = 6,
        CenterInside = 7
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        public Drawable Drawable { get; private set; }

        /// <summary>The name of the drawable resource last set (what a screen reader of the host can print).</summary>
        public int ImageResource { get; private set; }

        public void SetImageResource(int resId)
        {
            ImageResource = resId;
            Drawable = Context?.Resources.GetDrawable(resId);
        }

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
        public void SetImageBitmap(Bitmap bitmap) => Drawable = new BitmapDrawable(bitmap);
        /// <summary>
        /// The scale type is ignored in this stub, unlike Android, which stores it and scales the
        /// image by it.
        /// </summary>
        public void SetScaleType(ImageViewScaleType scaleType)
        {
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }

        public void SetColorFilter(Color color)
        {
        }

        public bool AdjustViewBounds { get; private set; }

        public void SetAdjustViewBounds(bool adjustViewBounds) => AdjustViewBounds = adjustViewBounds;

        /// <summary>The scale types as Xamarin names them (ImageView.ScaleType.FitCenter).</summary>
        public static class ScaleType
        {
            /// <summary>
            /// Only FitCenter is offered in this stub, unlike Xamarin's ImageView.ScaleType, which
            /// has a member for each scale type.
            /// </summary>
            public static ImageViewScaleType FitCenter => ImageViewScaleType.FitCenter;
        }

        /// <summary>android:src="@drawable/NAME" sets the image as SetImageResource does.</summary>
        internal override void ApplyAttributes(AttributeSet attrs)
        {
            base.ApplyAttributes(attrs);
            var src = AttributeSet.ResourceId(attrs.GetAttributeValue(AttributeSet.AndroidNamespace, "src"));
            if (src != 0)
            {
                SetImageResource(src);
            }
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
