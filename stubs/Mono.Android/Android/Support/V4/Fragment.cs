// Stands in for Android (Mono.Android + Xamarin.Android.Support.Fragment): Android.Support.V4.App.Fragment.
// Android is a host that is not rebuilt: a fragment's lifecycle is run by its FragmentManager at once.
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class Fragment : Java.Lang.Object
    {
        internal const int StateInitial = 0;
        internal const int StateCreated = 1;
        internal const int StateActivityCreated = 2;
        internal const int StateStarted = 3;
        internal const int StateResumed = 4;

        private FragmentManager _childFragmentManager;

        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #region State

        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public Bundle Arguments { get; set; }
        public View View { get; internal set; }
        public string Tag { get; internal set; }
        public int Id { get; internal set; }
        public FragmentManager FragmentManager { get; internal set; }
        public Fragment ParentFragment { get; internal set; }
        public Fragment TargetFragment { get; private set; }
        public int TargetRequestCode { get; private set; }
        public bool IsAdded => FragmentManager != null && State >= StateCreated;
        public bool IsDetached { get; internal set; }
        public bool IsHidden { get; internal set; }
        public bool IsRemoving { get; internal set; }
        public bool IsVisible => IsAdded && !IsHidden && View != null && View.Visibility == ViewStates.Visible;
        public bool IsResumed => State == StateResumed;
        public bool RetainInstance { get; set; }
        public virtual bool UserVisibleHint { get; set; } = true;
        public bool HasOptionsMenu { get; private set; }
        /// <summary>
        /// With no activity this stub falls back to the application's resources, where Android's
        /// Fragment throws because it is not attached to a context.
        /// </summary>
        public Resources Resources => Activity?.Resources ?? AndroidHost.Application?.Resources;
        public LayoutInflater LayoutInflater => new LayoutInflater(Activity);

        /// <summary>The fragment manager for fragments nested in this one (pagers).</summary>
        public FragmentManager ChildFragmentManager =>
            _childFragmentManager ?? (_childFragmentManager = new FragmentManager(Activity, this) { HostState = State });

        internal int State { get; set; }
        internal int ContainerId { get; set; }

        public void SetHasOptionsMenu(bool hasMenu) => HasOptionsMenu = hasMenu;

        public void SetTargetFragment(Fragment fragment, int requestCode)
        {
            TargetFragment = fragment;
            TargetRequestCode = requestCode;
        }

        public string GetString(int resId) => Resources.GetString(resId);

        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);

        #endregion

        #region Lifecycle (overridden by the app)

        public virtual void OnAttach(Context context)
        {
            if (context is Android.App.Activity activity)
            {
                OnAttach(activity);
            }
        }

        public virtual void OnAttach(Android.App.Activity activity)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnHiddenChanged(bool hidden)
        {
        }

        public virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        #endregion

        #region Actions

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        public void StartActivity(Type activityType) => Activity.StartActivity(activityType);

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Android.Content.Context.StartActivityFrom(Activity, intent, requestCode, this);
        }

        /// <summary>Permissions are granted: the answer comes at once, all Granted.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray());
        }

        /// <summary>
        /// Always false here; Android answers true after the user has denied the permission once.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;

        #endregion

        internal void DeliverResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, (int)resultCode, data);

        /// <summary>Brings the nested fragments along with this one's state.</summary>
        internal void DispatchToChildren(int state)
        {
            if (_childFragmentManager != null)
            {
                _childFragmentManager.MoveTo(state);
            }
        }
    }
}
