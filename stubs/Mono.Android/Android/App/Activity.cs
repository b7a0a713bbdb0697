// Stands in for Android (Mono.Android): Android.App.Activity and its lifecycle. Android is a host that is not rebuilt.
using System;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// A screen. AndroidHost runs its lifecycle at once: OnCreate, OnStart, OnResume when started; OnPause, OnStop
    /// when another comes on top; Finish/back pop it, deliver the result and resume the one below.
    /// </summary>
    public class Activity : ContextWrapper
    {
        internal const int StateDestroyed = -1;
        internal const int StateInitial = 0;
        internal const int StateCreated = 1;
        internal const int StatePaused = 3;
        internal const int StateResumed = 4;

        private int _state = StateInitial;
        private bool _stopped;
        private Window _window;

        public Activity()
        {
        }

        /// <summary>
        /// Both arguments are ignored in this stub; in Xamarin.Android this constructor wraps an
        /// existing Java object.
        /// </summary>
        public Activity(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        public Intent Intent { get; set; }

        public Application Application => AndroidHost.Application;

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed => _state == StateDestroyed;

        /// <summary>True while the activity is on screen and takes input (between OnResume and OnPause).</summary>
        public bool IsResumed => _state == StateResumed;

        public Window Window => _window ?? (_window = new Window(this));

        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        public ScreenOrientation RequestedOrientation { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Always null in this stub, whatever has focus; on Android it gives the focused view in
        /// the window, if any.
        /// </summary>
        public View CurrentFocus => null;

        public Activity Parent => null;

        internal int RequestCode { get; set; } = -1;
        internal object ResultTarget { get; set; }
        internal Result ResultCode { get; private set; } = Result.Canceled;
        internal Intent ResultData { get; private set; }

        #region Lifecycle (overridden by the app)

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPostResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void OnWindowFocusChanged(bool hasFocus)
        {
        }

        #endregion

        #region Content

        public virtual void SetContentView(int layoutResId)
        {
            Window.SetContent(LayoutInflater.Inflate(layoutResId, null));
        }

        public virtual void SetContentView(View view)
        {
            Window.SetContent(view);
        }

        public virtual void SetContentView(View view, ViewGroup.LayoutParams layoutParams)
        {
            view.LayoutParameters = layoutParams;
            Window.SetContent(view);
        }

        public View FindViewById(int id) => Window.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => Window.FindViewById(id) as T;

        /// <summary>
        /// Runs the action at once on the calling thread while holding UiLock; on Android a call
        /// from another thread is posted to the UI thread's queue and runs later.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            lock (AndroidHost.UiLock)
            {
                action();
            }
        }

        public void RunOnUiThread(Java.Lang.IRunnable action) => RunOnUiThread(action.Run);

        #endregion

        #region Navigation

        public virtual void Finish()
        {
            if (IsFinishing)
            {
                return;
            }
            IsFinishing = true;
            AndroidHost.Finish(this);
        }

        public void FinishAffinity()
        {
            // Finishes every activity in the stack, top first; Android finishes only this activity
            // and the ones below it in the task that share its affinity.
            foreach (var activity in AndroidHost.Activities.Reverse())
            {
                activity.Finish();
            }
        }

        public bool MoveTaskToBack(bool nonRoot) => true;

        public void SetResult(Result resultCode)
        {
            ResultCode = resultCode;
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            StartActivityFrom(this, intent, requestCode, null);
        }

        public void StartActivityForResult(Type activityType, int requestCode)
        {
            StartActivityForResult(new Intent(this, activityType), requestCode);
        }

        /// <summary>The answer comes at once: no one is asked, so each permission is answered as CheckSelfPermission finds it.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            OnRequestPermissionsResult(requestCode, permissions, permissions.Select(CheckSelfPermission).ToArray());
        }

        /// <summary>
        /// Always false here; on Android it is true after the user has denied the permission
        /// without choosing "don't ask again".
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;

        public virtual void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        #endregion

        #region Lifecycle machinery

        internal int State => _state;

        internal void DeliverResult(int requestCode, Result resultCode, Intent data)
        {
            OnActivityResult(requestCode, resultCode, data);
        }

        internal void DeliverNewIntent(Intent intent)
        {
            OnNewIntent(intent);
        }

        /// <summary>Moves the lifecycle up to the given state (only up).</summary>
        internal void RaiseTo(int target)
        {
            while (_state < target && !IsDestroyed)
            {
                switch (_state)
                {
                    case StateInitial:
                        // The saved state is always null, so the activity always starts fresh; on
                        // Android a recreated activity gets the bundle from OnSaveInstanceState.
                        OnCreate(null);
                        _state = StateCreated;
                        if (IsFinishing)
                        {
                            LowerTo(StateDestroyed);
                            return;
                        }
                        DispatchToFragments(2);
                        break;
                    case StateCreated:
                        if (_stopped)
                        {
                            OnRestart();
                        }
                        OnStart();
                        _state = StatePaused;
                        DispatchToFragments(3);
                        break;
                    case StatePaused:
                        OnResume();
                        _state = StateResumed;
                        DispatchToFragments(4);
                        OnPostResume();
                        break;
                    default:
                        return;
                }
                if (IsFinishing)
                {
                    return;
                }
            }
        }

        /// <summary>Moves the lifecycle down to the given state (only down).</summary>
        internal void LowerTo(int target)
        {
            while (_state > target && _state > StateInitial)
            {
                switch (_state)
                {
                    case StateResumed:
                        DispatchToFragments(3);
                        OnPause();
                        _state = StatePaused;
                        break;
                    case StatePaused:
                        DispatchToFragments(2);
                        OnStop();
                        _stopped = true;
                        _state = StateCreated;
                        break;
                    case StateCreated:
                        DispatchToFragments(-1);
                        OnDestroy();
                        _state = StateDestroyed;
                        break;
                }
            }
        }

        /// <summary>Brings the activity's fragments to the given fragment state (FragmentActivity).</summary>
        internal virtual void DispatchToFragments(int fragmentState)
        {
        }

        #endregion

        /// <summary>Whether this activity is the bottom one of the app's task.</summary>
        public bool IsTaskRoot => System.Linq.Enumerable.FirstOrDefault(AndroidHost.Activities) == this;

        public IWindowManager WindowManager => new WindowManager(Resources.DisplayMetrics);
    }
}
