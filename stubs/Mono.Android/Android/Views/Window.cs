// Stands in for Android (Mono.Android): Android.Views.Window, the frame an activity's or dialog's content hangs in.
// Android is a host that is not rebuilt.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public class Window : Java.Lang.Object
    {
        private readonly DecorFrame _decor;

        public Window(Context context)
        {
            Context = context;
            _decor = new DecorFrame(context);
        }

        public Context Context { get; }

        /// <summary>The window's top view; the content view is its child.</summary>
        public View DecorView => _decor;

        public View ContentView => _decor.GetChildAt(0);

        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        /// <summary>
        /// SetSoftInputMode stores the mode only here and leaves Attributes.SoftInputMode
        /// unchanged, unlike Android, where setSoftInputMode writes it into the window's
        /// attributes.
        /// </summary>
        public SoftInput SoftInputMode { get; private set; }

        internal void SetContent(View view)
        {
            _decor.RemoveAllViews();
            view.Parent?.RemoveFromParent(view);
            _decor.AddView(view);
        }

        public View FindViewById(int id) => _decor.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => _decor.FindViewById(id) as T;

        public void SetLayout(int width, int height)
        {
            Attributes.Width = width;
            Attributes.Height = height;
        }

        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
        public void SetBackgroundDrawable(Drawable drawable) => _decor.Background = drawable;
        public void SetBackgroundDrawableResource(int resId) => _decor.SetBackgroundResource(resId);
        public void SetGravity(GravityFlags gravity) => Attributes.Gravity = gravity;
        /// <summary>
        /// The color is ignored in this stub; Android paints the status bar with it.
        /// </summary>
        public void SetStatusBarColor(Color color)
        {
        }

        /// <summary>
        /// Always returns true and turns on no feature, whereas Android returns whether the feature
        /// is supported and throws if content was already added.
        /// </summary>
        public bool RequestFeature(WindowFeatures feature) => true;

        /// <summary>The top of a window's view tree.</summary>
        internal sealed class DecorFrame : ViewGroup
        {
            public DecorFrame(Context context) : base(context)
            {
            }
        }

        public void SetDimAmount(float amount) => Attributes.DimAmount = amount;
    }

    internal static class ViewParentExtensions
    {
        public static void RemoveFromParent(this IViewParent parent, View child) => (parent as ViewGroup)?.RemoveView(child);
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        public WindowManagerFlags Flags { get; set; }
        public GravityFlags Gravity { get; set; }
        public float DimAmount { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int WindowAnimations { get; set; }
        public SoftInput SoftInputMode { get; set; }
    }

    [Flags]
    public enum WindowManagerFlags
    {
        DimBehind = 0x2,
        NotFocusable = 0x8,
        NotTouchModal = 0x20,
        KeepScreenOn = 0x80,
        Fullscreen = 0x400,
        Secure = 0x2000,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000),
        TranslucentStatus = 0x4000000
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateHidden = 2,
        StateAlwaysHidden = 3,
        StateVisible = 4,
        StateAlwaysVisible = 5,
        AdjustResize = 0x10,
        AdjustPan = 0x20,
        AdjustNothing = 0x30
    }

    public enum WindowFeatures
    {
        OptionsPanel = 0,
        NoTitle = 1,
        Progress = 2,
        ActionBar = 8,
        ActionBarOverlay = 9
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        Left = 3,
        Right = 5,
        Top = 48,
        Bottom = 80,
        CenterVertical = 16,
        CenterHorizontal = 1,
        Center = 17,
        FillVertical = 112,
        FillHorizontal = 7,
        Fill = 119,
        Start = 8388611,
        End = 8388613
    }

    public enum Keycode
    {
        Unknown = 0,
        Back = 4,
        Enter = 66,
        Del = 67
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Outside = 4,
        Mask = 255
    }

    /// <summary>A touch, as the host makes one (there is no touch screen).</summary>
    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            ActionMasked = action;
            RawX = x;
            RawY = y;
        }

        public MotionEventActions Action { get; }
        public MotionEventActions ActionMasked { get; }
        public float RawX { get; }
        public float RawY { get; }

        /// <summary>
        /// GetX and GetY return the raw screen coordinates here; in Android they are relative to
        /// the view that receives the event.
        /// </summary>
        public float GetX() => RawX;
        public float GetY() => RawY;

        /// <summary>
        /// downTime, eventTime and metaState are dropped, while Android keeps them on the event.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            return new MotionEvent(action, x, y);
        }
    }

    /// <summary>
    /// Layout listeners: kept, never called (nothing is laid out). Pre-draw listeners are called before the next frame
    /// as Android does; that frame comes as a posted action runs (at once in a window, else once the view is in one).
    /// </summary>
    public class ViewTreeObserver : Java.Lang.Object
    {
        private readonly View _view;
        private readonly System.Collections.Generic.List<IOnPreDrawListener> _preDrawListeners = new System.Collections.Generic.List<IOnPreDrawListener>();

        internal ViewTreeObserver(View view)
        {
            _view = view;
        }

        public event EventHandler GlobalLayout;
        public event EventHandler<PreDrawEventArgs> PreDraw;

        /// <summary>
        /// Fixed at true; in Android an observer reports false once it has died.
        /// </summary>
        public bool IsAlive => true;

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
        }

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
        }

        public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener listener)
        {
        }

        public void AddOnPreDrawListener(IOnPreDrawListener listener)
        {
            _preDrawListeners.Add(listener);
            _view.Post(DispatchOnPreDraw);
        }

        public void RemoveOnPreDrawListener(IOnPreDrawListener listener)
        {
            _preDrawListeners.Remove(listener);
        }

        /// <summary>The next frame: each pre-draw listener still added is called.</summary>
        private void DispatchOnPreDraw()
        {
            foreach (var listener in _preDrawListeners.ToArray())
            {
                // The listener's return value is ignored; in Android, false cancels the pending
                // draw.
                listener.OnPreDraw();
            }
        }

        public interface IOnGlobalLayoutListener
        {
            void OnGlobalLayout();
        }

        public interface IOnPreDrawListener
        {
            bool OnPreDraw();
        }

        public class PreDrawEventArgs : EventArgs
        {
            public bool Handled { get; set; } = true;
        }
    }

    /// <summary>View.Animate(): the end values are set at once.</summary>
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View _view;
        private Action _endAction;

        internal ViewPropertyAnimator(View view)
        {
            _view = view;
        }

        public ViewPropertyAnimator TranslationX(float value) { _view.TranslationX = value; return this; }
        public ViewPropertyAnimator TranslationY(float value) { _view.TranslationY = value; return this; }
        public ViewPropertyAnimator Alpha(float value) { _view.Alpha = value; return this; }
        public ViewPropertyAnimator Rotation(float value) { _view.Rotation = value; return this; }
        public ViewPropertyAnimator ScaleX(float value) { _view.ScaleX = value; return this; }
        public ViewPropertyAnimator ScaleY(float value) { _view.ScaleY = value; return this; }
        public ViewPropertyAnimator SetDuration(long duration) => this;
        public ViewPropertyAnimator SetStartDelay(long delay) => this;
        public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable action) => WithEndAction(action.Run);
        /// <summary>Android starts the animation by itself; its end values are set at once, so it ends at once.</summary>
        public ViewPropertyAnimator WithEndAction(Action action) { action(); return this; }

        public void Start()
        {
            _endAction?.Invoke();
        }
    }
}
