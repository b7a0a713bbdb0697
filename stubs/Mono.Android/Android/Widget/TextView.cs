// Stands in for Android (Mono.Android): Android.Widget.TextView and its kin (EditText, Button).
// Android is a host that is not rebuilt: the text is kept and the text events are raised.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        private readonly List<ITextWatcher> _watchers = new List<ITextWatcher>();
        private string _text = string.Empty;

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        /// <summary>The text; setting it raises BeforeTextChanged, TextChanged and AfterTextChanged as Android does.</summary>
        public string Text
        {
            get => _text;
            set
            {
                var old = _text;
                var text = value ?? string.Empty;
                BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length, text.Length));
                foreach (var watcher in _watchers.ToArray())
                {
                    watcher.BeforeTextChanged(new Java.Lang.String(old), 0, old.Length, text.Length);
                }
                _text = text;
                TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, old.Length, text.Length));
                foreach (var watcher in _watchers.ToArray())
                {
                    watcher.OnTextChanged(new Java.Lang.String(text), 0, old.Length, text.Length);
                }
                var editable = new Editable(this);
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
                foreach (var watcher in _watchers.ToArray())
                {
                    watcher.AfterTextChanged(editable);
                }
            }
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get => new Java.Lang.String(Text);
            set => Text = value?.ToString();
        }

        public IEditable EditableText => new Editable(this);

        public string Hint { get; set; }
        public Color CurrentTextColor { get; private set; } = Color.Black;
        public Typeface Typeface { get; set; }
        public float TextSize { get; set; } = 14f;
        public GravityFlags Gravity { get; set; }
        public InputTypes InputType { get; set; }
        public Android.Views.InputMethods.ImeAction ImeOptions { get; set; }
        public int MaxLines { get; set; } = int.MaxValue;
        public TextUtilsTruncateAt Ellipsize { get; set; }
        public PaintFlags PaintFlags { get; set; }
        public string Error { get; set; }
        /// <summary>
        /// This stub counts newline-separated pieces with no wrapping, unlike Android, which counts
        /// laid-out lines.
        /// </summary>
        public int LineCount => Text.Split('\n').Length;
        public TextPaint Paint { get; } = new TextPaint();

        /// <summary>Text is not laid out here.</summary>
        public Layout Layout => null;

        public void SetText(int resId) => Text = Context.Resources.GetString(resId);
        public void SetText(string text, BufferType type) => Text = text;
        public void SetTextColor(Color color) => CurrentTextColor = color;
        public void SetHintTextColor(Color color)
        {
        }

        public void SetTypeface(Typeface typeface, TypefaceStyle style) => Typeface = typeface;
        /// <summary>
        /// The unit is ignored and the size is stored as given in this stub, unlike Android, which
        /// converts it to pixels for TextSize.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
        public void SetIncludeFontPadding(bool includePadding)
        {
        }

        public void SetAllCaps(bool allCaps)
        {
        }

        public void SetSingleLine(bool singleLine) => MaxLines = singleLine ? 1 : int.MaxValue;
        public void SetMaxLines(int maxLines) => MaxLines = maxLines;
        public void SetLines(int lines) => MaxLines = lines;
        public void SetError(string error, Drawable icon) => Error = error;
        /// <summary>
        /// Resource ids are ignored in this stub and GetCompoundDrawables is left as it was, unlike
        /// Android, which loads and shows the drawables.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
        {
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            _compoundDrawables = new[] { left, top, right, bottom };
        }

        public void AddTextChangedListener(ITextWatcher watcher) => _watchers.Add(watcher);
        public void RemoveTextChangedListener(ITextWatcher watcher) => _watchers.Remove(watcher);

        /// <summary>The keyboard's action key (Done, Next...) pressed in this field.</summary>
        public bool OnEditorAction(Android.Views.InputMethods.ImeAction action)
        {
            var args = new EditorActionEventArgs(false, action, null);
            EditorAction?.Invoke(this, args);
            return args.Handled;
        }

        internal override void ApplyAttributes(AttributeSet attrs)
        {
            base.ApplyAttributes(attrs);
            _text = attrs.Android("text") ?? _text;
            Hint = attrs.Android("hint");
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }
            public Android.Views.InputMethods.ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }

        /// <summary>What turns key presses into text; null makes the field read only.</summary>
        public Android.Text.Method.IKeyListener KeyListener { get; set; }

        public void SetText(Java.Lang.ICharSequence text, BufferType type) => TextFormatted = text;


        private Drawable[] _compoundDrawables = new Drawable[4];

        /// <summary>The left, top, right and bottom drawables set by SetCompoundDrawablesWithIntrinsicBounds.</summary>
        public Drawable[] GetCompoundDrawables() => (Drawable[])_compoundDrawables.Clone();

        public int TextAppearance { get; private set; }

        /// <summary>
        /// Only the id is kept in this stub, unlike Android, which applies the style's size, color
        /// and typeface to the text.
        /// </summary>
        public void SetTextAppearance(Context context, int resId) => TextAppearance = resId;

        public void SetTextAppearance(int resId) => TextAppearance = resId;

        public Android.Content.Res.ColorStateList TextColors { get; private set; }

        public void SetTextColor(Android.Content.Res.ColorStateList colors) => TextColors = colors;

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs)
        {
        }

        /// <summary>The padding left of the text (no compound drawables are measured here: the view's padding).</summary>
        public int CompoundPaddingLeft => PaddingLeft;

        public int CompoundPaddingTop => PaddingTop;
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        /// <summary>
        /// This does nothing in this stub, unlike Android, which moves the cursor and throws for an
        /// index outside the text.
        /// </summary>
        public void SetSelection(int index)
        {
        }

        public void SelectAll()
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }
    }
}
